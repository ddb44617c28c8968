using System;
namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    /// <summary>
    /// Implements <see cref="IHmiLoggedAlarmStateComment"/> as a concrete type
    /// </summary>
    public class HmiLoggedAlarmStateComment : IHmiLoggedAlarmStateComment
    {
        /// <summary>
        /// The name of the client application that wrote the comment
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// The name of the PC/Workstation that the client application wrote the comment from.
        /// </summary>
        public string Computer { get; set; }

        /// <summary>
        /// The comment text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The time when the comment was written
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// The user account who wrote the comment
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The language selector, relating to the currently configured language on the client.
        /// </summary>
        public uint Language { get; set; }
    }
}
