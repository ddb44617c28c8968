/*
 * Provides equality helpers for the historian value types and converts WinCC values into IAnyType.
 * Every EqualsWithReferenceCheck overload follows the same order: the same reference, including
 * two nulls, is equal, and exactly one null is unequal. Only after that are contents compared,
 * field by field or through the type's own Equals. The IDataPoint overload relies on the IAnyType
 * overload for its value, so changing one changes the other.
 */
namespace Siemens.ProcessHistorian.Common.Data
{
    using System.Collections.Generic;
    using System.Linq;
    using Siemens.ProcessHistorian.Common.Data.Interfaces;
    using Siemens.ProcessHistorian.Common.Interfaces.Enums;

    public static class CommonDataExtensions
    {
        /// <summary>
        /// Every tag value is labelled WinCC_Unknown here, whatever its content; the AnyTypeFactory
        /// WinCC helpers give a specific kind.
        /// </summary>
        public static IAnyType ToAnyType(this IWinccTagValue value)
        {
            return CommonDataFactory.CreateAnyTypeInternal(value, DataType.WinCC_Unknown);
        }

        public static IAnyType ToAnyType(this IWinccAggregateValue value)
        {
            return CommonDataFactory.CreateAnyTypeInternal(value, DataType.WinCC_AggregateValue);
        }

        /// <summary>
        /// After the null checks, the result comes from the IAnyType implementation's own Equals,
        /// so content equality depends on that override.
        /// </summary>
        public static bool EqualsWithReferenceCheck(this IAnyType value1, IAnyType value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            return value1.Equals(value2);
        }

        /// <summary>
        /// Compares the typed contents. Values with different ValueType, or that cannot be read as
        /// T, are never equal. Binary and Symbol are compared byte by byte because default equality
        /// on arrays compares references only.
        /// </summary>
        public static bool EqualsWithReferenceCheck<T>(this IAnyType value1, IAnyType value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            if (value1.ValueType != value2.ValueType)
            {
                return false;
            }

            T value1Typed;
            if (!value1.TryGetValue(out value1Typed))
            {
                return false;
            }

            T value2Typed;
            if (!value2.TryGetValue(out value2Typed))
            {
                return false;
            }

            // For array payloads, two null arrays count as equal and one null array as unequal.
            // Otherwise the lengths and every byte must match.
            if (value1.ValueType == DataType.Binary || value1.ValueType == DataType.Symbol)
            {
                if (ReferenceEquals(value1Typed, null))
                {
                    return ReferenceEquals(value2Typed, null);
                }

                if (ReferenceEquals(value2Typed, null))
                {
                    return false;
                }

                // T must be byte[] for these kinds. With another T, the as casts give null and
                // SequenceEqual throws ArgumentNullException.
                return (value1Typed as byte[]).SequenceEqual(value2Typed as byte[]);
            }

            // The default comparer uses T's Equals, so for a double payload two NaN values count
            // as equal.
            return EqualityComparer<T>.Default.Equals(value1Typed, value2Typed);
        }

        /// <summary>
        /// Two points match when series id, timestamp and value all match. The value goes through
        /// the non-generic IAnyType overload, so two null values are equal.
        /// </summary>
        public static bool EqualsWithReferenceCheck(this IDataPoint value1, IDataPoint value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            return value1.ValueSeriesId == value2.ValueSeriesId &&
                value1.Timestamp == value2.Timestamp &&
                value1.Value.EqualsWithReferenceCheck(value2.Value);
        }

