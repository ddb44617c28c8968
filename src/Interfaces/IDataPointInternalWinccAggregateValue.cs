/*
 * Adds a write-only aggregate value and a getter method to IGenericValue.
 */
namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IDataPointInternalWinccAggregateValue : IGenericValue
	{
		IWinccAggregateValue WinccAggregateValue { set; }

		IWinccAggregateValue GetWinccAggregateValue();
	}
}
