/*
 * Checks how typed values, data points, tag values and aggregates are built and compared. Text is
 * parsed into a typed value by a type name, a DataType member or its int code, and the factory
 * interface and static factory methods tag each value with the matching DataType. Equals on
 * values, points and aggregates compares content rather than identity. The sizes and some entries
 * of the column and type mapping tables are pinned, so a change to those tables shows up here.
 */
using System;
using System.IO;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.DataPoints;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using Xunit;

namespace CommonData.Tests
{
    public class TypedValueTests
    {
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// Each call creates a new point with the same series id and time, so two results differ
        /// only by their value text and can be equal only by content.
        /// </summary>
        private static IDataPoint Point(string text)
        {
            var point = CommonDataFactory.CreateDataPoint();
            point.ValueSeriesId = new ClientId(1, 2, 3, 4, 5, 6);
            point.Timestamp = _Time;
            // The type name is given as "Double" here and as "double" further down, and the lookup
            // accepts both spellings.
            point.Value = AnyTypeFactory.CreateAnyTypeBy(text, "Double");
            return point;
        }

        [Fact]
        public void DataPointsBuiltApartAreEqualByContent()
        {
            Assert.True(Point("1.5").Equals(Point("1.5")));
            Assert.False(Point("1.5").Equals(Point("2.5")));
        }

        [Fact]
        public void TextBecomesATypedValue()
        {
            var value = AnyTypeFactory.CreateAnyTypeBy("1.5", "double");

            Assert.Equal(DataType.Double, value.ValueType);
            Assert.Equal(1.5, value.GetValue<double>());
            Assert.Equal(1.5, value.GetValueAsObject());
            // A double value cannot be read as float: TryGetValue reports false and GetValue
            // throws InvalidDataException, so no numeric conversion happens between types.
            Assert.False(value.TryGetValue(out float _));
            Assert.Throws<InvalidDataException>(() => value.GetValue<float>());
        }

        [Fact]
        public void TextParsingFollowsTheRulesOfEachType()
        {
            // Bool accepts "0", "1" and "True", and the type can be given as the enum member, its
            // int code or the name "Boolean".
            Assert.False(AnyTypeFactory.CreateAnyTypeBy("0", DataType.Bool).GetValue<bool>());
            Assert.True(AnyTypeFactory.CreateAnyTypeBy("1", (int)DataType.Bool).GetValue<bool>());
            Assert.True(AnyTypeFactory.CreateAnyTypeBy("True", "Boolean").GetValue<bool>());

            // Bit8 reads back as sbyte, so "255" and "-1" both give the bit pattern -1; text above
            // 127 wraps around instead of failing.
            Assert.Equal((sbyte)-1, AnyTypeFactory.CreateAnyTypeBy("255", DataType.Bit8).GetValue<sbyte>());
            Assert.Equal((sbyte)-1, AnyTypeFactory.CreateAnyTypeBy("-1", DataType.Bit8).GetValue<sbyte>());

            // Binary text carries a 0x prefix and two hex digits per byte, so "0x0AFF" gives 0x0A,
            // 0xFF. Empty text gives null, not an empty array.
            Assert.Equal(new byte[] { 0x0A, 0xFF }, AnyTypeFactory.CreateAnyTypeBy("0x0AFF", DataType.Binary).GetValue<byte[]>());
            Assert.Null(AnyTypeFactory.StringToByteArray(""));

            // Symbol stores one character as four bytes: its UTF-8 encoding padded with zeros. "x"
            // becomes 0x78 and three zeros, and a character outside the Basic Multilingual Plane
            // fills all four bytes. Two characters are refused with ArgumentOutOfRangeException.
            Assert.Equal(new byte[] { 0x78, 0, 0, 0 }, AnyTypeFactory.CreateAnyTypeBy("x", DataType.Symbol).GetValue<byte[]>());
            Assert.Equal(new byte[] { 0xF0, 0x9F, 0x98, 0x80 }, AnyTypeFactory.CreateAnyTypeBy("\U0001F600", DataType.Symbol).GetValue<byte[]>());
            Assert.Throws<ArgumentOutOfRangeException>(() => AnyTypeFactory.CreateAnyTypeBy("xy", DataType.Symbol));

            // An unknown name and DataType.Invalid both give null, but an int code with no enum
            // member throws NotImplementedException, so callers must handle both outcomes.
            Assert.Null(AnyTypeFactory.CreateAnyTypeBy("1", "NoSuchType"));
            Assert.Null(AnyTypeFactory.CreateAnyTypeBy("1", DataType.Invalid));
            Assert.Throws<NotImplementedException>(() => AnyTypeFactory.CreateAnyTypeBy("1", 200));
        }

