/*
 * Filters a DateTime field at whole-day granularity, either by testing a value in memory or by
 * producing a parameterised SQL condition. Every stored compare value is cut to midnight. Compare
 * picks an absolute test (Equal, UnEqual, StartsWith, Contains, EndsWith), or the CompareByNow
 * case, which defers to a period relative to the current local date held in CompareByNow.
 * QueryValue answers in memory and builds a temporary Contains or StartsWith node for the relative
 * periods. GetSqlWhere goes through BuildDateWhere and BuildDateWhere_Absolute, which append
 * DateTime values to the caller's parameter list and return the SQL fragment that refers to them.
 */
using System;
using System.Runtime.CompilerServices;
using TorsaRen.DB;
using TorsaRen.Extend;
using static TorsaRen.Extend.ExDateTime;
using static TorsaRen.Extend.ExEnum;

namespace TorsaRen.Framework.Criterion
{
    /// <summary> 
    /// 字段是DateTime类型查询条件
    /// </summary>
    [Serializable]
    public class WhereNodeDate : WhereNodeBase
    {
        #region 数据属性

        /// <summary>
        /// Only the CompareValue setter writes this field, so it holds a date with no time part.
        /// </summary>
        private DateTime _CompareValue;
        /// <summary>
        /// 比较值
        /// </summary>
        public DateTime CompareValue
        {
            get => _CompareValue;
            // Truncating on assignment means a value at 15:30 is stored as midnight of the same
            // day, so every later comparison and SQL parameter works on whole days.
            set => _CompareValue = value.Date;
        }

        private DateTime _CompareValueLow;
        /// <summary>
        /// 下限值
        /// </summary>
        public DateTime CompareValueLow
        {
            get => _CompareValueLow;
            // Truncated to midnight like CompareValue; used as the lower bound by StartsWith and
            // Contains.
            set => _CompareValueLow = value.Date;
        }

        private DateTime _CompareValueTop;
        /// <summary>
        /// 上限值
        /// </summary>
        public DateTime CompareValueTop
        {
            get => _CompareValueTop;
            // Truncated to midnight like CompareValue; used as the upper bound by Contains and
            // EndsWith.
            set => _CompareValueTop = value.Date;
        }

        /// <summary>
        /// Selects the branch taken in ToString, QueryValue and the SQL builders; the CompareByNow
        /// value hands the decision over to _CompareByNow.
        /// </summary>
        private DateCompare _Compare;
        /// <summary>
        /// 绝对比较方法
        /// </summary>
        public DateCompare Compare
        {
            get => _Compare;
            set => _Compare = value;
        }

        /// <summary>
        /// Read only when Compare equals DateCompare.CompareByNow; otherwise its value has no
        /// effect.
        /// </summary>
        private DateCompareByNow _CompareByNow;
        /// <summary>
        /// 相对现在比较方法
        /// </summary>
        public DateCompareByNow CompareByNow
        {
            get => _CompareByNow;
            set => _CompareByNow = value;
        }

        /// <summary>
        /// Defaults to false, so a lower bound is exclusive unless this is set; read by StartsWith
        /// and Contains.
        /// </summary>
        private bool _IncludeLow;
        /// <summary>
        /// 值域下限值是否包括
        /// </summary>
        public bool IncludeLow
        {
            get => _IncludeLow;
            set => _IncludeLow = value;
        }

        /// <summary>
        /// Defaults to false; the temporary nodes built in QueryValue leave it unset, so their
        /// upper bound is excluded.
        /// </summary>
        private bool _IncludeTop;
        /// <summary>
        /// 值域上限值是否包括
        /// </summary>
        public bool IncludeTop
        {
            get => _IncludeTop;
            set => _IncludeTop = value;
        }

        /// <summary>
        /// A Compare value at or below Invalid turns the node off: QueryValue then accepts
        /// everything and GetSqlWhere returns null.
        /// </summary>
        public override bool Enabled => Compare > DateCompare.Invalid;

        #endregion

        #region 创建对象(等同static方法)

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public WhereNodeDate() { }

        /// <summary>
        /// 构造函数1
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public WhereNodeDate(string bind, DateTime low, DateTime top) : this()
        {
            // Builds a range that includes both ends, so a low and top on the same day match only
            // that day.
            Bind = bind;
            Compare = DateCompare.Contains;
            CompareValueLow = low.Date;
            CompareValueTop = top.Date;
            IncludeLow = true;
            IncludeTop = true;
        }

