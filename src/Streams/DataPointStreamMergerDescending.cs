namespace Siemens.ProcessHistorian.Common.Data.Streams
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Siemens.ProcessHistorian.Common.Data.Interfaces;

    /// <summary>
    /// A stream merger over two sequences of IGenericValues ordered by their timestamp descending. This merger merges both streams
    /// such that the resulting stream is ordered by the timestamps of the individual elements descending, too.
    /// </summary>
    /// <typeparam name="T">Type of the IGenericValue interface.</typeparam>
    public class DataPointStreamMergerDescending<T> : IEnumerable<T> where T : IGenericValue
    {
        /// <summary>
        /// Holds the first stream to merge.
        /// </summary>
        private readonly IEnumerable<T> _SourceA;

        /// <summary>
        /// Holds the second stream to merge.
        /// </summary>
        private readonly IEnumerable<T> _SourceB;

        /// <summary>
        /// Standard Ctor of stream merger.
        /// </summary>
        /// <param name="a">The first stream to merge.</param>
        /// <param name="b">The second stream to merge.</param>
        public DataPointStreamMergerDescending(IEnumerable<T> a, IEnumerable<T> b)
        {
            this._SourceA = a;
            this._SourceB = b;
        }

        /// <summary>
        /// Returns an enumerator to move forward over the resulting stream.
        /// </summary>
        /// <returns>An enumerator to move forward over the resulting stream.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Neither source is enumerated until the result is iterated, and each iteration
            // enumerates both sources afresh, so a one-shot source can be merged only once.
            using (IEnumerator<T> aEnum = this._SourceA.GetEnumerator())
            {
                using (IEnumerator<T> bEnum = this._SourceB.GetEnumerator())
                {
                    bool aValid = aEnum.MoveNext();
                    bool bValid = bEnum.MoveNext();

                    // The merged output is ordered only if each source is itself descending; no
                    // check is made, so an unordered input passes through out of order.
                    while (aValid || bValid)                                            // as long as at least one of the streams still can provide elements ...
                    {
                        // On a tie this branch is skipped, so the element of stream B goes out
                        // before the element of stream A with the same timestamp.
                        if (aValid && !bValid || aValid && aEnum.Current.Timestamp > bEnum.Current.Timestamp)
                        {                                                               // if there are no further elements to take from stream B or if the current element of stream A
                            yield return aEnum.Current;                                 // is newer than the current element of stream B, return the current element of stream A.
                            aValid = aEnum.MoveNext();
                        }

                        // In case of equal timestamps the element of stream B is returned first, hence the <= operator here! Don't change this!
                        if (!aValid && bValid || aValid && bValid && aEnum.Current.Timestamp <= bEnum.Current.Timestamp)
                        {                                                               // if there are no further elements to take from stream A or if the current element of stream B
                            yield return bEnum.Current;                                 // is newer than or as new as the current element of stream A, return the current element of stream B.
                            bValid = bEnum.MoveNext();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an enumerator to move forward over the resulting stream.
        /// </summary>
        /// <returns>An enumerator to move forward over the resulting stream.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
