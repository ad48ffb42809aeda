/*
 * Sorted set whose elements are the keys of a SortedDictionary, kept in comparer order; the base
 * class supplies Add.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 2020年整理的红黑树集合类
    /// </summary>
    public class RBTreeSet20<T> : BaseSet20<T>
    {
        public RBTreeSet20() 
        {
            this.Values = new SortedDictionary<T, bool>();
        }
        public RBTreeSet20(IEnumerable<T> values) 
            : this()
        {
            // A null sequence leaves the set empty.
            if (values != null)
            {
                foreach (var i in values)
                    Add(i);
            }
        }
    }
}
