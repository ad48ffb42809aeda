/*
 * Implements IDbHelper by sending each generic entity operation to a per-type IOrmPlanar<T>, which
 * is built on first request and cached in ORMDict for the life of the helper. All planars share
 * the connection provider, the application logger and one OrmLogger created from the provider's
 * dialect, so the constructor needs a non-null provider. NewOrmPlanar is the single place where
 * planars are built. Only the non-generic SQLQuery bypasses the planars; it calls DbAccessImpl
 * directly and does its own start and end logging.
 */
using System;
using System.Data;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Framework.Log;
using TorsaRen.Framework.Criterion;
using System.Collections.Generic;

namespace TorsaRen.Framework.ORM
{
    public class ORMDbHelperImpl : IDbHelper
    {
        public IDbConnProvider DbConnProvider { get; private set; }

        /// <summary>
        /// Holds one planar per entity type; reads and inserts both take the lock.
        /// </summary>
        protected IDictionary<Type, object> ORMDict;
        protected OrmLogger DBLogger { get; private set; }
        protected ISimpleLog AppLogger { get; private set; }

        public ORMDbHelperImpl(IDbConnProvider connProvider) : this(connProvider, null, null) { }
        public ORMDbHelperImpl(IDbConnProvider connProvider, ISimpleLog appLogger, ISimpleLog dbLogger)
        {

            DbConnProvider = connProvider;
            // A null application logger is replaced with EmptyLog, so planars always receive one.
            // The database logger is passed on as given, wrapped with the provider's dialect.
            AppLogger = appLogger ?? new EmptyLog();
            DBLogger = new OrmLogger(dbLogger, DbConnProvider.GetDbDialect());
            // Each helper has its own cache, so two helpers over the same provider build separate
            // planars.
            ORMDict = new Dictionary<Type, object>();
        }

        /// <summary>
        /// Returns the cached planar for T and creates it on first use. The lookup and the insert
        /// each take the lock separately, so the planar is built outside the lock, and two threads
        /// can both build one for the same T.
        /// </summary>
        public IOrmPlanar<T> GetORM<T>() where T : class, new()
        {
            object orm;

            bool found;
            lock (ORMDict)
            {
                found = ORMDict.TryGetValue(typeof(T), out orm);
            }
            if (!found)
            {
                orm = NewOrmPlanar<T>();

                lock (ORMDict)
                {
                    // The key is checked again under the lock because another thread may have
                    // added T since the first lookup. In that case, the planar built here is
                    // returned to this caller but is not stored, and later calls get the stored
                    // one.
                    if (!ORMDict.ContainsKey(typeof(T)))
                        ORMDict.Add(typeof(T), orm);
                }
            }

            return orm as IOrmPlanar<T>;
        }

        /// <summary>
        /// Each planar gets a fresh OrmConfig and shares this helper's provider and both loggers.
        /// Override this to supply a differently configured planar.
        /// </summary>
        protected virtual IOrmPlanar<T> NewOrmPlanar<T>() where T : class, new()
        {
            return new OrmPlanar<T>(DbConnProvider, new OrmConfig(), AppLogger, DBLogger);
        }

        #region

        /// <summary>
        /// From here on, each entity operation gets or builds T's planar through GetORM, passes the
        /// arguments through unchanged and returns the planar's result as is.
        /// </summary>
        public KeyValuePair<bool, string> Add<T>(T value) where T : class, new()
        {
            return GetORM<T>().Add(value);

        }

        public KeyValuePair<bool, string> AddForTransaction<T>(T value) where T : class, new()
        {
            return GetORM<T>().AddForTransaction(value);
        }

        public KeyValuePair<int, string> Add_List<T>(IList<T> values) where T : class, new()
        {
            return GetORM<T>().Add_List(values);
        }

        public KeyValuePair<int, string> Add_List_TryBulkCopy<T>(IList<T> values) where T : class, new()
        {
            // Bulk copy is used only for Microsoft SQL Server. Every other database kind falls
            // back to the planar's ordinary Add_List, so callers get the same result type either
            // way.
            if (DbConnProvider.DBKind != DB.DbKind.MicrosoftSqlServer)
            {
                return GetORM<T>().Add_List(values);
            }
            else
            {
                return GetORM<T>().Add_List_BulkCopy(values);
            }

        }

