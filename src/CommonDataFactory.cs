/*
 * Builds IAnyType value wrappers and generic value objects for the common data model. Two static
 * tables hold creation delegates: one keyed by DataType, and one keyed by CLR type name for a
 * subset of those entries. The static CreateAnyType overloads look up these tables and throw
 * NotSupportedException when the value's type does not match. The ICommonDataFactory methods skip
 * the tables and build AnyType<T> directly through CreateAnyTypeInternal, each fixing its own
 * DataType. Data points, data ranges and edge events are all GenericValue instances that differ
 * only in their GenericValueKind.
 */
using Siemens.ProcessHistorian.Common.Data.DataPoints;
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data.Enumerations;

namespace Siemens.ProcessHistorian.Common.Data
{
    public class CommonDataFactory : ICommonDataFactory
    {
		#region Construction

		/// <summary>
		/// Non-generic base, so that factories for different T can share one dictionary; callers
		/// recover the typed factory with an as-cast.
		/// </summary>
		private class AnyTypeFactory
		{
			/// <summary>
			/// Set only by the generic subclass, from typeof(T).FullName; it becomes the key of the
			/// default-type table.
			/// </summary>
			public string FullTypeName { get; protected set; }
		}
		private class AnyTypeFactory<T> : AnyTypeFactory
		{
			// a delegate holding a function which creates a new AnyType of given data type
			// defined using delegates as creation of objects is quite slow
			public delegate IAnyType CreateMethod(T value);
			public readonly CreateMethod CreateAnyType;

			/// <summary>
			/// Stores the type name once at construction, so lookups by CLR type need no reflection
			/// per call.
			/// </summary>
			public AnyTypeFactory(CreateMethod createAnyType)
			{
				FullTypeName = typeof(T).FullName;
				CreateAnyType = createAnyType;
			}
		}

