/*
 * Applies one string comparison to several properties at once and matches when any of them
 * matches. Bind holds a comma-separated list of property names. GetSqlWhere reuses a single
 * WhereNodeString with the same Compare and CompareValue, rebinds it to each name, and joins the
 * returned clauses with OR, all adding to the same paras list. QueryValue checks only the single
 * value it is given against CompareValue.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// WhereNode扩展多个属性的字符串查询,任一属性符合即可.
    /// </summary>
    [Serializable()]
    public class WhereNodeStringMultiattribute : WhereNodeBase
    {
        #region Property

        private string mCompareValue;
        private StringCompare mCompare;

        /// <summary>
        /// 比较的值
        /// </summary>
        public string CompareValue
        {
            get { return mCompareValue; }
            set { mCompareValue = value; }
        }

        // 比较的方法
        public StringCompare Compare
        {
            get { return mCompare; }
            set { mCompare = value; }
        }

        public override bool Enabled
        {
            get
            {
                if (Compare == StringCompare.Invalid)
                    return false;

                // A null or empty CompareValue disables the node in every mode, including IsNull
                // and IsNotNull, which QueryValue otherwise handles.
                return !string.IsNullOrEmpty(CompareValue);
            }
        }
        #endregion

        #region Method

        public WhereNodeStringMultiattribute()
            : base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bind">绑定的实体的属性</param>
        /// <param name="value">比较的值</param>
        public WhereNodeStringMultiattribute(string bind, string value)
            : base()
        {
            Bind = bind;
            CompareValue = value;
            // 字符串默认比较的方法是相等比较
            Compare = StringCompare.Equal;
        }

        public override string ToString()
        {
            if (!Enabled)
                return GetToString_Disable();

            switch (Compare)
            {
                case StringCompare.Equal:
                    return GetToStringDefaultHead() + " == \"" + CompareValue + "\"";
                case StringCompare.Contains:
                    return GetToStringDefaultHead() + " Like \"%" + CompareValue + "%\"";
                case StringCompare.UnEqual:
                    return GetToStringDefaultHead() + " != \"" + CompareValue + "\"";
                case StringCompare.StartsWith:
                    return GetToStringDefaultHead() + " Like \"" + CompareValue + "%\"";
                case StringCompare.EndsWith:
                    return GetToStringDefaultHead() + " Like \"%" + CompareValue + "\"";
            }
            // IsNull, IsNotNull and any other mode without a case above throw here.
            throw new Exception(ErrorString.DisableString);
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

            // For example, Bind "Name, Code" gives (clauseA OR clauseB), where each clause is
            // whatever WhereNodeString returns for that property. Blank names from doubled or
            // trailing commas are skipped.
            string[] bindArray = Bind.Split(',');

            // One node serves every property. Only Bind changes between calls, so each clause uses
            // the same Compare and CompareValue.
            var vNodeStr = new WhereNodeString()
            {
                Compare = Compare,
                CompareValue = CompareValue
            };

            int vCount = 0;
            string vResult = null;
            foreach (var v in bindArray)
            {
                string vBind = v.Trim();
                if (!string.IsNullOrEmpty(vBind))
                {
                    vCount++;
                    // Before the first clause vResult is null, and appending to null in C# yields
                    // just the appended text, so no leading OR appears. Every later clause gets
                    // the separator first.
                    vResult = string.IsNullOrEmpty(vResult) ? null : vResult + " OR ";
                    vNodeStr.Bind = vBind;
                    vResult += vNodeStr.GetSqlWhere(dbInfo, bindToFieldName, paras);
                }
            }
            // Parentheses are added only when more than one property was used, so the OR group
            // acts as one term inside a larger WHERE. A single property returns its clause bare,
            // and a Bind made only of commas returns null.
            if (vCount > 1)
                vResult = "(" + vResult + ")";
            return vResult;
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

            // A non-string value makes this cast throw.
            string vValue = (string)value;
            switch (Compare)
            {
                case StringCompare.Equal:
                    return vValue == CompareValue;
                case StringCompare.Contains:
                    // As with SQL LIKE, this checks whether the row value contains CompareValue.
                    // The same applies to StartsWith and EndsWith below.
                    return vValue == CompareValue || (CompareValue != null && vValue != null && vValue.Contains(CompareValue));
                case StringCompare.UnEqual:
                    return vValue != CompareValue;
                case StringCompare.StartsWith:
                    return vValue == CompareValue || (CompareValue != null && vValue != null && vValue.StartsWith(CompareValue));
                case StringCompare.EndsWith:
                    return vValue == CompareValue || (CompareValue != null && vValue != null && vValue.EndsWith(CompareValue));
                // IsNull and IsNotNull are reached only when CompareValue is non-empty. Otherwise
                // Enabled is false and every row has already passed.
                case StringCompare.IsNull:
                    return vValue == null;
                case StringCompare.IsNotNull:
                    return vValue != null;
            }
            throw new Exception(ErrorString.DisableString);
        }
        #endregion
    }
}
