/*
 * Defines a filter node that matches hierarchical codes by prefix: a value either equals the
 * comparison code, starts with it, or does not start with it. One node gives three outputs: a
 * readable text via ToString, a parameterized SQL fragment via GetSqlWhere that appends its
 * parameter to the shared paras list, and an in-memory test via QueryValue. A node whose
 * comparison is Invalid or whose value is empty is disabled: it gives null SQL and matches every
 * value.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework;
using TorsaRen.Extend;
using TorsaRen.DB;
namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 树形编码比较
    /// </summary>
    public enum TreeCodeCompare
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Invalid,
        /// <summary>
        /// 相等
        /// </summary>
        Equal,
        /// <summary>
        /// 包含
        /// </summary>
        Include,
        /// <summary>
        /// 不包含
        /// </summary>
        UnInclude,
    }
    /// <summary>
    /// Include and UnInclude treat CompareValue as a prefix, e.g. with CompareValue "0102" the code
    /// "010203" is included and "0103" is not.
    /// </summary>
    [Serializable]
    public class WhereNodeTreeCode : WhereNodeBase
    {
        public TreeCodeCompare Compare{get;set;}
        public string CompareValue { get; set; }
        /// <summary>
        /// Both a real comparison and a non-empty value are required, so an empty CompareValue
        /// disables the node rather than producing a bare like '%' condition.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (Compare != TreeCodeCompare.Invalid)
                    return !string.IsNullOrEmpty(CompareValue);
                else return false;
            }
        }
        public WhereNodeTreeCode()
        {
        }
        /// <summary>
        /// Defaults to Include, so this constructor builds a starts-with-prefix filter.
        /// </summary>
        public WhereNodeTreeCode(string bind, string value)
        {
            Bind=bind;
            Compare = TreeCodeCompare.Include;
            CompareValue = value;
        }
        public override string ToString()
        {
            if (Enabled)
            {
                string retVal;
                switch (Compare)
                {
                    case TreeCodeCompare.Equal:
                        // Display text only: the value is written inline in quotes here, while
                        // GetSqlWhere binds it as a parameter.
                        retVal = GetToStringDefaultHead() + "='" + CompareValue + "'";
                        break;
                    case TreeCodeCompare.Include:
                        // The trailing % expresses the prefix match, e.g. CompareValue "01" gives
                        // like '01%'.
                        retVal = GetToStringDefaultHead() + " like '" + CompareValue + "%'";
                        break;
                    case TreeCodeCompare.UnInclude:
                        retVal = GetToStringDefaultHead() + " not like '" + CompareValue + "%'";
                        break;
                    default:
                        throw new Exception("未知的情况");
                }
                return retVal;
            }
            else return GetToString_Disable();
        }
        /// <summary>
        /// 取Sql条件句子
        /// </summary>
        /// <returns></returns>
        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            string retVal;
            // Null means no condition, returned when the node is unbound or disabled.
            if (string.IsNullOrEmpty(Bind) || !Enabled)
            {
                retVal = null;
            }
            else
            {
                // IdentityInfo resolves the bound name to a field name plus a parameter name and
                // placeholder; it is given paras before this node adds its own entry.
                IdentityInfo identityInfo = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);
                switch (Compare)
                {
                    case TreeCodeCompare.Equal:
                        // Each enabled case adds exactly one entry to paras under ParaName,
                        // matching the placeholder used in the returned fragment.
                        paras.Add(new KeyValue<string, object>(identityInfo.ParaName, CompareValue));
                        retVal = identityInfo.FieldName + "=" + identityInfo.ParaIdentity;
                        break;
                    case TreeCodeCompare.Include:
                        // The % wildcard goes into the parameter value, not the SQL text, e.g.
                        // "0102" is bound as "0102%".
                        paras.Add(new KeyValue<string, object>(identityInfo.ParaName, CompareValue + "%"));
                        retVal = identityInfo.FieldName + " like " + identityInfo.ParaIdentity;
                        break;
                    case TreeCodeCompare.UnInclude:
                        paras.Add(new KeyValue<string, object>(identityInfo.ParaName, CompareValue + "%"));
                        // The negation is placed in front of the whole comparison, giving "not
                        // <field> like <placeholder>".
                        retVal = "not " + identityInfo.FieldName + " like " + identityInfo.ParaIdentity;
                        break;
                    default:
                        throw new Exception("未知值:" + Compare);
                }
            }
            return retVal;
        }
        public override bool QueryValue(object value)
        {
            bool retVal;
            // A disabled node accepts every value.
            if (!Enabled) retVal = true;
            else
            {
                // The value must be a string or null, or the cast throws; null fails Equal and
                // Include and passes UnInclude.
                string svalue = (string)value;
                switch (Compare)
                {
                    case TreeCodeCompare.Equal:
                        retVal = svalue == CompareValue;
                        break;
                    case TreeCodeCompare.Include:
                        // E.g. CompareValue "01" gives true for "0105" and false for "0201".
                        retVal = svalue != null && svalue.StartsWith(CompareValue);
                        break;
                    case TreeCodeCompare.UnInclude:
                        retVal = svalue == null || !svalue.StartsWith(CompareValue);
                        break;
                    default: throw new Exception("未知的情况");
                }
            }
            return retVal;
        }
    }
}
