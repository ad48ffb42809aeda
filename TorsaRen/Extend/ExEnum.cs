/*
 * Caches one item table per enum type in a lock-guarded dictionary, built on first use from
 * Enum.GetValues and each member's DescriptionAttribute. Most public methods fetch that table
 * through GetEnumDict, then read the value range, descriptions or string-to-value matches from it;
 * ParseByInt scans Enum.GetValues directly. The casts through int require the enum's underlying
 * type to be int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>枚举相关拓展
    /// </summary>
    public static class ExEnum
    {
        /// <summary>
        /// Created lazily inside the lock; values are EnumItemDict&lt;T&gt; stored as object so one
        /// dictionary can hold tables for every enum type.
        /// </summary>
        private static IDictionary<Type, object> enumDict;
        private static readonly object enumDictLock = new object();

        /// <summary>指定枚举类型T是否在enumDict中存在并返回存在的部分（EnumItemDict），如果不存在则创建并添加到enumDict中；
        /// 如果参数enumDict也不存在则创建并初始化为一个Dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EnumItemDict<T> GetEnumDict<T>()
        {
            object tmp;
            // The lookup and a miss's build of the item table both run inside the lock, so only
            // one entry is ever stored for a type.
            lock (enumDictLock)
            {
                if (enumDict == null)
                    enumDict = new Dictionary<Type, object>();
                if (!enumDict.TryGetValue(typeof(T), out tmp))
                {
                    // If T isn't an enum the constructor throws here, before Add, so nothing is
                    // cached and the next call throws again.
                    tmp = new EnumItemDict<T>();
                    enumDict.Add(typeof(T), tmp);
                }
            }
            // The instance returned is always the one stored for the type.
            return tmp as EnumItemDict<T>;
        }

        /// <summary>获取枚举【引用类型T】的最大值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMax<T>() where T : struct
        {
            return GetEnumDict<T>().Max;
        }

        /// <summary>获取枚举【引用类型T】的最小值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMin<T>()
        {
            return GetEnumDict<T>().Min;
        }

        /// <summary>根据枚举项对应的整型值，从枚举项中解析出对应的枚举项, 值无法解析时抛出异常，
        /// 使用常量表示的枚举项也不能被解析
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseByInt(Type enumType, int value)
        {
            // Compares each defined value unboxed to int and returns the first match; a value with
            // no member throws, even one that is a valid combination of flag members.
            Array array = Enum.GetValues(enumType);
            foreach (object O in array)
                if ((int)O == value)
                    return O;
            throw new Exception(ct.EnumError);
        }

        /// <summary>从字符串获取枚举
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T TryGetValue<T>(string strValue, T defaultValue)
        {
            var dic = GetEnumDict<T>();
            return dic.TryGetValue(strValue, defaultValue);
        }

        #region Description

        /// <summary>获取枚举中对应值的描述文本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDescription<T>(this T value)
        {
            var dic = GetEnumDict<T>();
            return dic.GetDescription(value);
        }

        /// <summary>排除特定项,返回枚举项和描述的列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KeyText<T>> ListDescription<T>(params T[] excepts)
        {
            var dic = GetEnumDict<T>();
            // Null or empty excepts returns the full list; otherwise items are dropped by integer
            // value, so a member sharing a value with an excepted one is dropped too.
            if (excepts == null || excepts.Length == 0)
                return dic.GetDescriptionList();

            var list = new List<KeyText<T>>();
            foreach (var item in dic.GetDescriptionList())
            {
                bool excepted = false;
                for (int i = 0; i < excepts.Length; i++)
                {
                    if ((int)(object)excepts[i] == (int)(object)item.Key)
                    {
                        excepted = true;
                        break;
                    }
                }
                if (!excepted)
                    list.Add(item);
            }
            return list;

        }

        /// <summary>获取枚举值的描述列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KeyText<T>> GetDescriptionList<T>(params T[] items)
        {
            var dic = GetEnumDict<T>();
            var list = new List<KeyText<T>>();
            // Keeps the caller's order and duplicates; a value with no member gets its own
            // ToString as the text.
            for (int i = 0; i < items.Length; i++)
            {
                T item = items[i];
                list.Add(new KeyText<T>(item, dic.GetDescription(item)));
            }
            return list;
        }

        /// <summary>根据枚举项返回指定的描述信息.
        /// </summary>
        private class EnumItemDict<T>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public EnumItemDict()
            {
                if (!typeof(T).IsEnum)
                    throw new Exception(ct.NotBeEnum + typeof(T).Name);

                // tmax and tmin are swapped accumulators: tmax starts at int.MaxValue and keeps
                // the smallest value, tmin starts at int.MinValue and keeps the largest, which is
                // why Max takes tmin. For values -1, 3, 5, tmax ends at -1 and tmin at 5, giving
                // Max 5 and Min -1; an enum with no members leaves Max int.MinValue and Min
                // int.MaxValue.
                int tmax = int.MaxValue, tmin = int.MinValue;
                IntValueDict = new Dictionary<int, string>();
                IntValueList = new List<KeyText<int>>();
                KeyTextList = new List<KeyText<T>>();
                Array array = Enum.GetValues(typeof(T));
                Count = array.Length;
                foreach (object item in array)
                {
                    string tstr = item.ToString();
                    //is defined by DescriptionAttribute ?
                    FieldInfo fi = item.GetType().GetField(tstr);
                    DescriptionAttribute[] attributes =
                        fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
                    // A non-empty Description replaces the member name as the text; otherwise the
                    // name is kept.
                    string tmp = attributes == null || attributes.Length == 0 ? null : attributes[0].Description;
                    if (!string.IsNullOrEmpty(tmp)) tstr = tmp;
                    // Unboxing to int throws InvalidCastException for an enum whose underlying
                    // type isn't int. When members share a value, only the first text goes into
                    // IntValueDict, while both lists get an entry for every member.
                    int tint = (int)item;
                    //add intValueDict's item
                    if (!IntValueDict.ContainsKey(tint))
                        IntValueDict.Add(tint, tstr);
                    IntValueList.Add(new KeyText<int>(tint, tstr));
                    KeyTextList.Add(new KeyText<T>((T)item, tstr));
                    //processing the Max&Min-Value of enum's Item
                    tmax = tmax <= tint ? tmax : tint;
                    tmin = tmin >= tint ? tmin : tint;
                }
                Max = tmin;
                Min = tmax;
            }

            private IDictionary<int, string> IntValueDict { get; set; }
            private IList<KeyText<int>> IntValueList { get; set; }
            private IList<KeyText<T>> KeyTextList { get; set; }
            public int Max { get; private set; }
            public int Min { get; private set; }
            protected int Count { get; private set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetDescription(T value)
            {
                string tmp;
                // Looks up by integer value, so a value with no member returns its own ToString
                // instead of throwing.
                if (IntValueDict.TryGetValue((int)(object)value, out tmp))
                    return tmp;
                return value.ToString();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public List<KeyText<T>> GetDescriptionList()
            {
                // Fetches the table cached for T and builds a new list of cloned entries on each
                // call, so callers can change the list without touching KeyTextList.
                var dic = ExEnum.GetEnumDict<T>();
                var list = new List<KeyText<T>>();
                foreach (KeyText<T> item in dic.KeyTextList)
                    list.Add(item.Clone());
                return list;
            }

            /// <summary>尝试把string转换为泛型T
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public T TryGetValue(string strValue, T defaultValue)
            {
                if (string.IsNullOrEmpty(strValue))
                    return defaultValue;

                // Matching order: the trimmed member name via Enum.IsDefined, then exact text from
                // KeyTextList, then an integer; null or empty input returns defaultValue at once.
                strValue = strValue.Trim();
                if (Enum.IsDefined(typeof(T), strValue))
                    return (T)Enum.Parse(typeof(T), strValue);

                //from KeyTextList
                foreach (KeyText<T> item in KeyTextList)
                {
                    if (item.Text == strValue)
                        return item.Key;
                }

                // long.MinValue marks a failed conversion, so that exact number can't be looked
                // up. An undefined number parses but prints back as the same digits, so it returns
                // defaultValue: with members 1 and 2, "2" gives the member and "7" gives
                // defaultValue.
                long tint = ExConvert.TryToInt64(strValue, long.MinValue);
                if (tint != long.MinValue)
                {
                    T enumItem = (T)Enum.Parse(typeof(T), tint.ToString());
                    if (enumItem.ToString() == tint.ToString())
                        return defaultValue;
                    return enumItem;
                }


                return defaultValue;
            }
        }
        #endregion
    }
}
