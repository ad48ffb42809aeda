/*
 * Base class for entities that map themselves onto one stored procedure. The procedure name comes
 * from a StoredProcAttribute on the class or a base class, or falls back to the runtime class
 * name. The parameters come from readable, writable value-type or string properties marked with
 * StoredProcParaAttribute. GetParameterMap builds that list once per instance and also fills the
 * procedure info that Execute reads, so Execute calls it first. Execute sends input values, runs
 * the procedure, copies non-input values back into the same properties, and closes the connection
 * even when a step throws.
 */
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    public abstract class StoredProcedureBase
    {
        /// <summary>
        /// 对应存储过程的特性信息
        /// </summary>
        private StoredProcAttribute _storedProcedureInfo;

        /// <summary>
        /// 对应存储过程的特性信息
        /// </summary>
        protected StoredProcAttribute StoredProcedureInfo
        {
            get { return _storedProcedureInfo; }
            set { _storedProcedureInfo = value; }
        }

        /// <summary>
        /// 参数列表
        /// </summary>
        private IList<StoredProcParaAttribute> _parameterMap;

        /// <summary>
        /// 参数列表
        /// </summary>
        protected IList<StoredProcParaAttribute> ParameterMap
        {
            get { return _parameterMap; }
            set { _parameterMap = value; }
        }

        /// <summary>
        /// 返回实体延迟加载类型的存储过程属性对象
        /// </summary>
        protected StoredProcAttribute GetStoredProcedureAttribute(System.Type entityType)
        {
            // Reaching object ends the walk up the inheritance chain with null, meaning no class
            // from the entity up to its root carried the attribute.
            if (entityType == typeof(object))
            {
                return null;
            }
            foreach (System.Attribute attribute in entityType.GetCustomAttributes(true))
            {
                if (attribute is StoredProcAttribute)
                {
                    // The attribute nearest the entity wins, and it is cloned so that filling in a
                    // default name later leaves the reflected instance untouched.
                    StoredProcAttribute newAttribte = (attribute as StoredProcAttribute).Clone();
                    return newAttribte;
                }
            }
            return GetStoredProcedureAttribute(entityType.BaseType);
        }

        /// <summary>
        /// 返回实体属性上的参数为输入输出参数的特性
        /// </summary>
        protected StoredProcParaAttribute GetParameterDirectionAttribute(PropertyInfo propertyInfo)
        {
            // Returns the first StoredProcParaAttribute on the property or null; AllowMultiple is
            // false on that attribute, so there is at most one to find.
            foreach (System.Attribute attribute in propertyInfo.GetCustomAttributes(true))
            {
                if (attribute is StoredProcParaAttribute)
                {
                    StoredProcParaAttribute spp = attribute as StoredProcParaAttribute;
                    return spp;
                }
            }
            return null;
        }

        /// <summary>
        /// 返回参数列表
        /// </summary>
        protected IList<StoredProcParaAttribute> GetParameterMap()
        {
            // Cached per instance after the first call, so each entity object reflects over its
            // type only once.
            if (_parameterMap != null)
            {
                return _parameterMap;
            }
            _storedProcedureInfo = GetStoredProcedureAttribute(this.GetType());
            if (_storedProcedureInfo == null)
            {
                // No attribute anywhere in the chain: a default one is made so the name fallback
                // below still applies.
                _storedProcedureInfo = new StoredProcAttribute();
            }
            if (string.IsNullOrEmpty(_storedProcedureInfo.StoredProcedureName))
            {
                // Example: an entity class named SaveOrder with no procedure name calls the
                // procedure SaveOrder; GetType gives the runtime class, not this base.
                _storedProcedureInfo.StoredProcedureName = this.GetType().Name;
            }
            this._parameterMap = new List<StoredProcParaAttribute>();
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                // Properties of any other reference type are skipped even when marked, and so are
                // read-only or write-only ones.
                if (p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                {
                    if (p.CanWrite && p.CanRead)
                    {
                        StoredProcParaAttribute spd = this.GetParameterDirectionAttribute(p);
                        if (spd == null)
                        {
                            continue;
                        }
                        // Cloned before PropertyInfo, name and direction are set on it, so the
                        // attribute instance that reflection returned is not changed.
                        spd = spd.Clone();
                        spd.PropertyInfo = p;
                        if (string.IsNullOrEmpty(spd.ParameterName))
                        {
                            spd.ParameterName = p.Name;
                        }
                        // Zero is not a ParameterDirection member (Input is 1), so an attribute
                        // that never set Direction becomes an input parameter.
                        if (spd.Direction == 0)
                        {
                            spd.Direction = ParameterDirection.Input;
                        }
                        this._parameterMap.Add(spd);
                    }
                }
            }
            return this._parameterMap;
        }

        /// <summary>
        /// 执行通过存储过程封装的数据库操作
        /// </summary>
        public virtual void Execute(IDbConnProvider connProvider)
        {
            IList<StoredProcParaAttribute> parameterMap = GetParameterMap();
            List<IDbDataParameter> idps = new List<IDbDataParameter>();
            // Opened before the try, so if OpenConn throws there is no connection for the finally
            // block to close.
            IDbConnection conn = connProvider.OpenConn();
            try
            {
                IDbCommand cmd = conn.CreateCommand();
                // A negative ConnectTimeOut keeps the command's own timeout; zero and above are
                // copied as they are.
                if (connProvider.ConnectTimeOut >= 0)
                {
                    cmd.CommandTimeout = connProvider.ConnectTimeOut;
                }
                cmd.CommandText = _storedProcedureInfo.StoredProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;
                foreach (StoredProcParaAttribute spd in parameterMap)
                {
                    IDbDataParameter dp = cmd.CreateParameter();
                    dp.ParameterName = spd.ParameterName;
                    dp.Direction = spd.Direction;
                    if (spd.Size > 0) //长度大于0的时候需要设置参数的长度值,默认值为0
                    {
                        dp.Size = spd.Size;
                    }

                    if (spd.Direction == ParameterDirection.Input || spd.Direction == ParameterDirection.InputOutput) //只有输入和输入输出参数类型才设置参数值
                    {
                        object value = spd.PropertyInfo.GetValue(this, null);
                        // Example: with Size 10, a 12-character string throws before the procedure
                        // runs; null values and non-string properties are not length-checked.
                        if (spd.Size > 0 && spd.PropertyInfo.PropertyType == typeof(string) && value != null && ((string)value).Length > spd.Size)
                        {
                            throw new System.Exception("实体" + this.GetType().Name + "对应存储过程的参数属性" + spd.PropertyInfo.Name + "指定了固定长度" + spd.Size + ",您提供的数据：" + value);
                        }
                        dp.Value = value;
                    }
                    // idps keeps the same order as parameterMap, and the loop after execution
                    // pairs each parameter with its property by that index.
                    idps.Add(dp);
                    cmd.Parameters.Add(dp);
                }
                cmd.ExecuteNonQuery();
                for (int i = 0; i < idps.Count; i++)
                {
                    // Output, InputOutput and ReturnValue parameters are all copied back; only
                    // pure inputs are skipped.
                    if (idps[i].Direction != ParameterDirection.Input)
                    {
                        IDbDataParameter dp = idps[i];
                        StoredProcParaAttribute spd = parameterMap[i];
                        object value = dp.Value;
                        if (value == null || value is System.DBNull)
                        {
                            // A database NULL, or a null value, is written to the property as
                            // null.
                            spd.PropertyInfo.SetValue(this, null, null);
                            continue;
                        }
                        System.Type valueType = value.GetType();
                        if (spd.PropertyInfo.PropertyType != valueType)
                        {
                            //数据库与属性类型不一致的时候进行类型转换
                            value = System.Convert.ChangeType(value, spd.PropertyInfo.PropertyType);
                        }
                        spd.PropertyInfo.SetValue(this, value, null);
                    }
                }
            }
            finally
            {
                // Runs on success and on any exception, including the length check and conversion
                // failures above.
                conn.Close();
            }
        }
    }
}
