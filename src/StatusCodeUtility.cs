using System;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using static System.FormattableString;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Provides utility functions for qualities' functionality.
    /// </summary>
    public static class StatusCodeUtility
    {
        /// <summary>
        /// Determines whether the provided <see cref="IDataPoint"/> data point value is an good value.
        /// </summary>
        /// <param name="value">Data point to check the quality for.</param>
        /// <param name="treatUncertainAsBad">True if uncertain qualities be treated as bad data qualities; otherwise, false.</param>
        /// <returns>True if the '<see cref="IDataPoint.Quality"/>' property of the data point is good; otherwise, false.</returns>
        public static bool IsGood(IDataPoint value, bool treatUncertainAsBad)
        {
            // A missing data point never counts as good.
            if (value == null)
                return false;
            if (treatUncertainAsBad)
            {
                // In strict mode only good or good-cascade qualities pass, so uncertain values are
                // rejected.
                if (IsNotGood(value.Quality))
                    return false;
            }
            else
            {
                // In lenient mode anything not bad passes, including uncertain values.
                if (IsBad(value.Quality))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether the provided status code represents a good data quality.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// True if the data quality indicates good; otherwise, false.
        /// </returns>
        public static bool IsGood(ushort code)
        {
            // The quality class is held in bits 7..6, so (code & 0xC0) >> 6 gives 0 to 3. Example:
            // 0xC0 gives 3 and 0x80 gives 2.
            return ((code & 0xC0) >> 6 == (int)CHROMQuality.Good) ||
                   ((code & 0xC0) >> 6 == (int)CHROMQuality.GoodCascade);
        }

        /// <summary>
        /// Determines whether the provided status code represents a data quality which isn't good. This includes good-cascade qualities.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// True if the data quality doesn't indicate good; otherwise, false.
        /// </returns>
        public static bool IsNotGood(ushort code)
        {
            // This is exactly the negation of IsGood, so uncertain and bad codes return true.
            return ((code & 0xC0) >> 6 != (int)CHROMQuality.Good) &&
                   !((code & 0xC0) >> 6 == (int)CHROMQuality.GoodCascade);
        }

        /// <summary>
        /// Determines whether the provided status code represents a uncertain data quality.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// True if the data quality indicates uncertain; otherwise, false.
        /// </returns>
        public static bool IsUncertain(ushort code)
        {
            // 192 is 0xC0, the same quality mask as above.
            return ((code & 192) >> 6 == (int) CHROMQuality.Uncertain);
        }

        /// <summary>
        /// Determines whether the provided status code represents a data quality which isn't uncertain. This includes uncertain-cascade qualities.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// True if the data quality doesn't indicate uncertain; otherwise, false.
        /// </returns>
        public static bool IsNotUncertain(ushort code)
        {
            return ((code & 192) >> 6 != (int) CHROMQuality.Uncertain);
        }

        /// <summary>
        /// Determines whether the provided status code represents a bad data quality.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>
        /// True if the data quality indicates bad; otherwise, false.
        /// </returns>
        public static bool IsBad(ushort code)
        {
            return ((code & 0xC0) >> 6 == (int)CHROMQuality.Bad);
        }

        public static bool IsGoodCascade(ushort code)
        {
            return ((code & 0xC0) >> 6 == (int) CHROMQuality.GoodCascade);
        }

        public static bool IsNotBad(ushort code)
        {
            return ((code & 0xC0) >> 6 != (int) CHROMQuality.Bad);
        }

        public static CHROMQuality GetChromQuality(ushort code)
        {
            // Always yields a value from 0 to 3; the lower six bits of the code are dropped.
            return (CHROMQuality) ((code & 0xC0) >> 6);
        }

        /// <summary>
        /// Produces only the bare quality bits. GoodCascade maps to the same code as Good, so
        /// GetChromQuality(GetStatusCodeFor(GoodCascade)) does not necessarily return GoodCascade.
        /// </summary>
        public static ushort GetStatusCodeFor(CHROMQuality quality)
        {
            switch (quality)
            {
                case CHROMQuality.GoodCascade:
                case CHROMQuality.Good:
                    return 0x80;
                case CHROMQuality.Uncertain:
                    return 0x40;
                case CHROMQuality.Bad:
                    return 0x00;
                // Any unknown enum value is treated as bad.
                default:
                    return 0x00;
            }
        }
    }
}
