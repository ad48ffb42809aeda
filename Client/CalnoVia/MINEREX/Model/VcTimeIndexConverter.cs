/*
 * Maps each enabled time of a solution to a consecutive integer index starting at a chosen base,
 * and back again. The constructor walks EachTimeValue once, filling a time-keyed matrix one way
 * and a list the other. Lookups outside the plan return -1, 0 or a default VcTime.
 */
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// VC作息时间和从指定起始值递增的索引之间转换的辅助类
    /// </summary>
    public class VcTimeIndexConverter
    {
        private VcTimeMatrix<int> TimeToIdx { get; set; }
        private IList<int> IdxToTime { get; set; }
        private VcSolution Solution { get; set; }
        private int IdxStart { get; set; }

        public VcTimeIndexConverter(EnVCSolution solution, int idxStart = 0)
        {
            Solution = new VcSolution(solution);
            IdxStart = idxStart;
            TimeToIdx = new VcTimeMatrix<int>(Solution);
            IdxToTime = new List<int>();
            int idx = idxStart;
            foreach (var timeVal in Solution.EachTimeValue())
            {
                // Example: with day 0 active, counts 0,4,0,3,0 and idxStart 1, times 11–14 get
                // indices 1–4 and 31–33 get 5–7.
                TimeToIdx[timeVal] = idx++;
                IdxToTime.Add(timeVal);
            }
        }

        public int GetIndex(VcTime time)
        {
            if (Solution.TimeIsEnabled(time))
            {
                return TimeToIdx[time];
            }

            return -1;
        }

        public int GetIndex(int timeValue)
        {

            if (Solution.TimeIsEnabled(timeValue))
            {
                return TimeToIdx[timeValue];
            }

            return -1;
        }

        public int GetTimeValue(int idx)
        {
            // Subtracting IdxStart turns the index into a list position; GetTimeValue(5) above
            // gives position 4, time 31.
            idx -= IdxStart;
            if (idx >= 0 && idx < IdxToTime.Count)
            {
                return IdxToTime[idx];
            }

            return 0;
        }

        public VcTime GetTime(int idx)
        {
            idx -= IdxStart;
            if (idx >= 0 && idx < IdxToTime.Count)
            {
                return new VcTime(IdxToTime[idx]);
            }

            return default(VcTime);
        }

    }
}
