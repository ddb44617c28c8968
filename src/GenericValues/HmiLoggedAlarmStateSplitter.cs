/*
 * Turns an alarm state into one generic value per property and rebuilds it again through
 * ObjectSplitter. Each entry of the static table pairs a fixed index with a splitter built from a
 * getter and a composer built from a setter. Split stamps that index into Index0, and Compose
 * picks the composer by Index0. The helpers cover plain typed values, nullable structs, ClientIds
 * stored as Reference, IAnyType values passed through unchanged, and collections stored as Object
 * and copied back entry by entry.
 */
using System;
using System.Collections.Generic;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
    /// <summary>
    /// This class handles splitting and composing of the different properties of the HmiLoggedAlarmState class
    /// </summary>
    public partial class HmiLoggedAlarmStateSplitter : ObjectSplitter<IHmiLoggedAlarmState>
    {
        /// <summary>
        /// One splitter per compared property, numbered in the order HmiLoggedAlarmState declares
        /// them. ClientId and HasComments follow from LoggedAlarmId and Comments.
        /// </summary>
        private static readonly PropertySplitter<IHmiLoggedAlarmState>[] _PropertySplitters =
        {
            SplitId(0, s => s.LoggedAlarmId, (s, v) => s.LoggedAlarmId = v),
            Split(1, s => s.Name, (s, v) => s.Name = v),
            Split(2, s => s.UserDefinedId, (s, v) => s.UserDefinedId = v),
            SplitId(3, s => s.Source, (s, v) => s.Source = v),
            Split(4, s => s.SourceType, (s, v) => s.SourceType = v),
            Split(5, s => s.AlarmClassName, (s, v) => s.AlarmClassName = v),
            SplitEntries(6, s => s.AlarmClassSymbol),
            Split(7, s => s.StateMachine, (s, v) => s.StateMachine = v),
            Split(8, s => s.Group, (s, v) => s.Group = v),
            SplitEntries(9, s => s.InfoText),
            Split(10, s => s.SingleAcknowledgment, (s, v) => s.SingleAcknowledgment = v),
            SplitId(11, s => s.Alarm, (s, v) => s.Alarm = v),
            Split(12, s => s.AlarmClassId, (s, v) => s.AlarmClassId = v),
            SplitId(13, s => s.LoggedAlarmStateId, (s, v) => s.LoggedAlarmStateId = v),
            Split(14, s => s.State, (s, v) => s.State = v),
            SplitEntries(15, s => s.StateText),
            Split(16, s => s.TextColor, (s, v) => s.TextColor = v),
            Split(17, s => s.BackColor, (s, v) => s.BackColor = v),
            Split(18, s => s.Timestamp, (s, v) => s.Timestamp = v),
            Split(19, s => s.Quality, (s, v) => s.Quality = v),
            Split(20, s => s.ChangeReason, (s, v) => s.ChangeReason = v),
            Split(21, s => s.Priority, (s, v) => s.Priority = v),
            Split(22, s => s.EnableState, (s, v) => s.EnableState = v),
            Split(23, s => s.SuppressionState, (s, v) => s.SuppressionState = v),
            SplitEntries(24, s => s.AlarmParameterValues),
            SplitEntries(25, s => s.EventText),
            SplitEntries(26, s => s.AlarmTexts),
            Split(27, s => s.InvalidFlags, (s, v) => s.InvalidFlags = v),
            Split(28, s => s.Area, (s, v) => s.Area = v),
            Split(29, s => s.Origin, (s, v) => s.Origin = v),
            SplitValue(30, s => s.Value, (s, v) => s.Value = v),
            SplitNullable(31, s => s.ValueQuality, (s, v) => s.ValueQuality = v),
            SplitValue(32, s => s.ValueLimit, (s, v) => s.ValueLimit = v),
            SplitId(33, s => s.Connection, (s, v) => s.Connection = v),
            Split(34, s => s.UserName, (s, v) => s.UserName = v),
            SplitNullable(35, s => s.RaiseTime, (s, v) => s.RaiseTime = v),
            SplitNullable(36, s => s.AcknowledgmentTime, (s, v) => s.AcknowledgmentTime = v),
            SplitNullable(37, s => s.ClearTime, (s, v) => s.ClearTime = v),
            SplitNullable(38, s => s.ResetTime, (s, v) => s.ResetTime = v),
            SplitNullable(39, s => s.UnshelvingTime, (s, v) => s.UnshelvingTime = v),
            SplitEntries(40, s => s.Comments),
            SplitValue(41, s => s.Deadband, (s, v) => s.Deadband = v),
            Split(42, s => s.EscalationReason, (s, v) => s.EscalationReason = v),
            SplitEntries(43, s => s.AlarmType),
            Split(44, s => s.Producer, (s, v) => s.Producer = v),
            Split(45, s => s.HostName, (s, v) => s.HostName = v),
            Split(46, s => s.AlarmGroupId, (s, v) => s.AlarmGroupId = v),
            Split(47, s => s.IsRejected, (s, v) => s.IsRejected = v),
            Split(48, s => s.UserResponse, (s, v) => s.UserResponse = v),
        };

        /// <inheritdoc />
        public HmiLoggedAlarmStateSplitter()
            : base(_PropertySplitters) { }

        /// <inheritdoc />
        protected override IGenericValue CreateNewGenericValue(IHmiLoggedAlarmState source)
        {
            // Every property value starts from this shell, so all 49 values from one state share
            // the LoggedAlarmId series and the Timestamp and differ only in Index0 and Value.
            return new GenericValue(GenericValueKind.Normal) { ValueSeriesId = source.LoggedAlarmId, Timestamp = source.Timestamp };
        }

        /// <inheritdoc />
        protected override IHmiLoggedAlarmState CreateNewObject()
        {
            // Composers write into this fresh state; the SplitEntries composers append to its
            // collections rather than assigning them.
            return new HmiLoggedAlarmState();
        }

        /// <summary>
        /// Stores the property with the DataType that the default-type CreateAnyType gives its type.
        /// </summary>
        private static PropertySplitter<IHmiLoggedAlarmState> Split<T>(int index, Func<IHmiLoggedAlarmState, T> get, Action<IHmiLoggedAlarmState, T> set)
        {
            // Splitting wraps get(source) with the type-inferring CreateAnyType, and composing
            // reads it back with GetValue<T>, so the stored value must be readable as T. A generic
            // value whose Value is null throws NullReferenceException here.
            return new PropertySplitter<IHmiLoggedAlarmState>(index,
                (source, genericValue) => genericValue.Value = CommonDataFactory.CreateAnyType(get(source)),
                (target, genericValue) => set(target, genericValue.Value.GetValue<T>()));
        }

        /// <summary>
        /// Like Split, but an absent value leaves the generic value's Value null.
        /// </summary>
        private static PropertySplitter<IHmiLoggedAlarmState> SplitNullable<T>(int index, Func<IHmiLoggedAlarmState, T?> get, Action<IHmiLoggedAlarmState, T?> set)
            where T : struct
        {
            // get(source) is called twice, once for HasValue and once for Value. On compose, a
            // null Value becomes a null T? through ?., so the property is set to null instead of
            // throwing.
            return new PropertySplitter<IHmiLoggedAlarmState>(index,
                (source, genericValue) => genericValue.Value = get(source).HasValue ? CommonDataFactory.CreateAnyType(get(source).Value) : null,
                (target, genericValue) => set(target, genericValue.Value?.GetValue<T>()));
        }

        /// <summary>
        /// ClientId properties are stored with the explicit DataType.Reference through the internal
        /// factory, so their type is not inferred.
        /// </summary>
        private static PropertySplitter<IHmiLoggedAlarmState> SplitId(int index, Func<IHmiLoggedAlarmState, ClientId> get, Action<IHmiLoggedAlarmState, ClientId> set)
        {
            return new PropertySplitter<IHmiLoggedAlarmState>(index,
                (source, genericValue) => genericValue.Value = CommonDataFactory.CreateAnyTypeInternal(get(source), DataType.Reference),
                (target, genericValue) => set(target, genericValue.Value.GetValue<ClientId>()));
        }

        /// <summary>
        /// IAnyType properties are stored and restored as the same reference with no conversion, so
        /// a null property gives a null Value and back.
        /// </summary>
        private static PropertySplitter<IHmiLoggedAlarmState> SplitValue(int index, Func<IHmiLoggedAlarmState, IAnyType> get, Action<IHmiLoggedAlarmState, IAnyType> set)
        {
            return new PropertySplitter<IHmiLoggedAlarmState>(index,
                (source, genericValue) => genericValue.Value = get(source),
                (target, genericValue) => set(target, genericValue.Value));
        }

        /// <summary>
        /// Stores the whole collection as an Object; composing copies its entries into the new
        /// state's own collection, in their order.
        /// </summary>
        private static PropertySplitter<IHmiLoggedAlarmState> SplitEntries<TEntry>(int index, Func<IHmiLoggedAlarmState, ICollection<TEntry>> get)
        {
            // No setter is taken, so composing never replaces the target's collection; the
            // collection is stored as the Value under DataType.Object.
            return new PropertySplitter<IHmiLoggedAlarmState>(index,
                (source, genericValue) => genericValue.Value = CommonDataFactory.CreateAnyTypeInternal(get(source), DataType.Object),
                (target, genericValue) =>
                {
                    // The target's collection must already be non-null after CreateNewObject, and
                    // any entries it holds stay in front of the ones copied in.
                    var entries = get(target);
                    // The stored Value must be readable as ICollection<TEntry>, and its
                    // enumeration order sets the order in which entries are added.
                    foreach (var entry in genericValue.Value.GetValue<ICollection<TEntry>>())
                    {
                        // Duplicates are passed to Add as they come, and the target collection's
                        // own Add decides what happens to them.
                        entries.Add(entry);
                    }
                });
        }
    }
}