        /// <summary>
        /// 构造函数2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public WhereNodeDate(string bind, DateTime value) : this()
        {
            // Matches a single day; IncludeLow and IncludeTop stay false, but Equal never reads
            // them.
            Bind = bind;
            Compare = DateCompare.Equal;
            CompareValue = value.Date;
        }

        #endregion

        #region 输出内容

        /// <summary>
        /// 字符串输出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public override string ToString()
        {
            string result;
            // A disabled node takes its text from GetToString_Disable, and no compare value is
            // formatted.
            if (!Enabled)
            {
                result = GetToString_Disable();
            }
            else
            {
                // The type name is used only by the Contains text; every other branch starts with
                // GetToStringDefaultHead.
                var msg = GetType().Name;
                var tem = GetToStringDefaultHead();
                // All three dates are formatted up front with ToShortDateString, which follows the
                // current culture, even though each branch uses at most two of them.
                var comVal = CompareValue.ToShortDateString();
                var comValLow = CompareValueLow.ToShortDateString();
                var comValTop = CompareValueTop.ToShortDateString();
                if (Compare == DateCompare.CompareByNow)
                {
                    // Relative conditions print the enum's description from GetDescription instead
                    // of a date.
                    result = tem + StrCongeal.A + CompareByNow.GetDescription();
                }
                else
                {
                    switch (Compare)
                    {
                        case DateCompare.Equal:
                            result = tem + (StrCongeal.A) + comVal;
                            break;
                        case DateCompare.UnEqual:
                            result = tem + StrCongeal.UnEqual + comVal;
                            break;
                        case DateCompare.StartsWith:
                            result = tem + (IncludeLow ? StrCongeal.Eb : StrCongeal.LowExclusive) + comValLow;
                            break;
                        case DateCompare.Contains:
                            // Contains prints the type name, the low date, a marker chosen by
                            // IncludeLow, the Bind name, a marker chosen by IncludeTop, then the
                            // top date.
                            result = msg + StrCongeal.IO + comValLow + (IncludeLow ? StrCongeal.RangeInclusive : StrCongeal.Ex) + StrCongeal.S + Bind + (IncludeTop ? StrCongeal.RangeInclusive : StrCongeal.Ex) + comValTop;
                            break;
                        case DateCompare.EndsWith:
                            result = tem + (IncludeTop ? StrCongeal.RangeInclusive : StrCongeal.Ex) + comValTop;
                            break;
                        default:
                            // A Compare value with no case here throws a plain Exception whose
                            // message is StrCongeal.qcx.
                            throw new Exception(StrCongeal.qcx);
                    }
                }
            }
            return result;
        }

        #endregion

        #region 执行查询判定

