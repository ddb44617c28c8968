/*
 * Generic values count as equal when their timestamp and value series match, whatever their
 * values.
 */
namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
  using System.Collections.Generic;
  using Siemens.ProcessHistorian.Common.Data.Interfaces;

  /// <summary>
  ///   A custom comparer for IGenericValue data sets.
  /// </summary>
  public class GenericValueComparer : EqualityComparer<IGenericValue>
  {
    #region Public Methods and Operators

    /// <inheritdoc />
    public override bool Equals(IGenericValue x, IGenericValue y)
    {
      return x.Timestamp == y.Timestamp && x.ValueSeriesId == y.ValueSeriesId;
    }

    /// <inheritdoc />
    public override int GetHashCode(IGenericValue obj)
    {
      // XOR of the two hashes that Equals compares keeps equal pairs hashing alike; a null
      // argument throws NullReferenceException.
      return obj.ValueSeriesId.GetHashCode() ^ obj.Timestamp.GetHashCode();
    }

    #endregion
  }
}
