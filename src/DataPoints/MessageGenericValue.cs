/*
 * Builds the generic value entries that together describe one message. Each factory fills Value
 * (or Flags), the series Guid, the timestamp and a set of index keys. Index2 groups the entries:
 * 64 is shared by the Comment factories, 65 by CustomData, 66 by the process value and text, 67 by
 * message text and 68 by status text. Where Index3 is set, it tells fields within a group apart.
 * Index0 carries a count or position, and Index1 a language id. The XAttribute overloads parse the
 * position from XML and return null when it is absent.
 */
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using System;
using System.Xml.Linq;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class MessageGenericValue : Siemens.ProcessHistorian.Common.Data.GenericValues.GenericValue, IMessageGenericValue
    {
        /// <summary>
        /// The constructor is private, so instances come only from the static factories below, each
        /// returning a fully keyed entry.
        /// </summary>
        private MessageGenericValue()
        {
        }
        /// <summary>
        /// Index0 takes the caller's count, so several comments on one message get distinct keys;
        /// for example, count 2 gives Index0 2, Index2 64, Index3 132.
        /// </summary>
        public static IMessageGenericValue CreateComment(string comment, Guid id, DateTimeOffset timeStamp, int count)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(comment, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index0 = count,
                Index2 = 64,
                Index3 = 132
            };
            return rVal;
        }

        /// <summary>
        /// Same layout as CreateComment but with Index3 133, so the computer name sits beside the
        /// comment text under the same count.
        /// </summary>
        public static IMessageGenericValue CreateCommentComputer(string computer, Guid id, DateTimeOffset timeStamp, int count)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Value = new AnyType<string>(computer, DataType.String);
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index0 = count;
            rVal.Index2 = 64;
            rVal.Index3 = 133;
            return rVal;
        }

        /// <summary>
        /// Application name for the comment numbered by count; only Index3 (134) differs from the
        /// other comment fields.
        /// </summary>
        public static IMessageGenericValue CreateCommentApplication(string application, Guid id, DateTimeOffset timeStamp, int count)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Value = new AnyType<string>(application, DataType.String);
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index0 = count;
            rVal.Index2 = 64;
            rVal.Index3 = 134;
            return rVal;
        }

        /// <summary>
        /// The created time is wrapped as a DateTimeOffset value tagged DataType.Local rather than
        /// as a string, and Index3 173 keys it within the comment group.
        /// </summary>
        public static IMessageGenericValue CreateCommentCreated(DateTimeOffset created, Guid id, DateTimeOffset timeStamp, int count)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<DateTimeOffset>(created, DataType.Local),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index0 = count,
                Index2 = 64,
                Index3 = 173
            };
            return rVal;
        }

        /// <summary>
        /// User name of the comment, under Index3 135; the count in Index0 links it to the comment
        /// text with the same count.
        /// </summary>
        public static IMessageGenericValue CreateCommentUser(string user, Guid id, DateTimeOffset timeStamp, int count)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(user, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index0 = count,
                Index2 = 64,
                Index3 = 135
            };
            return rVal;
        }

        /// <summary>
        /// Index0 and Index1 are not assigned here, so this entry is keyed only by Index2 64 and
        /// Index3 172.
        /// </summary>
        public static IMessageGenericValue CreateCommentInstance(string user, Guid id, DateTimeOffset timeStamp, int lcid)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Value = new AnyType<string>(user, DataType.String);
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index2 = 64;
            rVal.Index3 = 172;
            return rVal;
        }

        /// <summary>
        /// Stores a numeric process value at position index as a Double under Index2 66 and Index3
        /// 136. The XAttribute overload below feeds it a float, which widens to double.
        /// </summary>
        public static IMessageGenericValue CreateProcessValue(Guid id, DateTimeOffset timeStamp, double value, int index)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<double>(value, DataType.Double),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index0 = index,
                Index2 = 66,
                Index3 = 136
            };
            return rVal;
        }

        /// <summary>
        /// Textual counterpart of CreateProcessValue: it uses the same Index2 66 and position in
        /// Index0, but Index3 137 and a string value.
        /// </summary>
        public static IMessageGenericValue CreateProcessText(Guid id, DateTimeOffset timeStamp, string processText, int index)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Value = new AnyType<string>(processText, DataType.String);
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index0 = index;
            rVal.Index2 = 66;
            rVal.Index3 = 137;
            return rVal;
        }

        /// <summary>
        /// The payload goes into Flags, and Value is left unassigned. Like the other custom-data
        /// factories, it leaves Index0 unset, so each Index2 65 / Index3 pair identifies one field
        /// of the message.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataFlags(Guid id, DateTimeOffset timeStamp, long flagsValue)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Flags = flagsValue;
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index2 = 65;
            rVal.Index3 = 138;
            return rVal;
        }

        /// <summary>
        /// counterValue is parsed with long.Parse, so null throws ArgumentNullException,
        /// non-numeric text throws FormatException and text outside the long range throws
        /// OverflowException. For example, "42" becomes a long 42 tagged DataType.S7.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataCounter(Guid id, DateTimeOffset timeStamp, string counterValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<long>(long.Parse(counterValue), DataType.S7),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 139
            };
            return rVal;
        }

        /// <summary>
        /// Plain Int32 custom-data field under Index3 140, stored as given without parsing.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataAgNr(Guid id, DateTimeOffset timeStamp, int argNr)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(argNr, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 140
            };
            return rVal;
        }

        /// <summary>
        /// Takes the CPU value as text and converts it with int.Parse, so null, non-numeric or
        /// out-of-range input throws instead of producing an entry.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataCpu(Guid id, DateTimeOffset timeStamp, string cpuValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(int.Parse(cpuValue), DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 141
            };
            return rVal;
        }

        /// <summary>
        /// Uses Index3 171, outside the 138 to 147 run used by most custom-data fields.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataApType(Guid id, DateTimeOffset timeStamp, int apTypeValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(apTypeValue, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 171
            };
            return rVal;
        }

        /// <summary>
        /// String field stored as given under Index3 142, with no parsing.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataApName(Guid id, DateTimeOffset timeStamp, string apNameValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(apNameValue, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 142
            };
            return rVal;
        }

        /// <summary>
        /// String field stored as given under Index3 143.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataApPar(Guid id, DateTimeOffset timeStamp, string apParValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(apParValue, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 143
            };
            return rVal;
        }

        /// <summary>
        /// Int32 field under Index3 144.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataAlarmTag(Guid id, DateTimeOffset timeStamp, int alarmTagValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(alarmTagValue, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 144
            };
            return rVal;
        }

        /// <summary>
        /// Int32 field under Index3 145.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataAckType(Guid id, DateTimeOffset timeStamp, int ackTypeValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(ackTypeValue, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 145
            };
            return rVal;
        }

        /// <summary>
        /// paramsValue must be a decimal integer string; for example, "7" becomes Int32 7, and
        /// int.Parse throws on anything else.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataParams(Guid id, DateTimeOffset timeStamp, string paramsValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(int.Parse(paramsValue), DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 146
            };
            return rVal;
        }

        /// <summary>
        /// Colours are stored as plain Int32 values: back colour uses Index3 147, and fore colour
        /// uses 168 below.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataBackColor(Guid id, DateTimeOffset timeStamp, int backColorValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(backColorValue, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 147
            };
            return rVal;
        }

        public static IMessageGenericValue CreateCustomDataForeColor(Guid id, DateTimeOffset timeStamp, int foreColorValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<int>(foreColorValue, DataType.Int32),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 168
            };
            return rVal;
        }

        /// <summary>
        /// Project identifier kept as a string under Index3 169.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataProjectIdentifier(Guid id, DateTimeOffset timeStamp, string projectIdentifierValue)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(projectIdentifierValue, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index2 = 65,
                Index3 = 169
            };
            return rVal;
        }

        /// <summary>
        /// Message text is keyed by Index0 (position) and Index1 (language id) under Index2 67,
        /// with no Index3. For example, index 1 with lcid 1033 gives Index0 1, Index1 1033, Index2
        /// 67.
        /// </summary>
        public static IMessageGenericValue CreateMessageText(Guid id, DateTimeOffset timeStamp, string textValue, int index, int lcid)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(textValue, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index0 = index,
                Index1 = lcid,
                Index2 = 67
            };
            return rVal;
        }

        /// <summary>
        /// Status text has no position, so only Index1 (lcid) separates its entries under Index2
        /// 68, one per language.
        /// </summary>
        public static IMessageGenericValue CreateStatusText(Guid id, DateTimeOffset timeStamp, string statusTextValue, int lcid)
        {
            MessageGenericValue rVal = new MessageGenericValue();
            rVal.Value = new AnyType<string>(statusTextValue, DataType.String);
            rVal.ValueSeriesUid = id;
            rVal.Timestamp = timeStamp;
            rVal.Index1 = lcid;
            rVal.Index2 = 68;
            return rVal;
        }
        /// <summary>
        /// The only custom-data factory that also sets Index1, so one class name can exist per
        /// language under Index3 174.
        /// </summary>
        public static IMessageGenericValue CreateCustomDataClassName(Guid id, DateTimeOffset timeStamp, string className, int lcid)
        {
            MessageGenericValue rVal = new MessageGenericValue {
                Value = new AnyType<string>(className, DataType.String),
                ValueSeriesUid = id,
                Timestamp = timeStamp,
                Index1 = lcid,
                Index2 = 65,
                Index3 = 174
            };
            return rVal;
        }
        /// <summary>
        /// Returns null instead of throwing when the attribute is missing or empty, so callers must
        /// handle null. A non-empty value that is not an integer still throws from int.Parse. For
        /// example, an index of "3" yields an entry with Index0 3, Index2 66 and Index3 136.
        /// </summary>
        public static IMessageGenericValue CreateProcessValue(Guid dtoUid, DateTimeOffset timeStamp, float processValue, XAttribute indexAttribute)
        {
            IMessageGenericValue rVal;
            if (indexAttribute == null)
            {
                return null;
            }
            else if (string.IsNullOrEmpty(indexAttribute.Value))
            {
                return null;
            }
            else
            {
                int index = int.Parse(indexAttribute.Value);
                // processValue is a float and widens to double, so this call resolves to the
                // double overload rather than to this method itself.
                rVal = MessageGenericValue.CreateProcessValue(dtoUid, timeStamp, processValue, index);
            }
            return rVal;
        }

        /// <summary>
        /// Follows the same null rules as the overload above, then delegates to CreateProcessText
        /// so the entry gets Index3 137.
        /// </summary>
        public static IMessageGenericValue CreateProcessValueText(Guid dtoUid, DateTimeOffset timeStamp, string processValue, XAttribute indexAttribute)
        {
            IMessageGenericValue rVal;
            if (indexAttribute == null)
            {
                return null;
            }
            else if (string.IsNullOrEmpty(indexAttribute.Value))
            {
                return null;
            }
            else
            {
                int index = int.Parse(indexAttribute.Value);
                rVal = MessageGenericValue.CreateProcessText(dtoUid, timeStamp, processValue, index);
            }
            return rVal;
        }
    }
}
