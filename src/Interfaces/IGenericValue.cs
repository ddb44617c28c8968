/*
 * Combines data point, edge event and data range into one interface and adds storage-level fields
 * such as the kind, a generation, four indexes, flags and the data type.
 */
using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	/// <summary>
	/// One value of any kind: data point, edge event or data range.
	/// </summary>
	public interface IGenericValue : IDataPoint, IEdgeEvent, IDataRange
	{
		/// <summary>
		/// Members redeclared with new resolve the ambiguity of names shared by two or three base
		/// interfaces, so code that holds an IGenericValue can use them directly.
		/// </summary>
		new ClientId ValueSeriesId { get; set; }

		new DateTimeOffset Timestamp { get; set; }

		new IAnyType Value { get; set; }

		new ushort Quality { get; set; }

		new bool IsDeleted { get; set; }

		new QueryResultFlags QueryResultFlags { get; set; }

		new Guid InstanceUid { get; set; }

		Guid ValueSeriesUid { get; set; }

		GenericValueKind Kind { get; set; }

		byte GenerationId { get; set; }

		int Index0 { get; set; }

		int Index1 { get; set; }

		int Index2 { get; set; }

		int Index3 { get; set; }

		byte DataGroupId { get; set; }

		byte SourceNodeId { get; set; }

		byte InternalFlags { get; set; }

		long Flags { get; set; }

		DataType DataType { get; set; }

		DateTimeOffset? SourceTimeStamp { get; set; }

		Guid? RangeInstanceId { get; set; }
	}
}
