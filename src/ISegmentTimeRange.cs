/*
 * Declares a time range whose start and end may each be absent.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    public interface ISegmentTimeRange
    {
        DateTimeOffset? DateFrom { get; }

        DateTimeOffset? DateTo { get; }
    }
}
