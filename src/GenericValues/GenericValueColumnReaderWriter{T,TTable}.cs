/*
 * Builds a typed column reader/writer that stores the column's DataType and the delegates that
 * convert between table values and AnyType values.
 */
namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
  using System;
  using Siemens.ProcessHistorian.Common.Interfaces.Enums;

  internal class GenericValueColumnReaderWriter<T, TTable> : GenericValueColumnReaderWriter
  {
    internal GenericValueColumnReaderWriter(
      string columnName, DataType columnDataType, Func<object, TTable> typeToTableType, Func<object, T> tableTypeToType,
      ReadPostProcessor readPostProcessor = null)
      : base(columnName)
    {
      // A NullType column is rejected before any handler is assigned.
      if (columnDataType == DataType.NullType)
      {
        throw new NotSupportedException();
      }

      _ColumnDataType = columnDataType;

      _ReadAnyTypeValueHandler = (value) => CommonDataFactory.CreateAnyType(tableTypeToType(value), columnDataType);
      // Writing reads the AnyType as T and then converts it to the table form TTable.
      _GetWritableAnyTypeValueHandler = (anyType) => typeToTableType(anyType.GetValue<T>());
      _ReadPostProcessor = readPostProcessor;
    }
  }
}
