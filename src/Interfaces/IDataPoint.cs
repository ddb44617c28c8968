/*
 * Declares one timestamped value of a value series, with a quality, a deletion mark and query
 * result flags.
 */
using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IDataPoint : IDataPointBase, IEquatable<IDataPoint>
	{
		ClientId ValueSeriesId { get; set; }

		DateTimeOffset Timestamp { get; set; }

		bool IsDeleted { get; set; }

		ushort Quality { get; set; }

		IAnyType Value { get; set; }

		QueryResultFlags QueryResultFlags { get; set; }
	}
}
