/*
 * Single WinCC tag sample holding a double value, 64-bit quality and flags, and an optional source
 * timestamp.
 */
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using System;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class WinccTagValue : IWinccTagValue
    {
        public DateTimeOffset? SourceTimestamp { get; set; }
        public long Flags { get; set; }
        public long Quality { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Leaves SourceTimestamp null, which ToString prints as "null".
        /// </summary>
        public WinccTagValue()
        {
        }

        /// <summary>
        /// The timestamp parameter is not nullable, so instances built through this constructor
        /// always have SourceTimestamp set.
        /// </summary>
        public WinccTagValue(DateTimeOffset timeStamp, long flags, long quality, double value)
        {
            this.SourceTimestamp = timeStamp;
            this.Flags = flags;
            this.Quality = quality;
            this.Value = value;
        }

        /// <summary>
        /// Equals goes through the interface helper; the hash is built from the same fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.EqualsWithReferenceCheck(obj as IWinccTagValue);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Quality, Flags, SourceTimestamp);
        }

        public override string ToString()
        {
            // Quality prints as 16 upper-case hex digits, so 192 becomes "00000000000000C0", and
            // Value is right-aligned in 10 characters.
            return string.Format("(V={0,10}|Q={1}|F={2}| STS={3})",
                                 Value,
                                 Quality.ToString("X16"),
                                 Flags,
                                 SourceTimestamp.HasValue ? SourceTimestamp.ToString() : "null");
        }
    }
}
