/*
 * Keeps per-user configuration in one database table through an ORM, one EnListConfigItem per row.
 * Single string values go through GetString and WriteString, which use the first row matching
 * user, section and key. List values keep one row per value, and SetConfig_* reconciles stored
 * rows against a requested list by deleting rows whose value is absent and adding rows for new
 * values. ListConfigImpl binds a user id and passes section and key through CommCfgAndWhereConst
 * before delegating to the provider's protected methods.
 */
using System;
using System.Collections.Generic;
using System.Text;

using TorsaRen.Framework.Config;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using TorsaRen.DB;
using TorsaRen.Framework.Log;
using TorsaRen.Framework.Criterion;
using System.Data;

namespace TorsaRen.Framework.Config
{
    public class ListConfigProviderImpl_Orm : IListConfigProvider, IConfigProvider
    {
        #region == {A8140708-86B8-45fe-8966-931B57EFBC0F} Orm ==
        protected OrmPlanar<EnListConfigItem> Orm { get; private set; }
        #endregion

        public ListConfigProviderImpl_Orm(IDbConnProvider connProvider, String configTableName
            ) : this(connProvider, configTableName, null) { }

        public ListConfigProviderImpl_Orm(IDbConnProvider connProvider, String configTableName
            , ISimpleLog log
            )
        {
            // The table name is trimmed first, so a blank name throws just like an empty one.
            configTableName = configTableName.SafeTrim();
            if (String.IsNullOrEmpty(configTableName)) throw new Exception(typeof(ListConfigProviderImpl_Orm).Name + ".configTableName ψ为空.");

            // The connection's dialect is handed to the ORM logger together with the optional log.
            IDbDialect svrDlgt = connProvider.GetDbDialect();
            Orm = new OrmPlanar<EnListConfigItem>(connProvider
                , new OrmConfig() { TableName = configTableName }
                , log
                , new OrmLogger(log, svrDlgt)
                );
        }

        public void TryCreateTable()
        {
            this.Orm.TryCreateTable(null);
        }

        #region == {6164a8bb-2d72-4d20-a883-effea720df1f} IListConfigProvider ==
        #region ** Hided **

        protected IList<EnListConfigItem> QueryEntity(String userId, String section, String key)
        {
            // Every list and single-value operation funnels through this query, which filters on
            // UserId, Section and Key together.
            IList<EnListConfigItem> arr = this.Orm.Query(new WhereList() {
                    new WhereNodeString("UserId",userId)
                    ,new WhereNodeString("Section",section)
                    ,new WhereNodeString("Key",key)
                });
            return arr;
        }

        protected IList<int> GetConfig_Int32(String userId, String section, String key)
        {
            // The set collapses repeated stored values, so each value appears once in the returned
            // list.
            HashSet20<int> values = new HashSet20<int>();
            foreach (EnListConfigItem entity in QueryEntity(userId, section, key))
            {
                // The 64-bit value is narrowed to int. In an unchecked context 4294967297 becomes
                // 1.
                values.Add((int)entity.ValueInt64);
            }
            List<int> list = new List<int>();
            foreach (int value in values)
            {
                list.Add(value);
            }
            return list;
        }

        protected IList<long> GetConfig_Int64(String userId, String section, String key)
        {
            HashSet20<long> values = new HashSet20<long>();
            foreach (EnListConfigItem entity in QueryEntity(userId, section, key))
            {
                values.Add(entity.ValueInt64);
            }
            List<long> list = new List<long>();
            foreach (long value in values)
            {
                list.Add(value);
            }
            return list;
        }

        protected IList<String> GetConfig_String(String userId, String section, String key)
        {
            HashSet20<String> values = new HashSet20<String>();
            foreach (EnListConfigItem entity in QueryEntity(userId, section, key))
            {
                // Only ValueString is read, so rows written through the integer setters contribute
                // their ValueString instead.
                values.Add(entity.ValueString);
            }
            List<String> list = new List<String>();
            foreach (String value in values)
            {
                list.Add(value);
            }
            return list;
        }

