using System;
using System.Collections.Generic;
using System.Collections;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 只读的列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ReadOnlyList<T> : IEnumerable<T>
    {
        /// <summary>
        /// 值
        /// </summary>
        public IList<T> values; 
        /// <summary>
        /// 索引器
        /// </summary>
        public T this[int idx] { get { return this.values[idx]; } }
        /// <summary>
        /// 集合的内容数量
        /// </summary>
        public int Count { get { return this.values.Count; } }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="values"></param>
        public ReadOnlyList(params T[] values) 
        {
            // Values are copied into a new list, so later changes to the passed array do not show
            // here.
            this.values = new List<T>();
            // Passing null as the single params argument makes values null and Length throws.
            for (int i = 0; i < values.Length; i++) 
            {
                var it = values[i];
                this.values.Add(it);
            }
        }

        #region IEnumerable 操作
        /// <summary>
        /// Enumerating the public values field directly lets outside code add to it; only this
        /// wrapper's own members are read-only.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.values.GetEnumerator();
        }
        #endregion
    }
    
    /// <summary>
    /// 只读的列表
    /// （为了 和IList类似 才去这个方法的。 
    /// 使用的场合中，需要将list包装为 readOnlyList的时候才用的 ）
    /// </summary>
    public class ReadOnlyIList<T> : IList<T>
    {
        /// <summary>
        /// 值
        /// </summary>
        protected IList<T> Value;
        /// <summary>
        /// 索引器
        /// </summary>
        public T this[int index] { get { return this.Value[index]; } set { throw new Exception("只读集合 不允许操作"); } }
        /// <summary>
        /// 集合的内容数量
        /// </summary>
        public int Count { get { return this.Value.Count; } }
        /// <summary>
        /// 判断是否是 只读的
        /// </summary>
        public bool IsReadOnly { get { return true; } }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Value"></param>
        public ReadOnlyIList(IList<T> Value) 
        {
            this.Value = Value;
        }
        #region IList<T> 成员
        /// <summary>
        /// 判断itme所在的位置
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(T item)
        {
            // Lookups and copying go straight to the wrapped list and follow its equality rules.
            return this.Value.IndexOf(item);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="index">在哪个位置插入</param>
        /// <param name="item">插入的什么</param>
        public void Insert(int index, T item)
        {
            throw new Exception("只读集合 不允许操作");
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="index">删除那个位置的数据</param>
        public void RemoveAt(int index)
        {
            throw new Exception("只读集合 不允许操作");
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="item">添加什么</param>
        public void Add(T item)
        {
            throw new Exception("只读集合 不允许操作");
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            throw new Exception("只读集合 不允许操作");
        }
        /// <summary>
        /// 判断是否包含
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item)
        {
            return this.Value.Contains(item);
        }
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            this.Value.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(T item)
        {
            throw new Exception("只读集合 不允许操作");
        }

        #endregion

        #region IEnumerable<T> 成员
        /// <summary>
        /// 获取迭代器
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerating while the wrapped list is changed elsewhere behaves as that list's own
            // enumerator does.
            return this.Value.GetEnumerator();
        }
        #endregion
        #region IEnumerable 成员
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Value.GetEnumerator();
        }
        #endregion
    }
}
