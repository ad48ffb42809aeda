/*
 * Applies imported scheduling changes to one solution's lesson categories, grade lessons and
 * lessons, records pre-schedule adjustments, and rebuilds per-class lessons from flagged grade
 * lessons. ImportLsnArrange creates categories first, then reloads them so category names can be
 * turned into ids for grade lessons, inherited lessons and special lessons, and it stops at the
 * first failing step. SetPreSchedule flags the affected grade lesson or lesson as out of sync, and
 * SyncGradeLessons picks up grade lessons that carry that flag. AddModify appends to a static list
 * shared by all instances and then raises a static event.
 */
using System;
using System.Collections.Generic;
using System.Data;

using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using TorsaRen.DB;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

using Action = System.Action;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        #region 教学计划修改事件
        /// <summary>
        /// Static, so a subscriber is told about changes made through any instance, not just one.
        /// </summary>
        public static event LessonModifyCallBack LessonModify;

        /// <summary>
        /// The lesson is appended to the shared list before LessonModify is raised, so handlers can
        /// already find it there; the null check skips the raise when nothing is subscribed.
        /// </summary>
        static void AddModify(EnVCLesson lesson)
        {
            NoSyncSubjectGroupids.Add(lesson);
            if (LessonModify != null)
            {
                LessonModify();
            }
        }
        #endregion
        /// <summary>
        /// The owning module supplies DbHelper, used for every query here, and Business, used for
        /// every insert and update.
        /// </summary>
        public LessonMngImpl(BizLogicImpl thisModule)
        {         
            this.bizLogic = thisModule;
        }

        readonly BizLogicImpl bizLogic;
        public BizLogicImpl ThisModule { get { return bizLogic; } }

        #region 导入排课数据
        /// <summary>
        /// Static list shared by all instances and filled by AddModify; nothing in this file clears
        /// it.
        /// </summary>
        public static List<EnVCLesson> NoSyncSubjectGroupids = new List<EnVCLesson>();
        /// <summary>
        /// Steps run in a fixed order: categories, grade lessons, inherited lessons, then special
        /// lessons. A null package counts as success. Any failing add, delete or modify returns at
        /// once, so changes already made stay and later ones are skipped.
        /// </summary>
        public KeyText<bool> ImportLsnArrange(EnVCSolution solution, ImportDataContainerLsnArrange value)
        {
            if (value == null)
                return new KeyText<bool>(true);

            // One filter on the solution id, reused by every query in this method.
            var where_solutionId = new WhereList();
            where_solutionId.Add(new WhereNodeInt("SolutionId", solution.AutoId));

            #region 导入教学任务


            if (value.LessonCategoryList != null && value.LessonCategoryList.Count > 0)
            {
                foreach (var key in value.LessonCategoryList)
                {
                     // Only Create entries are applied for categories; Update and Delete entries
                     // in this list are passed over.
                     if (key.Key == DbCrud.Create)
                     {
                         key.Value.SolutionId = solution.AutoId;
                         AddLessonCategory(key.Value);
                     }
                }
            }

            // Queried after the creates above so that category names added by this same import can
            // be resolved below.
            IList<EnVCLessonCategory> lessonCategorylist=  ThisModule.DbHelper.Query<EnVCLessonCategory>(where_solutionId);

            //更新年级组课时map
            if (value.GradeLessonList != null && value.GradeLessonList.Count > 0)
            {

                foreach (var key in value.GradeLessonList)
                {
                    key.Value.SolutionId = solution.AutoId;
                    if (key.Key == DbCrud.Create || key.Key == DbCrud.Update)
                    {
                        // A name is resolved only when no id was given: LessonCategoryName "A"
                        // with LessonCategoryId 0 takes the AutoId of the first category named
                        // "A", or stays 0 if no category has that name.
                        if (!string.IsNullOrEmpty(key.Value.LessonCategoryName) && key.Value.LessonCategoryId == 0)
                        {
                            EnVCLessonCategory enLessonCategory = lessonCategorylist.FirstOrDefault(p => p.Name == key.Value.LessonCategoryName);

                            key.Value.LessonCategoryId = enLessonCategory == null ? 0 : enLessonCategory.AutoId;
                        }
                    }
                    // For creates, a null Key in the returned pair signals failure and its Text is
                    // passed back; delete and modify return a bool Key instead.
                    if (key.Key == DbCrud.Create)
                    {                        
                        var ret = AddGradeLesson(key.Value);
                        if (ret.Key == null)
                        {
                            return new KeyText<bool>(false, ret.Text);
                        }
                    }
                    else if (key.Key == DbCrud.Delete)
                    {

                        var ret = DeleteGradeLesson(key.Value);
                        if (!ret.Key)
                        {
                            return ret;
                        }
                    }
                    else if (key.Key == DbCrud.Update)
                    {
                        var ret = ModifyGradeLesson(key.Value);
                        if (!ret.Key)
                        {
                            return ret;
                        }
                    }

                }
            }



            // Reloaded after the grade lesson changes, so inherited lessons can match grade
            // lessons created in this import.
            var gradelessonlist = ThisModule.DbHelper.Query<EnVCGradeLesson>(where_solutionId);

            var lessonlist = ThisModule.DbHelper.Query<EnVCLesson>(where_solutionId);
            var lessonHash = lessonlist.ToRBTreeSet(m => m.AutoId);
            #endregion

            #region 导入继承课时
            if (value.InheritLessonList != null && value.InheritLessonList.Count > 0)
            {
                foreach (var key in value.InheritLessonList)
                {
                    var lessonCategoryList = lessonCategorylist;

                    // Only Update entries of inherited lessons are processed; Create and Delete
                    // entries are passed over.
                    if (key.Key == DbCrud.Update)
                    {
                        key.Value.SolutionId = solution.AutoId;

                        if (key.Key == DbCrud.Create || key.Key == DbCrud.Update)
                        {
                            if (!string.IsNullOrEmpty(key.Value.LessonCategoryName) && key.Value.LessonCategoryId == 0)
                            {
                                EnVCLessonCategory enLessonCategory = lessonCategoryList.FirstOrDefault(p => p.Name == key.Value.LessonCategoryName);
                                key.Value.LessonCategoryId = enLessonCategory == null ? 0 : enLessonCategory.AutoId;
                            }
                        }
                        //复制课时前先匹配对应年级组。
                        if (key.Value.GradeLessonId == 0 && key.Value.RefGradeId > 0)
                        {
                            EnVCGradeLesson enGradeLesson = gradelessonlist.FirstOrDefault(p => p.AutoId == key.Value.RefGradeId);
                            key.Value.GradeLessonId = enGradeLesson == null ? 0 : enGradeLesson.AutoId;
                        }

                        //判断GradeLessonId != 0
                        if (key.Value.GradeLessonId != 0)
                        {
                            // The existing lesson is found by RefLessonId and its AutoId is copied
                            // onto the imported value, so ModifyLesson acts on that row; if no
                            // lesson of this solution matches, the entry is skipped without error.
                            EnVCLesson enLesson = lessonlist.FirstOrDefault(p => p.AutoId == key.Value.RefLessonId);
                            if (enLesson != null)
                            {
                                key.Value.AutoId = enLesson.AutoId;
                                var ret = ModifyLesson(key.Value);
                                if (!ret.Key)
                                {
                                    return ret;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
          
            #region 导入专题课时
            if (value.SpecialLsnList != null && value.SpecialLsnList.Count > 0)
            {
                var lessonCategoryList = lessonCategorylist;

                foreach (var key in value.SpecialLsnList)
                {
                    // Every special entry gets the solution id, deletes included, before it is
                    // dispatched by its operation.
                    key.Value.SolutionId = solution.AutoId;

                    if (key.Key == DbCrud.Create || key.Key == DbCrud.Update)
                    {
                        if (!string.IsNullOrEmpty(key.Value.LessonCategoryName) && key.Value.LessonCategoryId == 0)
                        {
                            EnVCLessonCategory enLessonCategory = lessonCategoryList.FirstOrDefault(p => p.Name == key.Value.LessonCategoryName);
                            key.Value.LessonCategoryId = enLessonCategory == null ? 0 : enLessonCategory.AutoId;
                        }
                    }
                    if (key.Key == DbCrud.Create)
                    {
                        var ret = AddLesson(key.Value);
                        if (ret.Key == null)
                        {
                            return new KeyText<bool>(false, ret.Text);
                        }
                    }
                    else if (key.Key == DbCrud.Delete)
                    {
                        var ret = DeleteLesson(key.Value);
                        if (!ret.Key)
                        {
                            return ret;
                        }
                    }
                    else if (key.Key == DbCrud.Update)
                    {
                        var ret = ModifyLesson(key.Value);
                        if (!ret.Key)
                        {
                            return ret;
                        }
                    }
                }
            }
            #endregion

            // Reached only when every step above succeeded.
            return new KeyText<bool>(true);
        }
        #endregion
        
        /// <summary>
        /// 调整预排课表
        /// </summary>
        public KeyText<bool> SetPreSchedule(EnVCSolution solution, IList<EnVCPreSchedule> values)
        {
            // The solution's grade lessons, lessons and existing pre-schedules are loaded once,
            // and each incoming entry is matched against these in-memory lists.
            var where_solutionId = new WhereList();
            where_solutionId.Add(new WhereNodeInt("SolutionId", solution.AutoId));
            var gradelessonlist = ThisModule.DbHelper.Query<EnVCGradeLesson>(where_solutionId);
            var lessonlist = ThisModule.DbHelper.Query<EnVCLesson>(where_solutionId);
            var prelist = ThisModule.DbHelper.Query<EnVCPreSchedule>(where_solutionId);
            foreach (var key in values)
            {
                var gradeLesson = key.GradeLessonId != 0 ? gradelessonlist.FirstOrDefault(p => p.AutoId == key.GradeLessonId) : null;
                var lesson = key.LessonId != 0 ? lessonlist.FirstOrDefault(p => p.AutoId == key.LessonId) : null;
                // Exclusive or: an entry is handled only when exactly one of its two ids resolves.
                // GradeLessonId 5 found with LessonId 0 passes; both found, or both missing, is
                // skipped.
                if ((gradeLesson == null) ^ (lesson == null))
                {
                    // The existing pre-schedule is matched on the exact pair of ids as given, so
                    // only the first match can be updated.
                    var pre = prelist.FirstOrDefault(p => p.GradeLessonId == key.GradeLessonId && p.LessonId == key.LessonId);

                    //设置为过期
                    if (gradeLesson != null)
                    {
                        // Setting this flag puts the grade lesson in the set that SyncGradeLessons
                        // queries; Update names only the IsOutOfSync column.
                        gradeLesson.IsOutOfSync = true;
                        gradeLesson.mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(gradeLesson, new string[] { "IsOutOfSync" });
                    }
                    else
                    {
                        lesson.IsOutOfSync = true;
                        ThisModule.Business.Update(lesson, new string[] { "IsOutOfSync" });
                    }

                    // A new entry is inserted with the solution id and a creation time; an
                    // existing one is written only when ActTimeList differs, naming just that
                    // column.
                    if (pre == null)
                    {
                        key.SolutionId = solution.AutoId;
                        key.cTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Insert(key);
                    }
                    else
                    {
                        if (pre.ActTimeList != key.ActTimeList)
                        {
                            pre.ActTimeList = key.ActTimeList;
                            pre.mTime = Data.TimeHelper.GetTime();
                            ThisModule.Business.Update(pre, new string[] { "ActTimeList" });
                        }
                    }
                }
            }

            return new KeyText<bool>(true);
        }

        #region 同步任务
        /// <summary>
        /// Grade lessons are synced first; a failure there is returned and SyncLessons is not run,
        /// otherwise the result of SyncLessons is returned.
        /// </summary>
        public KeyText<bool> SyncLessonInfo(long solutionId)
        {
            var ret = this.SyncGradeLessons(solutionId);
            if (ret.Key == false)
                return ret;
            ret = this.SyncLessons(solutionId);
            return ret;
        }
        /// <summary>
        /// Rebuilds per-class lessons for each out-of-sync grade lesson of the solution and then
        /// clears its flag. A missing solution returns a failure message; no flagged rows returns
        /// success with no further work.
        /// </summary>
        public KeyText<bool> SyncGradeLessons(long solutionId)
        {
            var solution = ThisModule.DbHelper.Get<EnVCSolution>(solutionId);
            if (solution == null)
                return new KeyText<bool>(false, "所属教学计划已经被删除！");

            var list = ThisModule.DbHelper.Query<EnVCGradeLesson>(new WhereList() 
            { 
                new WhereNodeInt("SolutionId", solutionId),
                new WhereNodeBoolean("IsOutOfSync",true)
            });

            if (list.Count == 0)
                return new KeyText<bool>(true);

            // Walks backwards so RemoveAt(i) does not shift entries not yet visited. Grade lessons
            // with a count of zero or less are deleted and dropped from the list.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var gradelesson = list[i];
                if (gradelesson.LessonActCount <= 0)
                {
                    DeleteGradeLesson(gradelesson);
                    list.RemoveAt(i);
                    continue;
                }
                // Double lessons are capped at half the count: LessonActCount 5 with
                // DblLessonActCount 3 gives 6 > 5, so it becomes 5 / 2 = 2 by integer division.
                // The capped value is then copied to the class lessons below.
                if (gradelesson.DblLessonActCount * 2 > gradelesson.LessonActCount)
                {
                    gradelesson.DblLessonActCount = gradelesson.LessonActCount / 2;
                }
            }

            var where_Squad = new WhereList();
            where_Squad.Add(new WhereNodeInt("SolutionId", solutionId));

            // Classes and lessons are loaded once per call and filtered in memory for each grade
            // lesson.
            var squadList = ThisModule.DbHelper.Query<EnVCSquad>(where_Squad);

            var where_Lesson = new WhereList();
            where_Lesson.Add(new WhereNodeInt("SolutionId", solutionId));

            var lessonList = ThisModule.DbHelper.Query<EnVCLesson>(where_Lesson);

            foreach (var gradelesson in list)
            {
                // Classes belong to a grade lesson by matching GradeId.
                var classList = squadList.Where(p => p.GradeId == gradelesson.GradeId).ToList();
                // Starts as every lesson of this grade lesson; lessons matched to a class are
                // removed, so whatever remains has no class in the grade.
                var subgroupList = lessonList.Where(p => p.GradeLessonId == gradelesson.AutoId).ToList();
                foreach (var jxbclass in classList)
                {
                    // A class is matched to its lesson by Squad1Id. A class without one gets a new
                    // standard lesson that copies category, subject and both counts from the grade
                    // lesson and is flagged out of sync.
                    var squadGoupItem = subgroupList.FirstOrDefault(p => p.Squad1Id == jxbclass.AutoId);
                    if (squadGoupItem == null)
                    {
                        squadGoupItem = new EnVCLesson()
                        {
                            SolutionId = solution.AutoId,
                            GradeLessonId = gradelesson.AutoId,
                            CombinedKind = LessonCombinedKind.Standard,
                            LessonCategoryId = gradelesson.LessonCategoryId,
                            Subject1Id = gradelesson.SubjectId,
                            Squad1Id = jxbclass.AutoId,
                            LessonActCount=gradelesson.LessonActCount,
                            DblLessonActCount=gradelesson.DblLessonActCount,
                            IsOutOfSync = true
                        };
                        squadGoupItem.cTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Insert<EnVCLesson>(squadGoupItem);
                    }
                    else
                    {
                        // Removing the match marks it as kept; its fields are then overwritten
                        // from the grade lesson and it is flagged out of sync.
                        subgroupList.Remove(squadGoupItem);
                        squadGoupItem.CombinedKind = LessonCombinedKind.Standard;
                        squadGoupItem.LessonCategoryId = gradelesson.LessonCategoryId;
                        squadGoupItem.Subject1Id = gradelesson.SubjectId;
                        squadGoupItem.LessonActCount = gradelesson.LessonActCount;
                        squadGoupItem.DblLessonActCount = gradelesson.DblLessonActCount;
                        squadGoupItem.IsOutOfSync = true;
                        ThisModule.Business.Update<EnVCLesson>(squadGoupItem);
                    }
                }
                // Leftover lessons, whose class is no longer in the grade, are removed through
                // DeleteLessonForSync.
                if (subgroupList.Count > 0)
                {
                    foreach (EnVCLesson toDelete in subgroupList)
                        DeleteLessonForSync(toDelete);
                }
                // The flag is cleared only after every class of the grade has been processed;
                // Update names only the IsOutOfSync column.
                gradelesson.IsOutOfSync = false;
                gradelesson.mTime = Data.TimeHelper.GetTime();
                ThisModule.Business.Update<EnVCGradeLesson>(gradelesson, new string[] { "IsOutOfSync" });
            }
            return new KeyText<bool>(true);
        }        
        #endregion
    }
}
