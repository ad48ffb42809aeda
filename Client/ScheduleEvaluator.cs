/*
 * Counts each lesson's scheduled acts per day from the schedule being edited, in 30-slot arrays
 * holding total periods, double acts and single acts, and judges those counts against rules read
 * from the stored ScheduleMngImpl. Build gives each time point carrying an operation a score
 * change for that operation's moves. It compares penalties before and after, both for each
 * lesson's own SquadSchedule and for the GradeSchedule keyed by Squad1Id and GroupForBalance.
 * CollectFailedAndWarnings runs the same counting over all rules and turns violations into
 * DtFailedAndWarnItem entries through CheckInterval and CheckBalance; GetFailedAndWarnings calls
 * it with firstOnly set. Counts are rebuilt on every call, and the manager is the only state kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TorsaRen;
using TorsaRen.Extend;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

/// <summary>
/// The only state is the ScheduleMngImpl given to the constructor; every solution, rule, lesson and
/// edited-act lookup goes through it.
/// </summary>
internal class ScheduleEvaluator : ITimeMatrixBuilder
{
    private ScheduleMngImpl scheduleMng;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScheduleEvaluator(ScheduleMngImpl scheduleMngImpl)
    {
        this.SetScheduleMng(scheduleMngImpl);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ScheduleMngImpl ScheduleMng()
    {
        return this.scheduleMng;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetScheduleMng(ScheduleMngImpl scheduleMngImpl)
    {
        this.scheduleMng = scheduleMngImpl;
    }

    /// <summary>
    /// Each time point with an operation, on a day other than sourceAct's day, gets the penalty
    /// before its moves minus the penalty after them, so a positive value means the moves lower the
    /// penalty. Only lessons whose SquadSchedule has GetIsLocked, IsLocked or CanSwapLessons set
    /// take part. Time points without an operation, or on the source day, are never assigned and
    /// keep the matrix's default.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public VcTimeMatrix<Int32> Build(EnVCLessonAct sourceAct, VcTimeMatrix<DtOperation> operations)
    {
        // 动态调整前的班级课时统计
        Dictionary<Int64, LessonsNum[]> originalCounts = new Dictionary<Int64, LessonsNum[]>();
        // 已统计过课时数量的教学id哈希集
        HashSet20<Int64> countedLessonIds = new HashSet20<Int64>();
        // 关联班级的课时数量
        DoubleKeyDictionary<Int64, String, LessonsNum[]> groupCounts = new DoubleKeyDictionary<Int64, String, LessonsNum[]>();
        // 计算调整前的班级课时数量
        foreach (VcTime time in ScheduleMng().Solution.EachTime())
        {
            // 如果这个时间点有教学操作
            if (operations[time] != null)
            {
                // 每一个操作
                foreach (DtOperationItem operationItem in operations[time].Details)
                {
                    // 如果这个教学课时没有计算过
                    if (!originalCounts.ContainsKey(operationItem.Act.LessonId))
                    {
                        // 当前的教学课时对象
                        Int64 lessonId = operationItem.Act.LessonId;
                        // Both GetSquadSchedules and GetBundles are indexed without a presence
                        // check, so every LessonId appearing in the operations needs an entry in
                        // each.
                        SquadSchedule squadSchedule = ScheduleMng().FuzzyRule.GetSquadSchedules()[lessonId];
                        // 如果是班级规则、教室规则或关联班级规则
                        if (squadSchedule.GetIsLocked() || squadSchedule.IsLocked() || squadSchedule.CanSwapLessons())
                        {
                            // 这个教学中的所有课时
                            LessonBundle bundle = ScheduleMng().LessonData.GetBundles()[lessonId];
                            // 计算每天的课时数量
                            LessonsNum[] counts = CountLessonsPerDay(bundle);
                            // Keyed by LessonId and filled only the first time a lesson is met. A
                            // lesson moved at several time points keeps one baseline, and every
                            // later time point is scored against it.
                            originalCounts.Add(operationItem.Act.LessonId, counts);
                            // 如果是班级规则
                            if (squadSchedule.GetIsLocked())
                            {
                                // Marks lessons already added into their group total, so the later
                                // pass over each group's lessons does not add them a second time.
                                countedLessonIds.Add(lessonId);
                                // 关联班级
                                Int64 squadId = squadSchedule.GetLesson().Squad1Id;
                                String group = squadSchedule.GetLesson().GroupForBalance;
                                LessonsNum[] groupCount;
                                // 用于关联班级规则计算的课时数量数组
                                if (!groupCounts.TryGetValue(squadId, group, out groupCount))
                                {
                                    // The first lesson of a Squad1Id/GroupForBalance pair creates
                                    // the zeroed 30-day array; later lessons of the same pair add
                                    // into that same array.
                                    groupCount = new LessonsNum[30];
                                    groupCounts.Add(squadId, group, groupCount);
                                }
                                // Only days whose entry in this squad's GetSlotIndices is positive
                                // go into the group total, so GetSlotIndices must have at least 30
                                // entries.
                                for (Int32 day = 0; day < 30; day++)
                                {
                                    // 只统计规则生效的日期
                                    if (squadSchedule.GetSlotIndices()[day] > 0)
                                    {
                                        groupCount[day].AllActTimes += counts[day].AllActTimes;
                                        groupCount[day].DblActNum += counts[day].DblActNum;
                                        groupCount[day].SglActNum += counts[day].SglActNum;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
        // 遍历关联班级，补充计算其余班级的课时数量
        foreach (DoubleKeyValuePair<Int64, String, LessonsNum[]> pair in groupCounts)
        {
            // 取得关联班级规则
            GradeSchedule gradeSchedule = ScheduleMng().FuzzyRule.GetGradeSchedules()[pair.Key0, pair.Key1];
            // 遍历关联班级中的教学
            foreach (EnVCLesson lesson in gradeSchedule.GetLessons())
            {
                // 如果这个教学课时还没有计算
                if (!countedLessonIds.Contains(lesson.AutoId))
                {
                    // 获得当前教学中的所有课时
                    LessonBundle bundle = ScheduleMng().LessonData.GetBundles()[lesson.AutoId];
                    // 统计课时个数
                    LessonsNum[] counts = CountLessonsPerDay(bundle);
                    // Lessons of the group not yet counted are filtered by the group's own
                    // GetSlotIndices rather than by a squad's.
                    for (Int32 day = 0; day < 30; day++)
                    {
                        if (gradeSchedule.GetSlotIndices()[day] > 0)
                        {
                            // pair.Value is the array stored in groupCounts, so these additions
                            // change the totals that the scoring loop later reads through
                            // groupCounts[squadId, group].
                            pair.Value[day].AllActTimes += counts[day].AllActTimes;
                            pair.Value[day].DblActNum += counts[day].DblActNum;
                            pair.Value[day].SglActNum += counts[day].SglActNum;
                        }
                    }
                }
            }
        }
        // 保存每一个时间点的得分的结果
        VcTimeMatrix<Int32> result = new VcTimeMatrix<Int32>(ScheduleMng().Solution);

        // 将这次调整的源时间取出来，与源时间同一天的时间点不计算分数
        VcTime sourceTime = sourceAct.Time;

        // 遍历所有时间点
        foreach (VcTime time in ScheduleMng().Solution.EachTime())
        {
            // 有教学内容
            if (operations[time] != null && sourceTime.Day != time.Day)
            {
                // 当前时间
                DtOperation operation = operations[time];
                // 班级原始课时
                List<Values<ILessonScheduleInfo, LessonsNum[]>> originalList = new List<Values<ILessonScheduleInfo, LessonsNum[]>>();
                // 班级移动后的课时新值
                List<Values<ILessonScheduleInfo, LessonsNum[]>> movedList = new List<Values<ILessonScheduleInfo, LessonsNum[]>>();
                // 关联班级课时
                List<Values<ILessonScheduleInfo, LessonsNum[]>> gradeOriginalList = new List<Values<ILessonScheduleInfo, LessonsNum[]>>();
                List<Values<ILessonScheduleInfo, LessonsNum[]>> gradeMovedList = new List<Values<ILessonScheduleInfo, LessonsNum[]>>();
                // Each item gets its own original/moved pair. Two items in one operation are each
                // scored against the baseline from originalCounts, not against one another's
                // moves.
                foreach (DtOperationItem operationItem in operation.Details)
                {
                    // 是否是规则对象
                    if (originalCounts.ContainsKey(operationItem.Act.LessonId))
                    {
                        // 获得这次移动的教学课时对象
                        EnVCLessonAct act = operationItem.Act;
                        // 取得规则
                        SquadSchedule squadSchedule = ScheduleMng().FuzzyRule.GetSquadSchedules()[act.LessonId];
                        // 取得班级原始课时
                        LessonsNum[] original = originalCounts[act.LessonId];
                        originalList.Add(new Values<ILessonScheduleInfo, LessonsNum[]>() { V0 = squadSchedule, V1 = original });
                        // 计算移动后的班级课时
                        LessonsNum[] moved = (LessonsNum[])original.Clone();
                        // 取得移动的源天
                        Int32 fromDay = operationItem.From.Day;
                        // 移动后的班级课时数量
                        moved[fromDay].AllActTimes -= act.IsDblAct ? 2 : 1;
                        // 两课时
                        if (act.IsDblAct)
                        {
                            moved[fromDay].DblActNum -= 1;
                        }
                        // 单课时
                        else
                        {
                            moved[fromDay].SglActNum -= 1;
                        }
                        // 取得移动的目标天
                        Int32 toDay = operationItem.To.Day;
                        // 移动后的班级课时数量
                        moved[toDay].AllActTimes += act.IsDblAct ? 2 : 1;
                        // 两课时
                        if (act.IsDblAct)
                        {
                            moved[toDay].DblActNum += 1;
                        }
                        // 单课时
                        else
                        {
                            moved[toDay].SglActNum += 1;
                        }
                        // Example: a double act moved from day 1 to day 3, with baseline day 1 =
                        // {All 4, Dbl 1, Sgl 2} and day 3 = {0, 0, 0}, gives moved day 1 = {2, 0,
                        // 2} and day 3 = {2, 1, 0}. The elements are changed without being
                        // created, so LessonsNum is a value type and Clone leaves the baseline
                        // unchanged.
                        movedList.Add(new Values<ILessonScheduleInfo, LessonsNum[]>() { V0 = squadSchedule, V1 = moved });
                        // 如果这个规则是班级规则
                        if (squadSchedule.GetIsLocked())
                        {
                            Int64 squadId = squadSchedule.GetLesson().Squad1Id;
                            String group = squadSchedule.GetLesson().GroupForBalance;
                            // This entry always exists: the first pass created it for every lesson
                            // in the operations whose SquadSchedule has GetIsLocked set, which
                            // includes this one.
                            LessonsNum[] gradeOriginal = groupCounts[squadId, group];
                            GradeSchedule gradeSchedule = ScheduleMng().FuzzyRule.GetGradeSchedules()[squadId, group];
                            gradeOriginalList.Add(new Values<ILessonScheduleInfo, LessonsNum[]>() { V0 = gradeSchedule, V1 = gradeOriginal });
                            // 计算移动后的关联班级课时
                            LessonsNum[] gradeMoved = (LessonsNum[])gradeOriginal.Clone();
                            // 取得移动的源天
                            Int32 gradeFromDay = operationItem.From.Day;
                            // 移动后的关联班级课时数量
                            gradeMoved[gradeFromDay].AllActTimes -= act.IsDblAct ? 2 : 1;
                            // 两课时
                            if (act.IsDblAct)
                            {
                                gradeMoved[gradeFromDay].DblActNum -= 1;
                            }
                            // 单课时
                            else
                            {
                                gradeMoved[gradeFromDay].SglActNum -= 1;
                            }
                            // 取得移动的目标天
                            Int32 gradeToDay = operationItem.To.Day;
                            // 移动后的关联班级课时数量
                            gradeMoved[gradeToDay].AllActTimes += act.IsDblAct ? 2 : 1;
                            // 两课时
                            if (act.IsDblAct)
                            {
                                gradeMoved[gradeToDay].DblActNum += 1;
                            }
                            // 单课时
                            else
                            {
                                gradeMoved[gradeToDay].SglActNum += 1;
                            }
                            gradeMovedList.Add(new Values<ILessonScheduleInfo, LessonsNum[]>() { V0 = gradeSchedule, V1 = gradeMoved });
                        }
                    }
                }
                // 计算班级课时变化前后的分数差
                Int32 delta = TelriRio2.Sum<Values<ILessonScheduleInfo, LessonsNum[]>>(originalList, new PKFunc<Values<ILessonScheduleInfo, LessonsNum[]>, Int32>(ScoreOriginal)) - TelriRio2.Sum<Values<ILessonScheduleInfo, LessonsNum[]>>(movedList, new PKFunc<Values<ILessonScheduleInfo, LessonsNum[]>, Int32>(ScoreMoved));
                // 计算关联班级课时变化前后的分数差
                if (groupCounts.Count > 0)
                {
                    // groupCounts.Count covers the whole Build call, not this time point, so these
                    // sums run whenever any group exists, even when this operation's grade lists
                    // are empty.
                    Int32 gradeDelta = TelriRio2.Sum<Values<ILessonScheduleInfo, LessonsNum[]>>(gradeOriginalList, new PKFunc<Values<ILessonScheduleInfo, LessonsNum[]>, Int32>(ScoreGradeOriginal)) - TelriRio2.Sum<Values<ILessonScheduleInfo, LessonsNum[]>>(gradeMovedList, new PKFunc<Values<ILessonScheduleInfo, LessonsNum[]>, Int32>(ScoreGradeMoved));
                    // Example: squad scores of 6 before and 2 after give delta 4; grade scores of
                    // 1 before and 3 after give gradeDelta −2, so this time point stores 2.
                    delta += gradeDelta;
                }
                // 移动前的分数与移动后的分数的差值就是增量得分
                result[time] = delta;
            }
        }
        return result;
    }

    // 统计教学课时的内容
    [MethodImpl(MethodImplOptions.NoInlining)]
    private LessonsNum[] CountLessonsPerDay(LessonBundle bundle)
    {
        // 每天课时数量统计
        LessonsNum[] counts = new LessonsNum[30];
        // 统计班级当前的课时内容
        foreach (EnVCLessonAct act in bundle.GetLessonActs())
        {
            // 取得当前编辑中的教学课时
            EnVCLessonAct currentAct = ScheduleMng().AtEditSchedule.GetLessonActs()[act.AutoId];
            // 如果教学课时已安排时间点
            if (currentAct.TimeValue != 0)
            {
                // 取得教学课时的时间点
                Int32 day = currentAct.Time.Day;
                // 累计教学课时数量
                counts[day].AllActTimes += act.IsDblAct ? 2 : 1;
                // 两课时
                if (act.IsDblAct)
                {
                    counts[day].DblActNum += 1;
                }
                // 单课时
                else
                {
                    counts[day].SglActNum += 1;
                }
            }
        }
        // The day comes from the act's placement in AtEditSchedule, while IsDblAct comes from the
        // bundle's act. A double act adds 2 to AllActTimes and 1 to DblActNum, and a single act
        // adds 1 and 1 to SglActNum. Acts with TimeValue 0 are skipped, and placed days must be
        // below 30.
        return counts;
    }

    // 计算影响分数的数值
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 Score(Values<ILessonScheduleInfo, LessonsNum[]> values)
    {
        // 规则
        ILessonScheduleInfo rule = values.V0;
        // 规则的影响时间点的教学课时数量
        LessonsNum[] counts = values.V1;
        // 分数
        Int32 score = 0;
        // 如果这条规则是间隔规则
        if (rule.CanSwapLessons())
        {
            // 上一次有课的天
            Int32 lastDay = -1;
            // 逐日遍历
            for (Int32 day = 0; day < 30; day++)
            {
                // 是否有教学活动
                if (counts[day].AllActTimes > 0)
                {
                    // 与上一次课的间隔时间
                    Int32 gap = day - lastDay - 1;
                    // 当天的课次数
                    Int32 times = counts[day].DblActNum + counts[day].SglActNum;
                    // 一天中有两次以上课才会产生分数
                    if (times > 1)
                    {
                        // Interval branch: a day with more than one act scores acts minus one and
                        // skips the gap check; otherwise a gap shorter than GetLessonCount scores
                        // the shortfall. Example with GetLessonCount 3: acts on days 0 and 2 give
                        // gap 1 and add 2, and two single acts on one day add 1. The first day
                        // with acts has lastDay −1 and gets no gap penalty.
                        score += times - 1;
                    }
                    // 间隔太小
                    else if (lastDay >= 0 && gap < rule.GetLessonCount())
                    {
                        // 设定的间隔和当前的间隔时间的差值就是分数
                        score += rule.GetLessonCount() - gap;
                    }
                    // 记录上一次课的时间点
                    lastDay = day;
                }
            }
        }
        // 关联班级规则和时间均衡规则的计算方式是相同的
        else if (rule.IsLocked())
        {
            // 逐日计算分数
            foreach (Int32 day in ScheduleMng().Solution.EachDay())
            {
                // 规则不生效的日期不计算分数
                if (rule.GetSlotIndices()[day] > 0)
                {
                    // 当前课时计数
                    LessonsNum current = counts[day];
                    // 最小默认值
                    LessonsNum minimum = rule.GetFixedLessons()[day];
                    // 最大默认值
                    LessonsNum maximum = rule.GetPreferredLessons()[day];
                    // 当前课时的课时数量小于最小默认值或者大于最大默认值都记录一次扣分
                    if (current.AllActTimes < minimum.AllActTimes || current.AllActTimes > maximum.AllActTimes || current.DblActNum < minimum.DblActNum || current.DblActNum > maximum.DblActNum || current.SglActNum < minimum.SglActNum || current.SglActNum > maximum.SglActNum)
                    {
                        // Bounds branch: each EachDay day with a positive GetSlotIndices entry
                        // adds at most 1, however many counts fall outside
                        // GetFixedLessons..GetPreferredLessons. A rule with neither CanSwapLessons
                        // nor IsLocked scores 0. The total is multiplied by GetMaxDailyLessons, so
                        // 3 out-of-range days with a factor of 2 return 6.
                        score += 1;
                    }
                }
            }
        }
        // 当前课时的分数与比重相乘就是得分
        return score * rule.GetMaxDailyLessons();
    }

    // 计算出问题并复制对应的教学课时
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IList<DtFailedAndWarnItem> GetFailedAndWarnings()
    {
        // 错误和警告列表
        List<DtFailedAndWarnItem> items = new List<DtFailedAndWarnItem>();
        // 克隆教学课时
        foreach (DtFailedAndWarnItem dtFailedAndWarnItem in CollectFailedAndWarnings(true))
        {
            // firstOnly is true, so each CheckInterval or CheckBalance call stops at its first
            // item, giving at most one item per check rather than one overall. Items otherwise
            // hold acts taken from AtEditSchedule; each is replaced by what its Clone() returns.
            dtFailedAndWarnItem.Act = dtFailedAndWarnItem.Act.Clone() as EnVCLessonAct;
            items.Add(dtFailedAndWarnItem);
        }
        return items;
    }

    // 计算出问题
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<DtFailedAndWarnItem> CollectFailedAndWarnings(Boolean firstOnly)
    {
        // 错误和警告列表结果
        List<DtFailedAndWarnItem> items = new List<DtFailedAndWarnItem>();
        // 关联班级规则影响范围内的课时数量
        DoubleKeyDictionary<Int64, String, LessonsNum[]> groupCounts = new DoubleKeyDictionary<Int64, String, LessonsNum[]>();
        // 班级规则
        foreach (SquadSchedule squadSchedule in ScheduleMng().FuzzyRule.GetSquadSchedules().Values)
        {
            // 班级规则、教室规则、关联班级规则需要计算
            if (squadSchedule.GetIsLocked() || squadSchedule.IsLocked() || squadSchedule.CanSwapLessons())
            {
                // 班级规则当前的课程中的所有教学课时
                LessonBundle bundle = ScheduleMng().LessonData.GetBundles()[squadSchedule.GetLesson().AutoId];
                // 统计班级规则的课时数量
                LessonsNum[] counts = new LessonsNum[30];
                // Counts are built as in CountLessonsPerDay, but for every qualifying squad
                // schedule rather than only those touched by operations. A squad with both
                // CanSwapLessons and IsLocked set gets both the interval check and the balance
                // check.
                foreach (EnVCLessonAct act in bundle.GetLessonActs())
                {
                    // 取得当前编辑中的教学课时
                    EnVCLessonAct currentAct = ScheduleMng().AtEditSchedule.GetLessonActs()[act.AutoId];
                    // 如果这个教学课时已安排时间点
                    if (currentAct.TimeValue != 0)
                    {
                        // 累计当前的教学课时所在天的课时数量
                        counts[currentAct.Time.Day].AllActTimes += act.IsDblAct ? 2 : 1;
                        if (act.IsDblAct)
                        {
                            counts[currentAct.Time.Day].DblActNum++;
                        }
                        else
                        {
                            counts[currentAct.Time.Day].SglActNum++;
                        }
                    }
                }
                // 如果计算的是班级规则
                if (squadSchedule.GetIsLocked())
                {
                    // 计算关联班级影响范围内的课时数量
                    Int64 squadId = squadSchedule.GetLesson().Squad1Id;
                    String group = squadSchedule.GetLesson().GroupForBalance;
                    LessonsNum[] groupCount;
                    // 用于关联班级规则计算的课时数量数组
                    if (!groupCounts.TryGetValue(squadId, group, out groupCount))
                    {
                        // Only squads with GetIsLocked set add into group totals, each limited to
                        // days where its own GetSlotIndices entry is positive.
                        groupCount = new LessonsNum[30];
                        groupCounts.Add(squadId, group, groupCount);
                    }
                    // 将当前班级的课时计入关联班级的统计
                    for (Int32 day = 0; day < 30; day++)
                    {
                        // 是否是受影响的日期
                        if (squadSchedule.GetSlotIndices()[day] > 0)
                        {
                            groupCount[day].AllActTimes += counts[day].AllActTimes;
                            groupCount[day].DblActNum += counts[day].DblActNum;
                            groupCount[day].SglActNum += counts[day].SglActNum;
                        }
                    }
                }
                // 计算班级的错误
                // 如果这条规则是间隔规则
                if (squadSchedule.CanSwapLessons())
                {
                    // 计算间隔发生的错误
                    CheckInterval(items, counts, squadSchedule.GetLessonCount(), firstOnly, bundle);
                }
                // 如果这条规则是均衡规则
                if (squadSchedule.IsLocked())
                {
                    // 逐日计算偏差
                    CheckBalance(items, counts, squadSchedule.GetFixedLessons(), squadSchedule.GetPreferredLessons(), firstOnly, bundle);
                }
            }
        }
        // 计算关联班级的提示
        foreach (DoubleKeyValuePair<Int64, String, LessonsNum[]> pair in groupCounts)
        {
            // 取得关联班级规则
            GradeSchedule gradeSchedule = ScheduleMng().FuzzyRule.GetGradeSchedules()[pair.Key0, pair.Key1];
            // 合并所有班级的当前课程
            List<LessonBundle> bundles = new List<LessonBundle>();
            // Group warnings can point at acts from any lesson the GradeSchedule lists, so all
            // their bundles go to one check. The group gets the interval check when its
            // CanSwapLessons is set and the balance check otherwise.
            foreach (EnVCLesson lesson in gradeSchedule.GetLessons())
            {
                bundles.Add(ScheduleMng().LessonData.GetBundles()[lesson.AutoId]);
            }
            // 处理关联班级的错误和警告
            // 如果这条规则是间隔规则
            if (gradeSchedule.CanSwapLessons())
            {
                // 计算间隔发生的错误
                CheckInterval(items, pair.Value, gradeSchedule.GetLessonCount(), firstOnly, bundles.ToArray());
            }
            // 否则按均衡规则计算
            else
            {
                // 逐日计算偏差
                CheckBalance(items, pair.Value, gradeSchedule.GetFixedLessons(), gradeSchedule.GetPreferredLessons(), firstOnly, bundles.ToArray());
            }
        }
        // With firstOnly false every offending act is listed, so one act can appear several times,
        // for example under both its squad check and its group check.
        return items;
    }

    /// <summary>
    /// Warns on two grounds. First it lists acts on the day whose excess over the maximums equals
    /// matcher.Target, with that value as Level. Then, if any day falls short of its minimum, it
    /// lists acts on every day where some count is above its minimum, with Level set to the value
    /// from the shortage array. With firstOnly, it returns at the first item added.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckBalance(List<DtFailedAndWarnItem> items, LessonsNum[] counts, LessonsNum[] minimums, LessonsNum[] maximums, Boolean firstOnly, params LessonBundle[] bundles)
    {
        TargetMatcher matcher = new TargetMatcher();
        // 超出最大值的偏差
        Int32[] excess = new Int32[30];
        // 低于最小值的偏差
        Int32[] shortage = new Int32[30];
        foreach (Int32 day in ScheduleMng().Solution.EachDay())
        {
            LessonsNum current = counts[day];
            LessonsNum minimum = minimums[day];
            LessonsNum maximum = maximums[day];
            // A day's excess is the largest of its three over-maximum differences and is negative
            // when all counts are under the maximums. Example: All 5 vs max 4, Sgl 1 vs 2, Dbl 2
            // vs 1 gives max(1, −1, 1) = 1. Array slots for days not visited by EachDay stay 0.
            excess[day] = MaxOf(current.AllActTimes - maximum.AllActTimes, current.SglActNum - maximum.SglActNum, current.DblActNum - maximum.DblActNum);
            shortage[day] = MaxOf(minimum.AllActTimes - current.AllActTimes, minimum.SglActNum - current.SglActNum, minimum.DblActNum - current.DblActNum);
        }
        // Target is stored on the matcher so that Matches can be passed as a PKFunc to IndexOf,
        // which picks a day whose excess equals it.
        matcher.Target = TelriRio2.Max(excess);
        if (matcher.Target > 0)
        {
            // 偏差最大的一天
            Int32 worstDay = TelriRio2.IndexOf<Int32>(excess, new PKFunc<Int32, Boolean>(matcher.Matches));
            foreach (LessonBundle bundle in bundles)
            {
                foreach (EnVCLessonAct act in bundle.GetLessonActs())
                {
                    EnVCLessonAct currentAct = ScheduleMng().AtEditSchedule.GetLessonActs()[act.AutoId];
                    // Only acts placed on the chosen day (TimeValue above 0) are reported, and the
                    // items take the AtEditSchedule act rather than the bundle's act.
                    if (currentAct.TimeValue > 0 && currentAct.Time.Day == worstDay)
                    {
                        items.Add(new DtFailedAndWarnItem()
                        {
                            Act = currentAct,
                            Cause = FailedAndWarnCause.Warn4Bumpy,
                            Level = matcher.Target
                        });
                        if (firstOnly)
                        {
                            return;
                        }
                    }
                }
            }
        }
        Int32 maxShortage = TelriRio2.Max(shortage);
        if (maxShortage > 0)
        {
            foreach (Int32 day in ScheduleMng().Solution.EachDay())
            {
                LessonsNum current = counts[day];
                LessonsNum minimum = minimums[day];
                // A short day itself contributes no acts here. Acts are listed from days where
                // some count exceeds its minimum, while days with every count at or below minimum
                // add nothing.
                if (current.AllActTimes > minimum.AllActTimes || current.SglActNum > minimum.SglActNum || current.DblActNum > minimum.DblActNum)
                {
                    foreach (LessonBundle bundle in bundles)
                    {
                        foreach (EnVCLessonAct act in bundle.GetLessonActs())
                        {
                            EnVCLessonAct currentAct = ScheduleMng().AtEditSchedule.GetLessonActs()[act.AutoId];
                            if (currentAct.TimeValue > 0 && currentAct.Time.Day == day)
                            {
                                items.Add(new DtFailedAndWarnItem()
                                {
                                    Act = currentAct,
                                    Cause = FailedAndWarnCause.Warn4Bumpy,
                                    Level = maxShortage
                                });
                                if (firstOnly)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same gap rule as Score's interval branch. A day with more than one act, or one
    /// fewer than minInterval days after the previous lesson day, turns each placed act on that day
    /// and on the previous lesson day into a warning. Level is acts minus one in the first case and
    /// minInterval minus the gap otherwise; for example, with minInterval 2 and acts on days 3 and
    /// 4, the gap is 0 and Level is 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckInterval(List<DtFailedAndWarnItem> items, LessonsNum[] counts, Int32 minInterval, Boolean firstOnly, params LessonBundle[] bundles)
    {
        // 记录上一次的课时出现的天
        Int32 lastDay = -1;
        // 逐日计算错误
        for (Int32 i = 0; i < 30; i++)
        {
            // 是否有课时
            if (counts[i].AllActTimes > 0)
            {
                // 与上一次课的间隔
                Int32 gap = i - lastDay - 1;
                // 当天课的次数
                Int32 times = counts[i].DblActNum + counts[i].SglActNum;
                // 一天做了两次课，不管与上次课的间隔有多久，都是报错
                // 或者是间隔时间不够了才插入警告
                if (times > 1 || (lastDay >= 0 && gap < minInterval))
                {
                    // 枚举寻求解释的课程
                    for (Int32 j = 0; j < bundles.Length; j++)
                    {
                        LessonBundle bundle = bundles[j];
                        // 枚举这个课程中的课时
                        foreach (EnVCLessonAct enVCLessonAct in bundle.GetLessonActs())
                        {
                            EnVCLessonAct currentAct = ScheduleMng().AtEditSchedule.GetLessonActs()[enVCLessonAct.AutoId];
                            if (currentAct.TimeValue > 0)
                            {
                                // 只计算当前天和当前天的前一个有课时的天上的课时
                                if (currentAct.Time.Day == i || currentAct.Time.Day == lastDay)
                                {
                                    DtFailedAndWarnItem warningItem = new DtFailedAndWarnItem()
                                    {
                                        Act = currentAct,
                                        Cause = FailedAndWarnCause.Warn4Bumpy
                                    };
                                    // 一天有两次课时按次数计级别，否则按间隔差值计级别
                                    warningItem.Level = (times > 1) ? times - 1 : minInterval - gap;
                                    items.Add(warningItem);
                                    // With firstOnly, the first matching act ends the whole scan,
                                    // not only the current day.
                                    if (firstOnly)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                // 记录本次课的天
                lastDay = i;
            }
        }
    }

    /// <summary>
    /// Takes params so CheckBalance can pass its three differences inline.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 MaxOf(params Int32[] values)
    {
        return TelriRio2.Max(values);
    }

    /// <summary>
    /// ScoreOriginal, ScoreMoved, ScoreGradeOriginal and ScoreGradeMoved all return Score
    /// unchanged. Build passes each one as the PKFunc of one of its four sums.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 ScoreOriginal(Values<ILessonScheduleInfo, LessonsNum[]> values)
    {
        return this.Score(values);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 ScoreMoved(Values<ILessonScheduleInfo, LessonsNum[]> values)
    {
        return this.Score(values);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 ScoreGradeOriginal(Values<ILessonScheduleInfo, LessonsNum[]> values)
    {
        return this.Score(values);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Int32 ScoreGradeMoved(Values<ILessonScheduleInfo, LessonsNum[]> values)
    {
        return this.Score(values);
    }

    /// <summary>
    /// Carries the value being searched for, so Matches can be passed as a one-argument PKFunc that
    /// compares each element with Target.
    /// </summary>
    private sealed class TargetMatcher
    {
        public Int32 Target;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Matches(Int32 value)
        {
            return value == Target;
        }
    }
}
