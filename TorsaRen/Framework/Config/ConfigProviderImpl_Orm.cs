/*
 * Stores per-user configuration strings as rows of a database table through
 * OrmPlanar<EnConfigItem>, each row identified by UserId, Section and Key. Every call queries the
 * database afresh, either through GetEntity or with a UserId filter, and nothing is cached.
 * LoadString writes a missing item with its default, ReadString only reads, and WriteString
 * inserts a row or updates its Value. GetConfig returns a ConfigImpl bound to this provider and
 * one user id. Database errors are not caught here.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.Log;

namespace TorsaRen.Framework.Config
{
    public class ConfigProviderImpl_Orm : IConfigProvider
    {
        protected OrmPlanar<EnConfigItem> Orm { get; set; }

        public ConfigProviderImpl_Orm(IDbConnProvider connProvider, string configTableName)
            : this(connProvider, configTableName, null)
        {
        }

        public ConfigProviderImpl_Orm(IDbConnProvider connProvider, string configTableName, ISimpleLog log)
        {
            // After SafeTrim, a null or empty name throws, with a message built from the type
            // name, e.g. ConfigProviderImpl_Orm_config_table_name_missing.
            configTableName = ExString.SafeTrim(configTableName);
            if (string.IsNullOrEmpty(configTableName))
                throw new Exception(this.GetType().Name + "_config_table_name_missing");

            // The connection's dialect is passed to the OrmLogger along with the log, which may be
            // null.
            var dialect = connProvider.GetDbDialect();
            var cfg = new OrmConfig { TableName = configTableName };
            Orm = new OrmPlanar<EnConfigItem>(connProvider, cfg, log,new OrmLogger(log,dialect));
        }

        public void TryCreateTable()
        {
            Orm.TryCreateTable(null);
        }

        protected EnConfigItem GetEntity(string userId, string section, string key)
        {
            var entityList = Orm.Query(new WhereList
            {
                new WhereNodeString("UserId",userId),
                new WhereNodeString("Section",section),
                new WhereNodeString("Key",key),
            });

            // No match yields null. If several rows share the same user, section and key, the
            // first row the query returns is used.
            if (entityList.Count < 1)
                return null;

            return entityList[0];
        }

        public string LoadString(string userId, string section, string key, string defValue, string remark = null)
        {
            return GetString(userId, section, key, defValue, remark, true);
        }

        public string ReadString(string userId, string section, string key, string defValue)
        {
            return GetString(userId, section, key, defValue, null, false);
        }

        private string GetString(string userId, string section, string key, string defValue, string remark, bool autoAdd)
        {
            //direct get
            var entity = GetEntity(userId, section, key);
            if (entity == null)
            {
                if (autoAdd)
                {
                    // LastModifyTime takes the local clock; the default and the remark are stored
                    // as given.
                    Orm.Add(new EnConfigItem
                    {
                        UserId = userId,
                        Section = section,
                        Key = key,
                        LastModifyTime = DateTime.Now,
                        Value = defValue,
                        Remark = remark,
                    });
                }
                return defValue;
            }
            else
                return entity.Value;
        }

        public bool WriteString(string userId, string section, string key, string value, string remark)
        {
            var entity = GetEntity(userId, section, key);
            if (entity == null)
            {
                entity = new EnConfigItem
                {
                    UserId = userId,
                    Section = section,
                    Key = key,
                    LastModifyTime = DateTime.Now,
                    Value = value,
                    Remark = remark,
                };
                Orm.Add(entity);
            }

            // A newly added entity already holds value, so this branch only runs for an existing
            // row with a different value. The new remark is set on the object, but only the Value
            // column is named in the update list, and LastModifyTime is left unchanged.
            if (entity.Value != value)
            {
                entity.Value = value;
                entity.Remark = remark;
                Orm.Update(entity, new string[] { "Value" });
            }

            // Always returns true; failures reach the caller as exceptions from the ORM.
            return true;
        }

        //复制
        public bool CloneConfig(string sourceUserId, string targetUserId)
        {
            var data = Orm.Query(new WhereList
            {
                new WhereNodeString("UserId",sourceUserId),
            });
            foreach (var item in data)
            {
                // Each source row goes through WriteString, so matching target items are
                // overwritten, target items missing from the source are kept, and remarks are not
                // copied.
                WriteString(targetUserId, item.Section, item.Key, item.Value, null);
            }
            return true;
        }

        public IConfig GetConfig(string userId)
        {
            return new ConfigImpl(this, userId);
        }

        //list
        public IList<ConfigItem> ListConfigItems(string userId)
        {
            var rr = new List<ConfigItem>();

            foreach (var item in Orm.Query(new WhereList { new WhereNodeString("UserId", userId) }))
            {
                // Only section, key and value are carried over. An unknown user gives an empty
                // list, not null.
                rr.Add(new ConfigItem { Section = item.Section, Key = item.Key, Value = item.Value });
            }
             
            return rr;
        }
        public void ClearConfig(string userId)
        {
            Orm.Delete_Where(new WhereList { new WhereNodeString("UserId", userId) });
        }
        public int GetItemsCount(string userId)
        {
            return Orm.GetCount(new WhereList { new WhereNodeString("UserId", userId) });
        }


    }

    /// <summary>
    /// One table row per user, section and key. AutoId is the primary key. The three lookup columns
    /// are indexed, sized 150 and marked InterdictStrAutoCut, and Section and Key also carry
    /// InterdictNull.
    /// </summary>
    [OrmEntity(FieldDefaultPrefix = "F")]
    public class EnConfigItem
    {
        [OrmPK]
        public long AutoId { get; set; }

        [OrmValue(Size = 150, ValueKind = OrmValueKind.InterdictStrAutoCut, Index = true)]
        public string UserId { get; set; }

        [OrmValue]
        public DateTime LastModifyTime { get; set; }

        [OrmValue(Size = 150, ValueKind = OrmValueKind.InterdictStrAutoCut, Index = true, InterdictNull = true)]
        public string Section { get; set; }

        [OrmValue(Size = 150, ValueKind = OrmValueKind.InterdictStrAutoCut, Index = true, InterdictNull = true)]
        public string Key { get; set; }
        
        [OrmValue(Size = 50)]
        public string Remark { get; set; }
        /// <summary>
        /// Value uses the Memo kind and has no Size, whereas Remark is limited to 50.
        /// </summary>
        [OrmValue(ValueKind = OrmValueKind.Memo)]
        public string Value { get; set; }

        /// <summary>
        /// Shallow copy; every property is a string or a value type, so the copy shares nothing
        /// mutable.
        /// </summary>
        public EnConfigItem Clone()
        {
            return MemberwiseClone() as EnConfigItem;
        }


    }
}
