/*
 * Generic data access for one entity type T, using the ORM metadata in Config.OrmInfoMng to build
 * SQL for inserts, updates, deletes, counts, queries, paging and schema creation. Most public
 * operations build their SQL, often once and then cached in a field, and collect parameters as
 * name/value pairs through AddPara or a WhereList. They pass both to a few execution helpers,
 * which open a connection from DbConnProvider, take the per-instance lock, create the command
 * through CreateCmdAndSetPara, log through DBLogger and hand the connection back in a finally
 * block. Read results are matched column by column to properties by MakeMap and turned into new T
 * instances by GetEntity. Dialect differences (identity retrieval, row limits, Access join
 * parentheses, column types and DDL) are chosen from DbConnProvider.DBKind or DbDialect.Kind. When
 * T implements IMappingEventInterceptor, BeforeSave runs in Add, AddForTransaction and Update, and
 * AfterLoad runs after each row is mapped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Data.Odbc;
using System.Collections;
using System.Data.SqlClient;
using System.Threading;
using TorsaRen.Extend;
using TorsaRen.DB;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.Log;
using FieldInfo = TorsaRen.Framework.Criterion.FieldInfo;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// T must be a class with a parameterless constructor because GetEntity creates each result row
    /// with new T(). One instance holds one configuration, one dialect taken from the provider at
    /// construction, and several lazily built SQL strings and reader maps, so its state stays tied
    /// to T's metadata for its whole life.
    /// </summary>
    public class OrmPlanar<T> : IOrmPlanar<T> where T : class, new()
    {
        /// <summary>
        /// Set once in the constructor when T implements IMappingEventInterceptor. When true,
        /// entities are cast to that interface to call BeforeSave before writes and AfterLoad after
        /// each row is read.
        /// </summary>
        protected bool IsMappingEventInterceptor;//是否实现IMappingEventInterceptor

        /// <summary>
        /// Per-instance monitor that serializes the database calls made through this object. A
        /// second OrmPlanar&lt;T&gt; has its own lock, so calls through different instances are not
        /// serialized against each other. Monitor is reentrant, which lets a thread that already
        /// holds it enter again, as ExecuteNonQueryForTransaction does.
        /// </summary>
        private object _lock;

        #region DbConnProvider
        private IDbConnProvider DbConnProviderAttr;
        public IDbConnProvider DbConnProvider
        {
            get { return DbConnProviderAttr; }
            private set { DbConnProviderAttr = value; }
        }
        #endregion

        #region Config
        private OrmConfig ConfigAttr;
        protected OrmConfig Config
        {
            get { return ConfigAttr; }
            private set { ConfigAttr = value; }
        }
        #endregion

        #region AppLogger
        private ISimpleLog AppLoggerAttr = null;
        protected ISimpleLog AppLogger
        {
            get { return AppLoggerAttr; }
            private set { AppLoggerAttr = value; }
        }
        #endregion

        #region DBLogger

        private OrmLogger DBLoggerAttr = null;
        protected OrmLogger DBLogger
        {
            get { return DBLoggerAttr; }
            private set { DBLoggerAttr = value; }
        }
        #endregion

        #region DbDialect
        private IDbDialect DbDialectAttr = null;
        /// <summary>
        /// Fetched from the provider once in the constructor. It supplies the parameter prefix for
        /// generated SQL, the column type strings for table creation, and the Kind that picks the
        /// identity-retrieval strategy.
        /// </summary>
        private IDbDialect DbDialect
        {
            get
            {
                return DbDialectAttr;
            }
            set { DbDialectAttr = value; }
        }
        #endregion

        #region TableName
        /// <summary>
        /// Read from the entity attribute of the current metadata. Used by the drop and truncate
        /// statements and by the Oracle sequence and trigger builders.
        /// </summary>
        public string TableName
        {
            get
            {
                return Config.OrmInfoMng.EntityAttribute.TableName;
            }
        }
        #endregion

        #region Field
        private FieldIndex fieldIndex = null;

        /// <summary>
        /// Creates a FieldIndex over the current metadata on first access, so Field["PropertyName"]
        /// yields the mapped column name.
        /// </summary>
        public IStringIndex Field
        {
            get
            {
                if (fieldIndex == null)
                    fieldIndex = new FieldIndex(Config.OrmInfoMng);
                return fieldIndex;
            }
        }
        /// <summary>
        /// Translates a property name of T into its configured column name. For example, if
        /// property Name is mapped to column USER_NAME, this["Name"] returns "USER_NAME". A name
        /// with no mapping or no ORM attribute throws, with the entity type and property in the
        /// message.
        /// </summary>
        private class FieldIndex : IStringIndex
        {
            private IOrmInfoMng attributeMng;
            public string this[string idx]
            {
                get
                {
                    OrmInfoAndPropertyMap ormAndFiled = attributeMng.GetOrmInfoFormPropertyName(idx);
                    if (ormAndFiled == null || ormAndFiled.OrmAttribute == null) throw new Exception(attributeMng.EntityType.FullName + "." + idx + "未在实体基类对象中配置");
                    return ormAndFiled.OrmAttribute.FieldName;
                }
            }
            public FieldIndex(IOrmInfoMng attributeMng)
                : base()
            {
                this.attributeMng = attributeMng;
            }
        }
        #endregion

        /// <summary>
        /// Convenience constructor with a fresh configuration and a default DB logger.
        /// </summary>
        public OrmPlanar(IDbConnProvider connProvider)
            : this(connProvider, null, null, null) { }

        /// <summary>
        /// DbDialect needs the provider, and OrmInfoMng is built from typeof(T) and
        /// Config.TableName only when the configuration carries none. A null config gives a fresh
        /// OrmConfig. A non-null one is replaced by the result of its Clone(), so the assignment to
        /// Config.OrmInfoMng below goes to that result rather than to the caller's object.
        /// </summary>
        public OrmPlanar(IDbConnProvider connProvider, OrmConfig config,
            ISimpleLog appLogger, OrmLogger dbLogger)
        {
            _lock = new object();
            DbConnProvider = connProvider;

            // AppLogger is always this text logger named ORM_ERROR. The execution helpers write
            // the SQL and the exception to it before rethrowing.
            AppLogger = new SimpleLogImpl_Text("ORM_ERROR", true, 1000, LogLevel.All);
            DbDialect = DbConnProvider.GetDbDialect();

            Config = config == null ? new OrmConfig() : config.Clone();
            // A null dbLogger is replaced by an OrmLogger built with two nulls, so DBLogger is
            // never null for the Log calls in the execution helpers.
            DBLogger = dbLogger == null ? new OrmLogger(null, null) : dbLogger;

            if (Config.OrmInfoMng == null)
                Config.OrmInfoMng = new OrmInfoMngImpl(typeof(T), Config.TableName);

            // Scans T's interfaces once, so later calls test a bool instead of reflecting on every
            // save or load.
            Type[] its = typeof(T).GetInterfaces();
            foreach (Type it in its)
                if (it == typeof(IMappingEventInterceptor))
                {
                    IsMappingEventInterceptor = true;
                    break;
                }
        }

        #region 辅助方法

        #region NewParameter 根据传进的参数生成sql参数
        /// <summary>
        /// 根据传进的参数生成sql参数
        /// </summary>
        /// <param name="command">转入的sql命令行</param>
        /// <param name="name">参数名</param>
        /// <param name="Value">参数值</param>
        /// <returns>返回已命名并赋值的参数</returns>
        protected IDbDataParameter NewParameter(IDbCommand command, string name, object Value)
        {
            // Creating the parameter through the command gives it the provider's own parameter
            // type, which the OleDb check below relies on.
            IDbDataParameter parm = command.CreateParameter();
            parm.ParameterName = name;
            // Null and default(DateTime) (DateTime.MinValue) are both sent as DBNull, so an unset
            // DateTime property is stored as NULL rather than as the minimum date.
            if (Value == null || (Value is DateTime && (DateTime)Value == default(DateTime)))
                parm.Value = DBNull.Value;
            else
                parm.Value = Value;
            // For Access through OleDb, DateTime values get OleDbType.Date. The check looks at the
            // original Value, so a default DateTime that was turned into DBNull above still gets
            // this type.
            if (Value is DateTime && parm is OleDbParameter && DbConnProvider.DBKind == DbKind.MicrosoftAccess)
                ((OleDbParameter)parm).OleDbType = System.Data.OleDb.OleDbType.Date;
            return parm;
        }
        #endregion

        #region CreateCmdAndSetPara
        protected IDbCommand CreateCmdAndSetPara(IDbConnection conn,
            string sql, IList<KeyValue<string, object>> Params)
        {
            IDbCommand cmd = conn.CreateCommand();
            // A negative ConnectTimeOut leaves the command at its own default. Zero or more is
            // applied as the command's execution timeout.
            if (DbConnProvider.ConnectTimeOut >= 0) cmd.CommandTimeout = DbConnProvider.ConnectTimeOut;
            cmd.CommandText = sql;
            // A null or empty list leaves the command without parameters. Otherwise each pair
            // becomes one parameter through NewParameter, in list order.
            if (Params != null && Params.Count > 0)
            {
                foreach (KeyValue<string, object> kv in Params)
                    cmd.Parameters.Add(NewParameter(cmd, kv.Key, kv.Value));
            }
            return cmd;
        }
        #endregion

        #region 将输入的参数加入参数列表 AddPara
        /// <summary>
        /// Appends one property value to paras, keyed by its column name. An over-long string
        /// produces a returned exception object instead of a throw, so callers can turn it into a
        /// (false, message) result before any SQL runs. A null return means the value was added.
        /// </summary>
        private Exception AddPara(IList<KeyValue<string, object>> paras, object propertyValue, OrmInfoAndPropertyMap ormInfo)
        {
            // DateTime values on columns marked OnlyDate lose their time part first. For example,
            // 14:30 on some day becomes midnight of that day.
            if (ormInfo.PropertyInfo.PropertyType == typeof(DateTime))
            {
                if (ormInfo.OrmAttribute is OrmValueAttribute)
                {
                    OrmValueAttribute ormInfoAttr = ormInfo.OrmAttribute as OrmValueAttribute;
                    if (ormInfoAttr.ValueKind == OrmValueKind.OnlyDate)
                        propertyValue = ((DateTime)propertyValue).Date;
                }
            }

            // For columns that allow NULL, a null value or one the IsDefault extension reports as
            // default is stored as DBNull. Columns with InterdictNull skip this step, so their
            // default values are written as real values.
            if (!ormInfo.InterdictNull)
            {
                if (propertyValue == null || propertyValue.IsDefault())
                {
                    paras.Add(new KeyValue<string, object>(ormInfo.OrmAttribute.FieldName, DBNull.Value));
                    return null;
                }
            }
            // Length rules apply only to non-null string properties on plain value mappings. Every
            // other case is added unchanged in the else branch.
            if (propertyValue != null && ormInfo is OrmValueInfoAndPropertyMap && ormInfo.PropertyInfo.PropertyType == typeof(string))
            {
                string v = propertyValue.ToString();
                OrmValueAttribute ormInfoAttr = (ormInfo as OrmValueInfoAndPropertyMap).OrmAttribute as OrmValueAttribute;
                // Only a positive Size limits the length. Take Size 10 and a 15-character value.
                // For ValueKind InterdictStrAutoCut an error is returned, with both lengths in the
                // message when IsReturnNativeError is set and a generic text otherwise. For any
                // other kind the value is cut to its first 10 characters and stored.
                if (ormInfoAttr.Size > 0 && v.Length > ormInfoAttr.Size)
                {
                    if (ormInfoAttr.ValueKind == OrmValueKind.InterdictStrAutoCut)
                    {
                        if (ormInfoAttr.ValueKind != OrmValueKind.Memo)
                        {
                            if (this.Config.IsReturnNativeError)
                                return new Exception(typeof(T).Name + "." + ormInfo.PropertyInfo.Name +
                                    "字符串长度超过设定值:" + v.Length + "  >  " + ormInfoAttr.Size);
                            else
                                return new Exception("用户输入的字符串数据超长");
                        }
                    }
                    else
                        v = v.Substring(0, ormInfoAttr.Size);
                }
                paras.Add(new KeyValue<string, object>(ormInfo.OrmAttribute.FieldName, v));
            }
            else
                paras.Add(new KeyValue<string, object>(ormInfo.OrmAttribute.FieldName, propertyValue));
            return null;
        }
        #endregion

        #endregion

        #region execute...

        #region ExecuteNonQueryForTransaction 事务执行
        /// <summary>
        /// 事务执行
        /// </summary>
        public int ExecuteNonQueryForTransaction(string sql,
            IList<KeyValue<string, object>> Params)
        {
            // The lock is entered here and again inside the inner try. Monitor counts re-entries,
            // and the inner finally plus this outer finally each release one entry, so the count
            // returns to zero on both the success and the failure path.
            Monitor.Enter(_lock);
            int ret = 0;
            try
            {
                using (IDbConnection conn = DbConnProvider.OpenConn())
                {
                    // OpenConn may return a connection that is already open, so Open is called
                    // only when it is closed.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    // The transaction wraps exactly this one statement, so it is committed or
                    // rolled back on its own. Separate calls never share a transaction.
                    using (IDbTransaction objTrans = conn.BeginTransaction())
                    {
                        IDbCommand cmd = conn.CreateCommand();
                        cmd.CommandText = sql;
                        cmd.Connection = conn;
                        cmd.Transaction = objTrans;
                        try
                        {
                            Monitor.Enter(_lock);
                            // Parameters are added directly here rather than through
                            // CreateCmdAndSetPara, so ConnectTimeOut is not applied on this path
                            // and no DBLogger entries are written.
                            if (Params != null && Params.Count > 0)
                            {
                                foreach (KeyValue<string, object> kv in Params)
                                    cmd.Parameters.Add(NewParameter(cmd, kv.Key, kv.Value));
                            }

                            ret = cmd.ExecuteNonQuery();
                            objTrans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // On any failure the statement is rolled back and a new Exception
                            // carrying only the original message is thrown. The original exception
                            // object is not attached to it.
                            objTrans.Rollback();
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            // Releases the inner lock entry, then disposes the transaction and
                            // hands the connection back to the provider.
                            Monitor.Exit(_lock);
                            objTrans.Dispose();
                            DbConnProvider.CloseConn(conn);
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
            return ret;
        }
        #endregion

        #region ExecuteNonQuery -- 执行语句并返回受影响的行

        /// <summary>
        /// 执行语句并返回受影响的行
        /// </summary>
        public int ExecuteNonQuery(string sql, IList<KeyValue<string, object>> Params)
        {
            // Runs one statement and returns the affected row count, with timing logged through
            // DBLogger around the call. On failure, the SQL and the exception go to AppLogger and
            // the exception is rethrown. In every case the lock is released and the connection is
            // handed to CloseConn.
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);
                DateTime start = DBLogger.LogWriteStart(sql, Params);

                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, Params);
                int r = cmd.ExecuteNonQuery();

                DBLogger.LogWriteEnd(start, null);
                return r;
            }
            catch (Exception exc)
            {
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }

        #endregion

        #region ExecuteScalar -- 执行语句并返回首行首列
        /// <summary>
        /// 执行语句并返回首行首列
        /// </summary>
        public object ExecuteScalar(string sql, IList<KeyValue<string, object>> Params)
        {
            // Same flow as ExecuteNonQuery, but returns the first column of the first row as the
            // provider gives it. That is null when there is no row and DBNull for a NULL cell.
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);
                DateTime start = DBLogger.LogWriteStart(sql, Params);

                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, Params);
                object r = cmd.ExecuteScalar();

                DBLogger.LogWriteEnd(start, null);
                return r;
            }
            catch (Exception exc)
            {
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }

        #endregion

        #region ExecuteNonQuery -- 执行语句并返回受影响的行
        /// <summary>
        /// A null params array becomes empty, then the list overload does the work.
        /// </summary>
        public int ExecuteNonQuery(string sql, params KeyValue<string, object>[] Params)
        {
            if (Params == null)
                Params = new KeyValue<string, object>[0];
            return ExecuteNonQuery(sql, new List<KeyValue<string, object>>(Params));
        }
        #endregion

        #region ExecuteScalar -- 执行语句并返回首行首列
        /// <summary>
        /// Same null handling as the ExecuteNonQuery params overload, forwarding to the list-based
        /// ExecuteScalar.
        /// </summary>
        public object ExecuteScalar(string sql, params KeyValue<string, object>[] Params)
        {
            if (Params == null)
                Params = new KeyValue<string, object>[0];
            return ExecuteScalar(sql, new List<KeyValue<string, object>>(Params));
        }
        #endregion

        #endregion

        #region IdIsEmpty 判断ID属性是否为空

        /// <summary>
        /// 判断ID属性是否为空
        /// </summary>
        public bool IdIsEmpty(T t)
        {
            // Requires a configured key. A string key counts as empty when null or ""; any other
            // key type is judged by the IsDefault extension on the boxed value.
            if (Config.OrmInfoMng.PKOrmInfo == null) throw new Exception(typeof(T).Name + ",未配置主键");
            if (Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(string))
                return string.IsNullOrEmpty(Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(t, null) as string);
            else
                return Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(t, null).IsDefault();
        }

        #endregion

        #region Save

        #region InsertAndReturnId -- 插入数据库并返回变化ID
        /// <summary>
        /// Runs the insert and reads back the generated key on one connection under the lock. The
        /// provider's raw value is returned; on SQL Server, scope_identity() yields a decimal. Add
        /// and AddForTransaction convert it with Convert.ToInt64 or Convert.ToInt32.
        /// </summary>
        protected object InsertAndReturnId(string InsertSql, IList<KeyValue<string, object>> Params)
        {
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);
                IDbCommand cmd = CreateCmdAndSetPara(conn, InsertSql, Params == null ? null : Params.ToArray());
                DateTime start = DBLogger.LogWriteStart(cmd.CommandText, Params);

                // Oracle: the insert runs first and fires the table's before-insert trigger, which
                // takes nextval. Then currval of the configured sequence is read in the same
                // session, where it reflects that nextval. The name comes from
                // PkAttribute.OracleSequenceName, while TryCreateTable_Oracle names its sequence
                // TableName + "_pkAutoId", so the two must be configured to match.
                if (DbDialect.Kind == DbKind.Oracle)
                {
                    object r1 = cmd.ExecuteScalar();

                    // The insert's parameters are cleared because the follow-up select has no
                    // placeholders.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select " + Config.OrmInfoMng.PKOrmInfo.PkAttribute.OracleSequenceName + ".currval from dual";
                    object r = cmd.ExecuteScalar();

                    DBLogger.LogWriteEnd(start, null);
                    return r;
                }
                else
                {
                    // "@@identity" is per connection, so it must run on the same command and
                    // connection as the insert, before CloseConn in the finally block releases
                    // them. On SQL Server it would also take an identity a trigger makes in another
                    // table, so there scope_identity() is read in the insert's own batch.
                    if (DbDialect.Kind == DbKind.MicrosoftSqlServer)
                        cmd.CommandText += ";select scope_identity()";
                    else
                    {
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "select @@identity";
                    }
                    object r = cmd.ExecuteScalar();

                    DBLogger.LogWriteEnd(start, null);
                    return r;
                }
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region BuildInsertSql

        protected string BuildInsertSql()
        {
            string f = null;
            string v = null;

            // When the static OrmPlanar2.AutoIdEnable switch is off, the key attribute is marked
            // caller-supplied before the lists are built. The flag is set on the attribute object
            // and stays set for later calls.
            if (!OrmPlanar2.AutoIdEnable && Config.OrmInfoMng.PKOrmInfo != null)
                Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild = true;

            if (Config.OrmInfoMng.PKOrmInfo != null)
                if (Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild ||
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(Guid))
                {
                    string s = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
                    // Comma-joining idiom used throughout: an empty accumulator adds no separator,
                    // and concatenating null with a string gives just the string.
                    f += (string.IsNullOrEmpty(f) ? null : ",") + s;
                    v += (string.IsNullOrEmpty(v) ? null : ",") + DbDialect.ParaPrefix + s;
                }
            foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                if (p.ByDBWrite)
                {
                    string s = p.OrmAttribute.FieldName;
                    f += (string.IsNullOrEmpty(f) ? null : ",") + s;
                    v += (string.IsNullOrEmpty(v) ? null : ",") + DbDialect.ParaPrefix + s;
                }
            return "Insert into " + Config.OrmInfoMng.EntityAttribute.TableName + "(" + f + ") Values (" + v + ")";
        }

        #endregion

        #region 新变量
        /// <summary>
        /// Insert statement built by BuildInsertSql on the first Add or AddForTransaction and
        /// reused afterwards. It is not rebuilt if the key mode changes later.
        /// </summary>
        protected string insertSql = null;
        #endregion
        #region AddForTransaction
        /// <summary>
        /// Same steps as Add, except that statements without a generated numeric key go through
        /// ExecuteNonQueryForTransaction, each in its own transaction. An int or long key still
        /// goes through InsertAndReturnId, which uses no transaction.
        /// </summary>
        public KeyValuePair<bool, string> AddForTransaction(T value)
        {
            if (value == null) throw new Exception("待保存的对象不能为空");

            if (IsMappingEventInterceptor) (value as IMappingEventInterceptor).BeforeSave();
            if (string.IsNullOrEmpty(insertSql)) insertSql = BuildInsertSql();

            List<KeyValue<string, object>> KVList = new List<KeyValue<string, object>>();
            // A null key type means T has no key configured. Then only the writable properties are
            // inserted and nothing is written back.
            Type pkType = Config.OrmInfoMng.PKOrmInfo == null ? null : Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
            object newPkId = null;
            if (pkType != null)
            {
                if (!OrmPlanar2.AutoIdEnable && Config.OrmInfoMng.PKOrmInfo != null)
                    Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild = true;
                if (Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild)
                {
                    string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
                    KVList.Add(new KeyValue<string, object>(DbDialect.ParaPrefix + fieldName, Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
                }
                else if (pkType == typeof(Guid))
                {
                    newPkId = Guid.NewGuid();
                    string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
                    KVList.Add(new KeyValue<string, object>(DbDialect.ParaPrefix + fieldName, newPkId));
                }
                else if (pkType != typeof(long) && pkType != typeof(int))
                    throw new Exception("主键非自定义时,仅支持Guid,Int,Long类型");
            }
            foreach (OrmInfoAndPropertyMap onm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (onm.ByDBWrite)
                {
                    object propValue = onm.PropertyInfo.GetValue(value, null);
                    Exception objectValueException = AddPara(KVList, propValue, onm);
                    if (objectValueException != null)
                        return new KeyValuePair<bool, string>(false, objectValueException.Message);
                }
            if (!OrmPlanar2.AutoIdEnable && Config.OrmInfoMng.PKOrmInfo != null)
                Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild = true;
            if (pkType != null && !Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild)
            {
                if (pkType == typeof(long) || pkType == typeof(int))
                    newPkId = InsertAndReturnId(insertSql, KVList.ToArray());
                else
                    ExecuteNonQueryForTransaction(insertSql, KVList.ToArray());
                if (pkType == typeof(long))
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt64(newPkId), null);
                else if (pkType == typeof(int))
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt32(newPkId), null);
                else
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, newPkId, null);
            }
            else
                ExecuteNonQueryForTransaction(insertSql, KVList.ToArray());

            return new KeyValuePair<bool, string>(true, null);
        }
        #endregion
        #region Add
        /// <summary>
        /// Inserts one entity and writes a generated key back to it. A caller-supplied key is sent
        /// from the property, and a Guid key gets a new Guid here. Int and long keys are left to
        /// the database and read back through InsertAndReturnId. Any other key type that is not
        /// caller-supplied throws before SQL runs. Returns (true, null), or (false, message) when
        /// AddPara rejects a value, in which case nothing is executed.
        /// </summary>
        public KeyValuePair<bool, string> Add(T value)
        {
            if (value == null) throw new Exception("待保存的对象不能为空");

            // BeforeSave runs before any property is read, so changes it makes to the entity go
            // into the insert.
            if (IsMappingEventInterceptor) (value as IMappingEventInterceptor).BeforeSave();
            if (string.IsNullOrEmpty(insertSql)) insertSql = BuildInsertSql();

            List<KeyValue<string, object>> KVList = new List<KeyValue<string, object>>();
            Type pkType = Config.OrmInfoMng.PKOrmInfo == null ? null : Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
            object newPkId = null;
            if (pkType != null)
            {
                // Same switch as in BuildInsertSql, applied again before the key mode is read
                // here.
                if (!OrmPlanar2.AutoIdEnable && Config.OrmInfoMng.PKOrmInfo != null)
                    Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild = true;
                if (Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild)
                {
                    string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
                    KVList.Add(new KeyValue<string, object>(DbDialect.ParaPrefix + fieldName, Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
                }
                else if (pkType == typeof(Guid))
                {
                    // The Guid is created before the insert so it can be sent as a parameter. It
                    // is assigned to the entity only after the insert returns.
                    newPkId = Guid.NewGuid();
                    string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
                    KVList.Add(new KeyValue<string, object>(DbDialect.ParaPrefix + fieldName, newPkId));
                }
                else if (pkType != typeof(long) && pkType != typeof(int))
                    throw new Exception("主键非自定义时,仅支持Guid,Int,Long类型");
            }
            // Each writable property is read by reflection and passed through AddPara. The first
            // rejected value ends the call with its message before anything is written.
            foreach (OrmInfoAndPropertyMap onm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (onm.ByDBWrite)
                {
                    object propValue = onm.PropertyInfo.GetValue(value, null);
                    Exception objectValueException = AddPara(KVList, propValue, onm);
                    if (objectValueException != null)
                        return new KeyValuePair<bool, string>(false, objectValueException.Message);
                }
            if (!OrmPlanar2.AutoIdEnable && Config.OrmInfoMng.PKOrmInfo != null)
                Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild = true;
            // Write-back happens only for keys generated here or by the database; caller-supplied
            // keys are left untouched. For example, a SQL Server identity insert returning decimal
            // 42 for an int key sets the property to 42 through Convert.ToInt32.
            if (pkType != null && !Config.OrmInfoMng.PKOrmInfo.PkAttribute.IsCustomerBuild)
            {
                if (pkType == typeof(long) || pkType == typeof(int))
                    newPkId = InsertAndReturnId(insertSql, KVList.ToArray());
                else
                    ExecuteNonQuery(insertSql, KVList.ToArray());
                if (pkType == typeof(long))
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt64(newPkId), null);
                else if (pkType == typeof(int))
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt32(newPkId), null);
                else
                    Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(value, newPkId, null);
            }
            else
                ExecuteNonQuery(insertSql, KVList.ToArray());

            return new KeyValuePair<bool, string>(true, null);
        }
        #endregion

        #region Add_List
        /// <summary>
        /// Adds entities one by one through Add, skipping null items, and stops at the first
        /// rejected value. The result is the number inserted before it plus that message, and the
        /// earlier rows stay in the table. Three items with the second failing give (1, message). A
        /// null or empty list gives (0, null).
        /// </summary>
        public KeyValuePair<int, string> Add_List(IList<T> values)
        {
            int num = 0;
            if (values != null && values.Count > 0)
            {
                foreach (T t in values)
                {
                    if (t != null)
                    {
                        KeyValuePair<bool, string> kv = this.Add(t);
                        if (!kv.Key) return new KeyValuePair<int, string>(num, kv.Value);
                        num++;
                    }
                }
            }
            return new KeyValuePair<int, string>(num, null);
        }
        #endregion

        #region Add_List_BulkCopy

        /// <summary>
        /// SQL Server bulk insert. It reads the table's column layout with an empty query, copies
        /// matching property values into a DataTable and sends all rows at once with SqlBulkCopy.
        /// It returns the input count. AddPara's null and length rules, identity write-back and
        /// BeforeSave do not run on this path.
        /// </summary>
        public KeyValuePair<int, string> Add_List_BulkCopy(IList<T> values)
        {
            // The SqlDataAdapter and SqlBulkCopy below take the connection cast to SqlConnection,
            // so other kinds are refused here.
            if (DbConnProvider.DBKind != DbKind.MicrosoftSqlServer)
                throw new Exception("仅MicrosoftSqlServer支持hj方法保存");
            if (Config.OrmInfoMng.EntityAttribute == null)
                throw new Exception("待保存的类型不是数据库表或视图类型:" + Config.OrmInfoMng.EntityType.FullName);

            // Guid keys equal to Guid.Empty, and null or empty string keys, get new Guids on the
            // entities themselves before the rows are built.
            if (this.Config.OrmInfoMng.PKOrmInfo != null)
            {
                Type pkType = this.Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (pkType == typeof(Guid))
                {
                    foreach (T v in values)
                    {
                        Guid gid = (Guid)this.Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(v, null);
                        if (gid == default(Guid))
                            this.Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(v, Guid.NewGuid(), null);
                    }
                }
                else if (pkType == typeof(string))
                {
                    foreach (T v in values)
                    {
                        string gid = (string)this.Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(v, null);
                        if (string.IsNullOrEmpty(gid))
                            this.Config.OrmInfoMng.PKOrmInfo.PropertyInfo.SetValue(v, Guid.NewGuid().ToString(), null);

                    }
                }
            }

            // WHERE 1=0 returns no rows but still gives the adapter the full column schema, so dt
            // starts empty with the table's columns.
            string query = "Select * From " + this.Config.OrmInfoMng.EntityAttribute.TableName + " WHERE 1=0";
            IDbConnection resultDb = this.DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                SqlDataAdapter da = new SqlDataAdapter(query, resultDb as SqlConnection);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // Only columns whose name resolves to a mapped field get a property. The other
                // columns of each new row keep the DataTable defaults.
                IList<ColumnPropertyMap> cpList = BuildColumnPropertyMap(dt);
                foreach (T v in values)
                {
                    DataRow dr = dt.NewRow();
                    foreach (ColumnPropertyMap cp in cpList)
                        dr[cp.Column] = cp.OrmInfo.PropertyInfo.GetValue(v, null);
                    dt.Rows.Add(dr);
                }
                // Without column mappings, SqlBulkCopy matches columns by position. The DataTable
                // was filled from this same table's schema, so the positions agree.
                SqlBulkCopy bulkCopy = new SqlBulkCopy(resultDb as SqlConnection);    //指定数据连接 
                bulkCopy.DestinationTableName = this.Config.OrmInfoMng.EntityAttribute.TableName;     //导入的数据表的名称 
                bulkCopy.WriteToServer(dt);
                return new KeyValuePair<int, string>(values.Count, null);
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(resultDb);
            }
        }
        #endregion
        #region BuildColumnPropertyMap
        /// <summary>
        /// Pairs a DataTable column with the property mapping whose field name matched it.
        /// </summary>
        protected class ColumnPropertyMap
        {
            public DataColumn Column { get; set; }
            public OrmInfoAndPropertyMap OrmInfo { get; set; }
        }
        /// <summary>
        /// Builds a DataTable of the given entities with the same schema read and column matching
        /// as Add_List_BulkCopy, without filling keys or sending the rows.
        /// </summary>
        private DataTable ConvertToDataTable(IList<T> values)
        {
            if (this.Config.OrmInfoMng.EntityAttribute == null)
                throw new Exception("待保存的类型不是数据库表或视图类型:" + this.Config.OrmInfoMng.EntityType.FullName);

            string query = "Select * From " + this.Config.OrmInfoMng.EntityAttribute.TableName + " WHERE 1=0";
            IDbConnection resultDb = this.DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                SqlDataAdapter da = new SqlDataAdapter(query, resultDb as SqlConnection);
                DataTable dt = new DataTable();
                da.Fill(dt);
                IList<ColumnPropertyMap> cpList = BuildColumnPropertyMap(dt);
                foreach (T v in values)
                {
                    DataRow dr = dt.NewRow();
                    foreach (ColumnPropertyMap cp in cpList)
                        dr[cp.Column] = cp.OrmInfo.PropertyInfo.GetValue(v, null);
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(resultDb);
            }
        }

        /// <summary>
        /// Walks the columns in table order and keeps only those that GetOrmInfoFormFieldName
        /// resolves. An unmatched column is left out of the map rather than raising an error.
        /// </summary>
        private IList<ColumnPropertyMap> BuildColumnPropertyMap(DataTable dr)
        {
            IList<ColumnPropertyMap> result = new List<ColumnPropertyMap>(dr.Columns.Count);
            foreach (DataColumn dc in dr.Columns)
            {
                OrmInfoAndPropertyMap op = this.Config.OrmInfoMng.GetOrmInfoFormFieldName(dc.ColumnName);
                if (op != null)
                    result.Add(new ColumnPropertyMap() { Column = dc, OrmInfo = op });
            }
            return result;
        }
        #endregion
        #endregion SaveList

        #region BuildWhereStr
        /// <summary>
        /// Returns null for a null or empty filter, so callers append no Where keyword. Otherwise
        /// the WhereList renders itself, using PropertyNameToFieldInfo to turn property names into
        /// aliased columns and appending its values to paras.
        /// </summary>
        protected string BuildWhereStr(WhereList where, IList<KeyValue<string, object>> paras)
        {
            if (where == null || where.Count == 0) return null;
            return where.GetSqlWhere(DbDialect, PropertyNameToFieldInfo, paras);
        }
        #endregion

        #region ConvertByWhereNode

        /// <summary>
        /// Column resolver for filters and ordering. A join-value property resolves to the joined
        /// table's alias and source column; any other property resolves to its owner's alias and
        /// field. Owner alias t with field Name gives t.Name, and an empty alias gives just Name.
        /// IsDefaultEqsDBNull is true when the column allows NULL.
        /// </summary>
        protected FieldInfo PropertyNameToFieldInfo(string propertyName)
        {
            propertyName = propertyName.SafeTrim();
            if (string.IsNullOrEmpty(propertyName)) throw new Exception("propertyName字符串不能为空");
            OrmInfoAndPropertyMap ormInfo = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
            if (ormInfo == null) throw new Exception("未能在实体类型中找到属性:" + typeof(T).Name + "." + propertyName);
            string fullName;
            if (ormInfo is OrmJoinValueInfoAndPropertyMap)
            {
                string tableAlias = (ormInfo as OrmJoinValueInfoAndPropertyMap).DataSource.Owner.TableAlias;
                fullName = (string.IsNullOrEmpty(tableAlias) ? null : tableAlias + ".") +
                    (ormInfo as OrmJoinValueInfoAndPropertyMap).DataSource.OrmAttribute.FieldName;
            }
            else
            {
                string tableAlias = ormInfo.Owner.TableAlias;
                fullName = (string.IsNullOrEmpty(tableAlias) ? null : tableAlias + ".") + ormInfo.OrmAttribute.FieldName;
            }
            FieldInfo result = new FieldInfo();
            result.FieldFullName = fullName;
            result.IsDefaultEqsDBNull = !ormInfo.InterdictNull;
            return result;
        }
        #endregion

        #region 创建表结构 -- CreateTable

        #region TestTableExist 测试指定表是否存在
        /// <summary>
        /// 测试指定表是否存在
        /// </summary>
        public bool TestTableExist()
        {
            // Both checks throw, so a missing or empty table name is reported as an error rather
            // than as an absent table.
            if (Config.OrmInfoMng.EntityAttribute == null)
                throw new Exception(typeof(T).Name + "没有设置表名");
            if (string.IsNullOrEmpty(Config.OrmInfoMng.EntityAttribute.TableName))
                throw new Exception(typeof(T).Name + "设置了表名但的表名内容是空的");

            // Where 1<>1 matches no rows, so the statement only has to compile against the table.
            // For example, key Id on Users gives: Select Count(Id) From Users Where 1<>1.
            string sql = "Select Count(" + (Config.OrmInfoMng.PKOrmInfo == null ? "1" : Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName) +
            ") From " + Config.OrmInfoMng.EntityAttribute.TableName + " Where 1<>1";

            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                DBLogger.LogWriteSql(sql);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                // Any exception gives false, including connection or permission failures, not only
                // a missing table.
                return false;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region TryDeleteTable 尝试水久删除表(独占模式)
        /// <summary>
        /// 尝试水久删除表(独占模式)
        /// </summary>
        public void TryDeleteTable()
        {
            // Drops the table named by TableName. A failure is rethrown as a new Exception
            // carrying only the original message.
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "Drop Table " + TableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region TryTrunCateTable 尝试清空表
        /// <summary>
        /// 尝试清空表
        /// </summary>
        public void TryTrunCateTable()
        {
            // Same pattern as TryDeleteTable, but Truncate Table removes all rows and keeps the
            // table.
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "Truncate Table " + TableName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region TryCreateTable 创建指定的表

        /// <summary>
        /// 创建指定的表
        /// </summary>
        public void TryCreateTable(System.Text.StringBuilder sb = null)
        {
            // An existing table is left as it is. Kinds not listed throw.
            if (TestTableExist()) return;

            if (DbConnProvider.DBKind == DbKind.MicrosoftSqlServer)
                TryCreateTable_SqlServer(sb);
            else if (DbConnProvider.DBKind == DbKind.MicrosoftAccess)
                TryCreateTable_Access(sb);
            else if (DbConnProvider.DBKind == DbKind.MySQL)
                TryCreateTable_MySQL(sb);
            else if (DbConnProvider.DBKind == DbKind.Oracle)
                TryCreateTable_Oracle(sb);
            else
                throw new Exception("不支持的数据库类型" + DbConnProvider.DBKind);
        }

        #endregion

        #region TryCreateField 创建指定的字段
        /// <summary>
        /// 创建指定的字段
        /// </summary>
        public void TryCreateField(params string[] propertis)
        {
            // Adds missing columns for the named properties, each of which must be a writable
            // mapped property or the call throws. One command on one connection probes and alters
            // every column.
            if (propertis == null || propertis.Length == 0) return;
            IDbConnection conn = DbConnProvider.OpenConn();
            IDbCommand cmd = conn.CreateCommand();
            try
            {
                Monitor.Enter(_lock);

                for (int i = 0; i < propertis.Length; i++)
                {
                    string propertyName = propertis[i];
                    OrmInfoAndPropertyMap pm = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
                    if (pm == null || pm.OrmAttribute == null || !pm.ByDBWrite)
                        throw new Exception(Config.OrmInfoMng.EntityType.Name + "." + propertyName + "实体属性没有设置对应数据库字段属性");
                    try
                    {
                        // Selecting the column with Where 1=0 fails when the column does not
                        // exist. Any failure of this probe, whatever its cause, leads to the
                        // add-column branch below.
                        cmd.CommandText = "Select " + pm.OrmAttribute.FieldName + " From " + Config.OrmInfoMng.EntityAttribute.TableName + " Where 1=0";
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        // Oracle is not among these kinds, so on Oracle a missing column ends in
                        // an exception.
                        if (DbConnProvider.DBKind == DbKind.MicrosoftSqlServer)
                            TryCreateField_SqlServer(cmd, pm);
                        else if (DbConnProvider.DBKind == DbKind.MicrosoftAccess)
                            TryCreateField_Access(cmd, pm);
                        else if (DbConnProvider.DBKind == DbKind.MySQL)
                            TryCreateField_MySQL(cmd, pm);
                        else
                            throw new Exception("不支持的数据库类型" + DbConnProvider.DBKind);
                    }
                }
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region TryCreateIndex

        /// <summary>
        /// Creates indexes only for properties whose value or join-key attribute has Index set; the
        /// others are validated and then skipped. SQL Server looks for an existing index first.
        /// Access and MySQL share the Access path, which ignores creation errors.
        /// </summary>
        public void TryCreateIndex(params string[] propertis)
        {
            if (propertis == null || propertis.Length == 0) return;
            for (int i = 0; i < propertis.Length; i++)
            {
                string propertyName = propertis[i];
                OrmInfoAndPropertyMap pm = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
                if (pm == null || pm.OrmAttribute == null || !pm.ByDBWrite)
                    throw new Exception(Config.OrmInfoMng.EntityType.Name + "." + propertyName + "实体属性没有设置对应数据库字段属性");

                if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                    ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                    if (DbConnProvider.DBKind == DbKind.MicrosoftSqlServer)
                        TryCreateIndex_SqlServer(pm);
                    else if (DbConnProvider.DBKind == DbKind.MicrosoftAccess || DbConnProvider.DBKind == DbKind.MySQL)
                        TryCreateIndex_Access(pm);
                    else
                        throw new Exception("不支持的数据库类型" + DbConnProvider.DBKind);
            }
        }

        #endregion

        #region Access创建表

        /// <summary>
        /// Access DDL: an int or long key becomes a COUNTER(1,1) auto-number column and a string
        /// key a varchar(50); Guid keys are refused. When sb is given, each statement is appended
        /// to it with ';' and a line break instead of being executed.
        /// </summary>
        private void TryCreateTable_Access(System.Text.StringBuilder sb = null)
        {
            string fieldSql = null;
            if (Config.OrmInfoMng.PKOrmInfo != null)
            {
                Type t = Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (t != typeof(string) && t != typeof(int) && t != typeof(long))
                    throw new Exception("Access仅支持Int或String类型的PK属性字段");

                string fieldName = Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName;
                if (t == typeof(long) || t == typeof(int))
                    fieldSql = fieldName + " COUNTER(1,1) NOT NULL";
                else if (t == typeof(string))
                    fieldSql = fieldName + " varchar(" + 50 + ") NOT NULL";
            }
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    fieldSql = (string.IsNullOrEmpty(fieldSql) ? null : fieldSql + ",") + GetCreateTableFieldNode_Access(pm);
            string sql = "Create Table " + Config.OrmInfoMng.EntityAttribute.TableName + "(" + fieldSql + ")";
            if (sb == null) ExecuteNonQuery(sql);
            else sb.Append(sql + ";\r\n");

            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                        ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                    {
                        // Indexes are named IDX_<table>_<column>; for example, column Name of
                        // Users gives IDX_Users_Name.
                        string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        string sql2 = "CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")";
                        if (sb == null) ExecuteNonQuery(sql2);
                        else sb.Append(sql2 + ";\r\n");
                    }
        }

        /// <summary>
        /// Builds one "name type" column fragment for Access DDL, taking the type text from
        /// DbDialect.GetDBDataTypeString. An empty type text throws. Join keys ask for length 50
        /// when they are strings and 0 otherwise.
        /// </summary>
        private string GetCreateTableFieldNode_Access(OrmInfoAndPropertyMap pm)
        {
            Type t = pm.PropertyInfo.PropertyType;
            if (pm is OrmValueInfoAndPropertyMap)
            {
                OrmValueInfoAndPropertyMap ormValAndPm = pm as OrmValueInfoAndPropertyMap;
                string fieldName = ormValAndPm.ValueAttribute.FieldName;
                // Memo asks for length 0, a positive Size for that Size, anything else for 50. A
                // non-Memo string with Size 0 asks the dialect for a 50-length type; with Size 200
                // it asks for 200.
                int size = ormValAndPm.ValueAttribute.ValueKind == OrmValueKind.Memo ? 0 :
                    (ormValAndPm.ValueAttribute.Size > 0 ? ormValAndPm.ValueAttribute.Size : 50);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else if (pm is OrmJoinKeyInfoAndPropertyMap)
            {
                Type t2 = pm.PropertyInfo.PropertyType;
                if (t2 != typeof(string) && t2 != typeof(int) && t2 != typeof(long))
                    throw new Exception("Access仅支持Int或String类型的PK属性字段");

                OrmJoinKeyInfoAndPropertyMap ormKeyAndPm = pm as OrmJoinKeyInfoAndPropertyMap;
                string fieldName = ormKeyAndPm.JoinFKAttribute.FieldName;
                int size = ormKeyAndPm.PropertyInfo.PropertyType == typeof(string) ? 50 : (0);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else
                throw new Exception("未知的OrmPropertyMap类型:" + pm.GetType().Name);
        }
        #endregion

        #region Access创建字段

        /// <summary>
        /// Adds one column with ALTER TABLE, using the same fragment as table creation. It runs on
        /// the caller's command, inside TryCreateField's lock.
        /// </summary>
        private void TryCreateField_Access(IDbCommand cmd, OrmInfoAndPropertyMap pm)
        {
            cmd.CommandText = "Alter Table " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Add " + GetCreateTableFieldNode_Access(pm);
            cmd.ExecuteNonQuery();
        }

        #endregion

        #region Access创建索引

        /// <summary>
        /// Each CREATE INDEX runs through ExecuteNonQuery, and any failure, such as an index of
        /// that name already existing, is swallowed.
        /// </summary>
        private void TryCreateIndex_Access(OrmInfoAndPropertyMap pm)
        {
            if (pm.ByDBWrite)
                if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                     ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                {
                    string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                    try
                    {
                        string sql = "CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")";
                        ExecuteNonQuery(sql);
                    }
                    catch { }
                }
        }
        #endregion

        #region Oracle创建表
        /// <summary>
        /// Oracle DDL. When a key exists, a sequence is created before the table and a
        /// before-insert trigger after it, since the trigger refers to both. The key column is NOT
        /// NULL with primary-key constraint Const_&lt;table&gt;_PK. With sb, the same statements
        /// and the indexes are appended in that order instead of executed.
        /// </summary>
        private void TryCreateTable_Oracle(System.Text.StringBuilder sb = null)
        {
            string sql_pkAutoId = this.Config.OrmInfoMng.PKOrmInfo == null ? null : GetSql_BuildPkSequence();
            string sql_pkAutoIdTrigger = this.Config.OrmInfoMng.PKOrmInfo == null ? null : GetSql_BuildPkSequenceTrigger();

            string fieldSql = null;
            if (Config.OrmInfoMng.PKOrmInfo != null)
            {
                Type t = Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (t != typeof(string) && t != typeof(Guid) && t != typeof(int) && t != typeof(long))
                    throw new Exception("仅支持Int,Guid和String类型的PK属性字段:" + t);
                string fieldName = Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName;
                string sqlType = DbDialect.GetDBDataTypeString(t, 50);
                fieldSql = fieldName + " " + sqlType + " NOT NULL";
            }
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    fieldSql = (string.IsNullOrEmpty(fieldSql) ? null : fieldSql + ",") + GetCreateTableFieldNode_Oracle(pm);
            if (this.Config.OrmInfoMng.PKOrmInfo != null)
                fieldSql = fieldSql + ", Constraint Const_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_PK Primary Key (" + this.Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName + ")";
            string sql = "Create Table " + Config.OrmInfoMng.EntityAttribute.TableName + "(" + fieldSql + ")";
            if (sb == null)
            {
                if (!string.IsNullOrEmpty(sql_pkAutoId)) ExecuteNonQuery(sql_pkAutoId);
                ExecuteNonQuery(sql);
                if (!string.IsNullOrEmpty(sql_pkAutoIdTrigger)) ExecuteNonQuery(sql_pkAutoIdTrigger);
            }
            else
            {
                if (!string.IsNullOrEmpty(sql_pkAutoId)) sb.Append(sql_pkAutoId + ";\r\n");
                sb.Append(sql + ";\r\n");
                if (!string.IsNullOrEmpty(sql_pkAutoIdTrigger)) sb.Append(sql_pkAutoIdTrigger + ";\r\n");
            }
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                        ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                    {
                        string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        string sql2 = "CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")";
                        if (sb == null) ExecuteNonQuery(sql2);
                        else sb.Append(sql2 + ";\r\n");
                    }
        }

        #region 生成用于实现PkAutoId的表与TRIGGER所需的SQL语句

        /// <summary>
        /// Sequence named &lt;table&gt;_pkAutoId that starts at 1, steps by 1, has no maximum, does
        /// not cycle and caches nothing; table ORDERS gives ORDERS_pkAutoId.
        /// </summary>
        private string GetSql_BuildPkSequence()
        {
            string sequenceName = TableName + "_pkAutoId";
            return @"CREATE SEQUENCE " + sequenceName + @"
start with 1
increment by 1
nomaxvalue
nocycle
nocache";
        }

        /// <summary>
        /// Trigger insert_&lt;table&gt;_pkAutoId fires before each inserted row. It fetches the
        /// sequence's nextval through a cursor and writes it into the new row's key column, so
        /// inserts need not supply the key.
        /// </summary>
        private string GetSql_BuildPkSequenceTrigger()
        {
            string sequenceName = TableName + "_pkAutoId";
            string pkName = this.Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            return @"CREATE OR REPLACE TRIGGER insert_" + sequenceName + @" 
 before insert on " + TableName + @" for each row
DECLARE 
nextid number;
cursor C1 is select " + TableName + @"_pkAutoId.nextval from dual;
BEGIN
 open C1;
 	fetch C1 into nextid;
	:new." + pkName + @" :=nextid;
	close C1;
END;";
        }
        #endregion

        #endregion

        #region Oracle创建字段

        /// <summary>
        /// Oracle column fragment with the same size rules as the Access builder. Join keys may
        /// also be Guid here.
        /// </summary>
        private string GetCreateTableFieldNode_Oracle(OrmInfoAndPropertyMap pm)
        {
            Type t = pm.PropertyInfo.PropertyType;
            if (pm is OrmValueInfoAndPropertyMap)
            {
                OrmValueInfoAndPropertyMap ormValAndPm = pm as OrmValueInfoAndPropertyMap;
                string fieldName = ormValAndPm.ValueAttribute.FieldName;
                int size = ormValAndPm.ValueAttribute.ValueKind == OrmValueKind.Memo ? 0 :
                    (ormValAndPm.ValueAttribute.Size > 0 ? ormValAndPm.ValueAttribute.Size : 50);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else if (pm is OrmJoinKeyInfoAndPropertyMap)
            {
                Type t2 = pm.PropertyInfo.PropertyType;
                if (t2 != typeof(string) && t2 != typeof(Guid) && t2 != typeof(int) && t2 != typeof(long))
                    throw new Exception("Access仅支持Int或String类型的PK属性字段");

                OrmJoinKeyInfoAndPropertyMap ormKeyAndPm = pm as OrmJoinKeyInfoAndPropertyMap;
                string fieldName = ormKeyAndPm.JoinFKAttribute.FieldName;
                int size = ormKeyAndPm.PropertyInfo.PropertyType == typeof(string) ? 50 : (0);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else
                throw new Exception("未知的OrmPropertyMap类型:" + pm.GetType().Name);
        }
        #endregion

        #region SqlServer创建表

        /// <summary>
        /// SQL Server DDL. Int and long keys get IDENTITY (1,1), and the key gets primary-key
        /// constraint Const_&lt;table&gt;_PK. After the table, sp_addextendedproperty stores
        /// MS_Description texts: the table description, "PK" on the key column and each writable
        /// column's Title. The indexes follow.
        /// </summary>
        private void TryCreateTable_SqlServer(System.Text.StringBuilder sb = null)
        {
            string fieldSql = null;
            if (Config.OrmInfoMng.PKOrmInfo != null)
            {
                Type t = Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (t != typeof(string) && t != typeof(Guid) && t != typeof(int) && t != typeof(long))
                    throw new Exception("仅支持Int,Guid和String类型的PK属性字段:" + t);
                string fieldName = Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName;
                string sqlType = DbDialect.GetDBDataTypeString(t, 50);
                // For an int key Id this gives "Id <dialect type> IDENTITY (1,1)  NOT NULL". Guid
                // and string keys get no IDENTITY, so inserts must supply them.
                fieldSql = fieldName + " " + sqlType + ((t == typeof(int) || t == typeof(long)) ? " IDENTITY (1,1) " : null) + " NOT NULL";
            }
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    fieldSql = (string.IsNullOrEmpty(fieldSql) ? null : fieldSql + ",") + GetCreateTableFieldNode_SqlServer(pm);
            if (this.Config.OrmInfoMng.PKOrmInfo != null)
                fieldSql = fieldSql + ", Constraint Const_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_PK Primary Key (" + this.Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName + ")";
            string sql = "Create Table " + Config.OrmInfoMng.EntityAttribute.TableName + "(" + fieldSql + ")";
            if (sb == null) ExecuteNonQuery(sql);
            else sb.Append(sql + ";\r\n");

            if (!string.IsNullOrEmpty(Config.OrmInfoMng.EntityAttribute.Description))
            {
                string sql4 = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', 
                                    @value=N'" + Config.OrmInfoMng.EntityAttribute.Description + @"' , 
                                    @level0type=N'SCHEMA',@level0name=N'dbo', 
                                    @level1type=N'TABLE',@level1name=N'" + Config.OrmInfoMng.EntityAttribute.TableName + @"'";
                if (sb == null) ExecuteNonQuery(sql4);
                else sb.Append(sql4 + ";\r\n");
            }
            if (this.Config.OrmInfoMng.PKOrmInfo != null)
            {
                string sql2 = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', 
                                    @value=N'PK' , 
                                    @level0type=N'SCHEMA',@level0name=N'dbo', 
                                    @level1type=N'TABLE',@level1name=N'" + this.Config.OrmInfoMng.EntityAttribute.TableName + @"', 
                                    @level2type=N'COLUMN',@level2name=N'" + this.Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName + @"'";
                if (sb == null) ExecuteNonQuery(sql2);
                else sb.Append(sql2 + ";\r\n");
            }
            // Only writable columns with a non-empty Title get a description.
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite && !string.IsNullOrEmpty(pm.OrmAttribute.Title))
                {
                    string sql3 = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', 
                                    @value=N'" + pm.OrmAttribute.Title + @"' , 
                                    @level0type=N'SCHEMA',@level0name=N'dbo', 
                                    @level1type=N'TABLE',@level1name=N'" + this.Config.OrmInfoMng.EntityAttribute.TableName + @"', 
                                    @level2type=N'COLUMN',@level2name=N'" + pm.OrmAttribute.FieldName + @"'";
                    if (sb == null) ExecuteNonQuery(sql3);
                    else sb.Append(sql3 + ";\r\n");
                }

            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                        ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                    {
                        string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        string sql2 = "CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")";
                        if (sb == null) ExecuteNonQuery(sql2);
                        else sb.Append(sql2 + ";\r\n");
                    }
        }

        /// <summary>
        /// Column fragment for SQL Server, also used for MySQL tables and columns. The type text
        /// comes from the current DbDialect rather than from SQL Server-specific code.
        /// </summary>
        private string GetCreateTableFieldNode_SqlServer(OrmInfoAndPropertyMap pm)
        {
            Type t = pm.PropertyInfo.PropertyType;
            if (pm is OrmValueInfoAndPropertyMap)
            {
                OrmValueInfoAndPropertyMap ormValAndPm = pm as OrmValueInfoAndPropertyMap;
                string fieldName = ormValAndPm.ValueAttribute.FieldName;
                int size = ormValAndPm.ValueAttribute.ValueKind == OrmValueKind.Memo ? 0 :
                    (ormValAndPm.ValueAttribute.Size > 0 ? ormValAndPm.ValueAttribute.Size : 50);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else if (pm is OrmJoinKeyInfoAndPropertyMap)
            {
                Type t2 = pm.PropertyInfo.PropertyType;
                if (t2 != typeof(string) && t2 != typeof(Guid) && t2 != typeof(int) && t2 != typeof(long))
                    throw new Exception("Access仅支持Int或String类型的PK属性字段");

                OrmJoinKeyInfoAndPropertyMap ormKeyAndPm = pm as OrmJoinKeyInfoAndPropertyMap;
                string fieldName = ormKeyAndPm.JoinFKAttribute.FieldName;
                int size = ormKeyAndPm.PropertyInfo.PropertyType == typeof(string) ? 50 : (0);
                string sqlType = DbDialect.GetDBDataTypeString(t, size);
                if (string.IsNullOrEmpty(sqlType))
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "值命名了未知的数据库对应列类型" + t.Name);
                return fieldName + " " + sqlType;
            }
            else
                throw new Exception("未知的OrmPropertyMap类型:" + pm.GetType().Name);
        }
        #endregion

        #region SqlServer创建字段

        /// <summary>
        /// Adds the column and, when the mapping has a Title, attaches it as the column's
        /// MS_Description. Both statements run on TryCreateField's command.
        /// </summary>
        private void TryCreateField_SqlServer(IDbCommand cmd, OrmInfoAndPropertyMap pm)
        {
            cmd.CommandText = "Alter Table " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Add " + GetCreateTableFieldNode_SqlServer(pm);
            cmd.ExecuteNonQuery();

            if (!string.IsNullOrEmpty(pm.OrmAttribute.Title))
            {
                cmd.CommandText = @"EXEC sys.sp_addextendedproperty @name=N'MS_Description', 
                                    @value=N'" + pm.OrmAttribute.Title + @"' , 
                                    @level0type=N'SCHEMA',@level0name=N'dbo', 
                                    @level1type=N'TABLE',@level1name=N'" + this.Config.OrmInfoMng.EntityAttribute.TableName + @"', 
                                    @level2type=N'COLUMN',@level2name=N'" + pm.OrmAttribute.FieldName + @"'";
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region SqlServer创建索引

        /// <summary>
        /// Looks the index name up in sysindexes on a separate connection, without taking the lock.
        /// The index is then created through ExecuteNonQuery only when no row came back;
        /// ExecuteScalar returns null when the query has no rows.
        /// </summary>
        private void TryCreateIndex_SqlServer(OrmInfoAndPropertyMap pm)
        {
            string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
            object obj = null;
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                string sql = string.Format("select name from sysindexes where name='{0}'", indexName);
                obj = CreateCmdAndSetPara(conn, sql, null).ExecuteScalar();
            }
            finally
            {
                DbConnProvider.CloseConn(conn);
            }

            if (obj == null)//不重复创建/插入
                ExecuteNonQuery("CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")");
        }

        #endregion

        #region MySQL创建表

        /// <summary>
        /// MySQL DDL: the key is declared inline as PRIMARY KEY, columns use the shared
        /// dialect-based fragment builder, and indexes follow the same
        /// IDX_&lt;table&gt;_&lt;column&gt; naming.
        /// </summary>
        private void TryCreateTable_MySQL(System.Text.StringBuilder sb = null)
        {
            string fieldSql = null;
            if (Config.OrmInfoMng.PKOrmInfo != null)
            {
                Type t = Config.OrmInfoMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (t != typeof(string) && t != typeof(Guid) && t != typeof(int) && t != typeof(long))
                    throw new Exception("仅支持Int,Guid和String类型的PK属性字段:" + t);
                string fieldName = Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName;
                string sqlType = DbDialect.GetDBDataTypeString(t, 50);
                // An int or long key is AUTO_INCREMENT; Guid and string keys must be supplied on
                // insert.
                fieldSql = fieldName + " " + sqlType + " NOT NULL" + ((t == typeof(int) || t == typeof(long)) ? " AUTO_INCREMENT" : null) + " PRIMARY KEY";
            }
            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    fieldSql = (string.IsNullOrEmpty(fieldSql) ? null : fieldSql + ",") + GetCreateTableFieldNode_SqlServer(pm);
            string sql = "Create Table " + Config.OrmInfoMng.EntityAttribute.TableName + "(" + fieldSql + ")";
            if (sb == null) ExecuteNonQuery(sql);
            else sb.Append(sql + ";\r\n");

            foreach (OrmInfoAndPropertyMap pm in Config.OrmInfoMng.PropertyOrmInfoList)
                if (pm.ByDBWrite)
                    if (((pm.OrmAttribute is OrmValueAttribute) && (pm.OrmAttribute as OrmValueAttribute).Index) ||
                        ((pm.OrmAttribute is OrmJoinKeyAttribute) && (pm.OrmAttribute as OrmJoinKeyAttribute).Index))
                    {
                        string indexName = "IDX_" + this.Config.OrmInfoMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        string sql2 = "CREATE INDEX " + indexName + " ON " + this.Config.OrmInfoMng.EntityAttribute.TableName + "(" + pm.OrmAttribute.FieldName + ")";
                        if (sb == null) ExecuteNonQuery(sql2);
                        else sb.Append(sql2 + ";\r\n");
                    }
        }

        /// <summary>
        /// MySQL add-column path, sharing the fragment builder used for table creation.
        /// </summary>
        private void TryCreateField_MySQL(IDbCommand cmd, OrmInfoAndPropertyMap pm)
        {
            cmd.CommandText = "Alter Table " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Add " + GetCreateTableFieldNode_SqlServer(pm);
            cmd.ExecuteNonQuery();
        }

        #endregion

        #endregion

        #region Delete

        /// <summary>
        /// Delete-by-key statement, built on first use by any of the three key-based delete methods
        /// and then reused: Delete From &lt;table&gt; Where &lt;key&gt;=&lt;prefix&gt;&lt;key&gt;.
        /// </summary>
        protected string deleteSql = null;
        /// <summary>
        /// Separate cache for Delete_Where's "Delete &lt;alias&gt; From &lt;from&gt;" prefix. It is
        /// distinct from deleteSql above even though the names differ only in letter case.
        /// </summary>
        private string DeleteSql = null;

        /// <summary>
        /// Returns true only when exactly one row was affected, so a missing row or a key matching
        /// several rows gives false.
        /// </summary>
        public bool Delete_Id(object Id)
        {
            if (Config.OrmInfoMng.PKOrmInfo == null)
                throw new Exception(typeof(T).Name + "不存在一个OrmKey标记的主键字段配置");
            string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
                deleteSql = "Delete From " + Config.OrmInfoMng.EntityAttribute.TableName + " Where " + fieldName + "=" + DbDialect.ParaPrefix + fieldName;

            List<KeyValue<string, object>> paras = new List<KeyValue<string, object>>();
            paras.Add(new KeyValue<string, object>(fieldName, Id));
            int result = ExecuteNonQuery(deleteSql, paras);
            return result == 1;
        }

        /// <summary>
        /// Same as Delete_Id, with the key read from the entity by reflection.
        /// </summary>
        public bool Delete(T value)
        {
            if (Config.OrmInfoMng.PKOrmInfo == null)
                throw new Exception(typeof(T).Name + "不存在一个OrmKey标记的主键字段配置");
            string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
                deleteSql = "Delete From " + Config.OrmInfoMng.EntityAttribute.TableName + " Where " + fieldName + "=" + DbDialect.ParaPrefix + fieldName;

            List<KeyValue<string, object>> paras = new List<KeyValue<string, object>>();
            paras.Add(new KeyValue<string, object>(fieldName, Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
            int result = ExecuteNonQuery(deleteSql, paras);
            return result == 1;
        }

        /// <summary>
        /// Runs one delete statement per non-null entity and returns the summed affected rows. The
        /// list itself must not be null.
        /// </summary>
        public int Delete_List(IList<T> values)
        {
            if (Config.OrmInfoMng.PKOrmInfo == null)
                throw new Exception(typeof(T).Name + "不存在一个OrmKey标记的主键字段配置");
            string fieldName = Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
                deleteSql = "Delete From " + Config.OrmInfoMng.EntityAttribute.TableName + " Where " + fieldName + "=" + DbDialect.ParaPrefix + fieldName;

            int result = 0;
            foreach (T value in values)
                if (value != null)
                {
                    List<KeyValue<string, object>> paras = new List<KeyValue<string, object>>();
                    paras.Add(new KeyValue<string, object>(fieldName, Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
                    result += ExecuteNonQuery(deleteSql, paras);
                }
            return result;
        }

        /// <summary>
        /// A null filter deletes nothing and returns 0. A non-null but empty WhereList gives no
        /// Where clause, so the statement applies to every row of the From.
        /// </summary>
        public int Delete_Where(WhereList where)
        {
            if (where == null) return 0;
            if (string.IsNullOrEmpty(DeleteSql))
            {
                // Joins are included for every kind except Access. Without joins the prefix reads:
                // Delete t From Users t.
                string from = BuildFrom(DbDialect.Kind != DbKind.MicrosoftAccess);
                DeleteSql = "Delete " + this.Config.OrmInfoMng.TableAlias + " From " + from + " ";
            }

            string sql = DeleteSql;
            List<KeyValue<string, object>> List = new List<KeyValue<string, object>>();
            string whereSql = BuildWhereStr(where, List);
            if (!string.IsNullOrEmpty(whereSql))
                sql += " Where " + whereSql + ";";

            int result = ExecuteNonQuery(sql, List);
            return result;
        }

        #endregion

        #region QueryLogic

        #region 新变量
        /// <summary>
        /// Reader-to-property maps cached separately for single-entity reads and list reads, so
        /// each result shape keeps its own map instead of rebuilding the other's.
        /// </summary>
        protected OrmPlanar<T>.BufOrmInfo[] MapBuf_GetEntity_DataReader = null;
        protected OrmPlanar<T>.BufOrmInfo[] MapBuf_GetCollect_DataReader = null;
        /// <summary>
        /// How a reader value is turned into the property's type. MakeMap assigns Enum, Nullable or
        /// Convert; GetEntity treats None like Enum and assigns the value as read.
        /// </summary>
        protected enum ValueConvertKind
        {
            None,
            Nullable,
            Enum,
            Convert
        }
        /// <summary>
        /// Mapping entry for one reader column: its name, the property it fills (null when
        /// unmatched) and the conversion to apply.
        /// </summary>
        protected class BufOrmInfo
        {
            public string DataReaderFieldName;
            public ValueConvertKind ConvertKind;
            public OrmInfoAndPropertyMap OrmInfo;
        }
        #endregion

        /// <summary>
        /// Wraps an exception with caller information from ExDbg.GetCallerInfo(1), T's full name
        /// and the original message. The new exception receives e's InnerException, not e itself.
        /// </summary>
        protected Exception BuileOrmException(Exception e)
        {
            string caller = ExDbg.GetCallerInfo(1);
            return new Exception("发生在:" + caller + ",关于数据类:" + typeof(T).FullName + "的错误--" + e.Message, e.InnerException);
        }

        /// <summary>
        /// 创建从DataReader到Entity实体的映射(相对字符串/属性)
        /// </summary>
        protected BufOrmInfo[] MakeMap(BufOrmInfo[] oldMap, IDataReader dr)
        {
            // The cached map is reused only when the reader has the same number of columns with
            // the same names in the same order. Any difference builds a new map.
            if (oldMap != null && oldMap.Length == dr.FieldCount)
            {
                bool sameMap = true;
                for (int j = 0; j < dr.FieldCount; j++)
                    if (oldMap[j].DataReaderFieldName != dr.GetName(j))
                    {
                        sameMap = false;
                        break;
                    }
                if (sameMap) return oldMap;
            }
            BufOrmInfo[] map = new BufOrmInfo[dr.FieldCount];
            for (int i = 0; i < dr.FieldCount; i++)
            {
                map[i] = new BufOrmInfo();
                map[i].DataReaderFieldName = dr.GetName(i);
                map[i].OrmInfo = Config.OrmInfoMng.GetOrmInfoFormFieldName(map[i].DataReaderFieldName);

                // Columns with no mapped property keep a null OrmInfo and are skipped while
                // reading. Nullable<X> is recognised as a generic value type; other reference and
                // value types fall to Convert.
                if (map[i].OrmInfo != null)
                {
                    string tn = dr.GetDataTypeName(i).ToLower();
                    Type dt = map[i].OrmInfo.PropertyInfo.PropertyType;
                    if (dt.IsEnum)
                        map[i].ConvertKind = ValueConvertKind.Enum;
                    else if (dt.IsGenericType && dt.IsValueType)
                        map[i].ConvertKind = ValueConvertKind.Nullable;
                    else
                        map[i].ConvertKind = ValueConvertKind.Convert;
                }
            }
            return map;
        }

        /// <summary>
        /// 从DataReader中读取一个实例
        /// </summary>
        /// <param name="map"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        protected T GetEntity(BufOrmInfo[] map, IDataReader dr)
        {
            // Creates a fresh T and fills each mapped column that is not NULL. NULL cells leave
            // the property at whatever new T() set.
            T t = new T();
            int i = 0;
            try
            {
                for (i = 0; i < map.Length; i++)
                    if (map[i].OrmInfo != null && !dr.IsDBNull(i))
                    {
                        object value = dr[i];
                        PropertyInfo pi = map[i].OrmInfo.PropertyInfo;
                        object newValue;
                        // A decimal 5 read into an int property becomes ChangeType(5m, int). For
                        // an int? property the underlying int is the target, because
                        // Convert.ChangeType cannot target Nullable<int>.
                        if (map[i].ConvertKind == ValueConvertKind.None || map[i].ConvertKind == ValueConvertKind.Enum)
                            newValue = value;
                        else if (map[i].ConvertKind == ValueConvertKind.Nullable)
                        {
                            Type dateType = Nullable.GetUnderlyingType(pi.PropertyType);
                            newValue = Convert.ChangeType(value, dateType);
                        }
                        else
                            newValue = Convert.ChangeType(value, pi.PropertyType);
                        pi.SetValue(t, newValue, null);
                    }
            }
            catch (Exception e)
            {
                // i still holds the failing column index, so the message names that column, its
                // database type and the target property.
                throw new Exception("值转换异常。字段名:" + dr.GetName(i) + ",类型名:" + dr.GetDataTypeName(i) + ",属性名:" +
                                        map[i].OrmInfo.PropertyInfo.Name + ",类型名:" + map[i].OrmInfo.PropertyInfo.PropertyType + ",错误信息" + e.Message);
            }

            // AfterLoad runs once per entity, after all its columns are assigned.
            if (IsMappingEventInterceptor) (t as IMappingEventInterceptor).AfterLoad();
            return t;
        }

        /// <summary>
        /// Runs a query and maps only the first row; further rows are not read. Returns null when
        /// there is no row. The reader is disposed before the finally block hands back the
        /// connection.
        /// </summary>
        protected T GetEntity(string sql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);
                DateTime start = DBLogger.LogWriteStart(sql, Paras);
                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, Paras);
                using (IDataReader dr = cmd.ExecuteReader())
                {
                    DateTime now = DateTime.Now;
                    // The map is rebuilt only when the result columns differ from the previous
                    // single-entity read.
                    MapBuf_GetEntity_DataReader = MakeMap(MapBuf_GetEntity_DataReader, dr);
                    if (dr.Read())
                    {
                        T t = GetEntity(MapBuf_GetEntity_DataReader, dr);
                        DBLogger.LogWriteEnd(start, "执行时长:" + (DateTime.Now - now).TotalMilliseconds.ToString("#########0.000") +
                            "|ReturnCount:" + 1);
                        return t;
                    }
                    DBLogger.LogWriteEnd(start, "执行时长:" + (DateTime.Now - now).TotalMilliseconds.ToString("#########0.000") +
                            "|ReturnCount:" + 0);
                    return default(T);
                }
            }
            catch (Exception exc)
            {
                exc = BuileOrmException(exc);
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region QuerySql

        /// <summary>
        /// Cached full select over T's readable columns and joins, built once by GetQuerySql().
        /// </summary>
        protected string _QuerySql = null;
        /// <summary>
        /// Builds "Select &lt;columns&gt; From &lt;from with joins&gt;", with the key column first
        /// and each column aliased to its field name. Alias t with key Id and readable Name gives:
        /// Select t.Id As Id,t.Name As Name From Users t.
        /// </summary>
        protected string GetQuerySql()
        {
            if (string.IsNullOrEmpty(_QuerySql))
            {
                string select = null;
                if (Config.OrmInfoMng.PKOrmInfo != null)
                    select = GetFieldSql(Config.OrmInfoMng.PKOrmInfo);
                foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                    if (p.ByDBRead)
                        select = (string.IsNullOrEmpty(select) ? null : select + ",") + GetFieldSql(p);
                string from = BuildFrom(true);
                _QuerySql = "Select " + select + " From " + from;
            }
            return _QuerySql;
        }
        #endregion

        #region QuerySql -- 指定字段属性
        /// <summary>
        /// True when both lists are the same reference, or have equal counts and ordinal-equal
        /// strings at every position. One null list and one non-null list give false.
        /// </summary>
        bool CompareStringList(IList<string> a, IList<string> b)
        {
            if (object.ReferenceEquals(a, b)) return true;
            if ((a == null) ^ (b == null)) return false;
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
                if (a[i] != b[i]) return false;
            return true;
        }
        /// <summary>
        /// Select over only the named properties, matched by property name. It is built on every
        /// call and not cached. A null or empty list falls back to the full cached select.
        /// </summary>
        protected string GetQuerySql(IList<string> properties)
        {
            if (properties == null || properties.Count == 0) return GetQuerySql();

            string select = null;
            if (Config.OrmInfoMng.PKOrmInfo != null && properties.IndexOf(Config.OrmInfoMng.PKOrmInfo.PropertyInfo.Name) >= 0)
                select = GetFieldSql(Config.OrmInfoMng.PKOrmInfo);
            foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                if (p.ByDBRead && properties.IndexOf(p.PropertyInfo.Name) >= 0)
                    select = string.IsNullOrEmpty(select) ? GetFieldSql(p) : select + "," + GetFieldSql(p);
            string from = BuildFrom(true);
            return "Select " + select + " From " + from;
        }
        #endregion

        #region BuildFrom 2013-08-09

        /// <summary>
        /// 蒙板查询
        /// </summary>
        protected string BuildBlurryQueryWhere(string sql, string[] properties)
        {
            // Builds an OR of Like tests over string properties, with the literal token
            // [mask-node] where the pattern goes. Name and Code on alias t give sql + " Where
            // t.Name Like [mask-node] or t.Code Like [mask-node];". Unknown or non-string
            // properties throw.
            if (properties == null || properties.Length == 0) return sql;

            string querySql = null;
            for (int i = 0; i < properties.Length; i++)
            {
                string propertyName = properties[i];
                OrmInfoAndPropertyMap ormInfo = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
                if (ormInfo == null) throw new Exception("蒙板查询时,实体类中未包含待查询的字段属性:" + typeof(T).Name + "." + propertyName);
                if (ormInfo.PropertyInfo.PropertyType != typeof(string))
                    throw new Exception("蒙板查询时,待查询的字段属性必须是字符串类型:" + typeof(T).Name + "." + propertyName);
                string fullPropertyName;
                if (ormInfo is OrmJoinValueInfoAndPropertyMap)
                {
                    string tableAlias = (ormInfo as OrmJoinValueInfoAndPropertyMap).DataSource.Owner.TableAlias;
                    fullPropertyName = (string.IsNullOrEmpty(tableAlias) ? null : tableAlias + ".") +
                        (ormInfo as OrmJoinValueInfoAndPropertyMap).DataSource.OrmAttribute.FieldName;
                }
                else
                {
                    string tableAlias = ormInfo.Owner.TableAlias;
                    fullPropertyName = (string.IsNullOrEmpty(tableAlias) ? null : tableAlias + ".") +
                        ormInfo.OrmAttribute.FieldName;
                }

                string nodeSql = fullPropertyName + " Like [mask-node]";
                querySql = string.IsNullOrEmpty(querySql) ? nodeSql : querySql + " or " + nodeSql;
            }
            return sql + " Where " + querySql + ";";
        }

        /// <summary>
        /// Select-list item for one property. A join value reads the source column under the joined
        /// table's alias and renames it to its own field name, so result columns carry the field
        /// names MakeMap looks up.
        /// </summary>
        private string GetFieldSql(OrmInfoAndPropertyMap ormInfo)
        {
            if (ormInfo is OrmJoinValueInfoAndPropertyMap)
            {
                OrmJoinValueInfoAndPropertyMap jv = ormInfo as OrmJoinValueInfoAndPropertyMap;
                return jv.DataSource.Owner.TableAlias + "." + jv.DataSource.OrmAttribute.FieldName + " As " + jv.OrmAttribute.FieldName;
            }
            else
                return ormInfo.Owner.TableAlias + "." + ormInfo.OrmAttribute.FieldName + " As " + ormInfo.OrmAttribute.FieldName;
        }

        /// <summary>
        /// Base From clause "&lt;table&gt; &lt;alias&gt;", plus every join reachable from T's join
        /// keys when linkTable is true. Throws when T has no table mapping.
        /// </summary>
        protected string BuildFrom(bool linkTable)
        {
            if (Config.OrmInfoMng.EntityAttribute == null)
                throw new Exception("待写入的类型不是数据库表或视图类型:" + Config.OrmInfoMng.EntityType.FullName);

            string from = Config.OrmInfoMng.EntityAttribute.TableName + " " + Config.OrmInfoMng.TableAlias;

            if (linkTable)
                foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                    if (p is OrmJoinKeyInfoAndPropertyMap)
                        LinkTable(p as OrmJoinKeyInfoAndPropertyMap, ref from);
            return from;
        }

        /// <summary>
        /// Appends one join, then recurses into the joined entity's own join keys, so chains of
        /// joins are added depth first.
        /// </summary>
        private void LinkTable(OrmJoinKeyInfoAndPropertyMap joinOrmInfo, ref string From)
        {
            if (joinOrmInfo.JoinAttributeMng != null)
            {
                // Access needs the left side of each further join in parentheses, so the
                // accumulated From is wrapped before each join: (Orders o) Left outer JOIN ...
                if (DbConnProvider.DBKind == DbKind.MicrosoftAccess)
                    if (!string.IsNullOrEmpty(From))
                        From = "(" + From + ")";
                string left = joinOrmInfo.Owner.TableAlias + "." + joinOrmInfo.OrmAttribute.FieldName;

                OrmInfoAndPropertyMap hereImpactPm;
                // The join target is the joined entity's key, unless JoinToPropertyName names
                // another property.
                if (string.IsNullOrEmpty(joinOrmInfo.JoinFKAttribute.JoinToPropertyName))
                    hereImpactPm = joinOrmInfo.JoinAttributeMng.PKOrmInfo;
                else
                    hereImpactPm = joinOrmInfo.JoinAttributeMng.GetOrmInfoFormPropertyName(joinOrmInfo.JoinFKAttribute.JoinToPropertyName);

                if (hereImpactPm == null)
                    throw new Exception(joinOrmInfo.Owner.EntityType.Name + "." + joinOrmInfo.PropertyInfo.Name + "中有一个JoinKey注释项没有识别正确");

                left = left + "=" + hereImpactPm.Owner.TableAlias + "." + hereImpactPm.OrmAttribute.FieldName;
                // InterdictNull on the foreign key gives an Inner JOIN, otherwise a Left outer
                // JOIN. Orders o with CustomerId, joined to Customers c keyed Id, gives: Orders o
                // Left outer JOIN Customers c ON (o.CustomerId=c.Id).
                From = From + " " + (joinOrmInfo.JoinFKAttribute.InterdictNull ? "Inner JOIN" : "Left outer JOIN") + " " + joinOrmInfo.JoinAttributeMng.EntityAttribute.TableName +
                    " " + joinOrmInfo.JoinAttributeMng.TableAlias + " ON (" + left + ")";

                foreach (OrmInfoAndPropertyMap p in joinOrmInfo.JoinAttributeMng.PropertyOrmInfoList)
                    if (p is OrmJoinKeyInfoAndPropertyMap)
                    {
                        OrmJoinKeyInfoAndPropertyMap p2 = p as OrmJoinKeyInfoAndPropertyMap;
                        if (p2.JoinAttributeMng != null)
                            LinkTable(p2, ref From);
                    }
            }
        }
        #endregion

        #region GetEntity

        public T GetEntity(object id)
        {
            if (Config.OrmInfoMng.PKOrmInfo == null)
                throw new Exception(typeof(T).Name + "不存在一个OrmKey标记的主键字段配置");
            string fieldName = Config.OrmInfoMng.TableAlias + "." + Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            string paraName = Config.OrmInfoMng.TableAlias + "_" + Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            string sql = "Select * From (" + GetQuerySql() + ") " + Config.OrmInfoMng.TableAlias + " Where " + fieldName + "=" + DbDialect.ParaPrefix + paraName;
            return GetEntity(sql, new KeyValue<string, object>(paraName, id));
        }

        public T GetEntity_WhereNode(IWhereNode whereNode)
        {
            if (whereNode == null) return GetEntity_Where(null, null);
            else return GetEntity_Where(new WhereList() { whereNode }, null);
        }

        /// <summary>
        /// Returns the first match. With a filter, MaxResults is forced to 1 for the query and
        /// restored in finally, so the caller's WhereList is unchanged even when the query throws.
        /// </summary>
        public T GetEntity_Where(WhereList where, IList<OrderNode> order)
        {
            if (where == null)
            {
                IList<T> Result = Query(new WhereList(1), order);
                return Result.FirstOrDefault();
            }
            else
            {

                int old_MaxResults = where.MaxResults;
                where.MaxResults = 1;
                try
                {
                    IList<T> Result = Query(where, order);
                    return Result.FirstOrDefault();

                }
                finally
                {
                    where.MaxResults = old_MaxResults;
                }


            }
        }
        #endregion

        #region GetCount
        private string GetCountSql = null;

        public int GetCount_WhereNode(IWhereNode whereNode)
        {
            if (whereNode == null) return GetCount(null);
            else return GetCount(new WhereList() { whereNode });
        }

        /// <summary>
        /// The "Select Count(...) From" part over the joined From is cached; the filter is appended
        /// on each call. It counts alias.key when a key exists, otherwise 1.
        /// </summary>
        public int GetCount(WhereList where)
        {
            if (string.IsNullOrEmpty(GetCountSql))
            {
                string from = BuildFrom(true);
                GetCountSql = "Select Count(" + (Config.OrmInfoMng.PKOrmInfo == null ? "1" :
                    Config.OrmInfoMng.TableAlias + "." + Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName) +
                    ") From " + from;
            }
            string sql = GetCountSql;
            List<KeyValue<string, object>> paras = new List<KeyValue<string, object>>();
            string whereStr = BuildWhereStr(where, paras);
            if (!string.IsNullOrEmpty(whereStr))
                sql += " Where " + whereStr;

            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, paras);
                DateTime start = DBLogger.LogWriteStart(sql, paras);
                int count = Convert.ToInt32(cmd.ExecuteScalar());
                DBLogger.LogWriteEnd(start, null);
                return count;
            }
            catch (Exception exc)
            {
                exc = BuileOrmException(exc);
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }

        #endregion

        #region GetMax

        /// <summary>
        /// Returns the provider's raw maximum over the joined From; a query with no matching rows
        /// gives DBNull. The property name must resolve through PropertyNameToFieldInfo, which
        /// throws for unknown names.
        /// </summary>
        public object GetMax(string propretyName, WhereList where)
        {
            string sql = "Select Max(" + this.PropertyNameToFieldInfo(propretyName) + ") From " + BuildFrom(true);
            List<KeyValue<string, object>> paras = new List<KeyValue<string, object>>();
            string whereStr = BuildWhereStr(where, paras);
            if (!string.IsNullOrEmpty(whereStr))
                sql += " Where " + whereStr;

            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);

                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, paras);
                DateTime start = DBLogger.LogWriteStart(sql, paras);
                object count = cmd.ExecuteScalar();
                DBLogger.LogWriteEnd(start, null);
                return count;
            }
            catch (Exception exc)
            {
                exc = BuileOrmException(exc);
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }

        #endregion

        #region Query
        public IList<T> Query(WhereList where) => this.Query_Property(where, null);

        public IList<T> Query_WhereNode(IWhereNode whereNode)
        {
            if (whereNode == null) return Query(null, null);
            else return Query(new WhereList() { whereNode }, null);
        }

        public IList<T> Query(WhereList where, IList<OrderNode> order) => this.Query_Property(where, order);

        /// <summary>
        /// Main query path. The inner select, full or limited to propertis, is wrapped as a
        /// subquery under T's alias. Filter, ordering and row limit go on the outer query in the
        /// form each dialect expects, and where.TotalCount can be filled in as well.
        /// </summary>
        public IList<T> Query_Property(WhereList where, IList<OrderNode> order, params string[] propertis)
        {
            string whereStr_fst = null;
            // Row-limit text by kind: Oracle uses a Rownum condition, MySQL a trailing Limit, and
            // every other kind a Top after Select.
            if (where != null && where.MaxResults > 0)
                if (DbConnProvider.DBKind == DbKind.Oracle)
                    whereStr_fst = "Rownum<=" + where.MaxResults;
                else if (DbConnProvider.DBKind == DbKind.MySQL)
                    whereStr_fst = "Limit " + where.MaxResults;
                else
                    whereStr_fst = "Top " + where.MaxResults;

            List<KeyValue<string, object>> List = new List<KeyValue<string, object>>();
            string whereStr = (where == null || where.Count == 0) ? null : BuildWhereStr(where, List);
            // DISTINCT is added only when the filter asks for distinct results.
            string firstStr = "Select " + ((where == null || !where.IsDistinctResults) ? null : "DISTINCT");
            string fieldStr = (propertis != null && propertis.Length > 0) ? GetQuerySql(propertis) : GetQuerySql();
            string orderSql = (order == null || order.Count == 0) ? null : OrderBuild.GetSqlOrder(PropertyNameToFieldInfo, order);
            string sql;
            // On SQL Server with MaxResults 10 this gives Select Top 10 * From( Select t.Id As
            // Id,... ) t Where <filter><order>;. On MySQL the same becomes Select * From( ... ) t
            // Where <filter><order> Limit 10;.
            if (DbConnProvider.DBKind == DbKind.MySQL)
                sql = firstStr + " * From( " + fieldStr + " ) " + Config.OrmInfoMng.TableAlias +
               (string.IsNullOrEmpty(whereStr) ? null : " Where " + whereStr) +
               (string.IsNullOrEmpty(orderSql) ? null : orderSql) +
               (string.IsNullOrEmpty(whereStr_fst) ? null : " " + whereStr_fst) + ";";
            else if (DbConnProvider.DBKind == DbKind.Oracle)
            {
                // Oracle gets neither Top nor Limit here, so Rownum<=n is joined with AND into the
                // Where condition.
                if (!string.IsNullOrEmpty(whereStr_fst))
                {
                    whereStr = string.IsNullOrEmpty(whereStr) ? whereStr_fst : whereStr + " AND " + whereStr_fst;
                }
                sql = firstStr + " * From( " + fieldStr + " ) " + Config.OrmInfoMng.TableAlias +
               (string.IsNullOrEmpty(whereStr) ? null : " Where " + whereStr) +
               (string.IsNullOrEmpty(orderSql) ? null : orderSql) + ";";
            }
            else
                sql = firstStr + (string.IsNullOrEmpty(whereStr_fst) ? null : " " + whereStr_fst) + " * From( " + fieldStr + " ) " + Config.OrmInfoMng.TableAlias +
                (string.IsNullOrEmpty(whereStr) ? null : " Where " + whereStr) +
                (string.IsNullOrEmpty(orderSql) ? null : orderSql) + ";";
            IList<T> result = SQLQuery(sql, List.ToArray());

            // TotalCount is computed only when requested and a limit is set. Fewer rows than the
            // limit means the result is complete, so its size is the total. A full page triggers a
            // separate count with the same filter and parameters; limit 20 with 7 rows gives 7
            // without a second query.
            if (where != null && where.MaxResults > 0 && where.GetTotalCount)
                if (result.Count < where.MaxResults)
                    where.TotalCount = result.Count;
                else
                {
                    string sqlTotal = "Select Count(" + (Config.OrmInfoMng.PKOrmInfo == null ? "1" :
                              Config.OrmInfoMng.TableAlias + "." + Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName) +
                              ") From " + BuildFrom(true);
                    if (!string.IsNullOrEmpty(whereStr)) sqlTotal += " Where " + whereStr;
                    // The count runs on its own connection and without the instance lock.
                    IDbConnection conn = DbConnProvider.OpenConn();
                    try
                    {
                        DateTime start = DBLogger.LogWriteStart(sqlTotal, List);
                        where.TotalCount = Convert.ToInt32(CreateCmdAndSetPara(conn, sqlTotal, List).ExecuteScalar());
                        DBLogger.LogWriteEnd(start, null);
                    }
                    catch (Exception exc)
                    {
                        exc = BuileOrmException(exc);
                        AppLogger.Error(sqlTotal, exc);
                        throw exc;
                    }
                    finally
                    {
                        DbConnProvider.CloseConn(conn);
                    }
                }
            return result;
        }

        /// <summary>
        /// Runs the given SQL and maps every row to a T through the list-read map cache. A null
        /// Paras array passes no parameters.
        /// </summary>
        public IList<T> SQLQuery(string sql, params KeyValue<string, object>[] Paras)
        {
            List<KeyValue<string, object>> List = Paras == null ? null : new List<KeyValue<string, object>>(Paras);
            IDbConnection conn = DbConnProvider.OpenConn();
            try
            {
                Monitor.Enter(_lock);
                //设置日志
                DateTime start = DBLogger.LogWriteStart(sql, List);

                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, List);
                using (IDataReader dr = cmd.ExecuteReader())
                {
                    DateTime now = DateTime.Now;
                    MapBuf_GetCollect_DataReader = MakeMap(MapBuf_GetCollect_DataReader, dr);
                    IList<T> list = new List<T>();
                    while (dr.Read())
                        list.Add(GetEntity(MapBuf_GetCollect_DataReader, dr));
                    // ReturnCount uses the same numeric format as the timing, so 3 rows are logged
                    // as 3.000.
                    DBLogger.LogWriteEnd(start, "执行时长:" + (DateTime.Now - now).TotalMilliseconds.ToString("#########0.000") +
                        "|ReturnCount:" + list.Count.ToString("#########0.000"));
                    return list;
                }
            }
            catch (Exception exc)
            {
                exc = BuileOrmException(exc);
                AppLogger.Error(sql, exc);
                throw exc;
            }
            finally
            {
                Monitor.Exit(_lock);
                DbConnProvider.CloseConn(conn);
            }
        }
        #endregion

        #region KeyCollection_Limit

        /// <summary>
        /// ROW_NUMBER-based paging with a zero-based pageIndex. Without an order the rows are
        /// numbered by the key column, so T must then have a key.
        /// </summary>
        public IList<T> Query_Paging(WhereList where, IList<OrderNode> order,
            int pageIndex, int pageSize)
        {
            string sql = GetQuerySql();
            string orderStr;
            if (order == null || order.Count == 0)
                orderStr = " ORDER BY " + Config.OrmInfoMng.PKOrmInfo.PkAttribute.FieldName;
            else
                orderStr = OrderBuild.GetSqlOrder(PropertyNameToFieldInfo, order);
            // The rows that pass the filter are numbered as NUM in that order.
            sql = "Select * From (Select ROW_NUMBER() OVER(" + orderStr + ") As NUM, " + Config.OrmInfoMng.TableAlias + ".* From (" + sql + ") " + Config.OrmInfoMng.TableAlias;

            List<KeyValue<string, object>> Paras = new List<KeyValue<string, object>>();
            string whereStr = BuildWhereStr(where, Paras);
            if (!string.IsNullOrEmpty(whereStr))
                sql += " Where " + whereStr;
            // pageIndex 2 and pageSize 10 keep NUM from 21 to 30, the third page, ordered by NUM.
            sql += ") " + Config.OrmInfoMng.TableAlias + " Where NUM>" + (pageIndex * pageSize) + " And NUM<=" + ((pageIndex + 1) * pageSize) + " Order By NUM";
            return SQLQuery(sql, Paras.ToArray());
        }
        #endregion

        #region Update
        /// <summary>
        /// Full-update statement cached on first use by Update without a property list.
        /// </summary>
        protected string updateSql = null;

        private string BuildUpdateAllSql()
        {
            string f = null;
            foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                if (p.ByDBWrite)
                {
                    string ff = p.OrmAttribute.FieldName + "=" + DbDialect.ParaPrefix + p.OrmAttribute.FieldName;
                    f = (string.IsNullOrEmpty(f) ? null : f + ",") + ff;
                }

            string pkName = this.Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            return "Update " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Set " + f + " Where " + pkName + "=" + DbDialect.ParaPrefix + pkName;
        }

        /// <summary>
        /// With no properties named, all writable columns are sent through the cached statement;
        /// otherwise only the named ones, in SQL built per call. Returns (true, null) only when
        /// exactly one row changed and (false, null) for zero or several rows. It returns (false,
        /// message) when AddPara rejects a value, before anything runs.
        /// </summary>
        public KeyValuePair<bool, string> Update(T value, params string[] properties)
        {
            if (this.Config.OrmInfoMng.PKOrmInfo == null)
                throw new Exception(typeof(T).Name + "没有OrmKey标记注释的属性");

            if (IsMappingEventInterceptor) (value as IMappingEventInterceptor).BeforeSave();

            string updateSql = null;
            List<KeyValue<string, object>> Paras = new List<KeyValue<string, object>>();

            string pkName = this.Config.OrmInfoMng.PKOrmInfo.OrmAttribute.FieldName;
            if (properties == null || properties.Length == 0)
            {//全部更新

                if (string.IsNullOrEmpty(this.updateSql))
                    this.updateSql = this.BuildUpdateAllSql();

                foreach (OrmInfoAndPropertyMap p in Config.OrmInfoMng.PropertyOrmInfoList)
                    if (p.ByDBWrite)
                    {
                        object propValue = p.PropertyInfo.GetValue(value, null);
                        Exception objectValueException = AddPara(Paras, propValue, p);
                        if (objectValueException != null)
                            return new KeyValuePair<bool, string>(false, objectValueException.Message);
                    }
                updateSql = this.updateSql;
            }
            else
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    string propertyName = properties[i];
                    // The key cannot be in the Set list because it also selects the row.
                    if (propertyName == Config.OrmInfoMng.PKOrmInfo.PropertyInfo.Name)
                        throw new Exception("更新时，主键属性不允许更新操作:" + typeof(T).Name + "." + propertyName);

                    OrmInfoAndPropertyMap om = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
                    if (om == null || !om.ByDBWrite)
                        throw new Exception(typeof(T).Name + "." + propertyName + "," + "实体属性没有设置ORM属性");

                    string fieldName = om.OrmAttribute.FieldName;
                    string nodeSql = fieldName + "=" + DbDialect.ParaPrefix + om.OrmAttribute.FieldName;
                    updateSql = (string.IsNullOrEmpty(updateSql) ? null : updateSql + ",") + nodeSql;

                    object propValue = om.PropertyInfo.GetValue(value, null);
                    Exception objectValueException = AddPara(Paras, propValue, om);
                    if (objectValueException != null)
                        return new KeyValuePair<bool, string>(false, objectValueException.Message);
                }
                updateSql = "Update " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Set " + updateSql + " Where " + pkName + "=" + DbDialect.ParaPrefix + pkName;
            }

            // The key value goes in last, after the Set values, named by its bare field name like
            // the others.
            Paras.Add(new KeyValue<string, object>(pkName, Config.OrmInfoMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
            int ret = ExecuteNonQuery(updateSql, Paras);
            return new KeyValuePair<bool, string>(ret == 1, null);
        }

        /// <summary>
        /// Updates each non-null entity in order and stops at the first false result, returning how
        /// many succeeded before it. Update also returns false when no row matched, so a missing
        /// row stops the list with a null message.
        /// </summary>
        public KeyValuePair<int, string> Update_List(IList<T> values, params string[] properties)
        {
            int num = 0;
            foreach (T t in values)
            {
                if (t != null)
                {
                    KeyValuePair<bool, string> kv = this.Update(t, properties);
                    if (!kv.Key) return new KeyValuePair<int, string>(num, kv.Value);
                    num++;
                }
            }
            return new KeyValuePair<int, string>(num, null);
        }
        #endregion

        /// <summary>
        /// 【扩展性最强的灵活更新方式,可以传入自定义的更新属性和条件】
        /// </summary>
        /// <param name="where">更新条件</param>
        /// <param name="propertyNameValueList">待更新的属性名与值</param>
        public KeyValuePair<int, string> Update_Where(WhereList where, params KeyValue<string, object>[] propertyNameValueList)
        {
            // Sets the given columns on every row the filter matches and returns the affected
            // count. Each name must be a writable property other than the key, and values pass
            // AddPara's rules. A null or empty where gives no Where clause, so all rows of the
            // table are updated.
            if (this.Config.OrmInfoMng.EntityAttribute == null)
                throw new Exception("待写入的类型不是数据库表或视图类型:" + this.Config.OrmInfoMng.EntityType.FullName);
            if (propertyNameValueList == null || propertyNameValueList.Length == 0) return new KeyValuePair<int, string>(0, null);
            string updateSql = null;
            List<KeyValue<string, object>> Paras = new List<KeyValue<string, object>>();
            for (int i = 0; i < propertyNameValueList.Length; i++)
            {
                KeyValue<string, object> kv = propertyNameValueList[i];
                if (kv.Key == Config.OrmInfoMng.PKOrmInfo.PropertyInfo.Name)
                    throw new Exception("更新时，主键属性不允许更新操作:" + typeof(T).Name + "." + kv.Key);

                OrmInfoAndPropertyMap om = Config.OrmInfoMng.GetOrmInfoFormPropertyName(kv.Key);
                if (om == null || !om.ByDBWrite)
                    throw new Exception(typeof(T).Name + "." + kv.Key + "," + "实体属性没有设置ORM属性");

                string fieldName = om.OrmAttribute.FieldName;
                string nodeSql = fieldName + "=" + DbDialect.ParaPrefix + om.OrmAttribute.FieldName;
                updateSql = (string.IsNullOrEmpty(updateSql) ? null : updateSql + ",") + nodeSql;

                object propValue = kv.Value;
                Exception objectValueException = AddPara(Paras, propValue, om);
                if (objectValueException != null)
                    return new KeyValuePair<int, string>(0, objectValueException.Message);
            }
            updateSql = "Update " + this.Config.OrmInfoMng.EntityAttribute.TableName + " Set " + updateSql;
            // The filter uses bare column names because this UPDATE names the table without an
            // alias or joins.
            string whereStr = BuildWhereStr_Update(where, Paras);
            if (!string.IsNullOrEmpty(whereStr))
                updateSql += " Where " + whereStr;

            int r = ExecuteNonQuery(updateSql, Paras);
            return new KeyValuePair<int, string>(r, null);
        }

        /// <summary>
        /// 专门适用于Update_Where使用的方法(路径不会带表别名，只是表内的原生字段名)
        /// </summary>
        protected string BuildWhereStr_Update(WhereList where, IList<KeyValue<string, object>> paras)
        {
            if (where == null || where.Count == 0) return null;
            return where.GetSqlWhere(DbDialect, PropertyNameToFieldInfo_Update, paras);
        }

        /// <summary>
        /// Column resolver for Update_Where. It returns the field name without an alias and rejects
        /// join-value properties, whose columns belong to another table.
        /// </summary>
        protected FieldInfo PropertyNameToFieldInfo_Update(string propertyName)
        {
            propertyName = propertyName.SafeTrim();
            if (string.IsNullOrEmpty(propertyName)) throw new Exception("propertyName字符串不能为空");
            OrmInfoAndPropertyMap ormInfo = Config.OrmInfoMng.GetOrmInfoFormPropertyName(propertyName);
            if (ormInfo == null) throw new Exception("未能在实体类型中找到属性:" + typeof(T).Name + "." + propertyName);

            if (ormInfo is OrmJoinValueInfoAndPropertyMap)
                throw new Exception("联结属性不支持更新操作:" + typeof(T).Name + "." + propertyName);
            string fullName = ormInfo.OrmAttribute.FieldName;
            FieldInfo result = new FieldInfo();
            result.FieldFullName = fullName;
            result.IsDefaultEqsDBNull = !ormInfo.InterdictNull;
            return result;
        }

        #region 关闭所有连接
        /// <summary>
        /// 关闭所有连接
        /// </summary>
        public void CloseAllConn()
        {
            // Asks the provider for a connection and calls Close on that one connection object.
            IDbConnection connector = DbConnProvider.OpenConn();
            connector.Close();
        }
        #endregion

    }
}
