/*
 * Maps each column of a generic-value row to and from an IGenericValue through one static table of
 * per-column handlers, where an entry's position in the table is also its column ordinal. Reading
 * walks the table in order and passes dataReader.GetValue(i) to entry i; property columns copy
 * straight into a property, while typed value columns only fill Value when the DataType read
 * earlier matches their type. Writing yields one value or SqlParameter per index, named "@" plus
 * the column name. Because DataTypeId and InternalFlags come before the typed columns, callers
 * must go through indices in ascending order. NaN and infinities of Real and LReal values are
 * stored as zero plus InternalFlags bits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
    /// <summary>
    /// Utility class to make it easier to read and write generic values to a database.
    /// When extending the GenericValue class with new properties, you will also have to extend this class for read/write support.
    /// </summary>
    public class GenericValueColumnReaderWriter
    {
        /// <summary>
        /// Name as "[name]", joined into SelectStatementColumnList.
        /// </summary>
        private readonly string _ColumnNameWithinBracket;
        private readonly string _ColumnNameWithAt;

        /// <summary>
        /// Stays Unknown for property columns; typed entries hold the DataType whose values they
        /// carry, and ReadValue and GetWritableValue skip such a column when the value's type
        /// differs.
        /// </summary>
        protected DataType _ColumnDataType;
        /// <summary>
        /// Set only for property columns; when present, ReadValue uses it alone and never checks
        /// the type or runs the any-type reader or post-processor.
        /// </summary>
        protected ReadGenericValueValueHandler _ReadGenericValueValueHandler;
        protected ReadAnyTypeValueHandler _ReadAnyTypeValueHandler;
        /// <summary>
        /// Runs after a typed value has been read; Real and LReal use PostProcessValue to turn
        /// stored zeros back into NaN or infinity.
        /// </summary>
        protected ReadPostProcessor _ReadPostProcessor;

        /// <summary>
        /// When set, GetWritableValue returns its result whatever the value's data type is.
        /// </summary>
        protected GetWritableGenericValueValueHandler _GetWritableGenericValueValueHandler;
        protected GetWritableAnyTypeValueHandler _GetWritableAnyTypeValueHandler;

        /// <summary>
        /// Also the number of columns in SelectStatementColumnList, since both come from the same
        /// table.
        /// </summary>
        public static int NumberOfColumns => _ColumnValueHandlers.Length;

        /// <summary>
        /// Builds both name forms once so reads and writes need no string work per row.
        /// </summary>
        protected GenericValueColumnReaderWriter(string columnName)
        {
            _ColumnNameWithAt = $"@{columnName}";
            _ColumnNameWithinBracket = $"[{columnName}]";

            _ColumnDataType = DataType.Unknown;
        }

        /// <summary>
        /// Constructor for property columns, which read and write a single IGenericValue property
        /// and keep the Unknown column type.
        /// </summary>
        private GenericValueColumnReaderWriter(string columnName, ReadGenericValueValueHandler readGenericValueValueHandler, GetWritableGenericValueValueHandler getWritableGenericValueValueHandler)
            : this(columnName)
        {
            _ReadGenericValueValueHandler = readGenericValueValueHandler;
            _GetWritableGenericValueValueHandler = getWritableGenericValueValueHandler;
        }

        /// <summary>
        /// Index i is used both as table index and reader ordinal, so the reader's columns must be
        /// in SelectStatementColumnList order.
        /// </summary>
        public static void ReadValues(IDataReader dataReader, IGenericValue genericValue)
        {
            for (var i = 0; i < NumberOfColumns; i++)
            {
                ReadValue(dataReader, genericValue, i);
            }
        }

        /// <summary>
        /// Reading a single typed column only works after DataTypeId (read earlier in the table)
        /// has set genericValue.DataType.
        /// </summary>
        public static void ReadValue(IDataReader dataReader, IGenericValue genericValue, int i)
        {
            var readerWriter = _ColumnValueHandlers[i];
            if (readerWriter._ReadGenericValueValueHandler != null)
            {
                // DBNull is handed on unchanged; of the property handlers only SourceTimeStamp and
                // RangeInstanceID test for it.
                readerWriter._ReadGenericValueValueHandler(genericValue, dataReader.GetValue(i));
                return;
            }

            // A row holds its value in the one typed column matching its DataType, so every other
            // typed column is skipped, post-processor included.
            if (genericValue.DataType != readerWriter._ColumnDataType)
            {
                return;
            }

            if (readerWriter._ReadAnyTypeValueHandler != null)
            {
                // The Value setter of GenericValue throws if the produced value has type Unknown.
                genericValue.Value = readerWriter._ReadAnyTypeValueHandler(dataReader.GetValue(i));
            }

            readerWriter._ReadPostProcessor?.Invoke(genericValue);
        }

        /// <summary>
        /// Returns null for a typed column when Value is null or of another type, so only the
        /// matching typed column gets data. The InternalFlags handler can swap Value for zero,
        /// which changes what the Real and LReal columns return afterwards.
        /// </summary>
        public static object GetWritableValue(IGenericValue genericValue, int i)
        {
            var readerWriter = _ColumnValueHandlers[i];
            if (readerWriter._GetWritableGenericValueValueHandler != null)
            {
                return readerWriter._GetWritableGenericValueValueHandler(genericValue);
            }

            // A null Value yields null for every typed column.
            if (genericValue.Value is null || genericValue.Value.ValueType != readerWriter._ColumnDataType) { return null; }

            return readerWriter._GetWritableAnyTypeValueHandler?.Invoke(genericValue.Value);
        }

        /// <summary>
        /// Columns whose DataType has an entry in DataTypeToSqlDbType get an explicit SqlDbType;
        /// the rest let SqlParameter infer the type from the value. Either branch calls
        /// GetWritableValue once, with its side effects.
        /// </summary>
        public static SqlParameter GetSqlParameter(IGenericValue genericValue, int i)
        {
            var readerWriter = _ColumnValueHandlers[i];
            return CHROMDataTypeMapping.DataTypeToSqlDbType.ContainsKey(readerWriter._ColumnDataType)
                       ? (new SqlParameter(readerWriter._ColumnNameWithAt, CHROMDataTypeMapping.DataTypeToSqlDbType[readerWriter._ColumnDataType])
                          {
                              Value = GetWritableValue(genericValue, i)
                          })
                       : new SqlParameter(readerWriter._ColumnNameWithAt, GetWritableValue(genericValue, i));
        }

        public static string GetColumnNameWithAt(int i) => _ColumnValueHandlers[i]._ColumnNameWithAt;

        /// <summary>
        /// The Char column is stored as a UTF-8 byte array and exposed as a string.
        /// </summary>
        private static string Utf8CharToString(object value) => Utf8Helpers.Utf8ByteArrayToString((byte[])value);

        private static byte[] StringToUtf8Char(object value) => Utf8Helpers.StringToUtf8ByteArray((string)value);

        /// <summary>
        /// Helper method that converts DBNull.Value to null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string StringObjectToString(object value)
        {
            // Turns a database NULL into a null string instead of failing on the cast.
            if (value is DBNull)
            {
                return null;
            }

            return (string)value;
        }

        /// <summary>
        /// Computes the InternalFlags byte to store and, for special Real or LReal values, replaces
        /// genericValue.Value with zero of the same type. Example: an LReal of
        /// double.PositiveInfinity with no flags yields the PositiveInfinity bit and leaves Value
        /// at 0.0.
        /// </summary>
        private static byte GetInternalFlags(IGenericValue genericValue)
        {
            var specialValueFlags = Data.InternalFlags.NaN | Data.InternalFlags.NegativeInfinity | Data.InternalFlags.PositiveInfinity;
            // Old special-value bits are cleared first so the stored bits reflect only the current
            // value; all other bits pass through.
            var internalFlags = (InternalFlags)genericValue.InternalFlags & ~specialValueFlags;
            var anyType = genericValue.Value;
            if (anyType is null) { return (byte)internalFlags; }

            if (anyType.ValueType == DataType.LReal)
            {
                var value = anyType.GetValue<double>();

                // Equals is used instead of ==, because double.NaN.Equals(double.NaN) is true
                // while NaN == NaN is false, so NaN is detected.
                UpdateInternalFlag(value, double.NaN, ref internalFlags, Data.InternalFlags.NaN);
                UpdateInternalFlag(value, double.NegativeInfinity, ref internalFlags, Data.InternalFlags.NegativeInfinity);
                UpdateInternalFlag(value, double.PositiveInfinity, ref internalFlags, Data.InternalFlags.PositiveInfinity);

                // The special-value flags come from the current value alone; other flags are kept.
                if ((internalFlags & specialValueFlags) != 0)
                {
                    genericValue.Value = CommonDataFactory.CreateAnyType(0.0, anyType.ValueType);
                }
            }

            // Tests the original local anyType, so after an LReal was replaced this branch is
            // still not entered.
            if (anyType.ValueType == DataType.Real)
            {
                var value = anyType.GetValue<float>();

                UpdateInternalFlag(value, float.NaN, ref internalFlags, Data.InternalFlags.NaN);
                UpdateInternalFlag(value, float.NegativeInfinity, ref internalFlags, Data.InternalFlags.NegativeInfinity);
                UpdateInternalFlag(value, float.PositiveInfinity, ref internalFlags, Data.InternalFlags.PositiveInfinity);

                if ((internalFlags & specialValueFlags) != 0)
                {
                    genericValue.Value = CommonDataFactory.CreateAnyType(0.0f, anyType.ValueType);
                }
            }

            return (byte)internalFlags;
        }

        /// <summary>
        /// Sets targetInternalFlag when value equals referenceValue by Equals, which also matches
        /// NaN with NaN.
        /// </summary>
        private static void UpdateInternalFlag<T>(T value, T referenceValue, ref InternalFlags internalFlags, InternalFlags targetInternalFlag)
        {
            if (value.Equals(referenceValue))
            {
                internalFlags |= targetInternalFlag;
            }
        }

        /// <summary>
        /// Undoes GetInternalFlags after reading: a stored zero becomes NaN or infinity according
        /// to the read InternalFlags bits.
        /// </summary>
        private static void PostProcessValue(IGenericValue genericValue)
        {
            var internalFlags = (InternalFlags)genericValue.InternalFlags;
            // No flags means the value stays as read and is not rebuilt.
            if (internalFlags == 0)
            {
                return;
            }

            var anyType = genericValue.Value;
            if (anyType is null) { return; }

            if (anyType.ValueType == DataType.LReal)
            {
                var value = anyType.GetValue<double>();

                // If several special bits are set, the later call wins, so PositiveInfinity
                // overrides NegativeInfinity, which overrides NaN.
                UpdateValue(ref value, double.NaN, internalFlags, Data.InternalFlags.NaN);
                UpdateValue(ref value, double.NegativeInfinity, internalFlags, Data.InternalFlags.NegativeInfinity);
                UpdateValue(ref value, double.PositiveInfinity, internalFlags, Data.InternalFlags.PositiveInfinity);

                // Value is rebuilt whenever any flag is set, even if none of the three special
                // bits is, in which case it keeps its number.
                genericValue.Value = CommonDataFactory.CreateAnyType(value, anyType.ValueType);
            }

            if (anyType.ValueType == DataType.Real)
            {
                var value = anyType.GetValue<float>();

                UpdateValue(ref value, float.NaN, internalFlags, Data.InternalFlags.NaN);
                UpdateValue(ref value, float.NegativeInfinity, internalFlags, Data.InternalFlags.NegativeInfinity);
                UpdateValue(ref value, float.PositiveInfinity, internalFlags, Data.InternalFlags.PositiveInfinity);

                genericValue.Value = CommonDataFactory.CreateAnyType(value, anyType.ValueType);
            }
        }

        /// <summary>
        /// Overwrites value with targetValue only when targetInternalFlag is set in internalFlags.
        /// </summary>
        private static void UpdateValue<T>(ref T value, T targetValue, InternalFlags internalFlags, InternalFlags targetInternalFlag)
        {
            if (internalFlags.HasFlag(targetInternalFlag))
            {
                value = targetValue;
            }
        }

        #region Fields
        /// <summary>
        /// Entry order is the column order: DataTypeId must precede the typed columns so reads can
        /// pick the right one, and InternalFlags must precede Real and LReal so writes see the
        /// zeroed value. Typed entries convert between the value's CLR type and a stored type able
        /// to hold its whole range, such as ushort in int, uint in long and ulong in decimal.
        /// </summary>
        private static readonly GenericValueColumnReaderWriter[] _ColumnValueHandlers = new[] {
            new GenericValueColumnReaderWriter("ValueSeriesID",
                                 (genericValue, value) =>
                                 {
                                     genericValue.ValueSeriesUid = (Guid)value;
                                 },
                                 genericValue => genericValue.ValueSeriesUid),
            new GenericValueColumnReaderWriter("TimeStamp",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Timestamp = (DateTimeOffset)value;
                                 },
                                 genericValue => genericValue.Timestamp),
            new GenericValueColumnReaderWriter("Kind",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Kind = (GenericValueKind)value;
                                 },
                                 genericValue => (byte)genericValue.Kind),
            new GenericValueColumnReaderWriter("GenerationID",
                                 (genericValue, value) =>
                                 {
                                     genericValue.GenerationId = (byte)value;
                                 },
                                 genericValue => genericValue.GenerationId),
            new GenericValueColumnReaderWriter("Index0",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Index0 = (int)value;
                                 },
                                 genericValue => genericValue.Index0),
            new GenericValueColumnReaderWriter("Index1",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Index1 = (int)value;
                                 },
                                 genericValue => genericValue.Index1),
            new GenericValueColumnReaderWriter("Index2",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Index2 = (int)value;
                                 },
                                 genericValue => genericValue.Index2),
            new GenericValueColumnReaderWriter("Index3",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Index3 = (byte)value; // Expects that CHROM always returns bytes, and not short/int...
                                 },
                                 genericValue => genericValue.Index3),
            new GenericValueColumnReaderWriter("DataGroupID",
                                 (genericValue, value) =>
                                 {
                                     genericValue.DataGroupId = (byte)value;
                                 },
                                 genericValue => genericValue.DataGroupId),
            new GenericValueColumnReaderWriter("SourceNodeID",
                                 (genericValue, value) =>
                                 {
                                     genericValue.SourceNodeId = (byte)value;
                                 },
                                 genericValue => genericValue.SourceNodeId),
            new GenericValueColumnReaderWriter("InternalFlags",
                                 (genericValue, value) =>
                                 {
                                     genericValue.InternalFlags = (byte)value;
                                 },
                                 genericValue => GetInternalFlags(genericValue)),
            new GenericValueColumnReaderWriter("Flags",
                                 (genericValue, value) =>
                                 {
                                     genericValue.Flags = (long)value;
                                 },
                                 genericValue => genericValue.Flags),
            new GenericValueColumnReaderWriter("Quality",
                                 (genericValue, value) =>
                                 {
                                     // Quality is stored as a signed 16-bit number and
                                     // reinterpreted bit for bit; quality 32768 is written as
                                     // -32768 and read back as 32768.
                                     genericValue.Quality = (UInt16)(Int16)value;
                                 },
                                 genericValue => (Int16)genericValue.Quality),
            new GenericValueColumnReaderWriter("DataTypeId",
                                 (genericValue, value) =>
                                 {
                                     // On write a null Value is stored as ushort.MaxValue, which
                                     // becomes -1 as Int16; reading -1 yields DataType 65535,
                                     // which matches no typed column, so Value stays unset.
                                     genericValue.DataType = (DataType)(UInt16)(Int16)value;
                                 },
                                 genericValue => (Int16)(genericValue.Value is null ? ushort.MaxValue : (int)genericValue.Value.ValueType)),
 
            new GenericValueColumnReaderWriter<bool, bool>("Bool", DataType.Bool, Convert.ToBoolean, Convert.ToBoolean),
            new GenericValueColumnReaderWriter<sbyte, short>("SInt", DataType.SInt, Convert.ToInt16, Convert.ToSByte),
            new GenericValueColumnReaderWriter<byte, byte>("USInt", DataType.USInt, Convert.ToByte, Convert.ToByte),
            new GenericValueColumnReaderWriter<sbyte, byte>("Byte", DataType.Byte8, signedByte => (Byte)(sbyte)signedByte, unsignedByte => (sbyte)(Byte)unsignedByte),
            new GenericValueColumnReaderWriter<short, short>("Int", DataType.Int, Convert.ToInt16, Convert.ToInt16),
            new GenericValueColumnReaderWriter<ushort, int>("UInt", DataType.UInt, Convert.ToInt32, Convert.ToUInt16),

            new GenericValueColumnReaderWriter<short, short>("Word", DataType.Word, Convert.ToInt16, Convert.ToInt16),
            new GenericValueColumnReaderWriter<int, int>("DInt", DataType.DInt, Convert.ToInt32, Convert.ToInt32),

            new GenericValueColumnReaderWriter<uint, long>("UDInt", DataType.UDInt, Convert.ToInt64, Convert.ToUInt32),
            new GenericValueColumnReaderWriter<int, int>("DWord", DataType.DWord, Convert.ToInt32, Convert.ToInt32),
            new GenericValueColumnReaderWriter<long, long>("LInt", DataType.LInt, Convert.ToInt64, Convert.ToInt64),
            new GenericValueColumnReaderWriter<ulong, decimal>("ULInt", DataType.ULInt, Convert.ToDecimal, Convert.ToUInt64),
            new GenericValueColumnReaderWriter<long, long>("LWord", DataType.LWord, Convert.ToInt64, Convert.ToInt64),
            new GenericValueColumnReaderWriter<float, float>("Real", DataType.Real, Convert.ToSingle, Convert.ToSingle, PostProcessValue),
            new GenericValueColumnReaderWriter<double, double>("LReal", DataType.LReal, Convert.ToDouble, Convert.ToDouble, PostProcessValue),
            new GenericValueColumnReaderWriter<long, long>("Time", DataType.Time, Convert.ToInt64, Convert.ToInt64),
            new GenericValueColumnReaderWriter<long, long>("DateTime", DataType.DateTime, Convert.ToInt64, Convert.ToInt64),
            new GenericValueColumnReaderWriter<DateTimeOffset, DateTimeOffset>("DateTimeOffset", DataType.DateTimeOffset, value => (DateTimeOffset)value, value => (DateTimeOffset)value),
            new GenericValueColumnReaderWriter<string, string>("String", DataType.String, StringObjectToString, StringObjectToString),
            new GenericValueColumnReaderWriter<byte[], string>("Char", DataType.Char, Utf8CharToString, StringToUtf8Char),
            new GenericValueColumnReaderWriter<byte[], byte[]>("Binary", DataType.Binary, e => (byte[])e, e => e is DBNull ? null : (byte[])e),
 
            new GenericValueColumnReaderWriter("SourceTimeStamp",
                                 (genericValue, value) =>
                                 {
                                     // A database NULL maps to a null source time stamp.
                                     genericValue.SourceTimeStamp = value is DBNull ? null : (DateTimeOffset?)value;
                                 },
                                 genericValue => genericValue.SourceTimeStamp),

            new GenericValueColumnReaderWriter("RangeInstanceID",
                                 (genericValue, value) =>
                                 {
                                     // A database NULL maps to no owning range, which InstanceUid
                                     // reports as Guid.Empty.
                                     genericValue.RangeInstanceId = value is DBNull ? null : (Guid?)value;
                                 },
                                 genericValue => genericValue.RangeInstanceId),
        };
        #endregion

        /// <summary>
        /// Relies on _ColumnValueHandlers being declared above it, since static fields are
        /// initialised in text order; moving it higher would make it see a null table.
        /// </summary>
        public static readonly string SelectStatementColumnList =
            string.Join(",", _ColumnValueHandlers.Select(e => e._ColumnNameWithinBracket).ToArray());

        /// <summary>
        /// Turns a typed value into the object stored in its column.
        /// </summary>
        protected delegate object GetWritableAnyTypeValueHandler(IAnyType anyType);
        /// <summary>
        /// Produces the stored object for a property column straight from the IGenericValue.
        /// </summary>
        protected delegate object GetWritableGenericValueValueHandler(IGenericValue genericValue);
        /// <summary>
        /// Builds a typed value from the raw reader object of its column.
        /// </summary>
        protected delegate IAnyType ReadAnyTypeValueHandler(object value);
        /// <summary>
        /// Copies a raw reader object, possibly DBNull, into a property of the IGenericValue.
        /// </summary>
        protected delegate void ReadGenericValueValueHandler(IGenericValue genericValue, object value);
        /// <summary>
        /// Adjusts an IGenericValue after its typed value was set, such as restoring special
        /// floating point values.
        /// </summary>
        protected internal delegate void ReadPostProcessor(IGenericValue value);
    }
}
