/*
 * Maps rows from a DataTable or an IDataReader onto new instances of an entity class, and entity
 * lists back onto a DataTable. Each converter builds its field-to-property dictionary once in the
 * constructor, from one of three sources: OrmEntityAttribute and OrmPropertyAttribute markings, a
 * name prefix, or an explicit dictionary. Each conversion first turns column names into a
 * per-column PropertyInfo array with MakeMap, then fills one entity per row by column index with
 * GetEntity, so a map only fits rows with the same column layout. A second class presents every
 * public property of a type as a read-only mapped value, and OrmConfig carries per-use settings
 * that can be shallow-copied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Data.Common;
using TorsaRen.Extend;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// T must have a public parameterless constructor because GetEntity creates each result with
    /// new T() before setting mapped properties.
    /// </summary>
    public class ORConvertImpl<T> where T : class,new()
    {
        /// <summary>
        /// Keys are upper-cased field names with the prefix already applied, and values are the
        /// properties that receive those columns. MakeMap upper-cases column names before lookup,
        /// so column matching ignores case.
        /// </summary>
        protected IDictionary<string, PropertyInfo> UpFieldNameUpToPropertyInfoDict { get; private set; }
        /// <summary>
        /// Stored trimmed and upper-cased. ToDataTable also uses it, but there it is joined to the
        /// property name without upper-casing the name.
        /// </summary>
        protected string FieldDefaultPrefix { get; private set; }

        /// <summary>
        /// Passes an empty prefix, so a prefix declared on OrmEntityAttribute, if present, takes
        /// effect.
        /// </summary>
        public ORConvertImpl()
            : this("")
        {
        }

        public ORConvertImpl(string fieldDefaultPrefix)
        {
            // A prefix given here wins over one from the attribute; for example " t_ " becomes
            // "T_".
            FieldDefaultPrefix = ExString.SafeToUpper(ExString.SafeTrim(fieldDefaultPrefix));

            // Only attributes declared directly on T are examined, because inherit is false.
            foreach (Attribute attr in typeof(T).GetCustomAttributes(false))
            {
                if (attr is OrmEntityAttribute)
                {
                    // The attribute prefix is used only when the constructor prefix is empty after
                    // trimming.
                    if (string.IsNullOrEmpty(FieldDefaultPrefix)) FieldDefaultPrefix = ExString.SafeToUpper(ExString.SafeTrim((attr as OrmEntityAttribute).FieldDefaultPrefix));

                    // When T carries OrmEntityAttribute, only properties marked with
                    // OrmPropertyAttribute get mapped, and the return skips the default
                    // all-properties mapping below.
                    CreateMapDictFromOrmAttribute();
                    return;
                }
            }

            // Default mapping: every public instance property maps to prefix plus upper-cased
            // name, so with prefix "T_" the property Name maps to "T_NAME".
            UpFieldNameUpToPropertyInfoDict = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo item in properties)
            {
                string fieldName = FieldDefaultPrefix + item.Name.ToUpper();
                // Properties whose names differ only in case, such as Id and ID, produce the same
                // key and are rejected here.
                if (UpFieldNameUpToPropertyInfoDict.ContainsKey(fieldName))
                {
                    throw new Exception("默认的字段名映射重复! fieldName=" + fieldName);
                }
                UpFieldNameUpToPropertyInfoDict.Add(fieldName, item);
            }
        }

        /// <summary>
        /// Keys of mapDict are field names and values are property names; the pairs must be
        /// one-to-one.
        /// </summary>
        public ORConvertImpl(IDictionary<string, string> mapDict)
        {
            if (mapDict == null || mapDict.Count == 0) { throw new Exception("字段和属性映射字典不能为空！"); }

            UpFieldNameUpToPropertyInfoDict = new Dictionary<string, PropertyInfo>();
            Dictionary<string, bool> fieldNameDict = new Dictionary<string, bool>();
            Dictionary<string, bool> propertyNameDict = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, string> item in mapDict)
            {
                // Both sides are trimmed first, so entries that are null, empty or only spaces are
                // rejected.
                string fn = ExString.SafeTrim(item.Key);
                string pn = ExString.SafeTrim(item.Value);
                if (string.IsNullOrEmpty(fn) || string.IsNullOrEmpty(pn))
                {
                    throw new Exception("字段和属性映射字典不能含有空值或先空格！fieldName=["
                                        + fn + "] propertyName=[" + pn + "]");
                }

                // Field names are compared upper-cased, so "Name" and "NAME" count as duplicates.
                // Property names below are compared exactly as trimmed.
                fn = fn.ToUpper();
                if (fieldNameDict.ContainsKey(fn))
                {
                    throw new Exception("同一个数据字段不能被映射&" + fn);
                }

                if (propertyNameDict.ContainsKey(pn))
                {
                    throw new Exception("同一个类字段不能被映射! propertyName=" + pn);
                }

                // The property is looked up by its exact, case-sensitive name, and a missing
                // property fails the whole constructor.
                PropertyInfo p = typeof(T).GetProperty(pn);
                if (p == null)
                {
                    throw new Exception("类型[" + typeof(T).Name + "]没有这个属性: propertyName=" + pn);
                }

                // fieldNameDict mirrors the keys of the main dictionary; propertyNameDict exists
                // only to enforce that no property is targeted twice.
                fieldNameDict.Add(fn, true);
                propertyNameDict.Add(pn, true);
                UpFieldNameUpToPropertyInfoDict.Add(fn, p);
            }
        }

        /// <summary>
        /// Builds the map from OrmPropertyAttribute markings only. Unmarked properties are left
        /// out, so matching columns are ignored during conversion.
        /// </summary>
        private void CreateMapDictFromOrmAttribute()
        {
            UpFieldNameUpToPropertyInfoDict = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (PropertyInfo p in properties)
            {
                object[] attrs = p.GetCustomAttributes(true);
                foreach (object obj in attrs)
                {
                    if (obj is OrmPropertyAttribute)
                    {
                        OrmPropertyAttribute attr = obj as OrmPropertyAttribute;
                        string fn = ExString.SafeTrim(attr.FieldName);
                        if (string.IsNullOrEmpty(fn))
                        {
                            // An empty FieldName defaults to prefix plus property name,
                            // upper-cased, and the computed name is written back onto this
                            // attribute instance.
                            fn = FieldDefaultPrefix + p.Name;
                            fn = fn.ToUpper();
                            attr.FieldName = fn;
                        }
                        else
                        {
                            fn = fn.ToUpper();
                        }

                        if (UpFieldNameUpToPropertyInfoDict.ContainsKey(fn))
                        {
                            throw new Exception("同一个数据字段不能被映射! fieldname=" + fn);
                        }
                        UpFieldNameUpToPropertyInfoDict.Add(fn, p);
                        // Only the first OrmPropertyAttribute found on a property is used.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Produces one slot per column, leaving null where no property matches. For columns "id"
        /// and "x_name" with only ID mapped to Id, the result is [Id, null].
        /// </summary>
        protected PropertyInfo[] MakeMap(DataTable table)
        {
            PropertyInfo[] map = new PropertyInfo[table.Columns.Count];
            for (int i = 0; i < map.Length; i++)
            {
                PropertyInfo p;
                if (UpFieldNameUpToPropertyInfoDict.TryGetValue(table.Columns[i].ColumnName.ToUpper(), out p))
                {
                    map[i] = p;
                }
                else
                {
                    map[i] = null;
                }
            }

            return map;
        }

        /// <summary>
        /// Reads the row by column index, so map must come from this row's table. Null or DBNull
        /// values leave the property at whatever value new T() gave it.
        /// </summary>
        protected T GetEntity(PropertyInfo[] map, DataRow source)
        {
            T entity = new T();
            // i is declared outside the try so the catch can report the column being processed
            // when the failure happened.
            int i = 0;
            try
            {
                for (; i < map.Length; i++)
                {
                    if (map[i] == null) continue;
                    if (source[i] == null || source[i] is DBNull) continue;

                    PropertyInfo p = map[i];
                    object value = source[i];

                    Type valueType = value.GetType();
                    // When types differ, the value is converted to the property type, or to its
                    // underlying type for Nullable; a decimal value headed for an int? property is
                    // converted to int.
                    if (p.PropertyType != valueType)
                    {
                        // Enum values are converted to int before the final conversion, a step the
                        // IDataReader overload does not take.
                        if (valueType.IsEnum) value = Convert.ChangeType(value, typeof(int));
                        value = Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
                    }
                    p.SetValue(entity, value, null);
                }
            }
            catch (Exception e)
            {
                // The rethrown exception carries the property name, property type, field value and
                // the original message, but not the original exception object.
                PropertyInfo p = map[i];
                object value = source[i];
                throw new Exception("数据赋值错误：[PropertyName=" + p.Name
                                    + "] [PropertyType=" + p.PropertyType
                                    + "] [FieldValue=" + Ex.ToStr(value)
                                    + "] [ErrInfo=" + e.Message);
            }

            return entity;
        }


        /// <summary>
        /// Reads the reader's current record, so the caller must already have advanced it with
        /// Read.
        /// </summary>
        protected T GetEntity(PropertyInfo[] map, IDataReader source)
        {
            T entity = new T();
            int i = 0;
            try
            {
                for (; i < map.Length; i++)
                {
                    if (map[i] == null) continue;
                    if (source[i] == null || source[i] is DBNull) continue;

                    PropertyInfo p = map[i];
                    object value = source[i];

                    Type valueType = value.GetType();
                    if (p.PropertyType != valueType)
                    {
                        value = Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
                    }
                    p.SetValue(entity, value, null);
                }
            }
            catch (Exception e)
            {
                PropertyInfo p = map[i];
                object value = source[i];
                throw new Exception("数据赋值错误：[PropertyName=" + p.Name
                                    + "] [PropertyType=" + p.PropertyType
                                    + "] [FieldValue=" + Ex.ToStr(value)
                                    + "] [ErrInfo=" + e.Message);
            }

            return entity;
        }

        /// <summary>
        /// Same per-column mapping as the DataTable overload, using the reader's field names in
        /// ordinal order.
        /// </summary>
        protected PropertyInfo[] MakeMap(IDataReader dr)
        {
            PropertyInfo[] map = new PropertyInfo[dr.FieldCount];
            for (int i = 0; i < map.Length; i++)
            {
                PropertyInfo p;
                if (UpFieldNameUpToPropertyInfoDict.TryGetValue(dr.GetName(i).ToUpper(), out p))
                {
                    map[i] = p;
                }
                else
                {
                    map[i] = null;
                }
            }

            return map;
        }

        public T ToEntity(DataRow source)
        {
            // Returns null for a null row or a row with no table; otherwise a fresh map is built
            // from the row's table on every call.
            return source == null
                ? null
                : source.Table == null
                    ? null
                    : GetEntity(MakeMap(source.Table), source);
        }

        public IList<T> ToEntityList(DataTable source)
        {
            if (source == null) return null;
            // A null table gives null, while an empty table gives an empty list; the map is built
            // once and reused for all rows.
            if (source.Rows.Count == 0) return new List<T>();

            List<T> ret = new List<T>();
            PropertyInfo[] map = MakeMap(source);
            foreach (DataRow dr in source.Rows)
            {
                ret.Add(GetEntity(map, dr));
            }

            return ret;
        }

        public IList<T> ToEntityList(IDataReader source)
        {
            if (source == null) return null;

            List<T> ret = new List<T>();
            PropertyInfo[] map = MakeMap(source);
            // Consumes the reader until Read returns false, leaving it positioned at the end
            // without closing it.
            while (source.Read())
            {
                ret.Add(GetEntity(map, source));
            }

            return ret;
        }


        public IList<T> ToEntityList(IEnumerable<DataRow> source)
        {
            if (source == null) return null;

            List<T> ret = new List<T>();
            PropertyInfo[] map = null;
            foreach (DataRow dr in source)
            {
                // The map is taken from the first row's table and reused, so every row must share
                // that column layout. An empty sequence yields an empty list.
                if (map == null) { map = MakeMap(dr.Table); }
                ret.Add(GetEntity(map, dr));
            }

            return ret;
        }

        public IList<T> ToEntityList(IEnumerable<IDataReader> source)
        {
            if (source == null) return null;

            List<T> ret = new List<T>();
            PropertyInfo[] map = null;
            foreach (IDataReader dr in source)
            {
                // Each reader is used at its current position with no Read call here, and all of
                // them are mapped with the first reader's column layout.
                if (map == null) { map = MakeMap(dr); }
                ret.Add(GetEntity(map, dr));
            }

            return ret;
        }


        /// <summary>
        /// Creates one column for every public instance property, named prefix plus property name
        /// and typed by the non-nullable underlying type, then loads one row per entity.
        /// </summary>
        public DataTable ToDataTable(IList<T> source)
        {
            DataTable result = new DataTable(typeof(T).Name);
            List<PropertyInfo> ps = new List<PropertyInfo>();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo item in properties)
            {
                ps.Add(item);
                result.Columns.Add(FieldDefaultPrefix + item.Name, Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType);
            }

            object[] values = new object[ps.Count];
            // Loading runs between BeginLoadData and EndLoadData, and the finally block makes sure
            // EndLoadData runs even if reading a property throws.
            result.BeginLoadData();


            try
            {
                foreach (T o in source)
                {
                    for (int i = 0; i < ps.Count; i++)
                    {
                        values[i] = ps[i].GetValue(o, null);
                    }
                    // Passing true accepts changes, so loaded rows are in the Unchanged state.
                    result.LoadDataRow(values, true);
                }
            }
            finally
            {
                result.EndLoadData();
            }

            return result;
        }
    }

    /// <summary>
    /// Describes every public property of T as a value that is read from the database and never
    /// written, under the field name FieldPrefix plus property name. There is no primary key, and
    /// the entity attribute and table alias are unsupported.
    /// </summary>
    public class OrmAttributeMng_ValueEntity<T> : IOrmInfoMng
    {
        public Type EntityType { get; private set; }

        /// <summary>
        /// PropertyName2OrmInfo is keyed by exact property name; FieldName2OrmInfo is keyed by
        /// upper-cased field name.
        /// </summary>
        public IDictionary<string, OrmInfoAndPropertyMap> PropertyName2OrmInfo;
        public IDictionary<string, OrmInfoAndPropertyMap> FieldName2OrmInfo;

        public OrmEntityAttribute EntityAttribute
        {
            // Reading this property always throws.
            get { throw new Exception("不支持此动作！"); }
        }


        public string TableAlias
        {
            get { throw new Exception("不支持此动作！"); }
        }

        public OrmPKInfoAndPropertyMap PKOrmInfo
        {
            // Always null, so callers receive no key information for this kind of entity.
            get { return null; }
        }

        public IList<OrmInfoAndPropertyMap> PropertyOrmInfoList { get; private set; }

        public OrmAttributeMng_ValueEntity(string FieldPrefix)
        {
            this.EntityType = typeof(T);
            // The list must be loaded first because LoadOrmInfoDict builds both dictionaries from
            // it.
            this.LoadPropertyOrmInfo(FieldPrefix);
            this.LoadOrmInfoDict();
        }

        /// <summary>
        /// Trims and upper-cases the name so field lookups ignore case; a blank or unknown name
        /// returns null.
        /// </summary>
        public OrmInfoAndPropertyMap GetOrmInfoFormFieldName(string fieldName)
        {
            fieldName = ExString.SafeTrim(fieldName);
            if (string.IsNullOrEmpty(fieldName)) return null;
            fieldName = fieldName.ToUpper();


            OrmInfoAndPropertyMap info;
            this.FieldName2OrmInfo.TryGetValue(fieldName, out info);
            return info;
        }

        /// <summary>
        /// Property-name lookup is exact after trimming, so case must match.
        /// </summary>
        public OrmInfoAndPropertyMap GetOrmInfoFormPropertyName(string propertyName)
        {
            propertyName = ExString.SafeTrim(propertyName);
            if (string.IsNullOrEmpty(propertyName)) return null;

            OrmInfoAndPropertyMap info;
            this.PropertyName2OrmInfo.TryGetValue(propertyName, out info);
            return info;
        }

        private void LoadPropertyOrmInfo(string FieldPrefix)
        {
            this.PropertyOrmInfoList = new List<OrmInfoAndPropertyMap>();
            // GetProperties with no flags returns public properties, both instance and static, and
            // each one becomes a mapping with IgnoreWrite true, ByDBRead true and ByDBWrite false.
            foreach (PropertyInfo p in this.EntityType.GetProperties())
            {
                OrmValueAttribute attribute = new OrmValueAttribute()
                {
                    FieldName = FieldPrefix + p.Name,
                    IgnoreWrite = true,
                    ValueKind = OrmValueKind.Common
                };
                OrmValueInfoAndPropertyMap map = new OrmValueInfoAndPropertyMap()
                { ValueAttribute = attribute, PropertyInfo = p, ByDBRead = true, ByDBWrite = false, OrmAttribute = attribute };
                this.PropertyOrmInfoList.Add(map);
            }
        }

        /// <summary>
        /// Dictionary.Add throws on duplicate keys, so two field names that differ only in case
        /// would make the constructor fail.
        /// </summary>
        private void LoadOrmInfoDict()
        {
            this.PropertyName2OrmInfo = new Dictionary<string, OrmInfoAndPropertyMap>();
            this.FieldName2OrmInfo = new Dictionary<string, OrmInfoAndPropertyMap>();

            foreach (OrmInfoAndPropertyMap item in this.PropertyOrmInfoList)
            {
                this.PropertyName2OrmInfo.Add(item.PropertyInfo.Name, item);
                if (!string.IsNullOrEmpty(item.OrmAttribute.FieldName))
                    this.FieldName2OrmInfo.Add(item.OrmAttribute.FieldName.ToUpper(), item);
            }
        }
    }

    /// <summary>
    /// Settings bundled for one ORM operation: the table name, the mapping source and whether
    /// native errors are returned.
    /// </summary>
    public class OrmConfig
    {
        public bool IsReturnNativeError { get; set; }
        public string TableName { get; set; }
        public IOrmInfoMng OrmInfoMng { get; set; }

        public OrmConfig Clone()
        {
            // The copy is shallow, so the clone shares the same IOrmInfoMng instance as the
            // original.
            return MemberwiseClone() as OrmConfig;
        }

    }

}