        /// <summary>
        /// Value, Quality, Flags and SourceTimestamp must all match. They are checked in that order
        /// and the check stops at the first difference. SourceTimestamp uses another
        /// EqualsWithReferenceCheck overload, so its null handling follows that overload.
        /// </summary>
        public static bool EqualsWithReferenceCheck(this IWinccTagValue value1, IWinccTagValue value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            // Value is a double, so it is never null here.
            if (value1.Value.Equals(value2.Value))
            {
                if (value1.Quality.Equals(value2.Quality))
                {
                    if (value1.Flags.Equals(value2.Flags))
                    {
                        return value1.SourceTimestamp.EqualsWithReferenceCheck(value2.SourceTimestamp);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares each listed aggregate property with ==. Any property not named here does not
        /// take part in the check.
        /// </summary>
        public static bool EqualsWithReferenceCheck(this IWinccAggregateValue value1, IWinccAggregateValue value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            return value1.AggregateId == value2.AggregateId &&
                 value1.AggregateIntegrationValue_Lin == value2.AggregateIntegrationValue_Lin &&
                 value1.AggregateIntegrationValue_SaH == value2.AggregateIntegrationValue_SaH &&
                 value1.AggregateMaxValue == value2.AggregateMaxValue &&
                 value1.AggregateMinValue == value2.AggregateMinValue &&
                 value1.AggregateSumValue == value2.AggregateSumValue &&
                 value1.AggregateValueCountValue == value2.AggregateValueCountValue &&
                 value1.AVG == value2.AVG &&
                 value1.Flags == value2.Flags &&
                 value1.IntervalRange == value2.IntervalRange &&
                 value1.IntervalRangeTicks == value2.IntervalRangeTicks &&
                 value1.Quality == value2.Quality &&
                 value1.RangeEnd == value2.RangeEnd &&
                 value1.TimestampMaxValue == value2.TimestampMaxValue &&
                 value1.TimestampMaxValueUtcTick == value2.TimestampMaxValueUtcTick &&
                 value1.TimestampMinValue == value2.TimestampMinValue &&
                 value1.TimestampMinValueUtcTick == value2.TimestampMinValueUtcTick &&
                 value1.WAV_Lin == value2.WAV_Lin &&
                 value1.WAV_SaH == value2.WAV_SaH;
        }

        /// <summary>
        /// Same comparison as the WinCC aggregate overload, minus AggregateId and Flags.
        /// </summary>
        public static bool EqualsWithReferenceCheck(this ITrendControlAggregateValue value1, ITrendControlAggregateValue value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            return value1.AggregateIntegrationValue_Lin == value2.AggregateIntegrationValue_Lin &&
                 value1.AggregateIntegrationValue_SaH == value2.AggregateIntegrationValue_SaH &&
                 value1.AggregateMaxValue == value2.AggregateMaxValue &&
                 value1.AggregateMinValue == value2.AggregateMinValue &&
                 value1.AggregateSumValue == value2.AggregateSumValue &&
                 value1.AggregateValueCountValue == value2.AggregateValueCountValue &&
                 value1.AVG == value2.AVG &&
                 value1.IntervalRange == value2.IntervalRange &&
                 value1.IntervalRangeTicks == value2.IntervalRangeTicks &&
                 value1.Quality == value2.Quality &&
                 value1.RangeEnd == value2.RangeEnd &&
                 value1.TimestampMaxValue == value2.TimestampMaxValue &&
                 value1.TimestampMaxValueUtcTick == value2.TimestampMaxValueUtcTick &&
                 value1.TimestampMinValue == value2.TimestampMinValue &&
                 value1.TimestampMinValueUtcTick == value2.TimestampMinValueUtcTick &&
                 value1.WAV_Lin == value2.WAV_Lin &&
                 value1.WAV_SaH == value2.WAV_SaH;
        }

        /// <summary>
        /// Both nullables are boxed for ReferenceEquals. Two empty ones box to null and count as
        /// equal. Two with content box to distinct objects, so 5 and 5 pass both null checks and
        /// are then compared by the default comparer of T.
        /// </summary>
        public static bool EqualsWithReferenceCheck<T>(this T? value1, T? value2)
            where T : struct
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            return EqualityComparer<T>.Default.Equals(value1.Value, value2.Value);
        }
    }
}
