/*
 * Filter node for a numeric column, with the same comparison modes and bound flags as the date
 * node. It produces either a SQL where fragment or an in-memory match result. Unlike the date
 * node, GetSqlWhere writes the decimal values straight into the SQL text as invariant-culture
 * literals and adds nothing to paras. ToString and QueryValue switch on Compare with the same mode
 * meanings. A disabled node gives null SQL and matches every value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    ///  数字节点
    /// </summary>
    [Serializable]
    public class WhereNodeDecimal : WhereNodeBase
    {
        /// <summary>
        ///  使用该节点
        /// </summary>
        public override bool Enabled
        {
            // As with the date node, the node is disabled when Compare sorts at or below
            // Invalid, so the enum order matters.
            get { return Compare > ValueCompare.Invalid; }   // 不是“忽略”比较方式，则为真
        }

        /// <summary>
        ///  比值方式
        /// </summary>
        public ValueCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        ///  待比较的值（当比较方式为 = or &lt;&gt;）
        /// </summary>
        public Decimal CompareValue
        {
            get;
            set;
        }

        /// <summary>
        ///  下限（ 当比较方式为 Contains or StartsWith）
        /// </summary>
        public Decimal CompareValueLow
        {
            get;
            set;
        }

        /// <summary>
        ///  上限（ 当比较方式为 Contains or EndsWith）
        /// </summary>
        public Decimal CompareValueTop
        {
            get;
            set;
        }

        /// <summary>
        /// 是否包含下限
        /// </summary>
        public Boolean IncludeLow
        {
            get;
            set;
        }

        /// <summary>
        /// 是否包含上限
        /// </summary>
        public Boolean IncludeTop
        {
            get;
            set;
        }

        /// <summary>
        /// Compare keeps the enum default, so whether this node is enabled depends on where that
        /// default sorts against Invalid. All numeric values start at 0.
        /// </summary>
        public WhereNodeDecimal() { }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="bind">节点名</param>
        /// <param name="value">值</param>
        public WhereNodeDecimal(String bind, Decimal value)
        {
            this.Bind = bind;
            this.Compare = ValueCompare.Equal;
            this.CompareValue = value;
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="bind">节点名</param>
        /// <param name="low">低值</param>
        /// <param name="top">高值</param>
        public WhereNodeDecimal(String bind, Decimal low, Decimal top)
        {
            this.Bind = bind;
            this.Compare = ValueCompare.Contains;
            this.CompareValueLow   = low;
            this.CompareValueTop   = top;
            // The range form is inclusive at both ends: low 1 and top 5 match every value from 1
            // to 5, including 1 and 5.
            this.IncludeLow = true;
            this.IncludeTop = true;
        }

        public override string ToString()
        {            
            // Disabled nodes return before the switch, so only modes above Invalid reach it.
            if (this.Enabled == false) return GetToString_Disable();
            
            String          type = this.GetType().Name;
            String          head = GetToStringDefaultHead();

            switch (this.Compare)
            {
                case ValueCompare.Equal:
                    {
                        return head + " = " + this.CompareValue;
                    }
                case ValueCompare.UnEqual:
                    {
                        return head + " <> " + this.CompareValue;
                    }
                case ValueCompare.StartsWith:
                    {
                        return head + (this.IncludeLow ? ">=" : ">") + this.CompareValueLow;
                    }
                case ValueCompare.Contains:
                    {
                        // Contains renders as a chained range with the bind name between the
                        // bounds, and it starts from the type name instead of the default head.
                        return type + "[" + this.CompareValueLow + (this.IncludeLow ? "<=" : "<") + " " + this.Bind + (this.IncludeTop ? "<=" : "<") + this.CompareValueTop;
                    }
                case ValueCompare.EndsWith:
                    {
                        return head + (this.IncludeTop ? "<=" : "<") + this.CompareValueTop;
                    }
                default:
                    // Unlike the date node, an enabled mode with no case throws here instead of
                    // falling back to the base string.
                    throw new Exception("无效的值比较方式：");
            }
        }


        /// <summary>
        ///  得到用于过滤的SQL语句中的 Where 部分的，不带 where 关键词
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="bindToFieldName">数据列名的预处理方法</param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public override String GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<String, Object>> paras)
        {
            // With no column name or a disabled node, the method returns null and adds nothing to
            // paras.
            if (String.IsNullOrEmpty(this.Bind) || (!this.Enabled)) return null;

            // Only FieldName and IsDefaultEqsDBNull are read from identity here; no parameter
            // placeholder is used.
            IdentityInfo identity = new IdentityInfo(dbInfo, this.Bind, bindToFieldName, paras);
            
            String sql = null;
            switch (this.Compare)
            {
                case ValueCompare.Equal:
                    {
                        // With IsDefaultEqsDBNull set, a compare value of 0 also matches NULL
                        // rows. For example, 0M with field text F gives (F = 0 or F is null).
                        if (identity.IsDefaultEqsDBNull
                            && this.CompareValue == 0M
                            )
                        {
                            sql = "("
                                +   identity.FieldName + " = " + this.CompareValue.ToString(CultureInfo.InvariantCulture)
                                + " or "
                                +   identity.FieldName + " is null"
                                + ")";
                        }
                        else
                        {
                            // InvariantCulture keeps a dot as the decimal separator whatever the
                            // thread culture, so 1234.5M is written as 1234.5, never 1234,5.
                            sql = identity.FieldName + " = " + this.CompareValue.ToString(CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                case ValueCompare.UnEqual:
                    {
                        sql = identity.FieldName + " <> " + this.CompareValue.ToString(CultureInfo.InvariantCulture);
                        break;
                    }
                case ValueCompare.StartsWith:
                    {
                        sql = identity.FieldName + (this.IncludeLow ? " >= " : " > ") + this.CompareValueLow.ToString(CultureInfo.InvariantCulture);
                        break;
                    }
                case ValueCompare.Contains:
                    {
                        // The range becomes a parenthesised pair of bounds joined by and, so it
                        // stays a single term when joined with other conditions.
                        sql = "(" + identity.FieldName + (this.IncludeLow ? " >= " : " > ") + this.CompareValueLow.ToString(CultureInfo.InvariantCulture)
                            + " and " + identity.FieldName + (this.IncludeTop ? " <= " : " < ") + this.CompareValueTop.ToString(CultureInfo.InvariantCulture) 
                            + ")";
                        break;
                    }
                case ValueCompare.EndsWith:
                    {
                        sql = identity.FieldName + (this.IncludeTop ? " <= " : " < ") + this.CompareValueTop.ToString(CultureInfo.InvariantCulture);
                        break;
                    }
                default:
                    // Enabled modes without a case fail, with the mode name in the message.
                    throw new Exception("无效的值比较方式：" + this.Compare.ToString());
            }
            return sql;
        }

        /// <summary>
        ///  是否查询到指定数据
        /// </summary>
        /// <param name="value">待查询的值</param>
        /// <returns></returns>
        public override Boolean QueryValue(Object value)
        {
            // A disabled node filters nothing, so every value counts as a match.
            if (!this.Enabled) return true;
            
            // Unboxing needs exactly a boxed decimal: a boxed int or double throws
            // InvalidCastException, and null throws NullReferenceException.
            Decimal item = (Decimal)value;
            
            switch (this.Compare)
            {
                case ValueCompare.Equal:
                    {
                        return item == this.CompareValue;
                    }
                case ValueCompare.UnEqual:
                    {
                        return item != this.CompareValue;
                    }
                case ValueCompare.StartsWith:
                    {
                        // With low 10 and IncludeLow false, 10 fails and 10.01 passes; with
                        // IncludeLow true, 10 passes as well.
                        return (item > this.CompareValueLow || (this.IncludeLow && item == this.CompareValueLow));
                    }
                case ValueCompare.Contains:
                    {
                        // Both bounds must hold, so a low above the top matches nothing.
                        return (item > this.CompareValueLow || (this.IncludeLow && item == this.CompareValueLow)) 
                                && (item < this.CompareValueTop || (this.IncludeTop && item == this.CompareValueTop));
                    }
                case ValueCompare.EndsWith:
                    {
                        return (item < this.CompareValueTop || (this.IncludeTop && item == this.CompareValueTop));
                    }
                default:
                    throw new Exception("无效的值比较方式：");
            }
        }
    }
}
