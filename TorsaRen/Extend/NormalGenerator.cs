/*
 * Two interchangeable generators behind INormalGenerator produce bell-shaped random numbers.
 * NormalGenerator_2 averages twelve uniform streams, giving values in [0,1) clustered near 0.5.
 * NormalGenerator_3 turns pairs of uniform draws into values centred on 0, handing out one member
 * of each pair per call. Both map a draw onto an integer range in Next.
 */
using System;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 中心极限定理随机数生成器
    /// </summary>
    public class NormalGenerator_2 : INormalGenerator
    {
        System.Random[] randomList;
        /// <summary>
        /// 中心极限定理随机数生成器
        /// </summary>
        public NormalGenerator_2()
        {
            randomList = new Random[12];
            // Each stream is seeded from a new Guid's hash so that the twelve sequences differ.
            for (int i = 0; i < 12; i++)
                randomList[i] = new Random(Guid.NewGuid().GetHashCode());
        }
        public double NextDouble()
        {
            double sum = 0;
            foreach (var r in randomList)
                sum += r.NextDouble();
            // Twelve uniforms summing to, say, 6.6 give 0.55. The sum's mean is 6, so results
            // centre on 0.5.
            return sum / 12;
        }
        public int Next(int minValue, int maxValue)
        {
            if (minValue >= maxValue)
                throw new Exception("minValue 不能超过 maxValue");
            // With minValue 10, maxValue 20 and a draw of 0.55, this gives 10 + 10*0.55 = 15.5,
            // truncated to 15. Draws stay below 1, so maxValue itself is never returned.
            return (int)Math.Truncate(minValue + ((maxValue - minValue) * NextDouble()));
        }
    }
    /// <summary>
    /// 当前时间整数的取反，做随机种子，生成随机随机正态分布随机数
    /// </summary>
    public class NormalGenerator_3 : INormalGenerator
    {
        /// <summary>
        /// iset and gset hold the spare value of the last generated pair. Both nextBak and
        /// NextDouble read and fill them, so a spare made by one is returned by the next call to
        /// either.
        /// </summary>
        Boolean iset;
        Double gset;
        System.Random random1;
        System.Random random2;
        /// <summary>
        /// 正态分布随机数生成器
        /// </summary>
        public NormalGenerator_3()
        {
            random1 = new Random((int)DateTime.Now.Ticks);
            // The second stream is seeded with the bitwise complement so the two streams do not
            // follow the same sequence.
            random2 = new Random(~(int)DateTime.Now.Ticks);
        }
        /// <summary>
        /// 正态分布随机数生成器
        /// </summary>
        /// <param name="seed"></param>
        public NormalGenerator_3(int seed)
        {
            random1 = new Random(seed);
            random2 = new Random(~seed);
        }

        public Double nextBak()
        {
            Double fac, r, v1, v2;

            if (iset)
            {
                iset = false;
                return gset;
            }
            else
            {
                // Polar method: points are drawn in the square until one falls strictly inside the
                // unit circle and off the origin, since r = 0 would make Log(r)/r undefined.
                do
                {
                    v1 = 2.0 * random1.NextDouble() - 1.0;
                    v2 = 2.0 * random2.NextDouble() - 1.0;
                    r = v1 * v1 + v2 * v2;
                } while ((r >= 1.0) || (r == 0.0));
                fac = Math.Sqrt(-2.0 * Math.Log(r) / r);

                /* Set up for next cycle */
                gset = v1 * fac;
                iset = true;
                return v2 * fac;
            }
        }
        public double NextDouble()
        {
            if (iset)
            {
                iset = false;
                return gset;
            }
            else  //high speed generator
            {
                iset = true;
                double v1 = random1.NextDouble();
                double v2 = random2.NextDouble();
                // Log and angle terms from the two uniforms give two values. One is stored in gset
                // for the next call and the other is returned now.
                gset = Math.Sqrt(-2.0 * Math.Log(v1)) * Math.Cos(2 * Math.PI * v2);
                return Math.Sqrt(-2.0 * Math.Log(v2)) * Math.Sin(2 * Math.PI * v1);
            }
        }
        /// <summary>
        /// NextDouble here is centred on 0, so it is moved to the spread of NormalGenerator_2
        /// (centre 0.5, deviation 1/12) and a draw outside [0,1) is taken again.
        /// </summary>
        public int Next(int minValue, int maxValue)
        {
            if (minValue >= maxValue)
                throw new Exception("minValue 不能超过 maxValue");
            double d;
            // A value of 1.2 gives d = 0.6, so the range 0 to 10 returns 6. Values of 6 or more,
            // or below -6, fall outside [0,1) and are redrawn.
            do d = 0.5 + NextDouble() / 12; while (d < 0 || d >= 1);
            return (int)Math.Truncate(minValue + ((maxValue - minValue) * d));
        }
    }
}
