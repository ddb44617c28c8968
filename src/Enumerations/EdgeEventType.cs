/*
 * Declares the edge event types; None is 0, so a default value means None.
 */
namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    public enum EdgeEventType
    {
        None,
        Rising,
        Falling
    }
}
