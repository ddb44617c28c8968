using System;
namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    /// <summary>
    /// A comment written to a logged alarm state.
    /// </summary>
    public interface IHmiLoggedAlarmStateComment
    {
        string Text { get; }

        string Computer { get; }

        string User { get; }

        string Application { get; }

        DateTimeOffset Timestamp { get; }
    }
}
