/*
 * Defines a filter node for a year-month pair whose year and month are stored in two separate
 * fields named by one bind string. Compare picks equality, a lower bound (StartsWith), a range
 * (Contains) or an upper bound (EndsWith), and IncludeLow/IncludeTop choose whether each bound is
 * inclusive. GetSqlWhere splits the bind into year and month fields and compares year*100+month
 * with bounds computed the same way, inlined as integers. DoQuery runs the same test in memory on
 * a year and a month; the single-value QueryValue always throws. ToString builds a readable form
 * for display.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework;
using TorsaRen.Extend;
using TorsaRen.DB;
namespace TorsaRen.Framework.Criterion
{
    [Serializable]
    public class WhereNodeYearMonth : WhereNodeBase
    {
        public override bool Enabled
        {
            get
            {
                // Unlike the tree code node, any comparison other than Invalid is enabled,
                // because zero is a valid year or month.
                return Compare != ValueCompare.Invalid;
            }
        }
        public WhereNodeYearMonth()
        {
        }
        /// <summary>
        /// Builds a single year-month equality filter.
        /// </summary>
        public WhereNodeYearMonth(string bind,int year,int month)
        {
            Bind=bind;
            Compare = ValueCompare.Equal;
            CompareValueYear = year;
            CompareValueMonth = month;
        }
        /// <summary>
        /// Builds a range filter with both bounds inclusive, e.g. (2020, 11) to (2021, 2) covers
        /// 2020-11 through 2021-02.
        /// </summary>
        public WhereNodeYearMonth(string bind, int yearLow, int monthLow, 
            int yearTop, int monthTop)
        {
            Bind = bind;
            Compare = ValueCompare.Contains;
            CompareValueYearLow = yearLow;
            CompareValueMonthLow = monthLow;
            CompareValueYearTop = yearTop;
            CompareValueMonthTop = monthTop;
            IncludeLow = true;
            IncludeTop = true;
        }
        public ValueCompare Compare { get; set; }//比较方式
        /// <summary>
        /// CompareValueYear and CompareValueMonth are used only by Equal.
        /// </summary>
        public int CompareValueYear { get; set; }//比较值
        public int CompareValueMonth { get; set; }//比较值
        /// <summary>
        /// The low values are used by StartsWith and Contains; the top values are used by EndsWith
        /// and Contains.
        /// </summary>
        public int CompareValueYearLow { get; set; }//区间下限
        public int CompareValueMonthLow { get; set; }//区间下限
        public int CompareValueYearTop { get; set; }//区间上限
        public int CompareValueMonthTop { get; set; }//区间上限
        public bool IncludeLow { get; set; }//包含区间下限
        public bool IncludeTop { get; set; }//包含区间上限
        public override string ToString()
        {
            string retVal;
            if (!Enabled) retVal = GetToString_Disable();
            else
            {
                // In the Contains text, the class name comes first and Bind sits between the two
                // bounds, e.g. inclusive bounds 2020-1 and 2020-6 read
                // "<class>.2020-1<=<Bind><=2020-6".
                string cl = GetType().Name;
                string head = GetToStringDefaultHead();
                switch (Compare)
                {
                    case ValueCompare.Equal:
                        retVal = head + "=" + CompareValueYear + "-" + CompareValueMonth;
                        break;
                    case ValueCompare.StartsWith:
                        retVal = head + (IncludeLow ? ">=" : ">") +
                            CompareValueYearLow + "-" + CompareValueMonthLow;
                        break;
                    case ValueCompare.Contains:
                        retVal = cl + "." + CompareValueYearLow + "-" + CompareValueMonthLow
                            + (IncludeLow ? "<=" : "<") + Bind + (IncludeTop ? "<=" : "<")
                            + CompareValueYearTop + "-" + CompareValueMonthTop;
                        break;
                    case ValueCompare.EndsWith:
                        retVal = head + (IncludeTop ? "<=" : "<")
                            + CompareValueYearTop + "-" + CompareValueMonthTop;
                        break;
                    default:
                        // Any other comparison falls back to the base text instead of throwing.
                        retVal = base.ToString();
                        break;
                }
            }
            return retVal;
        }
        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            string retVal;
            if (string.IsNullOrEmpty(Bind) || !Enabled)
            {
                retVal = null;
            }
            else
            {
                // Bind is split at its last '-' into the year and month parts; if there is no '-',
                // or a '-' stands first or last, an exception is thrown.
                int indexYearMonth = Bind.LastIndexOf("-");
                if (indexYearMonth <= 0 || indexYearMonth == Bind.Length - 1)
                    throw new Exception("无效年月绑定，年月绑定需要序列单个日期字段绑定定义");
                string bindYear = Bind.Substring(0, indexYearMonth);
                string bindMonth = Bind.Substring(indexYearMonth + 1);
                int indexSchema = bindYear.LastIndexOf("-");
                // If the year part itself contains '-', everything up to and including its last
                // '-' is treated as a schema prefix and copied onto the month field. E.g. "s-Y-M"
                // gives year "s-Y" and month "s-M".
                if (indexSchema >= 0) bindMonth = bindYear.Substring(0, indexSchema + 1) + bindMonth;//带架构信息，复制到月字段
                // Both IdentityInfo objects receive paras, but this method adds no parameters
                // because every bound is written as an integer literal.
                IdentityInfo iiYear = new IdentityInfo(dbInfo, bindYear, bindToFieldName, paras);
                IdentityInfo iiMonth = new IdentityInfo(dbInfo, bindMonth, bindToFieldName, paras);
                // Year*100+month puts year-months in integer order, e.g. (2021, 3) becomes 202103,
                // which is greater than 202012.
                string fullYear = iiYear.FieldName +"*100+"+ iiMonth.FieldName;//完整年月
                switch (Compare)
                {
                    case ValueCompare.Equal:
                        retVal = fullYear + "="+(CompareValueYear*100 + CompareValueMonth);
                        break;
                    case ValueCompare.StartsWith:
                        retVal = fullYear + (IncludeLow ? ">=" : ">") +
                            (CompareValueYearLow*100+CompareValueMonthLow);
                        break;
                    case ValueCompare.Contains:
                        // The parentheses keep both bounds together when this fragment is joined
                        // with other conditions.
                        retVal = "(" + fullYear + (IncludeLow ? ">=" : ">") +
                            (CompareValueYearLow * 100 + CompareValueMonthLow) + " and "
                            + fullYear + (IncludeTop ? "<=" : "<")+(CompareValueYearTop*100+CompareValueMonthTop)+")";
                        break;
                    case ValueCompare.EndsWith:
                        retVal = fullYear + (IncludeTop ? "<=" : "<") +
                            (CompareValueYearTop * 100 + CompareValueMonthTop);
                        break;
                    default:
                        throw new Exception("未知值:" + Compare);
                }
            }
            return retVal;
        }
        public override bool QueryValue(object value)
        {
            // Always throws, because a single value cannot carry both year and month; in-memory
            // filtering goes through DoQuery.
            throw new Exception("间隔年月查询只支持年月对象双参数调用查询");
        }
        /// <summary>
        /// 年月查询
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <returns></returns>
        public bool DoQuery(object year,object month)
        {
            bool retVal;
            if (Enabled)
            {
                // Both arguments are unboxed as int, so they must be boxed int values; a disabled
                // node returns true without reading them.
                int sysYear = (int)year;
                int sysMonth = (int)month;
                switch (Compare)
                {
                    case ValueCompare.Equal:
                        retVal = sysYear == CompareValueYear && sysMonth == CompareValueMonth;
                        break;
                    case ValueCompare.StartsWith:
                        // Compares year first, then month. E.g. with an exclusive low bound of
                        // 2020-11, the value 2020-12 passes, 2020-11 passes only when IncludeLow
                        // is set, and 2020-10 fails.
                        retVal = (sysYear > CompareValueYearLow || (sysYear == CompareValueYearLow && sysMonth > CompareValueMonthLow)
                            || (IncludeLow && sysYear == CompareValueYearLow && sysMonth == CompareValueMonthLow)) ? true : false;
                        break;
                    case ValueCompare.Contains:
                        // Contains must pass both the lower-bound test used by StartsWith and the
                        // upper-bound test used by EndsWith.
                        retVal = ((sysYear > CompareValueYearLow || (sysYear == CompareValueYearLow && sysMonth > CompareValueMonthLow)
                            || (IncludeLow && sysYear == CompareValueYearLow && sysMonth == CompareValueMonthLow))
                            && (sysYear < CompareValueYearTop || (sysYear == CompareValueYearTop && sysMonth < CompareValueMonthTop)
                            || (IncludeTop && sysYear == CompareValueYearTop && sysMonth == CompareValueMonthTop)));
                        break;
                    case ValueCompare.EndsWith:
                        retVal = (sysYear < CompareValueYearTop || (sysYear == CompareValueYearTop && sysMonth < CompareValueMonthTop)
                            || (IncludeTop && sysYear == CompareValueYearTop && sysMonth == CompareValueMonthTop)) ? true : false;
                        break;
                    default:
                        throw new Exception("未知的情况");
                }
            }
            else retVal = true;
            return retVal;
        }
    }
}
