/*
 * Byte-wide combinable bits; for example, NaN | Merged gives 0b_0010_1000 (0x28).
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    [Flags]
    public enum InternalFlags : byte
    {
        None = 0x0000,
        PositiveInfinity = 0b_1000_0000,
        NegativeInfinity = 0b_0100_0000,
        NaN = 0b_0010_0000,
        Merged = 0b_0000_1000,
    }
}
