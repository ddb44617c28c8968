/*
 * Declares ITransactionLogSegmentHeaderInfo as an interface with no members to implement.
 */
namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  public interface ITransactionLogSegmentHeaderInfo
  {
  }
}
