/*
 * Maps each item to a key taken from the item itself by the subclass's getKey, and answers keyed
 * lookups with the last found item cached. The constructor fills the map, Add extends it, and Each
 * yields every stored item.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    public abstract class KeyDict<T, Key> where T : class
    {
        IDictionary<Key, T> dict;
        protected abstract Key getKey(T t);
        T lastGet;
        protected abstract bool KeyOf(T value, Key key);
        public T this[Key key]
        {
            get
            {
                // The cache is checked with KeyOf rather than the dictionary. A failed lookup, or
                // a miss in ContainsKey, leaves lastGet null, so the next lookup goes to the
                // dictionary.
                if (lastGet != null && KeyOf(lastGet, key))
                    return lastGet;
                if (!dict.TryGetValue(key, out lastGet))
                    throw new Exception("KeyDict元素找不到：" + key);
                return lastGet;
            }
        }
        public KeyDict(IList<T> value)
        {
            dict = new Dictionary<Key, T>();
            // A null list gives an empty map. Duplicate keys throw from Dictionary.Add.
            if (value != null)
                foreach (var t in value)
                    dict.Add(getKey(t), t);
        }
        public void Add(T value)
        {
            dict.Add(getKey(value), value);
        }
        public bool ContainsKey(Key key)
        {
            return dict.TryGetValue(key, out lastGet);
        }
        public IEnumerable<T> Each()
        {
            foreach (var i in dict.Values)
            {
                yield return i;
            }
        }
    }
}
