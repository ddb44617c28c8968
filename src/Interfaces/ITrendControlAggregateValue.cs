/*
 * Declares read-only aggregates of one interval: minimum, maximum, sum, two integrals, count and
 * averages. It has tick-count properties alongside TimeSpan and DateTimeOffset ones.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface ITrendControlAggregateValue
	{
		long IntervalRangeTicks { get; }

		ushort Quality { get; }

		double AggregateMinValue { get; }

		double AggregateMaxValue { get; }

		double AggregateSumValue { get; }

		double AggregateIntegrationValue_SaH { get; }

		double AggregateIntegrationValue_Lin { get; }

		int AggregateValueCountValue { get; }

		long TimestampMinValueUtcTick { get; }

		long TimestampMaxValueUtcTick { get; }

		DateTimeOffset RangeEnd { get; }

		double AVG { get; }

		double WAV_SaH { get; }

		double WAV_Lin { get; }

		TimeSpan IntervalRange { get; }

		DateTimeOffset TimestampMinValue { get; }

		DateTimeOffset TimestampMaxValue { get; }
	}
}
