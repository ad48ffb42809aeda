/*
 * Provides static, non-extension versions of common sequence operations: building dictionaries,
 * sorted maps, lists, arrays and sets from a caller-supplied key selector, and filtering,
 * projecting, searching, counting, taking, ordering, and computing max, min and sum. Each method
 * stands alone. It walks its source with foreach and calls the supplied PKFunc delegates once per
 * visited item, with no state shared between calls and no required call order. Most collection
 * builders return null for a null source, while the searching and aggregating methods let a null
 * source fail when enumerated. Every method is marked NoInlining, so the JIT keeps it as a
 * separate call instead of merging it into callers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TorsaRen.Framework.Criterion;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public static class TelriRio {
        /// <summary>
        /// Maps each item to the key its selector returns, using Dictionary.Add. A repeated key
        /// throws ArgumentException and a null key throws ArgumentNullException, and the partly
        /// built dictionary is lost. TryToDictionary keeps the last item instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, TSource> ToDictionary<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            // A null source gives a null result, not an empty dictionary, so callers must check
            // before using it.
            if (source == null)
                return null;
            Dictionary<TKey, TSource> dic = new Dictionary<TKey, TSource>();
            foreach (var item in source)
                dic.Add(keySelector(item), item);
            return dic;
        }

        /// <summary>
        /// Groups items into lists keyed by the selector's result, eagerly rather than on demand.
        /// Each list keeps its items in source order, and no empty group is created. Example: items
        /// x, y, z with keys a, b, a give a → [x, z] and b → [y].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, IList<TSource>> GroupBy<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null) return null;
            Dictionary<TKey, IList<TSource>> result = new Dictionary<TKey, IList<TSource>>();
            foreach (var item in source) {
                var key = keySelector(item);
                // The first item with a new key creates its list, and later items with that key
                // append to it. This costs a ContainsKey check plus an indexer lookup per item.
                if (!result.ContainsKey(key)) {
                    result[key] = new List<TSource>();
                    result[key].Add(item);
                }
                else
                    result[key].Add(item);
            }
            return result;
        }

        /// <summary>
        /// Builds the same mapping as ToDictionary, but a repeated key overwrites the earlier
        /// entry, so the last item for each key wins. Example: x and y, both with key 1, give {1:
        /// y}. A null key still throws, from ContainsKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, TSource> TryToDictionary<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            Dictionary<TKey, TSource> dic = new Dictionary<TKey, TSource>();
            foreach (var item in source) {
                var key = keySelector(item);
                if (dic.ContainsKey(key))
                    dic[key] = item;
                else
                    dic.Add(key, item);
            }
            return dic;
        }

        /// <summary>
        /// The SortedDictionary keeps entries in key order using TKey's default comparer. The
        /// indexer assignment overwrites a repeated key, so duplicates never throw and the last
        /// item wins. Keys with no default ordering throw once two of them have to be compared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedDictionary<TKey, TSource> ToSortedDictionary<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            SortedDictionary<TKey, TSource> dic = new SortedDictionary<TKey, TSource>();
            foreach (var item in source)
                dic[keySelector(item)] = item;
            return dic;
        }

        /// <summary>
        /// Checks for the key first, then overwrites or adds, so the last item for each key is
        /// kept. For the same input the result matches ToSortedDictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedDictionary<TKey, TSource> TryToSortedDictionary<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            SortedDictionary<TKey, TSource> dic = new SortedDictionary<TKey, TSource>();
            foreach (var item in source) {
                var key = keySelector(item);
                if (dic.ContainsKey(key))
                    dic[key] = item;
                else
                    dic.Add(key, item);
            }
            return dic;
        }

        /// <summary>
        /// The SortedList stays in key order by the default comparer, and its Add throws
        /// ArgumentException on a repeated key. Inserting into the middle shifts its backing
        /// arrays, so n unsorted items can cost up to O(n²) moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedList<TKey, TSource> ToSortedList<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            SortedList<TKey, TSource> dic = new SortedList<TKey, TSource>();
            foreach (var item in source)
                dic.Add(keySelector(item), item);
            return dic;
        }

        /// <summary>
        /// Like ToSortedList, but a repeated key replaces the stored item instead of throwing, so
        /// the last item for each key wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedList<TKey, TSource> TryToSortedList<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            SortedList<TKey, TSource> dic = new SortedList<TKey, TSource>();
            foreach (var item in source) {
                var key = keySelector(item);
                if (dic.ContainsKey(key))
                    dic[key] = item;
                else
                    dic.Add(key, item);
            }
            return dic;
        }

        /// <summary>
        /// Adds every item to a new HashSet20 in source order; what a repeated item does is up to
        /// HashSet20.Add.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TSource> ToHashSet<TSource>(IEnumerable<TSource> source) {
            if (source == null)
                return null;
            HashSet20<TSource> hashset = new HashSet20<TSource>();
            foreach (var item in source)
                hashset.Add(item);
            return hashset;
        }

        /// <summary>
        /// Stores the selector's result for each item, so the set holds keys, not the items
        /// themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TKey> ToHashSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            HashSet20<TKey> hashset = new HashSet20<TKey>();
            foreach (var item in source)
                hashset.Add(keySelector(item));
            return hashset;
        }

        /// <summary>
        /// The predicate runs first, and keySelector is only called for items that pass. Example:
        /// with predicate x &gt; 0 and key x * 10, the source [-1, 2, 3] adds 20 and 30.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HashSet20<TKey> ToHashSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate,
            PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            HashSet20<TKey> hashset = new HashSet20<TKey>();
            foreach (var item in source) {
                if (predicate(item))
                    hashset.Add(keySelector(item));
            }
            return hashset;
        }

        /// <summary>
        /// Adds every item to a new SortedSet20; ordering and repeated items are handled by that
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TSource> ToSortedSet<TSource>(IEnumerable<TSource> source) {
            if (source == null)
                return null;
            SortedSet20<TSource> sortedSet = new SortedSet20<TSource>();
            foreach (var item in source)
                sortedSet.Add(item);
            return sortedSet;
        }

        /// <summary>
        /// Stores the selector's key for each item rather than the item itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TKey> ToSortedSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            var sortedSet = new SortedSet20<TKey>();
            foreach (var item in source)
                sortedSet.Add(keySelector(item));
            return sortedSet;
        }

        /// <summary>
        /// Filters with the predicate before computing keys, so keySelector never sees items that
        /// fail it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SortedSet20<TKey> ToSortedSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate,
            PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            SortedSet20<TKey> sortedSet = new SortedSet20<TKey>();
            foreach (var item in source) {
                if (predicate(item))
                    sortedSet.Add(keySelector(item));
            }
            return sortedSet;
        }

        /// <summary>
        /// Adds every item to a new RBTreeSet20 in source order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TSource> ToRBTreeSet<TSource>(IEnumerable<TSource> source) {
            if (source == null)
                return null;
            var rbTreeSet = new RBTreeSet20<TSource>();
            foreach (var item in source)
                rbTreeSet.Add(item);
            return rbTreeSet;
        }

        /// <summary>
        /// Stores the selector's key for each item in a new RBTreeSet20.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TKey> ToRBTreeSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            var redBlackSet = new RBTreeSet20<TKey>();
            foreach (var item in source)
                redBlackSet.Add(keySelector(item));
            return redBlackSet;
        }

        /// <summary>
        /// Only items that pass the predicate have their key computed and added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RBTreeSet20<TKey> ToRBTreeSet<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate,
            PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            RBTreeSet20<TKey> redBlackSet = new RBTreeSet20<TKey>();
            foreach (var item in source) {
                if (predicate(item))
                    redBlackSet.Add(keySelector(item));
            }
            return redBlackSet;
        }

        /// <summary>
        /// Filters through a WhereListFilter built from the given WhereList. A null or empty list
        /// returns the same source reference unfiltered and unenumerated, so a null source comes
        /// back as null on that path. Otherwise the filter's Query decides the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Where<TSource>(
            IEnumerable<TSource> source, WhereList whereList) {
            if (whereList == null || whereList.Count == 0)
                return source;
            WhereListFilter<TSource> filter = new WhereListFilter<TSource>(whereList);
            return filter.Query(source);
        }

        /// <summary>
        /// Buffers the items in a List and then copies them out, because the length is unknown
        /// until the source has been enumerated. An empty source gives an empty array and a null
        /// source gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource[] ToArray<TSource>(IEnumerable<TSource> source) {
            if (source == null) return null;
            var result = new List<TSource>();
            foreach (var item in source)
                result.Add(item);
            return result.ToArray();
        }

        /// <summary>
        /// Collects the selector's result for each item into an array, in source order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TKey[] ToArray<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null) return null;
            var result = new List<TKey>();
            foreach (var item in source)
                result.Add(keySelector(item));
            return result.ToArray();
        }

        /// <summary>
        /// This is an iterator method, so none of its body runs until the result is enumerated. A
        /// null source throws NullReferenceException on the first MoveNext, not at the call. Each
        /// new enumeration runs the predicate again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Where<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item))
                    yield return item;
            }
        }

        /// <summary>
        /// Yields all of first and then all of second, removing no repeated items; a null argument
        /// counts as empty. Example: [1, 2] and [2, 3] yield 1, 2, 2, 3. Nothing runs until
        /// enumeration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Union<TSource>(
            IEnumerable<TSource> first, IEnumerable<TSource> second) {
            if (first != null) {
                foreach (var item in first)
                    yield return item;
            }
            if (second != null) {
                foreach (var item in second)
                    yield return item;
            }
        }

        /// <summary>
        /// Lazily yields the delegate's result for each item. The parameter named predicate is the
        /// projection, not a filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TResult> Select<TSource, TResult>(
            IEnumerable<TSource> source, PKFunc<TSource, TResult> predicate) {
            foreach (var item in source)
                yield return predicate(item);
        }

        /// <summary>
        /// Projects only the items that pass wherePredicate, so selectPredicate is never called for
        /// rejected items. Both delegates run again on each enumeration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TResult> Select<TSource, TResult>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> wherePredicate,
            PKFunc<TSource, TResult> selectPredicate) {
            foreach (var item in source) {
                if (wherePredicate(item))
                    yield return selectPredicate(item);
            }
        }

        /// <summary>
        /// Reads at most one element and disposes the enumerator through using. An empty source
        /// returns default(TSource), which is null for references and zero for numbers and cannot
        /// be told apart from a real default first element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource FirstOrDefault<TSource>(IEnumerable<TSource> source) {
            using (var enumerator = source.GetEnumerator()) {
                if (enumerator.MoveNext()) {
                    var item = enumerator.Current;
                    return item;
                }
            }
            return default(TSource);
        }

        /// <summary>
        /// Stops enumerating at the first item that passes the predicate. If none passes it returns
        /// default(TSource), including for an empty source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource FirstOrDefault<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item)) {
                    var value = item;
                    return value;
                }
            }
            return default(TSource);
        }

        /// <summary>
        /// When the source is empty it throws a plain System.Exception rather than
        /// InvalidOperationException, so callers have to catch Exception itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource First<TSource>(IEnumerable<TSource> source) {
            using (var enumerator = source.GetEnumerator()) {
                if (enumerator.MoveNext())
                    return enumerator.Current;
            }
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Throws the same "no elements" Exception when no item matches, even if the sequence had
        /// items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TSource First<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item))
                    return item;
            }
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Works on a non-generic ICollection, so items reach the predicate as object and
        /// value-type items arrive boxed. Returns null when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object FirstOrDefault(ICollection source, PKFunc<object, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item)) {
                    var value = item;
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first matching object, or throws a plain Exception when none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object First(ICollection source, PKFunc<object, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item))
                    return item;
            }
            throw new Exception("Sequence contains no elements");
        }

        /// <summary>
        /// Returns true at the first match without reading the rest; an empty source gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Any<TSource>(IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            foreach (var item in source) {
                if (predicate(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the source into a new List, so later changes to the source do not show up in the
        /// result. A null source gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TSource> ToList<TSource>(IEnumerable<TSource> source) {
            if (source == null)
                return null;
            return new List<TSource>(source);
        }

        /// <summary>
        /// Keeps the first occurrence of each item in source order, testing with List.Contains and
        /// default equality, which makes it O(n²) in comparisons. Example: [3, 1, 3, 2, 1] gives
        /// [3, 1, 2]. A null source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TSource> Distinct<TSource>(IEnumerable<TSource> source) {
            var listTemp = new List<TSource>();
            foreach (var item in source) {
                if (!listTemp.Contains(item))
                    listTemp.Add(item);
            }
            return listTemp;
        }

        /// <summary>
        /// Collects the selector's result per item into a new list; a null source gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TKey> ToList<TKey, TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) {
            if (source == null)
                return null;
            var list = new List<TKey>();
            foreach (var item in source)
                list.Add(keySelector(item));
            return list;
        }

        /// <summary>
        /// Returns the zero-based position of the first match, or -1 if none matches. Example: [5,
        /// 7, 9] with x &gt; 6 gives 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IndexOf<TSource>(IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            int index = 0;
            foreach (var item in source) {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Enumerates the whole source and counts the items that pass the predicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Count<TSource>(IEnumerable<TSource> source, PKFunc<TSource, bool> predicate) {
            int count = 0;
            foreach (var item in source)
                if (predicate(item))
                    count++;
            return count;
        }

        /// <summary>
        /// Always enumerates every item, even when the source is a collection that already knows
        /// its count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Count<TSource>(IEnumerable<TSource> source) {
            int count = 0;
            foreach (var item in source)
                count++;
            return count;
        }

        /// <summary>
        /// Yields at most count items; a zero or negative count yields nothing. Example with count
        /// 2: item 1 tests 2 &gt; 0 and is yielded, item 2 tests 1 &gt; 0 and is yielded, item 3
        /// tests 0 &lt;= 0 and breaks. That third item is fetched before the break.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> Take<TSource>(IEnumerable<TSource> source, int count) {
            foreach (var item in source) {
                if (count-- <= 0)
                    break;
                else
                    yield return item;
            }
        }

        /// <summary>
        /// The running value is nullable so that "no item yet" is distinct from any real value.
        /// Only a strictly greater item replaces it, so the first of tied values is kept. An empty
        /// source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Max(IEnumerable<decimal> source) {
            decimal? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() < item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// The negated &gt;= test replaces the running value when the item is larger, and also
        /// whenever either side is NaN. Example: [1, NaN, 2] goes 1, then NaN because !(1 &gt;=
        /// NaN) is true, then 2 because !(NaN &gt;= 2) is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Max(IEnumerable<double> source) {
            double? val = null;
            foreach (double item in source) {
                if (!val.HasValue || !(val.GetValueOrDefault() >= item))
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Same negated &gt;= rule as the double overload, applied to float, including the NaN
        /// case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Max(IEnumerable<float> source) {
            float? val = null;
            foreach (var item in source) {
                if (!val.HasValue || !(val.GetValueOrDefault() >= item))
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Keeps the largest int seen, replacing only on strictly greater, and throws on an empty
        /// source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Max(IEnumerable<int> source) {
            int? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() < item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Keeps the largest long seen, and throws when the source is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Max(IEnumerable<long> source) {
            long? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() < item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// The flag makes the first item win unconditionally, even if it is null. After that,
        /// string.Compare, which is culture-sensitive and ranks null below any string, picks later
        /// items that sort after it. An empty source returns null rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Max(IEnumerable<string> source) {
            string val = null;
            bool flag = false;
            foreach (string source2 in source) {
                if (!flag || (string.Compare(val, source2) < 0)) {
                    val = source2;
                    flag = true;
                    continue;
                }
            }
            return val;
        }

        /// <summary>
        /// Calls the selector once per item and keeps the largest result; ties keep the first. An
        /// empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Max<TSource>(
IEnumerable<TSource> source, PKFunc<TSource, decimal> selector) {
            decimal? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() < num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Same NaN-sensitive negated &gt;= comparison as the plain double Max, applied to the
        /// selector's results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Max<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, double> selector) {
            double? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || !(nullable.GetValueOrDefault() >= num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Float version of the selector Max, with the same negated &gt;= comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Max<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, float> selector) {
            float? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || !(nullable.GetValueOrDefault() >= num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Keeps the largest int the selector returns; an empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Max<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, int> selector) {
            int? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() < num) || !nullable.HasValue)
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Keeps the largest long the selector returns; an empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Max<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, long> selector) {
            long? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() < num) || !nullable.HasValue)
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// The first selector result is taken unconditionally, even if null, and later ones replace
        /// it only when they compare greater. An empty source returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Max<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, string> selector) {
            string str = null;
            bool flag = false;
            foreach (var item in source) {
                var strB = selector(item);
                if (!flag || (string.Compare(str, strB) < 0)) {
                    str = strB;
                    flag = true;
                    continue;
                }
            }
            return str;
        }

        /// <summary>
        /// Replaces the running value only on a strictly smaller item, so the first of tied values
        /// is kept. An empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Min(IEnumerable<decimal> source) {
            decimal? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() > item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// The negated &lt;= test replaces the running value when the item is smaller, or when
        /// either side is NaN. Example: [3, NaN, 1] goes 3, then NaN, then 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Min(IEnumerable<double> source) {
            double? val = null;
            foreach (double item in source) {
                if (!val.HasValue || !(val.GetValueOrDefault() <= item))
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Same negated &lt;= rule as the double overload, applied to float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Min(IEnumerable<float> source) {
            float? val = null;
            foreach (var item in source) {
                if (!val.HasValue || !(val.GetValueOrDefault() <= item))
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Keeps the smallest int seen, and throws on an empty source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Min(IEnumerable<int> source) {
            int? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() > item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// Keeps the smallest long seen, and throws on an empty source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Min(IEnumerable<long> source) {
            long? val = null;
            foreach (var item in source) {
                if (!val.HasValue || (val.GetValueOrDefault() > item) || !val.HasValue)
                    val = item;
            }
            if (val == null)
                throw new Exception("Sequence contains no elements");
            else
                return val.Value;
        }

        /// <summary>
        /// The first item is taken unconditionally, and a later item replaces it only if
        /// string.Compare places it earlier. Because null ranks lowest, a null item wins once it is
        /// reached. An empty source returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Min(IEnumerable<string> source) {
            string val = null;
            bool flag = false;
            foreach (string source2 in source) {
                if (!flag || (string.Compare(val, source2) > 0)) {
                    val = source2;
                    flag = true;
                    continue;
                }
            }
            return val;
        }

        /// <summary>
        /// Keeps the smallest selector result, with ties keeping the first; an empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Min<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, decimal> selector) {
            decimal? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() > num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Uses the NaN-sensitive negated &lt;= comparison on the selector's results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Min<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, double> selector) {
            double? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || !(nullable.GetValueOrDefault() <= num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Float version of the selector Min, with the same negated &lt;= comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Min<TSource>(
IEnumerable<TSource> source, PKFunc<TSource, float> selector) {
            float? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || !(nullable.GetValueOrDefault() <= num))
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Keeps the smallest int the selector returns; an empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Min<TSource>(
IEnumerable<TSource> source, PKFunc<TSource, int> selector) {
            int? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() > num) || !nullable.HasValue)
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// Keeps the smallest long the selector returns; an empty source throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Min<TSource>(
IEnumerable<TSource> source, PKFunc<TSource, long> selector) {
            long? nullable = null;
            foreach (var item in source) {
                var num = selector(item);
                if (!nullable.HasValue || (nullable.GetValueOrDefault() > num) || !nullable.HasValue)
                    nullable = num;
            }
            if (nullable == null)
                throw new Exception("Sequence contains no elements");
            else
                return nullable.Value;
        }

        /// <summary>
        /// The first selector result is taken unconditionally, and later results replace it only
        /// when they compare earlier. An empty source returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Min<TSource>(
IEnumerable<TSource> source, PKFunc<TSource, string> selector) {
            string str = null;
            bool flag = false;
            foreach (var item in source) {
                var strB = selector(item);
                if (!flag || (string.Compare(str, strB) > 0)) {
                    str = strB;
                    flag = true;
                    continue;
                }
            }
            return str;
        }

        /// <summary>
        /// Sorts ascending by wrapping the source in an OrderedEnumerable with a null comparer and
        /// the descending flag false, and returns the sequence from its Each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) =>
            new OrderedEnumerable<TSource, TKey>(source, keySelector, null, false).Each();

        /// <summary>
        /// Ascending order using the caller's comparer for keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector, IComparer<TKey> comparer) =>
            new OrderedEnumerable<TSource, TKey>(source, keySelector, comparer, false).Each();

        /// <summary>
        /// Same as OrderBy, but passes true as the descending flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderByDescending<TSource, TKey>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector) =>
            new OrderedEnumerable<TSource, TKey>(source, keySelector, null, true).Each();

        /// <summary>
        /// Descending order using the caller's comparer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> OrderByDescending<TSource, TKey>(
            IEnumerable<TSource> source, PKFunc<TSource, TKey> keySelector, IComparer<TKey> comparer) =>
            new OrderedEnumerable<TSource, TKey>(source, keySelector, comparer, true).Each();

        /// <summary>
        /// Starts from zero, so an empty source gives 0. Decimal addition throws OverflowException
        /// if the total goes out of range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Sum(IEnumerable<decimal> source) {
            decimal num = 0M;
            foreach (var item in source)
                num += item;
            return num;
        }

        /// <summary>
        /// Adds in source order starting from 0, so any NaN item makes the total NaN.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Sum(IEnumerable<double> source) {
            double num = 0;
            foreach (var item in source)
                num += item;
            return num;
        }

        /// <summary>
        /// Accumulates in float, so long sequences lose precision sooner than the double overload
        /// would.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Sum(IEnumerable<float> source) {
            float num = 0;
            foreach (var item in source)
                num += item;
            return num;
        }

        /// <summary>
        /// Accumulates in int. In the default unchecked context an overflow wraps, for example
        /// int.MaxValue plus 1 becomes int.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum(IEnumerable<int> source) {
            int num = 0;
            foreach (var item in source)
                num += item;
            return num;
        }

        /// <summary>
        /// Accumulates in long, with the same wrap-around as the int version in an unchecked
        /// context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Sum(IEnumerable<long> source) {
            long num = 0L;
            foreach (var item in source)
                num += item;
            return num;
        }

        /// <summary>
        /// Adds the expression's decimal result for each item; an empty source gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal Sum<TSource>(IEnumerable<TSource> source, PKFunc<TSource, decimal> expression) {
            decimal num = 0M;
            foreach (var item in source)
                num += expression(item);
            return num;
        }

        /// <summary>
        /// Adds the expression's double result for each item in source order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Sum<TSource>(IEnumerable<TSource> source, PKFunc<TSource, double> expression) {
            double num = 0;
            foreach (var item in source)
                num += expression(item);
            return num;
        }

        /// <summary>
        /// Adds the expression's float result for each item, with float precision throughout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Sum<TSource>(IEnumerable<TSource> source, PKFunc<TSource, float> expression) {
            float num = 0;
            foreach (var item in source)
                num += expression(item);
            return num;
        }

        /// <summary>
        /// Adds the expression's int result for each item, with the same overflow wrap as the plain
        /// int Sum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum<TSource>(IEnumerable<TSource> source, PKFunc<TSource, int> expression) {
            int num = 0;
            foreach (var item in source)
                num += expression(item);
            return num;
        }

        /// <summary>
        /// The parameter named selector is a filter. Expression is only evaluated for items that
        /// pass it. Example: [1, 2, 3] with selector x &gt; 1 and expression x * 2 gives 4 + 6 =
        /// 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sum<TSource>(
            IEnumerable<TSource> source, PKFunc<TSource, int> expression, PKFunc<TSource, bool> selector) {
            int num = 0;
            foreach (var item in source) {
                if (selector(item))
                    num += expression(item);
            }
            return num;
        }

        /// <summary>
        /// Adds the expression's long result for each item; an empty source gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Sum<TSource>(IEnumerable<TSource> source, PKFunc<TSource, long> expression) {
            long num = 0L;
            foreach (var item in source)
                num += expression(item);
            return num;
        }
    }
}
