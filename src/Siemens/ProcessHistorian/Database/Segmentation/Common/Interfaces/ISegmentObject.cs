/*
 * Gives a segment object's time range, whose ends may be absent.
 */
using Siemens.ProcessHistorian.Common.Data;

namespace Siemens.ProcessHistorian.Database.Segmentation.Common.Interfaces
{
    public interface ISegmentObject
    {
        ISegmentTimeRange SegmentTimeRange { get; }
    }
}
