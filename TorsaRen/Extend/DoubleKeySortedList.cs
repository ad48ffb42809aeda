/*
 * Gives BaseDoubleKeyDictionary SortedList storage at both key levels: keys stay in comparer order
 * in arrays, which suits lookups and ordered enumeration more than frequent inserts in the middle.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class DoubleKeySortedList<TKey0, TKey1, TValue> : BaseDoubleKeyDictionary<TKey0, TKey1, TValue> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleKeySortedList() {

            Dict = new SortedList<TKey0, IDictionary<TKey1, TValue>>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> NewDimension1() {

            return new SortedList<TKey1, TValue>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> GetDimension1(IDictionary<TKey1, TValue> values) {

            // Copies the given entries into a new SortedList, sorted by TKey1 and independent of
            // the source.
            return new SortedList<TKey1, TValue>(values);

        }

    }

}
