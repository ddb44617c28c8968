/*
 * Represents one entry of a value series: timestamp, quality, boundary and query-result flags,
 * deleted and rejected markers, and a generic Value whose setter refuses null and Unknown-typed
 * values. ClientId is a read-only alias of ValueSeriesId, and equality is left to the shared
 * interface helper.
 */
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using System;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class DataPoint : IDataPoint
    {
        /// <summary>
        /// Alias only, so assigning ValueSeriesId also changes what ClientId returns.
        /// </summary>
        public ClientId ClientId {
            get { return ValueSeriesId; }
        }
        public ClientId ValueSeriesId { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRejected { get; set; }
        public TagValueBoundaryMode BoundaryFlags { get; set; }
        public ushort Quality { get; set; }
        public QueryResultFlags QueryResultFlags { get; set; }
        private IAnyType _Value;
        public IAnyType Value {
            get { return _Value; }
            set {
                if (value == null) {
                    throw new InvalidOperationException("Value can not be null.");
                }
                // This check runs after the null check, so value.ValueType is never read on a null
                // reference.
                if (value.ValueType == DataType.Unknown) {
                    throw new InvalidOperationException("Value can not be type \"Unknown\".");
                }
                _Value = value;
            }
        }

        public bool Equals(IDataPoint other)
        {
            return this.EqualsWithReferenceCheck(other);
        }
    }
}