        protected void SetConfig_Int32(String userId, String section, String key, IList<int> values)
        {
            // A null list is treated as empty, which deletes every stored row for this user,
            // section and key.
            if (values == null) values = new List<int>();
            // Example: stored {1,2,3}, values {2,4}. Rows 1 and 3 go to the delete list, 4 is
            // added, and 2 is left untouched.
            IList<EnListConfigItem> orgEntityList = this.QueryEntity(userId, section, key);
            List<EnListConfigItem> entityList1_mod = new List<EnListConfigItem>();
            foreach (EnListConfigItem entity in orgEntityList)
            {
                // Comparison uses the stored value narrowed to int, matching how GetConfig_Int32
                // reads it.
                if (values.IndexOf((int)entity.ValueInt64) < 0) entityList1_mod.Add(entity);
            }
            List<EnListConfigItem> entityList2_add = new List<EnListConfigItem>();
            // Values are checked only against rows already stored, so a value repeated in values
            // produces one new row per repeat. GetConfig_* collapses these on read.
            foreach (int value_add in values)
            {
                Boolean exists = false;
                foreach (EnListConfigItem entity in orgEntityList)
                {
                    if (entity.ValueInt64 == (int)value_add) { exists = true; break; }
                }
                if (exists) continue;
                entityList2_add.Add(new EnListConfigItem()
                {
                    UserId = userId,
                    Section = section,
                    Key = key,
                    ValueInt64 = value_add,
                    LastModifyTime = DateTime.Now
                });
            }
            // Deletes run before adds, each as one list call.
            this.Orm.Delete_List(new List<EnListConfigItem>(entityList1_mod));
            this.Orm.Add_List(new List<EnListConfigItem>(entityList2_add));
        }

        protected void SetConfig_Int64(String userId, String section
            , String key, IList<long> values
            )
        {
            if (values == null) values = new List<long>();
            IList<EnListConfigItem> orgEntityList = this.QueryEntity(userId, section, key);
            List<EnListConfigItem> entityList1_mod = new List<EnListConfigItem>();
            foreach (EnListConfigItem entity in orgEntityList)
            {
                // IndexOf uses long equality, so no narrowing happens here, unlike the Int32
                // variant.
                if (values.IndexOf(entity.ValueInt64) < 0) entityList1_mod.Add(entity);
            }
            List<EnListConfigItem> entityList2_add = new List<EnListConfigItem>();
            foreach (long value_add in values)
            {
                Boolean exists = false;
                foreach (EnListConfigItem entity in orgEntityList)
                {
                    if (entity.ValueInt64 == value_add) { exists = true; break; }
                }
                if (exists) continue;
                entityList2_add.Add(new EnListConfigItem()
                {
                    UserId = userId,
                    Section = section,
                    Key = key,
                    ValueInt64 = value_add,
                    LastModifyTime = DateTime.Now
                });
            }
            this.Orm.Delete_List(new List<EnListConfigItem>(entityList1_mod));
            this.Orm.Add_List(new List<EnListConfigItem>(entityList2_add));
        }

        protected void SetConfig_String(String userId, String section, String key
            , IList<String> values
            )
        {
            if (values == null) values = new List<String>();
            IList<EnListConfigItem> orgEntityList = this.QueryEntity(userId, section, key);
            List<EnListConfigItem> entityList1_mod = new List<EnListConfigItem>();
            foreach (EnListConfigItem entity in orgEntityList)
            {
                // String matching is by value and case-sensitive, via IndexOf here and == below.
                if (values.IndexOf(entity.ValueString) < 0) entityList1_mod.Add(entity);
            }
            List<EnListConfigItem> entityList2_add = new List<EnListConfigItem>();
            foreach (String value_add in values)
            {
                Boolean exists = false;
                foreach (EnListConfigItem entity in orgEntityList)
                {
                    if (entity.ValueString == value_add) { exists = true; break; }
                }
                if (exists) continue;
                entityList2_add.Add(new EnListConfigItem()
                {
                    UserId = userId,
                    Section = section,
                    Key = key,
                    ValueString = value_add,
                    LastModifyTime = DateTime.Now
                });
            }
            this.Orm.Delete_List(new List<EnListConfigItem>(entityList1_mod));
            this.Orm.Add_List(new List<EnListConfigItem>(entityList2_add));
        }

