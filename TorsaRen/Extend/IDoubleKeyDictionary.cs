using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 双键字典接口
    /// </summary>
    public interface IDoubleKeyDictionary<TKey0, TKey1, TValue>
    {
        void Add(TKey0 key0, TKey1 key1, TValue value);

        bool ContainsKey(TKey0 key0, TKey1 key1);

        bool TryGetValue(TKey0 key0, TKey1 key1, out TValue value);

        ICollection<TValue> Values { get; }

        int Count { get; }

        TValue this[TKey0 key0, TKey1 key1] { get; set; }
    }
}
