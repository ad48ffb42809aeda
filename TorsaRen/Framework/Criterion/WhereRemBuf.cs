/*
 * Wraps another IWhereRem store with an in-memory cache of saved query conditions, grouped by key.
 * The constructor asks the wrapped store for every item. If it returns a list, the whole cache is
 * filled once and later list lookups never go back to the store; otherwise each key is fetched on
 * its first request. Save, Delete and SetDefault call the wrapped store first and then adjust the
 * cached lists; Save and SetDefault do this only when the store reports success.
 */
using System.Collections.Generic;
using TorsaRen.Extend;
namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 远程条件缓存
    /// </summary>
    public class WhereRemBuf : IWhereRem
    {
        /// <summary>
        /// Maps each key to its items; a key may map to null when the store returned null for it on
        /// a keyed fetch.
        /// </summary>
        Dictionary<string, IList<WhereRemItem>> Buf;
        IWhereRem Implement { get; set; }
        /// <summary>
        /// True when the constructor received a non-null full list; in that case a key missing from
        /// Buf means the key has no items.
        /// </summary>
        bool IsLoadedAll { get; set; }
        public WhereRemBuf(IWhereRem implement)
        {
            Implement = implement;
            Buf = new Dictionary<string, IList<WhereRemItem>>();
            IList<WhereRemItem> implAll = Implement.ListWhereRemItems();
            if (implAll != null)
            {
                IsLoadedAll = true;                
                foreach (WhereRemItem item in implAll)
                {
                    if (Buf.ContainsKey(item.Key))
                    {
                        Buf[item.Key].Add(item);
                    }
                    else
                    {
                        // Items that share a key are grouped in the order the store returned them.
                        Buf.Add(item.Key, new List<WhereRemItem>(1) { item });
                    }
                }
            }
        }
        #region IWhereRem 成员
        /// <summary>
        /// 查询查询项集合
        /// </summary>
        /// <returns></returns>
        public IList<WhereRemItem> ListWhereRemItems()
        {
            if (IsLoadedAll)
            {
                // Returns the cached item objects themselves in a new list, whereas the keyed
                // overload returns clones.
                List<WhereRemItem> retVal = new List<WhereRemItem>();
                foreach (IList<WhereRemItem> item in Buf.Values)
                {
                    retVal.AddRange(item);
                }
                return retVal;
            }
            else return Implement.ListWhereRemItems();
        }
        /// <summary>
        /// 查询查询项集合
        /// </summary>
        /// <param name="key">查询键</param>
        /// <returns></returns>
        public IList<WhereRemItem> ListWhereRemItems(string key)
        {
            IList<WhereRemItem> witems;
            if (Buf.TryGetValue(key, out witems))
            {
                if (witems != null)
                {
                    List<WhereRemItem> retVal = new List<WhereRemItem>();
                    foreach (WhereRemItem item in witems)
                    {
                        // Clones are returned, so changes a caller makes to these items do not
                        // reach the cache.
                        retVal.Add(item.Clone());
                    }
                    return retVal;
                }
                else return new List<WhereRemItem>();
            }
            else if (IsLoadedAll)
            {
                return new List<WhereRemItem>();
            }
            else
            {
                // On this first fetch the store's list is cached as it is and returned directly;
                // later calls for the key return clones.
                witems = Implement.ListWhereRemItems(key);
                Buf.Add(key, witems);
                return witems;
            }
        }
        /// <summary>
        /// 保存远程条件
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>操作成功返回真否则返回假</returns>
        public KeyText<bool> Save(WhereRemItem value)
        {
            KeyText<bool> retVal = Implement.Save(value);
            if(retVal.Key)
            {
                IList<WhereRemItem> witems;
                if (Buf.TryGetValue(value.Key, out witems) && witems != null)
                {
                    // Names are matched case-insensitively through SafeToLower; an existing item
                    // only has its WhereString replaced, so its other fields such as IsDefault
                    // stay as they were.
                    WhereRemItem item = witems.FirstOrDefault(x => x.Name.SafeToLower() == value.Name.SafeToLower());
                    if (item == null)
                        witems.Add(value.Clone());
                    else
                        item.WhereString = value.WhereString;
                }
                else if (IsLoadedAll || Buf.ContainsKey(value.Key))
                {
                    // Reached when the key is cached as null, or is absent while the cache holds
                    // everything; the key then gets a new list holding a clone of the saved item.
                    // A key never fetched stays uncached and is loaded from the store on its next
                    // lookup.
                    Buf[value.Key] = new List<WhereRemItem>(1) { value.Clone() };
                }
            }
            return retVal;
        }
        /// <summary>
        /// 删除远程条件
        /// </summary>
        /// <param name="key">所属键</param>
        /// <param name="name">名称</param>
        public void Delete(string key, string name)
        {
            // The store is called before the cache is touched, so if it throws the cache is left
            // unchanged; no success flag is checked, so the cached item is removed whenever the
            // call returns.
            Implement.Delete(key, name);
            IList<WhereRemItem> witems;
            if (Buf.TryGetValue(key, out witems) && witems != null)
            {
                WhereRemItem item = witems.FirstOrDefault(x => x.Name.SafeToLower() == name.SafeToLower());
                if (item != null)
                    witems.Remove(item);
            }
        }
        /// <summary>
        /// 设置默认
        /// </summary>
        /// <param name="key">健</param>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public KeyText<bool> SetDefault(string key, string name)
        {
            KeyText<bool> retVal = Implement.SetDefault(key, name);
            if (retVal.Key)
            {
                IList<WhereRemItem> witems;
                if (Buf.TryGetValue(key, out witems) && witems != null)
                {
                    foreach (WhereRemItem item in witems)
                    {
                        // Every cached item under the key is reassigned, so only items whose name
                        // matches case-insensitively end up marked as default.
                        item.IsDefault = (item.Name.SafeToLower() == name.SafeToLower());
                    }
                }
            }
            return retVal;
        }
        #endregion
    }
}
