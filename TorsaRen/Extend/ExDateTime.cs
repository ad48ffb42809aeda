/*
 * Static date and time helpers. They cover fixed format strings, Chinese weekday names, the first
 * and last day of the enclosing week, month or year, and the start and end moments of a day. They
 * also build a compact digit string cut off at a chosen component, set a DateTimePicker without
 * range errors, convert to OLE Automation dates and from Unix seconds, and define an enumeration
 * of date components. The last-of-week and last-of-month helpers build on their first-of
 * counterparts; the other methods stand alone.
 */
using System;
using System.Data.Common;
using System.Text.RegularExpressions;  // 正则表达式
using System.Windows.Forms;
using System.Data.OleDb;
using System.Reflection;  // 反射
using System.ComponentModel;  // 类型转换器,对象类型转换器  System.ComponentModel
using System.Runtime.CompilerServices;
using TorsaRen.DB;

namespace TorsaRen.Extend
{
    public static class ExDateTime
    {
        /// <summary>
        /// These patterns are public and writable, so a change is seen by every later user. The ML
        /// variant puts the time on a second line via Environment.NewLine.
        /// </summary>
        public static String FormatStr_Date = "yyyy-MM-dd";
        public static String FormatStr_Time = "HH:mm:ss";
        public static String FormatStr_DateTimeDot = "yyyy-MM-dd" + " " + "HH:mm:ss";
        public static String FormatStr_DateTimeML = "yyyy-MM-dd" + Environment.NewLine + "HH:mm:ss";
        /// <summary>
        /// Indexed by the DayOfWeek value, where Sunday is 0, so index 0 holds the Sunday name.
        /// </summary>
        private static String[] DayOfWeekToChieseArr = new String[] { "日", "一", "二", "三", "四", "五", "六" };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String DayOfWeekToChiese(DayOfWeek week, String firstStr)
        {
            // The modulo keeps cast values of 7 and above inside the array. firstStr is prefixed
            // as given, and null concatenates as empty.
            return firstStr + DayOfWeekToChieseArr[(Int32)week % DayOfWeekToChieseArr.Length];
        }

        /// <summary>
        /// 获取一周的第一天
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getFirstDateOfWeek(DateTime dt)
        {
            // Weeks start on Sunday: a Wednesday (DayOfWeek 3) moves back 3 days. The time of day
            // is kept, not reset to midnight.
            return (dt.AddDays(-(Int32)dt.DayOfWeek));
        }

        /// <summary>
        /// 获取一周的最后一天
        /// </summary>
        /// <param name="dt">一周中的任意一天</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getLastDateOfWeek(DateTime dt)
        {
            // Six days after that Sunday is the Saturday of the same week, at the same time of
            // day.
            return (getFirstDateOfWeek(dt).AddDays(6.0));
        }

        /// <summary>
        /// 获取月的第一天
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getFirstDateOfMonth(DateTime dt)
        {
            // Day 15 gives AddDays(-14), which lands on day 1 with the time of day kept.
            return dt.AddDays(-dt.Day + 1);
        }

        /// <summary>
        /// 获取月的最后一天
        /// </summary>
        /// <param name="dt">月中的任意一天</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getLastDateOfMonth(DateTime dt)
        {
            // Starting from day 1 avoids AddMonths clamping. From the 31st of a month followed by
            // a 30-day month, adding a month would clamp to the 30th, and one day less would be
            // the 29th. From day 1, next month's day 1 minus one day is this month's last day.
            var date = getFirstDateOfMonth(dt);
            date = date.AddMonths(1);
            return (date.AddDays(-1.0));
        }

        /// <summary>
        /// 获取一年的第一天
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getFirstDateOfYear(DateTime dt)
        {
            // Built from the year alone, so the time is midnight and Kind is Unspecified whatever
            // dt carried.
            return new DateTime(dt.Year, 1, 1);
        }

        /// <summary>
        /// 获取一年的最后一天
        /// </summary>
        /// <param name="dt">年中的任意一天</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getLastDateOfYear(DateTime dt)
        {
            return new DateTime(dt.Year, 12, 31);
        }

