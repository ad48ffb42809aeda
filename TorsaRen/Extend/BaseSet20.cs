/*
 * Keeps a set of distinct elements as the keys of a dictionary whose bool values are only
 * placeholders, always written as false. Add skips keys already present, and UnionWith sends each
 * element of another sequence through Add. ElementEquals, Overlaps and IntersectWith each walk the
 * other sequence once and test membership against the keys. The dictionary comes from the
 * protected Values property, which the constructor leaves unset, so it must be assigned before any
 * member runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class BaseSet20<T> : ISet20<T> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseSet20() {
        }

        /// <summary>
        /// Backing store; only its keys matter. IntersectWith replaces it with a new plain
        /// Dictionary, so an instance a subclass assigned does not survive that call.
        /// </summary>
        protected IDictionary<T, bool> Values {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int Count {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return Values.Count;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {

            Values.Clear();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(T t) {

            return Values.Keys.Contains(t);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(T t) {

            // Checking first keeps a duplicate from reaching Dictionary.Add, which throws on an
            // existing key.
            if (!Values.ContainsKey(t)) Values.Add(t, false);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(T t) {

            return Values.Remove(t);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<T> GetEnumerator() {

            foreach (T t in Values.Keys) yield return t;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator() {

            foreach (T t in Values.Keys) yield return t;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ElementEquals(IEnumerable<T> other) {

            if (other == null) throw new ArgumentNullException("other");

            // Tracks the distinct elements of other, so a repeated element is counted once.
            var values = new Dictionary<T, bool>();

            foreach (T t in other) {

                // Any element outside the set ends the test early with false.
                if (!Values.ContainsKey(t)) return false;

                values[t] = false;

            }

            // With the set {1, 2}, other [2, 1, 1] leaves two distinct keys and returns true,
            // while [1] leaves one and returns false; an empty other matches only an empty set.
            return Values.Count == values.Count;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Overlaps(IEnumerable<T> other) {

            if (other == null) throw new ArgumentNullException("other");

            foreach (T t in other)
                if (Values.ContainsKey(t)) return true;

            return false;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Security.SecurityCritical]
        public void IntersectWith(IEnumerable<T> other) {

            if (other == null) throw new ArgumentNullException("other");

            var values = new Dictionary<T, bool>();

            foreach (T t in other)
                if (Values.ContainsKey(t)) values[t] = false;

            Values = values;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnionWith(IEnumerable<T> other) {

            if (other == null) throw new ArgumentNullException("other");

            foreach (T t in other) Add(t);

        }

    }

}