        [Fact]
        public void TagValuesTakeOnlyTagTypes()
        {
            // Tag value carrying 2.5, with both integer fields zero.
            var tag = new WinccTagValue(_Time, 0, 0, 2.5);

            Assert.Equal(DataType.WinCC_Double, AnyTypeFactory.CreateAnyTypeWinccBy(tag, DataType.WinCC_Double).ValueType);
            // Only WinCC tag types are accepted here; a plain Double throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => AnyTypeFactory.CreateAnyTypeWinccBy(tag, DataType.Double));
        }

        [Fact]
        public void FactoryInterfaceTagsEachValueAsItsNameSays()
        {
            // Each create method on the interface is paired with the DataType its value must
            // report. The last pair also shows a single Symbol byte padded to four.
            ICommonDataFactory factory = new CommonDataFactory();
            var tag = new WinccTagValue();
            var pairs = new[]
            {
                (factory.CreateAnyTypeDouble(1), DataType.Double),
                (factory.CreateAnyTypeBoolean(true), DataType.Bool),
                (factory.CreateAnyTypeInt64(1), DataType.Int64),
                (factory.CreateAnyTypeInt32(1), DataType.Int32),
                (factory.CreateAnyTypeInt16(1), DataType.Int16),
                (factory.CreateAnyTypeInt8(1), DataType.Int8),
                (factory.CreateAnyTypeString("a"), DataType.String),
                (factory.CreateAnyTypeUInt64(1), DataType.Uint64),
                (factory.CreateAnyTypeUInt32(1), DataType.Uint32),
                (factory.CreateAnyTypeUInt16(1), DataType.Uint16),
                (factory.CreateAnyTypeUInt8(1), DataType.Uint8),
                (factory.CreateAnyTypeFileTime(1), DataType.FileTime),
                (factory.CreateAnyTypeDateTimeOffset(_Time), DataType.DateTimeOffset),
                (factory.CreateAnyTypeTicks(1), DataType.Ticks),
                (factory.CreateAnyTypeFloat(1), DataType.Float),
                (factory.CreateAnyTypeWinccAggregateValue(new WinccAggregateValue()), DataType.WinCC_AggregateValue),
                (factory.CreateAnyTypeTrendControlAggregateValue(new TrendControlAggregateValue()), DataType.WinCC_TrendControlAggregateValue),
                (factory.CreateAnyTypeWinccTagValueUnknown(tag), DataType.WinCC_Unknown),
                (factory.CreateAnyTypeWinccTagValueBoolean(tag), DataType.WinCC_Boolean),
                (factory.CreateAnyTypeWinccTagValueDate(tag), DataType.WinCC_Date),
                (factory.CreateAnyTypeWinccTagValueDouble(tag), DataType.WinCC_Double),
                (factory.CreateAnyTypeWinccTagValueInteger(tag), DataType.WinCC_Integer),
                (factory.CreateAnyTypeWinccTagValueText(tag), DataType.WinCC_Text),
                (factory.CreateAnyTypeBit8(1), DataType.Bit8),
                (factory.CreateAnyTypeBit16(1), DataType.Bit16),
                (factory.CreateAnyTypeBit32(1), DataType.Bit32),
                (factory.CreateAnyTypeBit64(1), DataType.Bit64),
                (factory.CreateAnyTypeByteArray(new byte[] { 1 }), DataType.Binary),
                (factory.CreateAnyTypeChar(new byte[] { 0x78 }), DataType.Symbol),
            };

            Assert.All(pairs, pair => Assert.Equal(pair.Item2, pair.Item1.ValueType));
            Assert.Equal(new byte[] { 0x78, 0, 0, 0 }, pairs.Last().Item1.GetValue<byte[]>());
            // After casting to IGenericValue, the three generic value kinds are told apart by
            // Kind.
            Assert.Equal(GenericValueKind.DataPoint, ((IGenericValue)factory.CreateDataPoint()).Kind);
            Assert.Equal(GenericValueKind.EdgeEvent, ((IGenericValue)factory.CreateEdgeEvent()).Kind);
            Assert.Equal(GenericValueKind.DataRange, ((IGenericValue)factory.CreateDataRange()).Kind);
        }