        public KeyValuePair<bool, string> Update<T>(T value, params string[] properties) where T : class, new()
        {
            return GetORM<T>().Update(value, properties);
        }

        public KeyValuePair<int, string> Update_List<T>(IList<T> values, params string[] properties) where T : class, new()
        {
            return GetORM<T>().Update_List(values, properties);
        }

        public bool Delete<T>(T value) where T : class, new()
        {
            return GetORM<T>().Delete(value);
        }

        public int Delete_List<T>(IList<T> values) where T : class, new()
        {
            return GetORM<T>().Delete_List(values);
        }

        public int Delete_Where<T>(WhereList where) where T : class, new()
        {
            return GetORM<T>().Delete_Where(where);
        }

        /// <summary>
        /// Reads raw SQL into a DataTable without any entity planar, using a new DbAccessImpl on
        /// the shared provider. If FillData throws, LogWriteEnd is not reached and the exception
        /// propagates.
        /// </summary>
        public DataTable SQLQuery(string sql, params KeyValue<string, object>[] paraList)
        {
            DateTime start = DBLogger.LogWriteStart(sql, paraList);
            DataTable result = new DbAccessImpl(DbConnProvider).FillData(sql, paraList);
            DBLogger.LogWriteEnd(start, null);
            return result;
        }

        public T Get<T>(object id) where T : class, new()
        {
            return GetORM<T>().GetEntity(id);
        }

        public T Get_Where<T>(WhereList where, IList<OrderNode> order = null) where T : class, new()
        {
            return GetORM<T>().GetEntity_Where(where, order);
        }

        public T Get_WhereNode<T>(IWhereNode whereNode) where T : class, new()
        {
            return GetORM<T>().GetEntity_WhereNode(whereNode);
        }

        public int GetCount_WhereNode<T>(IWhereNode whereNode) where T : class, new()
        {
            return GetORM<T>().GetCount_WhereNode(whereNode);
        }

        public int GetCount<T>(WhereList where) where T : class, new()
        {
            return GetORM<T>().GetCount(where);
        }

        public object GetMax<T>(string propretyName, WhereList where) where T : class, new()
        {
            return GetORM<T>().GetMax(propretyName, where);
        }

        public IList<T> Query<T>(WhereList where) where T : class, new()
        {
            return GetORM<T>().Query(where);
        }

        public IList<T> Query<T>(WhereList where, IList<OrderNode> order) where T : class, new()
        {
            return GetORM<T>().Query(where, order);
        }

        public IList<T> Query_Property<T>(WhereList where, IList<OrderNode> order, params string[] propertis) where T : class, new()
        {
            return GetORM<T>().Query_Property(where, order, propertis);
        }

        public IList<T> Query_Paging<T>(WhereList where, IList<OrderNode> order, int pageIndex, int pageSize) where T : class, new()
        {
            return GetORM<T>().Query_Paging(where, order, pageIndex, pageSize);
        }

        public KeyValuePair<int, string> Update_Where<T>(WhereList where, params KeyValue<string, object>[] propertyNameValueList) where T : class, new()
        {
            return GetORM<T>().Update_Where(where, propertyNameValueList);
        }

        public IList<T> SQLQuery<T>(string sql, params KeyValue<string, object>[] Paras) where T : class, new()
        {
            return GetORM<T>().SQLQuery(sql, Paras);
        }

        #endregion

        public void TryCreateTable<T>() where T : class, new()
        {
            GetORM<T>().TryCreateTable(null);
        }


        public void TryDeleteTable<T>() where T : class, new()
        {
            GetORM<T>().TryDeleteTable();
        }


        public void TryTrunCateTable<T>() where T : class, new()
        {
            GetORM<T>().TryTrunCateTable();
        }

        public void TryCreateField<T>(params string[] propertis) where T : class, new()
        {
            GetORM<T>().TryCreateField(propertis);
        }

        public void TryCreateIndex<T>(params string[] propertis) where T : class, new()
        {
            GetORM<T>().TryCreateIndex(propertis);
        }

        /// <summary>
        /// Connections are reached only through T's planar, so calling this for a type not yet used
        /// first builds and caches a planar for it.
        /// </summary>
        public void CloseAllConn<T>() where T : class, new()
        {
            GetORM<T>().CloseAllConn();
        }
    }
}
