/*
 * Copies and compares public properties between objects of two types by reflection.
 * GetPropertyMapPackage builds, once per ordered pair of types, the list of property pairs that
 * share a name and exact type, and keeps it in a static cache. CopyProperty, CompProperty and
 * ListPropertyDifferent each fetch that list, skip pairs whose source name is excluded or that
 * lack the needed accessors, and then copy or compare values pair by pair, one level deep.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 对象的拷贝
    /// </summary>
    public static class ExClone
    {
        /// <summary>
        /// 每次获取属性，使用缓存，提高速度
        /// </summary>
        private static IList<PropertyMapPackage> PropertyMapPackageBuf = new List<PropertyMapPackage>();

        /// <summary>
        /// Cached mapping for one ordered pair of source and target types; the pair S to T and the
        /// pair T to S are separate entries.
        /// </summary>
        class PropertyMapPackage
        {
            public Type TypeS { get; set; }
            public Type TypeT { get; set; }
            public IList<PropertyMap> Maps;

            public PropertyMapPackage()
            {
                Maps = new List<PropertyMap>();
            }
        }
        class PropertyMap
        {
            public PropertyInfo PropertyS;
            public PropertyInfo PropertyT;
        }

        /// <summary>
        /// 属性的映射配置，使用内存缓存,提高效率
        /// </summary>
        private static PropertyMapPackage GetPropertyMapPackage<S, T>()
            where S : class
            where T : class
        {
            // The unlocked scan returns an existing map at once; otherwise a new one is built
            // outside the lock.
            foreach (var buf in PropertyMapPackageBuf)
                if (buf.TypeS == typeof(S) && buf.TypeT == typeof(T))
                    return buf;


            PropertyMapPackage re = new PropertyMapPackage();
            re.TypeS = typeof(S);
            re.TypeT = typeof(T);
            foreach (PropertyInfo prop in typeof(S).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // A source property is kept only when T has a public property of the same name
                // with exactly the same type, so int against long or int? is dropped.
                var propt = typeof(T).GetProperty(prop.Name);
                if (propt == null) continue;
                if (prop.PropertyType != propt.PropertyType) continue;

                PropertyMap map = new PropertyMap();
                map.PropertyS = prop;
                map.PropertyT = propt;
                re.Maps.Add(map);
            }


            // Re-checking under the lock means two threads building the same pair add only one
            // entry; the later thread returns its own equivalent map without caching it.
            lock (PropertyMapPackageBuf)
            {
                foreach (var buf in PropertyMapPackageBuf)
                    if (buf.TypeS == typeof(S) && buf.TypeT == typeof(T))
                        return re;
                PropertyMapPackageBuf.Add(re);
            }

            return re;
        }

        /// <summary>
        /// T继承或者 兼容 S可以，指定排除哪些字段.只能复制类型相同的属性,可以写入set，可以读取get.
        /// 只复制公开属性,如果对象引用，不会深层复制
        /// </summary>
        public static void CopyProperty<S, T>(this S s, T t, params string[] excepts)
            where S : class
            where T : class
        {
            // The same reference, including both being null, leaves nothing to copy, and a null
            // source is a no-op, while a null target with a non-null source throws.
            if (s == t) return;
            if (s == null && t != null) return;
            if (s != null && t == null)
                throw new Exception("T对象为null,无法复制属性");

            List<string> excepts2;
            if (excepts == null || excepts.Length == 0) excepts2 = null;
            else excepts2 = new List<string>(excepts);

            var type = GetPropertyMapPackage<S, T>();

            foreach (var map in type.Maps)
            {
                // Exclusions are matched case-sensitively against the source property name.
                if (excepts2 != null && excepts2.IndexOf(map.PropertyS.Name) >= 0) continue;
                if (!map.PropertyS.CanRead || !map.PropertyT.CanWrite) continue;

                object val = map.PropertyS.GetValue(s, null);
                // Values are assigned as they are, so a reference-typed property ends up with both
                // objects pointing at the same instance.
                map.PropertyT.SetValue(t, val, null);
            }
        }

        /// <summary>
        /// 比较T的值是否等于S的值,类型要兼容, 如果s和t为null，则返回true,会逐个比较，容易出错,不支持嵌套比较
        /// </summary>
        public static bool CompProperty<S, T>(this S s, T t, params string[] excepts)
            where S : class
            where T : class
        {
            if (s == t) return true;
            // The XOR is true exactly when one side is null; both null was already handled by the
            // reference check.
            if ((s == null) ^ (t == null)) return false;
            
            List<string> excepts2;
            if (excepts == null || excepts.Length == 0) excepts2 = null;
            else excepts2 = new List<string>(excepts);

            var type = GetPropertyMapPackage<S, T>();
            foreach (var map in type.Maps)
            {
                if (excepts2 != null && excepts2.IndexOf(map.PropertyS.Name) >= 0) continue;
                if (!map.PropertyS.CanRead || !map.PropertyT.CanRead) continue;

                object val1 = map.PropertyS.GetValue(s, null);
                object val2 = map.PropertyT.GetValue(t, null);
                if (val1 == null && val2 != null) return false;
                if (val1 != null && val2 == null) return false;
                if (val1 != null && val2 != null)
                {
                    // Equality uses the source value's Equals, so boxed numbers compare by value
                    // while a class without an Equals override compares by reference.
                    if (!val1.Equals(val2)) return false;
                }
            }
            // Also true when no property pairs map at all or every pair was excluded.
            return true;
        }

        /// <summary>
        /// 列出T与S中值不同的属性(按字符串比较),类型要兼容, 如果s和t相同或其中一个为null，则返回空列表,不支持嵌套比较
        /// </summary>
        public static IList<PropertyDifferent> ListPropertyDifferent<S, T>(S s, T t, params string[] excepts)
                where S : class
                where T : class
        {
            List<PropertyDifferent> re = new List<PropertyDifferent>();
            if (s == t) return re;
            // With one side null nothing is compared, so a null object yields no differences.
            if ((s == null) ^ (t == null)) return re;

            List<string> excepts2;
            if (excepts == null || excepts.Length == 0) excepts2 = null;
            else excepts2 = new List<string>(excepts);

            var type = GetPropertyMapPackage<S, T>();
            foreach (var map in type.Maps)
            {
                if (excepts2 != null && excepts2.IndexOf(map.PropertyS.Name) >= 0) continue;
                if (!map.PropertyS.CanRead || !map.PropertyT.CanRead) continue;

                string val1 = null, val2 = null;
                {
                    object val = map.PropertyS.GetValue(s, null);
                    // Comparing ToString text means two lists with different contents but the same
                    // type name are not reported, while null against an empty string is.
                    val1 = val == null ? null : val.ToString();
                }
                {
                    object val = map.PropertyT.GetValue(t, null);
                    val2 = val == null ? null : val.ToString();
                }

                // Both operands are declared string, so this compares contents, not references.
                if (val1 != val2)
                {
                    re.Add(new PropertyDifferent() { PropertyName = map.PropertyS.Name, SValue = val1, TValue = val2 });
                    continue;
                }
            }
            // Entries appear in the order the mapping was built from S's properties.
            return re;
        }
    }
}
