/*
 * Filters on whether a string property's value is in, or not in, a list of values. The list can
 * also be set from a comma-separated string. GetSqlWhere turns each value into a numbered
 * parameter, appends it to the shared paras list, and builds the field's IN or NOT IN clause.
 * QueryValue applies the same test in memory to a single row value. Enabled gates both: a disabled
 * node yields no SQL and lets every row pass.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// WhereNode扩展字符串的In查询.
    /// </summary>
    [Serializable()]
    public class WhereNodeStringIn : WhereNodeBase
    {
        #region Property

        /// <summary>
        /// At produces IN. In SQL and ToString, any other value produces NOT IN. Disable turns the
        /// node off, and in QueryValue any value besides At, UnAt and Disable throws.
        /// </summary>
        private AtCompare mCompare;
        private List<string> mCompareValue;

        public AtCompare Compare
        {
            get { return mCompare; }
            set { mCompare = value; }
        }

        /// <summary>
        /// 比较的值.
        /// </summary>
        public List<string> CompareValue
        {
            get { return mCompareValue; }
            set { mCompareValue = value; }
        }

        /// <summary>
        /// 比较的值_字符串表示.
        /// </summary>
        public string CompareValueString
        {
            get
            {
                return ExString.Join<string>(",", CompareValue);
            }
            set
            {
                // The setter replaces the list with a new one instead of clearing the old one, so
                // a list fetched earlier keeps its old contents. Each comma-separated piece is
                // trimmed and empty pieces are dropped: " a, ,b" gives ["a", "b"], and null or
                // empty text gives an empty list.
                CompareValue = new List<string>();
                if (!string.IsNullOrEmpty(value))
                {
                    string[] vArray = value.Split(',');
                    foreach (string v in vArray)
                    {
                        string vNew = v.SafeTrim();
                        if (!string.IsNullOrEmpty(vNew))
                            CompareValue.Add(vNew);
                    }
                }
            }
        }

        #endregion

        #region Get whether enabled

        public override bool Enabled
        {
            get
            {
                if (Compare == AtCompare.Disable)
                    return false;
                // An empty list still counts as enabled, and GetSqlWhere gives that case its own
                // result.
                return CompareValue != null;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// 默认构造.
        /// </summary>
        public WhereNodeStringIn()
            : base()
        {
            CompareValue = new List<string>();
        }

        /// <summary>
        /// 构造.
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="values"></param>
        public WhereNodeStringIn(string bind, params string[] values)
            : base()
        {
            Bind = bind;
            Compare = AtCompare.At;
            // The list is built as a copy of the passed array, so later changes to the array do
            // not reach the node.
            CompareValue = new List<string>(values);
        }

        /// <summary>
        /// 构造.
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="values"></param>
        public WhereNodeStringIn(string bind, IEnumerable<string> values)
            : base()
        {
            Bind = bind;
            Compare = AtCompare.At;
            CompareValue = new List<string>(values);
        }

        public override string ToString()
        {
            if (!Enabled)
                return GetToString_Disable();

            string vStringValue = "";
            foreach (var v in CompareValue)
                vStringValue = (string.IsNullOrEmpty(vStringValue) ? "" : vStringValue + ",") + "\"" + v + "\"";
            return GetToStringDefaultHead()
                + (Compare == AtCompare.At ? " IN" : " NOT IN")
                + "(" + vStringValue + ")";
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

            string vInValues = null;
            int i = 0;
            foreach (var v in CompareValue)
            {
                // Each value gets its own parameter, numbered from 0 by suffix. With ["a", "b"],
                // the clause lists ParaIdentity_0,ParaIdentity_1, and paras gains ParaName_0 = "a"
                // and ParaName_1 = "b".
                string vPara = idInfo.ParaIdentity + "_" + i;
                string vParaName = idInfo.ParaName + "_" + i;
                paras.Add(new KeyValue<string, object>(vParaName, v));
                vInValues = string.IsNullOrEmpty(vInValues) ? vPara : vInValues + "," + vPara;
                i++;
            }
            // With no values the loop leaves vInValues null. IN over an empty set matches nothing,
            // so At returns the always-false 1=2. NOT IN matches everything, so it returns null
            // and adds no condition.
            if (vInValues == null)
                return Compare == AtCompare.At ? "1=2" : null;
            return idInfo.FieldName + (Compare == AtCompare.At ? " IN" : " NOT IN") + "(" + vInValues + ")";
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

            // The cast throws for a non-string value. A null value passes At only if the list
            // holds a null entry.
            string vValue = (string)value;
            switch (Compare)
            {
                case AtCompare.At:
                    return CompareValue.Contains(vValue);
                case AtCompare.UnAt:
                    return !CompareValue.Contains(vValue);
                // Disable never gets here because of the Enabled check above.
                default:
                    throw new Exception(ErrorString.DisableString);
            }
        }
        #endregion
    }
}
