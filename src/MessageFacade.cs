using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;
using Siemens.ProcessHistorian.Common.Internal;
using Siemens.ProcessHistorian.Common.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Message facade, providing the interface for HMI logged alarms.
    /// </summary>
    public class MessageFacade : IMessageFacade
    {
        /// <summary>
        /// The wrapped state, mapping and language code are set once in the constructor; every
        /// property reads through to them on each access, so nothing here is cached.
        /// </summary>
        private readonly IHmiLoggedAlarmState _DtoHmiLoggedAlarmState;
        private readonly int _Lcid;
        private readonly MessageMappingInfo _MessageMappingInfo;

        /// <summary>
        /// No argument is checked for null; a null state or mapping surfaces later as a
        /// NullReferenceException from whichever property is read first.
        /// </summary>
        public MessageFacade(IHmiLoggedAlarmState dtoHmiLoggedAlarmState, MessageMappingInfo messageMappingInfo, int lcid)
        {
            _DtoHmiLoggedAlarmState = dtoHmiLoggedAlarmState;
            _MessageMappingInfo = messageMappingInfo;
            _Lcid = lcid;
        }

        #region Properties
        /// <summary>
        /// Gets the ID of the associated alarm.
        /// </summary>
        public ClientId Alarm => _DtoHmiLoggedAlarmState.Alarm;

        /// <summary>
        /// Gets the ID of the associated alarm class.
        /// </summary>
        public uint AlarmClassId => _DtoHmiLoggedAlarmState.AlarmClassId;

        /// <summary>
        /// Gets the ClientId of the associated logged alarm.
        /// </summary>
        public ClientId LoggedAlarmId => _DtoHmiLoggedAlarmState.LoggedAlarmId;

        /// <summary>
        /// Gets the ClientId of the associated logged alarm state.
        /// </summary>
        public ClientId HmiLoggedAlarmStateId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId;

        /// <summary>
        /// Gets the ClientId of the associated logged alarm state.
        /// </summary>
        public ClientId LoggedAlarmStateId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId;

        /// <summary>
        /// Gets the runtime instance ID.
        /// </summary>
        public uint InstanceId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.InstanceId ?? 0;

        /// <summary>
        /// Gets the runtime attribute ID.
        /// </summary>
        public uint AttributeId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.AttributeId ?? 0;

        /// <summary>
        /// Gets the runtime sub element ID.
        /// </summary>
        public uint SubElementId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.SubElementId ?? 0;

        /// <summary>
        /// Gets the runtime element ID.
        /// </summary>
        public uint ElementId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.ElementId ?? 0;

        /// <summary>
        /// Gets the runtime object ID.
        /// </summary>
        public uint ObjectId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.ObjectId ?? 0;

        /// <summary>
        /// Gets the runtime system ID.
        /// </summary>
        public uint SystemId => _DtoHmiLoggedAlarmState.LoggedAlarmStateId?.SystemId ?? 0;

        /// <summary>
        /// Gets the user-defined ID.
        /// </summary>
        public uint ID => _DtoHmiLoggedAlarmState.UserDefinedId;

        /// <summary>
        /// Gets the user-defined ID.
        /// </summary>
        public uint UserDefinedId => _DtoHmiLoggedAlarmState.UserDefinedId;

        /// <summary>
        /// Gets the time of the last raise.
        /// </summary>
        public DateTimeOffset? RaiseTime => _DtoHmiLoggedAlarmState.RaiseTime;

        /// <summary>
        /// Gets the time of the last acknowledgment.
        /// </summary>
        public DateTimeOffset? AcknowledgmentTime => _DtoHmiLoggedAlarmState.AcknowledgmentTime;

        /// <summary>
        /// Gets the time of the last clear..
        /// </summary>
        public DateTimeOffset? ClearTime => _DtoHmiLoggedAlarmState.ClearTime;

        /// <summary>
        /// Gets the time of the last reset.
        /// </summary>
        public DateTimeOffset? ResetTime => _DtoHmiLoggedAlarmState.ResetTime;

        /// <summary>
        /// Gets the UID of the associated message.
        /// </summary>
        public Guid MessageDefinitionUid => _MessageMappingInfo.MessageUid;

        /// <summary>
        /// Gets the timestamp of the raised alarm.
        ///
        /// Copied from DSS PGD LoggedAlarm_RT.OrigTS, actually not modified by DSN afterwards.
        /// </summary>
        public DateTimeOffset TimeStamp => _DtoHmiLoggedAlarmState.Timestamp;

        /// <summary>
        /// Gets the modification timestamp of the resulting logged alarm state.
        ///
        /// Copied from DSS PGD LoggedAlarm_RT.OrigTS, actually not modified by DSN afterwards.
        /// </summary>
        public DateTimeOffset ModificationTime => _DtoHmiLoggedAlarmState.Timestamp;

        /// <summary>
        /// Gets the unshelving time.
        /// </summary>
        public DateTimeOffset? UnshelvingTime => _DtoHmiLoggedAlarmState.UnshelvingTime;

        /// <summary>
        /// Gets the ID of the message's DSS numeric node.(LastNX.NodeId)
        /// </summary>
        public int SourceNodeID => _MessageMappingInfo.DsnNodeId;

        /// <summary>
        /// Gets the DSN client ID of the message.
        /// </summary>
        public string MsgNr => _MessageMappingInfo.MessageClientId.ToString();

        /// <summary>
        /// Gets the state (coming/going) flags of the message.
        /// </summary>
        public uint State => (uint) _DtoHmiLoggedAlarmState.State;

        /// <summary>
        /// Gets the DSN client ID.
        /// </summary>
        public ClientId DSNClientID => _MessageMappingInfo.DsnClientId;

        /// <summary>
        /// Gets the client ID.
        /// </summary>
        public ClientId ClientId => _MessageMappingInfo.MessageClientId;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name => _DtoHmiLoggedAlarmState.Name;

        /// <summary>
        /// Gets associated item.
        /// </summary>
        public ClientId Source => _DtoHmiLoggedAlarmState.Source;

        /// <summary>
        /// Gets the type of the associated alarm source.
        /// </summary>
        public int SourceType => _DtoHmiLoggedAlarmState.SourceType;

        /// <summary>
        /// Gets the name of the associated alarm class.
        /// </summary>
        public string AlarmClassName => _DtoHmiLoggedAlarmState.AlarmClassName;

        /// <summary>
        /// Gets the symbolic name of the associated alarm class.
        /// </summary>
        public string AlarmClassSymbol => _DtoHmiLoggedAlarmState.AlarmClassSymbol.ContainsKey(_Lcid) ? _DtoHmiLoggedAlarmState.AlarmClassSymbol[_Lcid] : null;

        /// <summary>
        /// Gets the state machine of the alarm.
        /// </summary>
        public int StateMachine => _DtoHmiLoggedAlarmState.StateMachine;

        /// <summary>
        /// Gets a general information text in a language specified by Lcid.
        /// </summary>
        public string InfoText => _DtoHmiLoggedAlarmState.InfoText.ContainsKey(_Lcid) ? _DtoHmiLoggedAlarmState.InfoText[_Lcid] : null;

        /// <summary>
        /// Gets a grouping attribute.
        /// </summary>
        public string Group => _DtoHmiLoggedAlarmState.Group;

        /// <summary>
        /// Gets whether at least one single acknowledgement is needed for the alarm.
        /// </summary>
        public bool SingleAcknowledgment => _DtoHmiLoggedAlarmState.SingleAcknowledgment;

        /// <summary>
        /// Gets the state text in a language specified by Lcid.
        /// </summary>
        public string StateText => _DtoHmiLoggedAlarmState.StateText.Keys.Contains(_Lcid) ? _DtoHmiLoggedAlarmState.StateText[_Lcid] : null;

        /// <summary>
        /// Gets color information for alarm text.
        /// </summary>
        public uint TextColor => _DtoHmiLoggedAlarmState.TextColor;

        /// <summary>
        /// Gets the priority of the new and/or changed state.
        /// </summary>
        public uint Priority => _DtoHmiLoggedAlarmState.Priority;

        /// <summary>
        /// Gets the quality code of the associated item.
        /// </summary>
        public uint Quality => _DtoHmiLoggedAlarmState.Quality;

        /// <summary>
        /// Passed through from the wrapped state unchanged.
        /// </summary>
        public int ChangeReason => _DtoHmiLoggedAlarmState.ChangeReason;

        /// <summary>
        /// Gets a value indicating whether the message is enabled.
        /// </summary>
        public bool EnableState => _DtoHmiLoggedAlarmState.EnableState;

        /// <summary>
        /// Same value as EnableState, exposed under a second name.
        /// </summary>
        public bool Enabled => _DtoHmiLoggedAlarmState.EnableState;

        /// <summary>
        /// Gets color information for the background.
        /// </summary>
        public uint BackColor => _DtoHmiLoggedAlarmState.BackColor;

        /// <summary>
        /// Gets the suppression state.
        /// </summary>
        public int SuppressionState => _DtoHmiLoggedAlarmState.SuppressionState;

        /// <summary>
        /// An empty parameter dictionary is reported as null rather than as an empty collection, so
        /// callers must check for null before enumerating.
        /// </summary>
        public ICollection<IAnyType> AlarmParameterValues => _DtoHmiLoggedAlarmState.AlarmParameterValues.Values.Count == 0 ? null : _DtoHmiLoggedAlarmState.AlarmParameterValues.Values;

        public object AlarmParameterValue0 => GetAlarmParameterValue(0);

        public object AlarmParameterValue1 => GetAlarmParameterValue(1);

        /// <summary>
        /// A missing index and a stored null entry both yield null, so callers cannot tell them
        /// apart. Example: with parameters only at 0 and 3, index 5 returns null.
        /// </summary>
        private object GetAlarmParameterValue(int index)
        {
            IAnyType val;
            // The bool result is ignored on purpose; TryGetValue leaves val as null when the key
            // is absent.
            _DtoHmiLoggedAlarmState.AlarmParameterValues.TryGetValue(index, out val);
            return val?.GetValueAsObject();
        }

        public object AlarmParameterValue2 => GetAlarmParameterValue(2);

        public object AlarmParameterValue3 => GetAlarmParameterValue(3);

        public object AlarmParameterValue4 => GetAlarmParameterValue(4);

        public object AlarmParameterValue5 => GetAlarmParameterValue(5);

        public object AlarmParameterValue6 => GetAlarmParameterValue(6);

        public object AlarmParameterValue7 => GetAlarmParameterValue(7);

        public object AlarmParameterValue8 => GetAlarmParameterValue(8);

        public object AlarmParameterValue9 => GetAlarmParameterValue(9);

        public object AlarmParameterValue10 => GetAlarmParameterValue(10);

        /// <summary>
        /// Gets a general event text in a language specified by Lcid.
        /// </summary>
        public string EventText => _DtoHmiLoggedAlarmState.EventText.Keys.Contains(_Lcid) ? _DtoHmiLoggedAlarmState.EventText?[_Lcid] : null;

        public string AlarmText0 => GetAlarmText(0);

        public string AlarmText1 => GetAlarmText(1);

        /// <summary>
        /// Lookup is two-level: first the text slot by index, then the text for the facade's
        /// language within that slot.
        /// </summary>
        private string GetAlarmText(int index)
        {
            IDictionary<int, string> alarmTexts;
            if (!_DtoHmiLoggedAlarmState.AlarmTexts.TryGetValue(index, out alarmTexts))
            {
                // No texts exist for this slot in any language.
                return null;
            }
            string alarmText;
            // If the slot exists but has no entry for this language, alarmText stays null.
            alarmTexts.TryGetValue(_Lcid, out alarmText);
            return alarmText;
        }

        public string AlarmText2 => GetAlarmText(2);

        public string AlarmText3 => GetAlarmText(3);

        public string AlarmText4 => GetAlarmText(4);

        public string AlarmText5 => GetAlarmText(5);

        public string AlarmText6 => GetAlarmText(6);

        public string AlarmText7 => GetAlarmText(7);

        public string AlarmText8 => GetAlarmText(8);

        public string AlarmText9 => GetAlarmText(9);

        public string AlarmText10 => GetAlarmText(10);

        /// <summary>
        /// Gets the flags of invalid values.
        /// </summary>
        public ushort InvalidFlags => _DtoHmiLoggedAlarmState.InvalidFlags;

        /// <summary>
        /// Gets an additional text for grouping purposes.
        /// </summary>
        public string Area => _DtoHmiLoggedAlarmState.Area;

        /// <summary>
        /// Gets the origin of the alarm.
        /// </summary>
        public string Origin => _DtoHmiLoggedAlarmState.Origin;

        /// <summary>
        /// Gets the current value of the alarm (double)
        /// </summary>
        public object Value => _DtoHmiLoggedAlarmState.Value?.GetValueAsObject();

        /// <summary>
        /// Gets the quality associated with the current value which could have triggered the alarm.
        /// </summary>
        public uint? ValueQuality => _DtoHmiLoggedAlarmState.ValueQuality;

        /// <summary>
        /// Gets the limit which could have triggered the alarm.
        /// </summary>
        public object ValueLimit => _DtoHmiLoggedAlarmState.ValueLimit?.GetValueAsObject();

        /// <summary>
        /// Gets the connection ID.
        /// </summary>
        public ClientId Connection => _DtoHmiLoggedAlarmState.Connection;

        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string UserName => _DtoHmiLoggedAlarmState.UserName;

        /// <summary>
        /// Gets the deadband (double)
        /// </summary>
        public object Deadband => _DtoHmiLoggedAlarmState.Deadband?.GetValueAsObject();

        /// <summary>
        /// Gets the flags of reasons for the escalation.
        /// </summary>
        public uint EscalationReason => _DtoHmiLoggedAlarmState.EscalationReason;

        /// <summary>
        /// Gets the alarm type.
        /// </summary>
        public string AlarmType
        {
            // Returns null when the alarm type has no text for the facade's language.
            get
            {
                string val;
                _DtoHmiLoggedAlarmState.AlarmType.TryGetValue(_Lcid, out val);
                return val;
            }
        }

        /// <summary>
        /// Gets the host name.
        /// </summary>
        public string HostName => _DtoHmiLoggedAlarmState.HostName;

        /// <summary>
        /// Gets the alarm group ID.
        /// </summary>
        public uint AlarmGroupID => _DtoHmiLoggedAlarmState.AlarmGroupId;

        /// <summary>
        /// As with the parameter values, an empty comment list is reported as null, while the
        /// Comment* projections below return an empty sequence instead.
        /// </summary>
        public ICollection<IHmiLoggedAlarmStateComment> Comments => _DtoHmiLoggedAlarmState.Comments.Count == 0 ? null : _DtoHmiLoggedAlarmState.Comments;

        /// <summary>
        /// Lazy projection: each enumeration re-reads the current comment list, and the text,
        /// computer, user and application sequences line up by position.
        /// </summary>
        public IEnumerable<string> CommentText => _DtoHmiLoggedAlarmState.Comments.Select(comment => comment.Text);

        public IEnumerable<string> CommentComputer => _DtoHmiLoggedAlarmState.Comments.Select(comment => comment.Computer);

        public IEnumerable<string> CommentUser => _DtoHmiLoggedAlarmState.Comments.Select(comment => comment.User);

        public IEnumerable<string> CommentApplication => _DtoHmiLoggedAlarmState.Comments.Select(comment => comment.Application);

        /// <summary>
        /// Same source as Group, exposed under a second name.
        /// </summary>
        public string AlarmGroupName => _DtoHmiLoggedAlarmState.Group;

        /// <summary>
        /// ProducerID and Producer return the same byte.
        /// </summary>
        public byte ProducerID => _DtoHmiLoggedAlarmState.Producer;

        public byte Producer => _DtoHmiLoggedAlarmState.Producer;

        #endregion Properties

        /// <summary>
        /// Yields a property name paired with its stored data type name, for each value that is
        /// present; null values are skipped, so absent properties get no entry.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> CreatePropertyTypeMapping()
        {
            foreach (var keyValuePair in _DtoHmiLoggedAlarmState.AlarmParameterValues)
            {
                if (keyValuePair.Value != null)
                {
                    // The name is built from the dictionary key, so key 3 gives
                    // "AlarmParameterValue3", matching the property of the same name.
                    yield return new KeyValuePair<string, string>($"AlarmParameterValue{keyValuePair.Key}", keyValuePair.Value.ValueType.ToString());
                }
            }
            if (_DtoHmiLoggedAlarmState.Value != null)
            {
                yield return new KeyValuePair<string, string>("Value", _DtoHmiLoggedAlarmState.Value.ValueType.ToString());
            }
            if (_DtoHmiLoggedAlarmState.Deadband != null)
            {
                yield return new KeyValuePair<string, string>("Deadband", _DtoHmiLoggedAlarmState.Deadband.ValueType.ToString());
            }
            if (_DtoHmiLoggedAlarmState.ValueLimit != null)
            {
                yield return new KeyValuePair<string, string>("ValueLimit", _DtoHmiLoggedAlarmState.ValueLimit.ValueType.ToString());
            }
        }

        /// <summary>
        /// An unknown or null-valued property gives an empty string, never null. The mapping is
        /// rebuilt on every call and the first name match wins.
        /// </summary>
        public string GetTypeOfProperty(string propertyName)
        {
            var result = CreatePropertyTypeMapping().FirstOrDefault(mapping => mapping.Key == propertyName).Value;
            return string.IsNullOrEmpty(result) ? string.Empty : result;
        }
    }
}
