/*
 * Holds the earliest and latest data times for one value series; both stay null until Initialize
 * sets them together, and either may be passed as null.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    sealed public class DataAvailabilityRange  
    {
        public DateTimeOffset? MinimumTime { get; private set; }

        public DateTimeOffset? MaximumTime { get; private set; }

        public ClientId ValueSeriesId { get; set; }

        public DataAvailabilityRange(ClientId valueSeriesId)
        {
            ValueSeriesId = valueSeriesId;
        }

        public void Initialize(DateTimeOffset? minTime, DateTimeOffset? maxTime)
        {
            MinimumTime = minTime;
            MaximumTime = maxTime;
        }
    }
}
