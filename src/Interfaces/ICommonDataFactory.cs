/*
 * Declares a factory for empty data objects (data range, edge event, data point) and for IAnyType
 * values, with one creation method per value kind.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	/// <summary>
	/// Creates typed values and data objects.
	/// </summary>
	public interface ICommonDataFactory
	{
		IDataRange CreateDataRange();

		IEdgeEvent CreateEdgeEvent();

		IDataPoint CreateDataPoint();

		IAnyType CreateAnyTypeDouble(Double value);

		IAnyType CreateAnyTypeBoolean(Boolean value);

		IAnyType CreateAnyTypeInt64(Int64 value);

		IAnyType CreateAnyTypeInt32(Int32 value);

		IAnyType CreateAnyTypeInt16(Int16 value);

		IAnyType CreateAnyTypeInt8(sbyte value);

		IAnyType CreateAnyTypeString(String value);

		IAnyType CreateAnyTypeUInt64(ulong value);

		IAnyType CreateAnyTypeUInt32(uint value);

		IAnyType CreateAnyTypeUInt16(ushort value);

		IAnyType CreateAnyTypeUInt8(byte value);

		/// <summary>
		/// FileTime and Ticks both take a long, so only the method name separates these two kinds.
		/// </summary>
		IAnyType CreateAnyTypeFileTime(long value);

		IAnyType CreateAnyTypeDateTimeOffset(DateTimeOffset value);

		IAnyType CreateAnyTypeTicks(long value);

		IAnyType CreateAnyTypeFloat(float value);

		IAnyType CreateAnyTypeWinccAggregateValue(IWinccAggregateValue value);

		IAnyType CreateAnyTypeTrendControlAggregateValue(ITrendControlAggregateValue value);

		/// <summary>
		/// All six WinccTagValue methods take the same IWinccTagValue argument and differ only by
		/// name.
		/// </summary>
		IAnyType CreateAnyTypeWinccTagValueUnknown(IWinccTagValue value);

		IAnyType CreateAnyTypeWinccTagValueBoolean(IWinccTagValue value);

		IAnyType CreateAnyTypeWinccTagValueDate(IWinccTagValue value);

		IAnyType CreateAnyTypeWinccTagValueDouble(IWinccTagValue value);

		IAnyType CreateAnyTypeWinccTagValueInteger(IWinccTagValue value);

		IAnyType CreateAnyTypeWinccTagValueText(IWinccTagValue value);

		/// <summary>
		/// Bit8 to Bit64 take the same signed widths as Int8 to Int64 but are separate methods, so
		/// the name, not the argument type, tells them apart.
		/// </summary>
		IAnyType CreateAnyTypeBit8(sbyte value);

		IAnyType CreateAnyTypeBit16(short value);

		IAnyType CreateAnyTypeBit32(int value);

		IAnyType CreateAnyTypeBit64(long value);

		IAnyType CreateAnyTypeByteArray(byte[] value);

		IAnyType CreateAnyTypeChar(byte[] value);
	}
}