        /// <summary>
        /// 判定某个值是否符合本查询条件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public override bool QueryValue(object value)
        {
            bool result;
            // A disabled node accepts every value, so it never filters anything out.
            if (!Enabled)
            {
                result = true;
            }
            else
            {
                // Unboxing requires a boxed DateTime: null throws NullReferenceException and any
                // other type throws InvalidCastException.
                var val = (DateTime)value;
                if (Compare == DateCompare.CompareByNow)
                {
                    // Today's local midnight is read once, so every relative case in this call
                    // works from the same day.
                    var now = DateTime.Now.Date;
                    switch (CompareByNow)
                    {
                        #region NOW
                        case DateCompareByNow.Today://今天
                            // Comparing val.Date ignores the time of day, so any moment today
                            // matches.
                            result = val.Date == now;
                            return result;
                        case DateCompareByNow.Yesterday:// 昨天
                            result = val.Date == now.AddDays(-1);
                            return result;
                        case DateCompareByNow.ThisWeek:// 本周
                            // The week is delegated to a temporary Contains node with IncludeLow
                            // true and IncludeTop left false. It spans from
                            // getFirstDateOfWeek(now) up to, but not including, getFirstDateOfWeek
                            // of the date seven days later.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfWeek(now),
                                CompareValueTop = getFirstDateOfWeek(now.AddDays(7))
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.LastWeek:// 上周
                            // Same shape shifted back seven days; the top is this week's first
                            // date and is excluded, so no day of the current week matches.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfWeek(now.AddDays(-7)),
                                CompareValueTop = getFirstDateOfWeek(now)
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.ThisMonth:// 本月
                            // For example, with now in the middle of a month, the low is
                            // getFirstDateOfMonth(now) and the excluded top is getFirstDateOfMonth
                            // of the same day a month later.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfMonth(now),
                                CompareValueTop = getFirstDateOfMonth(now.AddMonths(1))
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.LastMonth:// 上月
                            // Previous-month range; its excluded top equals ThisMonth's low, so
                            // the two ranges do not overlap.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfMonth(now.AddMonths(-1)),
                                CompareValueTop = getFirstDateOfMonth(now)
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.ThisYear:// 今年
                            // Year analogue of ThisMonth, bounded by getFirstDateOfYear of now and
                            // of now plus one year.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfYear(now),
                                CompareValueTop = getFirstDateOfYear(now.AddYears(1))
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.LastYear:// 去年
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.Contains,
                                IncludeLow = true,
                                CompareValueLow = getFirstDateOfYear(now.AddYears(-1)),
                                CompareValueTop = getFirstDateOfYear(now)
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.ForAWeek:// 近一周
                            // StartsWith with IncludeLow accepts any value on or after the date
                            // seven days before today; there is no upper bound, so future dates
                            // also match.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.StartsWith,
                                IncludeLow = true,
                                CompareValueLow = now.AddDays(-7),
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.ForAMonth:// 近一月
                            // AddMonths clamps to the end of a shorter month, so from the 31st the
                            // lower bound becomes the last day of the previous month.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.StartsWith,
                                IncludeLow = true,
                                CompareValueLow = now.AddMonths(-1),
                            }.QueryValue(value);
                            return result;
                        case DateCompareByNow.ForAYear:// 近一年
                            // Same open-ended pattern as ForAWeek, reaching back one calendar
                            // year.
                            result = new WhereNodeDate()
                            {
                                Compare = DateCompare.StartsWith,
                                IncludeLow = true,
                                CompareValueLow = now.AddYears(-1),
                            }.QueryValue(value);
                            return result;
                        default:
                            // Each relative case returns directly, so control reaches the absolute
                            // switch below only when Compare is not CompareByNow.
                            throw new Exception(StrCongeal.qcx);
                            #endregion
                    }
                }
                // Absolute tests: Equal and UnEqual read only CompareValue, and the other three
                // read only the Low and Top values and their flags.
                switch (Compare)
                {
                    #region NORMAL
                    case DateCompare.Equal:
                        result = val == CompareValue;
                        break;
                    case DateCompare.UnEqual:
                        result = val != CompareValue;
                        break;
                    case DateCompare.StartsWith:
                        // The value passes when it is strictly after the low, or equal to it with
                        // IncludeLow set.
                        result = val > CompareValueLow || IncludeLow && val == CompareValueLow;
                        break;
                    case DateCompare.Contains:
                        // Both halves must hold. For example, with IncludeLow true and IncludeTop
                        // false, a value equal to the top fails the second half.
                        result = (val > CompareValueLow || IncludeLow && val == CompareValueLow) &&
                                 (val < CompareValueTop || IncludeTop && val == CompareValueTop);
                        break;
                    case DateCompare.EndsWith:
                        // Mirror of StartsWith on the upper bound, using IncludeTop.
                        result = val < CompareValueTop || IncludeTop && val == CompareValueTop;
                        break;
                    default:
                        throw new Exception(StrCongeal.qcx);
                        #endregion
                }
            }
            return result;
        }

        #endregion

        #region 拼接SQL语句 - public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldInfo, IList<KeyValue<string, object>> paras)

        /// <summary>
        /// 拼接SQL语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, System.Collections.Generic.IList<KeyValue<string, object>> paras)
        {
            // A missing Bind or a disabled node yields null, and nothing is added to paras.
            if (string.IsNullOrEmpty(Bind) || !Enabled) return null;
            else return BuildDateWhere(this, dbInfo, bindToFieldName, paras);
        }

        #endregion

        #region 静态方法

        #region BuildDateWhere

