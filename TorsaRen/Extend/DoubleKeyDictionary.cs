/*
 * Gives BaseDoubleKeyDictionary hash-based storage at both key levels: the outer Dict maps each
 * TKey0 to an inner Dictionary keyed by TKey1, with no key order kept.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class DoubleKeyDictionary<TKey0, TKey1, TValue> : BaseDoubleKeyDictionary<TKey0, TKey1, TValue> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleKeyDictionary() {

            Dict = new Dictionary<TKey0, IDictionary<TKey1, TValue>>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> NewDimension1() {

            return new Dictionary<TKey1, TValue>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IDictionary<TKey1, TValue> GetDimension1(IDictionary<TKey1, TValue> values) {

            // Returns an independent copy of the given entries, so later changes to either
            // dictionary leave the other unchanged.
            return new Dictionary<TKey1, TValue>(values);

        }

    }

}
