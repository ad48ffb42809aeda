/*
 * Wraps one System.Random, either time-seeded or seeded by the caller, to build random
 * permutations of 0..count-1 and draw integers from ranges. Every method draws from the same
 * instance, so a fixed seed reproduces the whole sequence of calls in order.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public class ExRandom
    {
        private Random random
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExRandom()
        {
            random = new Random();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExRandom(Int32 seed)
        {
            random = new Random(seed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32[] GetRandomArr(Int32 count)
        {
            Int32[] arr = new Int32[count]; //创建临时数组
            for (Int32 i = 0; i < count; i++) arr[i] = i; //填充数组所有的索引
            // Fisher–Yates shuffle: each position swaps with a random position from itself to the
            // end, so every permutation is equally likely. Random.Next(n) returns a value in [0,
            // n), which keeps newPos within the array; the last pass always draws 0. A count of 0
            // returns an empty array.
            for (Int32 oldPos = 0; oldPos < count; oldPos++)
            {
                Int32 newPos = oldPos + random.Next(count - oldPos); //尾部新的位置
                //交换两个位置的值
                Int32 tmp = arr[oldPos];
                arr[oldPos] = arr[newPos];
                arr[newPos] = tmp;
            }
            return arr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 Next(Int32 maxValue)
        {
            return random.Next(maxValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 Next(Int32 minValue, Int32 maxValue)
        {
            if (minValue >= maxValue) throw new Exception("指定的最小最大数值格式错误，同时区间范围不能是固定的数值");
            // NextDouble lies in [0, 1), so after the floor the result lies in [minValue,
            // maxValue). For 3 and 6, d falls in [3, 6) and the results are 3, 4 or 5.
            Double d = minValue + (maxValue - minValue) * random.NextDouble();
            return (Int32)Math.Floor(d);
        }
    }
}
