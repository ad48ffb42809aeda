/*
 * Stores business log records through an ORM bound to one table, whose name is fixed at
 * construction. Writes add one row each. Queries pass the caller's filter together with a fixed
 * ordering. Deletes hand the given list straight to the ORM. Creating the table is a separate
 * TryCreateTable call and is not part of the constructor.
 */
namespace TorsaRen.BizStruts.BizLog
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using TorsaRen.Extend;
    using TorsaRen.DB;
    using TorsaRen.Framework.Log;
    using TorsaRen.Framework.ORM;
    using TorsaRen.Framework.Criterion;

    /// <summary>
    /// ORM映射实现。ORM implementations.
    /// </summary>
    public class BizLogAppenderImpl_Orm : IBizLogAppender
    {
        /// <summary>
        /// 业务日志的 ORM
        /// </summary>
        protected OrmPlanar<EnBizLog> Orm { get; set; }
        /// <summary> 
        /// 构造函数  
        /// </summary>
        /// <param name="connProvider"></param>
        /// <param name="bizLogTableName">
        /// 业务日志表名
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BizLogAppenderImpl_Orm(IDbConnProvider connProvider, string bizLogTableName)
        {
            // The name is trimmed first, so a name made only of spaces also fails the emptiness
            // check below.
            bizLogTableName = bizLogTableName.SafeTrim();
            if (string.IsNullOrEmpty(bizLogTableName))
            {
                // A blank table name stops construction with a plain Exception whose message
                // starts with this class's name.
                throw new Exception(string.Concat(this.GetType().Name, ".bizLogTableName can not is whitespace.")); ;
            }

            // The trimmed name becomes the ORM's table name, so every read, write and delete in
            // this class goes to that one table.
            this.Orm = new OrmPlanar<EnBizLog>(
                        connProvider,
                        new OrmConfig() { TableName = bizLogTableName },
                        null,
                        new OrmLogger(null, null));
        }
        /// <summary>
        /// 尝试创建表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryCreateTable()
        {
            this.Orm.TryCreateTable(null);
        }
        /// <summary>
        /// Orm.Add 一个 EnBizLog 
        /// </summary>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(EnBizLog value)
        {
            this.Orm.Add(value);
        }
        /// <summary>
        /// Orm.Query
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<EnBizLog> QueryLog(WhereList where)
        {
            // Results come back ordered by event time, and the auto id breaks ties between entries
            // that share the same event time. These are column names, not property names.
            var defOrder = new List<OrderNode>()
            {
                new OrderNode("TF_BizEventTime",true)
                ,new OrderNode("TF_AutoId",true)
            };

            // The caller's filter is passed on unchanged. Only the ordering is added here.
            var list = this.Orm.Query(where,defOrder);
            return list;
        }
        /// <summary>
        /// Orm.Delete_List
        /// </summary>
        /// <param name="values"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteLog(IList<EnBizLog> values)
        {
            this.Orm.Delete_List(values);
        }

    }
}
