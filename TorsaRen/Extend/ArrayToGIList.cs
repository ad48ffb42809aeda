/*
 * Presents an existing array as a fixed-size IList<T>. Indexed reads, indexed writes and
 * enumeration all go straight to that array, and every member that would change the length throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 数组类型转IList<T>类型
    /// </summary>
    public class ArrayToGIList<T> : IList<T>
    {
        /// <summary>
        /// The array is held by reference and not copied, so a write through the indexer shows up
        /// in the caller's array, and the reverse holds too.
        /// </summary>
        public ArrayToGIList(T[] Value)
        {
            this.Value = Value;
        }

        T[] Value;

        #region IList<T> 成员

        /// <summary>
        /// Uses object.Equals for comparison, so the element type's Equals override decides what
        /// counts as a match.
        /// </summary>
        public int IndexOf(T item)
        {
            // A null item matches null entries. Matching stops
            // at the first hit.
            for (int i = 0; i < Value.Length; i++)
                if (object.Equals(item, Value[i]))
                    return i;

            // Reached when no element matches, which includes an empty array.
            return -1;
        }

        public void Insert(int index, T item)
        {
            throw new Exception("ArrayToGIList<" + typeof(T).FullName + "> ::  不允许添加元素");
        }

        public void RemoveAt(int index)
        {
            throw new Exception("ArrayToGIList<" + typeof(T).FullName + "> ::  不允许移除元素");
        }

        /// <summary>
        /// Bounds are those of the array, so a bad index throws IndexOutOfRangeException.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return Value[index];
            }
            set
            {
                Value[index] = value;
            }
        }

        #endregion

        #region ICollection<T> 成员

        public void Add(T item)
        {
            throw new Exception("ArrayToGIList<" + typeof(T).FullName + "> ::  不允许添加元素");
        }

        public void Clear()
        {
            throw new Exception("ArrayToGIList<" + typeof(T).FullName + "> ::  不允许清除元素");
        }

        public bool Contains(T item)
        {
            for (int i = 0; i < Value.Length; i++)
                if (object.Equals(item, Value[i]))
                    return true;

            return false;
        }

        /// <summary>
        /// There is no bounds check here. The target array must have room for Count elements
        /// starting at arrayIndex; for example, Count 3 at arrayIndex 2 needs a length of at least
        /// 5.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Value.Length; i++)
                array[arrayIndex + i] = Value[i];
        }

        public int Count
        {
            get { return Value.Length; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            throw new Exception("ArrayToGIList<" + typeof(T).FullName + "> ::  不允许移除元素");
        }

        #endregion

        #region IEnumerable<T> 成员

        /// <summary>
        /// Iterates the array lazily, so element writes made during enumeration are seen by later
        /// steps.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (T e in Value)
                yield return e;
        }

        #endregion

        #region IEnumerable 成员

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (T e in Value)
                yield return e;
        }

        #endregion
    }
}
