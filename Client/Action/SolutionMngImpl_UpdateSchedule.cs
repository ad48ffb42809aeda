/*
 * Saves timetable adjustments for a solution and keeps a snapshot history of them. ModifySchedule
 * compares the stored entity locks and lesson acts with a DtScheduleTransient and writes only the
 * differences in one transaction. It can then record a snapshot, and on every call it marks the
 * solution as out of sync. Snapshots store serialized lock and act values; GetRollbackTransient
 * turns one back into a DtScheduleTransient, the type ModifySchedule takes, and WriteRollbackLog
 * adds a marker row without values. ModifyAdjustSchedule instead appends temporary change acts
 * tagged with their time range.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Framework.Criterion;

namespace Action
{
    public partial class SolutionMngImpl
    {
        #region 模块-UpdateSchedule


        public KeyText<bool> ModifyAdjustSchedule(EnVCSolution solution, DtScheduleTransient value, DateTime beginTime, DateTime endTime, List<EnVCTempChangeAct> addList)
        {
            // Every act in addList gets the same TempId built from the range, in the form
            // "yyyy-MM-dd HH:mm_yyyy-MM-dd HH:mm". Minutes are the finest unit, so two ranges that
            // differ only in seconds get the same tag.
            var tempId = beginTime.ToString("yyyy-MM-dd HH:mm") + "_" + endTime.ToString("yyyy-MM-dd HH:mm");

            foreach (var temp in addList)
            {
                temp.TempId = tempId;
                temp.BeginTime = beginTime;
                temp.EndTime = endTime;
            }

            // TimeOfLastSave is set on the passed object before the transaction, so the in-memory
            // value stays changed even if the save rolls back.
            solution.TimeOfLastSave = DateTime.Now;

            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // An empty addList writes no acts, but TimeOfLastSave is still updated.
                    if (addList.Count > 0)
                        ThisModule.DbHelper.Add_List<EnVCTempChangeAct>(addList);

                    solution.mTime = TimeHelper.GetTime();
                    // Only TimeOfLastSave is named in the field list, although mTime is set on the
                    // object just before.
                    ThisModule.Business.Update<EnVCSolution>(solution, "TimeOfLastSave");

                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes both writes together, and the exception is then passed on to
                    // the caller.
                    tran.Rollback();
                    throw ex;
                }
            }

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改方案调表
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifySchedule(EnVCSolution solution, string description, DtScheduleTransient value, bool buildSnapshot)
        {
            EnVCSolution enVCSolution = solution;

            {
                // IsOutSync is set on every call, even when nothing changed, and the update at the
                // end of the method saves it.
                enVCSolution.IsOutSync = true;
            }


            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", enVCSolution.AutoId));

            // Stored lock rows for the solution, compared below with the rows derived from the
            // transient.
            var entityLockList_Old = ThisModule.DbHelper.Query<EnVCEntityLock>(where);

            // New lock rows come from the transient's entries through Select with the IsLocked
            // test and a projection onto SolutionId, EntityTypeName and EntityId; a null
            // EntityLockList gives an empty list.
            var entityLockList_New = value.EntityLockList == null ? new List<EnVCEntityLock>() :
                value.EntityLockList.Select(entityLock => entityLock.IsLocked, entityLock => new EnVCEntityLock
                {
                    SolutionId = enVCSolution.AutoId,
                    EntityTypeName = entityLock.Entity.EntityTypeName,
                    EntityId = entityLock.Entity.EntityId
                }).ToList();


            // Set of every entity named in the transient, locked or not, used to find the stored
            // locks the transient says nothing about.
            var newEntityLockList = value.EntityLockList == null ? null :
                value.EntityLockList.ToRBTreeSet(entityLock => entityLock.Entity);

            //身份不同，但标识相同的项，当作是删除项、添加项一起来看待
            foreach (var item_Old in entityLockList_Old)
            {
                // A stored lock whose entity the transient doesn't mention is carried into the new
                // list unchanged, so it survives the save. Example: with stored locks on X and Y
                // and a transient listing only X, Y's stored row is kept, and X is judged only by
                // what was built from the transient.
                if (newEntityLockList == null || !newEntityLockList.Contains(item_Old.EntityIdf)) entityLockList_New.Add(item_Old);
            }

            // The comparer yields WillAddList, WillUpdateList and WillDeleteList and a count of
            // pending changes; its value test is ItemValuesEquals in LockComparer below.
            var comparer_EntityLock = new LockComparer(entityLockList_Old, entityLockList_New);


            var newActList = new List<EnVCLessonAct>();
            // Transient acts indexed by AutoId. A transient act with no stored row of the same
            // AutoId is ignored, and stored acts missing from the transient stay unchanged.
            var acts = value.ActList == null ? null : value.ActList.ToSortedDictionary(act => act.AutoId);
            var oldActs = ThisModule.DbHelper.Query<EnVCLessonAct>(where);
            foreach (var item_old in oldActs)
            {
                EnVCLessonAct item_new;
                if (acts == null || !acts.TryGetValue(item_old.AutoId, out item_new)) continue;
                // Only IsLocked and TimeValue are compared and copied onto the stored row, so
                // every other column keeps its stored value. Example: if only one of three
                // transient acts has a new TimeValue, newActList holds one act and the snapshot
                // records CountOfActModified as 1.
                if (item_old.IsLocked != item_new.IsLocked || item_old.TimeValue != item_new.TimeValue)
                {
                    item_old.IsLocked = item_new.IsLocked;
                    item_old.TimeValue = item_new.TimeValue;

                    newActList.Add(item_old);
                }

            }

            KeyText<bool> result;
            // With no lock change and no act change there is no transaction and no snapshot, and
            // the result is false with a message; control still falls through to the solution
            // update below.
            if (comparer_EntityLock.GetWillModifyItemsCount() == 0 && newActList.Count == 0)
            {
                result = new KeyText<bool>(false, "调表均无任何变化，未做保存。");
            }
            else
            {
                enVCSolution.TimeOfLastSave = System.DateTime.Now;

                using (var tran = ThisModule.GetTransactionProvider())
                {
                    tran.Begin();
                    try
                    {
                        // Each list is written only when it exists and has items, and all writes
                        // share one transaction, so a failure in any of them rolls back the
                        // others.
                        if (comparer_EntityLock.WillAddList != null && comparer_EntityLock.WillAddList.Count > 0)
                            ThisModule.DbHelper.Add_List<EnVCEntityLock>(comparer_EntityLock.WillAddList);

                        if (comparer_EntityLock.WillUpdateList != null && comparer_EntityLock.WillUpdateList.Count > 0)
                            ThisModule.DbHelper.Update_List<EnVCEntityLock>(comparer_EntityLock.WillUpdateList);

                        if (comparer_EntityLock.WillDeleteList != null && comparer_EntityLock.WillDeleteList.Count > 0)
                            ThisModule.DbHelper.Delete_List<EnVCEntityLock>(comparer_EntityLock.WillDeleteList);

                        if (newActList.Count > 0)
                            ThisModule.DbHelper.Update_List<EnVCLessonAct>(newActList);

                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        throw ex;
                    }
                }

                // The snapshot is taken after the commit and outside the transaction, reading the
                // tables back so it holds the saved state; a failure here does not undo the
                // committed schedule.
                if (buildSnapshot)
                {
                    BuildSnapshot(enVCSolution, newActList.Count, description);
                }

                result = new KeyText<bool>(true);
            }

            // Runs on both branches, so mTime, TimeOfLastSave and IsOutSync are saved even when
            // the result is false; in that case TimeOfLastSave keeps its earlier value.
            enVCSolution.mTime = TimeHelper.GetTime();
            ThisModule.Business.Update<EnVCSolution>(enVCSolution, "mTime", "TimeOfLastSave", "IsOutSync");

            return result;
        }

        /// <summary>
        /// 捕获快照
        /// </summary>
        /// <param name="enVCSolution"></param>
        /// <param name="countOfActModified"></param>
        /// <param name="description"></param>
        private void BuildSnapshot(EnVCSolution enVCSolution, int countOfActModified, string description)
        {
            // Serializes every stored lock and act of the solution, not only the changed ones, so
            // each snapshot holds the full state, while countOfActModified records how many acts
            // this save changed.
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", enVCSolution.AutoId));

            var entityLockList = ThisModule.DbHelper.Query<EnVCEntityLock>(where);
            var actList = ThisModule.DbHelper.Query<EnVCLessonAct>(where);

            var value = new EnVCSolutionSnapshot()
            {
                SolutionId = enVCSolution.AutoId,
                Description = description,
                SnapshotTime = System.DateTime.Now,
                CountOfActModified = countOfActModified,
                EntityLockValues = EnVCSolutionSnapshot.BuildEntityLockValues(entityLockList),
                ActValues = EnVCSolutionSnapshot.BuildActValues(actList)
            };

            value.cTime = TimeHelper.GetTime();
            ThisModule.Business.Insert<EnVCSolutionSnapshot>(value);
        }

        /// <summary>
        /// 查询快照历史
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public IList<DtSolutionSnapshot> QuerySnapshot(EnVCSolution solution, int count)
        {
            WhereList where = new WhereList(count);
            where.Add(new WhereNodeInt("SolutionId", solution.AutoId));
            List<OrderNode> orderList = new List<OrderNode>() { new OrderNode("SnapshotTime", true) };

            // Only the listed properties are read, which leaves out EntityLockValues and
            // ActValues. The DTOs below therefore carry no serialized state, and
            // GetRollbackTransient loads the full row again by AutoId.
            var ensnaps = ThisModule.DbHelper.Query_Property<EnVCSolutionSnapshot>(where, orderList, "AutoId", "SolutionId", "SnapshotTime", "CountOfActModified", "Description", "IsLogOfRollback");

            var dtsnaps = new List<DtSolutionSnapshot>();

            foreach (var item in ensnaps)
            {
                dtsnaps.Add(new DtSolutionSnapshot()
                {
                    AutoId = item.AutoId,
                    CountOfActModified = item.CountOfActModified,
                    Description = item.Description,
                    SnapshotTime = item.SnapshotTime,
                    IsLogOfRollback = item.IsLogOfRollback,
                    SolutionId = item.SolutionId
                   
                });
            }

            return dtsnaps;
        }

        /// <summary>
        /// 删除主体方案中的所有快照
        /// </summary>
        /// <returns></returns>
        public KeyText<bool> ClearSnapshot(EnVCSolution solution)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solution.AutoId));
            ThisModule.DbHelper.Delete_Where<EnVCSolutionSnapshot>(where);

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 写回滚日志
        /// </summary>
        /// <param name="snapshot"></param>
        public void WriteRollbackLog(DtSolutionSnapshot snapshot)
        {
            var enVCSolutionSnapshot = ThisModule.DbHelper.Get<EnVCSolutionSnapshot>(snapshot.AutoId);
            // Nothing is written for a missing snapshot or for one that is itself a rollback log,
            // so log rows are never made from log rows.
            if (enVCSolutionSnapshot == null || enVCSolutionSnapshot.IsLogOfRollback) return;

            // The log row stores no lock or act values. Its Description joins a fixed prefix, the
            // source snapshot's time in DateTime's default string form, and that snapshot's
            // description.
            var value = new EnVCSolutionSnapshot()
            {
                SolutionId = enVCSolutionSnapshot.SolutionId,
                Description = "保存调表前：" + enVCSolutionSnapshot.SnapshotTime + ":" + enVCSolutionSnapshot.Description,
                SnapshotTime = System.DateTime.Now,
                IsLogOfRollback = true
            };

            value.cTime = TimeHelper.GetTime();
            ThisModule.Business.Insert<EnVCSolutionSnapshot>(value);
        }

        /// <summary>
        /// 获取获取回滚调表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public DtScheduleTransient GetRollbackTransient(DtSolutionSnapshot value)
        {


            // Returns null when the snapshot row no longer exists.
            EnVCSolutionSnapshot enVCSolutionSnapshot = ThisModule.DbHelper.Get<EnVCSolutionSnapshot>(value.AutoId);
            if (enVCSolutionSnapshot == null) return null;

            var tran = new DtScheduleTransient()
            {
                ActList = new List<EnVCLessonAct>(),
                EntityLockList = new List<EntityLock>()
            };

            // The empty lists set just above are replaced by the values unpacked from the
            // snapshot's serialized strings.
            tran.EntityLockList = EnVCSolutionSnapshot.UnBuildEntityLockValues(enVCSolutionSnapshot.EntityLockValues).ToList();
            tran.ActList = EnVCSolutionSnapshot.UnBuildActValues(enVCSolutionSnapshot.ActValues).ToList();

            return tran;
        }
        #endregion

        /// <summary>
        /// Lock comparer for ModifySchedule; two lock rows count as equal only when both
        /// EntityTypeName and EntityId match.
        /// </summary>
        private class LockComparer : SlnEntityComparer<EnVCEntityLock>
        {
            public LockComparer(IList<EnVCEntityLock> oldList, IList<EnVCEntityLock> newList)
                : base(oldList, newList)
            {
            }

            internal override bool ItemValuesEquals(EnVCEntityLock item1, EnVCEntityLock item2)
            {
                // Type names are compared first, and rows of different types are unequal whatever
                // their ids.
                if (item1.EntityTypeName == item2.EntityTypeName) return item1.EntityId == item2.EntityId;
                return false;
            }
        }
    }
}
