using System;

namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    /// <summary>
    /// Several bits can be set at once, so test them with HasFlag or a mask, not with equality.
    /// </summary>
    [Flags]
    public enum RemoteStorageHealthStateFlags : uint
    {
        None = 0x0000_0000,
        Healthy = 0x0000_0001,
        StorageSpaceExceeded = 0x0000_0002,
        MemoryExceeded = 0x0000_0004,
        NoLicense = 0x0000_0008,
        Overload = 0x0000_0010,
        GeneralError = 0x4000_0000,
        /// <summary>
        /// The History server has no context! It has never reported an online state.
        /// </summary>
        Unknown = 0x8000_0000,
        /// <summary>
        /// Because the Client doesnt process the data before receiving the batches
        /// No data flow is not really matching ... for the PCS7 Client
        /// but explaining why data may be missing the WinCC::DEV_OK is ignored 
        /// </summary>
        NoDataFlow = 0x0100_0000,
        /// <summary>
        /// A shortcut for both bits together; a plain Healthy value is not equal to it.
        /// </summary>
        HealthyNoDataFlow = Healthy | NoDataFlow,
    }
}
