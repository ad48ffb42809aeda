/*
 * Stores every user's saved conditions in one table through OrmPlanar, with rows matched by
 * UserId, Key and Name. Save inserts a row or updates the first match and deletes any extra
 * matches, so each user, key and name ends up with one row. SetDefault walks all rows for a user
 * and key and moves the default flag onto the named row. The list methods turn stored entities
 * into WhereRemItem objects, and GetWhereRem wraps this provider and a user id in a WhereRemImpl
 * that forwards its calls back here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;
using TorsaRen.DB;
using TorsaRen.Framework.Log;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// IWhereRemProvider的基于ORM的实现。
    /// </summary>
    public class WhereRemProviderImpl_Orm : IWhereRemProvider
    {
        /// <summary>
        /// Orm
        /// </summary>
        internal OrmPlanar<EnWhereRemItem> Orm { get; private set; }

        /// <summary>
        /// 构造
        /// </summary>
        public WhereRemProviderImpl_Orm(IDbConnProvider connProvider, string whereRemTableName) : this(connProvider, whereRemTableName, null) { }

        /// <summary>
        /// 构造
        /// </summary>
        public WhereRemProviderImpl_Orm(IDbConnProvider connProvider, string whereRemTableName, TorsaRen.Framework.Log.ISimpleLog log)
        {
            // A blank or whitespace-only table name throws rather than being passed to the ORM.
            whereRemTableName = whereRemTableName.SafeTrim();
            if (string.IsNullOrEmpty(whereRemTableName)) throw new Exception(typeof(WhereRemProviderImpl_Orm).Name + " 表名不能为空");

            // The dialect is only used to build the ORM logger below.
            IDbDialect dia = connProvider.GetDbDialect();

            // The log is null when the two-argument constructor is used; it is passed unchanged to
            // both the ORM and its logger.
            this.Orm = new OrmPlanar<EnWhereRemItem>(connProvider,
                new OrmConfig { TableName = whereRemTableName },
                log,
                new Framework.ORM.OrmLogger(log, dia));
        }

        /// <summary>
        /// 尝试建立表
        /// </summary>
        public void TryCreateTable() { this.Orm.TryCreateTable(null); }

        /// <summary>
        /// 保存一个备注条件
        /// </summary>
        public KeyText<bool> Save(string userId, WhereRemItem value)
        {
            // The trim is written back onto the caller's object, so value.Name changes; Key is not
            // trimmed.
            userId = userId.SafeTrim();
            value.Name = value.Name.SafeTrim();
            // Bad input is reported through the result rather than an exception.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(value.Name)) return new KeyText<bool>(false, "输入错误");

            // The key is matched exactly as given, while user id and name have already been
            // trimmed.
            IList<EnWhereRemItem> lst = this.Orm.Query(new TorsaRen.Framework.Criterion.WhereList
            {
                new WhereNodeString("UserId", userId),
                new WhereNodeString("Key", value.Key),
                new WhereNodeString("Name", value.Name)
            });

            // With no match a new row is added; value.IsDefault is not copied, and the flag is
            // only changed through SetDefault.
            if (lst.Count == 0)
            {
                EnWhereRemItem ent = new EnWhereRemItem();
                ent.UserId = userId;
                ent.Key = value.Key;
                ent.Name = value.Name;

                ent.MaxResultIdx = value.MaxResultIdx;
                // Serialising value.Where parses WhereString and writes it back, so the stored
                // text is the converter's form of it.
                ent.Where = WhereListConvert.ListToString(value.Where);

                this.Orm.Add(ent);
            }
            else if (lst.Count >= 1)
            {
                // The first match is kept and only its two columns are written; later matches are
                // deleted, e.g. three matching rows leave row 0 updated and rows 1 and 2 removed.
                EnWhereRemItem ent = lst[0];
                ent.MaxResultIdx = value.MaxResultIdx;
                ent.Where = WhereListConvert.ListToString(value.Where);

                this.Orm.Update(ent, "MaxResultIdx", "Where");

                for (int i = 1; i < lst.Count; i++) this.Orm.Delete(lst[i]);
            }

            // Once the input check passes, the result is always true.
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 删除一个备注条件
        /// </summary>
        public void Delete(string userId, string key, string name)
        {
            // Unlike Save and SetDefault, blank values are not rejected here; key is matched
            // untrimmed.
            userId = userId.SafeTrim();
            name = name.SafeTrim();

            this.Orm.Delete_Where(new WhereList
                {
                    new WhereNodeString("UserId", userId),
                    new WhereNodeString("Key", key),
                    new WhereNodeString("Name", name)
                });
        }

        /// <summary>
        /// 设置一个备注条件为默认条件。
        /// </summary>
        public KeyText<bool> SetDefault(string userId, string key, string name)
        {
            userId = userId.SafeTrim();
            name = name.SafeTrim();
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(name)) return new KeyText<bool>(false, "输入错误");

            // All rows for the user and key are loaded so one pass can set the new default and
            // clear the old ones.
            IList<EnWhereRemItem> lst = this.Orm.Query(new TorsaRen.Framework.Criterion.WhereList
                {
                    new WhereNodeString("UserId", userId),
                    new WhereNodeString("Key", key)
                });
            foreach (EnWhereRemItem ent in lst)
            {
                // A row is written only when its flag must change, e.g. rows A (default), B and C
                // with name B: A is set false, B set true, C untouched.
                if (ent.Name == name && !ent.IsDefault)
                {
                    ent.IsDefault = true;
                    this.Orm.Update(ent, "IsDefault");
                }
                else if (ent.IsDefault && ent.Name != name)
                {
                    ent.IsDefault = false;
                    this.Orm.Update(ent, "IsDefault");
                }
            }
            // Success depends only on the key having rows; if the name matches none of them, any
            // existing default is cleared and true is still returned.
            return new KeyText<bool>(lst.Count > 0, lst.Count > 0 ? null : "没有这个条件");
        }

        /// <summary>
        /// 获取某个用户的备注条件
        /// </summary>
        public IWhereRem GetWhereRem(string userId) { return new WhereRemImpl(this, userId); }

        /// <summary>
        /// 列出所有的备注条件。若没有负责返回空列表
        /// </summary>
        public IList<WhereRemItem> ListWhereRemItems(string userId)
        {
            // The user id is used untrimmed here, unlike in Save.
            IList<EnWhereRemItem> lstEnt = this.Orm.Query(new WhereList { new WhereNodeString("UserId", userId) });
            List<WhereRemItem> lstRemItem = new List<WhereRemItem>();
            foreach (EnWhereRemItem ent in lstEnt) lstRemItem.Add(new WhereRemItem(ent));
            return lstRemItem;
        }

        /// <summary>
        /// 列出某个备注键所有的备注条件。若没有负责返回空列表
        /// </summary>
        public IList<WhereRemItem> ListWhereRemItems(string userId, string key)
        {
            IList<EnWhereRemItem> lstEnt = this.Orm.Query(new WhereList
            {
                new WhereNodeString("UserId", userId),
                new WhereNodeString("Key", key)
            });
            List<WhereRemItem> lstRemItem = new List<WhereRemItem>();
            foreach (EnWhereRemItem ent in lstEnt) lstRemItem.Add(new WhereRemItem(ent));
            return lstRemItem;
        }

        /// <summary>
        /// 清空某个用户的条件
        /// </summary>
        public void ClearWhereRem(string userId) 
        {
            // Removes every row for the user, whatever its key.
            this.Orm.Delete_Where(new WhereList { new WhereNodeString("UserId", userId) });
        }
    }
    
}
