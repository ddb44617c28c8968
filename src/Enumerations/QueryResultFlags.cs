using System;

namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    /// <summary>
    /// The two low bits tell the target a result came from, as in <see cref="QueryOptionFlags"/>.
    /// </summary>
    [Flags]
    public enum QueryResultFlags
    {
        LocalChannel = 1,
        Lta = 2
    }
}
