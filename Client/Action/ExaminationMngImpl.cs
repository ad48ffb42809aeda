/*
 * Manages examinations and the records that hang off them: rooms, screenings, subjects, act rows,
 * and teacher ban and static-teacher rows. Each operation is a thin create, read, update or delete
 * call on the DbHelper of the module passed to the constructor. Multi-step writes take a
 * transaction from that module and either commit and return a true KeyText, or roll back and
 * return false with the exception message. Single-row writes call DbHelper directly and return
 * true. Adding or modifying an active examination first deactivates the other active ones for the
 * same solution.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using CalnoVia.MINEREX.BizLogic;
using Data.Exam;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;

namespace Action
{
    public class ExaminationMngImpl
    {
        /// <summary>
        /// Module supplied at construction; every database and transaction call in this class
        /// reaches it through ThisModule.
        /// </summary>
        private readonly BizLogicImpl fj;
        public ExaminationMngImpl(BizLogicImpl thisModule)
        {
            fj = thisModule;
        }

        internal BizLogicImpl ThisModule
        {
            get { return fj; }
        }

        # region 【考试管理】

        /// <summary>
        /// 获取默认考试（按解决方案查找并且status = 1）
        /// </summary>
        /// <param name="solutionId"></param>
        /// <returns></returns>
        public EnVCExamination GetDefaultExamination(long solutionId)
        {
            // Matches rows whose SolutionId equals solutionId and whose IsActive is true.
            // FirstOrDefault yields null when none match, and if several match, the first row
            // returned by the query wins.
            var wl = new WhereList();
            wl.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), solutionId));
            wl.Add(new WhereNodeBoolean(nameof(EnVCExamination.IsActive), true));
            return ThisModule.DbHelper.Query<EnVCExamination>(wl).FirstOrDefault();
        }

        /// <summary>
        /// 添加考试
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> AddExamination(EnVCExamination value)
        {
            // The deactivation and the insert share one transaction, so if the Add throws, the
            // rows already deactivated are rolled back too.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // Only an active new examination displaces others. For example, solution 7 has
                    // exam A active; adding active exam B sets A inactive, leaving B as the row
                    // GetDefaultExamination(7) finds. Adding an inactive exam touches nothing
                    // else.
                    if (value.IsActive)
                    {
                        var wl = new WhereList();
                        wl.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), value.SolutionId));
                        // value.IsActive is true inside this branch, so the filter selects the
                        // rows that are currently active.
                        wl.Add(new WhereNodeBoolean(nameof(EnVCExamination.IsActive), value.IsActive));
                        var olds = ThisModule.DbHelper.Query<EnVCExamination>(wl);
                        foreach (var item in olds)
                        {
                            item.IsActive = false;
                            ThisModule.DbHelper.Update<EnVCExamination>(item);
                        }
                    }
                    ThisModule.DbHelper.Add<EnVCExamination>(value);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    // Any exception becomes a false result carrying ex.Message, so callers must
                    // check the KeyText rather than catch.
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// 更新考试信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyExamination(EnVCExamination value)
        {
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // If value is already active in the database, this query returns it too, and
                    // that copy is briefly written as inactive. The Update of value below runs
                    // afterwards in the same transaction, so the IsActive true on value is what
                    // ends up stored.
                    if (value.IsActive)
                    {
                        var wl = new WhereList();
                        wl.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), value.SolutionId));
                        wl.Add(new WhereNodeBoolean(nameof(EnVCExamination.IsActive), value.IsActive));
                        var olds = ThisModule.DbHelper.Query<EnVCExamination>(wl);
                        foreach (var item in olds)
                        {
                            item.IsActive = false;
                            ThisModule.DbHelper.Update<EnVCExamination>(item);
                        }
                    }
                    ThisModule.DbHelper.Update<EnVCExamination>(value);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// 删除考试
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteExamination(EnVCExamination value)
        {
            // Removes the examination, then every child row whose ExamId equals its AutoId. The
            // filter is built with EnVCExamRoom's column name and reused for the four other
            // tables, so each of them must expose a column of that name. These calls run outside a
            // transaction, and the method returns true whenever none of them throws.
            ThisModule.DbHelper.Delete<EnVCExamination>(value);
            var wl = new WhereList();
            wl.Add(new WhereNodeInt(nameof(EnVCExamRoom.ExamId), value.AutoId));
            ThisModule.DbHelper.Delete_Where<EnVCExamRoom>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCExamScreening>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCExamSubject>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCExamSubjectAct>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCScreeningBanTeacher>(wl);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 查询考试
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCExamination> QueryExamination(WhereList where)
        {

            return ThisModule.DbHelper.Query<EnVCExamination>(where);
        }

        #endregion

        #region 【考试场次】

        /// <summary>
        /// 添加考试场次
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> AddScreening(EnVCExamScreening value)
        {
            // This and the other single-row add, modify and delete methods return true whenever
            // DbHelper does not throw; failures reach the caller as exceptions, not as a false
            // KeyText.
            ThisModule.DbHelper.Add<EnVCExamScreening>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改考试场次
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyScreening(EnVCExamScreening value)
        {
            ThisModule.DbHelper.Update<EnVCExamScreening>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 删除考试场次
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteScreening(EnVCExamScreening value)
        {
            // Same cascade pattern one level down. The filter uses EnVCExamSubject's ScreeningId
            // column name and is reused for the act and ban-teacher tables, and no transaction
            // wraps the four deletes.
            ThisModule.DbHelper.Delete<EnVCExamScreening>(value);
            var wl = new WhereList();
            wl.Add(new WhereNodeInt(nameof(EnVCExamSubject.ScreeningId), value.AutoId));
            ThisModule.DbHelper.Delete_Where<EnVCExamSubject>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCExamSubjectAct>(wl);
            ThisModule.DbHelper.Delete_Where<EnVCScreeningBanTeacher>(wl);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 查询考试场次
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCExamScreening> QueryScreening(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCExamScreening>(where);
        }

        #endregion

        #region 【考场，考试科目】

        /// <summary>
        /// 添加考场
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> AddExamRoom(EnVCExamRoom value)
        {
            ThisModule.DbHelper.Add<EnVCExamRoom>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 批量添加考场
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public KeyText<bool> AddExamRooms(IList<EnVCExamRoom> values)
        {
            // Add_List runs inside a transaction, so a failure part-way rolls back the rows
            // already inserted from this batch.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    ThisModule.DbHelper.Add_List<EnVCExamRoom>(values);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch(Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// 修改考场
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyExamRoom(EnVCExamRoom value)
        {
            ThisModule.DbHelper.Update<EnVCExamRoom>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 删除考场
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteExamRoom(EnVCExamRoom value)
        {
            // Deletes only the room row itself; subject and act rows that carry its id are not
            // touched here.
            ThisModule.DbHelper.Delete<EnVCExamRoom>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 查询考场
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCExamRoom> QueryExamRoom(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCExamRoom>(where);
        }

        /// <summary>
        /// 批量添加考试科目
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public KeyText<bool> AddScreeningSubject(IList<EnVCExamSubject> values)
        {
            // This batch insert is not wrapped in a transaction, and any exception reaches the
            // caller.
            ThisModule.DbHelper.Add_List<EnVCExamSubject>(values);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 批量删除并添加考试科目
        /// </summary>
        /// <param name="where"></param>
        /// <param name="values"></param>
        public KeyText<bool> DeleteWhereAddScreeningSubject(WhereList where, IList<EnVCExamSubject> values)
        {
            // Replaces whatever rows match where with values as one unit: if Add_List fails, the
            // delete is rolled back as well. An empty values list leaves the matching rows
            // deleted.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    ThisModule.DbHelper.Delete_Where<EnVCExamSubject>(where);
                    ThisModule.DbHelper.Add_List<EnVCExamSubject>(values);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// 添加考试科目
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> AddScreeningSubject(EnVCExamSubject value)
        {
            ThisModule.DbHelper.Add<EnVCExamSubject>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 修改考试科目
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyScreeningSubject(EnVCExamSubject value)
        {
            ThisModule.DbHelper.Update<EnVCExamSubject>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 删除考试科目
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteScreeningSubject(EnVCExamSubject value)
        {
            ThisModule.DbHelper.Delete<EnVCExamSubject>(value);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 查询考试科目
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCExamSubject> QueryScreeningSubject(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCExamSubject>(where);
        }

        #endregion

        #region 【考场监考】

        /// <summary>
        /// 查询监考老师排斥数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCScreeningBanTeacher> QueryTeacherBan(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCScreeningBanTeacher>(where);
        }

        /// <summary>
        /// 批量删除并添加监考老师排斥数据
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteWhereAndAddTeacherBans(WhereList where, IList<EnVCScreeningBanTeacher> values)
        {
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // Same replace-as-one-unit pattern as DeleteWhereAddScreeningSubject, applied
                    // to ban rows.
                    ThisModule.DbHelper.Delete_Where<EnVCScreeningBanTeacher>(where);
                    ThisModule.DbHelper.Add_List<EnVCScreeningBanTeacher>(values);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion

        #region 【考场指定】

        /// <summary>
        /// 查询考场指定老师数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCScreeningStaticTeacher> QueryTeacherStatic(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCScreeningStaticTeacher>(where);
        }

        /// <summary>
        /// 批量删除并添加考场指定老师数据
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteWhereAndAddTeacherStatics(WhereList where, IList<EnVCScreeningStaticTeacher> values)
        {
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    // Same replace-as-one-unit pattern, applied to static-teacher rows.
                    ThisModule.DbHelper.Delete_Where<EnVCScreeningStaticTeacher>(where);
                    ThisModule.DbHelper.Add_List<EnVCScreeningStaticTeacher>(values);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch(Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion

        #region 【考试补考】

        /// <summary>
        /// 根据查询条件从科目中复制考试科目补考数据
        /// </summary>
        /// <param name="where"></param>
        public KeyText<bool> CopySubjectToAct(WhereList where)
        {
            // One filter drives three tables: it selects the source subjects, the candidate rooms,
            // and the existing act rows deleted below. It may therefore only name columns that all
            // three tables share.
            var subjects = ThisModule.DbHelper.Query<EnVCExamSubject>(where);
            // Subjects are bucketed by SquadId, and each bucket is paired with the rooms that
            // carry the same SquadId.
            var arrSubjects = subjects.GroupBy(m => m.SquadId);
            var rooms = ThisModule.DbHelper.Query<EnVCExamRoom>(where);
            var lst = new List<EnVCExamSubjectAct>();
            foreach (var items in arrSubjects)
            {
                long squadId = items.Key;//场次ID
                //场次科目
                var screenSubs = items.Value;
                //场次下可用考场
                var screenRms = rooms.Where(item => item.SquadId == squadId).ToList();
                // Each subject becomes one act row per matching room. For example, a squad with 2
                // subjects and 3 rooms yields 6 rows, while a squad with no rooms yields one row
                // per subject with RoomId not assigned here.
                foreach (var sub in screenSubs)
                {
                    if (screenRms.Count == 0)
                    {
                        lst.Add(new EnVCExamSubjectAct(sub));
                        continue;
                    }
                    foreach (var room in screenRms)
                    {
                        var act = new EnVCExamSubjectAct(sub);
                        act.RoomId = room.AutoId;
                        lst.Add(act);
                    }
                }
            }
            // The act list is built before the transaction starts. Only the delete of the old act
            // rows and the insert of the new ones are atomic, so a failed insert restores the
            // previous rows.
            using (var tran = ThisModule.GetTransactionProvider())
            {
                tran.Begin();
                try
                {
                    ThisModule.DbHelper.Delete_Where<EnVCExamSubjectAct>(where);
                    ThisModule.DbHelper.Add_List<EnVCExamSubjectAct>(lst);
                    tran.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// 查询补考数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCExamSubjectAct> QuerySubjectActs(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCExamSubjectAct>(where);
        }

        /// <summary>
        /// 批量修改补考数据
        /// </summary>
        /// <param name="acts"></param>
        /// <returns></returns>
        public KeyText<bool> UpdateSubjects(IList<EnVCExamSubjectAct> acts)
        {
            // Success requires kv.Key to equal the number of rows passed in. For example, 5 acts
            // with a Key of 4 returns false with kv.Value as the message. An empty list with a Key
            // of 0 counts as success.
            var kv = ThisModule.DbHelper.Update_List<EnVCExamSubjectAct>(acts);
            if (kv.Key == acts.Count) return new KeyText<bool>(true);
            return new KeyText<bool>(false, kv.Value);
        }
        #endregion
    }
}