        /// <summary>
        /// When several rows share user, section and key, the first row the query returns is used
        /// and the others are ignored.
        /// </summary>
        protected EnListConfigItem GetEntity(String userId, String section, String key)
        {
            IList<EnListConfigItem> lt = QueryEntity(userId, section, key);
            if (lt.Count < 1) return null;
            return lt[0];
        }
        #endregion
        // ------


        #endregion

        #region == {FA021442-612C-4322-A60A-4C74299A18E2} IListConfigProvider ==
        public bool CloneConfig(string sourceUserId, string targetUserId)
        {
            // Copies every source row through WriteString using only ValueString, so integer list
            // rows arrive as string values. When several source rows share a section and key,
            // later ones overwrite the same target row. Remarks are not carried over, and the
            // result is always true.
            IList<EnListConfigItem> entityList = this.Orm.Query(new WhereList() { 
                    new WhereNodeString("UserId",sourceUserId) 
                });
            foreach (EnListConfigItem entity in entityList)
            {
                this.WriteString(targetUserId, entity.Section, entity.Key, entity.ValueString, null);
            }
            return true;
        }

        public string LoadString(String userId, String section, String key, String defValue
            , string remark = null
            )
            // --------
        {
            // LoadString inserts the default as a new row when the key is missing. ReadString
            // below never writes.
            return this.GetString(userId, section, key, defValue, remark, true);
        }

        public string ReadString(String userId, String section, String key, String defValue)
        {
            return this.GetString(userId, section, key, defValue, null, false);
        }

        String GetString(String userId, String section, String key, String defValue
            , String remark, Boolean autoAdd
            )
            // --------
        {
            EnListConfigItem entity = this.GetEntity(userId, section, key);
            if (entity == null)
            {
                if (autoAdd)
                {
                    // The inserted row carries the default and remark, so later reads return the
                    // same value without touching the caller's default.
                    this.Orm.Add(new EnListConfigItem()
                    {
                        UserId = userId,
                        Section = section,
                        Key = key,
                        LastModifyTime = DateTime.Now,
                        ValueString = defValue,
                        Remark = remark
                    });
                }
                return defValue;
            }
            return entity.ValueString;
        }

        public bool WriteString(String userId, String section, String key, String value, String remark)
        {
            // A missing row is inserted with the new value, which makes the comparison below equal
            // and skips the update.
            EnListConfigItem entity = this.GetEntity(userId, section, key);
            if (entity == null)
            {
                entity = new EnListConfigItem()
                {
                    UserId = userId,
                    Section = section,
                    Key = key,
                    LastModifyTime = DateTime.Now,
                    ValueString = value,
                    Remark = remark
                };
                this.Orm.Add(entity);
            }
            // An existing row is written only when the value differs. The update names only the
            // ValueString column. The result is always true.
            if (entity.ValueString != value)
            {
                entity.ValueString = value;
                entity.Remark = remark;
                this.Orm.Update(entity, new String[] { "ValueString" });
            }
            return true;
        }

        public IList<ConfigItem> ListConfigItems(String userId)
        {
            List<ConfigItem> list = new List<ConfigItem>();
            foreach (EnListConfigItem item in this.Orm.Query(new WhereList() { 
                    new WhereNodeString("UserId",userId)
                }))
            {
                // Each row maps to one ConfigItem using its ValueString. List keys with several
                // rows appear once per row.
                list.Add(new ConfigItem() { Section = item.Section, Key = item.Key, Value = item.ValueString });
            }
            return list;
        }

        public void ClearConfig(String userId)
        {
            // Removes every row for the user, across all sections and keys.
            this.Orm.Delete_Where(new WhereList() { 
                new WhereNodeString("UserId",userId) 
            });
        }

        public int GetItemsCount(string userId)
        {
            return this.Orm.GetCount(new WhereList() { 
                new WhereNodeString("UserId",userId)
            });
        }

        public IListConfig GetConfig(string userId)
        {
            // The list-capable wrapper is returned here. Callers going through IConfigProvider get
            // a ConfigImpl instead.
            return new ListConfigImpl(this, userId);
        }

