using System;

namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    /// <summary>
    /// The two low bits select the query target, as in <see cref="QueryResultFlags"/>.
    /// </summary>
    [Flags]
    public enum QueryOptionFlags
    {
        LocalChannel = 1,
        Lta = 2
    }
}
