/*
 * Redundancy state bits; RedundantSynchronizing (3) equals Standalone | RedundantExposed, so
 * HasFlag(Standalone) is true for it.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    [Flags]
    public enum RemoteStorageRedundancyStateFlags : uint
    {
        None = 0x0000_0000,
        Standalone = 0x0000_0001,
        RedundantExposed = 0x0000_0002,
        RedundantSynchronizing = 0x0000_0003,
        RedundantSynchronized = 0x0000_0004,
        FailoverFailed = 0x0001_0000
    }
}
