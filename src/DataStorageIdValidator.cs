/*
 * Accepts a data storage name only if it has at most 64 characters and each one is an ASCII
 * letter, digit, hyphen or underscore.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.ProcessHistorian.Common.Data
{
    public class DataStorageIdValidator
    {
        public const int MaxDataStorageNameLength = 64;
        /// <summary>
        /// Built once from inclusive ranges: 26 + 26 + 10 letters and digits plus 2 symbols gives
        /// 64 allowed characters.
        /// </summary>
        private static readonly HashSet<char> _ValidDataStorageNameChars = new HashSet<char>(GetCharRange('a', 'z').Concat(GetCharRange('A', 'Z')).Concat(GetCharRange('0', '9')).Concat(new []{'-', '_'}));

        private static IEnumerable<char> GetCharRange(char from, char to)
        {
            if (from > to)
                throw new ArgumentException("The value of 'from' parameter is greater than the value of 'to' parameter.");
            // As an iterator, the from > to check only runs when enumeration starts, not at the
            // call.
            for (var i = from; i <= to; i++)
                yield return i;
        }
        public static bool IsValidDataStorageName(string name)
        {
            // A null name throws here; an empty name passes, since All is true for an empty
            // sequence.
            if (name.Length > MaxDataStorageNameLength)
                return false;
            return name.All(singleChar => _ValidDataStorageNameChars.Contains(singleChar));
        }

        public static bool IsValidDataStorageId(DataStorageId dataStorageId)
        {
            return IsValidDataStorageName(dataStorageId.DataStorageName);
        }
        public static bool IsInvalidDataStorageId(DataStorageId dataStorageId)
        {
            return !IsValidDataStorageId(dataStorageId);
        }

    }
}
