namespace Siemens.ProcessHistorian.Common.Data.Streams
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Siemens.ProcessHistorian.Common.Data.Interfaces;

    /// <summary>
    /// A sequential concatenator for a list of sequences of IGenericValues that is intended for 
    /// datapoint streams ordered by their timestamp ascending. This concatenator merges a list of datapoint streams
    /// such that the resulting stream is ordered by the timestamps of the individual elements ascending, too.
    /// </summary>
    /// <typeparam name="T">Type of the IGenericValue interface.</typeparam>
    public class DataPointStreamSequentialConcatenatorAscending<T> : IEnumerable<T> where T : IGenericValue
    {
        /// <summary>
        /// Holds the list of streams to merge.
        /// </summary>
        private readonly IList<IEnumerable<T>> _streams;

        /// <summary>
        /// Standard Ctor of stream concatenator.
        /// </summary>
        /// <param name="streams">The list of streams to merge.</param>
        public DataPointStreamSequentialConcatenatorAscending(IList<IEnumerable<T>> streams)
        {
            this._streams = streams;
        }

        /// <summary>
        /// Returns an enumerator to move forward over the resulting stream.
        /// </summary>
        /// <returns>An enumerator to move forward over the resulting stream.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            IGenericValue lastElementOfLastStream = null;

            // The streams are read lazily, one after another, and each inner enumerator is
            // disposed before the next stream is opened.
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

                                // Only the first element of each stream is checked against the
                                // last element yielded before it; order within a single stream is
                                // never checked.
                                if (lastElementOfLastStream != null)
                                {
                                    // Equal timestamps at a boundary pass, so two streams may
                                    // share a boundary instant. Example: a stream ending at 10:00
                                    // followed by one starting at 10:00 is accepted, but one
                                    // starting at 09:59 throws.
                                    if (lastElementOfLastStream.Timestamp > streamElementsEnumerator.Current.Timestamp)
                                    {
                                        // The error is raised during enumeration, after all
                                        // earlier elements have already been yielded to the
                                        // caller.
                                        throw new InvalidOperationException(string.Format("The streams to be concatenated have overlapping time ranges. (Predecessor Stream Element==>[{0}], Successor Stream Element==>[{1}]) This is not allowed.",
                                                                                          lastElementOfLastStream.ToString(),
                                                                                          streamElementsEnumerator.Current.ToString()));
                                    }
                                }
                            }
                            yield return streamElementsEnumerator.Current;

                            // This is updated only when an element is yielded, so an empty stream
                            // leaves the previous last element in place and the check skips across
                            // it to the next non-empty stream.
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
