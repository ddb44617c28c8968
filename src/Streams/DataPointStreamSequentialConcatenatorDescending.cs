namespace Siemens.ProcessHistorian.Common.Data.Streams
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Siemens.ProcessHistorian.Common.Data.Interfaces;

    /// <summary>
    /// A sequential concatenator for a list of sequences of IDataPoints that is intended for 
    /// datapoint streams ordered by their timestamp descending. This concatenator merges a list of datapoint streams
    /// such that the resulting stream is ordered by the timestamps of the individual elements descending, too.
    /// </summary>
    /// <typeparam name="T">Type of the IDataPoint interface.</typeparam>
    public class DataPointStreamSequentialConcatenatorDescending<T> : IEnumerable<T> where T : IDataPoint
    {
        /// <summary>
        /// Holds the list of streams to merge.
        /// </summary>
        private readonly IList<IEnumerable<T>> _streams;

        /// <summary>
        /// Standard Ctor of stream concatenator.
        /// </summary>
        /// <param name="streams">The list of streams to merge.</param>
        public DataPointStreamSequentialConcatenatorDescending(IList<IEnumerable<T>> streams)
        {
            this._streams = streams;
        }

        /// <summary>
        /// Returns an enumerator to move forward over the resulting stream.
        /// </summary>
        /// <returns>An enumerator to move forward over the resulting stream.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Null means nothing has been yielded yet, so the first non-empty stream is never
            // checked.
            IDataPoint lastElementOfLastStream = null;

            using (IEnumerator<IEnumerable<T>> streamListEnumerator = this._streams.GetEnumerator())
            {
                while (streamListEnumerator.MoveNext())
                {
                    bool firstElement = true;
                    using (IEnumerator<T> streamElementsEnumerator = streamListEnumerator.Current.GetEnumerator())
                    {
                        while (streamElementsEnumerator.MoveNext())
                        {
                            if (firstElement)
                            {
                                firstElement = false;

                                // Only the first element of each stream is compared with the last
                                // element yielded before it; order within a single stream is never
                                // checked.
                                if (lastElementOfLastStream != null)
                                {
                                    // This mirrors the ascending case: a later stream may start at
                                    // the same instant the previous one ended, but not later.
                                    // Example: a stream ending at 10:00 followed by one starting
                                    // at 10:01 throws.
                                    if (lastElementOfLastStream.Timestamp < streamElementsEnumerator.Current.Timestamp)
                                    {
                                        // The error is raised mid-enumeration, after all earlier
                                        // elements have already reached the caller.
                                        throw new InvalidOperationException(string.Format("The streams to be concatenated have overlapping time ranges. (Predecessor Stream Element==>[{0}], Successor Stream Element==>[{1}]) This is not allowed.",
                                                                                          lastElementOfLastStream.ToString(),
                                                                                          streamElementsEnumerator.Current.ToString()));
                                    }
                                }
                            }
                            yield return streamElementsEnumerator.Current;

                            // An empty stream leaves this unchanged, so the boundary check
                            // compares across it with the last element of the stream before.
                            lastElementOfLastStream = streamElementsEnumerator.Current;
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
