/*
 * Bundles two keys of independent generic types with one value in a mutable struct.
 */
namespace TorsaRen.Extend
{
    public struct DoubleKeyValuePair<TKey0, TKey1, TValue>
    {
        public TKey0 Key0;
        public TKey1 Key1;
        public TValue Value;

        /// <summary>
        /// Stores the arguments as given, with no validation.
        /// </summary>
        public DoubleKeyValuePair(TKey0 key0, TKey1 key1, TValue value)
        {
            Key0 = key0;
            Key1 = key1;
            Value = value;
        }
    }
}
