using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using ISegmentObject = Siemens.ProcessHistorian.Database.Segmentation.Common.Interfaces.ISegmentObject;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Data access segment.
    /// </summary>
    public class Segment : ICloneable, ISegmentObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Segment" /> class.
        /// </summary>
        public Segment()
        {
            // -1 marks a segment that has no ID assigned yet; all other properties keep their
            // defaults.
            SegmentId = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Segment" /> class.
        /// </summary>
        /// <param name="segmentId">The segment ID.</param>
        /// <param name="segmentTimeRange">Segment time range.</param>
        /// <param name="segmentType">Type of the segment.</param>
        /// <param name="segmentState">State of the segment.</param>
        /// <param name="segmentUnit">The segment unit.</param>
        /// <param name="segmentFlags">The segment flags.</param>
        /// <param name="multiplier">The multiplier factor for 10 minute segments.</param>
        public Segment(int segmentId, SegmentTimeRange segmentTimeRange, SegmentType segmentType, SegmentState segmentState, SegmentUnit segmentUnit, SegmentFlags? segmentFlags, int multiplier)
        {
            SegmentId = segmentId;
            // A null range leaves both limits null, which means the segment is unbounded on both
            // sides.
            LowerLimit = segmentTimeRange?.DateFrom;
            UpperLimit = segmentTimeRange?.DateTo;
            SegmentType = segmentType;
            SegmentState = segmentState;
            SegmentUnit = segmentUnit;
            Flags = segmentFlags;
            // Version is not set here and keeps its default value.
            Multiplier = multiplier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Segment" /> class.
        /// </summary>
        /// <param name="segmentId">The segment ID.</param>
        /// <param name="segmentTimeRange">Segment time range.</param>
        /// <param name="segmentType">Type of the segment.</param>
        /// <param name="segmentState">State of the segment.</param>
        /// <param name="segmentUnit">The segment unit.</param>
        /// <param name="segmentFlags">The segment flags.</param>
        /// <param name="multiplier">The multiplier factor for 10 minute segments.</param>
        /// <param name="version">Version of segment format.</param>
        public Segment(int segmentId, SegmentTimeRange segmentTimeRange, SegmentType segmentType, SegmentState segmentState, SegmentUnit segmentUnit, SegmentFlags? segmentFlags, int multiplier, VersionNumbers version)
        {
            SegmentId = segmentId;
            // Unlike the overload above, this one dereferences the range directly, so a null range
            // throws NullReferenceException.
            LowerLimit = segmentTimeRange.DateFrom;
            UpperLimit = segmentTimeRange.DateTo;
            SegmentType = segmentType;
            SegmentState = segmentState;
            SegmentUnit = segmentUnit;
            Flags = segmentFlags;
            Multiplier = multiplier;
            Version = version;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Segment"/> class.
        /// </summary>
        /// <param name="segmentId">The segment ID.</param>
        /// <param name="from">The from.</param>
        /// <param name="to">The to.</param>
        /// <param name="segmentType">Type of the segment.</param>
        /// <param name="segmentState">State of the segment.</param>
        /// <param name="segmentUnit">The segment unit.</param>
        /// <param name="segmentFlags">The segment flags.</param>
        /// <param name="version">Version of segment format.</param>
        public Segment(
            int segmentId,
            DateTimeOffset? from,
            DateTimeOffset? to,
            SegmentType segmentType,
            SegmentState segmentState,
            SegmentUnit segmentUnit,
            SegmentFlags? segmentFlags,
            VersionNumbers version)
        {
            // This overload takes the limits directly and does not set Multiplier, which therefore
            // stays null.
            SegmentId = segmentId;
            LowerLimit = from;
            UpperLimit = to;
            SegmentType = segmentType;
            SegmentState = segmentState;
            SegmentUnit = segmentUnit;
            Flags = segmentFlags;
            Version = version;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the segment ID.
        /// </summary>
        /// <value>
        /// The segment ID.
        /// </value>
        public int SegmentId { get; set; }

        /// <summary>
        /// Gets or sets the type of the segment.
        /// </summary>
        /// <value>
        /// The type of the segment.
        /// </value>
        public SegmentType SegmentType { get; set; }

        /// <summary>
        /// Gets or sets the state of the segment.
        /// </summary>
        /// <value>
        /// The state of the segment.
        /// </value>
        public SegmentState SegmentState { get; set; }

        /// <summary>
        /// Gets or sets the lower limit date of the segment.
        /// </summary>
        /// <value>
        /// The lower limit date of the segment.
        /// </value>
        public DateTimeOffset? LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the upper limit date of the segment.
        /// </summary>
        /// <value>
        /// The upper limit date of the segment.
        /// </value>
        public DateTimeOffset? UpperLimit { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>
        /// The flags.
        /// </value>
        public SegmentFlags? Flags { get; set; }

        /// <summary>
        /// Gets or sets the size of the segments in terms of storage units <see cref="SegmentUnit"/>.
        /// </summary>
        /// <value>
        /// The size of the segments in <see cref="SegmentUnit"/> terms.
        /// </value>
        public SegmentUnit? SegmentUnit { get; set; }

        /// <summary>
        /// Gets or sets the multiplier used for temporary segments, regarding to data point number limit.
        /// </summary>
        public int? Multiplier { get; set; }

        /// <inheritdoc />
        public ISegmentTimeRange SegmentTimeRange => new SegmentTimeRange(LowerLimit, UpperLimit);

        /// <summary>
        /// Gets or sets the version of the format the segment is using.
        /// </summary>
        public VersionNumbers Version { get; set; }

        #endregion


        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // A shallow copy. Every property here is a value type or a nullable value type, so the
            // clone shares no mutable state with the original.
            return MemberwiseClone();
        }

        /// <summary>
        /// Meant for logging. Flags is not included in the output.
        /// </summary>
        public override string ToString()
        {
            return $"SegmentId:{SegmentId} | UpperLimit:{UpperLimit} | LowerLimit:{LowerLimit} | Multiplier:{Multiplier} | SegmentUnit:{SegmentUnit} | SegmentState:{SegmentState} | SegmentType:{SegmentType} | Version:{Version}";
        }
    }
}
