/*
 * Declares DeltaValueSeriesType as an enumeration with no named members.
 */
namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces.Enumeration
{
  public enum DeltaValueSeriesType
  {
  }
}
