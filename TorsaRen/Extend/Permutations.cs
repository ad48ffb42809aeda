using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 排列算法类
    /// </summary>
    public static class Permutations
    {
        /// <summary>
        /// 排列算法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="k"></param>
        /// <param name="result"></param>
        static void permlist(int[] data, int k, IList<int[]> result)
        {
            // With k at the last index only one element is left to place, so the current array is
            // one finished ordering; it is cloned because data keeps being swapped.
            if (k == data.Length - 1)//输出一个排列
            {
                result.Add(data.Clone() as int[]);
                return;
            }
            for (int i = k; i <= data.Length - 1; i++)
            {
                // Swapping back after recursion restores data, so each loop pass starts from the
                // same order; data is left as given on return. For {1,2,3} this yields 3! = 6
                // arrays, duplicates included when values repeat.
                Swap(ref data[k], ref data[i]);
                permlist(data, k + 1, result);
                Swap(ref data[k], ref data[i]);
            }
        }
        /// <summary>
        /// 交换两个参数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        static void Swap(ref int a, ref int b)
        {
            var stmp = a;
            a = b;
            b = stmp;
        }

        /// <summary>
        /// 获取 某数组的全排列
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static IList<int[]> GetPermutations( int[] data)
        {
            List<int[]> rv = new List<int[]>();
            // An empty array gives no result, since k never equals -1 and the loop does not run.
            permlist(data, 0, rv);
            return rv;
        }
    }
}
