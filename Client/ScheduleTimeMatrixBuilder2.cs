/*
 * Scores each candidate time with an integer that says how much moving lessons would cut the
 * per-day spread penalty. BuildMatrix first totals, per lesson and per day, the total units,
 * double acts and single acts already placed. It does this only for lessons whose plan is final,
 * split-allowed or teacher-fixed, and it also pools final lessons by squad and balance group.
 * Then, for each time holding an operation on another day than the pending act, it compares the
 * penalty before and after shifting each act from its From day to its To day. CountLessonsPerDay
 * supplies the counts, and CalcPenalty scores a counts array against a plan, scaled by its weekly
 * quota.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using TorsaRen;

class ScheduleTimeMatrixBuilder2 : IMatrixBuilder
{
    // 目标函数=无时间班级中重叠的课时数 + SUM（各个班级每天的总课时、双课时、单课时的超标数）
    // 目标函数越小, 排课结果就越好. 重叠的课时数不能超过约束规则.  

    private CalnoVia.MINEREX4.ScheduleMng.ScheduleMngImplV4 theScheduleMng; 

    /// <summary>
    /// Every lookup in this class goes through the stored manager, so it must already hold the
    /// solution, fuzzy rules, lesson data and edit schedule.
    /// </summary>
    public ScheduleTimeMatrixBuilder2(CalnoVia.MINEREX4.ScheduleMng.ScheduleMngImplV4 theScheduleMng) 
    {
        this.theScheduleMng = theScheduleMng;
    }

    internal CalnoVia.MINEREX4.ScheduleMng.ScheduleMngImplV4 GetScheduleManager()
    {
        return this.theScheduleMng;
    }

    private void TheScheduleMng(CalnoVia.MINEREX4.ScheduleMng.ScheduleMngImplV4 theScheduleMng)
    {
        this.theScheduleMng = theScheduleMng;
    }

    /// <summary>
    /// Only the Day of pendingTime is used. tempMatrix holds the candidate operation for each time,
    /// with null where there is none, and only times with an operation on a different day get a
    /// value written.
    /// </summary>
    public VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn pendingTime, VcTimeMatrix<DtOperation> tempMatrix)// this is PendingWeight<Time>
    { // 本方法根据三个步骤, 算出MatrixPendingWeight中所有权重
        // 第0步, 把排课表中权重相同的字块群, 汇总计算出一个课时总数, 在第2步时使用
        Dictionary<long, LessonsNum[]> LessonWeigthDict = new Dictionary<long, LessonsNum[]>();
        // Holds every final lesson already counted from an operation, so step 1 does not add that
        // lesson's counts to its group a second time.
        HashSet20<long> hashSetAll = new HashSet20<long>(); //同时把选修课所有课放入
        // Keyed by squad id and balance group, with "#" plus the subject id as the fallback; each
        // value is the pooled 30-day count array for that group.
        DoubleKeyDictionary<long, string, LessonsNum[]> DicForAllZxk = new DoubleKeyDictionary<long, string, LessonsNum[]>();

        foreach (VcTime time in GetScheduleManager().Solution.EachTime())
            if (tempMatrix[time] != null)
            {
                // A lesson is counted once, even when several operations or items refer to it.
                foreach (DtOperationItem item in tempMatrix[time].Details)
                    if (!LessonWeigthDict.ContainsKey(item.Act.LessonId))
                    {
                        long curLid = item.Act.LessonId;
                        LockableLessonPlan curLRule = GetScheduleManager().FuzzyRule.GetLessonSetsByKey()[curLid];
                        // Lessons whose plan is none of these three kinds never enter
                        // LessonWeigthDict, so step 2 skips them as well.
                        if (curLRule.IsFinal() || curLRule.IsSplitAllowed() || curLRule.IsTeacherFixed())
                        {
                            LessonManager curLManager = GetScheduleManager().LessonData.LessonsDict()[curLid];
                            LessonsNum[] curLSum = CountLessonsPerDay(curLManager);
                            LessonWeigthDict.Add(item.Act.LessonId, curLSum);
                            if (curLRule.IsFinal()) //如果是选修课
                            {
                                hashSetAll.Add(curLid);//同时把选修课所有课放入
                                long Key0 = curLRule.GetLesson().Squad1Id;
                                string Key1 = curLRule.GetLesson().GroupForBalance;
                                if (string.IsNullOrEmpty(Key1)) Key1 = "#" + curLRule.GetLesson().Subject1Id.ToString();
                                LessonsNum[] sumx;
                                if (!DicForAllZxk.TryGetValue(Key0, Key1, out sumx))
                                {
                                    // A new struct array starts with all counts at zero, with one
                                    // slot for each of 30 day indexes.
                                    sumx = new LessonsNum[30];
                                    DicForAllZxk.Add(Key0, Key1, sumx);
                                }
                                // Only days the plan allows are added, so counts on other days
                                // never reach the group total.
                                for (int z = 0; z < 30; z++)
                                    if (curLRule.GetAllowedDays()[z] > 0)
                                    {
                                        sumx[z].AllActTimes += curLSum[z].AllActTimes;
                                        sumx[z].DblActNum += curLSum[z].DblActNum;
                                        sumx[z].SglActNum += curLSum[z].SglActNum;
                                    } 
                            }
                        }
                    }
            }
        // 第1步, 排课表中权重相同的选修课组字块群  汇总成一个时间矩阵
        foreach (DoubleKeyValuePair<long, string, LessonsNum[]> curKeyV in DicForAllZxk)
        {
            LessonActPlan curGroupSetting = GetScheduleManager().FuzzyRule.GetTwoKeyLookup()[curKeyV.Key0, curKeyV.Key1];
            // Adds group members that appeared in no operation, so the pooled array covers the
            // whole group and not just the lessons being moved.
            foreach (EnVCLesson curGrLesson in curGroupSetting.GetLessons())
                if (!hashSetAll.Contains(curGrLesson.AutoId))
                {
                    LessonManager curLManager = GetScheduleManager().LessonData.LessonsDict()[curGrLesson.AutoId];
                    LessonsNum[] curLSum = CountLessonsPerDay(curLManager);
                    for (int z = 0; z < 30; z++)
                        if (curGroupSetting.GetAllowedDays()[z] > 0)
                        {
                            // curKeyV.Value is the same array stored in DicForAllZxk, so these
                            // additions update the dictionary entry in place.
                            curKeyV.Value[z].AllActTimes += curLSum[z].AllActTimes;
                            curKeyV.Value[z].DblActNum += curLSum[z].DblActNum;
                            curKeyV.Value[z].SglActNum += curLSum[z].SglActNum;
                        } 
                }
        }

        // 第2步, 逐个时间来模拟排课结果, 看看此结果下的权重是多少(重叠的课时数)
        VcTimeMatrix<int> pendingMatrix = new VcTimeMatrix<int>(GetScheduleManager().Solution);
        VcTime holdTime = pendingTime.Time;
        foreach (VcTime time in GetScheduleManager().Solution.EachTime())
            if (tempMatrix[time] != null && holdTime.Day != time.Day)
            {
                DtOperation operation = tempMatrix[time];
                List<Values<IScheduleSource, LessonsNum[]>> fromValues = new List<Values<IScheduleSource, LessonsNum[]>>();
                List<Values<IScheduleSource, LessonsNum[]>> toValues = new List<Values<IScheduleSource, LessonsNum[]>>();
                List<Values<IScheduleSource, LessonsNum[]>> groupfromVs = new List<Values<IScheduleSource, LessonsNum[]>>();
                List<Values<IScheduleSource, LessonsNum[]>> grouptoVs = new List<Values<IScheduleSource, LessonsNum[]>>();
                foreach (DtOperationItem opItem in operation.Details)
                    if (LessonWeigthDict.ContainsKey(opItem.Act.LessonId))
                    {
                        EnVCLessonAct fromAct = opItem.Act;
                        LockableLessonPlan clsw = GetScheduleManager().FuzzyRule.GetLessonSetsByKey()[fromAct.LessonId];
                        LessonsNum[] curLsnOpItem = LessonWeigthDict[fromAct.LessonId];
                        fromValues.Add(new Values<IScheduleSource, LessonsNum[]>() { V0 = clsw, V1 = curLsnOpItem });

                        // Clone copies the struct values, so the shift below changes oldSum and
                        // leaves the stored counts untouched. Each item starts from the unshifted
                        // counts, so several items of one lesson in a single operation are not
                        // combined.
                        LessonsNum[] oldSum = (LessonsNum[])curLsnOpItem.Clone(); // 重新计算每天的上课总节数
                        // For example, a double act moving from day 1 to day 3 makes day 1 lose 2
                        // units and one double act, and day 3 gain 2 units and one double act.
                        oldSum[opItem.From.Day].AllActTimes -= fromAct.IsDblAct ? 2 : 1;
                        if (fromAct.IsDblAct) oldSum[opItem.From.Day].DblActNum--;
                        else oldSum[opItem.From.Day].SglActNum--;
                        oldSum[opItem.To.Day].AllActTimes += fromAct.IsDblAct ? 2 : 1;
                        if (fromAct.IsDblAct) oldSum[opItem.To.Day].DblActNum++;
                        else oldSum[opItem.To.Day].SglActNum++;
                        toValues.Add(new Values<IScheduleSource, LessonsNum[]>() { V0 = clsw, V1 = oldSum });


                        // A final lesson is also scored as part of its pooled group, using the
                        // same shift applied to a copy of the group array.
                        if (clsw.IsFinal()) // 如果是选修课组, 那么它是组内课程共享的、整体排过去
                        {
                            long curKey0 = clsw.GetLesson().Squad1Id;
                            string curKey1 = clsw.GetLesson().GroupForBalance;
                            if (string.IsNullOrEmpty(curKey1)) curKey1 = "#" + clsw.GetLesson().Subject1Id.ToString();
                            // The key is always present here, because step 0 added a group entry
                            // for every final lesson in LessonWeigthDict.
                            LessonsNum[] WeightAndSum = DicForAllZxk[curKey0, curKey1];
                            LessonActPlan clsy = GetScheduleManager().FuzzyRule.GetTwoKeyLookup()[curKey0, curKey1];
                            groupfromVs.Add(new Values<IScheduleSource, LessonsNum[]>() { V0 = clsy, V1 = WeightAndSum });

                            LessonsNum[] WeightAndSum2 = (LessonsNum[])WeightAndSum.Clone(); // 重新计算每天的上课总节数
                            WeightAndSum2[opItem.From.Day].AllActTimes -= fromAct.IsDblAct ? 2 : 1;
                            if (fromAct.IsDblAct) WeightAndSum2[opItem.From.Day].DblActNum--;
                            else WeightAndSum2[opItem.From.Day].SglActNum--;
                            WeightAndSum2[opItem.To.Day].AllActTimes += fromAct.IsDblAct ? 2 : 1;
                            if (fromAct.IsDblAct) WeightAndSum2[opItem.To.Day].DblActNum++;
                            else WeightAndSum2[opItem.To.Day].SglActNum++;
                            grouptoVs.Add(new Values<IScheduleSource, LessonsNum[]>() { V0 = clsy, V1 = WeightAndSum2 });
                        }
                    }
                // Penalty before minus penalty after, so a positive value means the move helps.
                // For example, a before penalty of 3 and an after penalty of 1 give 2.
                int pendingValue = TelriRio2.Sum(fromValues, new PKFunc<Values<IScheduleSource, LessonsNum[]>, int>(CalcPenalty))
                    - TelriRio2.Sum(toValues, new PKFunc<Values<IScheduleSource, LessonsNum[]>, int>(CalcToPenalty));
                // The group terms are added only when at least one final lesson was found.
                if (DicForAllZxk.Count > 0)
                    pendingValue += TelriRio2.Sum(groupfromVs, new PKFunc<Values<IScheduleSource, LessonsNum[]>, int>(CalcGroupFromPenalty))
                        - TelriRio2.Sum(grouptoVs, new PKFunc<Values<IScheduleSource, LessonsNum[]>, int>(CalcGroupToPenalty));
                // Any net worsening, however small, becomes the same -999.
                if (pendingValue < 0) pendingValue = -999;
                pendingMatrix[time] = pendingValue;
            }
        return pendingMatrix;
    }
    /// <summary>
    /// Reads placement from the edit schedule's act dictionary, keyed by act AutoId. Acts not in
    /// the schedule are ignored, and a double act adds 2 to AllActTimes but only 1 to DblActNum.
    /// </summary>
    private LessonsNum[] CountLessonsPerDay(LessonManager theLessonManager) 
    {
        // 在正式排课之前 当前班级的课程中，已排课时在每一天的总数、双课时和单课时的总数
        LessonsNum[] result = new LessonsNum[30]; 
        foreach (EnVCLessonAct act in theLessonManager.GetLessonActs())
        {
            EnVCLessonActEgn actEgn = GetScheduleManager().AtEditSchedule.GetAllLessonActDict()[act.AutoId];
            if (actEgn.IsInSchedule)
            {
                int day = actEgn.Time.Day;
                // 每一天的总课时数
                result[day].AllActTimes += (act.IsDblAct ? 2 : 1);
                // 每一天的双课时数
                if (act.IsDblAct) 
                    result[day].DblActNum++;
                 // 每一天的单课时数
                else result[day].SglActNum++;
            }
        }
        return result;
    }

    /// <summary>
    /// A teacher-fixed plan takes precedence over split-allowed. A plan that is neither, such as
    /// one that is only final, scores 0 here, so such a lesson is scored only through its group.
    /// </summary>
    private int CalcPenalty(Values<IScheduleSource, LessonsNum[]> ruleAndCounts)
    {
        IScheduleSource theClassRule = ruleAndCounts.V0;
        LessonsNum[] theSumValue = ruleAndCounts.V1;
        int penalty = 0;
        if (theClassRule.IsTeacherFixed())
        {
            // lastDay is the previous day that has any units; -1 means none yet, so the first such
            // day never adds a gap penalty.
            int lastDay = -1;
            for (int i = 0; i < 30; i++)
                if (theSumValue[i].AllActTimes > 0)
                {
                    int gap = i - lastDay - 1;
                    int actsOnDay = theSumValue[i].DblActNum + theSumValue[i].SglActNum;
                    // Each act beyond the first on a day adds 1. Only days with a single act are
                    // checked against the minimum gap taken from GetMaxDailyLessons. For example,
                    // with a value of 2, acts on days 0 and 1 give gap 0 and add 2, while days 0
                    // and 3 give gap 2 and add nothing.
                    if (actsOnDay > 1) penalty += actsOnDay - 1;
                    else if (lastDay >= 0 && gap < theClassRule.GetMaxDailyLessons())
                        penalty += theClassRule.GetMaxDailyLessons() - gap;
                    lastDay = i;
                }
        }
        else if (theClassRule.IsSplitAllowed())
             foreach (int day in GetScheduleManager().Solution.EachDay())
                if (theClassRule.GetAllowedDays()[day] > 0)
                {
                    LessonsNum placed = theSumValue[day];
                    LessonsNum required = theClassRule.GetRequiredLessons()[day];
                    LessonsNum optional = theClassRule.GetOptionalLessons()[day];
                    if (placed.AllActTimes < required.AllActTimes
                        || placed.AllActTimes > optional.AllActTimes
                        || placed.DblActNum < required.DblActNum
                        || placed.DblActNum > optional.DblActNum
                        || placed.SglActNum < required.SglActNum
                        || placed.SglActNum > optional.SglActNum) penalty++;
                }
        // For example, 2 out-of-range days with a weekly quota of 3 give 6.
        return penalty *= theClassRule.GetWeeklyQuota();
    }
    /// <summary>
    /// These wrappers all delegate to CalcPenalty, so both sides of each difference in BuildMatrix
    /// are scored the same way.
    /// </summary>
    private int CalcToPenalty(Values<IScheduleSource, LessonsNum[]> ruleAndCounts) { return CalcPenalty(ruleAndCounts); }
    private int CalcGroupFromPenalty(Values<IScheduleSource, LessonsNum[]> ruleAndCounts) { return CalcPenalty(ruleAndCounts); }
    private int CalcGroupToPenalty(Values<IScheduleSource, LessonsNum[]> ruleAndCounts) { return CalcPenalty(ruleAndCounts); }
    private int CalcExtraPenalty(Values<IScheduleSource, LessonsNum[]> ruleAndCounts) { return CalcPenalty(ruleAndCounts); }
}
