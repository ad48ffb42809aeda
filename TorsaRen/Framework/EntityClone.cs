/*
 * Copies the value-typed and string members of entity objects into new instances by reflection,
 * either one object at a time or across a list. Two private helpers read a type's qualifying
 * instance fields or public properties once, build a dictionary keyed by name, and keep it in a
 * static per-type cache that is guarded by a lock. Later calls for the same type therefore skip
 * reflection. The public methods fetch the source and target dictionaries and pair members whose
 * names and exact types agree. They then create each target with its parameterless constructor and
 * copy the values across. Members of any other reference type are filtered out when the
 * dictionaries are built, so they are never copied and keep whatever the target's constructor gave
 * them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework
{
    /// <summary>
    /// Entityの内容をコピーするクラス
    /// </summary>
    public static class EntityClone
    {
        /// <summary>
        /// Entityの型をキーとしたFieldのキャッシュ
        /// </summary>
        static private IDictionary<Type, IDictionary<string, FieldInfo>> FieldBuf = new Dictionary<Type, IDictionary<string, FieldInfo>>();

        /// <summary>
        /// Entityの型をキーとしたPropertyのキャッシュ
        /// </summary>
        static private IDictionary<Type, IDictionary<string, PropertyInfo>> PropertyBuf = new Dictionary<Type, IDictionary<string, PropertyInfo>>();

        /// <summary>
        /// Fieldに対応したメタデータ
        /// </summary>
        private class FieldInfoMap
        {
            /// <summary>
            /// コピー元のField
            /// </summary>
            public FieldInfo S { get; set; }

            /// <summary>
            /// コピー先のField
            /// </summary>
            public FieldInfo T { get; set; }
        }

        /// <summary>
        /// Propertyに対応したメタデータ
        /// </summary>
        private class PropertyInfoMap
        {
            /// <summary>
            /// コピー元のProperty
            /// </summary>
            public PropertyInfo S { get; set; }

            /// <summary>
            /// コピー先のProperty
            /// </summary>
            public PropertyInfo T { get; set; }
        }

        /// <summary>
        /// Entityクラスに定義されたフィールドのメタ情報を返却します。
        /// </summary>
        /// <typeparam name="T">Entityの型</typeparam>
        /// <returns>
        /// Entityのフィールドのメタ情報（フィールドの型が値型、またはstring型のもの）
        /// </returns>
        private static IDictionary<string, FieldInfo> GetFieldList<T>()
        {
            // The cache is read under the lock, but the reflection below runs outside it, so two
            // threads that miss at the same time may each build a dictionary for the same type.
            IDictionary<string, FieldInfo> ret;
            lock (FieldBuf)
            {
                if (FieldBuf.TryGetValue(typeof(T), out ret))
                {
                    return ret;
                }
            }

            // Instance with both Public and NonPublic returns T's own private fields too,
            // including the compiler-generated backing fields of auto-properties, so a field copy
            // also carries auto-property values; private fields declared only in a base class are
            // not returned.
            FieldInfo[] fis = typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.SetField);

            ret = new Dictionary<string, FieldInfo>();
            foreach (FieldInfo fi in fis)
            {
                // Enums, structs and Nullable<T> count as value types and pass; a List<int> field
                // would not. A struct field is copied as one whole value, so any references held
                // inside it end up shared.
                if (fi.FieldType.IsValueType || fi.FieldType == typeof(string))
                {
                    // Add throws ArgumentException if two returned fields have the same name.
                    ret.Add(fi.Name, fi);
                }
            }

            // The second check covers another thread that stored its dictionary first: that entry
            // is kept, and this call returns its own dictionary, which has the same content,
            // instead of letting Add throw on a duplicate key.
            lock (FieldBuf)
            {
                if (!FieldBuf.ContainsKey(typeof(T)))
                {
                    FieldBuf.Add(typeof(T), ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Entityクラスに定義されたプロパティのメタ情報を返却します。
        /// </summary>
        /// <typeparam name="T">Entityの型</typeparam>
        /// <returns>
        /// Entityのプロパティのメタ情報（プロパティの型が値型、またはstring型のもの）
        /// </returns>
        private static IDictionary<string, PropertyInfo> GetPropertyList<T>()
        {
            // The cache is read under the lock and the reflection below runs unlocked, so
            // concurrent first calls for one type may each build a dictionary.
            IDictionary<string, PropertyInfo> ret;
            lock (PropertyBuf)
            {
                if (PropertyBuf.TryGetValue(typeof(T), out ret))
                {
                    return ret;
                }
            }

            // Only public instance properties are seen, inherited public ones included; get-only
            // properties are kept here and are dropped later through the CanWrite checks in the
            // copy methods.
            PropertyInfo[] pis = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty);

            ret = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo pi in pis)
            {
                // Indexers are excluded because the copy methods pass null index arguments to
                // GetValue and SetValue, which only fits properties that take no index.
                if ((pi.PropertyType.IsValueType || pi.PropertyType == typeof(string)) && pi.GetIndexParameters().Length == 0)
                {
                    ret.Add(pi.Name, pi);
                }
            }

            // If another thread cached this type first, that entry is kept and this call returns
            // its own dictionary, which has the same content, without calling Add.
            lock (PropertyBuf)
            {
                if (!PropertyBuf.ContainsKey(typeof(T)))
                {
                    PropertyBuf.Add(typeof(T), ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// 指定要素群をコピーし、新たな要素群としてフィールドへ割り当てて返却します。
        /// <para>フィールドが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー元要素群リストが空の場合は空のリストが返却されます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// <para>コピー元と、コピー先で同名のフィールドが存在し、型が異なる場合はスキップされます。</para>
        /// </summary>
        /// <typeparam name="S">要素群のクラスの型（コピー元）</typeparam>
        /// <typeparam name="T">要素群のクラスの型（コピー先）</typeparam>
        /// <param name="source">コピー元の要素群リスト</param>
        /// <returns>要素群（リスト）</returns>
        public static IList<T> GetObjectList_FieldClone<S, T>(IList<S> source) where S : class where T : class, new()
        {
            // A null list yields null rather than an empty list, so callers can still tell the two
            // apart.
            if (source == null)
            {
                return null;
            }

            // An empty list returns before any reflection, so this call leaves no cache entries
            // for S or T.
            if (source.Count == 0)
            {
                return new List<T>(); ;
            }

            IDictionary<string, FieldInfo> sfl = GetFieldList<S>();
            IDictionary<string, FieldInfo> tfl = GetFieldList<T>();

            // Pairs are built once per call, not once per element. Example: S has int Id, string
            // Name and List<int> Tags, and T has long Id and string Name. Tags never reached the
            // dictionary, and Id is dropped because int and long differ, so only Name is copied.
            // int against int? also fails the exact type test.
            List<FieldInfoMap> fml = new List<FieldInfoMap>();
            foreach (FieldInfo sfi in sfl.Values)
            {
                FieldInfo tfi;
                if (tfl.TryGetValue(sfi.Name, out tfi) &&
                    sfi.FieldType == tfi.FieldType)
                {
                    fml.Add(new FieldInfoMap()
                    {
                        S = sfi,
                        T = tfi
                    });
                }
            }

            List<T> ret = new List<T>();
            foreach (S so in source)
            {
                // Fields of T that are not in the pair list keep the values set by T's
                // parameterless constructor.
                T to = new T();

                foreach (FieldInfoMap fi in fml)
                {
                    // A null element in source makes the instance GetValue call throw, ending the
                    // whole call. Strings end up shared by reference, which is fine because a
                    // string can't be changed in place.
                    fi.T.SetValue(to, fi.S.GetValue(so));
                }

                ret.Add(to);
            }

            return ret;
        }

        /// <summary>
        /// 指定要素群をコピーし、新たな要素群としてフィールドへ割り当てて返却します。
        /// <para>フィールドが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー元要素群リストが空の場合は空のリストが返却されます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// </summary>
        /// <typeparam name="T">要素群の型</typeparam>
        /// <param name="source">コピー元の要素群リスト</param>
        /// <returns>要素群（リスト）</returns>
        public static IList<T> GetObjectList_FieldClone<T>(IList<T> source) where T : class, new()
        {
            if (source == null)
            {
                return null;
            }

            if (source.Count == 0)
            {
                return new List<T>(); ;
            }

            // Source and target have the same type, so every cached field is copied and no pairing
            // or type check is needed.
            IDictionary<string, FieldInfo> l = GetFieldList<T>();

            List<T> ret = new List<T>();
            foreach (T so in source)
            {
                T to = new T();

                foreach (FieldInfo fi in l.Values)
                {
                    // Private fields and auto-property backing fields are written directly, so no
                    // property setter logic runs.
                    fi.SetValue(to, fi.GetValue(so));
                }

                ret.Add(to);
            }

            return ret;
        }

        /// <summary>
        /// 指定要素をコピーし、新たな要素としてフィールドへ割り当てて返却します。
        /// <para>フィールドが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー対象要素がnullの場合はnullが返却されます</para>
        /// <para>コピー元と、コピー先で同名のフィールドが存在し、型が異なる場合はスキップされます。</para>
        /// </summary>
        /// <typeparam name="S">要素のクラスの型（コピー元）</typeparam>
        /// <typeparam name="T">要素のクラスの型（コピー先）</typeparam>
        /// <param name="source">コピー元の要素</param>
        /// <returns>要素</returns>
        public static T GetObject_FieldClone<S, T>(S source) where S : class where T : class, new()
        {
            if (source == null)
            {
                // default(T) is null, because T is constrained to a class.
                return default(T);
            }

            T to = new T();

            IDictionary<string, FieldInfo> sfl = GetFieldList<S>();
            IDictionary<string, FieldInfo> tfl = GetFieldList<T>();

            foreach (FieldInfo sfi in sfl.Values)
            {
                FieldInfo tfi;
                // A field with the same name but a different type in T is skipped silently, and
                // fields that exist only in T keep their constructor values.
                if (tfl.TryGetValue(sfi.Name, out tfi) &&
                    sfi.FieldType == tfi.FieldType)
                {
                    // The pairing is done inline because only one object is copied, so building a
                    // pair list would not save any lookups.
                    tfi.SetValue(to, sfi.GetValue(source));
                }

            }

            return to;
        }

        /// <summary>
        /// 指定要素をコピーし、新たな要素としてフィールドへ割り当てて返却します。
        /// <para>フィールドが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー対象要素がnullの場合はnullが返却されます</para>
        /// </summary>
        /// <typeparam name="T">要素の型</typeparam>
        /// <param name="source">コピー元の要素</param>
        /// <returns>要素</returns>
        public static T GetObject_FieldClone<T>(T source) where T : class, new()
        {
            if (source == null)
            {
                return default(T);
            }

            T to = new T();

            IDictionary<string, FieldInfo> l = GetFieldList<T>();

            foreach (FieldInfo fi in l.Values)
            {
                // Each field is read from source and written to the new instance directly, with no
                // setters involved.
                fi.SetValue(to, fi.GetValue(source));
            }

            return to;
        }

        /// <summary>
        /// Propertyのみで構成された指定要素群をコピーし、新たな要素群としてプロパティへ割り当てて返却します。
        /// <para>プロパティが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー元要素群リストが空の場合は空のリストが返却されます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// <para>コピー元と、コピー先で同名のプロパティが存在し、型が異なる場合はスキップされます。</para>
        /// </summary>
        /// <typeparam name="S">要素群のクラスの型（コピー元）</typeparam>
        /// <typeparam name="T">要素群のクラスの型（コピー先）</typeparam>
        /// <param name="source">コピー元の要素群リスト</param>
        /// <returns>要素群（リスト）</returns>
        public static IList<T> GetObjectList_PropertyClone<S, T>(IList<S> source) where S : class where T : class, new()
        {
            if (source == null)
            {
                return null;
            }

            if (source.Count == 0)
            {
                return new List<T>(); ;
            }

            // Only value-typed or string public properties without index parameters take part on
            // either side.
            IDictionary<string, PropertyInfo> spl = GetPropertyList<S>();
            IDictionary<string, PropertyInfo> tpl = GetPropertyList<T>();

            List<PropertyInfoMap> pml = new List<PropertyInfoMap>();
            foreach (PropertyInfo spi in spl.Values)
            {
                PropertyInfo tpi;
                // tpi.CanWrite is tested here, once per call, so get-only target properties never
                // enter the pair list.
                if (tpl.TryGetValue(spi.Name, out tpi) &&
                    spi.PropertyType == tpi.PropertyType && tpi.CanWrite)
                {
                    pml.Add(new PropertyInfoMap()
                    {
                        S = spi,
                        T = tpi
                    });
                }
            }

            List<T> ret = new List<T>();
            foreach (S so in source)
            {
                T to = new T();

                foreach (PropertyInfoMap pm in pml)
                {
                    // Unlike the field copies, this runs the property getters and setters, so any
                    // logic inside them runs once for every element.
                    pm.T.SetValue(to, pm.S.GetValue(so, null), null);
                }

                ret.Add(to);
            }

            return ret;
        }

        /// <summary>
        /// Propertyのみで構成された指定要素群をコピーし、新たな要素群としてプロパティへ割り当てて返却します。
        /// <para>プロパティが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー元要素群リストが空の場合は空のリストが返却されます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// </summary>
        /// <typeparam name="T">要素群の型</typeparam>
        /// <param name="source">コピー元の要素群リスト</param>
        /// <returns>要素群（リスト）</returns>
        public static IList<T> GetObjectList_PropertyClone<T>(IList<T> source) where T : class, new()
        {
            if (source == null)
            {
                return null;
            }

            if (source.Count == 0)
            {
                return new List<T>(); ;
            }

            IDictionary<string, PropertyInfo> l = GetPropertyList<T>();

            List<T> ret = new List<T>();
            foreach (T so in source)
            {
                T to = new T();

                foreach (PropertyInfo pi in l.Values)
                {
                    // No pair list is built for a single type, so CanWrite is tested again for
                    // every element and every property.
                    if (pi.CanWrite)
                    {
                        pi.SetValue(to, pi.GetValue(so, null), null);
                    }
                }

                ret.Add(to);
            }

            return ret;
        }

        /// <summary>
        /// Propertyのみで構成された指定要素をコピーし、新たな要素としてプロパティへ割り当てて返却します。
        /// <para>プロパティが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// <para>コピー元に既定されたが、コピー先に既定されていないプロパティはスキップされます。</para>
        /// </summary>
        /// <typeparam name="S">要素のクラスの型（コピー元）</typeparam>
        /// <typeparam name="T">要素のクラスの型（コピー先）</typeparam>
        /// <param name="source">コピー元の要素</param>
        /// <returns>要素</returns>
        public static T GetObject_PropertyClone<S, T>(S source) where S : class where T : class, new()
        {
            if (source == null)
            {
                return default(T);
            }

            T to = new T();

            IDictionary<string, PropertyInfo> spl = GetPropertyList<S>();
            IDictionary<string, PropertyInfo> tpl = GetPropertyList<T>();

            foreach (PropertyInfo spi in spl.Values)
            {
                PropertyInfo tpi;
                // A property is copied only when T has a writable property of the same name and
                // the same exact type; all others are skipped.
                if (tpl.TryGetValue(spi.Name, out tpi) &&
                    spi.PropertyType == tpi.PropertyType && tpi.CanWrite)
                {
                    // Null index arguments match the filter that excluded indexers.
                    tpi.SetValue(to, spi.GetValue(source, null), null);
                }
            }

            return to;
        }

        /// <summary>
        /// Propertyのみで構成された指定要素をコピーし、新たな要素としてプロパティへ割り当てて返却します。
        /// <para>プロパティが値型、またはstring型のみコピーされます。</para>
        /// <para>コピー対象要素群リストがnullの場合はnullが返却されます</para>
        /// </summary>
        /// <typeparam name="T">要素の型</typeparam>
        /// <param name="source">コピー元の要素</param>
        /// <returns>要素</returns>
        public static T GetObject_PropertyClone<T>(T source) where T : class, new()
        {
            if (source == null)
            {
                return default(T);
            }

            T to = new T();

            IDictionary<string, PropertyInfo> t = GetPropertyList<T>();

            foreach (PropertyInfo tpi in t.Values)
            {
                // Get-only properties are skipped, so a computed property on the new object works
                // from whatever state the writable properties copied into it.
                if (tpi.CanWrite)
                {
                    tpi.SetValue(to, tpi.GetValue(source, null), null);
                }
            }

            return to;
        }
    }
}