        [Fact]
        public void StaticCreationNeedsTheRegisteredClrType()
        {
            // Without an explicit type, the CLR type picks the DataType: long gives Int64 and
            // byte[] gives Binary. Decimal has no mapping, so it throws.
            Assert.Equal(DataType.Int64, CommonDataFactory.CreateAnyType(5L).ValueType);
            Assert.Equal(DataType.Binary, CommonDataFactory.CreateAnyType(new byte[] { 1 }).ValueType);
            Assert.Throws<NotSupportedException>(() => CommonDataFactory.CreateAnyType(1.5m));

            // With an explicit DataType, the CLR type must be the one registered for it. Ticks
            // takes long, so an int 5 is refused instead of being widened.
            Assert.Equal(5L, CommonDataFactory.CreateAnyType(5L, DataType.Ticks).GetValue<long>());
            Assert.Throws<NotSupportedException>(() => CommonDataFactory.CreateAnyType(5, DataType.Ticks));
        }

        [Fact]
        public void InternalTagAndAggregatePointsReadBackTheirValue()
        {
            // A fresh internal tag point reads back a default tag value that is equal by fields to
            // new WinccTagValue().
            var tagPoint = CommonDataFactory.CreateDataPointInternalWinccTagValue();
            Assert.Equal(new WinccTagValue(), tagPoint.GetWinccTagValue());
            var tag = new WinccTagValue(_Time, 1, 2, 3.5);
            tagPoint.WinccTagValue = tag;
            // Assert.Same checks identity: the getter returns the very instance that was set. The
            // aggregate point does the same for its constructor argument and for its setter.
            Assert.Same(tag, tagPoint.GetWinccTagValue());

            var aggregate = new WinccAggregateValue { AVG = 1 };
            var aggregatePoint = CommonDataFactory.CreateDataPointInternalWinccAggregateValue(aggregate);
            Assert.Same(aggregate, aggregatePoint.GetWinccAggregateValue());
            var other = new WinccAggregateValue { AVG = 2 };
            aggregatePoint.WinccAggregateValue = other;
            Assert.Same(other, aggregatePoint.GetWinccAggregateValue());
        }

        [Fact]
        public void ValuesAreEqualByContentAndType()
        {
            // Binary values compare element by element, so two separate arrays holding the same
            // bytes are equal.
            Assert.True(CommonDataFactory.CreateAnyType(new byte[] { 1, 2 }).EqualsWithReferenceCheck(CommonDataFactory.CreateAnyType(new byte[] { 1, 2 })));
            Assert.False(CommonDataFactory.CreateAnyType(new byte[] { 1, 2 }).EqualsWithReferenceCheck(CommonDataFactory.CreateAnyType(new byte[] { 1, 3 })));
            // Two null binaries are equal, and a null IAnyType reference equals null through the
            // extension, but a real value never equals null.
            Assert.True(AnyTypeFactory.CreateAnyTypeBinary(null).EqualsWithReferenceCheck(AnyTypeFactory.CreateAnyTypeBinary(null)));
            // The same number as Int64 and as Ticks is not equal, so the DataType is part of
            // equality.
            Assert.False(AnyTypeFactory.CreateAnyTypeInt64(5).Equals(AnyTypeFactory.CreateAnyTypeTicks(5)));
            Assert.True(((IAnyType)null).EqualsWithReferenceCheck(null));
            Assert.False(AnyTypeFactory.CreateAnyTypeInt64(5).EqualsWithReferenceCheck(null));
            // The name "Char" and DataType.Symbol build equal values, so both routes give the same
            // type and bytes.
            Assert.True(AnyTypeFactory.CreateAnyTypeBy("x", DataType.Symbol).Equals(AnyTypeFactory.CreateAnyTypeBy("x", "Char")));
            Assert.False(AnyTypeFactory.CreateAnyTypeBy("x", DataType.Symbol).Equals(AnyTypeFactory.CreateAnyTypeBy("y", DataType.Symbol)));
        }

