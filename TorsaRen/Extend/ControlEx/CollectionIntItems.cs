/*
 * Stores long values in a CollectionBase list and reports every change to a parent object through
 * IItemsParentInt. The typed Add overloads, the indexer setter and the inherited Remove and Clear
 * all go through List, so CollectionBase calls the OnInsert, OnSet, OnRemove and OnClear hooks
 * below. Each hook forwards to the parent before the list itself changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Extend.ControlEx
{
	/// <summary>
	/// 集合Item类
	/// </summary>
	public class CollectionIntItems : CollectionBase
	{
		/// <summary>
		/// Must be non-null before the list is changed, because every hook calls it without a
		/// check.
		/// </summary>
		protected IItemsParentInt parent;

		/// <summary>
		/// 获取指定索引的LongItem类型
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public new long this[int index] { get => (long)List[index]; set => List[index] = value; }

		public CollectionIntItems(IItemsParentInt parent)
			: base() { this.parent = parent; }

		/// <summary>
		/// 用来判断是否具有指定的值
		/// </summary>
		/// <param name="value">指定的值</param>
		/// <returns>如果不具有则返回-1</returns>
		public int IndexOf(long value) { return List.IndexOf(value); }
		
		/// <summary>
		/// 用于添加一个LongItem
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public int Add(long item) { return List.Add(item); }
		
		/// <summary>
		/// 用于添加一个LongItem类型列表
		/// </summary>
		/// <param name="items"></param>
		public void Add(IList<long> items)
		{
			// A null or empty list adds nothing; otherwise each element goes through List.Add, so
			// the parent gets one ItemInsert call per element, in list order.
			if (items != null && items.Count > 0)
				foreach (long item in items) List.Add(item);
		}

		#region 事件处理

		/// <summary>
		/// CollectionBase calls this before the items are removed, so the collection still holds
		/// them when the parent is told.
		/// </summary>
		protected override void OnClear() { parent.ItemClear(); }
		protected override void OnInsert(int index, object value) { parent.ItemInsert(index, value); }
		protected override void OnRemove(int index, object value) { parent.ItemRemove(index, value); }
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			parent.ItemSet(index, oldValue, newValue);
		}

		#endregion
	}

}
