/*
 * Tests round trips of generic values through the column reader/writer and an in-memory DataTable,
 * their SQL parameters, conversions from data points, edge events and ranges, the member rules of
 * GenericValue, and the series-and-instant comparer. Most tests build values with Value, which
 * stamps the shared _Time, and check the results of WriteAndReadBack. That helper writes each
 * value as one row and reads the rows back in the same order, so results can be indexed like the
 * inputs. The table's columns come from the writer's own select column list and are typed through
 * _ColumnTypes, so both must list the same names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.DataPoints;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using Xunit;

namespace CommonData.Tests
{
    public class GenericValueTests
    {
        /// <summary>
        /// Fixed instant with a +2 hour offset. Assert.Equal on DateTimeOffset compares only the
        /// UTC instant, so checks against it don't prove that the offset itself survives.
        /// </summary>
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 12, 0, 0, TimeSpan.FromHours(2));

        /// <summary>
        /// CLR type of each DataTable column. Every name in the select column list must appear
        /// here, or the lookup in WriteAndReadBack throws KeyNotFoundException. Each written value
        /// must also convert to the listed type, or Rows.Add fails.
        /// </summary>
        private static readonly Dictionary<string, Type> _ColumnTypes = new Dictionary<string, Type>
        {
            { "ValueSeriesID", typeof(Guid) }, { "TimeStamp", typeof(DateTimeOffset) }, { "Kind", typeof(byte) },
            { "GenerationID", typeof(byte) }, { "Index0", typeof(int) }, { "Index1", typeof(int) }, { "Index2", typeof(int) },
            { "Index3", typeof(byte) }, { "DataGroupID", typeof(byte) }, { "SourceNodeID", typeof(byte) },
            { "InternalFlags", typeof(byte) }, { "Flags", typeof(long) }, { "Quality", typeof(short) }, { "DataTypeId", typeof(short) },
            { "Bool", typeof(bool) }, { "SInt", typeof(short) }, { "USInt", typeof(byte) }, { "Byte", typeof(byte) },
            { "Int", typeof(short) }, { "UInt", typeof(int) }, { "Word", typeof(short) }, { "DInt", typeof(int) },
            { "UDInt", typeof(long) }, { "DWord", typeof(int) }, { "LInt", typeof(long) }, { "ULInt", typeof(decimal) },
            { "LWord", typeof(long) }, { "Real", typeof(float) }, { "LReal", typeof(double) }, { "Time", typeof(long) },
            { "DateTime", typeof(long) }, { "DateTimeOffset", typeof(DateTimeOffset) }, { "String", typeof(string) },
            { "Char", typeof(string) }, { "Binary", typeof(byte[]) }, { "SourceTimeStamp", typeof(DateTimeOffset) },
            { "RangeInstanceID", typeof(Guid) },
        };

        /// <summary>
        /// Splits the comma-separated select list and strips the square brackets, so "[Bool]"
        /// becomes "Bool". The position of each name is the column index that the reader/writer
        /// uses.
        /// </summary>
        private static string[] ColumnNames() =>
            GenericValueColumnReaderWriter.SelectStatementColumnList.Split(',').Select(name => name.Trim('[', ']')).ToArray();

        /// <summary>
        /// Simulates a database round trip without a server: rows are written by column index and
        /// read back through a DataTableReader into fresh GenericValue instances.
        /// </summary>
        private static List<IGenericValue> WriteAndReadBack(params IGenericValue[] values)
        {
            var table = new DataTable();
            foreach (var name in ColumnNames())
            {
                table.Columns.Add(name, _ColumnTypes[name]);
            }

            foreach (var value in values)
            {
                // Values are placed by position, so index i from GetWritableValue must belong to
                // the i-th name from ColumnNames. A null writable value becomes DBNull.Value, so
                // that column reads back as a database null.
                table.Rows.Add(Enumerable.Range(0, GenericValueColumnReaderWriter.NumberOfColumns)
                    .Select(i => GenericValueColumnReaderWriter.GetWritableValue(value, i) ?? DBNull.Value).ToArray());
            }

            var result = new List<IGenericValue>();
            using (var reader = table.CreateDataReader())
            {
                while (reader.Read())
                {
                    // Each row starts from a new Normal value, so nothing carries over between
                    // rows; ReadValues then fills in what it reads.
                    var value = new GenericValue(GenericValueKind.Normal);
                    GenericValueColumnReaderWriter.ReadValues(reader, value);
                    result.Add(value);
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps a typed value in a new generic value stamped with _Time. Tests that need other
        /// instants or identities set them afterwards.
        /// </summary>
        private static IGenericValue Value(IAnyType anyType)
        {
            var value = CommonDataFactory.CreateGenericValue();
            value.Value = anyType;
            value.Timestamp = _Time;
            return value;
        }

        /// <summary>
        /// Checks that identity, time, indexes, data type and content survive one write and read.
        /// 42.5 is a double, so the data type read back is Double.
        /// </summary>
        [Fact]
        public void GenericValueGoesThroughATableAndBack()
        {
            var written = Value(CommonDataFactory.CreateAnyType(42.5));
            written.ValueSeriesUid = Guid.NewGuid();
            written.Index0 = 7;
            written.Index3 = 3;

            var read = WriteAndReadBack(written).Single();

            Assert.Equal(written.ValueSeriesUid, read.ValueSeriesUid);
            Assert.Equal(_Time, read.Timestamp);
            Assert.Equal(GenericValueKind.EdgeEvent, read.Kind);
            Assert.Equal(7, read.Index0);
            Assert.Equal(3, read.Index3);
            Assert.Equal(DataType.Double, read.DataType);
            Assert.Equal(42.5, read.Value.GetValue<double>());
        }

        /// <summary>
        /// Writes eight values of different types into one table and expects each to come back with
        /// its own type and content, so the reader must take each row's value from the column that
        /// matches its type.
        /// </summary>
        [Fact]
        public void EachDataTypeComesBackFromItsOwnColumn()
        {
            var values = new[]
            {
                CommonDataFactory.CreateAnyType(true),
                CommonDataFactory.CreateAnyType((byte)200),
                CommonDataFactory.CreateAnyType((sbyte)-1, DataType.Bit8),
                CommonDataFactory.CreateAnyType(float.NaN, DataType.Real),
                CommonDataFactory.CreateAnyType(double.PositiveInfinity, DataType.LReal),
                new CommonDataFactory().CreateAnyTypeChar(new byte[] { 0x78 }),
                CommonDataFactory.CreateAnyType(new byte[] { 1, 2, 3 }),
                CommonDataFactory.CreateAnyType(_Time),
            };

            var read = WriteAndReadBack(values.Select(Value).ToArray());

            Assert.Equal(values.Select(v => v.ValueType), read.Select(v => v.Value.ValueType));
            // The comparison uses object Equals, under which a boxed float.NaN equals itself. The
            // NaN entry at index 3 therefore passes, although NaN == NaN is false.
            Assert.Equal(values.Select(v => v.GetValueAsObject()), read.Select(v => v.Value.GetValueAsObject()));
            // Non-finite values are also marked in InternalFlags: index 3 holds float.NaN and
            // index 4 holds double.PositiveInfinity.
            Assert.Equal((byte)InternalFlags.NaN, read[3].InternalFlags);
            Assert.Equal((byte)InternalFlags.PositiveInfinity, read[4].InternalFlags);

            // The NaN is replaced with a finite 5.0 and Merged is added. After another round trip
            // only the Merged bit may remain, so the NaN mark is not expected to persist once the
            // value is finite.
            read[3].Value = CommonDataFactory.CreateAnyType(5.0f, DataType.Real);
            read[3].InternalFlags |= (byte)InternalFlags.Merged;
            var rewritten = WriteAndReadBack(read[3]).Single();
            Assert.Equal(5.0f, rewritten.Value.GetValue<float>());
            Assert.Equal((byte)InternalFlags.Merged, rewritten.InternalFlags);
        }

        /// <summary>
        /// A value without a source timestamp or range instance must read both back as null. A
        /// value that sets them gets the same values back.
        /// </summary>
        [Fact]
        public void QualityAndNullableColumnsSurvive()
        {
            var bare = Value(CommonDataFactory.CreateAnyType(1));
            // 0x8001 is 32769, which is above short.MaxValue, while the Quality column is typed
            // short. The round trip passes only if quality is stored in a form that fits the
            // column and is read back as the unsigned 0x8001.
            bare.Quality = 0x8001;
            var full = Value(CommonDataFactory.CreateAnyType(1));
            full.SourceTimeStamp = _Time.AddHours(-1);
            full.RangeInstanceId = Guid.NewGuid();

            var read = WriteAndReadBack(bare, full);

            Assert.Equal(0x8001, read[0].Quality);
            Assert.Null(read[0].SourceTimeStamp);
            Assert.Null(read[0].RangeInstanceId);
            Assert.Equal(full.SourceTimeStamp, read[1].SourceTimeStamp);
            Assert.Equal(full.RangeInstanceId, read[1].RangeInstanceId);
        }

        /// <summary>
        /// Every parameter is named "@" plus its column name, in column order.
        /// </summary>
        [Fact]
        public void SqlParametersAreNamedAndTypedByColumn()
        {
            var value = Value(CommonDataFactory.CreateAnyType(true));
            var names = ColumnNames();
            var parameters = Enumerable.Range(0, names.Length).Select(i => GenericValueColumnReaderWriter.GetSqlParameter(value, i)).ToArray();

            Assert.Equal(names.Select(name => "@" + name), parameters.Select(p => p.ParameterName));
            var boolParameter = parameters[Array.IndexOf(names, "Bool")];
            Assert.Equal(SqlDbType.Bit, boolParameter.SqlDbType);
            Assert.Equal(true, boolParameter.Value);
            // Only the Bool column carries the value. The twenty parameters starting at the SInt
            // name are expected to be null, and DataTypeId carries the data type as a short.
            Assert.All(names.Skip(Array.IndexOf(names, "SInt")).Take(20), name => Assert.Null(parameters[Array.IndexOf(names, name)].Value));
            Assert.Equal((short)DataType.Bool, parameters[Array.IndexOf(names, "DataTypeId")].Value);
        }

        /// <summary>
        /// Converts a data point into a generic value that still compares equal to the point and
        /// keeps its deletion mark, quality and query result flags.
        /// </summary>
        [Fact]
        public void DataPointBecomesAGenericValue()
        {
            var point = new DataPoint
            {
                ValueSeriesId = new ClientId(1, 2, 0, 0, 0, 0),
                Timestamp = _Time,
                IsDeleted = true,
                Quality = 0x80,
                Value = CommonDataFactory.CreateAnyType(3),
                QueryResultFlags = QueryResultFlags.Lta,
            };

            // A null entry in the input maps to a null entry in the output instead of throwing, so
            // positions stay aligned.
            var converted = new IDataPoint[] { point, null }.ToGenericValues().ToList();

            Assert.Equal(GenericValueKind.DataPoint, converted[0].Kind);
            Assert.True(point.Equals(converted[0]));
            Assert.True(converted[0].IsDeleted);
            Assert.Equal(0x80, converted[0].Quality);
            Assert.Equal(QueryResultFlags.Lta, converted[0].QueryResultFlags);
            Assert.Null(converted[1]);
            var generic = CommonDataFactory.CreateGenericValue();
            // A generic value viewed as a data point converts to itself, not to a copy.
            Assert.Same(generic, ((IDataPoint)generic).ToGenericValue());
        }

        /// <summary>
        /// Implements both IEdgeEvent and IDataRange, so one object can feed both conversions.
        /// Which ToGenericValue runs depends on the interface the object is cast to.
        /// </summary>
        private class EdgeOrRange : IEdgeEvent, IDataRange
        {
            public ClientId ValueSeriesId { get; set; }
            public Guid InstanceUid { get; set; }
            public EdgeEventType EdgeEventType { get; set; }
            public IAnyType Value { get; set; }
            public ushort Quality { get; set; }
            public DateTimeOffset Timestamp { get; set; }
            public IAnyType ValueStart { get; set; }
            public IAnyType ValueEnd { get; set; }
            public ushort QualityStart { get; set; }
            public ushort QualityEnd { get; set; }
            public DateTimeOffset? Start { get; set; }
            public DateTimeOffset? End { get; set; }
            public bool IsDeleted { get; set; }
            public QueryResultFlags QueryResultFlags { get; set; }
        }

        [Fact]
        public void EdgeEventsAndRangesBecomeGenericValues()
        {
            var source = new EdgeOrRange
            {
                InstanceUid = Guid.NewGuid(),
                EdgeEventType = EdgeEventType.Falling,
                Value = CommonDataFactory.CreateAnyType(1),
                Timestamp = _Time,
                ValueEnd = CommonDataFactory.CreateAnyType(2),
                QualityEnd = 0x40,
                End = _Time.AddHours(1),
            };

            // Falling becomes the FallingEdgeEvent kind, the instance Guid moves into
            // RangeInstanceId, and the value object is taken over by reference.
            var edge = ((IEdgeEvent)source).ToGenericValue();
            Assert.Equal(GenericValueKind.FallingEdgeEvent, edge.Kind);
            Assert.Equal(source.InstanceUid, edge.RangeInstanceId);
            Assert.Same(source.Value, edge.Value);
            Assert.Equal(_Time, edge.Timestamp);

            // Range conversion keeps the end value by reference and keeps the end quality. It
            // leaves an unset start as null instead of giving it a default time.
            var range = (GenericValue)((IDataRange)source).ToGenericValue();
            Assert.Equal(GenericValueKind.DataRange, range.Kind);
            Assert.Same(source.ValueEnd, range.ValueEnd);
            Assert.Equal(0x40, range.QualityEnd);
            Assert.Null(range.Start);
            Assert.Equal(source.End, range.End);

            // Values that are already generic convert to themselves.
            Assert.Same(edge, ((IEdgeEvent)edge).ToGenericValue());
            Assert.Same(range, ((IDataRange)range).ToGenericValue());
            // An edge event of type None has no matching kind, so conversion throws
            // NotSupportedException.
            source.EdgeEventType = EdgeEventType.None;
            Assert.Throws<NotSupportedException>(() => ((IEdgeEvent)source).ToGenericValue());
        }

        [Fact]
        public void GenericValueMembersFollowTheirRules()
        {
            var value = new GenericValue(GenericValueKind.EdgeEvent);
            // Setting the edge type rewrites Kind, so EdgeEvent plus Rising gives RisingEdgeEvent.
            value.EdgeEventType = EdgeEventType.Rising;
            Assert.Equal(GenericValueKind.RisingEdgeEvent, value.Kind);

            Assert.Equal(Guid.Empty, value.InstanceUid);
            // Start and Timestamp share one instant. Setting Start moves TimeStampUtcTicks to
            // _Time.UtcTicks, and setting Timestamp five ticks later moves it by 5. Clearing Start
            // resets Timestamp to default.
            value.Start = _Time;
            Assert.Equal(_Time.UtcTicks, value.TimeStampUtcTicks);
            value.Timestamp = _Time.AddTicks(5);
            Assert.Equal(_Time.UtcTicks + 5, value.TimeStampUtcTicks);
            value.Start = null;
            Assert.Equal(default(DateTimeOffset), value.Timestamp);
            Assert.Null(value.Start);

            // An AnyType of unknown type is rejected by both the Value and ValueEnd setters with
            // InvalidOperationException.
            var unknown = AnyTypeFactory.CreateAnyTypeUnknown("x");
            Assert.Throws<InvalidOperationException>(() => value.Value = unknown);
            Assert.Throws<InvalidOperationException>(() => value.ValueEnd = unknown);
            // ValueStart and Value share storage, so clearing Value also clears ValueStart.
            value.ValueStart = CommonDataFactory.CreateAnyType(1);
            value.Value = null;
            Assert.Null(value.ValueStart);
        }

        [Fact]
        public void ComparerKeepsOneValuePerSeriesAndInstant()
        {
            // Builds a value whose series comes from the first number, whose instant is that many
            // minutes after _Time, and whose content is the last number.
            IGenericValue Make(uint series, int minute, int content)
            {
                var value = Value(CommonDataFactory.CreateAnyType(content));
                value.ValueSeriesId = new ClientId(series, 0, 0, 0, 0, 0);
                value.Timestamp = _Time.AddMinutes(minute);
                return value;
            }

            // The comparer looks only at series and instant. The first two values differ only in
            // content, so one of them is dropped. A different series or a different minute counts
            // as a new entry, which leaves 3.
            var set = new HashSet<IGenericValue>(new GenericValueComparer()) { Make(1, 0, 1), Make(1, 0, 2), Make(2, 0, 1), Make(1, 1, 1) };

            Assert.Equal(3, set.Count);
        }
    }
}
