/*
 * Works out which items must be added and which removed to turn an old sequence into a new one,
 * using a caller-supplied equality function rather than the type's own equality. Each old item is
 * matched against the first new item that is equal and not yet used; old items with no match go to
 * WillBeRemoved, and new items never matched go to WillBeAdd. Both lists keep the input order, and
 * items equal on both sides appear in neither.
 */
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;

namespace TorsaRen.Trick
{
    /// <summary>
    /// 集合对比（精准对比，增加数据，减少数据）
    /// （并不记录 编辑数据）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionCompare<T>
    {
        /// <summary>
        /// 将要 添加的数据
        /// </summary>
        public IList<T> WillBeAdd { get; private set; }
        /// <summary>
        /// 将要 删除的数据
        /// </summary>
        public IList<T> WillBeRemoved { get; private set; }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="oldValues"></param>
        /// <param name="newValues"></param>
        /// <param name="FunEquals"></param>
        public CollectionCompare(IEnumerable<T> oldValues, IEnumerable<T> newValues, FunEquals<T> FunEquals)
        {
            WillBeAdd = new List<T>();
            WillBeRemoved = new List<T>();

            if (oldValues == null && newValues == null)
                return;
            List<T> oldValues_list = oldValues == null ? null : TelriRio2.ToList<T>(oldValues);
            List<T> newValues_list = newValues == null ? null : TelriRio2.ToList<T>(newValues);
            // NewValueUseds marks each new item already matched, so one new item can absorb only
            // one old item and duplicates are counted: old [a, a, b] with new [a, c] gives
            // removals [a, b] and additions [c].
            bool[] NewValueUseds = newValues_list == null || newValues_list.Count == 0 ? null : new bool[newValues_list.Count];
            // 挨个检查要删除的项
            if (oldValues_list != null && oldValues_list.Count > 0)
            {
                for (var index = 0; index < oldValues_list.Count; index++)
                {
                    if (newValues_list == null || newValues_list.Count == 0)
                        WillBeRemoved.Add(oldValues_list[index]);
                    else
                    {
                        bool found = false;
                        for (int j = 0; j < newValues_list.Count; j++)
                        {
                            if (NewValueUseds[j] == true)
                                continue;
                            if (FunEquals(oldValues_list[index], newValues_list[j]) == true)
                            {
                                NewValueUseds[j] = true;
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                            WillBeRemoved.Add(oldValues_list[index]);
                    }
                }
            } // if
            // 挨个 检查要追加的项
            if (newValues_list != null && newValues_list.Count > 0)
            {
                for (int i = 0; i < newValues_list.Count; i++)
                {
                    // NewValueUseds is non-null here because the array is created whenever the new
                    // list has items.
                    if (NewValueUseds[i] == false)
                        WillBeAdd.Add(newValues_list[i]);
                } // for
            } // if
        }

    }
}
