/*
 * Holds one message definition, either filled by hand or read from a DataRow by column name.
 * Required columns are cast directly, and optional ones are read with as, which yields null.
 * CheckMatch compares two definitions by WinCCMessageID only.
 */
using System;
using System.Data;

namespace PHCommonHelper.Definitions {
    /// <summary>
    /// Definition für eine ProcessControlMessageDefinition
    /// </summary>
    public class MessageDefinition {
        public Guid MessageDefinitionVersionUID { get; set; }
        public Guid MessageDefinitionUID { get; set; }
        public Guid DataSourceNodeUID { get; set; }

        public DateTimeOffset Created { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public Guid? MessageClassUID { get; set; }
        public Guid? MessageTypeUID { get; set; }
        public int? PARAMS { get; set; }
        public short? AG_NR {get; set; }
        public short? CPU_NR { get; set; }
        public int? MSGVAR { get; set; }
        public short? QUITBIT { get; set; }
        public int? Priority { get; set; }
        public long? WinCCMessageID { get; set; }
        public string CustomData { get; set; }
        public long? ChangeFlags { get; set; }

        public MessageDefinition() { }

        public MessageDefinition(DataRow row) {
            // Direct casts throw if the column holds DBNull or another type, and the indexer
            // throws if the column is missing.
            MessageDefinitionVersionUID = (Guid)row["MessageDefinitionVersionUID"];
            MessageDefinitionUID = (Guid)row["MessageDefinitionUID"];
            DataSourceNodeUID = (Guid)row["DataSourceNodeUID"];
            Created = (DateTimeOffset)row["Created"];
            // The as cast gives null both for DBNull and for a value of a different type; for
            // example, an int in WinCCMessageID would silently become null.
            Deleted = row["Deleted"] as DateTimeOffset?;
            MessageClassUID = row["MessageClassUID"] as Guid?;
            MessageTypeUID = row["MessageTypeUID"] as Guid?;
            PARAMS = row["PARAMS"] as int?;
            AG_NR = row["AG_NR"] as short?;
            CPU_NR = row["CPU_NR"] as short?;
            MSGVAR = row["MSGVAR"] as int?;
            QUITBIT = row["QUITBIT"] as short?;
            Priority = row["Priority"] as int?;
            WinCCMessageID = row["WinCCMessageID"] as long?;
            // ChangeFlags is not read from the row and stays null.
            CustomData = row["CustomData"] as string;
        }

        /// <summary>
        /// Überprüft ob WinCCMessageIDs gleich sind
        /// </summary>
        public bool CheckMatch(MessageDefinition md) {

            // A null on either side means no match, even when both IDs are null; 5 against 5
            // matches.
            if (WinCCMessageID == null || md == null || md.WinCCMessageID == null)
                return false;

            if (WinCCMessageID != md.WinCCMessageID)
                return false;

            return true;
        }
    }
}
