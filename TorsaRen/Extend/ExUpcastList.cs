/*
 * Presents a list of C as both an IList<P> and a non-generic IList, so code that expects the base
 * type P can read and fill a collection that stores the derived type C. All storage is one
 * List<C>. Every write and lookup first passes its argument through To<C>, and every read hands
 * the stored C back out as P, which the constraint C : P allows without a cast. Sync is a private
 * object exposed only through SyncRoot; no member here locks on it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections;
namespace TorsaRen.Extend
{
    /// <summary>
    /// 父类型集合列表。
    /// </summary>
    public class ExUpcastList<P, C> : IList<P>, IList where P : class where C : class, P
    {
        /// <summary>
        /// Backing store. Index, count and order are exactly those of this list.
        /// </summary>
        IList<C> Items;
        object Sync;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExUpcastList()
        {
            Sync = new object();
            Items = new List<C>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(P item) { return Items.IndexOf(item.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, P item) { Items.Insert(index, item.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index) { Items.RemoveAt(index); }

        public P this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Items[index] = value.To<C>(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(P item) { Items.Add(item.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() { Items.Clear(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(P item) { return Items.Contains(item.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(P[] array, int arrayIndex)
        {
            // Writes Count elements starting at arrayIndex with no bounds check up front. An array
            // that is too short throws IndexOutOfRangeException after some slots have already been
            // filled.
            for (int i = 0; i < Count; i++)
                array[i + arrayIndex] = this[i];
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items.Count; }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items.IsReadOnly; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(P item) { return Items.Remove(item.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<P> GetEnumerator()
        {
            // An iterator, so each element comes out typed as P. The non-generic version below
            // returns the List<C> enumerator directly.
            foreach (var item in Items) yield return item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Add(object value)
        {
            // Goes through Ex.To<C> explicitly because value is typed object.
            Items.Add(Ex.To<C>(value));
            // The index is looked up again rather than taken from the add, so with duplicates it
            // is the first equal element's index. For example, adding X to [X, Y] returns 0, not
            // 2.
            return IndexOf(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(object value) { return Items.Contains(value.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(object value) { return Items.IndexOf(value.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, object value) { Items.Insert(index, value.To<C>()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(object value) { Items.Remove(value.To<C>()); }

        object IList.this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Items[index] = value.To<C>(); }
        }

        public bool IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index)
        {
            // Uses SetValue, so the target array's element type must be able to hold the stored
            // values, or SetValue throws.
            for (int i = 0; i < this.Count; i++)
                array.SetValue(this[i], i + index);
        }

        public bool IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Sync; }
        }

    }
}
