using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Identifies the uniqueness of a Message Mapping for a given dsn.
    /// There may be two registered Mapping but only one for each dsn.
    /// </summary>
    public interface IMessageMappingInfo
    {
        /// <summary>
        /// Universal unique message id
        /// </summary>
        Guid MessageUid { get; }
        /// <summary>
        ///  uid generated out of dsn connection string
        /// </summary>
        Guid DsnUid { get; }
    }
}
