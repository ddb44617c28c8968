/*
 * Keeps a WinCC aggregate in the inherited generic Value: the write-only setter converts it with
 * ToAnyType, and GetWinccAggregateValue reads it back by requesting that interface type.
 */
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class DataPointInternalWinccAggregateValue : GenericValue, IDataPointInternalWinccAggregateValue
    {
        public IWinccAggregateValue WinccAggregateValue
        {
            set
            {
                this.Value = value.ToAnyType();
            }
        }

        public IWinccAggregateValue GetWinccAggregateValue()
        {
            return this.Value.GetValue<IWinccAggregateValue>();
        }
    }
}
