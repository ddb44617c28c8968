using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;

namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
    /// <summary>
    /// This class handles splitting and composing of the different properties of the HmiLoggedAlarmState class
    /// </summary>
    public partial class HmiLoggedAlarmStateSplitter : ObjectSplitter<IHmiLoggedAlarmState>
    {
        /// <inheritdoc />
        public HmiLoggedAlarmStateSplitter()
            : base(null) { }

        /// <inheritdoc />
        protected override IGenericValue CreateNewGenericValue(IHmiLoggedAlarmState source)
        {
            return new GenericValue(GenericValueKind.Normal) { ValueSeriesId = source.LoggedAlarmId, Timestamp = source.Timestamp };
        }

        /// <inheritdoc />
        protected override IHmiLoggedAlarmState CreateNewObject()
        {
            return new HmiLoggedAlarmState();
        }
    }
}
