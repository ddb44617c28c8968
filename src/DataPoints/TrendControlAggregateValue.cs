/*
 * Holds the result of one aggregation interval for a trend: minimum, maximum, sum, two integrals,
 * count and averages, plus the interval length and the times of the extremes. Durations and
 * timestamps are kept as raw tick fields, and their TimeSpan and DateTimeOffset views are computed
 * on each access. Equality is delegated to the interface helper, and ToString gives a one-line
 * summary.
 */
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using System;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class TrendControlAggregateValue : ITrendControlAggregateValue
    {
        public long IntervalRangeTicks { get; set; }
        public ushort Quality { get; set; }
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
        /// View over IntervalRangeTicks; for example, a one-minute range stores 600000000 ticks.
        /// </summary>
        public TimeSpan IntervalRange {
            get { return TimeSpan.FromTicks(IntervalRangeTicks); }
            set { IntervalRangeTicks = value.Ticks; }
        }
        /// <summary>
        /// Stored as UTC ticks, so the original offset is dropped: setting 10:00 +02:00 reads back
        /// as 08:00 +00:00.
        /// </summary>
        public DateTimeOffset TimestampMinValue {
            get { return new DateTimeOffset(TimestampMinValueUtcTick, TimeSpan.Zero); }
            set { TimestampMinValueUtcTick = value.UtcTicks; }
        }
        public DateTimeOffset TimestampMaxValue {
            get { return new DateTimeOffset(TimestampMaxValueUtcTick, TimeSpan.Zero); }
            set { TimestampMaxValueUtcTick = value.UtcTicks; }
        }
        /// <summary>
        /// Equality goes through the interface helper; GetHashCode uses some of the fields it compares.
        /// </summary>
        public override bool Equals(object obj)
        {
            // An object that is not an ITrendControlAggregateValue becomes null through the as
            // cast and is handed to the helper as null.
            return this.EqualsWithReferenceCheck(obj as ITrendControlAggregateValue);
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(Quality, IntervalRangeTicks, AggregateValueCountValue, RangeEnd, TimestampMinValueUtcTick, TimestampMaxValueUtcTick);
        }

        public override string ToString()
        {
            // Prints the count, min, max, their timestamps in round-trip format, the sum and the
            // SaH integral, but not AVG, WAV_SaH, WAV_Lin or the Lin integral. The count uses the
            // decimal pattern, so 5 prints as "  5.0000".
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
