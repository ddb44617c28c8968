/*
 * Exercises the stream combinators over timestamped generic values and plain ints. Two-way mergers
 * interleave two sorted inputs by an order function, and sequential concatenators chain a list of
 * sorted streams but throw once a stream starts before the previous one ended. At builds a value
 * at the fixed base time plus whole minutes, and Contents reads the int payloads back so each
 * expected order can be compared as an array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Streams;
using Xunit;

namespace CommonData.Tests
{
    public class StreamTests
    {
        /// <summary>
        /// Fixed base instant, so every timestamp in these tests differs only by the minute offset
        /// passed to At.
        /// </summary>
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.Zero);

        private static IGenericValue At(int minute, int content)
        {
            var value = CommonDataFactory.CreateGenericValue();
            value.Timestamp = _Time.AddMinutes(minute);
            value.Value = CommonDataFactory.CreateAnyType(content);
            return value;
        }

        /// <summary>
        /// Reads each payload as int; every value built by At carries an int.
        /// </summary>
        private static int[] Contents(IEnumerable<IGenericValue> values) => values.Select(v => v.Value.GetValue<int>()).ToArray();

        /// <summary>
        /// Enumerator whose MoveNext always throws, used to show that a merge passes the source's
        /// exception through to its caller.
        /// </summary>
        private class FailingSource : IEnumerator<int>
        {
            public int Current => 0;
            object IEnumerator.Current => Current;
            public bool MoveNext() => throw new InvalidOperationException("source failed");
            public void Reset() { }
            public void Dispose() { }
        }

        [Fact]
        public void AscendingStreamsMergeInOrder()
        {
            var a = new[] { At(0, 1), At(2, 2), At(4, 3) };
            var b = new[] { At(1, 10), At(2, 20), At(5, 30) };

            // Both inputs have a value at minute 2; 2 coming before 20 shows that the first
            // argument wins ties in the ascending merge.
            Assert.Equal(new[] { 1, 10, 2, 20, 3, 30 }, Contents(new DataPointStreamMergerAscending<IGenericValue>(a, b)));
        }

        [Fact]
        public void DescendingStreamsMergeInOrderWithBFirstOnTies()
        {
            var a = new[] { At(4, 1), At(2, 2), At(0, 3) };
            var b = new[] { At(5, 10), At(2, 20) };

            // The tie at minute 2 yields 20 before 2, so in the descending merge the second
            // argument wins ties.
            Assert.Equal(new[] { 10, 1, 20, 2, 3 }, Contents(new DataPointStreamMergerDescending<IGenericValue>(a, b)));
        }

        [Fact]
        public void MergerFollowsTheOrderFunction()
        {
            // With x <= y as the order function both 4s are kept, so merging keeps duplicates
            // instead of dropping them.
            var merged = new StreamMerger<int>(new[] { 1, 4, 6 }, new[] { 2, 4, 5, 9 }, (x, y) => x <= y);

            Assert.Equal(new[] { 1, 2, 4, 4, 5, 6, 9 }, merged.ToArray());
            // With a null first enumerator, Merge returns the second enumerator's items unchanged,
            // here 3 then 1 even though they are not ascending.
            Assert.Equal(new[] { 3, 1 }, Enumerate(StreamMerger<int>.Merge(null, ((IEnumerable<int>)new[] { 3, 1 }).GetEnumerator(), (x, y) => true)));
            var failing = StreamMerger<int>.Merge(((IEnumerable<int>)new[] { 1 }).GetEnumerator(), new FailingSource(), (x, y) => true);
            // The failure surfaces on the first MoveNext, so Merge reads from both sources before
            // it yields its first item.
            Assert.Equal("source failed", Assert.Throws<InvalidOperationException>(() => failing.MoveNext()).Message);
        }

        private static List<int> Enumerate(IEnumerator<int> enumerator)
        {
            var result = new List<int>();
            while (enumerator.MoveNext())
            {
                result.Add(enumerator.Current);
            }

            return result;
        }

        /// <summary>
        /// Drains the stream with foreach and keeps what came out before the failure. It then
        /// checks that the failure is an InvalidOperationException and that exactly the given
        /// payloads were yielded first.
        /// </summary>
        private static void AssertOverlapThrowsAfter(IEnumerable<IGenericValue> concatenated, params int[] yielded)
        {
            var seen = new List<IGenericValue>();
            var exception = Record.Exception(() =>
            {
                foreach (var value in concatenated)
                {
                    seen.Add(value);
                }
            });

            Assert.IsType<InvalidOperationException>(exception);
            Assert.Equal(yielded, Contents(seen));
        }

        [Fact]
        public void AscendingConcatenationAllowsASharedBoundaryOnly()
        {
            // The last item of the first stream and the first item of the third share minute 1,
            // which is accepted. The empty middle stream is passed over without breaking the
            // boundary check.
            var streams = new List<IEnumerable<IGenericValue>> { new[] { At(0, 1), At(1, 2) }, new IGenericValue[0], new[] { At(1, 3), At(2, 4) } };
            Assert.Equal(new[] { 1, 2, 3, 4 }, Contents(new DataPointStreamSequentialConcatenatorAscending<IGenericValue>(streams)));

            // A stream starting at minute 0 after one that ended at minute 2 goes back in time.
            // Payloads 1 to 4 still come out before the throw, so the check runs lazily when the
            // next stream is reached.
            streams.Add(new[] { At(0, 5) });
            AssertOverlapThrowsAfter(new DataPointStreamSequentialConcatenatorAscending<IGenericValue>(streams), 1, 2, 3, 4);
        }

        [Fact]
        public void DescendingConcatenationAllowsASharedBoundaryOnly()
        {
            // Descending streams run from later to earlier, and minute 1 is shared across the
            // boundary.
            var streams = new List<IEnumerable<IGenericValue>> { new[] { At(2, 1), At(1, 2) }, new[] { At(1, 3) } };
            Assert.Equal(new[] { 1, 2, 3 }, Contents(new DataPointStreamSequentialConcatenatorDescending<IGenericValue>(streams)));

            // A stream starting at minute 2 after one that ended at minute 1 moves forward in
            // time, so the concatenator fails after 1, 2 and 3 have come out.
            streams.Add(new[] { At(2, 4) });
            AssertOverlapThrowsAfter(new DataPointStreamSequentialConcatenatorDescending<IGenericValue>(streams), 1, 2, 3);
        }
    }
}