        [Fact]
        public void DataPointsAreEqualBySeriesTimestampAndValue()
        {
            // Local builder that varies only the first part of the series id and the minute, so
            // each of them can be shown to take part in equality.
            DataPoint Make(uint series, int minute) => new DataPoint
            {
                ValueSeriesId = new ClientId(series, 0, 0, 0, 0, 0),
                Timestamp = _Time.AddMinutes(minute),
                Value = AnyTypeFactory.CreateAnyTypeInt32(7),
            };

            Assert.True(Make(1, 0).Equals(Make(1, 0)));
            Assert.False(Make(1, 0).Equals(Make(2, 0)));
            Assert.False(Make(1, 0).Equals(Make(1, 1)));
            Assert.False(Make(1, 0).Equals((IDataPoint)null));
            // Assigning an Unknown-typed value to a DataPoint throws InvalidOperationException, so
            // the setter rejects that type.
            Assert.Throws<InvalidOperationException>(() => new DataPoint { Value = AnyTypeFactory.CreateAnyTypeUnknown("x") });
        }

        [Fact]
        public void TagValuesAreEqualByTheirFields()
        {
            // Tag values are equal when their fields match. A difference of one tick in the time,
            // or in the third argument, makes them unequal.
            Assert.Equal(new WinccTagValue(_Time, 1, 2, 3.5), new WinccTagValue(_Time, 1, 2, 3.5));
            Assert.Equal(new WinccTagValue { Value = 1 }, new WinccTagValue { Value = 1 });
            Assert.NotEqual(new WinccTagValue(_Time, 1, 2, 3.5), new WinccTagValue(_Time.AddTicks(1), 1, 2, 3.5));
            Assert.NotEqual(new WinccTagValue(_Time, 1, 2, 3.5), new WinccTagValue(_Time, 1, 3, 3.5));
            // ToString pads the value to a fixed width and prints Q as sixteen digits. With the
            // arguments (time, 1, 2, 3.5) it shows F=1 and Q=2, and a default tag value ends with
            // STS=null.
            Assert.StartsWith("(V=       3.5|Q=0000000000000002|F=1| STS=", new WinccTagValue(_Time, 1, 2, 3.5).ToString());
            Assert.EndsWith("| STS=null)", new WinccTagValue().ToString());
        }

        [Fact]
        public void AggregatesAreEqualByTheirFields()
        {
            Assert.Equal(new WinccAggregateValue { AggregateId = 1, AVG = 2 }, new WinccAggregateValue { AggregateId = 1, AVG = 2 });
            Assert.NotEqual(new WinccAggregateValue { AggregateId = 1 }, new WinccAggregateValue { AggregateId = 2 });
            // An aggregate with a NaN average is unequal even to an identical one.
            Assert.NotEqual(new WinccAggregateValue { AVG = double.NaN }, new WinccAggregateValue { AVG = double.NaN });
            Assert.Equal(new TrendControlAggregateValue { WAV_Lin = 2 }, new TrendControlAggregateValue { WAV_Lin = 2 });
            Assert.NotEqual(new TrendControlAggregateValue { Quality = 1 }, new TrendControlAggregateValue { Quality = 2 });

            var trend = new TrendControlAggregateValue
            {
                IntervalRange = TimeSpan.FromMinutes(1),
                TimestampMinValue = new DateTimeOffset(2026, 12, 14, 12, 0, 0, TimeSpan.FromHours(2)),
            };
            // A minimum timestamp set with a +2 hour offset equals the base instant, and ToString
            // prints it with +00:00, so it is stored in UTC.
            Assert.Equal(_Time, trend.TimestampMinValue);
            // ToString opens with the interval range as SIZE in hh:mm:ss form.
            Assert.StartsWith("SIZE=[00:01:00]  |  NUM=", trend.ToString());
            Assert.Contains("@[2026-12-14T10:00:00.0000000+00:00]", trend.ToString());
        }

