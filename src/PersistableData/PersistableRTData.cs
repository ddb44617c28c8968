namespace Siemens.ProcessHistorian.Common.Data.PersistableData
{
    using Enumerations;
    using Interfaces;
    using System.Collections.Generic;
    using Internal;

    /// <summary>
    /// Defines an amount of runtime data that can be sent over the wire.
    /// </summary>
    public class PersistableRTData : IPersistableRTData
    {
        /// <summary>
        /// Gets the list of tag values that are contained in the instance of <see cref="PersistableRTData"/>
        /// </summary>
        public List<IGenericValue> TagValues { get; }

        /// <summary>
        /// Gets the list of HMI Logged Alarm states that are contained in the instance of <see cref="PersistableRTData"/>
        /// </summary>
        public List<IHmiLoggedAlarmState> HmiLoggedAlarmStates { get; }

        /// <summary>
        /// Constructs a new instance of the <see cref="PersistableRTData"/> type.
        /// </summary>
        /// <param name="tagValues">The list of tag values.</param>
        /// <param name="hlaStates">The list of Hmi Logged Alarm states.</param>
        public PersistableRTData(List<IGenericValue> tagValues, List<IHmiLoggedAlarmState> hlaStates)
        {
            // The lists are stored as given, not copied, so changes the caller makes afterwards
            // show through this instance. Null is not rejected.
            this.TagValues = tagValues;
            this.HmiLoggedAlarmStates = hlaStates;
        }

        /// <summary>
        /// Gets the type of the persistable data.
        /// </summary>
        public PersistableType Type { get; } = PersistableType.RTDataType;
    }
}