		// a dictionary with all known AnyType<> derivatives
		private static readonly Dictionary<DataType, AnyTypeFactory> _AnyTypeFactoryMethods = new Dictionary<DataType, AnyTypeFactory>()
		{
			{ DataType.Boolean,                  new AnyTypeFactory<bool>                   (v => new AnyType<bool>                   (v, DataType.Boolean) )},
			{ DataType.SByte,                    new AnyTypeFactory<sbyte>                  (v => new AnyType<sbyte>                  (v, DataType.SByte) )},
			{ DataType.Int16,                    new AnyTypeFactory<Int16>                  (v => new AnyType<Int16>                  (v, DataType.Int16) )},
			{ DataType.Int32,                    new AnyTypeFactory<Int32>                  (v => new AnyType<Int32>                  (v, DataType.Int32) )},
			{ DataType.Int64,                    new AnyTypeFactory<Int64>                  (v => new AnyType<Int64>                  (v, DataType.Int64) )},
			{ DataType.Byte,                     new AnyTypeFactory<byte>                   (v => new AnyType<byte>                   (v, DataType.Byte) )},
			{ DataType.UInt16,                   new AnyTypeFactory<ushort>                 (v => new AnyType<ushort>                 (v, DataType.UInt16) )},
			{ DataType.UInt32,                   new AnyTypeFactory<uint>                   (v => new AnyType<uint>                   (v, DataType.UInt32) )},
			{ DataType.UInt64,                   new AnyTypeFactory<ulong>                  (v => new AnyType<ulong>                  (v, DataType.UInt64) )},
			{ DataType.Float,                    new AnyTypeFactory<float>                  (v => new AnyType<float>                  (v, DataType.Float) )},
			{ DataType.Double,                   new AnyTypeFactory<double>                 (v => new AnyType<double>                 (v, DataType.Double) )},
			{ DataType.Ticks,                    new AnyTypeFactory<long>                   (v => new AnyType<long>                   (v, DataType.Ticks) )},
			{ DataType.FileTime,                 new AnyTypeFactory<long>                   (v => new AnyType<long>                   (v, DataType.FileTime) )},
			{ DataType.Bit8,                     new AnyTypeFactory<sbyte>                  (v => new AnyType<sbyte>                  (v, DataType.Bit8) )},
			{ DataType.Bit16,                    new AnyTypeFactory<Int16>                  (v => new AnyType<Int16>                  (v, DataType.Bit16) )},
			{ DataType.Bit32,                    new AnyTypeFactory<Int32>                  (v => new AnyType<Int32>                  (v, DataType.Bit32) )},
			{ DataType.Bit64,                    new AnyTypeFactory<Int64>                  (v => new AnyType<Int64>                  (v, DataType.Bit64) )},
			{ DataType.String,                   new AnyTypeFactory<string>                 (v => new AnyType<string>                 (v, DataType.String) )},
			{ DataType.Utf8String,               new AnyTypeFactory<byte[]>                 (v => new AnyType<byte[]>                 (Utf8Helpers.GetValidatedFixedLenghtUtf8ByteArray(v), DataType.Utf8String))},
			{ DataType.DateTimeOffset,           new AnyTypeFactory<DateTimeOffset>         (v => new AnyType<DateTimeOffset>         (v, DataType.DateTimeOffset) )},
			{ DataType.ByteArray,                new AnyTypeFactory<byte[]>                 (v => new AnyType<byte[]>                 (v, DataType.ByteArray))},
			{ DataType.WinccTagValueUnknown,     new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueUnknown) )},
			{ DataType.WinccTagValueBoolean,     new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueBoolean) )},
			{ DataType.WinccTagValueInteger,     new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueInteger) )},
			{ DataType.WinccTagValueDouble,      new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueDouble) )},
			{ DataType.WinccTagValueDate,        new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueDate) )},
			{ DataType.WinccTagValueText,        new AnyTypeFactory<IWinccTagValue>         (v => new AnyType<IWinccTagValue>         (v, DataType.WinccTagValueText) )},
			{ DataType.WinccAggregateValue,      new AnyTypeFactory<IWinccAggregateValue>   (v => new AnyType<IWinccAggregateValue>   (v, DataType.WinccAggregateValue) )},
			{ DataType.TrendControlAggregateValue,      new AnyTypeFactory<ITrendControlAggregateValue>   (v => new AnyType<ITrendControlAggregateValue>   (v, DataType.TrendControlAggregateValue) )}
		};

		// a dictioniary with all AnyTypes with default type of DataType
		private static readonly Dictionary<string, AnyTypeFactory> _DefaultAnyTypeFactoryMethods =
			new List<AnyTypeFactory>()
			{	_AnyTypeFactoryMethods[DataType.Boolean]
				, _AnyTypeFactoryMethods[DataType.SByte]
				, _AnyTypeFactoryMethods[DataType.Int16]
				, _AnyTypeFactoryMethods[DataType.Int32]
				, _AnyTypeFactoryMethods[DataType.Int64]
				, _AnyTypeFactoryMethods[DataType.Byte]
				, _AnyTypeFactoryMethods[DataType.UInt16]
				, _AnyTypeFactoryMethods[DataType.UInt32]
				, _AnyTypeFactoryMethods[DataType.UInt64]
				, _AnyTypeFactoryMethods[DataType.String]
				, _AnyTypeFactoryMethods[DataType.DateTimeOffset]
				, _AnyTypeFactoryMethods[DataType.ByteArray]
				, _AnyTypeFactoryMethods[DataType.Double]
				, _AnyTypeFactoryMethods[DataType.Float] }
			.ToDictionary(e => e.FullTypeName, e => e);

		#endregion Construction

		#region ICommonDataFactory

		// the provider has to implement the interface method and return the result of the DataPoint
		// factory method
		public IAnyType CreateAnyTypeDouble(Double value)
		{
			// Like every interface method in this region, this calls CreateAnyTypeInternal
			// directly and does not use the lookup tables, so it cannot throw
			// NotSupportedException.
			return CreateAnyTypeInternal(value, DataType.Double);
		}
		public IAnyType CreateAnyTypeBoolean(Boolean value)
		{
			return CreateAnyTypeInternal(value, DataType.Boolean);
		}

		public IAnyType CreateAnyTypeInt64(Int64 value)
		{
			return CreateAnyTypeInternal(value, DataType.Int64);
		}

		public IAnyType CreateAnyTypeInt32(Int32 value)
		{
			return CreateAnyTypeInternal(value, DataType.Int32);
		}

		public IAnyType CreateAnyTypeInt16(Int16 value)
		{
			return CreateAnyTypeInternal(value, DataType.Int16);
		}

		/// <summary>
		/// The signed 8-bit value is tagged as DataType.SByte, not Bit8; CreateAnyTypeBit8 takes
		/// the same sbyte type but uses the other tag.
		/// </summary>
		public IAnyType CreateAnyTypeInt8(sbyte value)
		{
			return CreateAnyTypeInternal(value, DataType.SByte);
		}

		public IAnyType CreateAnyTypeString(String value)
		{
			return CreateAnyTypeInternal(value, DataType.String);
		}

		public IAnyType CreateAnyTypeUInt64(ulong value)
		{
			return CreateAnyTypeInternal(value, DataType.UInt64);
		}

		public IAnyType CreateAnyTypeUInt32(uint value)
		{
			return CreateAnyTypeInternal(value, DataType.UInt32);
		}

		public IAnyType CreateAnyTypeUInt16(ushort value)
		{
			return CreateAnyTypeInternal(value, DataType.UInt16);
		}

		/// <summary>
		/// The unsigned 8-bit value maps to DataType.Byte.
		/// </summary>
		public IAnyType CreateAnyTypeUInt8(byte value)
		{
			return CreateAnyTypeInternal(value, DataType.Byte);
		}

		/// <summary>
		/// FileTime and Ticks both take a long and differ only in the DataType tag they store.
		/// </summary>
		public IAnyType CreateAnyTypeFileTime(long value)
		{
			return CreateAnyTypeInternal(value, DataType.FileTime);
		}

		public IAnyType CreateAnyTypeDateTimeOffset(DateTimeOffset value)
		{
			return CreateAnyTypeInternal(value, DataType.DateTimeOffset);
		}

		public IAnyType CreateAnyTypeTicks(long value)
		{
			return CreateAnyTypeInternal(value, DataType.Ticks);
		}

		public IAnyType CreateAnyTypeFloat(float value)
		{
			return CreateAnyTypeInternal(value, DataType.Float);
		}

		public IAnyType CreateAnyTypeWinccAggregateValue(IWinccAggregateValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccAggregateValue);
		}

		public IAnyType CreateAnyTypeTrendControlAggregateValue(ITrendControlAggregateValue value)
		{
			return CreateAnyTypeInternal(value, DataType.TrendControlAggregateValue);
		}

		public IAnyType CreateAnyTypeWinccTagValueUnknown(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueUnknown);
		}

		public IAnyType CreateAnyTypeWinccTagValueBoolean(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueBoolean);
		}

		public IAnyType CreateAnyTypeWinccTagValueDate(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueDate);
		}

		public IAnyType CreateAnyTypeWinccTagValueDouble(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueDouble);
		}

		public IAnyType CreateAnyTypeWinccTagValueInteger(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueInteger);
		}

		/// <summary>
		/// All WinccTagValue methods accept the same interface type; the method chosen decides the
		/// stored tag.
		/// </summary>
		public IAnyType CreateAnyTypeWinccTagValueText(IWinccTagValue value)
		{
			return CreateAnyTypeInternal(value, DataType.WinccTagValueText);
		}

		public IAnyType CreateAnyTypeBit8(sbyte value)
		{
			return CreateAnyTypeInternal(value, DataType.Bit8);
		}

		public IAnyType CreateAnyTypeBit16(short value)
		{
			return CreateAnyTypeInternal(value, DataType.Bit16);
		}

		public IAnyType CreateAnyTypeBit32(int value)
		{
			return CreateAnyTypeInternal(value, DataType.Bit32);
		}

		public IAnyType CreateAnyTypeBit64(long value)
		{
			return CreateAnyTypeInternal(value, DataType.Bit64);
		}

		/// <summary>
		/// The array is wrapped as given and is not validated, unlike the Utf8String path in
		/// CreateAnyTypeChar.
		/// </summary>
		public IAnyType CreateAnyTypeByteArray(byte[] value)
		{
			return CreateAnyTypeInternal(value, DataType.ByteArray);
		}
		/// <summary>
		/// Validation is done here because CreateAnyTypeInternal does not run the table delegate
		/// that would otherwise apply GetValidatedFixedLenghtUtf8ByteArray.
		/// </summary>
		public IAnyType CreateAnyTypeChar(byte[] value)
		{
			return CreateAnyTypeInternal(Utf8Helpers.GetValidatedFixedLenghtUtf8ByteArray(value), DataType.Utf8String);
		}

		/// <summary>
		/// The explicit interface implementations forward to the public static methods of the same
		/// name, so instance and static callers get identical objects.
		/// </summary>
		IDataRange ICommonDataFactory.CreateDataRange()
		{
			return CreateDataRange();
		}

		IEdgeEvent ICommonDataFactory.CreateEdgeEvent()
		{
			return CreateEdgeEvent();
		}

		IDataPoint ICommonDataFactory.CreateDataPoint()
		{
			return CreateDataPoint();
		}

		#endregion ICommonDataFactory

		#region Factory methods (static access)

		/// <summary>
		/// Both checks collapse into one null test. An unknown DataType leaves factory null, and a
		/// known DataType whose CLR type differs from T fails the as-cast. For example,
		/// CreateAnyType(5, DataType.Int64) infers T as int, and AnyTypeFactory&lt;long&gt; is not
		/// AnyTypeFactory&lt;int&gt;, so it throws. Because generic classes are invariant,
		/// WinccTagValue kinds need T to be exactly IWinccTagValue; a concrete implementing class
		/// as T fails the cast.
		/// </summary>
		public static IAnyType CreateAnyType<T>(T value, DataType dataType)
		{
			AnyTypeFactory factory;
			_AnyTypeFactoryMethods.TryGetValue(dataType, out factory);
			var anyTypeFactory = factory as AnyTypeFactory<T>;

			if (anyTypeFactory == null)
				throw new NotSupportedException();

			return anyTypeFactory.CreateAnyType(value);
		}

		/// <summary>
		/// Chooses the DataType from T alone, using the default table. A long therefore always
		/// becomes DataType.Int64 and never Ticks, FileTime or Bit64. A T with no entry, such as
		/// DateTime, leaves factory null and throws NotSupportedException.
		/// </summary>
		public static IAnyType CreateAnyType<T>(T value)
		{
			AnyTypeFactory factory;
			// The key is the full type name, so T must match the table's CLR type exactly; a
			// derived or interface type with a different name is not found.
			_DefaultAnyTypeFactoryMethods.TryGetValue(typeof(T).FullName, out factory);
			var anyTypeFactory = factory as AnyTypeFactory<T>;

			if (anyTypeFactory == null)
				throw new NotSupportedException();

			return anyTypeFactory.CreateAnyType(value);
		}

		// static methods used by various classes for convenience
		internal static IAnyType CreateAnyTypeInternal<T>(T value, DataType dataType)
		{
			return new AnyType<T>(value, dataType);
		}
		#endregion Factory methods (static access)
		#region ICommonDataFactoryPublicInterface

		// static methods used by various classes for convenience
		public static IDataRange CreateDataRange()
		{
			// Each of these methods builds the same GenericValue class, and the GenericValueKind
			// decides which role the object plays.
			return new GenericValue(GenericValueKind.DataRange);
		}

		public static IEdgeEvent CreateEdgeEvent()
		{
			return new GenericValue(GenericValueKind.EdgeEvent);
		}

		public static IDataPoint CreateDataPoint()
		{
			return new GenericValue(GenericValueKind.DataPoint);
		}

		/// <summary>
		/// Builds the same EdgeEvent-kind object as CreateEdgeEvent, returned through the broader
		/// IGenericValue interface.
		/// </summary>
		public static IGenericValue CreateGenericValue()
		{
			return new GenericValue(GenericValueKind.EdgeEvent);
		}

		public static IDataPointInternalWinccAggregateValue CreateDataPointInternalWinccAggregateValue(IWinccAggregateValue winccAggregateValue)
		{
			// The supplied aggregate value is wrapped as is, tagged WinccAggregateValue, and
			// becomes the data point's Value.
			return new DataPointInternalWinccAggregateValue() { Value = CreateAnyTypeInternal(winccAggregateValue, DataType.WinccAggregateValue) };
		}

		public static IDataPointInternalWinccTagValue CreateDataPointInternalWinccTagValue()
		{
			// The explicit type argument makes this an AnyType<IWinccTagValue> rather than
			// AnyType<WinccTagValue>, matching the CLR type the factory table uses for
			// WinccTagValue kinds. The new value starts with the WinccTagValueUnknown tag.
			return new DataPointInternalWinccTagValue() { Value = CreateAnyTypeInternal<IWinccTagValue>(new WinccTagValue(), DataType.WinccTagValueUnknown) };
		}
		#endregion ICommonDataFactoryPublicInterface
	}
}
