/*
 * Wraps one value of a compile-time type T together with a runtime DataType tag, behind the
 * non-generic IAnyType interface. Callers read the value back by naming the type they expect.
 * GetValue throws and TryGetValue returns false when that type differs from T, while
 * GetValueAsObject returns the value boxed. Both fields are set once in the constructor.
 */
using System;
using System.IO;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Dynamically typed value
    /// </summary>
    public class AnyType<T> : IAnyType, IEquatable<IAnyType>
    {
        protected readonly T _Value;
        protected readonly DataType _ValueType;

        /// <summary>
        /// Gets the underlying type of the stored value.
        /// </summary>
        public DataType ValueType => _ValueType;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public AnyType(T value, DataType dataType)
        {
            _Value = value;
            _ValueType = dataType;
        }

        public TReq GetValue<TReq>()
        {
            // The cast succeeds only when TReq is exactly T, and no numeric conversion happens.
            // For example, GetValue<long> on an AnyType<int> throws instead of widening.
            var anyType = this as AnyType<TReq>;
            if (anyType == null)
            {
                throw new InvalidDataException($"Requested data type '{typeof(TReq).Name}' from AnyType instance with data type '{typeof(T).Name}' ({_ValueType})");
            }

            return anyType._Value;
        }

        public bool TryGetValue<TReq>(out TReq value)
        {
            var anyType = this as AnyType<TReq>;
            if (anyType == null)
            {
                // On a type mismatch the out value is default(TReq), such as 0 or null, so callers
                // must check the return value.
                value = default(TReq);
                return false;
            }

            value = anyType._Value;
            return true;
        }

        public object GetValueAsObject()
        {
            return _Value;
        }

        public bool Equals(IAnyType other)
        {
            return this.EqualsWithReferenceCheck<T>(other);
        }
    }
}
