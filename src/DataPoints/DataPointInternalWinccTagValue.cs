/*
 * Same pattern for a single WinCC tag value: the write-only setter stores it as the inherited
 * generic Value, and GetWinccTagValue reads it back by type.
 */
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data.DataPoints
{
    public class DataPointInternalWinccTagValue : GenericValue, IDataPointInternalWinccTagValue
    {        
        public IWinccTagValue WinccTagValue 
        { 
            set
            {
                this.Value = value.ToAnyType();
            }
        }

        public IWinccTagValue GetWinccTagValue()
        {
            return this.Value.GetValue<IWinccTagValue>();
        }
    }
}
