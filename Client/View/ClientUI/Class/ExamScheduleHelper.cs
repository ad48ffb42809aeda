/*
 * Assigns exam rooms and invigilating teachers to the subject acts of the squads chosen in
 * SchedulePara. StartSchedule checks the parameters, fills ContentPara through LoadContentPara and
 * runs the room and teacher feasibility checks on the calling thread. It then queues ScheduleRoom
 * and ScheduleTeacher on a pool thread. Teacher choice is driven by GetSocre, which scores one
 * teacher for one act: a score of 0 or below refuses the pairing, and higher scores are tried
 * first. Assignments change shared state (AbleTeacher quotas, TeacherHelperDics lists, the acts'
 * teacher slots), so later scores depend on earlier picks. IsInSchedule, read between steps, lets
 * AtSchedule or EndSchedule stop the run, and progress goes out through
 * SchedulePara.ScheduleEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Common;
using Data.Exam;
using Data.Rule;
using TorsaRen.Extend;

namespace View.ClientUI.Class
{
    /// <summary>
    /// Holds one run's parameters and loaded data. ContentPara stays null until StartSchedule calls
    /// LoadContentPara, and every other member reads it, so that load must succeed before they run.
    /// </summary>
    public class ExamScheduleHelper
    {
        /// <summary>
        /// 排考参数
        /// </summary>
        private ExamScheduleParameters SchedulePara { get; set; }

        /// <summary>
        /// 内容参数
        /// </summary>
        private ExamContentParameters ContentPara { get; set; }

        /// <summary>
        /// 排考助手
        /// </summary>
        /// <param name="para"></param>
        public ExamScheduleHelper(ExamScheduleParameters para)
        {
            // The run is controlled through AtSchedule and EndSchedule on this object;
            // IsInSchedule reads both, so a caller can stop the work by setting EndSchedule.
            SchedulePara = para;
        }

        /// <summary>
        /// 开始排考，入口方法
        /// </summary>
        public void StartSchedule()
        {
            #region 前期准备

            // This check comes before anything else because every Print helper reads
            // SchedulePara.ScheduleEvent and would fail on null parameters.
            if (SchedulePara == null)
            {
                ExUI.ShowErrInfo("排考参数不能为空，请首先设置排考参数！");
                return;
            }

            // Marks the run active. Every early exit below sets it back to false, and IsInSchedule
            // needs it true for any loop to continue.
            SchedulePara.AtSchedule = true;

            PrintScheduleDetailMsg("开始加载本次排考的基础数据");

            //获取排考基础数据
            try
            {
                // On failure the start/end summary is not printed, because
                // PrintScheduleBeginAndEndMsg reads ContentPara lists; only the abort event and
                // the error box are shown.
                LoadContentPara();
            }
            catch (Exception ex)
            {
                SchedulePara.AtSchedule = false;
                PrintScheduleDetailMsg("排考失败，原因：" + ex.Message);
                PrintErrorEnd();
                ExUI.ShowErrInfo("基础数据加载失败，请重试！" + Environment.NewLine + ex.Message);
                return;
            }

            // Must follow the load, since the summary counts screenings, squads, teachers and
            // rooms from ContentPara.
            PrintScheduleBeginAndEndMsg();

            // No exam subjects for the chosen squads means there is nothing to schedule; the end
            // message is printed and the run stops.
            if (ContentPara.Subjects.Count == 0)
            {
                SchedulePara.AtSchedule = false;
                PrintScheduleBeginAndEndMsg(true);
                return;
            }

            // Picks up a cancel request (EndSchedule) set while data was loading; the end summary
            // is reused to close the run.
            if (!IsInSchedule)
            {
                SchedulePara.AtSchedule = false;
                PrintScheduleBeginAndEndMsg(true);
                return;
            }

            PrintScheduleDetailMsg("基础数据加载完成，开始检测排考配置是否合理……");

            // TestRooms compares free rooms with demand per screening before anything is changed,
            // and its Text goes straight to the user on failure.
            var test = TestRooms();
            if (!test.Key)
            {
                SchedulePara.AtSchedule = false;
                PrintScheduleDetailMsg("排考失败，原因：" + test.Text);
                PrintErrorEnd();
                ExUI.ShowErrInfo(test.Text);
                return;
            }
            PrintScheduleDetailMsg("教室检测通过，配置合理。");

            if (!IsInSchedule)
            {
                SchedulePara.AtSchedule = false;
                PrintScheduleBeginAndEndMsg(true);
                return;
            }

            PrintScheduleDetailMsg("监考老师检测是否满足排考配置需求……");
            // TestTeacher compares free teachers with the slots each screening needs; its result
            // reuses the test variable.
            test = TestTeacher();
            string preStr = "";
            // Names the ban settings so a failed or passed teacher check can point users to the
            // setting that shrinks the pool.
            if (SchedulePara.PrecedenceSubject == TeacherPrecedenceSubject.禁止)
                preStr = "本科目";
            // Example: with only the subject ban on, preStr is 本科目; with both bans on it becomes
            // 本科目 和 本班级.
            if (SchedulePara.PrecedenceSquad == TeacherPrecedenceSquad.禁止)
                if (preStr == "")
                    preStr = "本班级";
                else
                    preStr += " 和 本班级";
            if (!test.Key)
            {
                // The ban hint is appended only when at least one ban setting is on, so users see
                // which setting shrank the pool.
                test.Text += string.IsNullOrEmpty(preStr) ? "" : string.Format(Environment.NewLine + "排考设置中{0}为禁止监考（请检查监考排除或排考限制设置）！", preStr);
                SchedulePara.AtSchedule = false;
                PrintScheduleDetailMsg("排考失败，原因：" + test.Text);
                PrintErrorEnd();
                ExUI.ShowErrInfo(test.Text);
                return;
            }
            // On success the same hint is shown as a note, because banned pairings are skipped by
            // the scoring and may need manual placement.
            PrintScheduleDetailMsg("老师检测通过，可以安排。" + (string.IsNullOrEmpty(preStr) ? "" : string.Format("（排考设置中{0}为禁止监考，可手动调整）", preStr)));

            PrintScheduleDetailMsg("基础检测均完成，排考开始");
            #endregion

            // Room and teacher assignment runs on a pool thread; progress goes out through
            // ScheduleEvent and error boxes, so handlers must cope with calls off the UI thread.
            ThreadPool.QueueUserWorkItem(dd =>
            {
                try
                {
                    // ScheduleRoom saves the room choices itself before it returns, so rooms
                    // persist even if teacher assignment fails.
                    ScheduleRoom();
                }
                catch (Exception ex)
                {
                    SchedulePara.AtSchedule = false;
                    ExUI.ShowErrInfo("排考教室时发生了异常：" + Environment.NewLine + ex.Message);
                    PrintErrorEnd();
                }
                // Teacher assignment still runs after a room failure; the failure has set
                // AtSchedule false, so IsInSchedule stops its loops early.
                try
                {

                    ScheduleTeacher();

                }
                catch (Exception ex)
                {
                    SchedulePara.AtSchedule = false;
                    ExUI.ShowErrInfo("排考监考教师时发生了异常：" + Environment.NewLine + ex.Message);
                    PrintErrorEnd();
                }
                finally
                {
                    // Runs in finally so teacher slots filled before an exception are still saved.
                    VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.UpdateSubjectActs(ContentPara.ScheduleActs);
                }
                // Reached after both steps whether or not they threw. After a failure
                // PrintErrorEnd has already fired, and this still sends the closing summary.
                SchedulePara.AtSchedule = false;
                PrintScheduleBeginAndEndMsg(true);
            });
        }

        /// <summary>
        /// 获取排考基础数据
        /// </summary>
        private void LoadContentPara()
        {
            // Every list is read fresh from the solution engine on each run. Screenings, Rooms,
            // Teachers and Acts are ordered by AutoId so the walk order is stable, and Teachers
            // keeps only those whose status is 在职.
            ContentPara = new ExamContentParameters
            {
                Examination = VC4WinFmApp.SolutionEngine.Examination,
                Screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false).OrderBy(t => t.AutoId).ToList(),
                Rooms = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ExamRooms(false).OrderBy(t => t.AutoId).ToList(),
                BanTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.BanTeachers(),
                StaticTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.StaticTeachers(),
                SpecialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListScreeningTeacherSpecialRule(),
                Teachers =
                    VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(t => t.InJobStatus == InJobStatus.在职)
                        .OrderBy(t => t.AutoId).ToList(),
                Acts = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs().OrderBy(t => t.AutoId).ToList()
            };
            // Only acts of the chosen squads are assigned and saved; Acts keeps every act so
            // conflicts with other squads' existing duties are still seen.
            ContentPara.ScheduleActs = ContentPara.Acts.Where(item => SchedulePara.SquadIds.Contains(item.SquadId)).ToList();
            // Subjects is limited to the chosen squads; it drives the room check and the squad
            // count in the summary messages.
            ContentPara.Subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Subjects()
                .Where(item => SchedulePara.SquadIds.Contains(item.SquadId)).ToList();
            // Lessons link teachers to subjects and squads, and feed the per-teacher lists built
            // in the loop below.
            ContentPara.Lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();

            // AbleTeacher is rebuilt on each load. Assignment lowers each entry's Times and
            // removes the entry once it reaches 0.
            ContentPara.AbleTeacher = new List<ExamTeacherAbleTimes>();
            //计算每个教师的可用次数
            foreach (var teacher in ContentPara.Teachers)
            {
                // Existing duties are counted over Acts, so duties in other squads' acts also use
                // up the teacher's quota.
                var hasTime = ContentPara.Acts.Count(item => item.TeacherIds.Contains(teacher.AutoId));
                var banTime = ContentPara.BanTeachers.Where(item => item.TeacherId == teacher.AutoId).Count();
                // Remaining quota is the per-teacher exam limit less one for each ban row.
                // Example: TeacherExamTimes 5, 1 ban, 2 existing duties gives able 2.
                var cha = SchedulePara.TeacherExamTimes - banTime;
                var able = cha - hasTime;

                // A teacher with no quota left never enters AbleTeacher, so no later pass can
                // assign them.
                if (able > 0)
                {
                    // When several 教师监考场数 rules name the teacher, only the first one found
                    // applies.
                    var th = ContentPara.SpecialRules.FirstOrDefault(item => item.Type == TeacherScreeningSpecialRuleType.教师监考场数 && item.ExTeacherIds.Contains(teacher.AutoId));
                    // tAble has the same value as able; the cap below compares the rule's Times
                    // against it.
                    var tAble = cha - hasTime;
                    // A 教师监考场数 rule that names the teacher caps the quota at that rule's
                    // Times. Example: tAble 4 with Times 2 gives 2.
                    var nTAble = th == null ? tAble : (th.Times > tAble ? tAble : (int)th.Times);
                    // HasTimes is not set in this initializer; ScheduleTeacher raises it on each
                    // assignment, and GetTeacherScore passes it to GetSocre.
                    ContentPara.AbleTeacher.Add(new ExamTeacherAbleTimes
                    {
                        Teacher = teacher,
                        Times = nTAble
                    });
                }

                // Subjects, squads and grades the teacher teaches; GetSocre uses them for the ban
                // and priority rules on own class, subject and grade.
                ContentPara.TeacherHelperDics[teacher.AutoId].SubjectIds = ContentPara.Lessons.Where(item => item.ExTeacherIdList.Contains(teacher.AutoId)).SelectAny(item => item.ExSubjectIdList).ToList();
                ContentPara.TeacherHelperDics[teacher.AutoId].SquadIds = ContentPara.Lessons.Where(item => item.ExTeacherIdList.Contains(teacher.AutoId)).SelectAny(item => item.ExSquadIdList).ToList();
                // GradeIds are the distinct grades of the squads found above; GetSocre compares
                // them with act.Squad.GradeId for the grade ban and priority rules.
                ContentPara.TeacherHelperDics[teacher.AutoId].GradeIds =
                    VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad()
                        .Where(item => ContentPara.TeacherHelperDics[teacher.AutoId].SquadIds.Contains(item.AutoId))
                        .Select(item => item.GradeId)
                        .Distinct();
            }
            //获取排考场次可用老师
            ContentPara.ActCommonTeacherDic = new Dictionary<long, IList<EnVCTeacher>>();
            // Both pools are keyed by act AutoId and cover only ScheduleActs, which is why
            // PerfectTeacher can index them for any act that is still short.
            ContentPara.ActFineTeacherDic = new Dictionary<long, IList<EnVCTeacher>>();
            foreach (var item in ContentPara.ScheduleActs)
            {
                // Pools built here rely on quotas before the main pass. PerfectTeacher reads them
                // later without recomputing.
                var sc = GetTeacherScore(item);
                // Teachers scoring exactly 1 form the common pool that PerfectTeacher tries first;
                // teachers scoring 0 or below go into neither pool.
                ContentPara.ActCommonTeacherDic[item.AutoId] = sc.Where(t => t.Score == 1).Select(t => t.Teacher).ToList();
                // Teachers scoring above 1 form the fine pool used in PerfectTeacher's second
                // round.
                ContentPara.ActFineTeacherDic[item.AutoId] = sc.Where(t => t.Score > 1).Select(t => t.Teacher).ToList();
            }
        }

        /// <summary>
        /// 固定排考教师
        /// </summary>
        private void ScheduleTeacher()
        {
            PrintScheduleBodyMsg("开始安排监考老师。");
            // Signals run from 1 to SignalExamTeachers; each number must match an act property
            // named "Teacher{n}Id", which is read and written by reflection.
            for (int signalRun = 1; signalRun < SchedulePara.SignalExamTeachers + 1; signalRun++)
            {
                // A cancel breaks out of the signal loop. PerfectTeacher and the shortage report
                // below are still reached, but they stop or are skipped once IsInSchedule is
                // false.
                if (IsInSchedule)
                {
                    PrintScheduleDetailMsg("开始安排监考老师信号者" + signalRun + "号。");
                    //本信号在场次中的所有得分信息
                    var actTeacherScoreList = new List<TorsaRen.Extend.Values<long, long, ExamTeacherScore>>();

                    PrintScheduleDetailMsg("选择场次：");
                    // Screenings are walked in AutoId order, so acts in earlier screenings pick
                    // from the teacher pool before later ones.
                    foreach (var screening in ContentPara.Screenings)
                    {
                        #region 子场次里的每个科目

                        PrintScheduleDetailMsg("选择场次：" + screening.Name + "，需要安排部门" + signalRun + "号。");
                        //场次中的所有科目
                        var acts = ContentPara.ScheduleActs.Where(t => t.ScreeningId == screening.AutoId);
                        foreach (var act in acts)
                        {
                            // A cancel inside a screening returns at once, which skips
                            // PerfectTeacher and the shortage report.
                            if (IsInSchedule)
                            {
                                // An empty AbleTeacher ends this screening's acts; each later
                                // screening then breaks at its first act as well.
                                if (ContentPara.AbleTeacher.Count == 0) break;
                                //本场次的科目分代表老师，和每个监考老师的得分
                                var lisTeacherScore = GetTeacherScore(act);
                                //老师按分数降序排列
                                var scoreGroup = lisTeacherScore.GroupBy(item => item.Score).OrderByDescending(item => item.Key);

                                foreach (var value in scoreGroup)
                                {
                                    // The draws below remove entries from this group's own list of
                                    // scored teachers.
                                    var tscore = value.Value;
                                    //分数相同的老师有多个
                                    var rn = new Random();
                                    // The count is taken before any removal, so the loop runs once
                                    // per teacher in the group while tscore shrinks.
                                    var tCount = value.Value.Count;
                                    // Draws teachers at random without repeats, so equal scores
                                    // are tried in shuffled order while higher score groups always
                                    // come first.
                                    for (int i = 0; i < tCount; i++)
                                    {
                                        //随机一个老师
                                        var x = rn.Next(0, tscore.Count());
                                        // Example: a group of 3 draws x from 0–2, then 0–1, then
                                        // 0, so each teacher is tried exactly once.
                                        var score = tscore[x];
                                        tscore.Remove(score);

                                        //如果本信号位置尚未安排老师
                                        if ((long)act.GetType().GetProperty("Teacher" + signalRun + "Id").GetValue(act, null) == 0)
                                        {
                                            //监考老师的可用时间
                                            var teacher = ContentPara.AbleTeacher.FirstOrDefault(item => item.Teacher.AutoId == score.Teacher.AutoId);
                                            //如果老师可用
                                            if (teacher != null && teacher.Times != 0 && ContentPara.Acts.Count(item => item.ScreeningId == act.ScreeningId && item.TeacherIds.Contains(score.Teacher.AutoId)) <= 0)
                                            {
                                                // Scores again against the current state; earlier
                                                // picks in this pass may have made the teacher
                                                // invalid since the list was scored.
                                                if (GetSocre(teacher.Teacher, act) <= 0)
                                                {
                                                    // The pick is logged and skipped; the teacher stays
                                                    // in AbleTeacher and can still be chosen for later
                                                    // acts.
                                                    PrintScheduleDetailMsg("监考老师算法异常：" + act.AutoId);
                                                    continue;
                                                }
                                                // On the second pass, for example, this writes
                                                // Teacher2Id, and the slot then reads non-zero so
                                                // later draws for this act skip it.
                                                act.GetType().GetProperty("Teacher" + signalRun + "Id").SetValue(act, score.Teacher.AutoId, null);
                                                // Times and HasTimes move together. A higher
                                                // HasTimes lowers GetSocre's usage term, so heavily
                                                // used teachers rank lower on later acts.
                                                teacher.Times--;
                                                teacher.HasTimes++;
                                                // Recording the screening and room lets GetSocre
                                                // apply the same-day, half-day, same-room and
                                                // first-duty rules to later acts.
                                                ContentPara.TeacherHelperDics[score.Teacher.AutoId].ScreeningIds.Add(act.ScreeningId);
                                                ContentPara.TeacherHelperDics[score.Teacher.AutoId].RoomIds.Add(act.RoomId);
                                                // A teacher with no quota left is dropped so later
                                                // acts stop scoring them.
                                                if (teacher.Times == 0)
                                                    ContentPara.AbleTeacher.Remove(teacher);
                                            }
                                            else
                                                continue;
                                        }
                                    }
                                }
                            }
                            else
                                return;
                        }


                        #endregion
                    }

                }
                else
                    break;
            }

            // Runs after all signal passes to fill acts that are still short by moving teachers
            // between acts.
            PerfectTeacher();

            if (IsInSchedule)
            {
                // An act with fewer teachers than SignalExamTeachers is reported by squad name and
                // left partly filled.
                var nullActs = ContentPara.ScheduleActs.Where(item => item.TeacherIds.Count < SchedulePara.SignalExamTeachers);
                // Squad names are made distinct, so a squad with several short acts is named once
                // in the message.
                if (nullActs.Count() > 0)
                    ExUI.ShowErrInfo(string.Join("、", nullActs.Select(t => t.SquadName).Distinct().ToArray()) + "部门排考失败：无足够监考老师。" + Environment.NewLine + "建议：针对监考老师少的班级，增加老师监考本科次数" + Environment.NewLine + "（排考参数-监考老师监考本科次数-增加）或者增加老师可排考的场次（排考-监考排除-自定义设置）。");
                PrintScheduleBodyMsg("老师安排完成。");
            }
        }

        /// <summary>
        /// 老师安排完善
        /// </summary>
        private void PerfectTeacher()
        {
            PrintScheduleBodyMsg("启动监考老师特殊安排");
            // Acts below SignalExamTeachers; the list is recomputed after every pass because swaps
            // change the counts.
            var actNullCount = GetNumAllTeacherActs();
            // Nothing is tried when no act is short or no teacher has quota left, because each
            // swap brings a teacher in from AbleTeacher.
            if (actNullCount.Count() > 0 && ContentPara.AbleTeacher.Count > 0)
            {
                // First round frees teachers from the common pool (score 1); the second round,
                // from 21, uses the fine pool. Each round allows at most 20 passes.
                bool hasSign = true;
                for (int count = 1; count < 21; count++)
                {

                    if (!IsInSchedule) return;
                    // hasSign starts true so the first pass always runs; each pass clears it, and
                    // any swap sets it again.
                    if (!hasSign)
                        break;
                    hasSign = false;

                    PrintScheduleDetailMsg("开始尝试修改主场次达成目的");
                    foreach (var item in actNullCount)
                    {
                        if (!IsInSchedule) return;
                        // Each iteration tries to add one more teacher to the short act through a
                        // single swap.
                        for (var i = 0; i < SchedulePara.SignalExamTeachers - item.TeacherIds.Count; i++)
                        {
                            if (!IsInSchedule) return;
                            // Candidates come from this act's common pool built at load time; only
                            // candidates already on some scheduled act are moved, through schActs.
                            var nullTeachers = ContentPara.ActCommonTeacherDic[item.AutoId];
                            foreach (var teacher in nullTeachers)
                            {
                                if (!IsInSchedule) return;
                                // Acts that already hold the candidate; one of them gives the
                                // candidate up to the short act.
                                var schActs = ContentPara.ScheduleActs.Where(t => t.TeacherIds.Contains(teacher.AutoId));
                                foreach (var schAct in schActs)
                                {
                                    if (!IsInSchedule) return;
                                    foreach (var abshuman in ContentPara.AbleTeacher)
                                    {
                                        if (!IsInSchedule) return;
                                        // Checks that the replacement may join schAct, with the
                                        // already-on-duty-in-this-screening test still applied.
                                        var tscore = GetSocre(abshuman.Teacher, schAct);
                                        // Passing true skips the already-on-duty-in-this-screening
                                        // test for the moved teacher; the other rules still apply
                                        // to the short act.
                                        var actScore = GetSocre(teacher, item, true);
                                        if (tscore > 0 && actScore > 0)
                                        {
                                            // Swap: an available teacher takes the moved teacher's
                                            // place in schAct at the same index, keeping the
                                            // signal order, and the moved teacher is added to the
                                            // short act.
                                            var nt = schAct.TeacherIds.ToList();
                                            // IndexOf is read before Remove so Insert puts the
                                            // replacement in the same place. Example: [7, 9] with
                                            // 7 replaced by 4 gives [4, 9].
                                            var index = nt.IndexOf(teacher.AutoId);
                                            nt.Remove(teacher.AutoId);
                                            nt.Insert(index, abshuman.Teacher.AutoId);
                                            schAct.TeacherIds = nt.ToArray();

                                            var nulT = item.TeacherIds.ToList();
                                            // The moved teacher is appended to the short act,
                                            // filling its next open position.
                                            nulT.Add(teacher.AutoId);
                                            item.TeacherIds = nulT.ToArray();

                                            hasSign = true;
                                            // One swap per search; the breaks below unwind to the
                                            // slot loop, which then tries the next slot.
                                            break;
                                        }
                                    }
                                    if (hasSign)
                                        break;
                                }
                                if (hasSign)
                                    break;
                            }
                            // Stops filling this act once no swap is found, because repeating
                            // would find nothing new.
                            if (!hasSign)
                                break;
                        }

                    }

                    // Rebuilt after each pass so acts that are now full drop out of the next pass.
                    actNullCount = GetNumAllTeacherActs();
                    if (actNullCount.Count() <= 0 || ContentPara.AbleTeacher.Count <= 0)
                    {
                        break;
                    }
                }

            }

            // The second round starts with a fresh short-act list and its own hasSign, so it runs
            // even when the first round ended on a pass with no swap.
            actNullCount = GetNumAllTeacherActs();
            if (actNullCount.Count() > 0 && ContentPara.AbleTeacher.Count > 0)
            {
                bool hasSign = true;
                // The values 21 to 40 only bound this round to 20 passes; count itself is never
                // read.
                for (int count = 21; count < 41; count++)
                {

                    if (!IsInSchedule) return;
                    if (!hasSign)
                        break;
                    hasSign = false;

                    PrintScheduleDetailMsg("开始尝试修改主场次达成目的");
                    foreach (var item in actNullCount)
                    {
                        if (!IsInSchedule) return;
                        for (var i = 0; i < SchedulePara.SignalExamTeachers - item.TeacherIds.Count; i++)
                        {
                            if (!IsInSchedule) return;
                            // Same swap steps as the first round, with candidates now drawn from
                            // the fine pool (load-time score above 1).
                            var nullTeachers = ContentPara.ActFineTeacherDic[item.AutoId];
                            foreach (var teacher in nullTeachers)
                            {
                                if (!IsInSchedule) return;
                                var schActs = ContentPara.ScheduleActs.Where(t => t.TeacherIds.Contains(teacher.AutoId));
                                foreach (var schAct in schActs)
                                {
                                    if (!IsInSchedule) return;
                                    foreach (var abshuman in ContentPara.AbleTeacher)
                                    {
                                        if (!IsInSchedule) return;
                                        var tscore = GetSocre(abshuman.Teacher, schAct);
                                        var actScore = GetSocre(teacher, item, true);
                                        if (tscore > 0 && actScore > 0)
                                        {
                                            var nt = schAct.TeacherIds.ToList();
                                            var index = nt.IndexOf(teacher.AutoId);
                                            nt.Remove(teacher.AutoId);
                                            nt.Insert(index, abshuman.Teacher.AutoId);
                                            schAct.TeacherIds = nt.ToArray();

                                            var nulT = item.TeacherIds.ToList();
                                            nulT.Add(teacher.AutoId);
                                            item.TeacherIds = nulT.ToArray();

                                            hasSign = true;
                                            break;
                                        }
                                    }
                                    if (hasSign)
                                        break;
                                }
                                if (hasSign)
                                    break;
                            }
                            if (!hasSign)
                                break;
                        }
                    }

                    actNullCount = GetNumAllTeacherActs();
                    if (actNullCount.Count() <= 0 || ContentPara.AbleTeacher.Count <= 0)
                    {
                        break;
                    }
                }
            }

            PrintScheduleBodyMsg("完成监考老师特殊安排");

        }

        /// <summary>
        /// 获取安排老师场次
        /// </summary>
        /// <returns></returns>
        private IList<EnVCExamSubjectAct> GetNumAllTeacherActs()
        {
            // ToList fixes which acts are in the list, so callers iterating it are not affected
            // when swaps change TeacherIds. Acts at or above SignalExamTeachers are left out.
            return ContentPara.ScheduleActs.Where(item => item.TeacherIds.Count < SchedulePara.SignalExamTeachers).ToList();
        }

        /// <summary>
        /// 排考是否在继续
        /// </summary>
        private bool IsInSchedule
        {
            get
            {
                // Both a cancel request (EndSchedule) and a failure reset (AtSchedule false) stop
                // every loop.
                return !SchedulePara.EndSchedule && SchedulePara.AtSchedule;
            }
        }

        /// <summary>
        /// 得到一个科目活动的所有老师的得分情况
        /// </summary>
        /// <param name="act"></param>
        /// <returns></returns>
        private IList<ExamTeacherScore> GetTeacherScore(EnVCExamSubjectAct act)
        {
            // Only teachers with quota left are scored; a teacher removed from AbleTeacher gets no
            // entry and so cannot be drawn.
            var list = new List<ExamTeacherScore>();
            foreach (var item in ContentPara.AbleTeacher)
            {
                // Passing Times and HasTimes switches on GetSocre's usage term, so these scores
                // differ from the plain GetSocre calls used for rechecks and swaps.
                var socre = GetSocre(item.Teacher, act, false, item.Times, item.HasTimes);
                list.Add(new ExamTeacherScore
                {
                    Score = socre,
                    Teacher = item.Teacher
                });
            }
            return list;
        }

        /// <summary>
        /// 得到一个老师在这场考试中的得分情况
        /// </summary>
        /// <param name="teacher"></param>
        /// <param name="act"></param>
        /// <param name="overlookScreening"></param>
        /// <param name="allTimes"></param>
        /// <param name="hasTimes"></param>
        /// <returns></returns>
        public int GetSocre(EnVCTeacher teacher, EnVCExamSubjectAct act, bool overlookScreening = false, int allTimes = 0, int? hasTimes = null)
        {
            //老师在这场考试中的得分
            int score = 2;

            //如果是继续排考，则优先考虑监考次数多的老师
            if (hasTimes != null)
                score += allTimes / 100 + ContentPara.Screenings.Count - hasTimes.Value;

            //在同一场次时
            if (SchedulePara.SameSubject)
            {
                //找到在本场的本科目先于本科目监考的老师
                var lstSubjectIds = ContentPara.TeacherHelperDics.Where(item => act.TeacherIds.Contains(item.Key)).SelectAny(item => item.Value.SubjectIds).ToList();
                // The bonus applies when this teacher teaches any subject taught by teachers
                // already on the act. With nobody on the act the list is empty and no bonus is
                // given.
                if (lstSubjectIds.Count > 0)
                {
                    //本老师监考本科目次数
                    var subjectIds = ContentPara.TeacherHelperDics[teacher.AutoId].SubjectIds;
                    if (subjectIds.ContainsAny(lstSubjectIds))
                        score += 100;
                }
            }

            //老师已在同一教室监考时加分
            if (SchedulePara.SameRoom)
                if (ContentPara.TeacherHelperDics[teacher.AutoId].RoomIds.Contains(act.RoomId))
                    score += 100;

            // Adds 100 when the teacher already has a recorded screening on the same day as this
            // act.
            if (SchedulePara.SameDay)
            {
                var days = ContentPara.Screenings.Where(item => ContentPara.TeacherHelperDics[teacher.AutoId].ScreeningIds.Contains(item.AutoId)).Select(item => item.Day).ToList();
                if (days.Count != 0)
                    if (days.Contains(act.Screening.Day))
                        score += 100;
            }

            //一个老师在同一天内监考场次不能同全天或半天
            if (SchedulePara.OneNoon)
            {
                // Collects the half-day flags of the teacher's screenings on this day, and then
                // this act's own flag. Example: one morning duty and an afternoon act give false
                // and true, which is two groups.
                var has = ContentPara.Screenings.Where(item => ContentPara.TeacherHelperDics[teacher.AutoId].ScreeningIds.Contains(item.AutoId) && item.Day == act.Screening.Day)
                    .Select(item => item.IsAfterNoon)
                    .ToList();
                has.Add(act.Screening.IsAfterNoon);
                // Grouping by IsAfterNoon gives two groups once the day would mix morning and
                // afternoon, so this duty is refused with score 0.
                if (has.GroupBy(item => item).Count > 1)
                    score = 0;
            }
            else if (SchedulePara.AllNoon)
            {
                // Example: a teacher with only morning duties that day gains 100 for an afternoon
                // act; a teacher with no duties that day gains nothing.
                var has = ContentPara.Screenings.Where(item => ContentPara.TeacherHelperDics[teacher.AutoId].ScreeningIds.Contains(item.AutoId) && item.Day == act.Screening.Day)
                    .Select(item => item.IsAfterNoon)
                    .ToList();
                // Adds 100 only when the teacher's duties that day all fall in one half and this
                // screening is in the other half, which favours filling the whole day.
                if (has.Count > 0)
                    if (has.GroupBy(item => item).Count == 1)
                        if (has.GroupBy(item => item).First().Key != act.Screening.IsAfterNoon)
                            score += 100;
            }

            //老师被指定在本场次
            if (score > 0)
            {
                // From here on each rule runs only while the score is above 0, so a refused
                // teacher stays refused. The usage term alone can already refuse: allTimes 3, 2
                // screenings and hasTimes 5 give 2 + 0 + 2 − 5 = −1.
                var stcs = ContentPara.StaticTeachers.Where(item => item.TeacherId == teacher.AutoId).Select(item => item.ScreeningId).ToList();
                if (stcs.Count != 0)
                    if (stcs.Contains(act.ScreeningId))
                        score += 200;
            }

            //同组老师不能在同一科目中一起监考
            if (score > 0)
            {
                var lstSp = ContentPara.SpecialRules.Where(item => item.Type == TeacherScreeningSpecialRuleType.相同考场限制 && item.ExTeacherIds.Contains(teacher.AutoId));
                foreach (var no in lstSp)
                {
                    // Counts how many other members of the rule group already sit on this act;
                    // with any, the teacher is refused with -1.
                    if (act.TeacherIds.Count(id => id != teacher.AutoId && no.ExTeacherIds.Contains(id)) > 0)
                    {
                        // Group rules set −1 rather than 0; callers test for above 0 (or, in the
                        // rechecks, 0 or below), so both values mean refused.
                        score = -1;
                        break;
                    }
                }
            }

            //同组老师不能在同一场次监考
            if (score > 0)
            {
                var lstSp = ContentPara.SpecialRules.Where(item => item.Type == TeacherScreeningSpecialRuleType.相同场次限制 && item.ExTeacherIds.Contains(teacher.AutoId));

                foreach (var no in lstSp)
                {
                    // Any other member of the group already invigilating anywhere in this
                    // screening refuses the teacher for the whole screening.
                    if (ContentPara.ScheduleActs.Where(aaa => aaa.ScreeningId == act.ScreeningId).SelectAny(t => t.TeacherIds).Where(id => no.ExTeacherIds.Contains(id) && id != teacher.AutoId).Distinct().Count() > 0)
                    {
                        score = -1;
                        break;
                    }

                }
            }

            //老师在本场次或同组场次已有监考
            if (score > 0 && !overlookScreening && ContentPara.Acts.Count(item =>
                (item.ScreeningId == act.ScreeningId || (!string.IsNullOrEmpty(item.Screening.GroupName) && item.Screening.GroupName == act.Screening.GroupName))
                && item.TeacherIds.Contains(teacher.AutoId)) > 0)
                score = 0;

            //如果是被禁止监考
            if (score > 0 && ContentPara.BanTeachers.Count(item => item.ScreeningId == act.ScreeningId && item.TeacherId == teacher.AutoId) > 0)
                score = 0;

            //如果是禁止监考本班级
            if (score > 0)
                if (SchedulePara.PrecedenceSquad == TeacherPrecedenceSquad.禁止)
                {
                    // For this rule and the subject and grade rules below, 禁止 refuses with 0 when
                    // the teacher teaches the act's squad, subject or grade, 优先 adds 100, and any
                    // other setting leaves the score unchanged.
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].SquadIds.Contains(act.SquadId))
                        score = 0;
                }
                else if (SchedulePara.PrecedenceSquad == TeacherPrecedenceSquad.优先)
                {
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].SquadIds.Contains(act.SquadId))
                        score += 100;
                }
            //如果是禁止监考本科目
            if (score > 0)
                if (SchedulePara.PrecedenceSubject == TeacherPrecedenceSubject.禁止)
                {
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].SubjectIds.Contains(act.SubjectId))
                        score = 0;
                }
                else if (SchedulePara.PrecedenceSubject == TeacherPrecedenceSubject.优先)
                {
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].SubjectIds.Contains(act.SubjectId))
                        score += 100;
                }
            //如果是禁止监考本部门
            if (score > 0)
                if (SchedulePara.PrecedenceGrade == TeacherPrecedenceGrade.禁止)
                {
                    // The grade is reached through the act's Squad object, which must be loaded
                    // for this comparison.
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].GradeIds.Contains(act.Squad.GradeId))
                        score = 0;
                }
                else if (SchedulePara.PrecedenceGrade == TeacherPrecedenceGrade.优先)
                {
                    if (ContentPara.TeacherHelperDics[teacher.AutoId].GradeIds.Contains(act.Squad.GradeId))
                        score += 100;
                }

            //老师尚未安排监考场次
            if (score > 0)
                if (ContentPara.TeacherHelperDics[teacher.AutoId].ScreeningIds.Count == 0)
                    score = score + 200;

            //自定义时间检测
            if (score > 0)
            {
                // The time-overlap check runs only for screenings whose minMinute and maxMinute
                // differ; equal values skip it, both here and for the teacher's other screenings.
                var screen = ContentPara.ScreeningDics[act.ScreeningId];
                if (screen.minMinute != screen.maxMinute)
                {
                    var lstScreens = ContentPara.Acts.Where(item => item.TeacherIds.Contains(teacher.AutoId) && item.ScreeningId != act.ScreeningId && item.Screening.minMinute != item.Screening.maxMinute).Select(item => item.Screening).ToList();
                    // Ranges overlap when the other screening starts inside this one or this one
                    // starts inside the other, and touching ends count. Example: 480–540 against
                    // 540–600 matches because 540 ≤ 540, so the score becomes 0.
                    if (lstScreens.Any(item => (item.minMinute <= screen.minMinute && item.maxMinute >= screen.minMinute) || (item.minMinute >= screen.minMinute && item.minMinute <= screen.maxMinute)))
                        score = 0;
                }
            }

            // Above 0 means the pairing is acceptable and higher is better; 0 or below means
            // refused.
            return score;
        }

        /// <summary>
        /// 为考试安排教室
        /// </summary>
        private void ScheduleRoom()
        {
            #region 找到所有已经指定的教室

            // The room-step events pass null as sender, while the detail messages pass this.
            if (SchedulePara.ScheduleEvent != null)
                SchedulePara.ScheduleEvent(null, new ScheduleEventArgs("排考开始", false));
            //已指定班级的教室
            var squadRooms = ContentPara.Rooms.Where(item => item.SquadId > 0 && SchedulePara.SquadIds.Contains(item.SquadId)).ToList();

            PrintScheduleDetailMsg("开始安排考试的教室。");

            #endregion

            #region 为每个班级安排教室
            // Squads with their own room keep the RoomId already on their acts; only the Room
            // object is filled in here.
            var rmdSqIdRooms = squadRooms.GroupBy(item => item.SquadId);
            foreach (var rmd in rmdSqIdRooms)
            {
                var squadId = rmd.Key;
                var es = ContentPara.ScheduleActs.Where(item => item.SquadId == squadId);
                var esdis = es.GroupBy(item => item.SubjectId);
                foreach (var esd in esdis)
                {
                    foreach (var act in esd.Value)
                    {
                        // Room is looked up among the squad's own rooms by the act's existing
                        // RoomId; if none matches, Room is left null.
                        act.Room = rmd.Value.FirstOrDefault(item => item.AutoId == act.RoomId);
                    }
                }
            }
            if (!IsInSchedule) return;
            PrintScheduleDetailMsg("负责班级的教室安排完成。");

            #endregion

            #region 找到所有已经指定的班级以及这些班级的所有科目
            PrintScheduleDetailMsg("开始安排未指定的其他班级。");

            //已指定的教室
            var hasExamRoomIds = ContentPara.Acts.Where(item => item.RoomId > 0).Select(item => item.RoomId).Distinct();
            //空闲的教室
            var idleRooms = ContentPara.Rooms.Where(item => item.SquadId == 0 && !hasExamRoomIds.Contains(item.AutoId)).ToList();
            //未指定教室的科目，以班级分组
            var acRmds = ContentPara.ScheduleActs.Where(item => item.RoomId == 0).GroupBy(item => item.SquadId).ToList();
            // Seeding from a new Guid's hash gives a different room order on each run.
            var rndRms = new Random(Guid.NewGuid().GetHashCode());
            foreach (var item in acRmds)
            {
                // Each squad lacking a room gets one random free room for all its acts, and that
                // room is then removed. With no free rooms left, Next(0, 0) returns 0 and indexing
                // the empty array throws.
                var nx = rndRms.Next(0, idleRooms.Count());
                var nRm = idleRooms.ToArray()[nx];
                foreach (var act in item.Value)
                {
                    // RoomId and Room are set together so both describe the same room when the
                    // acts are saved.
                    act.RoomId = nRm.AutoId;
                    act.Room = nRm;
                }
                if (!IsInSchedule) return;
                // Removing the room keeps two squads from sharing it within this run.
                idleRooms.Remove(nRm);
            }
            PrintScheduleDetailMsg("其他班级的教室安排完成。");
            #endregion

            //更新数据库数据
            VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.UpdateSubjectActs(ContentPara.ScheduleActs);
            if (SchedulePara.ScheduleEvent != null)
                SchedulePara.ScheduleEvent(null, new ScheduleEventArgs("教室排考完成", false));
        }

        /// <summary>
        /// 测试配置是否合理
        /// </summary>
        /// <returns></returns>
        private KeyText<bool> TestRooms()
        {
            //已有固定教室的班级
            var hasRoomSquadIds = ContentPara.Rooms.Where(item => item.SquadId > 0).Select(item => item.SquadId).ToList();
            //已指定的教室
            var hasExamRoomIds = ContentPara.Acts.Where(item => item.RoomId > 0).Select(item => item.RoomId).Distinct();
            //没有固定教室的班级科目
            var subjects = ContentPara.Subjects.Where(item => !hasRoomSquadIds.Contains(item.SquadId)).ToList();


            // Free rooms are counted once at the start; each screening uses them up and a
            // shortfall is added to erCount, which is the number of classes to block.
            var idleCount = ContentPara.Rooms.Where(item => !hasExamRoomIds.Contains(item.AutoId)).Count(item => item.SquadId == 0);
            int erCount = 0;

            foreach (var screening in ContentPara.Screenings)
            {
                // Only subjects of squads not yet counted are taken; because hasRoomSquadIds grows
                // below, each squad's subjects are counted in the first screening, by AutoId
                // order, that holds them.
                var sujs = subjects.Where(item => item.ScreeningId == screening.AutoId && !hasRoomSquadIds.Contains(item.SquadId)).ToList();
                var sids = sujs.Select(item => item.SquadId).ToList();
                // Example: idleCount 5 and screening A with 3 squads leaves 2; screening B with 4
                // squads adds 2 to erCount and leaves 0.
                if (sids.Count() > idleCount)
                {
                    erCount += sids.Count() - idleCount;
                    // After a shortfall the count is raised to demand so the next line brings it
                    // to zero rather than below.
                    idleCount = sids.Count();
                }
                idleCount -= sids.Count();

                // Squads seated in this screening count as having a room from then on, so later
                // screenings do not ask again for their subjects.
                hasRoomSquadIds.AddRange(sids);
            }

            if (erCount > 0)
                return new KeyText<bool>(false, "时间段空闲教室不足，可通过监考排除 -> 场次监考屏蔽 在非法部门科目考试时间段将" + erCount + "班级考试设置为屏蔽。");

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 测试老师是否可以固定排考
        /// </summary>
        /// <returns></returns>
        private KeyText<bool> TestTeacher()
        {
            // One classhelper row per screening, compared after the loop.
            var list = new List<classhelper>();
            foreach (var screening in ContentPara.Screenings)
            {
                //场次不可安排老师
                var banTeachers = ContentPara.BanTeachers.Where(item => item.ScreeningId == screening.AutoId).ToList();

                //场次特指固定老师
                var staStudents = ContentPara.StaticTeachers.Where(item => item.ScreeningId != screening.AutoId).ToList();
                var sttStudents2 = ContentPara.StaticTeachers.Where(item => item.ScreeningId == screening.AutoId).ToList();
                //已安排老师
                var hasExamTeacher = ContentPara.Acts.Where(item => item.ScreeningId == screening.AutoId).SelectAny(item => item.TeacherIds).Distinct().ToList();
                //本场次
                var scheduleScreing = ContentPara.ScheduleActs.Where(item => item.ScreeningId == screening.AutoId).ToList();
                var banTeacherIds = banTeachers.Select(item => item.TeacherId).ToList();
                // Teachers fixed to another screening count as unavailable here, and teachers
                // fixed to this screening are put back even if they were banned.
                var banTs = staStudents.Select(item => item.TeacherId).ToList();
                var banTs2 = sttStudents2.Select(item => item.TeacherId).ToList();
                banTeacherIds.AddRange(banTs);
                banTeacherIds = banTeacherIds.Distinct().ToList();
                foreach (var l in banTs2)
                {
                    // Remove drops only one occurrence, but after Distinct each id appears at most
                    // once.
                    banTeacherIds.Remove(l);
                }
                // Free teachers are in-service teachers who are neither blocked here nor already
                // on an act in this screening.
                var aaa = ContentPara.Teachers.Where(
                    item => !banTeacherIds.Contains(item.AutoId) && !hasExamTeacher.Contains(item.AutoId)).ToList();
                // Shortage equals slots needed, acts times SignalExamTeachers, minus free
                // teachers; it is never below 0.
                var count = scheduleScreing.Count()*SchedulePara.SignalExamTeachers - aaa.Count;
                list.Add(new classhelper
                {
                    BanTeachers = banTeacherIds.Count,
                    HasExamTeacher = hasExamTeacher.Count,
                    NeedAddTeacher = count > 0 ? count : 0,
                    Screening = screening,
                    NoExamTeacher = aaa.Count,
                    ActCount = scheduleScreing.Count
                });
            }
            // The screening with the largest shortage plus demand is checked first; the rest are
            // totalled as tcCount.
            list = list.Where(item => item.NeedAddTeacher > 0)
                        .OrderByDescending(item => item.NeedAddTeacher + item.ActCount * SchedulePara.SignalExamTeachers)
                        .ToList();
            // The worst screening is taken off the list so tcCount sums only the other screenings'
            // acts. With no shortage anywhere, fi is null and the check passes.
            var fi = list.FirstOrDefault();
            list.Remove(fi);
            var tcCount = list.Sum(item => item.ActCount);
            if (fi != null)
            {
                // When the worst screening's acts times the per-teacher limit are below the
                // remaining acts, an extra need is added. Example: rest 10 acts, worst 3 acts, 2
                // teachers per act, limit 2 gives ceil((10-3)*2/2) = 7 extra.
                if (fi.ActCount * SchedulePara.TeacherExamTimes < tcCount)
                {
                    // With TeacherExamTimes 1 the full tcCount is used; otherwise fi.ActCount is
                    // subtracted first. The double divisor keeps the fraction so Ceiling rounds
                    // up.
                    var x = Math.Ceiling((SchedulePara.TeacherExamTimes > 1 ? tcCount - fi.ActCount : tcCount) * SchedulePara.SignalExamTeachers / (double)SchedulePara.TeacherExamTimes);
                    // The number reported is the worst screening's own shortage plus the extra x.
                    return new KeyText<bool>(false, "当前配置的监考老师不足，必须动态添加" + (fi.NeedAddTeacher + x) + "老师，才可满足排考需求。");
                }


                // Every row left in the list has NeedAddTeacher above 0, so whenever fi is not
                // null this branch returns false.
                if (fi.NeedAddTeacher > 0)
                    return new KeyText<bool>(false, "当前配置的监考老师不足，必须动态添加" + fi.NeedAddTeacher + "老师，才可满足排考需求。");


            }
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 打印加载排考详细信息
        /// </summary>
        /// <param name="msg"></param>
        private void PrintScheduleDetailMsg(string msg)
        {
            // Detail messages pass true as the second argument; body, start/end and abort messages
            // pass false.
            if (SchedulePara.ScheduleEvent != null)
                SchedulePara.ScheduleEvent(this, new ScheduleEventArgs(msg, true));
        }


        /// <summary>
        /// 排考异常中止
        /// </summary>
        private void PrintErrorEnd()
        {
            if (SchedulePara.ScheduleEvent != null)
                SchedulePara.ScheduleEvent(null, new ScheduleEventArgs("排考异常中止", false));
        }

        /// <summary>
        /// 打印核心排考信息
        /// </summary>
        /// <param name="str"></param>
        private void PrintScheduleBodyMsg(string str)
        {
            if (SchedulePara.ScheduleEvent != null)
            {
                string msg = "排考中：" + str;
                SchedulePara.ScheduleEvent(this, new ScheduleEventArgs(msg, false));
            }
        }

        /// <summary>
        /// 打印排考开始和结束的信息
        /// </summary>
        private void PrintScheduleBeginAndEndMsg(bool stop = false)
        {
            if (SchedulePara.ScheduleEvent != null)
            {
                // stop true switches to the end text; both texts get the same counts appended.
                string msg = stop ? "排考异常中止" : "排考开始";
                // The squad count is the number of distinct SquadIds among Subjects; teachers and
                // rooms are totals of the loaded lists, not only free ones.
                msg = msg + "，本次参与排考的场次共" + ContentPara.Screenings.Count + "，部门共" +
                            ContentPara.Subjects.GroupBy(item => item.SquadId).Count + "个,老师共" + ContentPara.Teachers.Count + "位，教室共" + ContentPara.Rooms.Count;
                SchedulePara.ScheduleEvent(this, new ScheduleEventArgs(msg, false));
            }
        }

        /// <summary>
        /// Per-screening tally used only inside TestTeacher; only NeedAddTeacher and ActCount are
        /// read when deciding the result.
        /// </summary>
        class classhelper
        {
            public long HasExamTeacher { get; set; }
            public long BanTeachers { get; set; }
            public long NoExamTeacher { get; set; }
            public long NeedAddTeacher { get; set; }
            public EnVCExamScreening Screening { get; set; }
            public int ActCount { get; set; }
        }

        //队伍信息统计
        public class TeacherHelper
        {
            /// <summary>
            /// RoomIds and ScreeningIds grow as ScheduleTeacher assigns duties, while SubjectIds,
            /// SquadIds and GradeIds are set in LoadContentPara from lessons. PerfectTeacher's
            /// swaps change none of them.
            /// </summary>
            public List<long> RoomIds { get; set; }
            /// <summary>
            /// A screening may appear more than once; GetSocre only tests Contains and an empty
            /// count, so repeats do not change scores.
            /// </summary>
            public List<long> ScreeningIds { get; set; }
            public List<long> SubjectIds { get; set; }
            public List<long> SquadIds { get; set; }
            public List<long> GradeIds { get; set; }
        }

    }

}
