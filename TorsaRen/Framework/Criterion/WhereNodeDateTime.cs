/*
 * Filter node for a date column. It holds a comparison mode and either one exact value or a low
 * and/or high bound, and turns them into a parameterised SQL where fragment (GetSqlWhere) or an
 * in-memory test (QueryValue). Both paths switch on Compare with the same meaning per mode: Equal
 * and UnEqual use CompareValue, StartsWith is a lower bound only, EndsWith an upper bound only,
 * and Contains a range using both bounds. IncludeLow and IncludeTop choose between inclusive and
 * strict comparison. A disabled node yields null SQL and matches every value.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    ///  日期节点
    /// </summary>
    public class WhereNodeDateTime : WhereNodeBase
    {
        /// <summary>
        ///  使用该节点
        /// </summary>
        public override bool Enabled
        {
            // Enabled is decided only by where Compare sits in the enum order; any member ordered
            // at or below Invalid disables the node, so new members must be added after
            // Invalid to take effect.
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
        public DateTime CompareValue
        {
            get;
            set;
        }

        /// <summary>
        ///  下限（ 当比较方式为 Contains or StartsWith）
        /// </summary>
        public System.DateTime CompareValueLow
        {
            get;
            set;
        }

        /// <summary>
        ///  上限（ 当比较方式为 Contains or EndsWith）
        /// </summary>
        public System.DateTime CompareValueTop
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
        /// Compare starts at the enum default, so this node is enabled only if that default sorts
        /// above Invalid.
        /// </summary>
        public WhereNodeDateTime() { }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="bind">节点名</param>
        /// <param name="value">值</param>
        public WhereNodeDateTime(String bind, DateTime value)
        {
            this.Bind           = bind;
            // The single-value form sets Equal, so the node is enabled. The bounds and Include
            // flags stay at their defaults, which Equal never reads.
            this.Compare        = ValueCompare.Equal;
            this.CompareValue   = value;
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="bind">节点名</param>
        /// <param name="low">低值</param>
        /// <param name="top">高值</param>
        public WhereNodeDateTime(String bind, DateTime low, DateTime top)
        {
            this.Bind           = bind;
            this.Compare        = ValueCompare.Contains;
            this.CompareValueLow= low;
            this.CompareValueTop= top;
            // The range form is inclusive at both ends: low L and top T match L and T themselves.
            // Set IncludeLow or IncludeTop to false afterwards for a strict bound.
            this.IncludeLow     = true;
            this.IncludeTop     = true;
        }

        public override string ToString()
        {            
            // Disabled nodes return before Compare is inspected, so the switch below only sees
            // modes above Invalid.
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
                        // bounds, and it starts from the type name rather than the default head.
                        return type + "[" + this.CompareValueLow + (this.IncludeLow ? "<=" : "<") + " " + this.Bind + (this.IncludeTop ? "<=" : "<") + this.CompareValueTop;
                    }
                case ValueCompare.EndsWith:
                    {
                        return head + (this.IncludeTop ? "<=" : "<") + this.CompareValueTop;
                    }
            }

            // This is reached for an enabled Compare value that has no case above. It falls back
            // to the object's default string instead of throwing as GetSqlWhere does.
            return base.ToString();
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

            // Every branch below adds a parameter under identity.ParaName and refers to it in the
            // SQL through identity.ParaIdentity, with identity.FieldName as the column text.
            IdentityInfo identity = new IdentityInfo(dbInfo, this.Bind, bindToFieldName, paras);

            String sql = null;
            switch (this.Compare)
            {
                case ValueCompare.Equal:
                    {
                        // The parameter is added before the branch because both SQL forms below
                        // use the same placeholder.
                        paras.Add(new KeyValue<String, Object>(identity.ParaName, this.CompareValue));
                        // When IsDefaultEqsDBNull is set and the value is default(DateTime), i.e.
                        // DateTime.MinValue, NULL rows match as well. Any other value gives a
                        // plain equality.
                        if (identity.IsDefaultEqsDBNull
                            && this.CompareValue == default(DateTime)
                            )
                        {
                            sql = "("
                                +   identity.FieldName + " = " + identity.ParaIdentity
                                + " or "
                                +   identity.FieldName + " is null"
                                + ")";
                        }
                        else
                        {
                            sql = identity.FieldName + " = " + identity.ParaIdentity;
                        }
                        break;
                    }
                case ValueCompare.UnEqual:
                    {
                        paras.Add(new KeyValue<String, Object>(identity.ParaName, this.CompareValue));
                        sql = identity.FieldName + " <> " + identity.ParaIdentity;
                        break;
                    }
                case ValueCompare.StartsWith:
                    {
                        paras.Add(new KeyValue<String, Object>(identity.ParaName, this.CompareValueLow));
                        // Lower bound only: IncludeLow picks >= over >.
                        sql = identity.FieldName + ((this.IncludeLow ?" >= " : " > ") + identity.ParaIdentity);
                        break;
                    }
                case ValueCompare.Contains:
                    {
                        // Two parameters are needed, so ParaName gets the suffixes _low and _high,
                        // and the SQL appends the same suffixes to ParaIdentity so each
                        // placeholder pairs with its parameter. For example, ParaName p gives
                        // parameters p_low and p_high.
                        paras.Add(new KeyValue<String, Object>(identity.ParaName + "_low", this.CompareValueLow));
                        paras.Add(new KeyValue<String, Object>(identity.ParaName + "_high", this.CompareValueTop));
                        sql = "("
                            + identity.FieldName + ((this.IncludeLow ? " >= " : " > ") + identity.ParaIdentity + "_low")
                            + " and "
                            + identity.FieldName + ((this.IncludeTop ? " <= " : " < ") + identity.ParaIdentity + "_high")
                            + ")";
                        break;
                    }
                case ValueCompare.EndsWith:
                    {
                        paras.Add(new KeyValue<String, Object>(identity.ParaName, this.CompareValueTop));
                        sql = identity.FieldName + ((this.IncludeTop ? " <= " : " < ") + identity.ParaIdentity);
                        break;
                    }
                default:
                    // Enabled modes without a case here fail, with the mode name in the message.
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

            // Unboxing needs a boxed DateTime: null throws NullReferenceException and any other
            // type throws InvalidCastException.
            DateTime item = (DateTime)value;

            Boolean IsData;
            switch (this.Compare)
            {
                case ValueCompare.Equal:
                    {
                        IsData = item == this.CompareValue;
                        break;
                    }
                case ValueCompare.UnEqual:
                    {
                        IsData = item != this.CompareValue;
                        break;
                    }
                case ValueCompare.StartsWith:
                    {
                        // This mirrors the SQL >= / > choice: a value equal to the bound counts
                        // only when IncludeLow is true.
                        IsData = (item > this.CompareValueLow || (this.IncludeLow && item == this.CompareValueLow));
                        break;
                    }
                case ValueCompare.Contains:
                    {
                        // Both bounds must hold, so if CompareValueLow is later than
                        // CompareValueTop, nothing matches.
                        IsData = (item > this.CompareValueLow || (this.IncludeLow && item == this.CompareValueLow))
                                && (item < this.CompareValueTop || (this.IncludeTop && item == this.CompareValueTop));
                        break;
                    }
                case ValueCompare.EndsWith:
                    {
                        IsData = (item < this.CompareValueTop || (this.IncludeTop && item == this.CompareValueTop));
                        break;
                    }
                default:
                    throw new Exception("无效的值比较方式：");
            }
            return IsData;
        }
    }
}
