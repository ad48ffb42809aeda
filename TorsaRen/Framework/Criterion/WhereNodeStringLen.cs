/*
 * Filters rows by the character length of a string property, either against one exact value or
 * against a lower bound, an upper bound, or both. Compare picks which fields take part: Equal and
 * UnEqual use CompareValue, StartsWith uses only the low bound, EndsWith only the top bound, and
 * Contains both. IncludeLow and IncludeTop choose between inclusive and strict comparison.
 * GetSqlWhere emits the test on the dialect's length function applied to the mapped field, and
 * QueryValue repeats it in memory on one value.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// WhereNode扩展字符串长度的查询.
    /// 可以进行长度的匹配比较、范围查询.
    /// </summary>
    [Serializable()]
    public class WhereNodeStringLen : WhereNodeBase
    {
        #region Property

        private ValueCompare mCompare;
        private long mCompareValue;
        /// <summary>
        /// The two bounds are not checked against each other. If the low bound is above the top
        /// bound, Contains matches nothing, both in SQL and in QueryValue.
        /// </summary>
        private long mCompareValueLow;
        private long mCompareValueTop;
        private bool mIncludeLow;
        private bool mIncludeTop;

        public override bool Enabled
        {
            get
            {
                if (Compare == ValueCompare.Invalid)
                    return false;

                // Only CompareValue is tested here, even in the range modes that never read it.
                // Its default of 0 therefore leaves range nodes enabled, while a negative value
                // disables every mode.
                return CompareValue >= 0;
            }
        }

        public ValueCompare Compare
        {
            get { return mCompare; }
            set { mCompare = value; }
        }

        /// <summary>
        /// 比较的值
        /// </summary>
        public long CompareValue
        {
            get { return mCompareValue; }
            set { mCompareValue = value; }
        }

        /// <summary>
        /// 比较的值_低
        /// </summary>
        public long CompareValueLow
        {
            get { return mCompareValueLow; }
            set { mCompareValueLow = value; }
        }

        /// <summary>
        /// 比较的值_高
        /// </summary>
        public long CompareValueTop
        {
            get { return mCompareValueTop; }
            set { mCompareValueTop = value; }
        }

        /// <summary>
        /// 是否包含比较的低端
        /// </summary>
        public bool IncludeLow
        {
            set { mIncludeLow = value; }
            get { return mIncludeLow; }
        }

        /// <summary>
        /// 是否包含比较的高端
        /// </summary>
        public bool IncludeTop
        {
            set { mIncludeTop = value; }
            get { return mIncludeTop; }
        }

        #endregion

        #region Method

        public WhereNodeStringLen()
            : base()
        {
        }

        /// <summary>
        /// 表示该字段等于CompareValue
        /// </summary>
        public WhereNodeStringLen(string bind, int length)
            : base()
        {
            Bind = bind;
            Compare = ValueCompare.Equal;
            CompareValue = length;
        }

        public override string ToString()
        {
            if (!Enabled)
                return GetToString_Disable();

            // vName is used only by the Contains text, which names Bind directly instead of using
            // the default head.
            string vName = GetType().Name;
            string vDesValue = GetToStringDefaultHead() + ".Length";
            switch (Compare)
            {
                case ValueCompare.Equal:
                    return vDesValue + "=" + CompareValue;
                case ValueCompare.UnEqual:
                    return vDesValue + "!=" + CompareValue;
                case ValueCompare.StartsWith:
                    return vDesValue + (IncludeLow ? ">=" : ">") + CompareValueLow;
                case ValueCompare.Contains:
                    return vName + "(" + CompareValueLow + (IncludeLow ? "<=" : "<")
                        + Bind + ".Length" + (IncludeTop ? "<=" : "<") + CompareValueTop;
                case ValueCompare.EndsWith:
                    return vDesValue + (IncludeTop ? "<=" : "<") + CompareValueTop;
            }
            return base.ToString();
        }

        /// <summary>
        /// 获得Sql语句中的Where部分
        /// </summary>
        /// <param name="dbInfo">当前连接信息</param>
        /// <param name="bindToFieldName">映射转换的方法</param>
        /// <param name="paras">参数列表</param>
        /// <returns>Sql语句中的Where部分</returns>
        public override string GetSqlWhere(IDbDialect dbInfo,
            DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (string.IsNullOrEmpty(Bind) || !Enabled)
                return null;

            var idInfo = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);
            // The length function name is picked by using the dialect's Kind as an array index.
            // For example, Contains with Low=2, Top=5, IncludeLow=true and IncludeTop=false gives
            // (F(field)>=2 AND F(field)<5), where F is the looked-up name.
            idInfo.FieldName = ExSql.cLengthFunName[(int)dbInfo.Kind] + "(" + idInfo.FieldName + ")";
            switch (Compare)
            {
                case ValueCompare.Equal:
                    // The lengths are written into the SQL as literal numbers rather than being
                    // added to paras.
                    return idInfo.FieldName + "=" + CompareValue;
                case ValueCompare.UnEqual:
                    return idInfo.FieldName + "!=" + CompareValue;
                case ValueCompare.StartsWith:
                    return idInfo.FieldName + (IncludeLow ? ">=" : ">") + CompareValueLow;
                case ValueCompare.Contains:
                    return "(" + idInfo.FieldName + (IncludeLow ? ">=" : ">") + CompareValueLow
                        + " AND " + idInfo.FieldName + (IncludeTop ? "<=" : "<") + CompareValueTop + ")";
                case ValueCompare.EndsWith:
                    return idInfo.FieldName + (IncludeTop ? "<=" : "<") + CompareValueTop;
            }
            // Any mode not listed, such as Invalid after the Enabled check, ends here with the
            // mode appended to the message.
            throw new Exception(ErrorString.DisableString + Compare);
        }

        /// <summary>
        /// 查询数据(包含条件的，不包含值的)
        /// 例如：不仅判断在XXX字段的Where，还判断具体每行的XXX字段的值
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>符合条件则返回true</returns>
        public override bool QueryValue(object value)
        {
            if (!Enabled)
                return true;

            // A null or non-string value counts as length 0, so Equal with CompareValue 0 accepts
            // it.
            int vLen = (value as String) == null ? 0 : ((String)value).Length;
            switch (Compare)
            {
                case ValueCompare.Equal:
                    return vLen == CompareValue;
                case ValueCompare.UnEqual:
                    return vLen != CompareValue;
                case ValueCompare.StartsWith:
                    return vLen > CompareValueLow || (IncludeLow && vLen == CompareValueLow);
                case ValueCompare.Contains:
                    // Each bound passes on the strict side or, when included, on equality. With
                    // Low=2, Top=5 and IncludeTop=false, a length of 5 fails, and a length of 2
                    // passes only when IncludeLow is true.
                    return (vLen > CompareValueLow || (IncludeLow && vLen == CompareValueLow))
                        && (vLen < CompareValueTop || (IncludeTop && vLen == CompareValueTop));
                case ValueCompare.EndsWith:
                    return vLen < CompareValueTop || (IncludeTop && vLen == CompareValueTop);
            }
            // Only modes outside the five above reach this line, since Invalid already returned
            // true through Enabled.
            throw new Exception(ErrorString.DisableString);
        }
        #endregion
    }
}
