/*
 * Collects intended additions and removals and turns overlapping counts into replacements, without
 * comparing items at all. The constructor copies both sequences, and AddToWillBeAdd and
 * AddToWillBeRemoved append more items; each then calls RefreshWillBeUpdate, which moves pairs
 * taken from the ends of both lists into WillBeUpdate. After any of these calls at most one of
 * WillBeAdd and WillBeRemoved is non-empty, and WillBeUpdate keeps growing across calls because
 * nothing clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace TorsaRen.Trick
{
    /// <summary>
    /// 覆盖式 集合改变
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionRecover<T>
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
        /// 将要 替换的数据
        /// </summary>
        public IList<UpdateItem<T>> WillBeUpdate { get; private set; }
        /// <summary>
        /// 构造函数(使用覆盖式，会自动替换那些 删除数据 与 添加数据里交叉的 数据)
        /// </summary>
        /// <param name="willBeAdd">想要添加的数据</param>
        /// <param name="willBeRemoved">想要删除的数据</param>
        public CollectionRecover(IEnumerable<T> willBeAdd, IEnumerable<T> willBeRemoved)
        {
            WillBeAdd = new List<T>();
            WillBeRemoved = new List<T>();
            WillBeUpdate = new List<UpdateItem<T>>();
            // When both inputs are null the lists stay empty and the refresh is skipped, which
            // gives the same result as running it.
            if (willBeAdd != null || willBeRemoved != null)
            {
                if (willBeAdd != null)
                {
                    // Each input is enumerated once and copied into this object's own list, so
                    // later changes to the caller's collection do not alter these lists.
                    foreach (var item in willBeAdd)
                        this.WillBeAdd.Add(item);
                }
                if (willBeRemoved != null)
                {
                    foreach (var item in willBeRemoved)
                        this.WillBeRemoved.Add(item);
                } RefreshWillBeUpdate();
            }
        }
        /// <summary>
        /// 将要新增的
        /// </summary>
        /// <param name="willBeAdd"></param>
        public void AddToWillBeAdd(IEnumerable<T> willBeAdd)
        {
            if(willBeAdd != null)
            {
                foreach (var item in willBeAdd)
                    this.WillBeAdd.Add(item);
            }
            RefreshWillBeUpdate();
        }
        /// <summary>
        /// 将要删除的
        /// </summary>
        /// <param name="willBeRemoved"></param>
        public void AddToWillBeRemoved(IEnumerable<T> willBeRemoved)
        {
            if (willBeRemoved!=null)
            {
                foreach (var item in willBeRemoved)
                    this.WillBeRemoved.Add(item);
            }
            // Example: after constructing with additions [x] and no removals,
            // AddToWillBeRemoved([y, z]) pairs z with x as an update, leaving removals [y] and
            // additions empty.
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
