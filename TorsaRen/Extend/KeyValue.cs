/*
 * A general key and value pair that can be built from, read as or assigned from a KeyValuePair,
 * copied shallowly, and printed as key=value.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    public class KeyValue<TKey, TValue>
    {
        private TKey key;
        private TValue value;
        public KeyValuePair<TKey, TValue> KeyValuePair
        {
            get
            {
                return new KeyValuePair<TKey, TValue>(Key, Value);
            }
            set
            {
                Key = value.Key;
                Value = value.Value;
            }
        }
       
        public TKey Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public TValue Value
        {
            get
            {
                return value;
            }
            set
            {
                // The field has the same name as the setter's implicit value parameter, so this.
                // selects the field.
                this.value = value;
            }
        }

        /// <summary>
        /// 不带参数，用于序列化操作
        /// </summary>
        public KeyValue()
        {
        }

        public KeyValue(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public KeyValue(KeyValuePair<TKey, TValue> value)
        {
            Key = value.Key;
            Value = value.Value;
        }

        /// <summary>
        /// Shallow copy: reference-type key or value objects are shared with the original.
        /// </summary>
        public KeyValue<TKey, TValue> Clone()
        {
            return this.MemberwiseClone() as KeyValue<TKey, TValue>;
        }

        public override string ToString()
        {
            // Key is dereferenced without a check, so a null key throws, while a null Value prints
            // as null. For example, key 7 with value "x" gives "7=x".
            return Key.ToString() + "=" + (Value != null ? Value.ToString() : "null");
        }
    }
}