        /// <summary>
        /// 通过条件字符串数组返回生成的SQL脚本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string BuildDateWhere(WhereNodeDate where, IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldInfo,
            System.Collections.Generic.IList<KeyValue<string, object>> paras)
        {
            // Relative periods are resolved to concrete dates here; every other Compare value goes
            // to BuildDateWhere_Absolute.
            if (where.Compare == DateCompare.CompareByNow)
            {
                // IdentityInfo takes the dialect, Bind, mapping delegate and the parameter list,
                // and supplies the FieldName, ParaName and ParaIdentity used below.
                var identity = new IdentityInfo(dbInfo, where.Bind, bindToFieldInfo, paras);
                // The parameter values are fixed from today's local date at the moment the SQL is
                // built.
                var cmpVal = DateTime.Now.Date;
                switch (where.CompareByNow)
                {
                    #region NORMAL

                    // The rolling periods add one parameter under the plain ParaName and return
                    // early, so the next switch handles only the calendar periods.
                    case DateCompareByNow.ForAWeek:
                        paras.Add(new KeyValue<string, object>(identity.ParaName, cmpVal.AddDays(-7)));
                        return string.Concat(identity.FieldName, StrCongeal.Eb, identity.ParaIdentity);
                    case DateCompareByNow.ForAMonth:
                        paras.Add(new KeyValue<string, object>(identity.ParaName, cmpVal.AddMonths(-1)));
                        return string.Concat(identity.FieldName, StrCongeal.Eb, identity.ParaIdentity);
                    case DateCompareByNow.ForAYear:
                        paras.Add(new KeyValue<string, object>(identity.ParaName, cmpVal.AddYears(-1)));
                        return string.Concat(identity.FieldName, StrCongeal.Eb, identity.ParaIdentity);

                        #endregion
                }
                // Both values are overwritten by every case that does not throw.
                var lowBegin = default(DateTime);
                var topEnd = default(DateTime);
                switch (where.CompareByNow)
                {
                    #region NOW

                    case DateCompareByNow.Today:
                        lowBegin = cmpVal;
                        // Today spans from today's midnight to tomorrow's midnight.
                        topEnd = cmpVal.AddDays(1);
                        break;
                    case DateCompareByNow.Yesterday:
                        lowBegin = cmpVal.AddDays(-1);
                        topEnd = cmpVal;
                        break;
                    case DateCompareByNow.ThisWeek:
                        lowBegin = getFirstDateOfWeek(cmpVal);
                        // The end is the day after getLastDateOfWeek(cmpVal), so the last day of
                        // the week is covered in full.
                        topEnd = getLastDateOfWeek(cmpVal).AddDays(1);
                        break;
                    case DateCompareByNow.LastWeek:
                        lowBegin = getFirstDateOfWeek(cmpVal.AddDays(-7));
                        // Both bounds are computed from the date seven days back, so they describe
                        // the week containing that date.
                        topEnd = getLastDateOfWeek(cmpVal.AddDays(-7)).AddDays(1);
                        break;
                    case DateCompareByNow.ThisMonth:
                        lowBegin = getFirstDateOfMonth(cmpVal);
                        topEnd = getLastDateOfMonth(cmpVal).AddDays(1);
                        break;
                    case DateCompareByNow.LastMonth:
                        lowBegin = getFirstDateOfMonth(cmpVal.AddMonths(-1));
                        // Both bounds come from the same date one month back, keeping the start
                        // and end in the same month.
                        topEnd = getLastDateOfMonth(cmpVal.AddMonths(-1)).AddDays(1);
                        break;
                    case DateCompareByNow.ThisYear:
                        lowBegin = getFirstDateOfYear(cmpVal);
                        topEnd = getLastDateOfYear(cmpVal).AddDays(1);
                        break;
                    case DateCompareByNow.LastYear:
                        lowBegin = getFirstDateOfYear(cmpVal.AddYears(-1));
                        topEnd = getLastDateOfYear(cmpVal.AddYears(-1)).AddDays(1);
                        break;
                    default:
                        // The unhandled enum value is appended to the StrCongeal.kfw message to
                        // identify it.
                        throw new Exception(StrCongeal.kfw + where.CompareByNow);
                        #endregion
                }
                // The lower bound goes into a parameter named ParaName plus StrCongeal.Ci, and the
                // upper bound into ParaName plus StrCongeal.Cа.
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Ci, lowBegin));
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Cа, topEnd));
                // Builds a two-sided condition on the field from StrCongeal pieces; it has the
                // same shape as the absolute Equal and Contains output.
                return string.Concat(StrCongeal.Fa, identity.FieldName, StrCongeal.Eb, identity.ParaIdentity, StrCongeal.feO, identity.FieldName, StrCongeal.Ex, identity.ParaIdentity, StrCongeal.GN);
            }
            else
            {
                return BuildDateWhere_Absolute(where, dbInfo, bindToFieldInfo, paras);
            }
        }

        #endregion

        #region BuildDateWhere_Absolute

        /// <summary>
        /// 通过条件字符串数组返回生成的SQL脚本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string BuildDateWhere_Absolute(WhereNodeDate where, IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName,
            System.Collections.Generic.IList<KeyValue<string, object>> paras)
        {
            // A single IdentityInfo is created here and shared by all the local functions below
            // through closure capture.
            var identity = new IdentityInfo(dbInfo, where.Bind, bindToFieldName, paras);
            // These locals are assigned inside the local functions, which capture them; each
            // function sets only the bounds it needs.
            var lowBegin = default(DateTime);
            var topEnd = default(DateTime);
            switch (where.Compare)
            {
                #region NORMAL

                case DateCompare.Equal:
                    // Each case returns its local function's result; the default throws with
                    // StrCongeal.kd1 followed by the unhandled Compare value.
                    return BuildDateWhere_Absolute_Eqs();
                case DateCompare.UnEqual:
                    return BuildDateWhere_Absolute_UnEqs();
                case DateCompare.StartsWith:
                    return BuildDateWhere_Absolute_StartsWith();
                case DateCompare.Contains:
                    return BuildDateWhere_Absolute_Contains();
                case DateCompare.EndsWith:
                    return BuildDateWhere_Absolute_EndsWith();
                default:
                    throw new Exception(StrCongeal.kd1 + where.Compare);
                    #endregion
            }

            #region 单元方法

            string BuildDateWhere_Absolute_Eqs()
            {
                // Equality on a day becomes a one-day span, from CompareValue to the next
                // midnight, passed as two suffixed parameters.
                lowBegin = where.CompareValue;
                topEnd = where.CompareValue.AddDays(1);
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Ci, lowBegin));
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Cа, topEnd));
                var sql = StrCongeal.Fa + identity.FieldName + StrCongeal.Eb + identity.ParaIdentity + StrCongeal.feO + identity.FieldName + StrCongeal.Ex + identity.ParaIdentity + StrCongeal.GN;
                // With a dialect flag IsDefaultEqsDBNull and an unset CompareValue (equal to
                // default(DateTime)), the condition is wrapped and a further clause on the same
                // field is appended.
                if (identity.IsDefaultEqsDBNull)
                {
                    if (where.CompareValue.Date == default)
                        return StrCongeal.Fa + sql + StrCongeal.cIr + identity.FieldName + StrCongeal.iO;
                }
                return sql;
            }

            string BuildDateWhere_Absolute_UnEqs()
            {
                // UnEqual adds the same two parameters as Equal but joins them into a different
                // condition.
                lowBegin = where.CompareValue;
                topEnd = where.CompareValue.AddDays(1);
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Ci, lowBegin));
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Cа, topEnd));
                return StrCongeal.Fa + identity.FieldName + StrCongeal.Ex + identity.ParaIdentity + StrCongeal.Ci + StrCongeal.cIr + identity.FieldName + StrCongeal.Eb + identity.ParaIdentity + StrCongeal.GN;
            }

            string BuildDateWhere_Absolute_StartsWith()
            {
                // An exclusive lower bound is moved to the next day: low day D with IncludeLow
                // false gives the parameter D plus one day, and true keeps D.
                lowBegin = where.IncludeLow ? where.CompareValueLow : where.CompareValueLow.AddDays(1);
                paras.Add(new KeyValue<string, object>(identity.ParaName, lowBegin));
                return string.Concat(identity.FieldName, StrCongeal.Eb, identity.ParaIdentity);
            }

            string BuildDateWhere_Absolute_Contains()
            {
                lowBegin = where.IncludeLow ? where.CompareValueLow : where.CompareValueLow.AddDays(1);
                // An inclusive top moves to the next day and an exclusive top stays. For example,
                // low D and top D, both inclusive, give parameters D and D plus one day.
                topEnd = where.IncludeTop ? where.CompareValueTop.AddDays(1) : where.CompareValueTop;
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Ci, lowBegin));
                paras.Add(new KeyValue<string, object>(identity.ParaName + StrCongeal.Cа, topEnd));
                return StrCongeal.Fa + identity.FieldName + StrCongeal.Eb + identity.ParaIdentity + StrCongeal.feO + identity.FieldName + StrCongeal.Ex + identity.ParaIdentity + StrCongeal.GN;
            }

            string BuildDateWhere_Absolute_EndsWith()
            {
                // Uses the same top rule as Contains, but emits one unsuffixed parameter and a
                // single comparison.
                topEnd = where.IncludeTop ? where.CompareValueTop.AddDays(1) : where.CompareValueTop;
                paras.Add(new KeyValue<string, object>(identity.ParaName, topEnd));
                return string.Concat(identity.FieldName, StrCongeal.Ex, identity.ParaIdentity);
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
