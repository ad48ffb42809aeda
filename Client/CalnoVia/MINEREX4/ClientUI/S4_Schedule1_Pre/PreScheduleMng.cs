/*
 * Keeps a working copy of pre-scheduled act times for grade lessons and lessons, shows it for one
 * chosen entity, and writes changed entries back. Each lookup by id loads the stored time string
 * and act counts from the engine's lesson manager on first use. BuildActList turns these into
 * acts, and the bag keeps an original list plus a cloned current list. GetPreScheduleActs hands
 * out the current act objects, laid onto a time matrix so each slot is shown once. Save persists
 * only bags whose times changed and then empties both caches; Cancel empties them without saving,
 * so the next read reloads.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
    /// <summary>
    /// 二次排课管理器，负责处理课节关联信息的读写
    /// </summary>
    public class PreScheduleMng
    {
        /// <summary>
        /// 年级课节ID和课节绑定关系的映射表
        /// </summary>
        private IDictionary<long, ActBag> GradeLsnId2ActBag
        {
            // Cache filled lazily by GetActBagByGradelessonidID; Save and Cancel replace it with
            // an empty dictionary.
            get;
            set;
        }

        /// <summary>
        /// 课节ID和课节绑定关系的映射表
        /// </summary>
        private IDictionary<long, ActBag> LsnId2ActBag
        {
            // Cache filled lazily by GetActBagByLessonID; it is cleared together with the grade
            // cache, so the two always reload together.
            get;
            set;
        }

        /// <summary>
        /// Wrapper around the solution that is active when the constructor runs; it decides which
        /// times are enabled and sizes the occupancy matrices.
        /// </summary>
        private VcSolution Solution
        {
            get;
            set;
        }

        /// <summary>
        /// 内容是否被修改
        /// </summary>
        public bool IsChanged
        {
            // Only bags already loaded into the caches are checked, and it returns true at the
            // first one reporting a changed time; lessons never fetched cannot count as changed.
            get
            {
                foreach (var v in this.GradeLsnId2ActBag.Values)
                {
                    if (v.HasTimeChanged())
                    {
                        return true;
                    }
                }
                foreach (var v in this.LsnId2ActBag.Values)
                {
                    if (v.HasTimeChanged())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 初始化一个实例
        /// </summary>
        public PreScheduleMng()
        {
            this.GradeLsnId2ActBag = new Dictionary<long, ActBag>();
            this.LsnId2ActBag = new Dictionary<long, ActBag>();
            this.Solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
        }

        /// <summary>
        /// 通过年级课节id获取课节绑定信息
        /// </summary>
        /// <param name="gradelessonid">年级课节id</param>
        /// <returns>返回的课节绑定信息</returns>
        private ActBag GetActBagByGradelessonidID(long gradelessonid)
        {
            // A cached bag is returned as is, so edits made to its current acts persist across
            // calls until Save or Cancel.
            if (this.GradeLsnId2ActBag.ContainsKey(gradelessonid))
            {
                return this.GradeLsnId2ActBag[gradelessonid];
            }
            else
            {
                // A missing stored pre-schedule yields a null time string, and BuildActList then
                // creates only placeholder acts from the lesson counts.
                var presch = VC4WinFmApp.SolutionEngine.LessonMng.GetPreScheduleByGradeLesson(gradelessonid);
                var gradel = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(gradelessonid   );
                var actbag = new ActBag();
                actbag.SetGradeLesson(gradel);
                actbag.SetOriginalActs(this.BuildActList(presch == null ? null : presch.ActTimeList, gradel.LessonActCount, gradel.DblLessonActCount));
                actbag.SetCurrentActs(new List<PreScheduleAct4UI>());
                // The originals are tagged with the grade lesson before cloning, so each current
                // clone carries the same link while the original list stays untouched for change
                // detection.
                foreach (var v in actbag.GetOriginalActs())
                {
                    v.GradeLesson = gradel;
                    actbag.GetCurrentActs().Add(v.Clone());
                }
                this.GradeLsnId2ActBag.Add(
                      gradelessonid
                    , actbag);
                return actbag;
            }
        }

        /// <summary>
        /// 通过课节id获取课节绑定信息
        /// </summary>
        /// <param name="lessonid">课节id</param>
        /// <returns>返回的课节绑定信息</returns>
        private ActBag GetActBagByLessonID(long lessonid)
        {
            // Same lazy pattern as the grade-lesson lookup, but keyed by lesson id and tagging
            // acts with the lesson instead.
            if (this.LsnId2ActBag.ContainsKey(lessonid))
            {
                return this.LsnId2ActBag[lessonid];
            }
            else
            {
                var presch = VC4WinFmApp.SolutionEngine.LessonMng.GetPreScheduleByLesson(lessonid);
                var lsn = VC4WinFmApp.SolutionEngine.LessonMng.GetLesson(lessonid);
                var actbag = new ActBag();
                actbag.SetLesson(lsn);
                actbag.SetOriginalActs(this.BuildActList(presch == null ? null : presch.ActTimeList, lsn.LessonActCount, lsn.DblLessonActCount));
                actbag.SetCurrentActs(new List<PreScheduleAct4UI>());
                foreach (var v in actbag.GetOriginalActs())
                {
                    v.Lesson = lsn;
                    actbag.GetCurrentActs().Add(v.Clone());
                }
                this.LsnId2ActBag.Add(
                      lessonid
                    , actbag);
                return actbag;
            }
        }

        /// <summary>
        /// Builds one lesson's act list from its stored time string, capped by the total act count
        /// (totalCoreAct) and the double-act count (totalDbtAct); a double act consumes one double
        /// and two of the total. Example: total 5, doubles 1, stored times double at A and single
        /// at B: A leaves 3/0, B leaves 2/0, then two empty singles are added, giving four acts.
        /// </summary>
        private IList<PreScheduleAct4UI> BuildActList(String actTimeList, int totalCoreAct, int totalDbtAct)
        {
            var timelist = ActTimesString.BuildActList(actTimeList);
            var actList = new List<PreScheduleAct4UI>();
            if (timelist != null && timelist.Count > 0)
            {
                foreach (var pre in timelist)
                {
                    // A stored time that is no longer enabled is dropped, so its act reappears
                    // below as an unplaced placeholder instead.
                    if (!this.Solution.TimeIsEnabled(pre.Time, pre.IsDblAct))
                    { continue; }//时间被锁定，视为没有排入课节，当做未排课处理
                    if (pre.IsDblAct)
                    {
                        // Stored doubles beyond the double quota, or when fewer than two acts
                        // remain, are ignored so the list never exceeds the lesson's counts.
                        if (totalDbtAct <= 0 || totalCoreAct < 2)
                        { continue; }
                        var act = new PreScheduleAct4UI(pre);
                        actList.Add(act);
                        totalDbtAct--;
                        totalCoreAct -= 2;
                    }
                    else
                    {
                        // Stored singles past the remaining total are ignored for the same reason.
                        if (totalCoreAct <= 0)
                        { continue; }
                        var act = new PreScheduleAct4UI(pre);
                        actList.Add(act);
                        totalCoreAct--;
                    }
                }
                ///生成未定的排课信息，双课节按照双课节生成
                while (totalCoreAct > 0)
                {

                    var act = new PreScheduleAct4UI();
                    // Remaining acts are filled as doubles first while the quota and count allow,
                    // then as singles. Example: total 5, doubles 2, nothing stored: double (3
                    // left), double (1 left), single, giving three acts.
                    if (totalDbtAct > 0 && totalCoreAct >= 2)
                    {
                        act.Length = 2;
                        totalDbtAct--;
                        totalCoreAct -= 2;
                    }
                    else
                    {
                        act.Length = 1;
                        totalCoreAct--;
                    }
                    actList.Add(act);
                }
            }
            else
            {
                // Same fill as above when there is no stored time at all, so every act is a
                // placeholder.
                while (totalCoreAct > 0)
                {

                    var act = new PreScheduleAct4UI();
                    if (totalDbtAct > 0 && totalCoreAct >= 2)
                    {
                        act.Length = 2;
                        totalDbtAct--;
                        totalCoreAct -= 2;
                    }
                    else
                    {
                        act.Length = 1;
                        totalCoreAct--;
                    }
                    actList.Add(act);
                }
            }
            return actList;
        }

        /// <summary>
        /// （窗口调用）按照指定的实体和指定的类型获取该实体的排课信息
        /// </summary>
        /// <param name="entity">窗口传入的数据来源实体</param>
        /// <returns>实体的一周所有有排课课节的信息</returns>
        public IList<PreScheduleAct4UI> GetPreScheduleActs(EntityIdf entity)
        {
            /** 有效实体设置 **/
            if (entity == null)
            {
                return null;
            }

            // Only grade, classroom, squad, teacher and resource entities are supported; any other
            // type returns null, as does a null entity.
            if (entity.EntityType != typeof(EnVCGrade)
                && entity.EntityType != typeof(EnVCClassroom)
                && entity.EntityType != typeof(EnVCSquad)
                && entity.EntityType != typeof(EnVCTeacher)
                && entity.EntityType != typeof(EnVCResource))
            {
                return null;
            }
            /** 设置各种提示信息 **/
            if (entity.EntityType == typeof(EnVCGrade))
            {
                // For a grade, each grade lesson's current acts are returned directly, with no
                // conflict filtering between them.
                var gradeActs = new List<PreScheduleAct4UI>();
                foreach (var gl in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(
                    new EnVCGrade()
                    {
                        AutoId = entity.EntityId
                    }))
                {
                    var act = this.GetActBagByGradelessonidID(gl.AutoId);

                    
                    foreach (var v in act.GetCurrentActs())
                    {
                        gradeActs.Add(v);
                    }
                    
                }
                return gradeActs;
            }
            /** 找出所有对应课节**/
            //找到所有课节信息：包含课节的年级实体，或课节的班级实体
            var lessonlist = new List<EnVCLesson>();
            // Lessons with a nonzero AssemblageId are skipped; a lesson is kept when any of its
            // entities matches both the id and the type of the requested entity.
            foreach (var lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => item.AssemblageId == 0))
            {
                var entities = lesson.EachEntity();
                if (entities.Any(item => item.EntityId == entity.EntityId && item.EntityType == entity.EntityType)) { lessonlist.Add(lesson); }
            }
            /** 生成 二次排课星期一课次 队列 list **/

            var list = new List<PreScheduleAct4UI>();
            // Occupancy matrix for the slots already shown; a double act marks its time and the
            // following slot.
            var vcTimeMatrix = new VcTimeMatrix<Boolean>(this.Solution);
            foreach (var lesson in lessonlist)
            {
                {
                    var actbag = this.GetActBagByLessonID(lesson.AutoId);
                    // gradeacts stays null for lessons without a grade lesson, which the later
                    // count check relies on.
                    var gradeacts = lesson.GradeLessonId == 0 ? null : new List<PreScheduleAct4UI>();

                    if (lesson.GradeLessonId > 0)
                    {
                        var gradeactbag = this.GetActBagByGradelessonidID(lesson.GradeLessonId);
                        foreach (var newact in
                            gradeactbag.GetCurrentActs())//这个循环是为了把年级课有重复课用时课的课次给排除掉，同时汇总课次
                        {
                            // A default VcTime marks an unplaced act, and unplaced grade acts are
                            // not carried over to the lesson.
                            if (newact.Time == new VcTime())
                            { continue; }
                            var oldactsflag = list.Count(item => item.Time == newact.Time && item.Lesson.GradeLessonId != 0);
                            var oldact = list.FirstOrDefault(item => item.Time == newact.Time && item.Lesson.GradeLessonId != 0);

                            // A grade act may share a slot that is already shown when exactly one
                            // grade-derived act sits there, one runs odd weeks and the other even
                            // weeks, neither runs every week, and both are the same length.
                            if (oldactsflag == 1 && oldact.Lesson.OddEvenWeek != newact.GradeLesson.OddEvenWeek
                                && oldact.Lesson.OddEvenWeek != TimeOddEven.EveryWeek
                                && newact.GradeLesson.OddEvenWeek != TimeOddEven.EveryWeek
                                && newact.IsDblAct == oldact.IsDblAct
                                )
                            {
                                gradeacts.Add(newact);
                                vcTimeMatrix[newact.Time] = true;
                                if (newact.IsDblAct)
                                {
                                    vcTimeMatrix[newact.Time.GetNext()] = true;
                                }
                            }
                            else
                            {
                                // Otherwise the grade act is kept only if its time is enabled and
                                // every slot it covers is still free.
                                if (this.Solution.TimeIsEnabled(newact.Time, newact.IsDblAct) && !vcTimeMatrix[newact.Time] &&
                                    (!newact.IsDblAct || !vcTimeMatrix[newact.Time.GetNext()]))
                                {
                                    gradeacts.Add(newact);
                                    vcTimeMatrix[newact.Time] = true;
                                    if (newact.IsDblAct)
                                    {
                                        vcTimeMatrix[newact.Time.GetNext()] = true;
                                    }
                                }

                            }
                        }

                    }

                    // A copy of the list holding the same act objects, so removing matched acts
                    // does not alter the cached bag.
                    var newacts = new List<PreScheduleAct4UI>(actbag.GetCurrentActs());
                    if (gradeacts != null && gradeacts.Count > 0)
                    {
                        foreach (var gradeact in gradeacts)
                        {
                            // Each kept grade act replaces one lesson act of the same length,
                            // preferring one whose time is disabled, then one whose slot is
                            // already taken, then any; the chosen act is shown as a parent clone
                            // at the grade time and removed so it is not listed twice. If no act
                            // of that length remains, the grade act is not shown.
                            var actonlygradeact = newacts.FirstOrDefault(item =>
                                item.IsDblAct == gradeact.IsDblAct && !this.Solution.TimeIsEnabled(item.Time, item.IsDblAct));
                            if (actonlygradeact == null)
                            {
                                actonlygradeact = newacts.FirstOrDefault(item =>
                                    item.IsDblAct == gradeact.IsDblAct
                                    && (vcTimeMatrix[item.Time]
                                    || (item.IsDblAct && vcTimeMatrix[item.Time.GetNext()])));//剩余二次排课中没找到同时间的年级课次，试着找跨课节，未上过
                            }
                            if (actonlygradeact == null)
                            {
                                actonlygradeact = newacts.FirstOrDefault(item =>
                                    item.IsDblAct == gradeact.IsDblAct);//试着把时间置为默认（空），或把重复的去除（保证整齐），取决于专，双课节的类型匹配
                            }
                            if (actonlygradeact != null)
                            {
                                var act = actonlygradeact.Clone();
                                act.IsParentAct = true;
                                act.Time = gradeact.Time;
                                list.Add(act);
                                newacts.Remove(actonlygradeact);
                            }
                        }
                    }
                    foreach (var act in newacts)
                    {
                        // Acts at disabled times are listed unchanged and do not occupy the
                        // matrix.
                        if (!this.Solution.TimeIsEnabled(act.Time, act.IsDblAct)) { list.Add(act); continue; }
                        // A collision clears the act's time on the cached object itself, so the
                        // cleared time stays in the bag and is what Save would write.
                        if (vcTimeMatrix[act.Time] || (act.IsDblAct && vcTimeMatrix[act.Time.GetNext()]))
                        {
                            if (act.Lesson != null && act.Lesson.OddEvenWeek != TimeOddEven.EveryWeek)
                            {
                                var oldacts = list.Where(item => item.Time.Value == act.Time.Value);
                                var oldact = oldacts.FirstOrDefault();
                                // An odd- or even-week act keeps its taken slot only when exactly
                                // one act already sits there, that act has a lesson with the other
                                // week parity that is not every-week, and both are the same
                                // length; every-week acts always lose the slot.
                                if (oldacts.Count() > 1 || oldact == null || oldact.Lesson == null || oldact.Lesson.OddEvenWeek == act.Lesson.OddEvenWeek || oldact.IsDblAct != act.IsDblAct || oldact.Lesson.OddEvenWeek == TimeOddEven.EveryWeek)//避免上单周调取到了双周的课，设置位置为空。也要避免多节单周课在一个时间点出现，过滤重复的。
                                {
                                    act.Time = new VcTime();
                                }
                            }
                            else
                            {
                                act.Time = new VcTime();
                            }
                        }
                        else
                        {
                            // A free slot is claimed, so later lessons of the same entity collide
                            // with it.
                            vcTimeMatrix[act.Time] = true;
                            if (act.IsDblAct)
                            { vcTimeMatrix[act.Time.GetNext()] = true; }
                        }

                        list.Add(act);
                    }




                }

            }
            return list;
        }

        /// <summary>
        /// Alternative merge: grade acts from every matching lesson are listed first as parent
        /// clones, then lesson acts are added, with any collision clearing the lesson act's time.
        /// It differs from GetPreScheduleActs in that lessons are matched with == on the entity and
        /// AssemblageId is not filtered.
        /// </summary>
        public IList<PreScheduleAct4UI> GetPreScheduleActsBak(EntityIdf entity)
        {
            /** 有效实体设置 **/
            if (entity == null)
            {
                return null;
            }

            if (entity.EntityType != typeof(EnVCGrade)
                && entity.EntityType != typeof(EnVCClassroom)
                && entity.EntityType != typeof(EnVCSquad)
                && entity.EntityType != typeof(EnVCTeacher)
                && entity.EntityType != typeof(EnVCResource))
            {
                return null;
            }
            /** 设置各种提示信息 **/
            if (entity.EntityType == typeof(EnVCGrade))
            {
                var gradeActs = new List<PreScheduleAct4UI>();
                foreach (var gl in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(
                    new EnVCGrade()
                    {
                        AutoId = entity.EntityId
                    }))
                {
                    var act = this.GetActBagByGradelessonidID(gl.AutoId);

                    foreach (var v in act.GetCurrentActs())
                    {
                        gradeActs.Add(v);
                    }
                }
                return gradeActs;
            }
            /** 找出所有对应课节**/
            //找到所有课节信息：包含课节的年级实体，或课节的班级实体
            var lessonlist = new List<EnVCLesson>();
            foreach (var lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
            {
                var entities = lesson.EachEntity();
                if (entities.Any(item => item == entity)) { lessonlist.Add(lesson); }
            }
            /** 生成 二次排课星期一课次 队列 list **/

            var list = new List<PreScheduleAct4UI>();
            var vcTimeMatrix = new VcTimeMatrix<Boolean>(this.Solution);
            foreach (var lesson in lessonlist.Where(item => item.GradeLessonId > 0))
            {
                var actbag = this.GetActBagByGradelessonidID(lesson.GradeLessonId);
                foreach (var act in actbag.GetCurrentActs())//这个循环是为了把年级课有重复课用时课的课次给排除掉，同时汇总课次
                {
                    // A grade act is shown only if it is placed and its slots are still free, so
                    // the first lesson to bring a given grade act time wins.
                    if (act.Time != new VcTime() && (!vcTimeMatrix[act.Time] && (!act.IsDblAct || !vcTimeMatrix[act.Time.GetNext()])))
                    {
                        var bigact = act.Clone();
                        bigact.IsParentAct = true;
                        list.Add(bigact);
                        vcTimeMatrix[act.Time] = true;
                        if (act.IsDblAct)
                        {
                            vcTimeMatrix[act.Time.GetNext()] = true;
                        }
                    }
                }
            }
            foreach (var lesson in lessonlist)
            {
                var actbag = this.GetActBagByLessonID(lesson.AutoId);
                foreach (var act in actbag.GetCurrentActs())//这个循环是为了把年级课有重复课用时课的课次给排除掉，同时汇总课次
                {
                    // Unplaced lesson acts are listed without touching the matrix.
                    if (act.Time == new VcTime())
                    {
                        list.Add(act);
                    }
                    else if (vcTimeMatrix[act.Time] || (act.IsDblAct && vcTimeMatrix[act.Time.GetNext()]))
                    {
                        // As in GetPreScheduleActs, this clears the time on the cached act, not on
                        // a copy.
                        act.Time = new VcTime();
                        list.Add(act);
                    }
                    else
                    {
                        vcTimeMatrix[act.Time] = true;
                        if (act.IsDblAct)
                        {
                            vcTimeMatrix[act.Time.GetNext()] = true;
                        }
                        list.Add(act);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 保存所有的修改过的课节信息
        /// </summary>
        /// <returns>返回操作反馈</returns>
        public KeyText<Boolean> Save()
        {
            var preScheduleList = new List<EnVCPreSchedule>();
            {
                // Each record carries both ids from the bag, and the time list holds the values of
                // the placed current acts in list order, joined by a separator taken from the
                // string table.
                Action<ActBag> getList = item =>
                    preScheduleList.Add(new EnVCPreSchedule()
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                        ,
                        GradeLessonId = item.GetGradeLessonID()
                        ,
                        LessonId = item.GetLessonID()
                        ,
                        ActTimeList = String.Join(
                        StringTable.StringTable.x18ZyIKtY(33752),
                        TorsaRen.Extend.TelriRio2.ToArray(
                            TorsaRen.Extend.TelriRio2.Select(
                                item.GetCurrentActs()
                                , x => x.Time != new VcTime()
                                , t => t.GetValue()))
                            )
                    }
                    );
                // Only bags whose times changed are sent; untouched bags produce no record.
                foreach (var valueActBag in this.GradeLsnId2ActBag.Values)
                {
                    if (valueActBag.HasTimeChanged())
                    {
                        getList(valueActBag);
                    }
                }
                foreach (var valueActBag in this.LsnId2ActBag.Values)
                {
                    if (valueActBag.HasTimeChanged())
                    {
                        getList(valueActBag);
                    }
                }
            }
            // With nothing changed the lesson manager is not called, but the caches are still
            // reset below.
            if (preScheduleList.Count > 0)
            {
                var ret = VC4WinFmApp.SolutionEngine.LessonMng.SetPreSchedule(preScheduleList);
                // On failure the caches are kept, so pending edits survive and Save can be tried
                // again.
                if (ret.Key == false)
                {
                    return ret;
                }
            }
            // After a successful save both caches are emptied, so the next read reloads the stored
            // times from the engine.
            this.GradeLsnId2ActBag = new SortedDictionary<long, ActBag>();
            this.LsnId2ActBag = new SortedDictionary<long, ActBag>();
            return new KeyText<Boolean>(true);
        }

        /// <summary>
        /// 取消未保存的修改
        /// </summary>
        public void Cancel()
        {
            // Dropping the bags discards all edits, including times cleared by GetPreScheduleActs,
            // because they live only in the cached act objects.
            this.GradeLsnId2ActBag = new Dictionary<long, ActBag>();
            this.LsnId2ActBag = new Dictionary<long, ActBag>();
        }
    }
}
