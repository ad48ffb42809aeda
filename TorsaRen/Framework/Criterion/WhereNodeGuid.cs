/*
 * Builds an equality or inequality test on a Guid field. The two-argument constructor sets Compare
 * to Equal. GetSqlWhere resolves the field and parameter names through IdentityInfo, appends one
 * parameter holding CompareValue to paras and returns text such as field = placeholder. QueryValue
 * applies the same comparison to a value in memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 用于创建存储Guid值的查询条件节点
    /// </summary>
    [Serializable]
    public class WhereNodeGuid : WhereNodeBase
    {
        #region 获得或设置该节点的查询比较关系

        /// <summary>
        /// Drives Enabled and the operator chosen in ToString, GetSqlWhere and QueryValue; the SQL
        /// and in-memory paths handle only Equal and UnEqual and throw for any other value.
        /// </summary>
        private GuidCompare _compare;

        /// <summary>
        /// 获得或设置该节点的查询比较关系 
        /// </summary>
        public GuidCompare Compare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _compare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _compare = value; }
        }

        #endregion

        #region 获得或设置该节点的查询比较的值

        /// <summary>
        /// 获得或设置该节点的查询比较的值
        /// </summary>
        public Guid CompareValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        #endregion

        /// <summary>
        /// 是否可用（该节点已经获得绑定字段及查询值）
        /// </summary>
        public override bool Enabled
        {
            // A node built with the parameterless constructor keeps the default Compare and stays
            // disabled until Compare is set above Invalid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Compare > GuidCompare.Invalid; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeGuid() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeGuid(string bind, Guid value)
        {
            this.Bind = bind;
            this.Compare = GuidCompare.Equal;
            this.CompareValue = value;
        }

        /// <summary>
        /// 转为字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Any enabled Compare other than Equal is shown with <>, whereas GetSqlWhere throws
            // for values other than Equal and UnEqual.
            if (Enabled) { return this.GetToStringDefaultHead() + (Compare == GuidCompare.Equal ? " = " : @" <> ") + "'" + this.CompareValue + "'"; }
            else {
                return this.GetToString_Disable();
            }
        }

        #region 获得Sql中的Where语句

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
            // A disabled node, or one with no Bind, yields null, so it adds neither a condition
            // nor a parameter.
            if (Bind.IsEmpty() || !Enabled) { return null; }
            else {
                // IdentityInfo is built from the dialect, Bind, the naming delegate and the shared
                // parameter list. It supplies FieldName for the column, ParaName as the key stored
                // in paras and ParaIdentity as the placeholder written into the SQL.
                IdentityInfo DbIdentityInfo = new IdentityInfo(dbInfo, this.Bind, bindToFieldName, paras);
                switch (Compare) {
                    case GuidCompare.Equal:
                        // The parameter is added before returning, so the placeholder in the
                        // returned text has a matching entry in paras.
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValue));
                        return DbIdentityInfo.FieldName + " = " + DbIdentityInfo.ParaIdentity;
                    case GuidCompare.UnEqual:
                        paras.Add(new KeyValue<string, object>(DbIdentityInfo.ParaName, this.CompareValue));
                        return DbIdentityInfo.FieldName + " <> " + DbIdentityInfo.ParaIdentity;
                    default:
                        // Reached by an enabled Compare that is neither Equal nor UnEqual; the
                        // message carries the value.
                        throw new Exception("没有处理的GuidCompare枚举：" + this.Compare);
                }
            }
        }

        #endregion

        /// <summary>
        /// 查询某个值
        /// </summary>
        /// <param name="value">这个值是这个节点使用Bind属性绑定的属性或者字段的值；因为泛型关系,再操作前必须将接收到的类型,转换为当前节点操作的类型(使用非动态加入,需要手动转换;使用动态调用,将自动转换)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool QueryValue(object value)
        {
            // Unlike GetSqlWhere, this checks nothing first: value must be a boxed Guid, since
            // null or any other type makes this unboxing cast throw.
            Guid valueGuid = (Guid)value;
            switch (Compare) {
                case GuidCompare.Equal: return valueGuid == this.CompareValue;
                case GuidCompare.UnEqual: return valueGuid != this.CompareValue;
                default:
                    // A Compare other than Equal or UnEqual throws here rather than accepting the
                    // value.
                    throw new Exception("没有处理的GuidCompare枚举：" + this.Compare);
            }
        }
    }
}
