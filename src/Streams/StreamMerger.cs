/*
 * Merges two sequences into one, assuming each is already in order. StreamMerger orders by a
 * caller predicate: through Merge it fetches the first element of both sources on two threads,
 * then merges on the consuming thread. DataPointStreamMergerAscending orders by Timestamp without
 * threads. Both are lazy: nothing is read until enumeration starts, and each enumeration asks both
 * sources for new enumerators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Siemens.ProcessHistorian.Common.Data.Streams
{
    public class StreamMerger<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
    {

        #region Fields
        private readonly IEnumerable<T> _SourceA;
        private readonly IEnumerable<T> _SourceB;
        private readonly Func<T, T, bool> _OrderFunc;
        #endregion

        /// <summary>
        /// orderFunc(x, y) returning true means x from the first source is emitted before y from
        /// the second.
        /// </summary>
        public StreamMerger(IEnumerable<T> a, IEnumerable<T> b, Func<T, T, bool> orderFunc)
        {
            _SourceA = a;
            _SourceB = b;
            _OrderFunc = orderFunc;
        }

        #region IEnumerable

        public IEnumerator<T> GetEnumerator()
        {
            // Both enumerators are requested at once, so a null source throws here. Merge's body
            // runs only at the first MoveNext.
            return Merge(_SourceA.GetEnumerator(), _SourceB.GetEnumerator(), _OrderFunc);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion 

        /// <summary>
        /// Null enumerators are treated as empty. Both enumerators are disposed when the merge ends
        /// or when the consumer disposes it early.
        /// </summary>
        public static IEnumerator<T> Merge(IEnumerator<T> a, IEnumerator<T> b, Func<T, T, bool> orderFunc)
        {
            using (a)
            using (b)
            {

                bool aValid = false;
                bool bValid = false;

                Exception threadAException = null;
                Exception threadBException = null;

                // Only the first MoveNext of each source runs on its own thread, so the two
                // initial fetches overlap; all later MoveNext calls run on the consumer's thread.
                // Exceptions are captured rather than left to escape the worker threads.
                Thread threadA = new Thread(() =>
                {
                    try
                    {
                        aValid = (a != null && a.MoveNext());
                    }
                    catch (Exception e)
                    {
                        threadAException = e;
                    }
                }
                );
                Thread threadB = new Thread(() =>
                {
                    try
                    {
                        bValid = (b != null && b.MoveNext());
                    }
                    catch (Exception e)
                    {
                        threadBException = e;
                    }
                }
                );

                threadA.Start();
                threadB.Start();

                // Join makes the flags and exceptions written by the threads visible here before
                // they are read.
                threadA.Join();
                threadB.Join();

                // If both sources fail, the first source's exception is thrown and the second's is
                // dropped.
                if (threadAException != null)
                {
                    throw threadAException;
                }

                if (threadBException != null)
                {
                    throw threadBException;
                }

                // Ties go to whichever side orderFunc favours. With (x, y) => x <= y, equal items
                // come from the first source first.
                while (aValid && bValid)
                {
                    if (orderFunc(a.Current, b.Current))
                    {
                        yield return (a.Current);

                        aValid = a.MoveNext();
                    }
                    else
                    {
                        yield return (b.Current);
                        bValid = b.MoveNext();
                    }
                }

                // At most one of these drain loops does work, since the loop above ends only once
                // one side is exhausted.
                while (aValid)
                {
                    yield return (a.Current);
                    aValid = a.MoveNext();
                }
                while (bValid)
                {
                    yield return (b.Current);
                    bValid = b.MoveNext();
                }
            }
        }
    }

    /// <summary>
    /// Orders by Timestamp ascending and takes the first source on ties.
    /// </summary>
    public class DataPointStreamMergerAscending<T> : IEnumerable<T> where T : Interfaces.IGenericValue
    {

        #region Fields
        private readonly IEnumerable<T> _SourceA;
        private readonly IEnumerable<T> _SourceB;
        #endregion

        public DataPointStreamMergerAscending(IEnumerable<T> a, IEnumerable<T> b)
        {
            _SourceA = a;
            _SourceB = b;
        }

        #region IEnumerable

        public IEnumerator<T> GetEnumerator()
        {
            // Both enumerators are disposed when iteration finishes or is abandoned.
            using (var aEnum = _SourceA.GetEnumerator())
            using (var bEnum = _SourceB.GetEnumerator())
            {
                var aValid = aEnum.MoveNext();
                var bValid = bEnum.MoveNext();

                while (aValid || bValid)
                {
                    // Worked trace: A = [1, 3] and B = [2, 3] yield 1 (A), 2 (B), 3 (A), 3 (B).
                    if ((aValid && !bValid) || (aValid && (aEnum.Current.Timestamp <= bEnum.Current.Timestamp)))
                    {
                        yield return (aEnum.Current);

                        aValid = aEnum.MoveNext();
                    }

                    // Evaluated after A may have advanced, so one pass can emit one item from each
                    // side. The strict > keeps ties on A.
                    if ((!aValid && bValid) || (aValid && bValid && (aEnum.Current.Timestamp > bEnum.Current.Timestamp)))
                    {
                        yield return (bEnum.Current);
                        bValid = bEnum.MoveNext();
                    }
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion 
    }

}
