/*
 * Holds column name strings as constants, so callers share one spelling for each column: two time
 * columns, the acknowledgement and user response comment columns, and one Value column per value
 * kind. Each string equals its constant's name when case is ignored, so VALUEUDINT is ValueUDInt.
 */
namespace Siemens.ProcessHistorian.Common.Interfaces
{
    /// <summary>
    /// Database column names.
    /// </summary>
    public static class ColumnNames
    {
        /// <summary>
        /// These are const, so their values are copied into every calling assembly at compile time.
        /// Changing one means rebuilding those assemblies.
        /// </summary>
        public const string TIME = "Time";
        public const string TIMESTAMP = "Timestamp";
        public const string ACKNOWLEDGEMENTTIME = "AcknowledgementTime";
        public const string USERRESPONSECOMMENT = "UserResponseComment";
        public const string USERRESPONSECOMMENTTEXT = "UserResponseCommentText";
        /// <summary>
        /// The Value names run from ValueBit to ValueRaw, each built as Value plus a type word such
        /// as Bit, SInt or LReal.
        /// </summary>
        public const string VALUEBIT = "ValueBit";
        public const string VALUESINT = "ValueSInt";
        public const string VALUEINT = "ValueInt";
        public const string VALUEDINT = "ValueDInt";
        public const string VALUELINT = "ValueLInt";
        public const string VALUEBYTE = "ValueByte";
        public const string VALUEUINT = "ValueUInt";
        public const string VALUEUDINT = "ValueUDInt";
        public const string VALUEULINT = "ValueULInt";
        public const string VALUEREAL = "ValueReal";
        public const string VALUELREAL = "ValueLReal";
        public const string VALUETIME = "ValueTime";
        public const string VALUELTIME = "ValueLTime";
        public const string VALUETIMESTAMP = "ValueTimestamp";
        public const string VALUESTRING = "ValueString";
        public const string VALUECHAR = "ValueChar";
        public const string VALUESBYTE = "ValueSByte";
        public const string VALUEWORD = "ValueWord";
        public const string VALUEDWORD = "ValueDWord";
        public const string VALUELWORD = "ValueLWord";
        public const string VALUEBINARY = "ValueBinary";
        public const string VALUERAW = "ValueRaw";
    }
}
