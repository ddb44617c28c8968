/*
 * Remote storage connection state as int; Uninitialized is 0, so new fields start there.
 */
namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    public enum RemoteStorageConnectionState : int
    {
        Uninitialized = 0,
        Connected = 1,
        Disconnected = 2,
        NotConfigured = 3
    }
}