        IConfig IConfigProvider.GetConfig(string userId)
        {
            return new ConfigImpl(this, userId);
        }
        #endregion
        // ------


        #region == Class ListConfigImpl ==
        internal class ListConfigImpl : ConfigBaseImpl, IListConfig, IConfig
        {
            protected ListConfigProviderImpl_Orm Parent;
            protected String UserId;

            public ListConfigImpl(ListConfigProviderImpl_Orm parent, String userId)
            {
                // The id is trimmed before storage, and an empty result throws, so every delegated
                // call uses a non-empty trimmed id.
                userId = userId.SafeTrim();
                if (String.IsNullOrEmpty(userId)) throw new Exception(typeof(ConfigBaseImpl).Name + ".userId ψ为空.");

                this.Parent = parent;
                this.UserId = userId;
            }

            #region -- override ConfigBaseImpl - IListConfig --

            /// <summary>
            /// Counting and listing pass only the user id, so no section or key normalization
            /// applies.
            /// </summary>
            public override Int32 GetConfigItemsCount() { return this.Parent.GetItemsCount(UserId); }
            public override IList<ConfigItem> ListConfigItems() { return this.Parent.ListConfigItems(UserId); }

            public override string LoadString(String section, String key, String defValue, string remark = null) 
            { 
                // Section and key go through ArrangeSection and ArrangeKey here and in every other
                // wrapper method, so the get, set and list paths address the same stored names.
                return this.Parent.LoadString(UserId,
                                            CommCfgAndWhereConst.ArrangeSection(section), 
                                            CommCfgAndWhereConst.ArrangeKey(key), defValue, remark); 
            }

            public override string ReadString(String section, String key, String defValue) 
            { 
                return this.Parent.ReadString(UserId, CommCfgAndWhereConst.ArrangeSection(section), CommCfgAndWhereConst.ArrangeKey(key), defValue); 
            }

            public override bool WriteString(String section, String key, String value, String remark) 
            { 
                return this.Parent.WriteString(UserId, CommCfgAndWhereConst.ArrangeSection(section), CommCfgAndWhereConst.ArrangeKey(key), value, remark); 
            }
            #endregion
            // ------


            #region -- implements IListConfig --
            public IList<int> GetConfig_Int32(String section, String key)
            {
                // Returns distinct values only, narrowed to int as described in the provider
                // method.
                return this.Parent.GetConfig_Int32(this.UserId, 
                                                CommCfgAndWhereConst.ArrangeSection(section), 
                                                CommCfgAndWhereConst.ArrangeKey(key));
            }

            public void SetConfig_Int32(String section, String key, IList<int> values)
            {
                // Replaces the stored list: absent values are deleted and new ones added. A null
                // list clears the key.
                this.Parent.SetConfig_Int32(this.UserId, 
                                            CommCfgAndWhereConst.ArrangeSection(section), 
                                            CommCfgAndWhereConst.ArrangeKey(key), values);
            }

            public IList<long> GetConfig_Int64(String section, String key)
            {
                return this.Parent.GetConfig_Int64(this.UserId, 
                                                CommCfgAndWhereConst.ArrangeSection(section), 
                                                CommCfgAndWhereConst.ArrangeKey(key));
            }

            public void SetConfig_Int64(String section, String key, IList<long> values)
            {
                this.Parent.SetConfig_Int64(this.UserId, 
                                            CommCfgAndWhereConst.ArrangeSection(section), 
                                            CommCfgAndWhereConst.ArrangeKey(key), values);
            }

            public IList<string> GetConfig_String(String section, String key)
            {
                return this.Parent.GetConfig_String(this.UserId, 
                                                    CommCfgAndWhereConst.ArrangeSection(section), 
                                                    CommCfgAndWhereConst.ArrangeKey(key));
            }

            public void SetConfig_String(String section, String key, IList<String> values)
            {
                // Same reconciliation as the integer setters, with case-sensitive string matching.
                this.Parent.SetConfig_String(this.UserId, 
                                            CommCfgAndWhereConst.ArrangeSection(section), 
                                            CommCfgAndWhereConst.ArrangeKey(key), values);
            }
            #endregion
        }
        #endregion
    }
}
