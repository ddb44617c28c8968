/*
 * Builds IAnyType values. Each one is an AnyType<T> that holds a payload together with a DataType
 * tag. The CreateAnyTypeBy overloads take text plus a kind, given as a name, an integer or a
 * DataType. They parse the text into the matching .NET type and hand it to one of the typed
 * creators. Those creators and the WinCC helpers all end in the private generic CreateAnyType. Bad
 * text surfaces as the framework's parse exceptions. Invalid, Unknown and the aggregate kinds
 * yield null, and kinds the switch does not handle throw.
 */
namespace Siemens.ProcessHistorian.Common.Data
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Siemens.ProcessHistorian.Common.Data.Interfaces;
    using Siemens.ProcessHistorian.Common.Interfaces.Enums;

    public class AnyTypeFactory
    {
        public static IAnyType CreateAnyTypeBy(string value, string dataType)
        {
            DataType enumDataType;
            // Enum.TryParse ignores case and also accepts numeric strings. Its result is
            // discarded, so an unrecognized name leaves enumDataType at the enum's zero value, and
            // that value is what the switch below sees.
            Enum.TryParse(dataType, true, out enumDataType);
            return CreateAnyTypeBy(value, enumDataType);
        }

        public static IAnyType CreateAnyTypeBy(string value, int dataType)
        {
            // The cast does no range check, so an integer that names no DataType member falls to
            // the default branch and throws NotImplementedException.
            return CreateAnyTypeBy(value, (DataType)dataType);
        }

        public static IAnyType CreateAnyTypeBy(string value, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Bool:
                case DataType.WinCC_Boolean:
                    // Besides the "True"/"False" forms that bool.Parse accepts, the digits "0" and
                    // "1" are mapped explicitly. Other text such as "2" throws FormatException
                    // from bool.Parse.
                    if (value == "0")
                    {
                        return CreateAnyTypeBool(false);
                    }
                    else if (value == "1")
                    {
                        return CreateAnyTypeBool(true);
                    }

                    return CreateAnyTypeBool(bool.Parse(value));
                case DataType.Int8:
                    // Integer kinds parse with the current culture and throw OverflowException
                    // when the number does not fit, e.g. "200" for Int8 or "-1" for Uint8.
                    return CreateAnyTypeInt8(sbyte.Parse(value));
                case DataType.Int16:
                    return CreateAnyTypeInt16(short.Parse(value));
                case DataType.Int32:
                case DataType.WinCC_Integer:
                    return CreateAnyTypeInt32(int.Parse(value));
                case DataType.Int64:
                    return CreateAnyTypeInt64(long.Parse(value));
                case DataType.Uint8:
                    return CreateAnyTypeUint8(byte.Parse(value));
                case DataType.Uint16:
                    return CreateAnyTypeUint16(ushort.Parse(value));
                case DataType.Uint32:
                    return CreateAnyTypeUint32(uint.Parse(value));
                case DataType.Uint64:
                    return CreateAnyTypeUint64(ulong.Parse(value));
                case DataType.Double:
                case DataType.WinCC_Double:
                    // Double uses NumberStyles.Any with the invariant culture, so "1,234.5" reads
                    // as 1234.5. Float below keeps the default float styles, also with the
                    // invariant culture.
                    return CreateAnyTypeDouble(double.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture));
                case DataType.Bit8:
                    // Bit8 accepts either a signed value or an unsigned 0–255 value. The unsigned
                    // form is reinterpreted as sbyte, so in the default unchecked context "255"
                    // and "-1" both give -1.
                    if (value.StartsWith("-"))
                    {
                        return CreateAnyTypeBit8(sbyte.Parse(value));
                    }

                    return CreateAnyTypeBit8((sbyte)byte.Parse(value));
                case DataType.Bit16:
                    return CreateAnyTypeBit16(short.Parse(value));
                case DataType.Bit32:
                    return CreateAnyTypeBit32(int.Parse(value));
                case DataType.Bit64:
                    return CreateAnyTypeBit64(long.Parse(value));
                case DataType.Float:
                    return CreateAnyTypeFloat(float.Parse(value, CultureInfo.InvariantCulture));
                case DataType.FileTime:
                case DataType.WinCC_Date:
                    // FileTime and WinCC_Date expect the raw 64-bit count written as digits, not a
                    // formatted date.
                    return CreateAnyTypeFileTime(long.Parse(value));
                case DataType.DateTimeOffset:
                    // Unlike the numeric cases, this parse uses the current culture's date
                    // formats.
                    return CreateAnyTypeDateTimeOffset(DateTimeOffset.Parse(value));
                case DataType.Binary:
                    // Binary text is hex after a two-character prefix. Null or empty text produces
                    // a Binary value whose payload is null.
                    return CreateAnyTypeBinary(StringToByteArray(value));
                case DataType.String:
                case DataType.WinCC_Text:
                    return CreateAnyTypeString(value);
                case DataType.Ticks:
                    return CreateAnyTypeTicks(long.Parse(value));
                case DataType.Symbol:
                    // Symbol text must be exactly one character, either one UTF-16 char or one
                    // surrogate pair. It becomes its UTF-8 bytes zero-padded to 4, validated in
                    // StringToUtf8ByteArray and again in CreateAnyTypeChar.
                    return CreateAnyTypeChar(value.StringToUtf8ByteArray());
                // These kinds return null instead of throwing, so callers must check the result;
                // the aggregate kinds have no textual form here.
                case DataType.Invalid:
                    return null;
                case DataType.Unknown:
                case DataType.WinCC_Unknown:
                case DataType.WinCC_AggregateValue:
                case DataType.WinCC_TrendControlAggregateValue:
                    return null;
                default:
                    // Reached by DataType values not listed above, including integers cast from
                    // outside the enum.
                    throw new NotImplementedException(string.Format("The data type conversion to any type {0} is not implemented", dataType));
            }
        }

        public static IAnyType CreateAnyTypeDouble(double value)
        {
            return CreateAnyType(value, DataType.Double);
        }

        /// <summary>
        /// Null or empty text returns null. Otherwise the first two characters are removed whatever
        /// they are, so the digits must follow a two-character prefix. Text of one character throws
        /// in Remove.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return null;
            }

            // remove 0x
            hex = hex.Remove(0, 2);

            // Only even offsets are kept, so each offset x covers characters x and x+1; "0x0AFF"
            // gives "0A" and "FF", i.e. [0x0A, 0xFF]. An odd digit count makes the last Substring
            // throw.
            return
                Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();
        }

        public static IAnyType CreateAnyTypeBool(bool value)
        {
            return CreateAnyType(value, DataType.Bool);
        }

        public static IAnyType CreateAnyTypeInt64(long value)
        {
            return CreateAnyType(value, DataType.Int64);
        }

        public static IAnyType CreateAnyTypeInt32(int value)
        {
            return CreateAnyType(value, DataType.Int32);
        }

        public static IAnyType CreateAnyTypeInt16(short value)
        {
            return CreateAnyType(value, DataType.Int16);
        }

        public static IAnyType CreateAnyTypeInt8(sbyte value)
        {
            return CreateAnyType(value, DataType.Int8);
        }

        public static IAnyType CreateAnyTypeString(string value)
        {
            return CreateAnyType(value, DataType.String);
        }

        public static IAnyType CreateAnyTypeUint64(ulong value)
        {
            return CreateAnyType(value, DataType.Uint64);
        }

        public static IAnyType CreateAnyTypeUint32(uint value)
        {
            return CreateAnyType(value, DataType.Uint32);
        }

        public static IAnyType CreateAnyTypeUint16(ushort value)
        {
            return CreateAnyType(value, DataType.Uint16);
        }

        public static IAnyType CreateAnyTypeUint8(byte value)
        {
            return CreateAnyType(value, DataType.Uint8);
        }

        /// <summary>
        /// The payload is stored under its interface type, because CreateAnyType takes T from the
        /// declared parameter type.
        /// </summary>
        public static IAnyType CreateAnyTypeAggregateValue(IWinccAggregateValue value)
        {
            return CreateAnyType(value, DataType.WinCC_AggregateValue);
        }

        public static IAnyType CreateAnyTypeTrendControlAggregateValue(ITrendControlAggregateValue value)
        {
            return CreateAnyType(value, DataType.WinCC_TrendControlAggregateValue);
        }

        public static IAnyType CreateAnyTypeFileTime(long value)
        {
            return CreateAnyType(value, DataType.FileTime);
        }

        public static IAnyType CreateAnyTypeDateTimeOffset(DateTimeOffset value)
        {
            return CreateAnyType(value, DataType.DateTimeOffset);
        }

        public static IAnyType CreateAnyTypeTicks(long value)
        {
            return CreateAnyType(value, DataType.Ticks);
        }

        public static IAnyType CreateAnyTypeFloat(float value)
        {
            return CreateAnyType(value, DataType.Float);
        }

        public static IAnyType CreateAnyTypeBit64(long value)
        {
            return CreateAnyType(value, DataType.Bit64);
        }

        public static IAnyType CreateAnyTypeBit32(int value)
        {
            return CreateAnyType(value, DataType.Bit32);
        }

        public static IAnyType CreateAnyTypeBit16(short value)
        {
            return CreateAnyType(value, DataType.Bit16);
        }

        public static IAnyType CreateAnyTypeBit8(sbyte value)
        {
            return CreateAnyType(value, DataType.Bit8);
        }

        public static IAnyType CreateAnyTypeBinary(byte[] value)
        {
            return CreateAnyType(value, DataType.Binary);
        }

        /// <summary>
        /// Wraps a WinCC tag value under one of the six WinCC scalar kinds; the kind only labels
        /// the value and nothing is converted. Every other kind, listed or not, throws
        /// NotSupportedException.
        /// </summary>
        public static IAnyType CreateAnyTypeWinccBy(IWinccTagValue value, DataType dataType)
        {
            switch (dataType)
            {
                case DataType.WinCC_Unknown:
                case DataType.WinCC_Integer:
                case DataType.WinCC_Double:
                case DataType.WinCC_Date:
                case DataType.WinCC_Boolean:
                case DataType.WinCC_Text:
                    return CreateAnyType(value, dataType);

                case DataType.Invalid:
                case DataType.Unknown:
                case DataType.Bool:
                case DataType.Int8:
                case DataType.Int16:
                case DataType.Int32:
                case DataType.Int64:
                case DataType.Uint8:
                case DataType.Uint16:
                case DataType.Uint32:
                case DataType.Uint64:
                case DataType.Double:
                case DataType.Bit8:
                case DataType.Bit16:
                case DataType.Bit32:
                case DataType.Bit64:
                case DataType.Float:
                case DataType.FileTime:
                case DataType.String:
                case DataType.Ticks:
                case DataType.Symbol:
                case DataType.DateTimeOffset:
                case DataType.WinCC_AggregateValue:
                case DataType.WinCC_TrendControlAggregateValue:
                    throw new NotSupportedException(string.Format("Data type {0} is not supported", dataType));
                case DataType.Binary:
                    throw new NotSupportedException(string.Format("Data type {0} is not supported", dataType));
                default:
                    throw new NotSupportedException(string.Format("Data type {0} is not supported", dataType));
            }
        }

        public static IAnyType CreateAnyTypeWinccTagValueUnknown(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Unknown);
        }

        public static IAnyType CreateAnyTypeWinccTagValueBoolean(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Boolean);
        }

        public static IAnyType CreateAnyTypeWinccTagValueDate(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Date);
        }

        public static IAnyType CreateAnyTypeWinccTagValueDouble(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Double);
        }

        public static IAnyType CreateAnyTypeWinccTagValueInteger(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Integer);
        }

        public static IAnyType CreateAnyTypeWinccTagValueText(IWinccTagValue value)
        {
            return CreateAnyType(value, DataType.WinCC_Text);
        }

        /// <summary>
        /// Checks that the bytes form a single UTF-8 character of at most 4 bytes and stores them
        /// zero-padded to length 4; a 4-byte input is kept as is. Null input throws before anything
        /// is built.
        /// </summary>
        public static IAnyType CreateAnyTypeChar(byte[] value)
        {
            return CreateAnyType(value.GetValidatedFixedLenghtUtf8ByteArray(), DataType.Symbol);
        }

        /// <summary>
        /// T is inferred from the compile-time type of the argument, so CreateAnyTypeInt32 yields
        /// AnyType&lt;int&gt; and the WinCC helpers yield AnyType&lt;IWinccTagValue&gt;. The
        /// DataType tag is stored alongside and is not checked against T.
        /// </summary>
        private static IAnyType CreateAnyType<T>(T value, DataType dataType)
        {
            return new AnyType<T>(value, dataType);
        }

        /// <summary>
        /// Keeps the raw text tagged Unknown, whereas CreateAnyTypeBy returns null for the Unknown
        /// kind.
        /// </summary>
        public static IAnyType CreateAnyTypeUnknown(string value)
        {
            return CreateAnyType(value, DataType.Unknown);
        }
    }
}
