/*
 * Extension and helper methods for converting, sorting, appending to and comparing generic
 * collections. ToList is shared: ToArray repeats its List-or-copy choice, and the property-based
 * Sort uses it directly. Null inputs generally yield null, false or no action rather than an
 * exception.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 类型扩展类
    /// </summary>
    public static class ExIList
    {
        #region --方法-----------------------------------------------------

        /// <summary>
        /// 转到LIST
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ToList<T>(IEnumerable<T> Value)
        {
            if (Value == null) return null;
            // The input instance itself is returned, not a copy, so later changes to the result
            // also change the caller's list.
            if (Value is List<T>) return Value as List<T>;
            return new List<T>(Value);
        }

        /// <summary>
        /// 转到数组Array
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T[] ToArray<T>(IEnumerable<T> SValue)
        {
            if (SValue == null) return null;
            // A non-List input is copied twice, once here and once by ToArray, so the result is
            // always a new array.
            List<T> list = SValue is List<T> ? SValue as List<T> : new List<T>(SValue);
            return list.ToArray();
        }

        /// <summary>
        /// 排序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Sort<T>(this IList<T> Value, Comparison<T> comparison) where T : class
        {
            if (Value == null || Value.Count == 0) return;

            if (Value is List<T>)
            {
                (Value as List<T>).Sort(comparison);
            }
            else
            {
                List<T> list = new List<T>(Value);
                list.Sort(comparison);
                // Writing back by index keeps the caller's own IList instance sorted, which
                // requires a settable indexer.
                for (int i = 0; i < Value.Count; i++) Value[i] = list[i];
            }
        }

        /// <summary>
        /// 附加列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Append<T>(this IEnumerable<T> SValue, IList<T> TValue) where T : class
        {
            if (SValue == null) return;
            foreach (T v in SValue) TValue.Add(v);
        }

        /// <summary>
        /// 附加列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Append<T>(this IEnumerable SValue, IList<T> TValue) where T : class
        {
            if (SValue == null) return;
            // Elements that are not of type T become null through the as cast and are still added.
            foreach (object v in SValue) TValue.Add(v as T);
        }

        /// <summary>
        /// 测试是否在列表中
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool In<T>(T v, IEnumerable<T> list) where T : IComparable
        {
            if (list == null) return false;
            // Matching uses CompareTo equal to zero rather than Equals.
            foreach (T l in list)
                if (l.CompareTo(v) == 0) return true;
            return false;
        }

        /// <summary>
        /// 检查两个集合是否相当
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MemberEquals<T>(IEnumerable<T> v1, IEnumerable<T> v2) where T : IComparable
        {
            if (v1 == null && v2 == null) return true;
            // True when both are non-null, because the both-null case already returned above.
            if (!(v1 == null ^ v2 == null))
            {
                IEnumerator<T> it1 = v1.GetEnumerator();
                IEnumerator<T> it2 = v2.GetEnumerator();
                bool it1Next, it2Next;
                // The non-short-circuit & advances both enumerators on every round, so both flags
                // are current when the loop ends. For example, {1,2} against {1,2,3} stops with
                // false and true.
                while ((it1Next = it1.MoveNext()) & (it2Next = it2.MoveNext()))
                {
                    // Comparison is by position and uses Equals. Two nulls match, but a null
                    // paired with a value fails.
                    if ((it1.Current != null || it2.Current != null) && (it1.Current == null || !it1.Current.Equals(it2.Current))) return false;
                }
                // Equal flags mean both sequences ran out together, so they have the same length.
                return it1Next == it2Next;
            }
            return false;
        }

        /// <summary>
        /// 排序列表，从小到大
        /// </summary>
        /// <param name="sortPropertyName">属性的名称(忽略大小的)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<T> Sort<T>(this IEnumerable<T> values, string sortPropertyName, bool isAscending)
        {
            IComparer<T> icom = new CompareImplComplex<T>(sortPropertyName, isAscending);
            // If values is already a List, it is sorted in place and returned.
            List<T> list = ToList(values);
            list.Sort(icom);

            return list;
        }
        #endregion
    }
}
