/*
 * Converts lesson act times between a compact text form and ActTime objects. Each ActTime pairs a
 * VcTime slot with a length in periods. ActTimesString splits a ';'-separated list into ActTime
 * entries and joins such a list back into text.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    public class ActTime
    {
        /// <summary>
        /// 上课时间
        /// </summary>
        public VcTime Time { get; set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// True only when Length is exactly 2, so a length of 3 or more does not count as double.
        /// </summary>
        public bool IsDblAct => Length == 2;


        public ActTime()
        {
        }
        /// <summary>
        /// Trims the text, then takes the first number as the VcTime value and the last number as
        /// the length. TryToInt32 is given 0 for the time and 1 for the length.
        /// </summary>
        public ActTime(string actTimeStr)
        {
            var str = actTimeStr.SafeTrim();
            Time = new VcTime(ExString.TryCutNum_First(ref str).TryToInt32(0));
            Length = ExString.TryCutNum_Ends(ref str).TryToInt32(1);
        }
        /// <summary>
        /// Writes the time value and the length as "time:length". For example, time value 12 with
        /// Length 2 gives "12:2".
        /// </summary>
        public string GetValue() {
            return this.Time.Value.ToString() + ":" + Length;
        }

    }

    public static class ActTimesString {
        public static IList<ActTime> BuildActList(string actTimesStr)
        {
            // Null input gives null, while an empty string gives an empty list.
            if (actTimesStr == null) { return null; }
            var strs = actTimesStr.Split(';');//value   block;  value    block
            var actTimes = new List<ActTime>();
            if (strs.Length > 0)
            {
                foreach (var pairStr in strs)
                {
                    // Empty pieces from doubled or trailing ';' are skipped, so "12:2;;5:1;" gives
                    // two entries.
                    if (!string.IsNullOrEmpty(pairStr))
                    {
                        var actTime = new ActTime(pairStr);
                        actTimes.Add(actTime);
                    }
                }
            }
            return actTimes;
        }
        public static string GetValues(IList<ActTime> actTimes) {
            // A null or empty list gives null, not an empty string.
            if (actTimes == null || actTimes.Count==0) { return null; }
            return string.Join(";", actTimes.Select(x => x.GetValue()).ToArray());
        }
    }
}
