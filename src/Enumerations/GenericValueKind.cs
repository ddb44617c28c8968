/*
 * Kinds of generic value, stored in one byte; Normal is zero and therefore the default.
 */
namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    public enum GenericValueKind : byte
    {
        Normal,
        DataPoint,
        EdgeEvent,
        DataRange,
        RisingEdgeEvent,
        FallingEdgeEvent
    }
}
