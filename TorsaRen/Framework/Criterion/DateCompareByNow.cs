using System.ComponentModel;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 相对现在的日期比较方式（顺序与WhereCtlDate的CompareByNowCb各项一致）
    /// </summary>
    public enum DateCompareByNow
    {
        [Description("今天")]
        Today,
        [Description("昨天")]
        Yesterday,
        [Description("本周")]
        ThisWeek,
        [Description("上周")]
        LastWeek,
        [Description("本月")]
        ThisMonth,
        [Description("上月")]
        LastMonth,
        [Description("本年")]
        ThisYear,
        [Description("去年")]
        LastYear,
        [Description("近一周")]
        ForAWeek,
        [Description("近一月")]
        ForAMonth,
        [Description("近一年")]
        ForAYear,
    }
}
