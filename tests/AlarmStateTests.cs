/*
 * Exercises alarm-state handling with xUnit. It covers splitting an HmiLoggedAlarmState into one
 * generic value per property and composing it back, its value-based equality, comment ordering,
 * and the MessageFacade that reads a state in one language. Most tests start from FullState, which
 * sets every settable property to a distinct value, and from Id, which builds ClientIds with six
 * consecutive parts. Because of this, a property that the code under test drops or swaps changes
 * an asserted value. Language-keyed maps use the keys 1031 and 1033, and each facade is built with
 * one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using Xunit;

namespace CommonData.Tests
{
    public class AlarmStateTests
    {
        /// <summary>
        /// A fixed UTC instant keeps every timestamp in these tests reproducible.
        /// </summary>
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// The parts are n to n+5, so Id(30) runs from SystemId 30 to InstanceId 35, which
        /// FacadeReadsTheStateInItsLanguage expects.
        /// </summary>
        private static ClientId Id(uint n) => new ClientId(n, n + 1, n + 2, n + 3, n + 4, n + 5);

        /// <summary>
        /// The minute offset gives each comment its own timestamp; comment equality ignores it, as
        /// a later test shows.
        /// </summary>
        private static HmiLoggedAlarmStateComment Comment(string text, int minute) =>
            new HmiLoggedAlarmStateComment { Text = text, Computer = "pc", User = "op", Application = "app", Timestamp = _Time.AddMinutes(minute) };

        private static HmiLoggedAlarmState FullState()
        {
            // AlarmTexts has two languages for text 0 but only 1031 for text 3, and parameters
            // exist only for 0 and 3. This lets the facade tests check both present and missing
            // entries.
            var state = new HmiLoggedAlarmState(
                new Dictionary<int, IDictionary<int, string>>
                {
                    { 0, new Dictionary<int, string> { { 1031, "Text0 de" }, { 1033, "Text0 en" } } },
                    { 3, new Dictionary<int, string> { { 1031, "Text3 de" } } },
                },
                new Dictionary<int, string> { { 1031, "Symbol" } },
                new Dictionary<int, string> { { 1031, "Info" } },
                new Dictionary<int, IAnyType> { { 0, CommonDataFactory.CreateAnyType(1.5) }, { 3, CommonDataFactory.CreateAnyType("p3") } },
                new Dictionary<int, string> { { 1031, "Coming" } },
                new List<IHmiLoggedAlarmStateComment> { Comment("first", 1), Comment("second", 2) })
            {
                LoggedAlarmId = Id(1), Name = "Alarm", UserDefinedId = 2, Source = Id(10), SourceType = 3, AlarmClassName = "Class",
                StateMachine = 4, Group = "Group", SingleAcknowledgment = true, Alarm = Id(20), AlarmClassId = 5,
                LoggedAlarmStateId = Id(30), State = 6, TextColor = 7, BackColor = 8, Timestamp = _Time, Quality = 9,
                ChangeReason = 10, Priority = 11, EnableState = true, SuppressionState = 12, InvalidFlags = 13, Area = "Area",
                Origin = "Origin", Value = CommonDataFactory.CreateAnyType(2.5), ValueQuality = 14, ValueLimit = CommonDataFactory.CreateAnyType(3.5),
                Connection = Id(40), UserName = "User", RaiseTime = _Time.AddSeconds(1), AcknowledgmentTime = _Time.AddSeconds(2),
                ClearTime = _Time.AddSeconds(3), ResetTime = _Time.AddSeconds(4), UnshelvingTime = _Time.AddSeconds(5),
                Deadband = CommonDataFactory.CreateAnyType(0.5), EscalationReason = 15, Producer = 16, HostName = "Host",
                AlarmGroupId = 17, IsRejected = true, UserResponse = 18,
            };
            // EventText and AlarmType are get-only and are not constructor arguments, so they are
            // filled after construction.
            state.EventText.Add(1031, "Event");
            state.AlarmType.Add(1031, "Type");
            return state;
        }

        [Fact]
        public void StateSplitsAndComposesBack()
        {
            var splitter = new HmiLoggedAlarmStateSplitter();
            var original = FullState();

            var values = splitter.Split(original);

            // Split must yield exactly one value for each Index0 from 0 to 48, 49 in all, with no
            // gaps or repeats.
            Assert.Equal(Enumerable.Range(0, 49), values.Select(v => v.Index0).OrderBy(i => i));
            // Equality is checked from both sides, so each object's Equals is exercised.
            Assert.True(original.Equals(splitter.Compose(values)));
            Assert.True(splitter.Compose(values).Equals(original));
        }

        [Fact]
        public void SplitValuesCarryTheStateAndTypedProperties()
        {
            var original = FullState();
            // A null ValueQuality must come out as a null Value, which is checked on index 31
            // below.
            original.ValueQuality = null;
            var values = new HmiLoggedAlarmStateSplitter().Split(original).ToDictionary(v => v.Index0);

            // Every split value is of Normal kind and carries the state's LoggedAlarmId as its
            // series and the state's Timestamp.
            Assert.All(values.Values, v => Assert.Equal((GenericValueKind.Normal, original.LoggedAlarmId, _Time), (v.Kind, v.ValueSeriesId, v.Timestamp)));
            Assert.Equal(DataType.String, values[1].Value.ValueType);
            Assert.Equal(DataType.Uint32, values[2].Value.ValueType);
            Assert.Equal(DataType.Reference, values[3].Value.ValueType);
            Assert.Equal(DataType.Object, values[26].Value.ValueType);
            // Assert.Same shows the state's own Value instance is passed through, not replaced.
            Assert.Same(original.Value, values[30].Value);
            Assert.Null(values[31].Value);
            Assert.Equal(DataType.DateTimeOffset, values[35].Value.ValueType);
            Assert.Equal(DataType.Uint8, values[44].Value.ValueType);
            Assert.Equal(DataType.Bool, values[47].Value.ValueType);
        }

        [Fact]
        public void ComposedStateFollowsTheSplitValues()
        {
            var splitter = new HmiLoggedAlarmStateSplitter();
            var original = FullState();
            var values = splitter.Split(original);
            // Index 1 carries Name, so changing its value must show in the composed state.
            values.Single(v => v.Index0 == 1).Value = CommonDataFactory.CreateAnyType("Renamed");

            var composed = splitter.Compose(values);

            Assert.Equal("Renamed", composed.Name);
            Assert.False(original.Equals(composed));
            // Restoring only Name makes the states equal again, so the round trip disturbed no
            // other property.
            composed.Name = original.Name;
            Assert.True(original.Equals(composed));
        }

        [Fact]
        public void ComposeSkipsRepeatedIndexesAndRefusesUnknownOnes()
        {
            var splitter = new HmiLoggedAlarmStateSplitter();
            // The indexes come from two separate splits, and the last value is added twice, so
            // index 5 appears twice.
            var values = splitter.Split(FullState()).Where(v => v.Index0 == 1).ToList();
            values.AddRange(splitter.Split(FullState()).Where(v => v.Index0 == 2 || v.Index0 == 5));
            values.Add(values.Last());

            var composed = splitter.Compose(values.ToArray());

            // The repeated value raises no error, Name and UserDefinedId come from indexes 1 and
            // 2, and AlarmClassName is expected to stay null.
            Assert.Equal(("Alarm", 2u, null), (composed.Name, composed.UserDefinedId, composed.AlarmClassName));
            // ToArray copied references, so values[0] is the same object. Setting its index to 99
            // makes Compose meet an index it has no entry for.
            values[0].Index0 = 99;
            Assert.Throws<KeyNotFoundException>(() => splitter.Compose(values.ToArray()));
            // A null third constructor argument is refused at construction, not later at use.
            Assert.Throws<ArgumentNullException>(() => new PropertySplitter<IHmiLoggedAlarmState>(0, (s, v) => { }, null));
        }

        [Fact]
        public void StatesAreEqualByTheirTextsAndValues()
        {
            Assert.True(FullState().Equals(FullState()));
            Assert.False(FullState().Equals(null));

            var otherText = FullState();
            // Changing one inner language text breaks equality, so the comparison reaches into the
            // nested maps.
            otherText.AlarmTexts[0][1033] = "changed";
            Assert.False(FullState().Equals(otherText));

            // Builds a state whose AlarmTexts holds the given keys in the given order, with every
            // other map empty.
            HmiLoggedAlarmState WithTexts(params int[] keys) => new HmiLoggedAlarmState(
                keys.ToDictionary(k => k, k => (IDictionary<int, string>)new Dictionary<int, string> { { 1031, "text" + k } }),
                new Dictionary<int, string>(), new Dictionary<int, string>(), new Dictionary<int, IAnyType>(),
                new Dictionary<int, string>(), new List<IHmiLoggedAlarmStateComment>());
            var ordered = WithTexts(0, 3);
            var otherOrder = WithTexts(3, 0);
            // The same keys and texts in another order are unequal, so equality follows key order.
            // OrderAlarmTextAsc sorts the keys ascending, which restores equality.
            Assert.False(ordered.Equals(otherOrder));
            otherOrder.OrderAlarmTextAsc();
            Assert.True(ordered.Equals(otherOrder));
        }

        [Fact]
        public void ValuesCompareByTheirDataType()
        {
            var state = new HmiLoggedAlarmState();

            // S7Any and S7AnyArray byte arrays compare by content. Two nulls are equal, but an
            // empty array and null are not.
            Assert.True(state.AreEqual(new AnyType<byte[]>(new byte[] { 1, 2 }, DataType.S7Any), new AnyType<byte[]>(new byte[] { 1, 2 }, DataType.S7Any)));
            Assert.False(state.AreEqual(new AnyType<byte[]>(new byte[] { 1, 2 }, DataType.S7AnyArray), new AnyType<byte[]>(new byte[] { 1, 3 }, DataType.S7AnyArray)));
            Assert.True(state.AreEqual(new AnyType<byte[]>(null, DataType.S7Any), new AnyType<byte[]>(null, DataType.S7Any)));
            Assert.False(state.AreEqual(new AnyType<byte[]>(new byte[0], DataType.S7Any), new AnyType<byte[]>(null, DataType.S7Any)));
            Assert.False(state.AreEqual(CommonDataFactory.CreateAnyType(new byte[] { 1 }), CommonDataFactory.CreateAnyType(new byte[] { 2 })));
            // ClientId values compare by value, and strings compare by content, since new
            // string('a', 2) is a different instance from the literal aa.
            Assert.True(state.AreEqual(new AnyType<ClientId>(Id(1), DataType.Reference), new AnyType<ClientId>(Id(1), DataType.Reference)));
            Assert.True(state.AreEqual(CommonDataFactory.CreateAnyType(new string('a', 2)), CommonDataFactory.CreateAnyType("aa")));
            // Object values compare by reference, Undefined values are unequal even when both are
            // null, 7 as int differs from 7 as long, and a null first argument gives false.
            Assert.False(state.AreEqual(new AnyType<object>(new object(), DataType.Object), new AnyType<object>(new object(), DataType.Object)));
            Assert.False(state.AreEqual(new AnyType<object>(null, DataType.Undefined), new AnyType<object>(null, DataType.Undefined)));
            Assert.True(state.AreEqual(CommonDataFactory.CreateAnyType(7), CommonDataFactory.CreateAnyType(7)));
            Assert.False(state.AreEqual(CommonDataFactory.CreateAnyType(7), CommonDataFactory.CreateAnyType(7L)));
            Assert.False(state.AreEqual(null, CommonDataFactory.CreateAnyType(7)));
        }

        [Fact]
        public void CommentsCompareByTextComputerAndUserAndSortNewestFirst()
        {
            var state = FullState();
            var other = FullState();
            // Application and Timestamp differ here, yet the states stay equal, because comments
            // compare by Text, Computer and User.
            other.Comments[0] = new HmiLoggedAlarmStateComment { Text = "first", Computer = "pc", User = "op", Application = "other", Timestamp = _Time };
            Assert.True(state.Equals(other));
            // The first comment is restored and then only its User is changed, through a cast
            // because the list holds the get-only interface; this makes the states unequal.
            other.Comments[0] = Comment("first", 1);
            ((HmiLoggedAlarmStateComment)other.Comments[0]).User = "someone";
            Assert.False(state.Equals(other));

            // After sorting, the minute-2 comment comes first.
            state.OrderCommentsDesc();
            Assert.Equal(new[] { "second", "first" }, state.Comments.Select(c => c.Text));
            Assert.True(state.HasComments);
            // A state built without arguments has no comments.
            Assert.False(new HmiLoggedAlarmState().HasComments);
        }

        /// <summary>
        /// The third ClientId of the mapping info, Id(70), is what the facade shows as MsgNr.
        /// </summary>
        private static MessageFacade Facade(HmiLoggedAlarmState state, int lcid) =>
            new MessageFacade(state, new MessageMappingInfo(Id(50), Guid.NewGuid(), Id(60), Guid.NewGuid(), 2, Id(70), Guid.NewGuid(), true), lcid);

        [Fact]
        public void FacadeReadsTheStateInItsLanguage()
        {
            var facade = Facade(FullState(), 1031);

            // The facade's id parts are those of LoggedAlarmStateId, Id(30), that is 30 to 35.
            Assert.Equal((30u, 31u, 32u, 33u, 34u, 35u), (facade.SystemId, facade.ObjectId, facade.ElementId, facade.SubElementId, facade.AttributeId, facade.InstanceId));
            Assert.Equal("Text0 de", facade.AlarmText0);
            Assert.Equal("Text3 de", facade.AlarmText3);
            Assert.Equal(("Info", "Coming", "Event", "Symbol", "Type"), (facade.InfoText, facade.StateText, facade.EventText, facade.AlarmClassSymbol, facade.AlarmType));
            Assert.Equal("p3", facade.AlarmParameterValue3);
            Assert.Equal(2.5, facade.Value);
            Assert.Equal(Id(70).ToString(), facade.MsgNr);
            Assert.Equal(new[] { "first", "second" }, facade.CommentText);
        }

        [Fact]
        public void FacadeReportsWhatIsMissingAsNull()
        {
            var english = Facade(FullState(), 1033);
            Assert.Equal("Text0 en", english.AlarmText0);
            // Text 3 has only a 1031 entry and text 1 has none, so both read as null for 1033. The
            // single-language maps hold only 1031, which gives five nulls.
            Assert.Null(english.AlarmText3);
            Assert.Null(english.AlarmText1);
            Assert.Equal(new string[5], new[] { english.InfoText, english.StateText, english.EventText, english.AlarmClassSymbol, english.AlarmType });
            Assert.Null(english.AlarmParameterValue1);
            // Parameter values do not depend on the language, so both entries are still there.
            Assert.Equal(2, english.AlarmParameterValues.Count);

            var empty = Facade(new HmiLoggedAlarmState(), 1031);
            // A default state gives zero id parts, null parameter and comment collections, an
            // empty CommentUser and a null Value.
            Assert.Equal((0u, 0u), (empty.SystemId, empty.InstanceId));
            Assert.Null(empty.AlarmParameterValues);
            Assert.Null(empty.Comments);
            Assert.Empty(empty.CommentUser);
            Assert.Null(empty.Value);
        }

        [Fact]
        public void FacadeProjectsComments()
        {
            var facade = Facade(FullState(), 1031);

            // Each comment field is projected into its own array, one entry per comment.
            Assert.Equal(2, facade.Comments.Count);
            Assert.Equal(new[] { "pc", "pc" }, facade.CommentComputer);
            Assert.Equal(new[] { "op", "op" }, facade.CommentUser);
            Assert.Equal(new[] { "app", "app" }, facade.CommentApplication);
        }

        [Fact]
        public void FacadeNamesTheTypeOfValueProperties()
        {
            var facade = Facade(FullState(), 1031);

            // GetTypeOfProperty gives the DataType name of a typed property's value. It returns an
            // empty string for a missing parameter or for a property such as Name that holds no
            // IAnyType.
            Assert.Equal(DataType.Double.ToString(), facade.GetTypeOfProperty("Value"));
            Assert.Equal(DataType.String.ToString(), facade.GetTypeOfProperty("AlarmParameterValue3"));
            Assert.Equal(DataType.Double.ToString(), facade.GetTypeOfProperty("Deadband"));
            Assert.Equal(string.Empty, facade.GetTypeOfProperty("AlarmParameterValue1"));
            Assert.Equal(string.Empty, facade.GetTypeOfProperty("Name"));
        }
    }
}
