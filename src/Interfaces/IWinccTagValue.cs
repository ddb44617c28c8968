/*
 * A read-only tag value: a double value, long quality and flags, and an optional source time.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IWinccTagValue
	{
		DateTimeOffset? SourceTimestamp { get; }

		long Flags { get; }

		long Quality { get; }

		double Value { get; }
	}
}
