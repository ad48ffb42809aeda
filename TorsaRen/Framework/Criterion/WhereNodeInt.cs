/*
 * Builds comparisons on an integer or enum field in five modes. Equal and UnEqual test
 * CompareValue, StartsWith keeps values above CompareValueLow, EndsWith keeps values below
 * CompareValueTop, and Contains requires both bounds. IncludeLow and IncludeTop decide whether
 * each bound is inclusive. GetSqlWhere turns the mode into parameterised SQL through IdentityInfo
 * and appends the parameters to paras, while QueryValue applies the same rules in memory; the
 * constructors preset Compare and the fields that each mode reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 用于创建存储整形数值的查询条件节点.包含了整数与枚举
    /// </summary>
    [Serializable]
    public class WhereNodeInt : WhereNodeBase
    {
        /// <summary>
        /// 是否可用（该节点已经获得绑定字段及查询值）
        /// </summary>
        public override bool Enabled
        {
            // Only Compare decides this. The values and bounds are not checked, so a node that is
            // enabled with unset bounds compares against 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Compare > ValueCompare.Invalid; }
        }

        #region 获得或设置该节点的查询比较关系

        private ValueCompare _valueCompare;

        /// <summary>
        /// 获得或设置该节点的查询比较关系
        /// </summary>
        public ValueCompare Compare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _valueCompare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _valueCompare = value; }
        }

        #endregion

        #region 获得或设置该节点的查询比较的值

        /// <summary>
        /// Read only by Equal and UnEqual; the bound modes ignore it.
        /// </summary>
        private long _compareValue;

        /// <summary>
        /// 获得或设置该节点的查询比较的值
        /// </summary>
        public long CompareValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _compareValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _compareValue = value; }
        }

        #endregion

        #region 获得或设置该节点的查询比较的值低

        /// <summary>
        /// Lower bound, read by StartsWith and Contains.
        /// </summary>
        private long _compareValueLow;

        /// <summary>
        /// 获得或设置该节点的查询比较的值低
        /// </summary>
        public long CompareValueLow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _compareValueLow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _compareValueLow = value; }
        }

        #endregion

        #region 获得或设置该节点的查询比较的值高

        /// <summary>
        /// Upper bound, read by Contains and EndsWith.
        /// </summary>
        private long _compareValueTop;

        /// <summary>
        /// 获得或设置该节点的查询比较的值高
        /// </summary>
        public long CompareValueTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _compareValueTop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _compareValueTop = value; }
        }

        #endregion

        #region 是否包含下限

        /// <summary>
        /// Chooses &gt;= over &gt; for the lower bound. It defaults to false, so a node set up by
        /// hand has a strict bound unless this is set.
        /// </summary>
        private bool _isIncludeLow;

        /// <summary>
        /// 是否包含下限
        /// </summary>
        public bool IncludeLow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isIncludeLow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isIncludeLow = value; }
        }

        #endregion

        #region 是否包含上限

        /// <summary>
        /// Makes the same choice as IncludeLow for the upper bound: &lt;= when true, &lt; when
        /// false.
        /// </summary>
        private bool _isIncludeTop;

        /// <summary>
        /// 是否包含上限
        /// </summary>
        public bool IncludeTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isIncludeTop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isIncludeTop = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeInt() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeInt(string bind, long value)
        {
            this.Bind = bind;
            this.Compare = ValueCompare.Equal;
            this.CompareValue = value;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeInt(string bind, Enum value)
        {
            this.Bind = bind;
            this.Compare = ValueCompare.Equal;
            // The enum's underlying value is converted to int and then widened to long;
            // Convert.ToInt32 throws OverflowException if that value lies outside the int range.
            this.CompareValue = Convert.ToInt32(value);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeInt(string bind, long low, long top)
        {
            this.Bind = bind;
            // Range constructor with both ends inclusive: low 1 and top 10 match 1 through 10. The
            // order of the bounds is not checked, so a low above top matches nothing in
            // QueryValue.
            this.Compare = ValueCompare.Contains;
            this.CompareValueLow = low;
            this.CompareValueTop = top;
            this.IncludeLow = true;
            this.IncludeTop = true;
        }

        /// <summary>
        /// 转为字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (!Enabled) {
                return this.GetToString_Disable();
            }
            else {
                // Contains builds its own text from the class name and Bind instead of using the
                // default head that the other modes use.
                string className = this.GetType().Name;
                string headStr = this.GetToStringDefaultHead();
                switch (this.Compare) {
                    case ValueCompare.Equal: return headStr + " = " + this.CompareValue;
                    case ValueCompare.UnEqual: return headStr + " <> " + this.CompareValue;
                    case ValueCompare.StartsWith: return headStr + (IncludeLow ? " >= " : " > ") + this.CompareValueLow;
                    case ValueCompare.Contains: return className + " {" + this.CompareValueLow + (IncludeLow ? " <= " : " < ") + "x=[" + Bind + (IncludeTop ? " <= " : " < ") + this.CompareValueTop;
                    case ValueCompare.EndsWith: return headStr + (IncludeTop ? " <= " : " < ") + this.CompareValueTop;
                    // Compare values outside the five modes fall back to the base ToString.
                    default: return base.ToString();
                }
            }
        }

        /// <summary>
        /// 获得Sql中的Where语句
        /// </summary>
        /// <param name="dbInfo">使用的数据库的数据库信息</param>
        /// <param name="bindToFieldName">绑定值到字段名的委托;如果为NULL,则直接使用绑定值作为字段名</param>
        /// <param name="paras">参数列表；添加其中的节点的Sql语句中的参数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (Bind.IsEmpty() || !Enabled) { return null; }
            else {
                IdentityInfo DbIdentityInfo = new IdentityInfo(dbInfo, this.Bind, bindToFieldName, paras);
                switch (Compare) {
                    case ValueCompare.Equal:
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValue));
                        // When IdentityInfo reports IsDefaultEqsDBNull and the value is 0, NULL
                        // columns also match, giving (field = @p or field is null ). The parameter
                        // was added first, so both forms use it.
                        if (DbIdentityInfo.IsDefaultEqsDBNull && this.CompareValue == 0) {
                            return "(" + DbIdentityInfo.FieldName + " = " + DbIdentityInfo.ParaIdentity + " or " + DbIdentityInfo.FieldName + " is null )";
                        }
                        else {
                            return DbIdentityInfo.FieldName + " = " + DbIdentityInfo.ParaIdentity;
                        }
                    case ValueCompare.UnEqual:
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValue));
                        return DbIdentityInfo.FieldName + " <> " + DbIdentityInfo.ParaIdentity;
                    case ValueCompare.StartsWith:
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValueLow));
                        return DbIdentityInfo.FieldName + (IncludeLow ? " >= " : " > ") + DbIdentityInfo.ParaIdentity;
                    case ValueCompare.Contains:
                        // Contains needs two parameters, so the names get _0 and _1 suffixes. Low
                        // 5, top 9, IncludeLow true and IncludeTop false give (field >= @p_0 and
                        // field < @p_1), with p_0 = 5 and p_1 = 9.
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName + "_0", this.CompareValueLow));
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName + "_1", this.CompareValueTop));
                        return "(" + DbIdentityInfo.FieldName + (IncludeLow ? " >= " : " > ") + DbIdentityInfo.ParaIdentity + "_0" + " and " + DbIdentityInfo.FieldName + (IncludeTop ? " <= " : " < ") + DbIdentityInfo.ParaIdentity + "_1" + ")";
                    case ValueCompare.EndsWith:
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValueTop));
                        return DbIdentityInfo.FieldName + (IncludeTop ? " <= " : " < ") + DbIdentityInfo.ParaIdentity;
                    default:
                        // An enabled Compare outside the five modes throws, with the value in the
                        // message.
                        throw new Exception("没有处理的ValueCompare枚举:" + Compare);
                }
            }
        }

        /// <summary>
        /// 查询某个值
        /// </summary>
        /// <param name="value">这个值是这个节点使用Bind属性绑定的属性或者字段的值；因为泛型关系,再操作前必须将接收到的类型,转换为当前节点操作的类型(使用非动态加入,需要手动转换;使用动态调用,将自动转换)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool QueryValue(object value)
        {
            // A disabled node accepts every value, just as GetSqlWhere adds no condition for it.
            if (!this.Enabled) { return true; }
            else {
                // Converts with ExConvert.TryToInt64, passing 0 as its fallback argument, so every
                // mode below compares a long.
                long valueInt = ExConvert.TryToInt64(value, 0);
                switch (this.Compare) {
                    case ValueCompare.Equal: return valueInt == this.CompareValue;
                    case ValueCompare.UnEqual: return !(valueInt == this.CompareValue);
                    // Written as greater-than, or equal when IncludeLow is set: with low 5, the
                    // value 5 passes only if IncludeLow is true, while 6 always passes.
                    case ValueCompare.StartsWith: return valueInt > this.CompareValueLow || (this.IncludeLow && valueInt == this.CompareValueLow);
                    // Both bound tests must hold: with low 1, top 10 and both bounds inclusive, 1
                    // and 10 pass while 0 and 11 fail.
                    case ValueCompare.Contains: return (valueInt > this.CompareValueLow || (this.IncludeLow && valueInt == this.CompareValueLow)) && (valueInt < this.CompareValueTop || (this.IncludeTop && valueInt == this.CompareValueTop));
                    // Mirrors the lower-bound test for the upper bound: with top 10 and IncludeTop
                    // false, 10 fails and 9 passes.
                    case ValueCompare.EndsWith: return valueInt < this.CompareValueTop || (this.IncludeTop && valueInt == this.CompareValueTop);
                    default:
                        throw new Exception("没有处理的ValueCompare枚举");
                }
            }
        }
    }
}
