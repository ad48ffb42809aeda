using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 兼容C# 2.0的集合接口
    /// </summary>
    public interface ISet20<T> : IEnumerable<T>
    {
        int Count { get; }

        void Clear();

        bool Contains(T t);

        void Add(T t);

        bool Remove(T t);

        /// <summary>
        /// 是否与other所含元素相同
        /// </summary>
        bool ElementEquals(IEnumerable<T> other);

        /// <summary>
        /// 是否与other有相同的元素
        /// </summary>
        bool Overlaps(IEnumerable<T> other);

        /// <summary>
        /// 只保留同时在other中的元素
        /// </summary>
        void IntersectWith(IEnumerable<T> other);

        /// <summary>
        /// 加入other中的所有元素
        /// </summary>
        void UnionWith(IEnumerable<T> other);
    }
}
