/*
 * Same aggregate record as the trend variant, extended with an aggregate id, a 64-bit Flags word
 * and a 64-bit Quality. The interval length and extreme timestamps live in tick fields with
 * computed TimeSpan and UTC DateTimeOffset views. ToString prints the same one-line summary as the
 * trend variant.
 */
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using System;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class WinccAggregateValue : IWinccAggregateValue
    {
        public long IntervalRangeTicks { get; set; }
        public byte AggregateId { get; set; }
        public long Flags { get; set; }
        public long Quality { get; set; }
        public double AggregateMinValue { get; set; }
        public double AggregateMaxValue { get; set; }
        public double AggregateSumValue { get; set; }
        public double AggregateIntegrationValue_SaH { get; set; }
        public double AggregateIntegrationValue_Lin { get; set; }
        public int AggregateValueCountValue { get; set; }
        public long TimestampMinValueUtcTick { get; set; }
        public long TimestampMaxValueUtcTick { get; set; }
        public DateTimeOffset RangeEnd { get; set; }
        public double AVG { get; set; }
        public double WAV_SaH { get; set; }
        public double WAV_Lin { get; set; }

        /// <summary>
        /// Round-trips exactly through ticks; for example, TimeSpan.FromSeconds(1.5) stores
        /// 15000000.
        /// </summary>
        public TimeSpan IntervalRange {
            get { return TimeSpan.FromTicks(IntervalRangeTicks); }
            set { IntervalRangeTicks = value.Ticks; }
        }

        /// <summary>
        /// The getter always rebuilds the value from UTC ticks with offset zero, so a value set
        /// with another offset comes back as the same instant but with Offset zero.
        /// </summary>
        public DateTimeOffset TimestampMinValue {
            get { return new DateTimeOffset(TimestampMinValueUtcTick, TimeSpan.Zero); }
            set { TimestampMinValueUtcTick = value.UtcTicks; }
        }

        /// <summary>
        /// Same UTC-tick storage as TimestampMinValue, so the caller's offset is lost here as well.
        /// </summary>
        public DateTimeOffset TimestampMaxValue {
            get { return new DateTimeOffset(TimestampMaxValueUtcTick, TimeSpan.Zero); }
            set { TimestampMaxValueUtcTick = value.UtcTicks; }
        }
        /// <summary>
        /// Equals uses the interface helper; GetHashCode uses some of the fields it compares.
        /// </summary>
        public override bool Equals(object obj)
        {
            // An argument that is not an IWinccAggregateValue arrives at the helper as null after
            // the as cast.
            return this.EqualsWithReferenceCheck(obj as IWinccAggregateValue);
        }
        public override int GetHashCode()
        {
            // Unlike the trend variant, the hash also mixes in AggregateId and Flags, so entries
            // that differ only in aggregate id usually land in different buckets.
            return HashCode.Combine(AggregateId, Flags, Quality, IntervalRangeTicks, AggregateValueCountValue, RangeEnd, TimestampMinValueUtcTick, TimestampMaxValueUtcTick);
        }

        public override string ToString()
        {
            // Prints neither AggregateId, Flags and Quality nor the averages; the extreme
            // timestamps use the round-trip "o" format.
            return string.Format("SIZE=[{0}]  |  NUM={1,8:0.0000}  |  MIN=[{2,8:0.0000}]@[{3}]" +
                                 "  |  MAX=[{4,8:0.0000}]@[{5}]  |  SUM={6,8:0.0000}  |  INT(SaH)={7,8:0.0000}",
                this.IntervalRange,
                this.AggregateValueCountValue,
                this.AggregateMinValue,
                this.TimestampMinValue.ToString("o"),
                this.AggregateMaxValue,
                this.TimestampMaxValue.ToString("o"),
                this.AggregateSumValue,
                this.AggregateIntegrationValue_SaH);
        }
    }
}
