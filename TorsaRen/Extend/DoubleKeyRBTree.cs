/*
 * Gives BaseDoubleKeyDictionary red-black-tree storage through SortedDictionary at both key
 * levels, so outer TKey0 keys and inner TKey1 keys are each enumerated in the default comparer's
 * order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class DoubleKeyRBTree<TKey0, TKey1, TValue> : BaseDoubleKeyDictionary<TKey0, TKey1, TValue> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleKeyRBTree() {

            Dict = new SortedDictionary<TKey0, IDictionary<TKey1, TValue>>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> NewDimension1() {

            return new SortedDictionary<TKey1, TValue>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> GetDimension1(IDictionary<TKey1, TValue> values) {

            // Copies the given entries into a new sorted instance, which orders them by TKey1
            // whatever order the source had.
            return new SortedDictionary<TKey1, TValue>(values);

        }

    }

}
