/*
 * Extends the add/remove comparison by pairing leftover removals with leftover additions as
 * replacements, after the base constructor has filled both lists. Pairing goes by position from
 * the end of each list, not by any equality, and stops when the shorter list is empty, so at most
 * one of WillBeAdd and WillBeRemoved keeps items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;

namespace TorsaRen.Trick
{
    /// <summary>
    /// 覆盖式 集合改变
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionCompare_Recover<T> : CollectionCompare<T>
    {
        /// <summary>
        /// 将要 替换的数据
        /// </summary>
        public IList<UpdateItem<T>> WillBeUpdate { get; private set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="oldValues"></param>
        /// <param name="newValues"></param>
        /// <param name="FunEquals"></param>
        public CollectionCompare_Recover(IEnumerable<T> oldValues, IEnumerable<T> newValues, FunEquals<T> FunEquals)
            : base(oldValues, newValues, FunEquals)
        {
            WillBeUpdate = new List<UpdateItem<T>>();
            RefreshWillBeUpdate();
        }
        /// <summary>
        /// 刷新 替换后 的数据
        /// </summary>
        void RefreshWillBeUpdate()
        {
            // 求出替换
            //（即 等待删除数据 和 等待添加的数据里 交叉的项）
            int minCount = Math.Min(WillBeAdd.Count, WillBeRemoved.Count);
            if (minCount != 0)
            {
                // Example: removals [a, b] and additions [c, d, e] give updates (b to e) and (a to
                // d), leaving additions [c] and removals empty.
                for (int i = 0; i < minCount; i++)
                {
                    WillBeUpdate.Add(new UpdateItem<T>()
                    {
                        oldValue = WillBeRemoved[WillBeRemoved.Count - 1],
                        newValue = WillBeAdd[WillBeAdd.Count - 1]
                    });
                    WillBeRemoved.RemoveAt(WillBeRemoved.Count - 1);
                    WillBeAdd.RemoveAt(WillBeAdd.Count - 1);
                }
            }
        }
    }
}
