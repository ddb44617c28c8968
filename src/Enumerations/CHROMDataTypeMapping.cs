/*
 * Static lookup tables that translate between DataType enum names, short type names such as
 * "DINT", column names from ColumnNames, .NET types and SQL Server column type strings. All of
 * them are filled by static initializers and use the default case-sensitive string comparer, so
 * callers must pass upper-case keys. For example, Mapping is keyed by
 * DataType.SignedInt32.ToString().ToUpper(), which is "SIGNEDINT32", and gives "DINT".
 * ChromTypeAnyTypeMappingAsString then maps "DINT" back to "SignedInt32", which is not
 * upper-cased, so it has to be upper-cased again before it can be used as a key in Mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.ProcessHistorian.Common.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    /// <summary>
    /// The tables are not mirror images of one another. ChromTypeAnyTypeMappingAsString maps both
    /// "TIME" and "LTIME" to Time, and ChromTypeAnyTypeMapping maps both VALUETIME and VALUELTIME
    /// to Time, so going back from Time gives only one name. Mapping gives Boolean and VARIANT
    /// their names from ColumnNames instead of type literals. DataTypeToSqlDbType covers only
    /// ByteArray and Boolean, so indexing it with any other DataType throws KeyNotFoundException.
    /// The SQL sizes are chosen to hold each range: "SINT" uses smallint because SQL Server tinyint
    /// is unsigned, "UDINT" uses bigint, and "ULINT" uses numeric(20,0), which fits the 20 digits
    /// of UInt64.MaxValue.
    /// </summary>
    public class CHROMDataTypeMapping
    {

        // CHROM Type to SQL String Type 
        public static readonly Dictionary<String, String> Mapping = new Dictionary<String, String>{
            { DataType.Boolean.ToString().ToUpper(), ColumnNames.VALUEBIT.ToUpper() },
            { DataType.SignedInt8.ToString().ToUpper(), "SINT" },
            { DataType.SignedInt16.ToString().ToUpper(), "INT" },
            { DataType.SignedInt32.ToString().ToUpper(), "DINT" },
            { DataType.SignedInt64.ToString().ToUpper(), "LINT" },
            { DataType.Unsigned8.ToString().ToUpper(), "USINT" },
            { DataType.Unsigned16.ToString().ToUpper(), "UINT" },
            { DataType.Unsigned32.ToString().ToUpper(), "UDINT" },
            { DataType.Unsigned64.ToString().ToUpper(), "ULINT" },
            { DataType.Real.ToString().ToUpper(), "REAL" },
            { DataType.LongReal.ToString().ToUpper(), "LREAL" },
            { DataType.Time.ToString().ToUpper(), "TIME" },
            { DataType.DateTime.ToString().ToUpper(), "DATETIME" },
            { DataType.String.ToString().ToUpper(), "STRING" },
            { DataType.Char.ToString().ToUpper(), "CHAR" },
            { DataType.Byte8.ToString().ToUpper(), "BYTE" },
            { DataType.Byte16.ToString().ToUpper(), "WORD" },
            { DataType.Byte32.ToString().ToUpper(), "DWORD" },
            { DataType.Byte64.ToString().ToUpper(), "LWORD" },
            { DataType.ByteArray.ToString().ToUpper(), "BINARY" },
            { DataType.VARIANT.ToString().ToUpper(), ColumnNames.VALUERAW.ToUpper() }
        };

        // Mapping from CHROM Type to AnyType
        public static readonly Dictionary<string, string> ChromTypeAnyTypeMappingAsString = new Dictionary<string, string> {
            { "BOOL", DataType.Boolean.ToString() },
            { "SINT", DataType.SignedInt8.ToString() },
            { "INT", DataType.SignedInt16.ToString() },
            { "DINT", DataType.SignedInt32.ToString() },
            { "LINT", DataType.SignedInt64.ToString() },
            { "USINT", DataType.Unsigned8.ToString() },
            { "UINT", DataType.Unsigned16.ToString() },
            { "UDINT", DataType.Unsigned32.ToString() },
            { "ULINT", DataType.Unsigned64.ToString() },
            { "REAL", DataType.Real.ToString() },
            { "LREAL", DataType.LongReal.ToString() },
            { "TIME", DataType.Time.ToString() },
            { "DATETIME", DataType.DateTime.ToString() },
            { "STRING", DataType.String.ToString() },
            { "CHAR", DataType.Char.ToString() },
            { "BYTE", DataType.Byte8.ToString() },
            { "WORD", DataType.Byte16.ToString() },
            { "DWORD", DataType.Byte32.ToString() },
            { "LWORD", DataType.Byte64.ToString() },
            { "BINARY", DataType.ByteArray.ToString() },
            { "LTIME", DataType.Time.ToString() }
        };

        // CHROM Type to AnyType 
        public static readonly Dictionary<String, DataType> ChromTypeAnyTypeMapping = new Dictionary<String, DataType>{
            { ColumnNames.VALUEBIT.ToUpper(), DataType.Boolean },
            { ColumnNames.VALUESINT.ToUpper(), DataType.SignedInt8 },
            { ColumnNames.VALUEINT.ToUpper(), DataType.SignedInt16 },
            { ColumnNames.VALUEDINT.ToUpper(), DataType.SignedInt32 },
            { ColumnNames.VALUELINT.ToUpper(), DataType.SignedInt64 },
            { ColumnNames.VALUEBYTE.ToUpper(), DataType.Unsigned8 },
            { ColumnNames.VALUEUINT.ToUpper(), DataType.Unsigned16 },
            { ColumnNames.VALUEUDINT.ToUpper(), DataType.Unsigned32 },
            { ColumnNames.VALUEULINT.ToUpper(), DataType.Unsigned64 },
            { ColumnNames.VALUEREAL.ToUpper(), DataType.Real },
            { ColumnNames.VALUELREAL.ToUpper(), DataType.LongReal },
            { ColumnNames.VALUETIME.ToUpper(), DataType.Time },
            { ColumnNames.VALUETIMESTAMP.ToUpper(), DataType.DateTime },
            { ColumnNames.VALUESTRING.ToUpper(), DataType.String },
            { ColumnNames.VALUECHAR.ToUpper(), DataType.Char },
            { ColumnNames.VALUESBYTE.ToUpper(), DataType.Byte8 },
            { ColumnNames.VALUEWORD.ToUpper(), DataType.Byte16 },
            { ColumnNames.VALUEDWORD.ToUpper(), DataType.Byte32 },
            { ColumnNames.VALUELWORD.ToUpper(), DataType.Byte64 },
            { ColumnNames.VALUEBINARY.ToUpper(), DataType.ByteArray },
            { ColumnNames.VALUERAW.ToUpper(), DataType.VARIANT },
            { ColumnNames.VALUELTIME.ToUpper(), DataType.Time }
        };

        // Data Types to SqlDbType 
        public static readonly Dictionary<DataType, SqlDbType> DataTypeToSqlDbType = new Dictionary<DataType, SqlDbType>{
            { DataType.ByteArray, SqlDbType.Binary },
            { DataType.Boolean, SqlDbType.Bit }
        };

        // Mapping for dotnet objects
        public static readonly Dictionary<String, Type> ChromTypeDotNetTypeMapping = new Dictionary<String, Type> {
            { "BOOL",
                typeof(Boolean) },
            { "SINT",
                typeof(SByte) },
            { "INT",
                typeof(Int16) },
            { "DINT",
                typeof(Int32) },
            { "LINT",
                typeof(Int64) },
            { "USINT",
                typeof(Byte) },
            { "UINT",
                typeof(UInt16) },
            { "UDINT",
                typeof(UInt32) },
            { "ULINT",
                typeof(UInt64) },
            { "REAL",
                typeof(Single) },
            { "LREAL",
                typeof(Double) },
            { "LTIME",
                typeof(Int64) },
            { "DATETIME",
                typeof(DateTimeOffset) },
            { "STRING",
                typeof(String) },
            { "LSTRING",
                typeof(String) },
            { "LTEXT",
                typeof(String) },
            { "CHAR",
                typeof(String) },
            { "BYTE",
                typeof(SByte) },
            { "WORD",
                typeof(Int16) },
            { "DWORD",
                typeof(Int32) },
            { "LWORD",
                typeof(Int64) },
            { "RAW",
                typeof(Byte[]) },
            { "UUID",
                typeof(Guid) }
        };

        // Mapping for SQL types
        public static readonly Dictionary<String, String> ChromTypeSqlTypeMapping = new Dictionary<String, String>{
            { "BOOL", "nvarchar(6)" },
            { "SINT", "smallint" },
            { "INT", "smallint" },
            { "DINT", "int" },
            { "LINT", "bigint" },
            { "USINT", "tinyint" },
            { "UINT", "int" },
            { "UDINT", "bigint" },
            { "ULINT", "numeric(20,0)" },
            { "REAL", "float(25)" },
            { "LREAL", "float(53)" },
            { "LTIME", "bigint" },
            { "DATETIME", "DateTimeOffset" },
            { "STRING", "nvarchar(max)" },
            { "LSTRING", "nvarchar(max)" },
            { "LTEXT", "nvarchar(max)" },
            { "CHAR", "nvarchar(2)" },
            { "BYTE", "smallint" },
            { "WORD", "smallint" },
            { "DWORD", "int" },
            { "LWORD", "bigint" },
            { "BINARY", "varbinary(max)" },
            { "RAW", "varbinary(max)" },
            { "UUID", "uniqueidentifier" },
            { "REF", "binary(24)" },
            { "ARRAY", "XML" },
            { "DYNARRAY", "XML" }
        };

        /// <summary>
        /// Maps alarm column names to the type names used in the tables above. Every value here is
        /// a key of ChromTypeSqlTypeMapping, so a column can be resolved in two steps: "RAISETIME"
        /// gives "DATETIME", which gives the SQL type "DateTimeOffset". "ARRAY" and "REF" have no
        /// entry in ChromTypeDotNetTypeMapping, so "COMMENTS" and "CONNECTION" cannot be resolved
        /// to a .NET type. Two keys come from ColumnNames.ToUpper() and the rest are literals, so
        /// any name that occurs twice would make the static initializer throw.
        /// </summary>
        public static readonly Dictionary<string, string> DefaultColumnsTypes = new Dictionary<string, string> {
            { ColumnNames.TIMESTAMP.ToUpper(), "DATETIME" },
            { ColumnNames.TIME.ToUpper(), "DATETIME" },
            { "NAME", "STRING" },
            { "ID", "UDINT" },
            { "SOURCE", "STRING" },
            { "SOURCETYPE", "USINT" },
            { "ALARMCLASSNAME", "STRING" },
            { "ALARMCLASSSYMBOL", "LSTRING" },
            { "STATEMACHINE", "USINT" },
            { "GROUP", "STRING" },
            { "ALARMGROUPNAME", "STRING" },
            { "ALARMGROUPID", "UDINT" },
            { "INFOTEXT", "LSTRING" },
            { "SINGLEACKNOWLEDGMENT", "BOOL" },
            { "SUBELEMENTID", "UDINT" },
            { "INSTANCEID", "UDINT" },
            { "RAISETIME", "DATETIME" },
            { "ACKNOWLEDGETIME", "DATETIME" },
            { ColumnNames.ACKNOWLEDGEMENTTIME.ToUpper(), "DATETIME" },
            { "CLEARTIME", "DATETIME" },
            { "RESETTIME", "DATETIME" },
            { "STATE", "USINT" },
            { "STATETEXT", "LSTRING" },
            { "TEXTCOLOR", "UDINT" },
            { "BACKCOLOR", "UDINT" },
            { "MODIFICATIONTIME", "DATETIME" },
            { "QUALITY", "UDINT" },
            { "CHANGEREASON", "USINT" },
            { "PRIORITY", "USINT" },
            { "ENABLESTATE", "BOOL" },
            { "ALARMPARAMETERVALUES", "ARRAY" },
            { "SUPPRESSIONSTATE", "USINT" },
            { "EVENTTEXT", "LSTRING" },
            { "ALARMTEXT1", "LSTRING" },
            { "ALARMTEXT2", "LSTRING" },
            { "ALARMTEXT3", "LSTRING" },
            { "ALARMTEXT4", "LSTRING" },
            { "ALARMTEXT5", "LSTRING" },
            { "ALARMTEXT6", "LSTRING" },
            { "ALARMTEXT7", "LSTRING" },
            { "ALARMTEXT8", "LSTRING" },
            { "ALARMTEXT9", "LSTRING" },
            { "USERRESPONSE", "USINT" },
            { ColumnNames.USERRESPONSECOMMENT.ToUpper(), "USINT" },
            { ColumnNames.USERRESPONSECOMMENTTEXT.ToUpper(), "STRING" },
            { "ORIGIN", "STRING" },
            { "HOSTNAME", "STRING" },
            { "USERNAME", "STRING" },
            { "VALUEQUALITY", "UINT" },
            { "CONNECTION", "REF" },
            { "OASTATUS", "DWORD" },
            { "ESCALATIONREASON", "UDINT" },
            { "PRODUCERID", "USINT" },
            { "PRODUCER", "USINT" },
            { "ALARMTYPE", "LTEXT" },
            { "COMMENTS", "ARRAY" },
            { "ALARMCLASSID", "UDINT" }
        };
    }
}
