/*
 * Manages a solution's base data: grades, areas, classrooms, subjects, resources, groups and
 * teachers. Each entity has Add, Delete and Modify methods, and ImportBaseData applies a batch of
 * these operations. Every Add and Modify first runs a private Check method when the constructor
 * flag allows it; that method trims the name and rejects a blank name or one already used in the
 * same solution. Most Add and Modify methods then stamp cTime or mTime and write through
 * ThisModule.Business. Deletes first clear dependent data through RlnAndRuleMng.DeleteLessons and
 * LessonMng.DispatchEntityCleanup, then remove the row through DbHelper, cascading from a grade to
 * its groups and from an area to its classrooms. Only the group methods and DeleteGrade open a
 * transaction here.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;
using TorsaRen;
using System;
using TorsaRen.Framework.Criterion;
using TorsaRen.DB;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 基础数据管理
    /// </summary>
    public class BaseDataMngImpl
    {
        /// <summary>
        /// Supplies every collaborator this class uses: DbHelper for queries, counts, gets and
        /// deletes, Business for inserts and updates, LessonMng and RlnAndRuleMng for dependent
        /// lesson data, and GetTransactionProvider for transactions.
        /// </summary>
        private readonly BizLogicImpl _thisModule;
        /// <summary>
        /// When false, every Add and Modify method skips its Check method, so names are neither
        /// trimmed nor tested for blanks or duplicates. ImportBaseData never reads this flag, so
        /// imported names are never checked here.
        /// </summary>
        private readonly bool _isCheckName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="thisModule"></param>
        /// <param name="isCheckName">是否检测名字</param>
        public BaseDataMngImpl(BizLogicImpl thisModule, bool isCheckName)
        {
            _thisModule = thisModule;
            _isCheckName = isCheckName;
        }

        /// <summary>
        /// 业务逻辑
        /// </summary>
        internal BizLogicImpl ThisModule
        {
            get { return _thisModule; }
        }

        /// <summary>
        /// 是否检测名字
        /// </summary>
        internal bool IsCheckName
        {
            get { return _isCheckName; }
        }

        #region  年级
        /// <summary>
        /// 添加年级
        /// </summary>
        /// <param name="value">年级</param>
        /// <returns>添加后结果</returns>
        public KeyText<EnVCGrade> AddGrade(EnVCGrade value)
        {
            // The check trims value.Name in place, so the trimmed name is the one that gets
            // inserted.
            if (IsCheckName)
            {
                var isCanAdd = CheckGrade(value);
                // A failed check returns a null entity with the check's message, the same shape as
                // a failed insert below, so callers can detect success by a non-null entity.
                if (!isCanAdd.Key) return new KeyText<EnVCGrade>(null, isCanAdd.Text);
            }
            value.cTime = Data.TimeHelper.GetTime();
            // On success the caller gets back the same instance it passed in, now carrying cTime.
            // On failure it gets null plus the message that Insert produced.
            var res = ThisModule.Business.Insert(value);

            return new KeyText<EnVCGrade>(res.Key ? value : null, res.Value);
        }

        /// <summary>
        /// 删除年级
        /// </summary>
        /// <param name="value">年级</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteGrade(EnVCGrade value)
        {
            // The groups under the grade are loaded, and DeleteLessons runs on each of them and on
            // the grade before the transaction starts. Those calls are not rolled back if a later
            // delete fails.
            var squadList = ThisModule.DbHelper.Query<EnVCSquad>(new WhereList(new WhereNodeInt(nameof(EnVCSquad.SolutionId), value.SolutionId),
                                                                                               new WhereNodeInt(nameof(EnVCSquad.GradeId), value.AutoId)));
            foreach (var item in squadList)
                ThisModule.RlnAndRuleMng.DeleteLessons(item);
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            // Inside the transaction, each group's cleanup and row delete come before the grade's
            // own, so the grade row is removed last. A throw at any step rolls back all of these
            // deletes and is rethrown to the caller.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    foreach (var item in squadList)
                    {
                        ThisModule.LessonMng.DispatchEntityCleanup(item);
                        ThisModule.DbHelper.Delete(item);
                    }
                    ThisModule.LessonMng.DispatchEntityCleanup(value);
                    ThisModule.DbHelper.Delete(value);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 修改年级
        /// </summary>
        /// <param name="value">年级</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifyGrade(EnVCGrade value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckGrade(value);
                // The check result is returned as it is, so a failure carries false and the
                // check's message ("enter a name" or "duplicate name").
                if (!isCanModify.Key) return isCanModify;
            }
            value.mTime = Data.TimeHelper.GetTime();
            // The outcome of Update is not inspected. The method reports true whenever Update
            // returns without throwing.
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加年级
        /// </summary>
        /// <param name="enVCGrade">年级</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckGrade(EnVCGrade enVCGrade)
        {
            // The caller's entity is trimmed in place, so the trimmed name carries into the insert
            // or update that follows.
            enVCGrade.Name = enVCGrade.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCGrade.Name))
                return new KeyText<bool>(false, "请输入名称");

            // The duplicate test counts rows in the same solution whose Name equals the trimmed
            // name exactly.
            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCGrade.SolutionId), enVCGrade.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCGrade.Name), enVCGrade.Name));
            var where = conditions;
            // Only an existing row (AutoId > 0) excludes itself from the count. Example: modifying
            // grade 7 while keeping its name "One" counts only the other rows named "One", finds
            // none, and passes. Adding a new "One" with AutoId 0 counts grade 7 and fails.
            if (enVCGrade.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCGrade.AutoId), enVCGrade.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCGrade>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 区域
        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="value">区域详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<EnVCArea> AddArea(EnVCArea value)
        {
            if (IsCheckName)
            {
                // Same gate as AddGrade: when enabled, the trimmed, unique name is required before
                // inserting.
                var isCanAdd = CheckArea(value);
                if (!isCanAdd.Key) return new KeyText<EnVCArea>(null, isCanAdd.Text);
            }
            // The area goes to Insert as received, with only the optional name trim applied. No
            // timestamp is set in this method.
            var result = ThisModule.Business.Insert(value);
            return new KeyText<EnVCArea>(result.Key ? value : null, result.Value);
        }

        /// <summary>
        /// 删除区域
        /// </summary>
        /// <param name="value">区域详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteArea(EnVCArea value)
        {
            // Classrooms in the area are found by the area's own SolutionId and AutoId. Each one
            // goes through DeleteLessons, cleanup and its row delete in turn, and the area row
            // comes after all of them.
            var classRoomList = ThisModule.DbHelper.Query<EnVCClassroom>(new WhereList(new WhereNodeInt(nameof(EnVCClassroom.SolutionId), value.SolutionId),
                                                                                               new WhereNodeInt(nameof(EnVCClassroom.AreaId), value.AutoId)));
            foreach (var item in classRoomList)
            {
                ThisModule.RlnAndRuleMng.DeleteLessons(item);
                ThisModule.LessonMng.DispatchEntityCleanup(item);
                ThisModule.DbHelper.Delete(item);
            }
            // This method opens no transaction, so if a later call throws, the classroom deletes
            // already done are not undone here.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            ThisModule.DbHelper.Delete(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改区域
        /// </summary>
        /// <param name="value">区域详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifyArea(EnVCArea value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckArea(value);
                if (!isCanModify.Key) return isCanModify;
            }
            // As with AddArea, no modification time is stamped before the update.
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加区域
        /// </summary>
        /// <param name="enVCArea">区域</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckArea(EnVCArea enVCArea)
        {
            // Same rule as CheckGrade, applied to areas: the trimmed name must be non-empty and
            // unique within the solution, ignoring the row's own AutoId on modify.
            enVCArea.Name = enVCArea.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCArea.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCArea.SolutionId), enVCArea.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCArea.Name), enVCArea.Name));
            var where = conditions;
            if (enVCArea.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCArea.AutoId), enVCArea.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCArea>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 教室
        /// <summary>
        /// 添加教室
        /// </summary>
        /// <param name="value">教室详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<EnVCClassroom> AddClassroom(EnVCClassroom value)
        {
            if (IsCheckName)
            {
                var isCanAdd = CheckClassroom(value);
                if (!isCanAdd.Key) return new KeyText<EnVCClassroom>(null, isCanAdd.Text);
            }

            // AreaId 0 means no area and skips the lookup. Any other value must load an area that
            // belongs to the same solution; otherwise the add fails with an "area id incorrect"
            // message before anything is written.
            if (value.AreaId != 0)
            {
                var enVCArea = ThisModule.DbHelper.Get<EnVCArea>(value.AreaId);
                if (enVCArea == null || enVCArea.SolutionId != value.SolutionId)
                    return new KeyText<EnVCClassroom>(null, "区域Id不正确");
            }
            // cTime is set only after both checks pass, so a rejected classroom is returned
            // unchanged apart from the possible name trim.
            value.cTime = Data.TimeHelper.GetTime();
            var result = ThisModule.Business.Insert(value);
            return new KeyText<EnVCClassroom>(result.Key ? value : null, result.Value);
        }

        /// <summary>
        /// 删除教室
        /// </summary>
        /// <param name="value">教室详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteClassroom(EnVCClassroom value)
        {
            // Dependent lessons are removed first, then cleanup runs, then the row is deleted,
            // with no transaction around the three calls.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            ThisModule.LessonMng.DispatchEntityCleanup(value);
            ThisModule.DbHelper.Delete(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改教室
        /// </summary>
        /// <param name="value">教室详细信息</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifyClassroom(EnVCClassroom value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckClassroom(value);
                if (!isCanModify.Key) return isCanModify;
            }
            // Same area rule as AddClassroom, reported as false plus the message instead of a null
            // entity.
            if (value.AreaId != 0)
            {
                var enVCArea = ThisModule.DbHelper.Get<EnVCArea>(value.AreaId);
                if (enVCArea == null || enVCArea.SolutionId != value.SolutionId)
                    return new KeyText<bool>(false, "区域Id不正确");
            }
            value.mTime = Data.TimeHelper.GetTime();
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加教室
        /// </summary>
        /// <param name="enVCClassroom">教室</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckClassroom(EnVCClassroom enVCClassroom)
        {
            // Classroom names are unique per solution, not per area: the count filters only by
            // SolutionId and Name.
            enVCClassroom.Name = enVCClassroom.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCClassroom.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCClassroom.SolutionId), enVCClassroom.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCClassroom.Name), enVCClassroom.Name));
            var where = conditions;
            if (enVCClassroom.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCClassroom.AutoId), enVCClassroom.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCClassroom>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 导入基础数据
        /// <summary>
        /// 按导入数据批量添加、删除或修改基础数据
        /// </summary>
        /// <param name="solution">方案</param>
        /// <param name="value">导入数据</param>
        /// <returns>导入数据后的结果</returns>
        public KeyText<bool> ImportBaseData(EnVCSolution solution, ImportDataContainerBaseData value)
        {
            // One filter, keyed on the solution's AutoId, is reused for every entity type below.
            // It relies on each type's SolutionId column matching the grade's SolutionId
            // field name.
            var where = new WhereList(new WhereNodeInt(nameof(EnVCGrade.SolutionId), solution.AutoId));
            // 年级
            if (value.GradeList != null && value.GradeList.Count > 0)
            {
                // The set of this solution's grade ids is read once, before the loop. Delete and
                // Update items must name an id in it, so an id from another solution is rejected.
                // A grade inserted earlier in the same list is not in the set.
                var repetitionGradeList = ThisModule.DbHelper.Query<EnVCGrade>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.GradeList)
                {
                    // Items are processed in list order, and the DbCrud key picks the operation. A
                    // key that is none of Create, Delete or Update is skipped silently.
                    if (item.Key == DbCrud.Create)
                    {
                        // Create items are moved into the target solution whatever SolutionId they
                        // carried.
                        item.Value.SolutionId = solution.AutoId;
                        item.Value.cTime = Data.TimeHelper.GetTime();
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        // A failing insert stops the whole import and returns its result. This
                        // method opens no transaction, so items already processed in this and
                        // earlier sections are not undone here.
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        // Delete items are not reassigned to the solution. The membership check
                        // uses only their AutoId, and the group query below uses the SolutionId
                        // the item arrived with.
                        if (!repetitionGradeList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "年级Id不正确，删除失败");

                        //年级下可能有关联的小组，删除年级的时候把该年级下所有小组都删掉，避免产生孤儿数据
                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        var squadList = ThisModule.DbHelper.Query<EnVCSquad>(new WhereList(new WhereNodeInt(nameof(EnVCSquad.SolutionId), item.Value.SolutionId),
                                                                                               new WhereNodeInt(nameof(EnVCSquad.GradeId), item.Value.AutoId)));
                        foreach (var item1 in squadList)
                        {
                            ThisModule.LessonMng.DispatchEntityCleanup(item1);
                            ThisModule.RlnAndRuleMng.DeleteLessons(item1);
                            ThisModule.DbHelper.Delete(item1);
                        }

                        // The grade row is deleted only after all its groups are gone.
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!repetitionGradeList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "年级Id不正确，修改失败");

                        // Update items are forced into the target solution before the write, so an
                        // update cannot move a grade to another solution.
                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // 区域
            if (value.AreaList != null && value.AreaList.Count > 0)
            {
                // This id snapshot is taken after the grade section has run, but areas do not
                // depend on grades. As with grades, an area created earlier in this list is not in
                // the set.
                var repetitionAreaList = ThisModule.DbHelper.Query<EnVCArea>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.AreaList)
                {
                    if (item.Key == DbCrud.Create)
                    {
                        // A created area only gets its SolutionId set. No cTime is stamped in this
                        // branch.
                        item.Value.SolutionId = solution.AutoId;
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        if (!repetitionAreaList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "区域Id不正确，删除失败");

                        //区域下可能有关联的教室，删除区域的时候把该区域下所有教室都删掉，避免产生孤儿数据
                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        // As with grades, Delete items keep their own SolutionId, and it scopes
                        // this classroom query.
                        var enVcClassroomList = ThisModule.DbHelper.Query<EnVCClassroom>(new WhereList(new WhereNodeInt(nameof(EnVCClassroom.SolutionId), item.Value.SolutionId),
                                                                                               new WhereNodeInt(nameof(EnVCClassroom.AreaId), item.Value.AutoId)));
                        foreach (var item1 in enVcClassroomList)
                        {
                            ThisModule.LessonMng.DispatchEntityCleanup(item1);
                            ThisModule.RlnAndRuleMng.DeleteLessons(item1);
                            ThisModule.DbHelper.Delete(item1);
                        }

                        // The area row is deleted only after every classroom found for it.
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!repetitionAreaList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "区域Id不正确，修改失败");

                        item.Value.SolutionId = solution.AutoId;
                        // Only SolutionId is reassigned before the update; mTime is left as
                        // received.
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // 小组
            if (value.SquadList != null && value.SquadList.Count > 0)
            {
                // Grades are read here, after the grade section has run, so groups can refer to
                // grades created earlier in this same import, either by id or by name.
                var gradeEntityList = ThisModule.DbHelper.Query<EnVCGrade>(where);
                var gradeList = gradeEntityList.ToRBTreeSet(o => o.AutoId);
                // This list is the snapshot of every group as it was before this section. It
                // serves both the id check and the previous GradeId lookup below.
                var squadEntityList = ThisModule.DbHelper.Query<EnVCSquad>(where);
                var squadList = squadEntityList.ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.SquadList)
                {
                    // Unlike the grade and area sections, every group item, Delete included, is
                    // moved into the target solution before its key is examined.
                    item.Value.SolutionId = solution.AutoId;
                    // Grade references are resolved only for Create and Update. A positive GradeId
                    // must exist in this solution. Otherwise a non-empty GradeName is matched by
                    // exact name against the solution's grades and replaced by that grade's
                    // AutoId. With neither set, the group keeps whatever GradeId it already has.
                    if (item.Key == DbCrud.Create || item.Key == DbCrud.Update)
                    {
                        if (item.Value.GradeId > 0)
                        {
                            if (!gradeList.Contains(item.Value.GradeId))
                                return new KeyText<bool>(false, "导入数据中小组存在错误年级Id");
                        }
                        else if (!string.IsNullOrEmpty(item.Value.GradeName))
                        {
                            // The first grade, in the order the query returned them, whose Name
                            // equals GradeName exactly is taken. A GradeName with an extra space
                            // therefore matches nothing and fails the import.
                            var enVCGrade = gradeEntityList.FirstOrDefault(o => o.Name == item.Value.GradeName);
                            if (enVCGrade == null) return new KeyText<bool>(false, "导入数据中小组存在错误年级Id");
                            item.Value.GradeId = enVCGrade.AutoId;
                        }
                    }

                    if (item.Key == DbCrud.Create)
                    {
                        item.Value.cTime = Data.TimeHelper.GetTime();
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        // CreateSquadGradeLessons is called only after the insert succeeds, because it needs the
                        // group's assigned AutoId.
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                        ThisModule.LessonMng.CreateSquadGradeLessons(item.Value);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        // The id must be in the pre-loop snapshot, so a group created earlier in
                        // this list cannot be deleted in the same import.
                        if (!squadList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "小组Id不正确，删除失败");

                        // Unlike the standalone DeleteSquad, no transaction groups these three
                        // calls.
                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!squadList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "小组Id不正确，修改失败");

                        // may is never null here, because the Contains check above used an id set
                        // built from this same list.
                        var may = squadEntityList.FirstOrDefault(o => o.AutoId == item.Value.AutoId);
                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);

                        // The grade the group had before this import is read from the snapshot
                        // taken before the loop, so SyncSquadLessons gets the old GradeId only when the
                        // grade really changed. For example, a group moving from grade 3 to grade
                        // 5 calls SyncSquadLessons with 5 on the entity and 3 as the previous value.
                        if (may.GradeId != item.Value.GradeId) ThisModule.LessonMng.SyncSquadLessons(item.Value, may.GradeId);
                    }
                }
            }
            // 科目
            if (value.SubjectList != null && value.SubjectList.Count > 0)
            {
                // Subjects have no parent to resolve; the id set only guards Delete and Update.
                var subjectList = ThisModule.DbHelper.Query<EnVCSubject>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.SubjectList)
                {
                    item.Value.SolutionId = solution.AutoId;
                    // SolutionId was already set just above, so created subjects always land in
                    // the target solution.
                    if (item.Key == DbCrud.Create)
                    {
                        item.Value.cTime = Data.TimeHelper.GetTime();
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        if (!subjectList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "科目Id不正确，删除失败");

                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!subjectList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "科目Id不正确，修改失败");

                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // 教师
            if (value.TeacherList != null && value.TeacherList.Count > 0)
            {
                // The teacher id set guards Delete and Update in the same way as the other
                // sections.
                var teacherList = ThisModule.DbHelper.Query<EnVCTeacher>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.TeacherList)
                {
                    item.Value.SolutionId = solution.AutoId;
                    // cTime is stamped on every teacher item before its key is read. Update and
                    // Delete items therefore carry a fresh cTime too, and Update sends both the
                    // new cTime and mTime to Business.Update.
                    item.Value.cTime = Data.TimeHelper.GetTime();
                    if (item.Key == DbCrud.Create)
                    {
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        if (!teacherList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "教师Id不正确，删除失败");

                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!teacherList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "教师Id不正确，修改失败");

                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // 教室
            if (value.ClassroomList != null && value.ClassroomList.Count > 0)
            {
                // Areas are read after the area section has run, so classrooms can reference areas
                // created earlier in this import, by id or by name.
                var areaEntityList = ThisModule.DbHelper.Query<EnVCArea>(where);
                var areaList = areaEntityList.ToRBTreeSet(o => o.AutoId);
                var classroomList = ThisModule.DbHelper.Query<EnVCClassroom>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.ClassroomList)
                {
                    item.Value.SolutionId = solution.AutoId;
                    // Same resolution as for groups: a positive AreaId must belong to this
                    // solution; otherwise a non-empty AreaName is matched exactly and replaced by
                    // its id. With neither set, the classroom keeps its current AreaId.
                    if (item.Key == DbCrud.Create || item.Key == DbCrud.Update)
                    {
                        if (item.Value.AreaId > 0)
                        {
                            if (!areaList.Contains(item.Value.AreaId))
                                return new KeyText<bool>(false, "导入数据中教室存在错误区域Id");
                        }
                        else if (!string.IsNullOrEmpty(item.Value.AreaName))
                        {
                            var enVCArea = areaEntityList.FirstOrDefault(o => o.Name == item.Value.AreaName);
                            if (enVCArea == null) return new KeyText<bool>(false, "导入数据中教室存在错误区域Id");
                            item.Value.AreaId = enVCArea.AutoId;
                        }
                    }
                    if (item.Key == DbCrud.Create)
                    {
                        item.Value.cTime = Data.TimeHelper.GetTime();
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        // The id set comes from the classrooms as they stood before this section,
                        // and the area section above may already have deleted some of them.
                        if (!classroomList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "教室Id不正确，删除失败");

                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!classroomList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "教室Id不正确，修改失败");

                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // 资源
            if (value.ResourceList != null && value.ResourceList.Count > 0)
            {
                // Resources have no parent to resolve. Their ids are checked only for Delete and
                // Update.
                var resourceList = ThisModule.DbHelper.Query<EnVCResource>(where).ToRBTreeSet(o => o.AutoId);
                foreach (var item in value.ResourceList)
                {
                    item.Value.SolutionId = solution.AutoId;
                    if (item.Key == DbCrud.Create)
                    {
                        item.Value.cTime = Data.TimeHelper.GetTime();
                        var insertResult = ThisModule.Business.Insert(item.Value);
                        if (!insertResult.Key) return new KeyText<bool>(insertResult);
                    }
                    else if (item.Key == DbCrud.Delete)
                    {
                        if (!resourceList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "资源Id不正确，删除失败");

                        ThisModule.LessonMng.DispatchEntityCleanup(item.Value);
                        ThisModule.RlnAndRuleMng.DeleteLessons(item.Value);
                        ThisModule.DbHelper.Delete(item.Value);
                    }
                    else if (item.Key == DbCrud.Update)
                    {
                        if (!resourceList.Contains(item.Value.AutoId))
                            return new KeyText<bool>(false, "资源Id不正确，修改失败");

                        item.Value.SolutionId = solution.AutoId;
                        item.Value.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(item.Value);
                    }
                }
            }
            // Reaching here means every item in every non-empty list was handled without an early
            // return. Null or empty lists are skipped, so an import with no lists returns true
            // without touching the database.
            return new KeyText<bool>(true);
        }
        #endregion
        #region 科目
        /// <summary>
        /// 添加科目
        /// </summary>
        /// <param name="value">科目</param>
        /// <returns>操作结果</returns>
        public KeyText<EnVCSubject> AddSubject(EnVCSubject value)
        {
            if (IsCheckName)
            {
                var isCanAdd = CheckSubject(value);
                if (!isCanAdd.Key) return new KeyText<EnVCSubject>(null, isCanAdd.Text);
            }
            // The reserved-keyword test runs on Name followed directly by ShortName, so a keyword
            // can also match across the join. With Name "AX" and ShortName "YB", a keyword "XY"
            // matches. This test runs whether or not IsCheckName is set.
            var names = value.Name + value.ShortName;
            foreach (var item in VCConst.ExcludeSubjectNames)
                if (names.Contains(item))
                {
                    // The message lists every reserved keyword, not only the one that matched.
                    string excludeSubjectNames = "、".Join(VCConst.ExcludeSubjectNames);
                    return new KeyText<EnVCSubject>(null, "科目名称或简称不能包含系统预置关键字：" + excludeSubjectNames);
                }
            // cTime is set only after both the name check and the keyword test pass.
            value.cTime = Data.TimeHelper.GetTime();
            var result = ThisModule.Business.Insert(value);

            return new KeyText<EnVCSubject>(result.Key ? value : null, result.Value);
        }

        /// <summary>
        /// 删除科目
        /// </summary>
        /// <param name="value">科目</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteSubject(EnVCSubject value)
        {
            // Dependent lessons, then cleanup, then the row; nothing here is wrapped in a
            // transaction.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            ThisModule.LessonMng.DispatchEntityCleanup(value);
            ThisModule.DbHelper.Delete(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改科目
        /// </summary>
        /// <param name="value">科目</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifySubject(EnVCSubject value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckSubject(value);
                if (!isCanModify.Key) return isCanModify;
            }
            // Modify applies the same keyword test as Add, after the optional trim, and rejects
            // the change before any write.
            var names = value.Name + value.ShortName;
            foreach (var item in VCConst.ExcludeSubjectNames)
                if (names.Contains(item))
                {
                    string excludeSubjectNames = "、".Join(VCConst.ExcludeSubjectNames);
                    return new KeyText<bool>(false, "科目名称或简称不能包含系统预置关键字：" + excludeSubjectNames);
                }
            value.mTime = Data.TimeHelper.GetTime();
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加科目
        /// </summary>
        /// <param name="enVCSubject">科目</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckSubject(EnVCSubject enVCSubject)
        {
            // Subject names are unique per solution. ShortName is not part of the duplicate test.
            enVCSubject.Name = enVCSubject.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCSubject.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCSubject.SolutionId), enVCSubject.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCSubject.Name), enVCSubject.Name));
            var where = conditions;
            if (enVCSubject.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCSubject.AutoId), enVCSubject.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCSubject>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 资源
        /// <summary>
        /// 添加资源
        /// </summary>
        /// <param name="value">资源</param>
        /// <returns>操作结果</returns>
        public KeyText<EnVCResource> AddResource(EnVCResource value)
        {
            if (IsCheckName)
            {
                var isCanAdd = CheckResource(value);
                if (!isCanAdd.Key) return new KeyText<EnVCResource>(null, isCanAdd.Text);
            }

            // A resource has no parent reference to verify, so only the optional name check
            // precedes the insert.
            value.cTime = Data.TimeHelper.GetTime();
            var result = ThisModule.Business.Insert(value);

            return new KeyText<EnVCResource>(result.Key ? value : null, result.Value);
        }

        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="value">资源</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteResource(EnVCResource value)
        {
            // Same order as the other plain deletes: dependent lessons, cleanup, then the row.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            ThisModule.LessonMng.DispatchEntityCleanup(value);
            ThisModule.DbHelper.Delete(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改资源
        /// </summary>
        /// <param name="value">资源</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifyResource(EnVCResource value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckResource(value);
                if (!isCanModify.Key) return isCanModify;
            }
            // mTime is stamped only after the check passes, so a rejected modify writes nothing.
            value.mTime = Data.TimeHelper.GetTime();
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加资源
        /// </summary>
        /// <param name="enVCResource">资源</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckResource(EnVCResource enVCResource)
        {
            // Same trimmed, unique-within-solution name rule as the other Check methods, applied
            // to resources.
            enVCResource.Name = enVCResource.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCResource.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCResource.SolutionId), enVCResource.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCResource.Name), enVCResource.Name));
            var where = conditions;
            if (enVCResource.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCResource.AutoId), enVCResource.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCResource>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 小组
        /// <summary>
        /// 添加小组
        /// </summary>
        /// <param name="value">小组</param>
        /// <returns>添加后结果，包括操作结果</returns>
        public KeyText<EnVCSquad> AddSquad(EnVCSquad value)
        {
            if (IsCheckName)
            {
                var isCanAdd = CheckSquad(value);
                if (!isCanAdd.Key) return new KeyText<EnVCSquad>(null, isCanAdd.Text);
            }

            // GradeId 0 means no grade. Any other id must load a grade in the same solution, or
            // the add fails with null before the transaction starts.
            if (value.GradeId != 0)
            {
                var enVCGrade = ThisModule.DbHelper.Get<EnVCGrade>(value.GradeId);
                if (enVCGrade == null || enVCGrade.SolutionId != value.SolutionId)
                    return new KeyText<EnVCSquad>(null, "年级Id不正确");
            }
            // The insert and CreateSquadGradeLessons share one transaction, so a group is not left
            // inserted when it throws. When the insert fails, CreateSquadGradeLessons is skipped,
            // the transaction still commits, and null is returned along with the insert message.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    value.cTime = Data.TimeHelper.GetTime();
                    var result = ThisModule.Business.Insert(value);
                    if (result.Key) ThisModule.LessonMng.CreateSquadGradeLessons(value);
                    tran.Commit();
                    // On a failed insert this still commits and returns null with the insert's
                    // message, so callers must test the entity rather than rely on an exception.
                    return new KeyText<EnVCSquad>(result.Key ? value : null, result.Value);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 删除小组
        /// </summary>
        /// <param name="value">小组</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteSquad(EnVCSquad value)
        {
            // DeleteLessons runs outside the transaction. Only DispatchEntityCleanup and the row
            // delete are rolled back together.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // Cleanup comes before the row delete so that both are undone together if
                    // either throws.
                    ThisModule.LessonMng.DispatchEntityCleanup(value);
                    ThisModule.DbHelper.Delete(value);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 修改小组
        /// </summary>
        /// <param name="value">小组</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifySquad(EnVCSquad value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckSquad(value);
                if (!isCanModify.Key) return isCanModify;
            }

            // Same grade rule as AddSquad, checked before the stored row is read.
            if (value.GradeId != 0)
            {
                var enVCGrade = ThisModule.DbHelper.Get<EnVCGrade>(value.GradeId);
                if (enVCGrade == null || enVCGrade.SolutionId != value.SolutionId)
                    return new KeyText<bool>(false, "年级Id不正确");
            }
            // The stored row is read before Update overwrites it, so its GradeId is still the old
            // one. Reading it after Update would always match the new value, and the sync below
            // would never run.
            var squadFromDb = ThisModule.DbHelper.Get<EnVCSquad>(value.AutoId);
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    value.mTime = Data.TimeHelper.GetTime();
                    ThisModule.Business.Update(value);

                    // SyncSquadLessons runs only when the grade changed, inside the same
                    // transaction as the update, so a throw from it also rolls back the update.
                    // Example: moving from grade 3 to grade 5 passes the entity with 5 and 3 as
                    // the previous grade.
                    if (squadFromDb.GradeId != value.GradeId) ThisModule.LessonMng.SyncSquadLessons(value, squadFromDb.GradeId);

                    tran.Commit();

                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 检测是能作修改或添加小组
        /// </summary>
        /// <param name="enVCSquad">小组</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckSquad(EnVCSquad enVCSquad)
        {
            // Group names must be unique across the whole solution, not just within one grade,
            // because the count filters only by SolutionId and Name.
            enVCSquad.Name = enVCSquad.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCSquad.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCSquad.SolutionId), enVCSquad.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCSquad.Name), enVCSquad.Name));
            var where = conditions;
            if (enVCSquad.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCSquad.AutoId), enVCSquad.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCSquad>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion

        #region 教师

        /// <summary>
        /// 添加教师
        /// </summary>
        /// <param name="value">教师</param>
        /// <returns>操作结果</returns>
        public KeyText<EnVCTeacher> AddTeacher(EnVCTeacher value)
        {
            // Teachers have no parent reference, so only the optional name check guards the
            // insert.
            if (IsCheckName)
            {
                var isCanAdd = CheckTeacher(value);
                if (!isCanAdd.Key) return new KeyText<EnVCTeacher>(null, isCanAdd.Text);
            }

            value.cTime = Data.TimeHelper.GetTime();
            var result = ThisModule.Business.Insert(value);

            return new KeyText<EnVCTeacher>(result.Key ? value : null, result.Value);
        }

        /// <summary>
        /// 删除教师
        /// </summary>
        /// <param name="value">教师</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> DeleteTeacher(EnVCTeacher value)
        {
            // Dependent lessons, cleanup, then the row, with no transaction around them.
            ThisModule.RlnAndRuleMng.DeleteLessons(value);
            ThisModule.LessonMng.DispatchEntityCleanup(value);
            ThisModule.DbHelper.Delete(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改教师
        /// </summary>
        /// <param name="value">教师</param>
        /// <returns>操作结果</returns>
        public KeyText<bool> ModifyTeacher(EnVCTeacher value)
        {
            if (IsCheckName)
            {
                var isCanModify = CheckTeacher(value);
                if (!isCanModify.Key) return isCanModify;
            }
            // mTime is stamped only after the check passes; the outcome of Update is not
            // inspected.
            value.mTime = Data.TimeHelper.GetTime();
            ThisModule.Business.Update(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检测是能作修改或添加教师
        /// </summary>
        /// <param name="enVCTeacher">教师</param>
        /// <returns>检测结果</returns>
        private KeyText<bool> CheckTeacher(EnVCTeacher enVCTeacher)
        {
            // Same rule as the other Check methods: the trimmed name must be non-empty and unique
            // among the solution's teachers, ignoring the teacher's own row on modify.
            enVCTeacher.Name = enVCTeacher.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCTeacher.Name))
                return new KeyText<bool>(false, "请输入名称");

            var conditions = new WhereList();
            conditions.Add(new WhereNodeInt(nameof(EnVCTeacher.SolutionId), enVCTeacher.SolutionId));
            conditions.Add(new WhereNodeString(nameof(EnVCTeacher.Name), enVCTeacher.Name));
            var where = conditions;
            if (enVCTeacher.AutoId > 0) where.Add(new WhereNodeInt(nameof(EnVCTeacher.AutoId), enVCTeacher.AutoId)
            {
                Compare = ValueCompare.UnEqual
            });

            if (ThisModule.DbHelper.GetCount<EnVCTeacher>(where) > 0)
                return new KeyText<bool>(false, "名称不能出现相同的");
            else
                return new KeyText<bool>(true);
        }
        #endregion
    }
}
