using System;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 时间段
    /// </summary>
    public class PeriodOfTime
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime From { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime To { get; set; }
    }
}
