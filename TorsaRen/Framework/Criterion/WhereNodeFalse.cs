/*
 * Represents a condition that never matches. With a non-empty Bind, GetSqlWhere emits the SQL
 * literal False, and QueryValue rejects every value in memory. Enabled is fixed at true, so
 * neither method ever takes its disabled path. ToString gives only the type name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 假节点
    /// </summary>
    [Serializable]
    public class WhereNodeFalse : WhereNodeBase
    {
        /// <summary>
        /// 是否可用（该节点已经获得绑定字段及查询值）
        /// </summary>
        public override bool Enabled
        {
            // Always true, so a node made with the parameterless constructor counts as enabled
            // too; only an empty Bind stops it from emitting SQL.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeFalse() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeFalse(string bind)
        {
            this.Bind = bind;
        }

        /// <summary>
        /// 转为字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// 获得Sql中的Where语句
        /// </summary>
        /// <param name="DbInfo">使用的数据库的数据库信息</param>
        /// <param name="bindToFieldName">绑定值到字段名的委托;如果为NULL,则直接使用绑定值作为字段名</param>
        /// <param name="paras">参数列表；添加其中的节点的Sql语句中的参数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSqlWhere(IDbDialect DbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
                // An empty Bind returns null, which adds no condition, even though QueryValue
                // still rejects every value.
                if (Bind.IsEmpty() || !Enabled) { return null; }
                else {
                    return "False";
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
            // Enabled is always true, so this returns false for every input; value is never read
            // or cast.
            return !this.Enabled;
        }

    }
}
