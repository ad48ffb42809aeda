/*
 * Produces Unix-style second counts in three ways. GetTime reads the UTC clock, GetTimeSpan adds
 * the time counted by a stopwatch to StartTime, and ToTime turns a second count back into a
 * DateTime.
 */
using System;
using System.Diagnostics;

namespace Data
{
    /// <summary>
    /// 计时器
    /// </summary>
    public class TimeHelper
    {
        /// <summary>
        /// 时间戳基准时间
        /// </summary>
        public static DateTime StartTime { get; set; }
        /// <summary>
        /// Shared by all callers; it runs from the first use of TimeHelper.
        /// </summary>
        public static Stopwatch st { get; set; }
        static TimeHelper()
        {
            StartTime = DateTime.MinValue;
            st = new Stopwatch();
            st.Start();
        }
        /// <summary>
        /// 计时器获取当前时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeSpan()
        {
            st.Stop();

            var seconds = st.Elapsed.TotalSeconds;

            // Calling Start after Stop resumes counting without a reset, so Elapsed keeps counting
            // from the first use; only the brief gap between the two calls is left out.
            st.Start();

            // Setting StartTime moves the base. With StartTime at some instant T and 90 s elapsed,
            // the result is the number of seconds from 1970-1-1 to T + 90 s.
            var stemp = StartTime.AddSeconds(seconds);

            return (long)(stemp - DateTime.Parse("1970-1-1")).TotalSeconds;
        }

        /// <summary>
        /// 获取当前时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTime()
        {
            var stime = DateTime.UtcNow;
            // The cast truncates toward zero, so fractions of a second are dropped.
            return (long)(stime - DateTime.Parse("1970-1-1")).TotalSeconds;
        }
        /// <summary>
        /// 时间戳转为DateTime
        /// </summary>
        /// <param name="timestemp"></param>
        /// <returns></returns>
        public static DateTime ToTime(long timestemp)
        {
            var stime = DateTime.UtcNow;

            // Adds the seconds to midnight of 1970-1-1, reversing GetTime to whole seconds.
            return DateTime.Parse("1970-1-1").AddSeconds(timestemp);

        }

    }
}