        [Fact]
        public void NullablesAreEqualByValue()
        {
            // In the nullable overload, null equals null and a value equals the same value. A
            // value is unequal to null and to a different value.
            Assert.True(((int?)null).EqualsWithReferenceCheck(null));
            Assert.True(((int?)3).EqualsWithReferenceCheck(3));
            Assert.False(((int?)3).EqualsWithReferenceCheck(null));
            Assert.False(((int?)3).EqualsWithReferenceCheck(4));
        }

        [Fact]
        public void MappedTypeNamesGiveTheMappedClrType()
        {
            // Takes the column type names that have both a DataType name and a CLR type, apart
            // from CHAR and DATETIME; 17 names qualify. Parsing "1" under each must yield exactly
            // its mapped CLR type.
            var names = CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString.Keys
                .Where(name => CHROMDataTypeMapping.ChromTypeDotNetTypeMapping.ContainsKey(name) && name != "CHAR" && name != "DATETIME")
                .ToList();

            Assert.Equal(17, names.Count);
            Assert.All(names, name => Assert.IsType(
                CHROMDataTypeMapping.ChromTypeDotNetTypeMapping[name],
                AnyTypeFactory.CreateAnyTypeBy("1", CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString[name]).GetValueAsObject()));
            // CHAR and DATETIME are checked separately, against the types their parsed values
            // hold: byte[] and long.
            Assert.IsType<byte[]>(AnyTypeFactory.CreateAnyTypeBy("1", CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString["CHAR"]).GetValueAsObject());
            Assert.IsType<long>(AnyTypeFactory.CreateAnyTypeBy("1", CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString["DATETIME"]).GetValueAsObject());
        }

        [Fact]
        public void MappingsLoadWithDistinctKeys()
        {
            // The counts pin each table's size, so adding or dropping an entry fails here. Sample
            // lookups follow.
            Assert.Equal(21, CHROMDataTypeMapping.Mapping.Count);
            Assert.Equal(DataType.Double, CHROMDataTypeMapping.ChromTypeAnyTypeMapping["VALUELREAL"]);
            Assert.Equal(57, CHROMDataTypeMapping.DefaultColumnsTypes.Count);
            Assert.Equal("DATETIME", CHROMDataTypeMapping.DefaultColumnsTypes["ACKNOWLEDGEMENTTIME"]);
            Assert.Equal(27, CHROMDataTypeMapping.ChromTypeSqlTypeMapping.Count);
            // CONNECTION's column type name is itself the key into the SQL type table, which gives
            // binary(24).
            Assert.Equal("binary(24)", CHROMDataTypeMapping.ChromTypeSqlTypeMapping[CHROMDataTypeMapping.DefaultColumnsTypes["CONNECTION"]]);
            Assert.Equal("varbinary(max)", CHROMDataTypeMapping.ChromTypeSqlTypeMapping["BINARY"]);
            Assert.Equal(System.Data.SqlDbType.Bit, CHROMDataTypeMapping.DataTypeToSqlDbType[DataType.Bool]);

            // IsWinccType tells the upper-case WORD member apart from Word, and a null data point
            // gives false instead of throwing.
            Assert.True(DataType.WORD.IsWinccType());
            Assert.False(DataType.Word.IsWinccType());
            Assert.False(((IDataPoint)null).IsWinccType());
        }
    }
}
