/*
 * Tests the factories that turn message fields into generic values, and the message definition
 * that is read from a DataRow and matched by message id. Factories are checked through the key
 * tuple from Keys, so each assertion pins down which index slots and which value type a factory
 * fills. The definition tests build rows with only some columns set, to check how missing values
 * surface.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using PHCommonHelper.Definitions;
using Siemens.ProcessHistorian.Common.Data.DataPoints;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using Xunit;

namespace CommonData.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// Every factory call shares _Id and _Time, so only keys and content vary between cases.
        /// </summary>
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.Zero);
        private static readonly Guid _Id = Guid.NewGuid();

        /// <summary>
        /// Collects the four index slots and the value type. A result without a value reports
        /// Unknown, which the custom flags case relies on.
        /// </summary>
        private static (int, int, int, int, DataType) Keys(IMessageGenericValue value) =>
            (value.Index0, value.Index1, value.Index2, value.Index3, value.Value?.ValueType ?? DataType.Unknown);

        [Fact]
        public void CommentBecomesAMessageValue()
        {
            // The final argument goes into Index0.
            var value = MessageGenericValue.CreateComment("text", _Id, _Time, 3);

            Assert.Equal("text", value.Value.GetValue<string>());
            Assert.Equal(_Id, value.ValueSeriesUid);
            Assert.Equal(_Time, value.Timestamp);
            Assert.Equal((3, 0, 64, 132, DataType.String), Keys(value));
        }

        [Fact]
        public void EachFactoryGivesItsOwnKeys()
        {
            // Index2 groups the factories: 64 for the comment family, 65 for custom data, 66 for
            // process values, 67 for message text and 68 for status text. Index3 differs per
            // factory and is 0 for message and status text. A trailing number lands in Index0 for
            // the comment, process and message text factories. CreateCommentInstance leaves both
            // Index0 and Index1 at 0, while the message text, status text and class-name factories
            // put 1031 into Index1.
            var pairs = new[]
            {
                (MessageGenericValue.CreateCommentComputer("c", _Id, _Time, 2), (2, 0, 64, 133, DataType.String)),
                (MessageGenericValue.CreateCommentApplication("a", _Id, _Time, 2), (2, 0, 64, 134, DataType.String)),
                (MessageGenericValue.CreateCommentCreated(_Time, _Id, _Time, 2), (2, 0, 64, 173, DataType.Local)),
                (MessageGenericValue.CreateCommentUser("u", _Id, _Time, 2), (2, 0, 64, 135, DataType.String)),
                (MessageGenericValue.CreateCommentInstance("i", _Id, _Time, 1031), (0, 0, 64, 172, DataType.String)),
                (MessageGenericValue.CreateProcessValue(_Id, _Time, 1.5, 4), (4, 0, 66, 136, DataType.Double)),
                (MessageGenericValue.CreateProcessText(_Id, _Time, "p", 4), (4, 0, 66, 137, DataType.String)),
                (MessageGenericValue.CreateCustomDataFlags(_Id, _Time, 9), (0, 0, 65, 138, DataType.Unknown)),
                (MessageGenericValue.CreateCustomDataCounter(_Id, _Time, "12"), (0, 0, 65, 139, DataType.S7)),
                (MessageGenericValue.CreateCustomDataAgNr(_Id, _Time, 1), (0, 0, 65, 140, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataCpu(_Id, _Time, "1"), (0, 0, 65, 141, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataApType(_Id, _Time, 1), (0, 0, 65, 171, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataApName(_Id, _Time, "n"), (0, 0, 65, 142, DataType.String)),
                (MessageGenericValue.CreateCustomDataApPar(_Id, _Time, "p"), (0, 0, 65, 143, DataType.String)),
                (MessageGenericValue.CreateCustomDataAlarmTag(_Id, _Time, 1), (0, 0, 65, 144, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataAckType(_Id, _Time, 1), (0, 0, 65, 145, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataParams(_Id, _Time, "1"), (0, 0, 65, 146, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataBackColor(_Id, _Time, 1), (0, 0, 65, 147, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataForeColor(_Id, _Time, 1), (0, 0, 65, 168, DataType.Int32)),
                (MessageGenericValue.CreateCustomDataProjectIdentifier(_Id, _Time, "p"), (0, 0, 65, 169, DataType.String)),
                (MessageGenericValue.CreateMessageText(_Id, _Time, "m", 5, 1031), (5, 1031, 67, 0, DataType.String)),
                (MessageGenericValue.CreateStatusText(_Id, _Time, "s", 1031), (0, 1031, 68, 0, DataType.String)),
                (MessageGenericValue.CreateCustomDataClassName(_Id, _Time, "k", 1031), (0, 1031, 65, 174, DataType.String)),
            };

            Assert.All(pairs, pair => Assert.Equal(pair.Item2, Keys(pair.Item1)));
            // pairs[7] is the custom flags value: its number goes to Flags and it has no Value.
            // pairs[8] parses the counter text "12" to 12, and pairs[2] stores the creation time
            // as its value.
            Assert.Equal(9, pairs[7].Item1.Flags);
            Assert.Equal(12L, pairs[8].Item1.Value.GetValue<long>());
            Assert.Equal(_Time, pairs[2].Item1.Value.GetValue<DateTimeOffset>());
            // Text arguments are parsed, so a non-numeric CPU number throws FormatException
            // instead of giving an empty value.
            Assert.Throws<FormatException>(() => MessageGenericValue.CreateCustomDataCpu(_Id, _Time, "x"));
        }

        /// <summary>
        /// The attribute overloads read Index0 from an XAttribute. A missing attribute or an empty
        /// one yields null instead of a value.
        /// </summary>
        [Fact]
        public void AttributeFactoriesNeedAnIndex()
        {
            Assert.Null(MessageGenericValue.CreateProcessValue(_Id, _Time, 1.5f, null));
            Assert.Null(MessageGenericValue.CreateProcessValueText(_Id, _Time, "p", new XAttribute("Index", "")));

            var value = MessageGenericValue.CreateProcessValue(_Id, _Time, 1.5f, new XAttribute("Index", "4"));
            var text = MessageGenericValue.CreateProcessValueText(_Id, _Time, "p", new XAttribute("Index", "5"));

            Assert.Equal((4, 0, 66, 136, DataType.Double), Keys(value));
            // The float 1.5 is stored as a double. 1.5 is exact in both types, so equality holds.
            Assert.Equal(1.5, value.Value.GetValue<double>());
            Assert.Equal((5, 0, 66, 137, DataType.String), Keys(text));
        }

        /// <summary>
        /// Builds a one-row table with the columns a definition reads. Only the ids, Created, AG_NR
        /// and WinCCMessageID get values; the rest stay DBNull, so the tests can check how missing
        /// columns map to null.
        /// </summary>
        private static DataRow Row(long? winccMessageId)
        {
            var table = new DataTable();
            foreach (var name in new[] { "MessageDefinitionVersionUID", "MessageDefinitionUID", "DataSourceNodeUID", "MessageClassUID", "MessageTypeUID" })
            {
                table.Columns.Add(name, typeof(Guid));
            }

            table.Columns.Add("Created", typeof(DateTimeOffset));
            table.Columns.Add("Deleted", typeof(DateTimeOffset));
            foreach (var name in new[] { "PARAMS", "MSGVAR", "Priority" })
            {
                table.Columns.Add(name, typeof(int));
            }

            foreach (var name in new[] { "AG_NR", "CPU_NR", "QUITBIT" })
            {
                table.Columns.Add(name, typeof(short));
            }

            table.Columns.Add("WinCCMessageID", typeof(long));
            table.Columns.Add("CustomData", typeof(string));

            var row = table.NewRow();
            row["MessageDefinitionVersionUID"] = _Id;
            row["MessageDefinitionUID"] = _Id;
            row["DataSourceNodeUID"] = _Id;
            row["Created"] = _Time;
            row["AG_NR"] = (short)2;
            // Casting a null long? to object gives a null reference, so ?? stores DBNull.Value for
            // a missing id.
            row["WinCCMessageID"] = (object)winccMessageId ?? DBNull.Value;
            return row;
        }

        [Fact]
        public void DefinitionIsReadFromARow()
        {
            // DBNull columns come back as null properties, while columns that were set keep their
            // values.
            var definition = new MessageDefinition(Row(7));

            Assert.Equal(_Id, definition.MessageDefinitionUID);
            Assert.Equal(_Time, definition.Created);
            Assert.Equal((short)2, definition.AG_NR);
            Assert.Equal(7, definition.WinCCMessageID);
            Assert.Null(definition.Deleted);
            Assert.Null(definition.MessageClassUID);
            Assert.Null(definition.PARAMS);
            Assert.Null(definition.CustomData);
        }

        [Fact]
        public void DefinitionsMatchOnEqualMessageIds()
        {
            // Builds three definitions with ids and one without; ids 7 and 7 match, while 7 and 8
            // don't.
            var definitions = new long?[] { 7, 7, 8, null }.Select(id => new MessageDefinition { WinCCMessageID = id }).ToArray();

            Assert.True(definitions[0].CheckMatch(definitions[1]));
            Assert.False(definitions[0].CheckMatch(definitions[2]));
            // A missing id never matches, not even against the same definition, and a null
            // definition doesn't match either.
            Assert.False(definitions[0].CheckMatch(definitions[3]));
            Assert.False(definitions[3].CheckMatch(definitions[3]));
            Assert.False(definitions[0].CheckMatch(null));
        }
    }
}
