using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Provides an definition of a time range.
    /// </summary>
    public class SegmentTimeRange : ISegmentTimeRange
    {
        /// <summary>
        /// Both bounds stay null, meaning an unbounded range on each side.
        /// </summary>
        public SegmentTimeRange()
        {
        }

        public SegmentTimeRange(DateTimeOffset? dateFrom, DateTimeOffset? dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }

        /// <summary>
        /// Gets or sets the start date of the query.
        /// NULL means no left boundary given.
        /// </summary>
        public DateTimeOffset? DateFrom { get; set; }

        /// <summary>
        /// Gets or sets the end date of the query.
        /// NULL means no right boundary given.
        /// </summary>
        public DateTimeOffset? DateTo { get; set; }

        /// <summary>
        /// Gives [from, to] as round-trip ("o") strings; a missing bound becomes a null entry.
        /// </summary>
        public List<string> GetSplit()
        {
            var list = new List<string>();
            list.Add(DateFrom?.ToString("o"));
            list.Add(DateTo?.ToString("o"));
            return list;
        }

        /// <summary>
        /// Reverses GetSplit. "null", an empty string or null all map to an open bound. The list
        /// needs at least two entries, otherwise it throws, and parsing uses the current culture,
        /// so both sides must share culture settings.
        /// </summary>
        public static SegmentTimeRange FromSplit(List<string> parList)
        {
            DateTimeOffset? dateFrom = (parList.First() == "null" || string.IsNullOrEmpty(parList.First()))
                ? new DateTimeOffset?()
                : DateTimeOffset.Parse(parList.First());

            DateTimeOffset? dateTo = (parList[1] == "null" || string.IsNullOrEmpty(parList[1]))
                ? new DateTimeOffset?()
                : DateTimeOffset.Parse(parList[1]);
            return new SegmentTimeRange(dateFrom, dateTo);
        }


        public override string ToString()
        {
            return $"Date from: {DateFrom}; date to: {DateTo}";
        }
    }
}
