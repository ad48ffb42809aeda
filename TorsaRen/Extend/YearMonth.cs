/*
 * Holds a year and month pair built from a dotted string, two integers or a DateTime, and turns it
 * into first and last dates, shifted values or dotted text. The values are only checked when a
 * DateTime is built from them, so a month outside 1..12 makes FirstDate, LastDate and AddMonths
 * throw ArgumentOutOfRangeException.
 */
using System;
using System.Runtime.CompilerServices;
using TorsaRen.Extend;

namespace TorsaRen.Extend
{ 
    /// <summary>
    /// 年月结构体。与TimeSpan、DateTime几乎同级的结构体
    /// </summary>
    public struct YearMonth
    {
        /// <summary>
        /// 年份
        /// </summary>
        public int Year;
        /// <summary>
        /// 月份
        /// </summary>
        public int Month;

        public DateTime FirstDate { [MethodImpl(MethodImplOptions.NoInlining)] get {return new DateTime(this.Year, this.Month, 1);} }
        /// <summary>
        /// Passes day 1 of the month to ExDateTime.getLastDateOfMonth.
        /// </summary>
        public DateTime LastDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return ExDateTime.getLastDateOfMonth(new DateTime(this.Year, this.Month, 1)); } }
         /// <summary>
        /// 用strig符串初始化实例。
        /// 只要find（yearMonthStr,".")能找到，都能初始化。
        /// </summary>
        /// <param name="yearMonthStr"></param>
         [MethodImpl(MethodImplOptions.NoInlining)]public YearMonth(string yearMonthStr)
        { 
            // SafeCut takes the string by ref, so the part returned is parsed as the year and what
            // it leaves in yearMonthStr is parsed as the month.
            string yearStr=ExString.SafeCut(ref yearMonthStr, ".");
            this.Year = ExConvert.TryToInt32(yearStr, 0);
            this.Month = ExConvert.TryToInt32(yearMonthStr, 0);
        }

        /// <summary>
        /// 用year和month初始化
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
         [MethodImpl(MethodImplOptions.NoInlining)]public YearMonth(int year, int month)
        {
            this.Year = year;
            this.Month = month;
        }

        /// <summary>
        /// 用DateTime初始化
        /// </summary>
        /// <param name="value"></param>
         [MethodImpl(MethodImplOptions.NoInlining)]public YearMonth(DateTime value)
        {
            // Copies only the year and month, so the day and time of value are dropped.
            this = new YearMonth(value.Year, value.Month);
        }

        /// <summary>
        /// 按月递增结果。
        /// </summary>
        /// <param name="months"></param>
        /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]public YearMonth AddMonths(int months)
        {
            // Goes through DateTime so months carry into the year: 2020.11 plus 3 gives
            // 2021-02-01, which is 2021.2.
            return new YearMonth(new DateTime(this.Year, this.Month, 1).AddMonths(months));
        }

        /// <summary>
        /// 按年递增计算结果
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]public YearMonth AddYears(int years)
        {
            // Changes only the year and does no check.
            return new YearMonth(this.Year + years, this.Month); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]public override string ToString()
        {
            // No zero padding, so March 2021 gives "2021.3", the same dotted form the string
            // constructor parses.
            return this.Year.ToString() + "." + this.Month;
        }
    }
}
