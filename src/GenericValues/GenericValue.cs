using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using System;
using System.Diagnostics;

namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
    [DebuggerDisplay("{Value?.ValueType}: {Value?.GetValueAsObject()}")]
    public class GenericValue : IGenericValue
    {
        /// <summary>
        /// Timestamp and its cached UTC ticks are kept together: every write through Timestamp or
        /// Start resets the cache so it is recomputed on next read.
        /// </summary>
        private DateTimeOffset _TimeStamp;
        private IAnyType _Value;
        /// <summary>
        /// Zero means "not yet computed"; a timestamp whose UtcTicks really is zero is recomputed
        /// on every read, which gives the same result.
        /// </summary>
        private long _TimeStampUtcTicks;
        private IAnyType _ValueEnd;

        /// <summary>
        /// Derived types start as Normal data; public callers must choose a kind explicitly.
        /// </summary>
        protected GenericValue()
        {
            Kind = GenericValueKind.Normal;
        }

        public GenericValue(GenericValueKind kind)
        {
            Kind = kind;
        }

        public virtual Guid ValueSeriesUid { get; set; }
        
        public ClientId ValueSeriesId { get; set; }

        /// <summary>
        /// Time stamp of the event or sample value
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get => _TimeStamp;
            set
            {
                _TimeStamp = value;
                // Clearing the cache here keeps TimeStampUtcTicks from returning ticks of a
                // previous timestamp.
                _TimeStampUtcTicks = 0;
            }
        }

        /// <summary>
        /// Describes whether the value represents regular data, a time boundary or a calculated value at a specific time
        /// </summary>
        public GenericValueKind Kind { get; set; }
        /// <summary>
        /// Incremental value. Used to identify time boundary values for normalized values
        /// </summary>
        public byte GenerationId { get; set; }

        /// <summary>
        /// Used for indexing of array elements
        /// </summary>
        public int Index0 { get; set; }
        /// <summary>
        /// Used for indexing of array elements
        /// </summary>
        public int Index1 { get; set; }
        /// <summary>
        /// Used for indexing of array elements
        /// </summary>
        public int Index2 { get; set; }
        /// <summary>
        /// Used for indexing of array elements
        /// </summary>
        public int Index3 { get; set; }

        /// <summary>
        /// The log group
        /// </summary>
        public virtual byte DataGroupId { get; set; }
        /// <summary>
        /// Provides redundancy information
        /// </summary>
        public virtual byte SourceNodeId { get; set; }

        /// <summary>
        /// Internal flags, eg. representation of special floating point values (mainly informational)
        /// </summary>
        public virtual byte InternalFlags { get; set; }

        /// <summary>
        /// Flags that trace the origin and processing of the value.
        /// </summary>
        public long Flags { get; set; }

        /// <summary>
        /// Quality of the value
        /// </summary>
        public ushort Quality { get; set; }

        /// <summary>
        /// Gets or sets the query result flags.
        /// </summary>
        /// <value>
        /// The query result flags.
        /// </value>
        public QueryResultFlags QueryResultFlags { get; set; }

        /// <summary>
        /// Value type
        /// </summary>
        public DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        public IAnyType Value
        {
            get => _Value;

            set
            {
                // Null is allowed and clears the value; only a non-null value of type Unknown is
                // rejected.
                if (value is null)
                {
                    _Value = null;
                    return;
                }

                if (value.ValueType == DataType.Unknown)
                {
                    throw new InvalidOperationException("Value can not be type \"Unknown\".");
                }

                _Value = value;
            }
        }

        /// <summary>
        /// Time Stamp of the value at the VEE/PLC or the process time stamp of the value in the case
        /// that the source time stamp was not provided by the source system. The VEE gets timestamps from
        /// either the changed time notification received after each change write, or some VEE driver
        /// implementations write the time stamps into a time stamp column.
        /// </summary>
        public DateTimeOffset? SourceTimeStamp { get; set; }

        /// <summary>
        /// Range member id of owning range. Specifies the id of the owning range.
        /// </summary>
        public Guid? RangeInstanceId { get; set; }

        /// <summary>
        /// True, if this value point was deleted from the history
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// A rejected input value
        /// </summary>
        public bool IsRejected { get; set; }

        /// <summary>
        /// Enables control over which data is returned for a value range at its boundaries 
        /// </summary>
        public TagValueBoundaryMode BoundaryFlags { get; set; }

        /// <summary>
        /// Lazily caches Timestamp.UtcTicks, e.g. a timestamp at 12:00 +02:00 yields the ticks of
        /// 10:00 UTC, avoiding the offset conversion on repeated reads.
        /// </summary>
        public long TimeStampUtcTicks
        {
            get
            {
                var ticks = _TimeStampUtcTicks;
                if (ticks == 0)
                {
                    _TimeStampUtcTicks = ticks = Timestamp.UtcTicks;
                }

                return ticks;
            }
        }

        public DateTimeOffset? Start
        {
            // A default timestamp is reported as no start, so Start and Timestamp differ only in
            // how "unset" is shown.
            get => _TimeStamp == default ? null : _TimeStamp;

            // Setting Start to null stores the default timestamp, which reads back as null.
            set => Timestamp = value ?? default;
        }

        /// <summary>
        /// End of a data range, in UTC format
        /// </summary>
        public DateTimeOffset? End { get; set; }

        /// <summary>
        /// Gets or sets the instance uid.
        /// </summary>
        public Guid InstanceUid
        {
            // A missing range id reads as Guid.Empty; writing any value, Guid.Empty included,
            // stores it as a non-null id.
            get => RangeInstanceId ?? Guid.Empty;

            set => RangeInstanceId = value;
        }

        /// <summary>
        /// Gets the item start.
        /// </summary>
        public IAnyType ValueStart
        {
            // ValueStart is an alias for Value, so it shares the same Unknown-type check.
            get => Value;
            set => Value = value;
        }

        /// <summary>
        /// Gets the item end.
        /// </summary>
        public IAnyType ValueEnd
        {
            get => _ValueEnd;
            set
            {
                if (value is null)
                {
                    _ValueEnd = null;
                    return;
                }

                if (value.ValueType == DataType.Unknown)
                {
                    throw new InvalidOperationException("AnyType \"Unknown\" is invalid for ValueEnd.");
                }

                _ValueEnd = value;
            }
        }

        /// <summary>
        /// Gets start quality
        /// </summary>
        public ushort QualityStart
        {
            // QualityStart is an alias for Quality.
            get => Quality;
            set => Quality = value;
        }

        /// <summary>
        /// Gets the end quality
        /// </summary>
        public ushort QualityEnd { get; set; }

        public EdgeEventType EdgeEventType
        {
            get
            {
                // Only the two edge kinds map to an edge type; every other kind reads as None.
                switch (Kind)
                {
                    case GenericValueKind.RisingEdgeEvent: 
                        return EdgeEventType.Rising;
                    case GenericValueKind.FallingEdgeEvent: 
                        return EdgeEventType.Falling;
                    default: 
                        return EdgeEventType.None;
                }
            }

            set
            {
                // Assigning None or any other value throws, so this setter cannot turn an edge
                // event back into a non-edge kind.
                switch (value)
                {
                    case EdgeEventType.Rising:
                        Kind = GenericValueKind.RisingEdgeEvent;
                        break;

                    case EdgeEventType.Falling:
                        Kind = GenericValueKind.FallingEdgeEvent;
                        break;

                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public bool Equals(IDataPoint other) => CommonDataExtensions.EqualsWithReferenceCheck(other, this);

        public ClientId ClientId => ValueSeriesId;
    }
}
