/*
 * Scans the schedule being edited for lesson sets whose per-day distribution of scheduled acts
 * breaks their spacing or per-day count rules, and reports the offending acts as Warn4Bumpy items.
 * CollectFailedItems builds a 30-slot per-day tally for each qualifying lesson, runs the
 * single-lesson checks, and adds final lessons' tallies into shared totals keyed by squad id and
 * balance group. Those shared totals are then checked once per group. Teacher-fixed plans go
 * through the day-gap overload of InnerFindColssionCategory, and split-allowed plans go through
 * the overload that compares tallies against two per-day arrays. All data comes from the
 * ScheduleMngImplV4 passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;
using System.Collections;
using TorsaRen;
using Newtonsoft.Json;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    class ScheduleFailureCollector
    {
        /// <summary>
        /// Source of FuzzyRule, LessonData, AtEditSchedule and Solution. Every method reads through
        /// it, so it must be set before any collection runs.
        /// </summary>
        private ScheduleMngImplV4 _mngv4;

        public ScheduleFailureCollector(ScheduleMngImplV4 mngv4)
        {
            SetScheduleMng(mngv4);
        }

        internal ScheduleMngImplV4 GetScheduleMng()
        {
            return _mngv4;
        }

        private void SetScheduleMng(ScheduleMngImplV4 mngv4)
        {
            _mngv4 = mngv4;
        }

        /// <summary>
        /// 查找冲突时段。
        /// </summary>
        public IList<DtFailedAndWarnItem> GetFailedItems()
        {
            // The items come from CollectFailedItems(true), so each inner check adds at most one
            // item. Checks that run later can still add more.
            List<DtFailedAndWarnItem> result = new List<DtFailedAndWarnItem>();
            foreach (DtFailedAndWarnItem e in CollectFailedItems(true))
            {
                // The caller receives the result of Clone() in place of the act object held by
                // AtEditSchedule.
                e.Act = e.Act.Clone();
                result.Add(e);
            }
            return result;
        }

        /// <summary>
        /// With returnWhenFind set, each InnerFindColssionCategory call stops after its first hit.
        /// The loops here continue, so the result can still hold several items.
        /// </summary>
        internal IList<DtFailedAndWarnItem> CollectFailedItems(bool returnWhenFind)
        {
            List<DtFailedAndWarnItem> result = new List<DtFailedAndWarnItem>();
            // Tallies summed over final lessons, keyed by (Squad1Id, balance group). One 30-slot
            // array is created the first time each key is seen.
            var fuzzyRuleBGI = new DoubleKeyDictionary<long, string, LessonsNum[]>();
            foreach (LockableLessonPlan fb in _mngv4.FuzzyRule.GetLessonSetsByKey().Values)
            {
                // Lesson sets with none of these three flags are ignored entirely.
                if (fb.IsFinal() || fb.IsSplitAllowed() || fb.IsTeacherFixed())
                {
                    var lesson = _mngv4.LessonData.LessonsDict()[fb.GetLesson().AutoId];
                    // One slot per day index, 0 to 29. Every act's Time.Day must fall in this
                    // range.
                    LessonsNum[] lnumarr = new LessonsNum[30];
                    foreach(EnVCLessonAct a in lesson.GetLessonActs())
                    {
                        // Acts that are missing from the edit schedule, or not currently placed in
                        // it, add nothing to the tally.
                        if (_mngv4.AtEditSchedule.GetAllLessonActDict().ContainsKey(a.AutoId) == false)
                            continue;
                        EnVCLessonActEgn atEditAct = _mngv4.AtEditSchedule.GetAllLessonActDict()[a.AutoId];
                        if (atEditAct.IsInSchedule == false)
                            continue;
                        LessonsNum[] curlnumarr = lnumarr;
                        int dayOfWk = atEditAct.Time.Day;
                        // AllActTimes weights a double act as 2 and a single act as 1, while
                        // DblActNum and SglActNum count acts. For example, one double and one
                        // single act on day 3 give AllActTimes 3, DblActNum 1 and SglActNum 1.
                        curlnumarr[dayOfWk].AllActTimes += a.IsDblAct ? 2 : 1;
                        if (a.IsDblAct)
                            lnumarr[atEditAct.Time.Day].DblActNum++;
                        else
                            lnumarr[atEditAct.Time.Day].SglActNum++;
                    }
                    if (fb.IsFinal())
                    {
                        long queryBanjiId = fb.GetLesson().Squad1Id;
                        string group = fb.GetLesson().GroupForBalance;
                        // With no GroupForBalance, the group key is TeacherLevel.Level0 followed
                        // by the subject id, so lessons of the same subject in one squad share a
                        // tally.
                        if (string.IsNullOrEmpty(group)) group = TeacherLevel.Level0 + fb.GetLesson().Subject1Id.ToString();
                        LessonsNum[] lnumarrByGroup = null;
                        if (fuzzyRuleBGI.TryGetValue(queryBanjiId, group, out lnumarrByGroup) == false)
                        {
                            lnumarrByGroup = new LessonsNum[30];
                            fuzzyRuleBGI.Add(queryBanjiId, group, lnumarrByGroup);
                        }
                        for (int i = 0 ; i < 30 ; ++i)
                        {
                            // Only days with a positive GetAllowedDays entry are added to the
                            // group total. Other days stay zero there and never trigger the group
                            // checks.
                            if (fb.GetAllowedDays()[i] > 0)
                            {
                                lnumarrByGroup[i].AllActTimes += lnumarr[i].AllActTimes;
                                lnumarrByGroup[i].DblActNum += lnumarr[i].DblActNum;
                                lnumarrByGroup[i].SglActNum += lnumarr[i].SglActNum;
                            }
                        }
                    }
                    // A lesson set that is both teacher-fixed and split-allowed is checked by both
                    // overloads and can yield two items.
                    if (fb.IsTeacherFixed())
                    {
                        InnerFindColssionCategory(result, lnumarr, fb.GetMaxDailyLessons(), returnWhenFind, lesson);
                    }
                    if (fb.IsSplitAllowed())
                    {
                        InnerFindColssionCategory(result, lnumarr, fb.GetRequiredLessons(), fb.GetOptionalLessons(), returnWhenFind, lesson);
                    }
                }
            }
            foreach (DoubleKeyValuePair<long, string, LessonsNum[]> kvp in fuzzyRuleBGI)
            {
                // The indexer assumes that a plan exists for every key gathered above.
                LessonActPlan fuzzyRuleBG =  _mngv4.FuzzyRule.GetTwoKeyLookup()[kvp.Key0, kvp.Key1];
                List<LessonManager> allFuzzyLesson = new List<LessonManager>();
                foreach(EnVCLesson l in fuzzyRuleBG.GetLessons())
                {
                    allFuzzyLesson.Add(_mngv4.LessonData.LessonsDict()[l.AutoId]);
                }
                // A group plan runs exactly one of the two checks, and teacher-fixed takes
                // precedence.
                if(fuzzyRuleBG.IsTeacherFixed())
                    InnerFindColssionCategory(result,kvp.Value, fuzzyRuleBG.GetMaxDailyLessons(),returnWhenFind, allFuzzyLesson.ToArray());
                else
                    InnerFindColssionCategory(result, kvp.Value, fuzzyRuleBG.GetRequiredLessons(), fuzzyRuleBG.GetOptionalLessons(), returnWhenFind, allFuzzyLesson.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Flags days where the tally exceeds dayLeaseTimes2, then days where it exceeds
        /// dayLeaseTimes while some day's tally falls below dayLeaseTimes. Only days from
        /// Solution.EachDay are inspected. A return in the first section also skips the second.
        /// </summary>
        void InnerFindColssionCategory(List<DtFailedAndWarnItem> findResult, LessonsNum[] lnumarr, LessonsNum[] dayLeaseTimes, LessonsNum[] dayLeaseTimes2, bool returnWhenFind, params LessonManager[] lessons)
        {
            int[] statistics1 = new int[30], statistics2 = new int[30];
            foreach (int i in _mngv4.Solution.EachDay())
            {
                LessonsNum lnm1 = lnumarr[i], lnm2 = dayLeaseTimes[i], lnm3 = dayLeaseTimes2[i];
                // This is the largest excess of the tally over dayLeaseTimes2 across the three
                // measures. For example, a tally of (3,1,1) against limits of (2,1,0) gives
                // max(1,0,1) = 1.
                statistics1[i] = Max(lnm1.AllActTimes - lnm3.AllActTimes, lnm1.SglActNum - lnm3.SglActNum, lnm1.DblActNum - lnm3.DblActNum);
                // This is the largest shortfall of the tally below dayLeaseTimes. Any positive
                // value on any day enables the second section.
                statistics2[i] = Max(lnm2.AllActTimes - lnm1.AllActTimes, lnm2.SglActNum - lnm1.SglActNum, lnm2.DblActNum - lnm1.DblActNum);
            }
            int maxSt1 = TelriRio2.Max(statistics1);
            if (maxSt1 > 0)
            {
                // Only the first day that holds the maximum excess is reported, and every act on
                // that day gets Level maxSt1.
                int k = TelriRio2.IndexOf(statistics1, i => i == maxSt1);
                foreach (LessonManager lesson in lessons)
                {
                    foreach (EnVCLessonAct a2 in lesson.GetLessonActs())
                    {
                        EnVCLessonActEgn act = _mngv4.AtEditSchedule.GetAllLessonActDict()[a2.AutoId];
                        if (act.IsInSchedule == false)
                            continue;
                        if (act.Time.Day != k)
                            continue;
                        findResult.Add(new DtFailedAndWarnItem() { Act = act, Cause = FailedAndWarnCause.Warn4Bumpy, Level = maxSt1 });
                        if (returnWhenFind)
                            return;
                    }
                }
            }
            int maxSt2 = TelriRio2.Max(statistics2);
            if (maxSt2 > 0)
            {
                foreach (int i in _mngv4.Solution.EachDay())
                {
                    LessonsNum lnm1 = lnumarr[i], lnm2 = dayLeaseTimes[i];
                    // Days are selected by any measure of the tally exceeding dayLeaseTimes. Each
                    // reported act carries the overall maxSt2, not its own day's value.
                    if (lnm1.AllActTimes > lnm2.AllActTimes || lnm1.SglActNum > lnm2.SglActNum || lnm1.DblActNum > lnm2.DblActNum)
                    {
                        foreach (LessonManager lesson in lessons)
                        {
                            foreach (EnVCLessonAct a2 in lesson.GetLessonActs())
                            {
                                EnVCLessonActEgn act = _mngv4.AtEditSchedule.GetAllLessonActDict()[a2.AutoId];
                                if (act.IsInSchedule == false)
                                    continue;
                                if (act.Time.Day != i)
                                    continue;
                                findResult.Add(new DtFailedAndWarnItem() { Act = act, Cause = FailedAndWarnCause.Warn4Bumpy, Level = maxSt2 });
                                if (returnWhenFind)
                                    return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks days 0 to 29 and skips empty days. A day is flagged if it holds more than one act,
        /// or if it sits fewer than breadth free days after the previous non-empty day.
        /// </summary>
        void InnerFindColssionCategory(List<DtFailedAndWarnItem> findResult, LessonsNum[] lnumarr, int breadth, bool returnWhenFind, params LessonManager[] lessons)
        {
            int preDayOfWeek = -1;
            for (int i = 0; i < 30; ++i)
            {
                if (lnumarr[i].AllActTimes <= 0)
                    continue;
                // This counts the empty days in between. For example, acts on days 1 and 2 give
                // gap 0, and with breadth 2 the pair is flagged.
                int gap = i - preDayOfWeek - 1;
                int curActNum = lnumarr[i].DblActNum + lnumarr[i].SglActNum;
                if (curActNum > 1 || (preDayOfWeek >= 0 && gap < breadth))
                {
                    for (int j = 0; j < lessons.Length; ++j)
                    {
                        LessonManager l = lessons[j];
                        foreach (EnVCLessonAct a in l.GetLessonActs())
                        {
                            EnVCLessonActEgn atEditAct = _mngv4.AtEditSchedule.GetAllLessonActDict()[a.AutoId];
                            if (atEditAct.IsInSchedule == false)
                                continue;
                            // Acts on both the current day and the previous non-empty day are
                            // reported, because the spacing fault involves both days.
                            if (atEditAct.Time.Day != i && atEditAct.Time.Day != preDayOfWeek)
                                continue;
                            var dtReases = new DtFailedAndWarnItem() { Act = atEditAct, Cause = FailedAndWarnCause.Warn4Bumpy };
                            // A crowded day scores its extra act count. Otherwise the score is the
                            // missing spacing, so breadth 2 and gap 0 give Level 2.
                            dtReases.Level = curActNum > 1 ? curActNum - 1 : breadth - gap;
                            findResult.Add(dtReases);
                            if (returnWhenFind)
                                return;
                        }
                    }
                }
                // The previous day is updated only on non-empty days, so gaps span empty days.
                preDayOfWeek = i;
            }
        }

        /// <summary>
        /// Collapses its arguments through TelriRio2.Max. It is used above to pick the worst of the
        /// three measures for a day.
        /// </summary>
        int Max(params int[] vs)
        {
            return TelriRio2.Max(vs);
        }
    }
}
