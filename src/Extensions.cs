/*
 * Small helper extensions: a string splitter, tests on the LocalChannel and Lta bits of query
 * options, a conversion to result flags, and a serialization of DataStorageId.
 */
using System;
using System.Collections.Generic;
using Siemens.ProcessHistorian.Common.Data.Enumerations;

namespace Siemens.ProcessHistorian.Common.Data
{
    public static class Extensions
    {
        public static IEnumerable<string> SplitInParts(this string s, int partLength)
        {
            if (s == null)
                throw new ArgumentNullException("s");
            if (partLength <= 0)
                throw new ArgumentException("Part length has to be positive.", "partLength");

            // For "abcdefg" with length 3, the parts are "abc", "def" and "g"; an empty string
            // yields nothing, and the argument checks run only once enumeration starts.
            for (var i = 0; i < s.Length; i += partLength)
                yield return s.Substring(i, Math.Min(partLength, s.Length - i));
        }

        public static bool IsLtaOnlyQuery(this QueryOptionFlags options)
        {
            // Only the LocalChannel and Lta bits are compared, so other flags do not affect these
            // three tests.
            return (options & (QueryOptionFlags.LocalChannel | QueryOptionFlags.Lta)) == QueryOptionFlags.Lta;
        }

        public static bool IsLocalOnlyQuery(this QueryOptionFlags options)
        {
            return (options & (QueryOptionFlags.LocalChannel | QueryOptionFlags.Lta)) == QueryOptionFlags.LocalChannel;
        }

        public static bool IsLocalAndLtaQuery(this QueryOptionFlags options)
        {
            return (options & (QueryOptionFlags.LocalChannel | QueryOptionFlags.Lta)) == (QueryOptionFlags.LocalChannel | QueryOptionFlags.Lta);
        }

        public static QueryResultFlags ToQueryResultFlagsTargetMask(this QueryOptionFlags queryOptions) {
            // Keeps only the two lowest bits, so 0x7 becomes 0x3.
            return (QueryResultFlags)((int)queryOptions & 0x3);
        }

        public static string GetSerializedString(this DataStorageId dataStorageId)
        {
            if (dataStorageId == null)
                return null;
            // Produces "v2:" followed by the system id in hex, a semicolon and the storage name; a
            // null id yields null.
            return $"v2:{dataStorageId.DataSourceSystemId.ToHexString()};{dataStorageId.DataStorageName}";
        }

    }
}
