/*
 * Compares a bound string field by equality, inequality, substring, prefix or suffix, or tests for
 * null-or-empty. For `GetSqlWhere`, the comparison value goes into `paras` under `info.ParaName`
 * and the SQL refers to it through `info.ParaIdentity`. The '%' wildcards for like are added to
 * the parameter value, not to the SQL text. `QueryValue` repeats these tests on an in-memory
 * value, but its null checks look only at null references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.Criterion
{
    [Serializable]
    public class WhereNodeString : WhereNodeBase
    {
        private StringCompare compare;
        public StringCompare Compare
        {
            get { return compare; }
            set { compare = value; }
        }

        private string compareValue;
        public string CompareValue
        {
            get { return compareValue; }
            set { compareValue = value; }
        }

        public override bool Enabled
        {
            get
            {
                // IsNull, IsNotNull, Equal and UnEqual stay enabled whatever `CompareValue` holds,
                // so comparing with null or "" is a real condition. Invalid is always disabled.
                // The like-style modes need a non-empty value.
                if (Compare == StringCompare.IsNull || Compare == StringCompare.IsNotNull)
                    return true;
                else if (Compare == StringCompare.Invalid)
                    return false;
                else if (Compare == StringCompare.Equal || Compare == StringCompare.UnEqual)
                    return true;
                else
                    return !string.IsNullOrEmpty(CompareValue);
            }
        }


        /// <summary>
        /// 创建一个WhereNode_String的新实例。
        /// </summary>
        public WhereNodeString() : base() { }
        public WhereNodeString(string bind, string value)
        {
            Bind = bind;
            this.Compare = StringCompare.Equal;
            this.CompareValue = value;
        }

        public override string ToString()
        {
            if (!Enabled)
                return GetToString_Disable();

            switch (Compare)
            {
                case StringCompare.Equal:
                    // The quotes are for display only; `CompareValue` is not escaped here.
                    return GetToStringDefaultHead() + "==\"" + CompareValue + "\"";
                case StringCompare.Contains:
                    return GetToStringDefaultHead() + " like \"%" + CompareValue + "%\"";
                case StringCompare.UnEqual:
                    return GetToStringDefaultHead() + "<>\"" + CompareValue + "\"";
                case StringCompare.StartsWith:
                    return GetToStringDefaultHead() + " like \"" + CompareValue + "%\"";
                case StringCompare.EndsWith:
                    return GetToStringDefaultHead() + " like \"%" + CompareValue + "\"";
                case StringCompare.IsNull:
                    return GetToStringDefaultHead() + ":为空String/Null";
                case StringCompare.IsNotNull:
                    return GetToStringDefaultHead() + ":非空String/Null";
                default:
                    throw new Exception(BugCodePrefix + "无法解析的比较方法");
            }
        }


        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (string.IsNullOrEmpty(Bind) || !Enabled) return null;

            IdentityInfo info = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);

            switch (Compare)
            {
                case StringCompare.Equal:
                    // Every call adds one parameter before returning the clause, so calling this
                    // twice adds two entries.
                    paras.Add(new KeyValue<string, object>(info.ParaName, CompareValue));
                    // When `info.IsDefaultEqsDBNull` is set and the value is null or "", rows
                    // whose column is null also match.
                    if (info.IsDefaultEqsDBNull && string.IsNullOrEmpty(CompareValue))
                        return "(" + info.FieldName + "=" + info.ParaIdentity + " or " + info.FieldName + " is null)";
                    return info.FieldName + "=" + info.ParaIdentity;
                case StringCompare.Contains:
                    // A value of "ab" is sent as the parameter "%ab%". StartsWith below gives
                    // "ab%" and EndsWith gives "%ab".
                    paras.Add(new KeyValue<string, object>(info.ParaName, "%" + CompareValue + "%"));
                    return info.FieldName + " like " + info.ParaIdentity;
                case StringCompare.UnEqual:
                    paras.Add(new KeyValue<string, object>(info.ParaName, CompareValue));
                    return info.FieldName + "<>" + info.ParaIdentity;
                case StringCompare.StartsWith:
                    paras.Add(new KeyValue<string, object>(info.ParaName, CompareValue + "%"));
                    return info.FieldName + " like " + info.ParaIdentity;
                case StringCompare.EndsWith:
                    paras.Add(new KeyValue<string, object>(info.ParaName, "%" + CompareValue));
                    return info.FieldName + " like " + info.ParaIdentity;
                case StringCompare.IsNull:
                    // In SQL, IsNull also matches empty text, and IsNotNull excludes it. No
                    // parameter is added.
                    return "(" + info.FieldName + " is null or " + info.FieldName + "='')";
                case StringCompare.IsNotNull:
                    return "(" + info.FieldName + " is not null and " + info.FieldName + "<>'')";
                default:
                    throw new Exception(BugCodePrefix + "无法解析的比较方法类型：" + Compare);
            }
        }


        public override bool QueryValue(object value)
        {
            bool result;
            if (!Enabled)
                result = true;
            else
            {
                // A null value casts without error. A value that is not a string throws
                // `InvalidCastException`.
                string str = (string)value;
                switch (Compare)
                {
                    case StringCompare.Equal:
                        result = str == CompareValue;
                        break;
                    case StringCompare.Contains:
                        // When both strings are equal, including both null, the test passes before
                        // the substring check. StartsWith and EndsWith below follow the same rule.
                        result = str == CompareValue || (CompareValue != null && str != null && str.Contains(CompareValue));
                        break;
                    case StringCompare.UnEqual:
                        result = str != CompareValue;
                        break;
                    case StringCompare.StartsWith:
                        result = str == CompareValue || (CompareValue != null && str != null && str.StartsWith(CompareValue));
                        break;
                    case StringCompare.EndsWith:
                        result = str == CompareValue || (CompareValue != null && str != null && str.EndsWith(CompareValue));
                        break;
                    case StringCompare.IsNull:
                        // Unlike the SQL branch, "" does not count as null here.
                        result = str == null;
                        break;
                    case StringCompare.IsNotNull:
                        result = str != null;
                        break;
                    default:
                        // Any other `Compare` value throws.
                        throw new Exception(BugCodePrefix + "无法解析的比较方法");
                }
            }

            return result;
        }
    }
}
