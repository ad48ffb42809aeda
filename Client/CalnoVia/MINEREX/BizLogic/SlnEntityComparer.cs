/*
 * Sorts an old and a new list of entities into unchanged, to-add, to-update and to-delete lists,
 * all inside the constructor, with subclasses supplying the equality test through
 * ItemValuesEquals. Matched slots in both input lists are overwritten with null as the passes run,
 * so the caller's lists are changed. The results are then read through the four properties and
 * totalled by GetWillModifyItemsCount.
 */
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 通过比较新修改数据与旧数据，判断触发那些具体数据操作(新增/修改/删除)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class SlnEntityComparer<T> where T : class,ISlnEntity
    {
        /// <summary>
        /// If either input is null or empty, only willAddList or willDeleteList may be created and
        /// the rest stay null (all four if both are empty), so readers of the properties must check
        /// for null.
        /// </summary>
        readonly List<T> maintainList;
        readonly List<T> willAddList;
        readonly List<T> willUpdateList;
        readonly List<T> willDeleteList;

        abstract internal bool ItemValuesEquals(T item1, T item2);
        public SlnEntityComparer(IList<T> oldValues, IList<T> newValues)
        {
            if ((oldValues == null || oldValues.Count == 0))
            {
                if (newValues != null && newValues.Count > 0)
                {//未指定旧数据，则新数据全为新增
                    this.willAddList = new List<T>(newValues);
                }
                return;
            }
            if ((newValues == null || newValues.Count == 0))
            {
                if (oldValues != null && oldValues.Count > 0)
                {//未指定新数据，则旧数据全为删除
                    this.willDeleteList = new List<T>(oldValues);
                }
                return;
            }

            maintainList = new List<T>();
            willUpdateList = new List<T>();
            willAddList = new List<T>();
            willDeleteList = new List<T>();

            //1,将保持不变数据设置为NULL
            for (int i = 0; i < oldValues.Count; i++)
            {
                if (oldValues[i] == null) continue;
                // Each old item pairs with at most the first equal new item still present, so
                // duplicate values are matched one-to-one.
                for (int j = 0; j < newValues.Count; j++)
                {
                    if (newValues[j] != null && ItemValuesEquals(oldValues[i], newValues[j]))
                    {
                        maintainList.Add(oldValues[i]);//保持数据添加到列表
                        oldValues[i] = null;
                        newValues[j] = null;
                        break;
                    }
                }
            }
            //2,将更新数据设置为NULL
            for (int i = 0; i < newValues.Count; i++)
            {
                if (newValues[i] == null) continue;
                // Pairing here is by position, not by value: each leftover new item takes the
                // first leftover old item. For example, old leftovers [A,B] and new leftovers
                // [X,Y,Z] give updates X←A and Y←B, leaving Z as an add.
                for (int j = 0; j < oldValues.Count; j++)
                {
                    if (oldValues[j] == null) continue;
                    // Copying AutoId makes the update apply to the old record's identity.
                    newValues[i].AutoId = oldValues[j].AutoId;
                    willUpdateList.Add(newValues[i]);//添加到更新数据列表
                    newValues[i] = null;
                    oldValues[j] = null;
                    break;
                }
            }
            //3,将所有剩余新数据取出，则为新增数据列表
            for (int i = 0; i < newValues.Count; i++)
            {
                if (newValues[i] != null) willAddList.Add(newValues[i]);
            }
            //4,将所有剩余被旧数据取出，则为删除数据列表
            for (int i = 0; i < oldValues.Count; i++)
            {
                if (oldValues[i] != null) willDeleteList.Add(oldValues[i]);
            }
        }
        /// <summary>
        /// 获取保持不变的数据
        /// </summary>
        public List<T> MaintainList
        {
            get { return maintainList; }
        }
        /// <summary>
        /// 获取新增的数据
        /// </summary>
        public List<T> WillAddList
        {
            get { return willAddList; }
        }
        /// <summary>
        /// 获取更新的数据
        /// </summary>
        public List<T> WillUpdateList
        {
            get { return willUpdateList; }
        }
        /// <summary>
        /// 获取删除的数据
        /// </summary>
        public List<T> WillDeleteList
        {
            get { return willDeleteList; }
        }

        /// <summary>
        /// Unchanged items are not counted, and a null list counts as zero.
        /// </summary>
        public int GetWillModifyItemsCount()
        {
            int count = 0;
            count += WillAddList == null ? 0 : WillAddList.Count;
            count += WillUpdateList == null ? 0 : WillUpdateList.Count;
            count += WillDeleteList == null ? 0 : WillDeleteList.Count;
            return count;
        }
    }
}
