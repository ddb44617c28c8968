/*
 * Declares the full set of properties of a logged alarm state change: ClientId identifiers, names
 * and texts, colors, times, typed values, comments and flags, with value equality through
 * IEquatable.
 */
using System;
using System.Collections.Generic;
using Siemens.ProcessHistorian.Common.Data.Internal;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	/// <summary>
	/// The data of one alarm state change.
	/// </summary>
	public interface IHmiLoggedAlarmState : IEquatable<IHmiLoggedAlarmState>
	{
		ClientId LoggedAlarmId { get; set; }

		string Name { get; set; }

		uint UserDefinedId { get; set; }

		ClientId Source { get; set; }

		int SourceType { get; set; }

		string AlarmClassName { get; set; }

		/// <summary>
		/// The dictionary properties are get-only, so callers change their entries in place rather
		/// than replace them. AlarmClassSymbol, InfoText, StateText and EventText use an int key,
		/// which the tests fill with a language code such as 1031.
		/// </summary>
		IDictionary<int, string> AlarmClassSymbol { get; }

		int StateMachine { get; set; }

		string Group { get; set; }

		IDictionary<int, string> InfoText { get; }

		bool SingleAcknowledgment { get; set; }

		ClientId Alarm { get; set; }

		uint AlarmClassId { get; set; }

		ClientId LoggedAlarmStateId { get; set; }

		int State { get; set; }

		IDictionary<int, string> StateText { get; }

		uint TextColor { get; set; }

		uint BackColor { get; set; }

		DateTimeOffset Timestamp { get; set; }

		uint Quality { get; set; }

		int ChangeReason { get; set; }

		uint Priority { get; set; }

		bool EnableState { get; set; }

		int SuppressionState { get; set; }

		IDictionary<int, IAnyType> AlarmParameterValues { get; }

		IDictionary<int, string> EventText { get; }

		/// <summary>
		/// These texts are nested. The outer key is a text number (0 and 3 in the tests), and the
		/// inner dictionary maps a language code to its text.
		/// </summary>
		IDictionary<int, IDictionary<int, string>> AlarmTexts { get; }

		ushort InvalidFlags { get; set; }

		string Area { get; set; }

		string Origin { get; set; }

		IAnyType Value { get; set; }

		uint? ValueQuality { get; set; }

		IAnyType ValueLimit { get; set; }

		ClientId Connection { get; set; }

		string UserName { get; set; }

		DateTimeOffset? RaiseTime { get; set; }

		DateTimeOffset? AcknowledgmentTime { get; set; }

		DateTimeOffset? ClearTime { get; set; }

		DateTimeOffset? ResetTime { get; set; }

		DateTimeOffset? UnshelvingTime { get; set; }

		List<IHmiLoggedAlarmStateComment> Comments { get; }

		IAnyType Deadband { get; set; }

		uint EscalationReason { get; set; }

		/// <summary>
		/// Unlike the other text maps, this one is a concrete Dictionary, not an IDictionary.
		/// </summary>
		Dictionary<int, string> AlarmType { get; }

		byte Producer { get; set; }

		string HostName { get; set; }

		uint AlarmGroupId { get; set; }

		ClientId ClientId { get; }

		bool IsRejected { get; set; }

		byte UserResponse { get; set; }

		bool HasComments { get; }
	}
}
