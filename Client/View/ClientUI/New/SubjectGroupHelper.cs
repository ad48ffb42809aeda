/*
 * Keeps one teacher group per subject, named after that subject, in step with the lessons that use
 * the subject. A background loop started by the static constructor waits until lesson changes have
 * been quiet for over a second, then runs InitSubjectGroup on the lessons still pending sync. Each
 * pass gathers teachers to keep and teachers to drop for each subject the lessons touch. It then
 * rewrites or creates the matching groups, removes dropped teachers, and asks the client to
 * synchronise. The shared lock keeps the loop and explicit calls from running a pass at the same
 * time.
 */
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;
using Data.Common;

namespace View.ClientUI.New
{
    /// <summary>
    /// 备课组助手
    /// </summary>
    public class SubjectGroupHelper
    {
        /// <summary>
        /// When true, the background loop skips its pass and pending lessons wait. Calls made
        /// straight to InitSubjectGroup do not check this flag.
        /// </summary>
        public static bool IsImp { get; set; }

        /// <summary>
        /// Runs once, on first use of the type. From then on, every lesson change pushes back the
        /// next automatic pass.
        /// </summary>
        static SubjectGroupHelper()
        {
            LessonMngImpl.LessonModify += () => lastTime = DateTime.Now;
            System.Threading.ThreadPool.QueueUserWorkItem((ee) =>
            {
                while (true)
                {
                    try
                    {
                        // This is a debounce. A change at t keeps resetting lastTime, so with the
                        // 100 ms poll a pass starts at about t+1.0 to t+1.1 s after the last
                        // change.
                        if ((DateTime.Now - lastTime).TotalMilliseconds > 1000)
                        {
                            if (LessonMngImpl.NoSyncSubjectGroupids.Count > 0 && !IsImp)
                            {
                                InitSubjectGroup(false);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // This is the poll interval. The loop never ends and swallows every exception,
                    // so a failing pass is retried on the next tick only while lessons are still
                    // pending.
                    System.Threading.Thread.Sleep(100);
                }
            });
        }

        /// <summary>
        /// MinValue makes the quiet-period test pass at once, as long as nothing has been modified
        /// since the type loaded.
        /// </summary>
        static DateTime lastTime = DateTime.MinValue;

        private static object lockObject = new object();
        /// <summary>
        /// This object serialises passes. The setter swaps it, and a caller already holding the old
        /// object is not excluded by callers using the new one.
        /// </summary>
        public static object _lock
        {
            get { return lockObject; }
            set { lockObject = value; }
        }
        /// <summary>
        /// After each pass this holds the lessons it processed.
        /// </summary>
        public static List<EnVCLesson> NoSyncLessons = new List<EnVCLesson>();
        public static void InitSubjectGroup(bool isOpen)
        {
            lock (_lock)
            {
                try
                {
                    List<EnVCLesson> dbLessonList = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().ToList();
                    List<EnVCTeacher> dbTechList = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).ToList();
                    // With isOpen true, every lesson is reprocessed. Otherwise a snapshot of the
                    // pending ones is copied, so later additions wait for the next pass.
                    if (isOpen)
                        NoSyncLessons = dbLessonList;
                    else
                        NoSyncLessons = LessonMngImpl.NoSyncSubjectGroupids.ToArray().ToList();
                    // Pending lessons are cleared before processing. If the pass then throws, they
                    // are not put back.
                    LessonMngImpl.NoSyncSubjectGroupids.Clear();
                    if (NoSyncLessons.Count > 0)
                    {

                        Dictionary<long, List<long>> subjectGroupid2TeacherIdListDic = new Dictionary<long, List<long>>();//备课组id【教师id】
                        Dictionary<long, List<long>> subjectGroupid2ExTeacherIdListDic = new Dictionary<long, List<long>>();//备课组id【Ex教师id】
                        foreach (var item in NoSyncLessons)
                        {
                            foreach (var id in item.ExSubjectIdList)
                            {
                                // Both maps get a key for every subject seen. A subject with no
                                // teachers left still has its group rewritten, possibly to an
                                // empty member list. The key starts with the teachers of every
                                // live lesson of the subject, since the group is replaced below
                                // and a pass may see only the pending lessons.
                                if (!subjectGroupid2TeacherIdListDic.ContainsKey(id))
                                    subjectGroupid2TeacherIdListDic[id] = dbLessonList.Where(p => p.ExSubjectIdList.Contains(id)).SelectAny(p => p.ExTeacherIdList).ToList();
                                if (!subjectGroupid2ExTeacherIdListDic.ContainsKey(id))
                                    subjectGroupid2ExTeacherIdListDic[id] = new List<long>();
                                // For a deleted lesson, a teacher is dropped from the subject's
                                // group only if no lesson in dbLessonList and no earlier item of
                                // this pass still pairs them with the subject.
                                if (item.IsDel)//删除的课程记录
                                {
                                    foreach (long tid in item.ExTeacherIdList)
                                    {
                                        if (subjectGroupid2TeacherIdListDic[id].Contains(tid) || dbLessonList.Any(p => p.ExSubjectIdList.Contains(id) && p.ExTeacherIdList.Contains(tid)))
                                            continue;
                                        subjectGroupid2ExTeacherIdListDic[id].Add(tid);
                                    }
                                }
                                else
                                {
                                    subjectGroupid2TeacherIdListDic[id].AddRange(item.ExTeacherIdList);
                                }
                                // This removes duplicates and non-positive ids, so [3, 0, 3, 5]
                                // becomes [3, 5].
                                subjectGroupid2TeacherIdListDic[id] = subjectGroupid2TeacherIdListDic[id].Distinct().Where(item2 => item2 > 0).ToList();
                                subjectGroupid2ExTeacherIdListDic[id] = subjectGroupid2ExTeacherIdListDic[id].Distinct().Where(item2 => item2 > 0).ToList();
                            }
                        }
                        if (subjectGroupid2TeacherIdListDic.Count > 0)
                        {
                            // These are the existing teacher groups. A subject's group is found
                            // only by an exact name match with the subject.
                            var ruleList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher));
                            foreach (var subjectG in subjectGroupid2TeacherIdListDic)
                            {
                                //不重名备课组
                                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(subjectG.Key);
                                var rule = ruleList.FirstOrDefault(item => item.Name == subject.Name);
                                // No group of that name exists yet, so one is created with the
                                // teachers collected for the subject.
                                if (rule == null)
                                {
                                    var rule2 = new EnVCGroupOfRuleEx()
                                    {
                                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                                        Name = subject.Name,
                                        Members = dbTechList.Where(item => subjectG.Value.Contains(item.AutoId)).Select(item => new EntityIdf(item)).ToList<EntityIdf>(),
                                        MemberTypeName = typeof(EnVCTeacher).Name
                                    };
                                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddGroupOfRule(rule2);
                                }
                                else
                                {
                                    // The whole member list is replaced, not merged. Teachers not
                                    // collected for the subject leave the group.
                                    var rule2 = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(rule.AutoId);
                                    rule2.Members.Clear();
                                    rule2.Members = dbTechList.Where(item => subjectG.Value.Contains(item.AutoId)).Select(item => new EntityIdf(item)).ToList<EntityIdf>();
                                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(rule2);
                                }
                            }
                        }

                        if (subjectGroupid2ExTeacherIdListDic.Count > 0)
                        {
                            // The group list is fetched again so that groups created in the pass
                            // above are found here.
                            var ruleList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher));
                            foreach (var subjectG in subjectGroupid2ExTeacherIdListDic)
                            {
                                //删除教师分组
                                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(subjectG.Key);
                                var rule = ruleList.FirstOrDefault(item => item.Name == subject.Name);
                                if (rule != null)
                                {
                                    var rule2 = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(rule.AutoId);
                                    // Members are matched on EntityId against the drop list. Each
                                    // match is removed before the group is saved.
                                    List<EntityIdf> removeLst = rule2.Members.Where(item => subjectG.Value.Contains(item.EntityId)).ToList();
                                    foreach (var itm in removeLst)
                                        rule2.Members.Remove(itm);
                                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(rule2);
                                }
                            }
                        }
                        // Both maps get a key for each subject seen, so this holds whenever any
                        // lesson in the pass had a subject.
                        if (subjectGroupid2TeacherIdListDic.Count > 0 || subjectGroupid2ExTeacherIdListDic.Count > 0)
                            VC4WinFmApp.TrySynchronizationClientModule();

                    }
                }
                catch (Exception ex)
                {
                    // The error is rethrown to the caller, where the background loop discards it.
                    throw ex;
                }
            }
        }
    }
}
