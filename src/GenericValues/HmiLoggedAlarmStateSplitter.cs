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
    }
}
