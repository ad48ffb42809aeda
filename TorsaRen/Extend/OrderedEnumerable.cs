/*
 * Sorts a sequence by a selected key for deferred, ordered enumeration. Each pairs every element
 * with its key, sorts the pairs using the class itself as comparer, and yields them forward or
 * backward depending on descending. Sort and QuickSort form a separate index-map path whose
 * comparisons go through CompareKeys.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    internal class OrderedEnumerable<TElement, TKey> : IComparer<KeyValuePair<TKey, TElement>>
    {
        internal IComparer<TKey> comparer;
        internal bool descending;
        internal PKFunc<TElement, TKey> keySelector;
        internal IEnumerable<TElement> source;

        internal OrderedEnumerable(IEnumerable<TElement> source, PKFunc<TElement, TKey> keySelector, IComparer<TKey> comparer, bool descending)
        {
            if (source == null) throw new Exception("source不能为null");
            if (keySelector == null) throw new Exception("keySelector不能为null");
            this.source = source;
            this.keySelector = keySelector;
            // A null comparer falls back to the default ordering for TKey.
            this.comparer = comparer ?? Comparer<TKey>.Default;
            this.descending = descending;
        }
        /// <summary>
        /// Runs only when enumerated and reads source again on every enumeration. keySelector is
        /// called once per element on each pass.
        /// </summary>
        internal IEnumerable<TElement> Each()
        {
            List<KeyValuePair<TKey, TElement>> sortList = new List<KeyValuePair<TKey, TElement>>();
            foreach (var e in source)
                sortList.Add(new KeyValuePair<TKey, TElement>(keySelector.Invoke(e), e));
            // List.Sort is not stable, so elements with equal keys may come out in any relative
            // order.
            sortList.Sort(this);
            // Descending order walks the ascending list backward, which also reverses the order
            // among equal keys.
            if (!descending)
                foreach (var v in sortList)
                {
                    yield return v.Value;
                }
            else
                for (int i = sortList.Count - 1; i >= 0; --i)
                    yield return sortList[i].Value;
        }

        public int Compare(KeyValuePair<TKey, TElement> x, KeyValuePair<TKey, TElement> y)
        {
            return comparer.Compare(x.Key, y.Key);
        }
        internal void ComputeKeys(TElement[] elements, int count)
        {
        }

        internal int CompareKeys(int index1, int index2)
        {
            return 0;
        }

        /// <summary>
        /// Returns a permutation: map starts as 0..count-1 and QuickSort rearranges these indices,
        /// leaving the elements array unchanged.
        /// </summary>
        internal int[] Sort(TElement[] elements, int count)
        {
            ComputeKeys(elements, count);
            int[] map = new int[count];
            for (int i = 0; i < count; i++) map[i] = i;
            QuickSort(map, 0, count - 1);
            return map;
        }

        private void QuickSort(int[] map, int left, int right)
        {
            do
            {
                int i = left;
                int j = right;
                // The pivot is the index in the middle of the current range.
                int x = map[i + ((j - i) >> 1)];
                do
                {
                    while (i < map.Length && CompareKeys(x, map[i]) > 0) i++;
                    while (j >= 0 && CompareKeys(x, map[j]) < 0) j--;
                    if (i > j) break;
                    if (i < j)
                    {
                        int temp = map[i];
                        map[i] = map[j];
                        map[j] = temp;
                    }
                    i++;
                    j--;
                } while (i <= j);
                // Recursing into the smaller side and looping on the larger side keeps stack depth
                // logarithmic in count.
                if (j - left <= right - i)
                {
                    if (left < j) QuickSort(map, left, j);
                    left = i;
                }
                else
                {
                    if (i < right) QuickSort(map, i, right);
                    right = j;
                }
            } while (left < right);
        }
    }
}
