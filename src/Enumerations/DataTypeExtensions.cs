namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
  using System.Collections.Generic;
  using Siemens.ProcessHistorian.Common.Data.Interfaces;
  using Siemens.ProcessHistorian.Common.Interfaces.Enums;

  /// <summary>
  /// Defines the <see cref="DataTypeExtensions" />
  /// </summary>
  public static class DataTypeExtensions
  {
    /// <summary>
    /// The types used by WinCC internally are not allowed by the PH
    /// </summary>
    private static readonly HashSet<DataType> _WinccDataTypes =
      new HashSet<DataType>
      {
        DataType.WORD, DataType.DWORD, DataType.ENUM, DataType.DT, DataType.S5TIME, DataType.BLOBBIT
      };

    /// <summary>
    /// Defines a set of data types which are used by wincc itself and PH does not support (yet)
    /// </summary>
    /// <param name="dataType">Datatype to test</param>
    /// <returns>true if it is a data type which can not be written to PH storage</returns>
    public static bool IsWinccType(this DataType dataType)
    {
      // These types cannot be written to PH storage, so callers use this check to filter values
      // out before writing.
      return _WinccDataTypes.Contains(dataType);
    }

    /// <summary>
    /// Defines a set of data types which are used by wincc itself and PH does not support (yet)
    /// </summary>
    /// <param name="dataPoint">Datatype to test</param>
    /// <returns>true if it is a data type which can not be written to PH storage</returns>
    public static bool IsWinccType(this IDataPoint dataPoint)
    {
      // A null data point or null value counts as not a WinCC type, so such points pass this
      // filter.
      return dataPoint?.Value != null && _WinccDataTypes.Contains(dataPoint.Value.ValueType);
    }

    /// <summary>
    /// Defines a set of data types which are used by wincc itself and PH does not support (yet)
    /// </summary>
    /// <param name="genericValue">Datatype to test</param>
    /// <returns>true if it is a data type which can not be written to PH storage</returns>
    public static bool IsWinccType(this IGenericValue genericValue)
    {
      // This follows the same null rule as the data point overload.
      return genericValue?.Value != null && _WinccDataTypes.Contains(genericValue.Value.ValueType);
    }
  }
}
