/*
 * Adapts lists between generic and non-generic interfaces and between element types, and provides
 * keyed collections. GIListToIList and GIListTypeChange wrap an IList of T or S and forward every
 * operation to it, passing elements through Ex.To. IListToGIList goes the other way using as
 * casts. HashSet20 supplies storage to an inherited base, IdObjectSet indexes objects by a
 * property read through reflection, and KeyClassDict maps keys to types and tags so instances can
 * be created by key. The wrappers store the list they are given rather than copying it, so changes
 * made on either side are seen by both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq.Expressions;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace TorsaRen.Extend
{
    /// <summary>
    /// Exposes a generic list through the non-generic IList interface. Object arguments pass
    /// through Ex.To&lt;T&gt; before reaching the wrapped list, while reads return the stored
    /// elements unchanged.
    /// </summary>
    public class GIListToIList<T> : IList where T: class
    {
        /// <summary>
        /// The wrapped list; every member forwards to it, so it is shared with the caller.
        /// </summary>
        IList<T> Items;
        /// <summary>
        /// Lock object returned by SyncRoot. It belongs to this wrapper only, so locking it does
        /// not lock other users of the wrapped list.
        /// </summary>
        object Sync;
        public GIListToIList(IList<T> List)
        {
            Sync=new object();

            // Rejecting null here means no later member needs to check Items.
            if (List == null) throw new Exception("列表不能为Null");
            Items = List;
        }
        #region IList
        public bool IsReadOnly
        {
            get { return Items.IsReadOnly; }
        }
        public object this[int index]
        {
            get { return Items[index]; }
            set { Items[index] =Ex.To<T>(value); }
        }

        #endregion
        #region IList
        public int Add(object value)
        {
            Items.Add(Ex.To<T>(value));
            // The index is found by searching after the insert, so an equal element already
            // present earlier wins: adding an item equal to the only element of a one-item list
            // returns 0, not 1.
            return IndexOf(value);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public bool Contains(object value)
        {
            return Items.Contains(Ex.To<T>(value));    
        }

        public int IndexOf(object value)
        {
            return Items.IndexOf(Ex.To<T>(value));
        }

        public void Insert(int index, object value)
        {
            Items.Insert(index, Ex.To<T>(value));
        }

        public void Remove(object value)
        {
            Items.Remove(Ex.To<T>(value));
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }
        #endregion

        public bool IsFixedSize
        {
            get { return false; }
        }

        #region ICollection
        public int Count
        {
            get { return Items.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return Sync; }
        }
        #endregion

        #region ICollection
        public void CopyTo(Array array, int index)
        {
            // Copies element by element starting at position index. With Count 3 and index 2, the
            // items land in slots 2, 3 and 4.
            for (int i = 0; i < Count; i++) array.SetValue(this[i], i + index);
        }
        #endregion

        #region IEnumerable
        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();   
        }
        #endregion
    }

    /// <summary>
    /// Presents a list of S as a list of T, converting with Ex.To in both directions: to T on the
    /// way out, to S on the way in. It implements IList&lt;T&gt; and the non-generic IList over the
    /// same wrapped list.
    /// </summary>
    public class GIListTypeChange<S,T> : IList<T>, IList where S:class where T:class
    {
        IList<S> Items;
        object Sync;
        public GIListTypeChange(IList<S> SList)
        {
            Sync = new object();
            if (SList == null) throw new Exception("列表不能为Null");
            Items = SList;
        }
        #region IList<T>

        public T this[int index]
        {
            get { return Ex.To<T>(Items[index]); }
            set { Items[index] = Ex.To<S>(value); }
        }

        #endregion
        #region IList<T>
        public int IndexOf(T item)
        {
            // The T argument is converted back to S before the search, so the result depends on
            // how the wrapped list compares that converted value with its stored items.
            return Items.IndexOf(Ex.To<S>(item));   
        }

        public void Insert(int index, T item)
        {
            Items.Insert(index, Ex.To<S>(item));
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }

        #endregion
        #region ICollection<T>
        public void Add(T item)
        {
            Items.Add(Ex.To<S>(item));
        }

        public void Clear()
        {
            Items.Clear();
        }

        public bool Contains(T item)
        {
            return Items.Contains(Ex.To<S>(item));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // There is no bounds check beforehand, so an array shorter than arrayIndex plus Count
            // throws partway through, after the earlier slots are already written.
            for(int i=0;i<Count;i++)array[i+arrayIndex]=this[i];
        }

        public bool Remove(T item)
        {
            return Items.Remove(Ex.To<S>(item));
        }

        #endregion
        #region IEnumerable<T>
        public IEnumerator<T> GetEnumerator()
        {
            // Conversion happens lazily, one element per MoveNext, so a conversion failure
            // surfaces during enumeration rather than at this call.
            foreach (S o in Items) yield return Ex.To<T>(o);
        }
        #endregion
        #region IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the stored S elements without converting them to
            // T.
            return Items.GetEnumerator();
        }
        #endregion


        #region IList
        public int Add(object value)
        {
            Items.Add(Ex.To<S>(value));
            return IndexOf(value);
        }

        public bool Contains(object value)
        {
            return Items.Contains(Ex.To<S>(value));    
        }

        public int IndexOf(object value)
        {
            return Items.IndexOf(Ex.To<S>(value));
        }

        public void Insert(int index, object value)
        {
            Items.Insert(index, Ex.To<S>(value));
        }

        public void Remove(object value)
        {
            Items.Remove(Ex.To<S>(value));
        }

        #endregion

        public bool IsReadOnly
        {
            get { return Items.IsReadOnly; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        object IList.this[int index]
        {
            // Unlike the T indexer, this getter returns the stored S element without conversion,
            // while the setter still converts to S.
            get { return Items[index]; }
            set { Items[index] = Ex.To<S>(value); }
        }

        #region ICollection
        public int Count
        {
            get { return Items.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return Sync; }
        }
        #endregion

        #region ICollection
        public void CopyTo(Array array, int index)
        {
            // Inside the class, this[i] binds to the public T indexer because the object indexer
            // is an explicit implementation, so converted T values are copied.
            for (int i = 0; i < Count; i++) array.SetValue(this[i], i + index);
        }
        #endregion

    }

    public class HashSet20<T> : BaseSet20<T>
    {
        public HashSet20()
        {
            // Supplies a Dictionary<T, bool> for the inherited Values member.
            Values = new Dictionary<T, bool>();
        }
        /// <summary>
        /// The chained this() call runs first, so Values exists before any inherited Add. A null
        /// sequence leaves the set empty.
        /// </summary>
        public HashSet20(IEnumerable<T> values):this()
        {
            if (values != null)
            {
                foreach (var t in values) Add(t);
            }
        }
    }

    /// <summary>
    /// Stores objects keyed by the value of a named property, read through reflection whenever an
    /// object is added or assigned. Boxed ids use default equality, so they must match in type as
    /// well as value: an int 5 does not equal a long 5.
    /// </summary>
    public class IdObjectSet<T> : IEnumerable<T> where T : class
    {
        protected IDictionary<object, T> List;
        protected PropertyInfo IdProperty;
        public IdObjectSet(string idName)
        {
            List = new Dictionary<object, T>();
            IdProperty = typeof(T).GetProperty(idName);
            // GetProperty finds only a public property with this exact name; a missing one fails
            // construction instead of failing at the first Add.
            if (IdProperty == null) throw new Exception(typeof(T).Name + " 中缺少Id属性:" + idName);

        }
        public T this[object id]
        {
            get
            {
                T v;
                // A missing id gives null instead of throwing, but a null id still throws from the
                // dictionary.
                if (List.TryGetValue(id, out v)) return v;
                return null;
            }
            set
            {
                object vid = IdProperty.GetValue(value, null);
                // The id passed in must equal the object's own id, which keeps each key in line
                // with its object's property. A mismatch throws before anything is stored.
                if (!id.Equals(vid)) throw new Exception("参数与对象id不一致");
                if (List.ContainsKey(id))
                {
                    List[id] = value;
                    return;
                };
                // The key is known to be absent at this point, so this Add always inserts.
                Add(value);
            }
        }
        public bool Add(T t)
        {
            object id = IdProperty.GetValue(t, null);
            // A duplicate id is reported with false, and the object stored first stays in place.
            if (List.ContainsKey(id)) return false;
            List.Add(id, t);
            return true;
        }
        public int Add(IList<T> values)
        {
            int n = 0;
            if (values != null && values.Count > 0)
            {
                // Counts only the objects actually inserted: ids 1, 2, 1 against an empty set add
                // two and return 2. A null or empty list returns 0.
                foreach (var t in values) if (Add(t)) n++;
            }
            return n;
        }
        public bool ContainsId(object id)
        {
            return List.ContainsKey(id);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumeration follows the dictionary's value order, not a guaranteed insertion order.
            return List.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.Values.GetEnumerator();
        }
    }

    /// <summary>
    /// 非泛型列表获取泛型接口
    /// </summary>
    public class IListToGIList<T> : IList<T> where T : class
    {
        /// <summary>
        /// Stored as given, with no null check; every member forwards to it.
        /// </summary>
        IList List;

        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }

        public T this[int index]
        {
            // An element that is not a T reads as null through the as cast rather than throwing.
            get { return List[index] as T; }
            set { List[index] = value; }
        }

        public void Add(T item)
        {
            List.Add(item);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++) array[i + arrayIndex] = this[i];
        }

        public int Count
        {
            get { return List.Count; }
        }

        public bool IsReadOnly
        {
            get { return List.IsReadOnly; }
        }

        public bool Remove(T item)
        {
            // IList.Remove returns nothing, so success is detected by comparing Count before and
            // after: a count of 4 before and 3 after returns true.
            int n = Count;
            List.Remove(item);
            return n != Count;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Each element passes through as, so items of another type appear as null in the
            // sequence.
            foreach (var v in List)
                yield return v as T;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }

        [Conditional("DEBUG")]
        static void AssertType(object obj)
        {
        }

        public IListToGIList(IList List)
        {
            this.List = List;
        }
    }

    /// <summary>
    /// 可以根据键名获取类型，并构建实例的类.
    /// </summary>
    public class KeyClassDict<TKey, ClassOf, TTag> where ClassOf : class, new()
    {
        /// <summary>
        /// 键-类型-标签 名称节点
        /// </summary>
        public class KCNode
        {
            /// <summary>
            /// 类型
            /// </summary>
            public Type type;
            /// <summary>
            /// 标签
            /// </summary>
            public TTag Tag;
            public KCNode(Type type, TTag Tag)
            {
                this.type = type;
                this.Tag = Tag;
            }
        }

        /// <summary>
        /// Holds a reference to the owning dictionary rather than a copy, so it sees later
        /// additions. Being nested, it can read the owner's private Dict.
        /// </summary>
        public class Tags
        {
            KeyClassDict<TKey, ClassOf, TTag> Kcd;
            /// <summary>
            /// 获取名称标签
            /// </summary>
            public TTag this[TKey key]
            {
                // An unknown key throws KeyNotFoundException from the dictionary.
                get { return Kcd.Dict[key].Tag; }
            }
            public Tags(KeyClassDict<TKey, ClassOf, TTag> Kcd)
            {
                this.Kcd = Kcd;
            }
        }
        /// <summary>
        /// 键节点字典.
        /// </summary>
        Dictionary<TKey, KCNode> Dict;
        /// <summary>
        /// 标签集合访问器.
        /// </summary>
        public Tags tags;

        /// <summary>
        /// 获取键名类型.
        /// </summary>
        /// <param name="key">键名.</param>
        public Type this[TKey key]
        {
            // An unknown key throws here as well, rather than returning null.
            get { return Dict[key].type; }
        }
        public Dictionary<TKey, KCNode>.KeyCollection Keys
        {
            get { return Dict.Keys; }
        }

        public KeyClassDict()
        {
            Dict = new Dictionary<TKey, KCNode>();
            // The tag view is created once and keeps pointing at this instance.
            tags = new Tags(this);
        }
        /// <summary>
        /// 键类型对
        /// </summary>
        public class KeyTypeTag
        {
            public KeyTypeTag(TKey Key, Type type, TTag Tag)
            {
                this.Key = Key;
                this.type = type;
                this.Tag = Tag;
            }
            public TKey Key;
            public Type type;
            public TTag Tag;
        }
        /// <summary>
        /// 直接传入类型构造.
        /// </summary>
        /// <param name="KeyClassTag">键名，类型，标签对.</param>
        public KeyClassDict(params KeyTypeTag[] KeyClassTag)
            : this()
        {
            // Entries are added in array order after this() has created Dict and tags; a repeated
            // key throws on its second Add.
            for (int i = 0; i < KeyClassTag.Length; i++)
            {
                KeyTypeTag kv = KeyClassTag[i];
                Add(kv.Key, kv.type, kv.Tag);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return Dict.ContainsKey(key);
        }

        /// <summary>
        /// 删除键.
        /// </summary>
        /// <param name="key">键.</param>
        public void Remove(TKey key)
        {
            Dict.Remove(key);
        }
        /// <summary>
        /// 添加键.
        /// </summary>
        /// <param name="key">键.</param>
        /// <param name="type">类型.</param>
        public void Add(TKey key, Type type, TTag tag)
        {
            // Dictionary.Add throws on a key that is already present, so replacing an entry needs
            // Remove first.
            Dict.Add(key, new KCNode(type, tag));
        }
        /// <summary>
        /// 创建类型实例.
        /// </summary>
        /// <param name="key">键.</param>
        public ClassOf CreateInstance(TKey key)
        {
            // Activator.CreateInstance needs a public parameterless constructor on the stored
            // type. If the result is not a ClassOf, the as cast yields null; an unknown key throws
            // from the indexer.
            return Activator.CreateInstance(this[key]) as ClassOf;
        }
    }
}
