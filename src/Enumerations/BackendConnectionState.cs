/*
 * States of a backend connection; Unknown is 0, the default for an unset field.
 */
namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    public enum BackendConnectionState
    {
        Unknown = 0,
        Connected = 1,
        Disconnected = 2
    }
}
