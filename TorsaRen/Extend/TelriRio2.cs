/*
 * Supplies LINQ-style extension methods that run as plain foreach loops, taking selectors and
 * predicates as PKFunc delegates. The converters to dictionaries, groups, sets, arrays and lists
 * build a new collection eagerly and return null when the source is null. Where, Select, Union and
 * Take are iterators that run only when enumerated. Max and Min throw a plain Exception on an
 * empty numeric sequence and return null for strings, while Sum returns zero. The methods share no
 * state; distinct-by-key reuses this class's Select and ToList, and ordering and list filtering go
 * to OrderedEnumerable and WhereListFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TorsaRen.Framework.Criterion;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// Every member is a static extension method marked NoInlining, so the JIT keeps each one as
    /// its own stack frame instead of folding it into its callers.
    /// </summary>
    public static class TelriRio2
    {
        /// <summary>
        /// Uses the key from keySelector as the dictionary key and the item as the value.
        /// Dictionary.Add throws ArgumentException on a repeated key, so keys 1, 2, 1 fail on the
        /// third item and the partly filled dictionary is dropped. A null key throws
        /// ArgumentNullException. Use TryToDictionary when later items may share a key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, TSource> ToDictionary<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new Dictionary<TKey, TSource>();
            foreach (var item in source) dics.Add(keySelector(item), item);
            return dics;
        }

        /// <summary>
        /// Sorts items into buckets by key, each bucket a List that holds its items in source
        /// order. For items a1, b1, a2 keyed by their letter, the result is a → [a1, a2] and b →
        /// [b1]. Dictionary does not guarantee the order in which the keys come back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, IList<TSource>> GroupBy<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;

            var dics = new Dictionary<TKey, IList<TSource>>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                // A key seen for the first time gets a fresh list before its item is added. Both
                // branches then append, so each item lands in exactly one bucket.
                if (!dics.ContainsKey(key))
                {
                    dics[key] = new List<TSource>();
                    dics[key].Add(item);
                }
                else
                {
                    dics[key].Add(item);
                }
            }
            return dics;
        }

        /// <summary>
        /// Same mapping as ToDictionary, but repeated keys are allowed. The indexer overwrites, so
        /// the last item with a key wins: keys 1, 2, 1 over items x, y, z give 1 → z and 2 → y. A
        /// null key still throws, from ContainsKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, TSource> TryToDictionary<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new Dictionary<TKey, TSource>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (dics.ContainsKey(key)) dics[key] = item;
                else dics.Add(key, item);
            }
            return dics;
        }

        /// <summary>
        /// Like ToDictionary, but the result keeps its keys in the order of TKey's default
        /// comparer. A repeated key makes Add throw ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedDictionary<TKey, TSource> ToSortedDictionary<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new SortedDictionary<TKey, TSource>();
            foreach (var item in source) dics.Add(keySelector(item), item);
            return dics;
        }

        /// <summary>
        /// Sorted counterpart of TryToDictionary: a repeated key replaces the stored item, so the
        /// last item for each key survives, and the keys stay in comparer order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedDictionary<TKey, TSource> TryToSortedDictionary<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new SortedDictionary<TKey, TSource>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (dics.ContainsKey(key)) dics[key] = item;
                else dics.Add(key, item);
            }
            return dics;
        }

        /// <summary>
        /// SortedList keeps its keys in a sorted array, so an Add that lands before existing keys
        /// shifts the later entries along. A repeated key throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedList<TKey, TSource> ToSortedList<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new SortedList<TKey, TSource>();
            foreach (var item in source) dics.Add(keySelector(item), item);
            return dics;
        }

        /// <summary>
        /// Last-wins version of ToSortedList. The indexer replaces the value of an existing key in
        /// place and leaves the key order unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedList<TKey, TSource> TryToSortedList<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new SortedList<TKey, TSource>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (dics.ContainsKey(key)) dics[key] = item;
                else dics.Add(key, item);
            }
            return dics;
        }


        /// <summary>
        /// Adds every source item, in source order, to a new HashSet20. A null source returns null
        /// rather than an empty set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TSource> ToHashSet<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null) return null;
            var hashs = new HashSet20<TSource>();
            foreach (var item in source) hashs.Add(item);
            return hashs;
        }


        /// <summary>
        /// Adds the key of each item instead of the item itself, so the result holds only keys and
        /// the items cannot be recovered from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TKey> ToHashSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var hashs = new HashSet20<TKey>();
            foreach (var item in source) hashs.Add(keySelector(item));
            return hashs;
        }


        /// <summary>
        /// Filters before it projects: keySelector runs only for items whose predicate is true, so
        /// it can rely on whatever the predicate checked. Items 1 to 5 with predicate "odd" and key
        /// n*10 add 10, 30 and 50.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TKey> ToHashSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var hashs = new HashSet20<TKey>();
            foreach (var item in source) if (predicate(item)) hashs.Add(keySelector(item));
            return hashs;
        }


        /// <summary>
        /// Adds every source item to a new SortedSet20. A null source gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TSource> ToSortedSet<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null) return null;
            var sortedSet = new SortedSet20<TSource>();
            foreach (var item in source) sortedSet.Add(item);
            return sortedSet;
        }


        /// <summary>
        /// Adds one key per item from keySelector; the items themselves are not kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TKey> ToSortedSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var hashs = new SortedSet20<TKey>();
            foreach (var item in source) hashs.Add(keySelector(item));
            return hashs;
        }


        /// <summary>
        /// Tests the predicate first and calls keySelector only for items that pass, as the
        /// filtered ToHashSet does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TKey> ToSortedSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var hashs = new SortedSet20<TKey>();
            foreach (var item in source) if (predicate(item)) hashs.Add(keySelector(item));
            return hashs;
        }


        /// <summary>
        /// Copies every source item into a new RBTreeSet20 and returns null for a null source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TSource> ToRBTreeSet<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null) return null;
            var rbtreeSet = new RBTreeSet20<TSource>();
            foreach (var item in source) rbtreeSet.Add(item);
            return rbtreeSet;
        }


        /// <summary>
        /// Stores only the selected key of each item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TKey> ToRBTreeSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var rbtreeSet = new RBTreeSet20<TKey>();
            foreach (var item in source) rbtreeSet.Add(keySelector(item));
            return rbtreeSet;
        }


        /// <summary>
        /// Adds keys only for items the predicate accepts; rejected items never reach keySelector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TKey> ToRBTreeSet<TKey, TSource>(
            this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var rbtreeSet = new RBTreeSet20<TKey>();
            foreach (var item in source) if (predicate(item)) rbtreeSet.Add(keySelector(item));
            return rbtreeSet;
        }


        /// <summary>
        /// A null or empty whereList returns the source itself, the same reference and not a copy.
        /// So a null source comes back null, and later changes to the source show through.
        /// Otherwise a WhereListFilter built from the list runs its Query over the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, WhereList whereList)
        {
            if (whereList == null || whereList.Count == 0) return source;
            var filter = new WhereListFilter<TSource>(whereList);
            return filter.Query(source);
        }

        /// <summary>
        /// Copies eagerly into a growing List and then into an array of exact length. The array is
        /// a snapshot that later changes to the source do not affect. A null source returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource[] ToArray<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null) return null;
            var list = new List<TSource>();
            foreach (var item in source) list.Add(item);
            return list.ToArray();
        }

        /// <summary>
        /// Passes each item through keySelector into an array with the same length and order as the
        /// source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TKey[] ToArray<TKey, TSource>(this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var list = new List<TKey>();
            foreach (var item in source) list.Add(keySelector(item));
            return list.ToArray();
        }

        /// <summary>
        /// Lazy filter: nothing runs until the result is enumerated, and predicate is called again
        /// on every enumeration. A null source does not fail here; it throws NullReferenceException
        /// at the first MoveNext.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) yield return item;
        }

        /// <summary>
        /// Joins the two sequences end to end rather than forming a set union: all of first, then
        /// all of second, with duplicates kept. So [1, 2] and [2, 3] yield 1, 2, 2, 3. Either
        /// argument may be null and is then skipped, so two nulls yield an empty sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Union<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
        {
            if (first != null) foreach (var item in first) yield return item;
            if (second != null) foreach (var item in second) yield return item;
        }

        /// <summary>
        /// Walks second and keeps each item that first contains, so the result follows second's
        /// order and repeats. First [1, 2] with second [2, 2, 3] gives [2, 2]. A null second gives
        /// an empty list. First must be non-null whenever second has items, because Contains is
        /// called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<TSource> Intersect<TSource>(this IList<TSource> first, IList<TSource> second)
        {
            var list = new List<TSource>();
            if (second != null)
            {
                foreach (var item in second)
                {
                    if (first.Contains(item)) list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Lazy projection. The parameter named predicate is a mapping, applied once per item each
        /// time the result is enumerated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TResult> Select<TSource, TResult>(
            this IEnumerable<TSource> source, PKFunc<TSource, TResult> predicate)
        {
            foreach (var item in source) yield return predicate(item);
        }

        /// <summary>
        /// Flattens eagerly: each item's sequence is appended to one list in source order, so [[1,
        /// 2], [3]] becomes [1, 2, 3]. List.AddRange throws ArgumentNullException if predicate
        /// returns null for any item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TResult> SelectAny<TSource, TResult>(
            this IEnumerable<TSource> source, PKFunc<TSource, IEnumerable<TResult>> predicate)
        {
            var list = new List<TResult>();
            foreach (var item in source) list.AddRange(predicate(item));
            return list;
        }

        /// <summary>
        /// Lazy filter, then projection: selectPredicate runs only for items where wherePredicate
        /// is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TResult> Select<TSource, TResult>(
            this IEnumerable<TSource> source, PKFunc<TSource, bool> wherePredicate, PKFunc<TSource, TResult> selectPredicate)
        {
            foreach (var item in source) if (wherePredicate(item)) yield return selectPredicate(item);
        }

        /// <summary>
        /// Reads at most one element through the enumerator, which the using block disposes, so the
        /// source is never walked past its first item. An empty source gives default(TSource). That
        /// cannot be told apart from a sequence whose first element is that default value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            using (var e = source.GetEnumerator())
            {
                if (e.MoveNext())
                {
                    var current = e.Current;
                    return current;
                }
            }
            return default(TSource);
        }

        /// <summary>
        /// Stops at the first match. With no match, or an empty source, it returns
        /// default(TSource).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) return item;
            return default(TSource);
        }

        /// <summary>
        /// Works like FirstOrDefault, but an empty source throws System.Exception, not
        /// InvalidOperationException. A catch block for InvalidOperationException will not see it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource First<TSource>(this IEnumerable<TSource> source)
        {
            using (var e = source.GetEnumerator())
            {
                if (e.MoveNext()) return e.Current;
            }
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Returns the first item that passes predicate. If none pass, it throws the same plain
        /// Exception as for an empty sequence, so the message cannot tell "no elements" from "no
        /// match".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource First<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) return item;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Non-generic version for ICollection: items arrive as object, so value-type elements are
        /// boxed before predicate sees them. Returns null when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object FirstOrDefault(this ICollection source, PKFunc<object, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) return item;
            return null;
        }

        /// <summary>
        /// Non-generic First: returns the first match as object and throws System.Exception when
        /// nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object First(this ICollection source, PKFunc<object, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) return item;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Stops at the first true. An empty source gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Any<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            foreach (var item in source) if (predicate(item)) return true;
            return false;
        }

        /// <summary>
        /// Stops at the first false. An empty source gives true, since no item fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool All<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            foreach (var item in source) if (!predicate(item)) return false;
            return true;
        }

        /// <summary>
        /// Copies through the List constructor. A null source returns null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null) return null;
            return new List<TSource>(source);
        }

        /// <summary>
        /// Keeps the first occurrence of each value in source order, using List.Contains with
        /// default equality, so [3, 1, 3, 2, 1] gives [3, 1, 2]. Each item is checked against every
        /// item already kept, so the cost grows with the square of the number of distinct values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TSource> Distinct<TSource>(this IEnumerable<TSource> source)
        {
            var results = new List<TSource>();
            foreach (var item in source) if (!results.Contains(item)) results.Add(item);
            return results;
        }

        /// <summary>
        /// Keeps the first item for each distinct key. For each incoming item, the keys of all kept
        /// items are computed again through this class's Select and ToList and searched with
        /// default equality. So predicate must return the same key every time for the same item.
        /// Items ab, ac, bd keyed by their first letter give ab and bd.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TSource> Distinct<TSource, T>(this IEnumerable<TSource> source, PKFunc<TSource, T> predicate)
        {
            var results = new List<TSource>();
            foreach (var item in source)
            {
                var t = predicate(item);
                if (!results.Select(predicate).ToList().Contains(t)) results.Add(item);
            }
            return results;
        }

        /// <summary>
        /// Returns true as soon as any element of value is found in source. An empty value list
        /// gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ContainsAny<TSource>(this IList<TSource> source, IList<TSource> value)
        {
            foreach (var v in value) if (source.Contains(v)) return true;
            return false;
        }

        /// <summary>
        /// Projects eagerly into a new list of keys in source order. A null source returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TKey> ToList<TKey, TSource>(this IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector)
        {
            if (source == null) return null;
            var dics = new List<TKey>();
            foreach (var item in source) dics.Add(keySelector(item));
            return dics;
        }

        /// <summary>
        /// Returns the zero-based position of the first item that passes predicate, or -1 when none
        /// does. For [a, b, c] with a predicate that matches b, it returns 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IndexOf<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            var id = 0;
            foreach (var item in source)
            {
                if (predicate(item)) return id;
                id++;
            }
            return -1;
        }

        /// <summary>
        /// Walks the whole source and counts the items for which predicate is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Count<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, bool> predicate)
        {
            var c = 0;
            foreach (var item in source) if (predicate(item)) c++;
            return c;
        }

        /// <summary>
        /// Always walks the full sequence, even when the source is a collection that already knows
        /// its count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Count<TSource>(this IEnumerable<TSource> source)
        {
            var c = 0;
            foreach (var item in source) c++;
            return c;
        }

        /// <summary>
        /// Lazy. The post-decrement compares the old value, so count 2 over [a, b, c] yields a (2
        /// becomes 1), then b (1 becomes 0). At c, 0 &gt; 0 is false and the loop breaks. A count
        /// of zero or less yields nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Take<TSource>(this IEnumerable<TSource> source, int count)
        {
            foreach (var item in source)
            {
                if (count-- > 0) yield return item;
                else break;
            }
        }

        /// <summary>
        /// The nullable accumulator stands for "no value yet", so the first element is always taken
        /// and later ones replace it only when strictly greater. An empty source leaves it null and
        /// throws System.Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Max(this IEnumerable<decimal> source)
        {
            decimal? value = null;
            foreach (var value2 in source) if (value == null || value < value2) value = value2;
            if (value != null) return (decimal)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Same scan for double. Every comparison with NaN is false, so a NaN taken first stays the
        /// result, and a NaN later in the sequence is never taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Max(this IEnumerable<double> source)
        {
            double? value = null;
            foreach (var value2 in source) if (value == null || value < value2) value = value2;
            if (value != null) return (double)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Float version of the nullable-accumulator scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Max(this IEnumerable<float> source)
        {
            float? value = null;
            foreach (var value2 in source) if (value == null || value < value2) value = value2;
            if (value != null) return (float)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Int version: for [4, 9, 2] the value goes null, 4, 9, and 9 is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Max(this IEnumerable<int> source)
        {
            int? value = null;
            foreach (var value2 in source) if (value == null || value < value2) value = value2;
            if (value != null) return (int)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Long version of the same scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Max(this IEnumerable<long> source)
        {
            long? value = null;
            foreach (var value2 in source) if (value == null || value < value2) value = value2;
            if (value != null) return (long)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// isFirst turns true after the first assignment, so the first element is always taken;
        /// later ones replace it when string.Compare ranks them higher. string.Compare is
        /// culture-sensitive and puts null before any string, so a null item never replaces a
        /// non-null result. For [b, a, c] the value goes b, stays b, then becomes c. An empty
        /// source returns null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Max(this IEnumerable<string> source)
        {
            string value = null;
            var isFirst = false;
            foreach (var item in source)
                if (!isFirst || string.Compare(value, item) < 0)
                {
                    value = item;
                    isFirst = true;
                }
            return value;
        }

        /// <summary>
        /// Calls selector exactly once per item and returns the highest projected decimal; empty
        /// input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, decimal> selector)
        {
            decimal? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value < value2) value = value2;
            }
            if (value != null) return (decimal)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Double projection with the same nullable scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, double> selector)
        {
            double? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value < value2) value = value2;
            }
            if (value != null) return (double)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Float projection with the same nullable scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, float> selector)
        {
            float? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value < value2) value = value2;
            }
            if (value != null) return (float)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Int projection. Projected values 3, 7, 7 return 7; on a tie the first one stays, since
        /// only strictly greater values replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, int> selector)
        {
            int? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value < value2) value = value2;
            }
            if (value != null) return (int)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Long projection with the same nullable scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, long> selector)
        {
            long? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value < value2) value = value2;
            }
            if (value != null) return (long)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// String projection with the same culture-sensitive string.Compare scan as string Max.
        /// Empty input returns null. A null projected value becomes the result only if it comes
        /// first, and is then replaced by the next non-null value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Max<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, string> selector)
        {
            string value = null;
            var isFirst = false;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (!isFirst || string.Compare(value, value2) < 0)
                {
                    value = value2;
                    isFirst = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Mirror of decimal Max: it replaces only on strictly smaller values and throws on empty
        /// input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Min(this IEnumerable<decimal> source)
        {
            decimal? value = null;
            foreach (var value2 in source) if (value == null || value > value2) value = value2;
            if (value != null) return (decimal)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Double minimum; NaN behaves as it does in Max and stays the result only when it comes
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Min(this IEnumerable<double> source)
        {
            double? value = null;
            foreach (var value2 in source) if (value == null || value > value2) value = value2;
            if (value != null) return (double)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Float minimum using the same nullable scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Min(this IEnumerable<float> source)
        {
            float? value = null;
            foreach (var value2 in source) if (value == null || value > value2) value = value2;
            if (value != null) return (float)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Int minimum: for [4, 9, 2] the value goes null, 4, 4, 2, and 2 is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Min(this IEnumerable<int> source)
        {
            int? value = null;
            foreach (var value2 in source) if (value == null || value > value2) value = value2;
            if (value != null) return (int)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Long minimum using the same nullable scan; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Min(this IEnumerable<long> source)
        {
            long? value = null;
            foreach (var value2 in source) if (value == null || value > value2) value = value2;
            if (value != null) return (long)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// string.Compare puts null before any string, so a null element replaces whatever is held
        /// and then stays, since nothing ranks lower. [b, null, a] returns null. Empty input
        /// returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Min(this IEnumerable<string> source)
        {
            string value = null;
            var isFirst = false;
            foreach (var item in source)
                if (!isFirst || string.Compare(value, item) > 0)
                {
                    value = item;
                    isFirst = true;
                }
            return value;
        }

        /// <summary>
        /// Calls selector once per item and keeps the smallest decimal; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, decimal> selector)
        {
            decimal? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value > value2) value = value2;
            }
            if (value != null) return (decimal)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Double projection minimum; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, double> selector)
        {
            double? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value > value2) value = value2;
            }
            if (value != null) return (double)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Float projection minimum; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, float> selector)
        {
            float? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value > value2) value = value2;
            }
            if (value != null) return (float)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Int projection minimum; on ties the earliest value stays, since only strictly smaller
        /// values replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, int> selector)
        {
            int? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value > value2) value = value2;
            }
            if (value != null) return (int)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Long projection minimum; empty input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, long> selector)
        {
            long? value = null;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (value == null || value > value2) value = value2;
            }
            if (value != null) return (long)value;
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// String projection mirror of string Min: a null projected value wins once it appears.
        /// Empty input returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Min<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, string> selector)
        {
            string value = null;
            var isFirst = false;
            foreach (var item in source)
            {
                var value2 = selector(item);
                if (!isFirst || string.Compare(value, value2) > 0)
                {
                    value = value2;
                    isFirst = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Builds an OrderedEnumerable over the source with keySelector, a null comparer and false
        /// as the last argument, and returns the sequence from its Each method. The descending
        /// overloads differ only by passing true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            PKFunc<TSource, TKey> keySelector)
        {
            return new OrderedEnumerable<TSource, TKey>(source, keySelector, null, false).Each();
        }

        /// <summary>
        /// Same as the plain OrderBy, but passes the caller's comparer to OrderedEnumerable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            PKFunc<TSource, TKey> keySelector,
            IComparer<TKey> comparer)
        {
            return new OrderedEnumerable<TSource, TKey>(source, keySelector, comparer, false).Each();
        }

        /// <summary>
        /// Passes true as the final argument, the only difference from OrderBy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderByDescending<TSource, TKey>(
            this IEnumerable<TSource> source,
            PKFunc<TSource, TKey> keySelector)
        {
            return new OrderedEnumerable<TSource, TKey>(source, keySelector, null, true).Each();
        }

        /// <summary>
        /// Descending order with a comparer from the caller; otherwise the same as the OrderBy
        /// overload that takes a comparer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderByDescending<TSource, TKey>(
            this IEnumerable<TSource> source,
            PKFunc<TSource, TKey> keySelector,
            IComparer<TKey> comparer)
        {
            return new OrderedEnumerable<TSource, TKey>(source, keySelector, comparer, true).Each();
        }

        /// <summary>
        /// Starts at zero, so an empty source sums to 0. Decimal addition throws OverflowException
        /// when the total leaves decimal's range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Sum(this IEnumerable<decimal> source)
        {
            var val = (decimal)0;
            foreach (var item in source) val += item;
            return val;
        }

        /// <summary>
        /// Double sum in source order; an empty source gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Sum(this IEnumerable<double> source)
        {
            var val = (double)0;
            foreach (var item in source) val += item;
            return val;
        }

        /// <summary>
        /// Adds up in float, so long sequences lose low-order digits; the total is not widened to
        /// double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Sum(this IEnumerable<float> source)
        {
            var val = (float)0;
            foreach (var item in source) val += item;
            return val;
        }

        /// <summary>
        /// int addition runs unchecked unless the build turns on checked arithmetic. A total past
        /// int.MaxValue then wraps: int.MaxValue plus 1 gives int.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum(this IEnumerable<int> source)
        {
            var val = 0;
            foreach (var item in source) val += item;
            return val;
        }

        /// <summary>
        /// Long sum with the same overflow behaviour as the int version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Sum(this IEnumerable<long> source)
        {
            var val = (long)0;
            foreach (var item in source) val += item;
            return val;
        }

        /// <summary>
        /// Calls expression once per item and adds its decimal results, starting from zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, decimal> expression)
        {
            var val = (decimal)0;
            foreach (var item in source) val += expression(item);
            return val;
        }

        /// <summary>
        /// Double sum of projected values; an empty source gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, double> expression)
        {
            var val = (double)0;
            foreach (var item in source) val += expression(item);
            return val;
        }

        /// <summary>
        /// Float sum of projected values, added up in float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, float> expression)
        {
            var val = (float)0;
            foreach (var item in source) val += expression(item);
            return val;
        }

        /// <summary>
        /// Int sum of projected values; it wraps on overflow under unchecked arithmetic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, int> expression)
        {
            var val = 0;
            foreach (var item in source) val += expression(item);
            return val;
        }

        /// <summary>
        /// expression comes before the filter in the parameter list, yet selector is tested first
        /// and expression runs only for accepted items. Values 1 to 4 with selector "even" and
        /// expression n give 2 + 4 = 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, int> expression, PKFunc<TSource, bool> selector)
        {
            var val = 0;
            foreach (var item in source) if (selector(item)) val += expression(item);
            return val;
        }

        /// <summary>
        /// Long sum of projected values; an empty source gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Sum<TSource>(this IEnumerable<TSource> source, PKFunc<TSource, long> expression)
        {
            var val = (long)0;
            foreach (var item in source) val += expression(item);
            return val;
        }
    }
}
