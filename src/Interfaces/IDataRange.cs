/*
 * Declares a value range of a series: start and end values and qualities, optional start and end
 * times, an instance Guid, a deletion mark and result flags.
 */
using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IDataRange
	{
		ClientId ValueSeriesId { get; set; }

		Guid InstanceUid { get; set; }

		IAnyType ValueStart { get; set; }

		IAnyType ValueEnd { get; set; }

		ushort QualityStart { get; set; }

		ushort QualityEnd { get; set; }

		DateTimeOffset? Start { get; set; }

		DateTimeOffset? End { get; set; }

		bool IsDeleted { get; set; }

		QueryResultFlags QueryResultFlags { get; set; }
	}
}
