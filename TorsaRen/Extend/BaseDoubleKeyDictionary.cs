/*
 * Stores values under a pair of keys as a two-level map: an outer dictionary from the first key to
 * an inner dictionary from the second key to the value. A derived class decides which dictionary
 * type holds each inner level through NewDimension1, and how the one-key indexer presents it
 * through GetDimension1. Add builds inner dictionaries on demand, while the two-key indexer,
 * counting and enumeration all walk the existing outer and inner maps. The Dict field is not set
 * by the shown constructor, so a derived class must assign it through the protected setter before
 * any other member is used.
 */
namespace TorsaRen.Extend
{
    using System.Collections;
    using System.Collections.Generic;

    public abstract class BaseDoubleKeyDictionary<TKey0, TKey1, TValue> : IDoubleKeyDictionary<TKey0, TKey1, TValue>, IEnumerable<DoubleKeyValuePair<TKey0, TKey1, TValue>>, IEnumerable
    {
        private IDictionary<TKey0, IDictionary<TKey1, TValue>> dict;

        protected BaseDoubleKeyDictionary()
        {
        }

        /// <summary>
        /// Creates the inner dictionary for key0 only on its first use. A repeated (key0, key1)
        /// pair reaches the inner Add, which under the IDictionary contract rejects a duplicate
        /// key.
        /// </summary>
        public void Add(TKey0 key0, TKey1 key1, TValue value)
        {
            IDictionary<TKey1, TValue> dictionary;
            if (!this.Dict.TryGetValue(key0, out dictionary))
            {
                dictionary = this.NewDimension1();
                this.Dict.Add(key0, dictionary);
            }
            dictionary.Add(key1, value);
        }

        public void Clear()
        {
            this.Dict.Clear();
        }

        /// <summary>
        /// Checks the outer level first, so a missing key0 returns false without indexing into
        /// Dict.
        /// </summary>
        public bool ContainsKey(TKey0 key0, TKey1 key1) => 
            (!this.Dict.ContainsKey(key0) ? false : this.Dict[key0].ContainsKey(key1));

        /// <summary>
        /// Despite the parameter name, this tests only the outer, first-key level.
        /// </summary>
        public bool ContainsKey1(TKey0 key1) => 
            this.Dict.ContainsKey(key1);

        /// <summary>
        /// Yields the outer entries with their inner dictionaries as stored, without passing them
        /// through GetDimension1.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey0, IDictionary<TKey1, TValue>>> Each0()
        {
            using (IEnumerator<KeyValuePair<TKey0, IDictionary<TKey1, TValue>>> enumerator = this.Dict.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
        }

        /// <summary>
        /// Flattens both levels in the order the dictionaries enumerate. For example, {a:{x:1,y:2},
        /// b:{z:3}} yields (a,x,1), (a,y,2), (b,z,3).
        /// </summary>
        public IEnumerator<DoubleKeyValuePair<TKey0, TKey1, TValue>> GetEnumerator()
        {
            using (IEnumerator<KeyValuePair<TKey0, IDictionary<TKey1, TValue>>> enumerator = this.Dict.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey0, IDictionary<TKey1, TValue>> pair = enumerator.Current;
                    using (IEnumerator<KeyValuePair<TKey1, TValue>> innerEnumerator = pair.Value.GetEnumerator())
                    {
                        while (innerEnumerator.MoveNext())
                        {
                            KeyValuePair<TKey1, TValue> item = innerEnumerator.Current;
                            yield return new DoubleKeyValuePair<TKey0, TKey1, TValue>(pair.Key, item.Key, item.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the generic flattening so non-generic callers get the same triples.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            using (IEnumerator<KeyValuePair<TKey0, IDictionary<TKey1, TValue>>> enumerator = this.Dict.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<TKey0, IDictionary<TKey1, TValue>> pair = enumerator.Current;
                    using (IEnumerator<KeyValuePair<TKey1, TValue>> innerEnumerator = pair.Value.GetEnumerator())
                    {
                        while (innerEnumerator.MoveNext())
                        {
                            KeyValuePair<TKey1, TValue> item = innerEnumerator.Current;
                            yield return new DoubleKeyValuePair<TKey0, TKey1, TValue>(pair.Key, item.Key, item.Value);
                        }
                    }
                }
            }
        }

        protected abstract IDictionary<TKey1, TValue> GetDimension1(IDictionary<TKey1, TValue> values);
        protected abstract IDictionary<TKey1, TValue> NewDimension1();
        /// <summary>
        /// When key0 is missing, value is set to default(TValue) and the inner lookup is skipped.
        /// </summary>
        public bool TryGetValue(TKey0 key0, TKey1 key1, out TValue value)
        {
            IDictionary<TKey1, TValue> dictionary;
            if (!this.Dict.TryGetValue(key0, out dictionary))
            {
                value = default(TValue);
                return false;
            }
            return dictionary.TryGetValue(key1, out value);
        }

        protected IDictionary<TKey0, IDictionary<TKey1, TValue>> Dict
        {
            get => 
                this.dict;
            set => 
                this.dict = value;
        }

        /// <summary>
        /// Builds a new list on each access, so later changes to the map do not show up in a list
        /// already returned.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> list = new List<TValue>();
                using (IEnumerator<IDictionary<TKey1, TValue>> enumerator = this.Dict.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        list.AddRange(enumerator.Current.Values);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Sums the inner counts on every call. For {a:{x,y}, b:{z}} that is 2 + 1 = 3, and an
        /// empty inner dictionary adds 0.
        /// </summary>
        public int Count
        {
            get
            {
                int num = 0;
                using (IEnumerator<IDictionary<TKey1, TValue>> enumerator = this.Dict.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        num += enumerator.Current.Count;
                    }
                }
                return num;
            }
        }

        public ICollection<TKey0> Key0s =>
            this.Dict.Keys;

        /// <summary>
        /// Looks up key0 directly in Dict, so a missing first key is not created here.
        /// </summary>
        public IDictionary<TKey1, TValue> this[TKey0 key0] =>
            this.GetDimension1(this.Dict[key0]);

        /// <summary>
        /// Unlike Add, the setter never creates an inner dictionary, so key0 must already exist in
        /// Dict.
        /// </summary>
        public TValue this[TKey0 key0, TKey1 key1]
        {
            get => 
                this.Dict[key0][key1];
            set => 
                this.Dict[key0][key1] = value;
        }
    }
}
