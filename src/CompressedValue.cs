/*
 * A settable data holder for one block of compressed values of a tag, with count, time range,
 * payload bytes, closed flag and grouping numbers, and no logic.
 */
using System;
using Siemens.ProcessHistorian.Common.Data.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data
{
	public class CompressedValue : ICompressedValue
	{
		public Guid TagUid { get; set; }

		public int NumberOfValues { get; set; }

		public DateTimeOffset TimeRangeBegin { get; set; }

		public DateTimeOffset TimeRangeEnd { get; set; }

		public byte[] CompressedValues { get; set; }

		public bool IsClosed { get; set; }

        public int DataGroupId { get; set; }

        public Int16 InternalFlags { get; set; }

        public int SegmentId { get; set; }
    }
}