        /// <summary>
        /// 获取年龄
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetAge(DateTime birthday)
        {
            // Starts one year short and adds the year back once the birthday's month and day have
            // been reached this year. For a birthday in month 6 on day 10, on month 6 day 9 the
            // result is the year difference minus one; on day 10 it is the full difference.
            var now = DateTime.Now;
            int age = now.Year - birthday.Year - 1;
            if (now.Month > birthday.Month || (now.Month == birthday.Month && now.Day >= birthday.Day))
            {
                age += 1;
            }
            return age;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String DateTimeToUniformStr(DateTime dt, Int32 node, String DTSplitSign)
        {
            // node selects how many components are written, in the order year, month, day, hour,
            // minute, second, millisecond; 0 or less yields "". DTSplitSign, when not null or
            // empty, goes before the hour (node 4 and up) and before the milliseconds (node 7).
            // Each part passes through ToUniform_LFill_Tough with width 2, or 4 for milliseconds.
            return
                (node >= 1 ? dt.Year.ToUniform_LFill_Tough(2, '0') : "") + // 年份
                (node >= 2 ? dt.Month.ToUniform_LFill_Tough(2, '0') : "") + // 年月
                (node >= 3 ? dt.Day.ToUniform_LFill_Tough(2, '0') : "") + // 年月日
                ((node >= 4 && !string.IsNullOrEmpty(DTSplitSign)) ? DTSplitSign : "") + // 年月日+
                (node >= 4 ? dt.Hour.ToUniform_LFill_Tough(2, '0') : "") + // 年月日+时
                (node >= 5 ? dt.Minute.ToUniform_LFill_Tough(2, '0') : "") + // 年月日+时分
                (node >= 6 ? dt.Second.ToUniform_LFill_Tough(2, '0') : "") + // 年月日+时分秒
                ((node >= 7 && !string.IsNullOrEmpty(DTSplitSign)) ? DTSplitSign : "") + // 年月日+时分秒+
                (node >= 7 ? dt.Millisecond.ToUniform_LFill_Tough(4, '0') : ""); // 年月日+时分秒+毫秒
        }

        /// <summary>
        /// 设置时间的值(安全)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDateTimePickerValue(DateTimePicker dateTimePicker, DateTime value)
        {
            // DateTimePicker.Value throws ArgumentOutOfRangeException outside MinDate..MaxDate, so
            // such values are replaced by MinDate.
            if (value < dateTimePicker.MinDate || value > dateTimePicker.MaxDate)
            {
                dateTimePicker.Value = dateTimePicker.MinDate;
                return;
            }
            dateTimePicker.Value = value;
        }

        /// <summary>
        /// 将 DateTime 转换为 OADateTime
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double SafeToOADateTime(DateTime value)
        {
            try
            {
                return value.ToOADate();
            }
            catch
            {
                // When ToOADate throws, the OLE Automation value of ExDb.OleDbMinDateTime is
                // returned instead.
                return ExDb.OleDbMinDateTime.ToOADate();
            }
        }

        /// <summary>
        /// 获得一天的起始时刻
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetStartMomentOfDay(DateTime value)
        {
            return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, 0);
        }

        /// <summary>
        /// 获得一天的结束时刻
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetEndMomentOfDay(DateTime value)
        {
            // The last whole millisecond of the day; ticks between .999 and midnight fall after
            // it.
            return new DateTime(value.Year, value.Month, value.Day, 23, 59, 59, 999);
        }

        /// <summary>
        /// 将一个数值(自 1970-01-01 起的秒数)转换为一个本地的 DateTime
        /// </summary>
        /// <param name="d">秒数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ConvertIntDateTime(double d)
        {
            // Seconds are added to the UTC epoch, so fractional and negative counts work, and the
            // sum is then shifted to the machine's local time zone.
            var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var now = TimeZone.CurrentTimeZone.ToLocalTime(time.AddSeconds(d));
            return now;
        }

        /// <summary>
        /// 日期序列中的关键点的位置枚举
        /// </summary>
        public enum DateAt
        {
            /// <summary>
            /// 无效值
            /// </summary>
            [Description("无效值")]
            Invalid = 0,
            /// <summary>
            /// 世纪
            /// </summary>
            [Description("世纪")]
            Century = 1,
            /// <summary>
            /// 年
            /// </summary>
            [Description("年")]
            Year = 2,
            /// <summary>
            /// 月
            /// </summary>
            [Description("月")]
            Month = 3,
            /// <summary>
            /// 日
            /// </summary>
            [Description("日")]
            Day = 4,
            /// <summary>
            /// 时
            /// </summary>
            [Description("时")]
            Hour = 5,
            /// <summary>
            /// 分
            /// </summary>
            [Description("分")]
            Minute = 6,
            /// <summary>
            /// 秒
            /// </summary>
            [Description("秒")]
            Second = 7,
            /// <summary>
            /// 毫秒
            /// </summary>
            [Description("毫秒")]
            Millisecond = 8,
            /// <summary>
            /// 一年的第多少周
            /// </summary>
            [Description("一年的第多少周")]
            WeekOfYear = 9,
            /// <summary>
            /// 一年的第多少天
            /// </summary>
            [Description("一年的第多少天")]
            DayOfYear = 10,
            /// <summary>
            /// 一周的第几天
            /// </summary>
            [Description("一周的第几天")]
            DayOfWeek = 11,
        }
    }
}
