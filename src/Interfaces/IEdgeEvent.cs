/*
 * Declares an edge event: a series, an instance Guid, an edge type (None, Rising or Falling), a
 * value, a quality and a timestamp.
 */
using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IEdgeEvent
	{
		ClientId ValueSeriesId { get; set; }

		Guid InstanceUid { get; set; }

		EdgeEventType EdgeEventType { get; set; }

		IAnyType Value { get; set; }

		ushort Quality { get; set; }

		DateTimeOffset Timestamp { get; set; }
	}
}
