/*
 * Extends IGenericValue with a write-only tag value and a getter method.
 */
namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IDataPointInternalWinccTagValue : IGenericValue
	{
		IWinccTagValue WinccTagValue { set; }

		IWinccTagValue GetWinccTagValue();
	}
}
