/*
 * Scores a lesson act's possible moves, ranks the scores, and reports changed, locked, failed and
 * warned acts from the schedule being edited. BuildActScoreMatrix reads AtEditSchedule, RuleData
 * and the start-time matrix from dataProviderRlnAndRule. For each squad of the moved act's lesson
 * it fills per-slot ActScore matrices, then merges them into one ActScoreAggregate per slot.
 * CompareRuleRank ranks a single aggregate using SumSquadTypeScore and SumOtherTypeScore.
 * GetChangedActs compares AtEditSchedule acts with LessonData acts by AutoId and feeds
 * GetScheduleTransient. GetFailedActList and GetWarnActList scan the edit schedule against rule,
 * meeting, teacher and classroom data, and InitLessonData rebuilds LessonData.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        /// <summary>
        /// 根据原课时活动生成调课操作相关的对象
        /// </summary>
        /// <param name="actOld"></param>
        /// <param name="newLesson"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DtOperation GetActOperation2(EnVCLessonActEgn actOld, EnVCLessonActEgn newLesson)
        {
            // An unplaced act gets the default VcTime, so the operation's From is default for it.
            VcTime oldTime = actOld.IsInSchedule ? actOld.Time : default(VcTime);
            var operation = new DtOperation();
            operation.Details = new List<DtOperationItem>();
            // The operation holds exactly one detail, which moves actOld from its old slot to the
            // slot held by newLesson.
            operation.Details.Add(new DtOperationItem() { Act = actOld, From = oldTime, To = newLesson.Time });
            return operation;
        }

        /// <summary>
        /// 获取原课时活动在为所有可用时间槽安插情况后的规则与冲突因子矩阵
        /// </summary>
        /// <param name="lessonAct">原课时活动</param>
        /// <param name="operations"> 用户调课时的操作记录 </param>
        /// <param name="IsPaiKe">是否要获取冲突因子</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal VcTimeMatrix<ActScoreAggregate> BuildActScoreMatrix
            (EnVCLessonAct lessonAct, bool IsPaiKe, VcTimeMatrix<DtOperation> operations)
        {
            // Placement state comes from the edit schedule's entry with the same AutoId, while
            // oldTime below takes its value from the passed lessonAct.
            EnVCLessonActEgn oldLessonAct = this.AtEditSchedule.GetAllLessonActDict()[lessonAct.AutoId];
            DataProviderRlnAndRule rnar = this.dataProviderRlnAndRule;
            VcTime oldTime = oldLessonAct.IsInSchedule ? lessonAct.Time : default(VcTime);
            // Holds one aggregate per slot, summed over every squad of the lesson; slots that no
            // squad fills stay null.
            var actFactors = new VcTimeMatrix<ActScoreAggregate>(Solution);
            //遍历原班级列表
            foreach (long squadId in oldLessonAct.Lesson.EachSquadId())
            {
                //原班级课表对象
                ADtSquadSchedule squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];
                //求原班级冲突因子
                var squadOldActScoreMatrix = new VcTimeMatrix<ActScore>(Solution);
                // First pass scores the act that currently starts at each slot in this squad, at
                // that same slot.
                foreach (var item in Solution.EachTimeValue())
                {
                    // With null operations every slot is scored; otherwise only slots the user has
                    // operated on, plus the original slot.
                    if (operations != null && operations[item] == null && item != oldTime.Value)
                        continue; //如果用户未对指定的时间槽操作过且该时间槽不是原时间槽则跳过本轮循环
                    var tempActFromSquadSchedule = squadSchedule.Matrix[item]; //获取临时时间槽上的课时活动
                    // The Time == item test scores a double act only at its start slot, because
                    // its second slot holds the same act with a different Time.
                    if (tempActFromSquadSchedule != null && tempActFromSquadSchedule.Time == item)
                    {
                        //计算得到原班级冲突因子(求法为：将本班级临时时间槽课时活动的规则因子与原班级所有课时活动的规则因子相加得到)
                        //首先还是获取临时时间槽课时活动的规则因子(深克隆一份)
                        var tc = RuleData.GetLessonRules()[tempActFromSquadSchedule.Lesson.AutoId].GetAllSourceScoreMatrix()[item].Clone();
                        if (tempActFromSquadSchedule.IsDblAct)//如果为双连课课时活动，则将原时间槽、原时间槽下一个时间槽的规则因子一起加入到因子中
                        {
                            //——————————此时tc为原班级临时时间槽课时活动的规则因子
                            tc.AddScore(RuleData.GetLessonRules()[tempActFromSquadSchedule.Lesson.AutoId].GetAllSourceScoreMatrix()[VcTime.GetNext(item)]);
                            //——————————此时tc为原班级临时时间槽课时活动的规则矩阵行
                            //再加上条件⑥，禁止安排双连课课时活动在某时间槽上
                            if (!rnar.DblLsnStartTimeMatrix[item]) tc.EstopScore += 1;
                        }
                        if (IsPaiKe)//如果需要获取冲突因子，则附加计算冲突因子
                        {
                            // Passing null excludes no act from the clash listing; a null result
                            // counts as zero clashes.
                            var actList = ListClashAct(tempActFromSquadSchedule, item, null);//获取与该临时安排时间槽课时活动相冲突的课时活动列表
                            tc.ClashNum = actList == null ? 0 : actList.Count;
                        }
                        squadOldActScoreMatrix[item] = tc;//保存到班级课时活动冲突规则矩阵行中
                    }
                }
                // The score of the whole slot at the original time from the first pass; null if
                // the act is unplaced.
                var oldAct = oldLessonAct.IsInSchedule ? squadOldActScoreMatrix[oldTime] : null;//获取班级原课时活动在班级课表主数组中原时间槽下的冲突规则矩阵

                //求班级新课时活动在指定时间槽上获取的冲突因子
                var squadNewActScoreMatrix = new VcTimeMatrix<ActScore>(Solution);
                // Second pass scores the moved act as if it were placed at each slot.
                foreach (var item in Solution.EachTimeValue())
                {
                    if (operations != null && operations[item] == null)
                        continue; //如果用户调课时未针对该时间槽操作过则略过本轮循环
                    var acttmp = squadSchedule.Matrix[item];//从当前课时活动对应班级主数组中获取课时活动类
                    // Slots held by an act of the same lesson get no time score, so the aggregate
                    // built later has none there.
                    if (acttmp != null && acttmp.LessonId == lessonAct.LessonId) continue;
                    //判断该班级主数组中课时活动是否为原班级课时活动，是则略过本轮循环
                    if (acttmp == null || !acttmp.IsPreSchedule && !acttmp.IsLocked)//如果主数组该时间槽未安排课时活动，或者安排的课时活动未预排且未锁定，则进行下列代码的执行
                    {
                        var tc = RuleData.GetLessonRules()[lessonAct.LessonId].GetAllSourceScoreMatrix()[item].Clone();//获取该新课时活动在第item个时间槽上的规则因子副本
                        if (lessonAct.IsDblAct)//如果新课时活动是双连课，他还需安排在下一个时间槽
                        {
                            // The next slot's score is added only when that slot is enabled, but
                            // the start-time Estop check runs either way.
                            if (Solution.TimeIsEnabled(VcTime.GetNext(item), false))  //如果下一个时间槽可用
                                //所以他的规则得分矩阵行需要加上下一个时间槽的规则得分
                                tc.AddScore(RuleData.GetLessonRules()[lessonAct.LessonId].GetAllSourceScoreMatrix()[VcTime.GetNext(item)]);
                            //条件⑥，禁止安排双连课课时活动在某时间槽上
                            if (!rnar.DblLsnStartTimeMatrix[item]) tc.EstopScore += 1;
                        }
                        if (IsPaiKe)
                        {
                            // When the slot is occupied, that occupant is excluded from the clash
                            // listing, because the move would swap it out.
                            RBTreeSet20<long> oldgrpactset = null;
                            if (squadSchedule.Matrix[item] != null)
                            {
                                oldgrpactset = new RBTreeSet20<long>();
                                oldgrpactset.Add(squadSchedule.Matrix[item].AutoId);
                            }
                            var actList = ListClashAct(lessonAct, item, oldgrpactset);//获取与该临时安排时间槽课时活动相冲突的课时活动列表
                            tc.ClashNum = actList == null ? 0 : actList.Count;
                        }
                        squadNewActScoreMatrix[item] = tc;
                    }
                }

                // The moved act is excluded when the displaced act's clashes at the old slot are
                // listed, since the two would trade places.
                var hsset = new RBTreeSet20<long>();
                hsset.Add(lessonAct.AutoId);//计算冲突时排除该课时活动
                var theOldActScoreMatrixInOldTime = new VcTimeMatrix<ActScore>(Solution);
                // Third pass runs only when the moved act had a time. It scores each movable
                // occupant as if it were swapped into the original slot.
                if (oldTime != default(VcTime))
                {
                    foreach (int item in Solution.EachTimeValue())
                    {
                        if (operations != null && operations[item] == null)
                            continue; //如果用户未针对该时间槽操作过则跳过本轮循环
                        var acttmp = squadSchedule.Matrix[item];//从当前课时活动对应班级主数组中获取课时活动类
                        if (acttmp == null || acttmp.Time != item)
                            continue;//如果主数组当前时间槽上没有安排课时活动或者主数组当前安排的课时活动的时间与当前时间槽对不上那么也跳过本轮循环
                        if (acttmp.LessonId == lessonAct.LessonId || acttmp.IsPreSchedule || acttmp.IsLocked)
                            continue;//如果主数组当前安排的课时活动与原课时活动同属一个课程，或者为预排、已锁定，也跳过本轮循环
                        // The score is read at oldTime but stored under item, so the entry is
                        // keyed by where the occupant sits now.
                        var tc = RuleData.GetLessonRules()[acttmp.LessonId].GetAllSourceScoreMatrix()[oldTime].Clone();//获取该时间槽上的课时活动在原时间槽上的规则因子副本
                        if (acttmp.IsDblAct)//如果该课时活动是双连课，他还需安排在下一个时间槽
                        {
                            if (Solution.TimeIsEnabled(oldTime.GetNext(), false)) //如果下一个时间槽可用
                                //他的规则得分矩阵行需要加上下一个时间槽的规则得分
                                tc.AddScore(RuleData.GetLessonRules()[acttmp.Lesson.AutoId].GetAllSourceScoreMatrix()[oldTime.GetNext()]);
                            //再加上条件⑥，禁止安排双连课课时活动在某时间槽上
                            if (!rnar.DblLsnStartTimeMatrix[oldTime]) tc.EstopScore += 1;
                        }
                        if (IsPaiKe)
                        {
                            var actList = ListClashAct(acttmp, oldTime.Value, hsset);//获取与该临时安排时间槽课时活动相冲突的课时活动列表
                            tc.ClashNum = actList == null ? 0 : actList.Count;
                        }
                        theOldActScoreMatrixInOldTime[item] = tc;//保存到该时间槽课时活动在原时间槽上的因子矩阵中
                    }
                }

                // Final pass builds one aggregate per slot for this squad; the original slot never
                // gets one.
                foreach (var item in Solution.EachTimeValue())
                {
                    if (operations != null && operations[item] == null)
                        continue;//如果用户未针对该时间槽操作过则跳过本轮循环（判断）
                    if (item == oldTime.Value) continue;//如果用户调入的时间槽就是原时间槽，则跳过本轮循环
                    var acttmp = squadSchedule.Matrix[item];//从当前课时活动对应班级主数组中获取课时活动类
                    // An aggregate is built for an empty slot or for a movable occupant from
                    // another lesson that starts here; a double act's second slot is left out.
                    if (acttmp == null || !acttmp.IsPreSchedule && !acttmp.IsLocked && acttmp.LessonId != lessonAct.LessonId && acttmp.Time == item)
                    //【判断】如果1.主数组未安排课时活动，或2.安排的课时活动非预排、未锁定、与原课时活动不属于同一课程且起始于本时间槽，则计算该时间槽的因子
                    {
                        var clsObject = new ActScoreAggregate();
                        // The same oldAct score is shared by every slot's aggregate in this squad.
                        clsObject.SquadActScore = oldAct;//保存原班级因子矩阵行
                        // Any of these three matrices may hold null for this slot, and the
                        // aggregate then carries null for that part.
                        clsObject.SetDayScore(squadOldActScoreMatrix[item]);//保存班级基本课时活动或者双连课前置时间槽课时为原班级课时活动时因子矩阵行
                        clsObject.SetTimeScore(squadNewActScoreMatrix[item]);//保存班级新课时活动安排在指定时间槽上的因子
                        clsObject.SetShareScore(theOldActScoreMatrixInOldTime[item]);//保存该时间槽上的课时活动安排在原时间槽上的因子
                        if (acttmp != null && acttmp.IsDblAct && acttmp.Time == item && Solution.TimeIsEnabled(VcTime.GetNext(item), false))//如果主数组上的课时活动是双连课时活动则
                            clsObject.GetDayScore().AddScore(squadOldActScoreMatrix[VcTime.GetNext(item)]);
                        //班级因子矩阵中对应的规则树把因子主数组下一个时间槽的对应因子加上
                        if (actFactors[item] == null) actFactors[item] = clsObject;//如果该时间槽上没有因子矩阵则直接赋值三元组元素给他
                        else actFactors[item].Add(clsObject);//如果可以找到该因子矩阵，则把三元组加入到组中
                    }
                }
            }
            return actFactors;
        }

        /// <summary>
        /// 比较两个班级因子矩阵得分
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AbsRule CompareRuleRank(ActScoreAggregate aggregate)
        {
            // 比对“停课检测”检测到的有多少停课冲突的班级，较少的为最优
            int times1 = 0;
            // Side one is the squad and day scores and side two the time and share scores. Each
            // non-null score adds its EstopScore when that is positive, adds 1 when it only has
            // clashes, and adds 0 otherwise.
            if (aggregate.SquadActScore != null)
                if (aggregate.SquadActScore.EstopScore > 0 || aggregate.SquadActScore.ClashNum > 0)
                    times1 += aggregate.SquadActScore.EstopScore > 0 ? aggregate.SquadActScore.EstopScore : 1;
            if (aggregate.GetDayScore() != null)
                if (aggregate.GetDayScore().EstopScore > 0 || aggregate.GetDayScore().ClashNum > 0)
                    times1 += aggregate.GetDayScore().EstopScore > 0 ? aggregate.GetDayScore().EstopScore : 1;
            // times2 is counted the same way from the time score and the share score.
            int times2 = 0;
            if (aggregate.GetTimeScore() != null)
                if (aggregate.GetTimeScore().EstopScore > 0 || aggregate.GetTimeScore().ClashNum > 0)
                    times2 += aggregate.GetTimeScore().EstopScore > 0 ? aggregate.GetTimeScore().EstopScore : 1;
            if (aggregate.GetShareScore() != null)
                if (aggregate.GetShareScore().EstopScore > 0 || aggregate.GetShareScore().ClashNum > 0)
                    times2 += aggregate.GetShareScore().EstopScore > 0 ? aggregate.GetShareScore().EstopScore : 1;
            // Hard conflicts decide first, and soft scores are only compared when both counts are
            // zero or equal. For example, a squad score with EstopScore 2 plus a day score with
            // only clashes gives times1 = 2 + 1 = 3. The result is Best when the first side has
            // more hard conflicts and Estop when the second side has more.
            if (times1 > 0 || times2 > 0)
                if (times1 != times2)
                    return times1 > times2 ? AbsRule.Best : AbsRule.Estop;
            // Each side is weighted with an Ill hit costing four times a Fine or Best hit. For
            // example, one Ill and two Fine give -4 + 2 = -2. Best adds with the same weight as
            // Fine.
            int score1 = -this.SumSquadTypeScore(aggregate, AbsRule.Ill) * 4 + this.SumSquadTypeScore(aggregate, AbsRule.Fine) + this.SumSquadTypeScore(aggregate, AbsRule.Best);
            // For example, side one with one Ill gives score1 = -4, and side two with two Fine
            // gives score2 = 2, so the result is Fine.
            int score2 = -this.SumOtherTypeScore(aggregate, AbsRule.Ill) * 4 + this.SumOtherTypeScore(aggregate, AbsRule.Fine) + this.SumOtherTypeScore(aggregate, AbsRule.Best);
            // Common means both sides tie on hard conflicts and on weighted rule score.
            if (score1 == score2)
                return AbsRule.Common;
            // Fine when the time and share side scores higher, Ill when the squad and day side
            // does.
            return score2 > score1 ? AbsRule.Fine : AbsRule.Ill;
        }

        /// <summary>
        /// Adds the rule-type count of the squad score and the day score, skipping nulls; gives 0
        /// when both are null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SumSquadTypeScore(ActScoreAggregate aggregate, AbsRule rule)
        {
            int num = 0;
            if (aggregate.SquadActScore != null)
                num += aggregate.SquadActScore.GetTypeScore(rule);
            if (aggregate.GetDayScore() != null)
                num += aggregate.GetDayScore().GetTypeScore(rule);
            return num;
        }

        /// <summary>
        /// Mirrors SumSquadTypeScore over the time score and the share score.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SumOtherTypeScore(ActScoreAggregate aggregate, AbsRule rule)
        {
            int num = 0;
            if (aggregate.GetTimeScore() != null)
                num += aggregate.GetTimeScore().GetTypeScore(rule);
            if (aggregate.GetShareScore() != null)
                num += aggregate.GetShareScore().GetTypeScore(rule);
            return num;
        }

        /// <summary>
        /// 获取班级因子矩阵中的冲突
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SumClashCount(ActScoreAggregate aggregate)
        {
            // Only the squad and day clash counts are summed here, so time and share clashes do
            // not show in this total.
            int num = 0;
            if (aggregate.SquadActScore != null)
                num += aggregate.SquadActScore.ClashNum;
            if (aggregate.GetDayScore() != null)
                num += aggregate.GetDayScore().ClashNum;
            return num;
        }

        /// <summary>
        /// 获取所有已调整课时活动的临时版本
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalnoVia.MINEREX.Model.DtScheduleTransient GetScheduleTransient()
        {
            // Each changed act's listed fields are copied into a new model act, so the result
            // holds no schedule entries.
            var tParam = new CalnoVia.MINEREX.Model.DtScheduleTransient();
            tParam.ActList = new List<CalnoVia.MINEREX.Model.EnVCLessonAct>();
            // GetChangedActs may reset TimeValue and IsLocked on some acts before they are copied
            // here.
            foreach (var egn in this.GetChangedActs())
            {
                var act = new CalnoVia.MINEREX.Model.EnVCLessonAct()
                {
                    AutoId = egn.AutoId,
                    IsPreSchedule = egn.IsPreSchedule,
                    IsDblAct = egn.IsDblAct,
                    IsLocked = egn.IsLocked,
                    LessonId = egn.LessonId,
                    SolutionId = egn.SolutionId,
                    TimeValue = egn.TimeValue,
                };
                tParam.ActList.Add(act);
            }
            return tParam;
        }

        /// <summary>
        /// 获取调整过的课时活动列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IList<EnVCLessonActEgn> GetChangedActs()
        {
            var list = new List<EnVCLessonActEgn>();
            // Each edit-schedule act is matched by AutoId to the loaded act and listed when its
            // time or its lock state differs.
            foreach (var egn in this.AtEditSchedule.GetAllLessonActDict().Values)
            {
                var act = this.LessonData.GetLessonActDict()[egn.AutoId];
                if (egn.Time != act.Time || egn.IsLocked != act.IsLocked)
                    list.Add(egn);
                else if (!egn.IsInSchedule && Solution.TimeIsEnabled(egn.Time, false))
                {
                    egn.TimeValue = 0;
                    egn.IsLocked = false;
                    list.Add(egn);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取所有计算规则来源（含双连课未安插判断）
        /// </summary>
        /// <param name="lessonAct"></param>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<VcLsnActRuleSourceItem> ListRuleSource(EnVCLessonAct lessonAct)
        {
            var actFromSchedule = this.AtEditSchedule.GetAllLessonActDict()[lessonAct.AutoId];
            // Throws when the act is not placed in the edit schedule.
            if (!actFromSchedule.IsInSchedule)
                throw new Exception("原始课时活动不在课表中！");
            if (lessonAct.IsDblAct)
            {
                // For a double act, the rule sources of its start slot and of its next slot are
                // merged.
                var srcList1 = new List<VcLsnActRuleSourceItem>(RuleData.GetLessonRules()[lessonAct.LessonId].GetRuleSourcesMatrix()[lessonAct.Time]);
                var srcList2 = new List<VcLsnActRuleSourceItem>(RuleData.GetLessonRules()[lessonAct.LessonId].GetRuleSourcesMatrix()[lessonAct.Time.GetNext()]);
                // Both slots must list the same rule entities in the same order; otherwise this
                // throws.
                if (srcList1.Count != srcList2.Count)
                    throw new Exception("双连课时活动某个时间槽的规则矩阵项异常！");
                var srcList = new List<VcLsnActRuleSourceItem>();
                // A forbidden start slot adds an Estop entry at the head of the list, but only
                // when ValueNoDay is below 40.
                if (!this.dataProviderRlnAndRule.DblLsnStartTimeMatrix[lessonAct.Time])
                    if (lessonAct.Time.ValueNoDay < 40)
                        srcList.Add(new VcLsnActRuleSourceItem() { Rule = AbsRule.Estop, RuleEntity = new DblLsnStartTimeError() { SolutionId = this.Solution.AutoId } });
                for (int j = 0; j < srcList1.Count; j++)
                {
                    if (!ReferenceEquals(srcList1[j].RuleEntity, srcList2[j].RuleEntity))
                        throw new Exception("双连课时活动某个时间槽的规则矩阵项异常！");
                    // Each entity is listed once. A second entry from the next slot is added only
                    // if its rule differs: entity A at Fine then Ill gives two entries, and Fine
                    // then Fine gives one.
                    srcList.Add(srcList1[j]);
                    if (srcList1[j].Rule != srcList2[j].Rule)
                        srcList.Add(srcList2[j]);
                }
                return new List<VcLsnActRuleSourceItem>(srcList);
            }
            else
            {
                var srcList1 = new List<VcLsnActRuleSourceItem>(RuleData.GetLessonRules()[lessonAct.LessonId].GetRuleSourcesMatrix()[lessonAct.Time]);
                // A single act returns a copy of the sources at its one slot.
                return new List<VcLsnActRuleSourceItem>(srcList1);
            }
        }

        /// <summary>
        /// 获取所有已锁定的课时活动
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<EnVCLessonActEgn> GetLockedActs()
        {
            // Returns clones, so callers cannot change the schedule's entries.
            IList<EnVCLessonActEgn> result = this.GetLockedInScheduleActs();
            var list = new List<EnVCLessonActEgn>();
            foreach (var egn in result)
                list.Add(egn.Clone());
            return list;
        }

        /// <summary>
        /// 获取所有已安排且已锁定的课时活动
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IList<EnVCLessonActEgn> GetLockedInScheduleActs()
        {
            var list = new List<EnVCLessonActEgn>();
            foreach (var egn in this.AtEditSchedule.GetAllLessonActDict().Values)
            {
                // Only acts that are both placed and locked are returned; locked but unplaced acts
                // are left out.
                if (egn.IsInSchedule && egn.IsLocked)
                    list.Add(egn);
            }
            return list;
        }

        /// <summary>
        /// 获取所有未安排或者停课课时活动
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<DtFailedAndWarnItem> GetFailedActList()
        {
            // hashSet keeps each act in at most one of the first three causes, in priority order:
            // unplaced, then forbidden double start, then Estop rule.
            var hashSet = new RBTreeSet20<long>();
            var list = new List<DtFailedAndWarnItem>();
            foreach (var egn in this.AtEditSchedule.GetAllLessonActDict().Values)
            {
                if (!egn.IsInSchedule && !hashSet.Contains(egn.AutoId))
                {
                    list.Add(new DtFailedAndWarnItem()
                    {
                        Act = egn,
                        Cause = FailedAndWarnCause.IsTimeVoid
                    });
                    hashSet.Add(egn.AutoId);
                }
            }
            foreach (var act in this.AtEditSchedule.GetAllLessonActDict().Values)
                if (act.IsInSchedule && act.IsDblAct && !act.IsPreSchedule && !hashSet.Contains(act.AutoId) && !this.dataProviderRlnAndRule.DblLsnStartTimeMatrix[act.Time])
                    if (act.Time.ValueNoDay < 40)
                    {
                        list.Add(new DtFailedAndWarnItem() { Act = act, Cause = FailedAndWarnCause.BreachDblLsnStartTime });
                        hashSet.Add(act.AutoId);
                    }

            foreach (var egn in this.AtEditSchedule.GetAllLessonActDict().Values)
                if (egn.IsInSchedule && !egn.IsPreSchedule && !hashSet.Contains(egn.AutoId))
                {
                    // The rule is read only at the act's start slot, and only Estop is reported
                    // here.
                    AbsRule absRule = RuleData.GetLessonRules()[egn.LessonId].GetRuleMatrix()[egn.Time];
                    if (absRule == AbsRule.Estop)
                    {
                        list.Add(new DtFailedAndWarnItem() { Act = egn, Cause = FailedAndWarnCause.BreachAbsRule });
                        hashSet.Add(egn.AutoId);
                    }
                }

            // Meeting clashes ignore hashSet, so an act already reported above can appear again.
            foreach (EnVCLessonActEgn enVCLessonActV in this.AtEditSchedule.GetAllLessonActDict().Values)
            {
                VcTime key1 = enVCLessonActV.Time;
                HashSet20<EntityIdf> entitys;
                // At most one meeting item is added per slot because of the break, and a double
                // act also checks its second slot, giving up to two items.
                if (LessonData.GetMeetingDict().TryGetValue(key1, out entitys))
                {
                    foreach (ISlnEntity entity in LessonData.LessonsDict()[enVCLessonActV.LessonId].EachEntitys)
                    {
                        if (entitys.Contains(new EntityIdf(entity)))
                        {
                            list.Add(new DtFailedAndWarnItem() { Entity = new EntityIdf(entity), Act = enVCLessonActV, Cause = FailedAndWarnCause.ClashByMeeting });
                            break;
                        }
                    }
                }
                if (enVCLessonActV.IsDblAct)
                {
                    VcTime key2 = enVCLessonActV.Time.GetNext();
                    if (LessonData.GetMeetingDict().TryGetValue(key2, out entitys))
                    {
                        foreach (ISlnEntity entity in LessonData.LessonsDict()[enVCLessonActV.LessonId].EachEntitys)
                        {
                            if (entitys.Contains(new EntityIdf(entity)))
                            {
                                list.Add(new DtFailedAndWarnItem() { Entity = new EntityIdf(entity), Act = enVCLessonActV, Cause = FailedAndWarnCause.ClashByMeeting });
                                break;
                            }
                        }
                    }
                }
            }

            // For each slot, finds teachers and classrooms used by two or more placed acts
            // covering that slot, whether the slot is a start slot or a double act's second slot.
            foreach (int item in Solution.EachTimeValue())
            {
                var hashSet2 = new RBTreeSet20<string>();
                var hashSet3 = new RBTreeSet20<string>();
                var hashSet4 = new RBTreeSet20<string>();
                var hashSet5 = new RBTreeSet20<string>();
                foreach (EnVCLessonActEgn enVCLessonActV in this.AtEditSchedule.GetAllLessonActDict().Values)
                {
                    if (!enVCLessonActV.IsInSchedule || (enVCLessonActV.Time != item && (!enVCLessonActV.IsDblAct || enVCLessonActV.Time.GetNext() != item))) continue;
                    LessonManager enVCLessonV = LessonData.LessonsDict()[enVCLessonActV.LessonId];
                    var hashSet6 = new RBTreeSet20<string>(enVCLessonV.GetChecker().GetClassrooms());
                    // The intersection is taken before the union, so only repeats are collected.
                    // For example, act A in room R1 and then act B in R1 and R2 give a repeat set
                    // of {R1}.
                    hashSet6.IntersectWith(hashSet3);
                    hashSet5.UnionWith(hashSet6);
                    hashSet3.UnionWith(enVCLessonV.GetChecker().GetClassrooms());
                    var hashSet7 = new RBTreeSet20<string>(enVCLessonV.GetChecker().GetTeachers());
                    hashSet7.IntersectWith(hashSet2);
                    hashSet4.UnionWith(hashSet7);
                    hashSet2.UnionWith(enVCLessonV.GetChecker().GetTeachers());
                }
                if (hashSet4.Count > 0)
                    foreach (string theTeacher in hashSet4)
                    {
                        // Every act using the repeated teacher at this slot gets its own
                        // ClashByTeacher item.
                        var list5 = new List<DtFailedAndWarnItem>();
                        foreach (EnVCLessonActEgn enVCLessonActV in this.AtEditSchedule.GetAllLessonActDict().Values)
                        {
                            if (!enVCLessonActV.IsInSchedule || (enVCLessonActV.Time != item && (!enVCLessonActV.IsDblAct || enVCLessonActV.Time.GetNext() != item))) continue;
                            LessonManager enVCLessonV = LessonData.LessonsDict()[enVCLessonActV.LessonId];
                            if (enVCLessonV.GetChecker().GetTeachers().Contains(theTeacher))
                                list5.Add(new DtFailedAndWarnItem() { Act = enVCLessonActV, Cause = FailedAndWarnCause.ClashByTeacher });
                        }
                        bool isForgivable = list5.Count(w => w.Cause == FailedAndWarnCause.None) == 0;
                        // A clash between exactly two acts is dropped when their OddEvenWeek
                        // values differ and they match in IsDblAct, along with the last test on
                        // this line.
                        if (isForgivable && list5.Count == 2 && list5.GroupBy(g => g.Act.OddEvenWeek).Count() == 2 && list5.GroupBy(g => g.Act.IsDblAct).Count() == 1 && list5.GroupBy(g => Math.Abs(g.Act.Time.ValueNoDay - g.Act.Time.ValueNoDay)).Count() == 1) list5.Clear();
                        list.AddRange(list5);
                    }
                if (hashSet5.Count > 0)
                    foreach (string theClassroom in hashSet5)
                    {
                        // Classroom clashes follow the same per-slot steps and the same two-act
                        // pairing rule as teacher clashes.
                        var list6 = new List<DtFailedAndWarnItem>();
                        foreach (EnVCLessonActEgn enVCLessonActV in this.AtEditSchedule.GetAllLessonActDict().Values)
                        {
                            if (!enVCLessonActV.IsInSchedule || (enVCLessonActV.Time != item && (!enVCLessonActV.IsDblAct || enVCLessonActV.Time.GetNext() != item))) continue;
                            LessonManager enVCLessonV = LessonData.LessonsDict()[enVCLessonActV.LessonId];
                            if (enVCLessonV.GetChecker().GetClassrooms().Contains(theClassroom))
                                list6.Add(new DtFailedAndWarnItem() { Act = enVCLessonActV, Cause = FailedAndWarnCause.ClashByClassroom });
                        }
                        bool isForgivable = list6.Count(w => w.Cause == FailedAndWarnCause.None) == 0;
                        if (isForgivable && list6.Count == 2 && list6.GroupBy(g => g.Act.OddEvenWeek).Count() == 2 && list6.GroupBy(g => g.Act.IsDblAct).Count() == 1 && list6.GroupBy(g => Math.Abs(g.Act.Time.ValueNoDay - g.Act.Time.ValueNoDay)).Count() == 1) list6.Clear();
                        list.AddRange(list6);
                    }
            }
            // Every item's Act is replaced by a clone, the meeting and clash items included, so
            // the result holds no schedule entries.
            foreach (var result in list)
            {
                result.Act = result.Act.Clone();
            }
            return list;
        }

        /// <summary>
        /// 获取所有警告课时活动
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<DtFailedAndWarnItem> GetWarnActList()
        {
            // Warnings combine the conflict checker items, the failure collector items and placed
            // acts that sit on an Ill rule slot.
            var w1 = new ScheduleConflictChecker(this);
            // The checker's list is appended to in place, and the failure collector's items are
            // added to it.
            var list = w1.GetFailedAndWarnItems();
            var w3 = new ScheduleFailureCollector(this);
            foreach (var item in w3.GetFailedItems())
                list.Add(item);
            // Items are not deduplicated, so one act can appear in several sources.
            foreach (var egn in this.AtEditSchedule.GetAllLessonActDict().Values)
                if (egn.IsInSchedule && !egn.IsPreSchedule)
                {
                    // Only acts whose start slot has an Ill rule are added here, and preplaced
                    // acts are skipped.
                    var absRule = RuleData.GetLessonRules()[egn.LessonId].GetRuleMatrix()[egn.Time];
                    if (absRule == AbsRule.Ill)
                        list.Add(new DtFailedAndWarnItem() { Act = egn, Cause = FailedAndWarnCause.Warn4AbsRule });
                }
            return list;
        }

        /// <summary>
        /// 加载课时活动
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitLessonData()
        {
            // All four collections are cleared first, so a reload does not leave entries from
            // earlier data.
            this.LessonData.Lessons().Clear();
            this.LessonData.LessonsDict().Clear();
            this.LessonData.GetLessonActDict().Clear();
            this.LessonData.GetEntityLessonsDict().Clear();
            foreach (EnVCLesson enVCLesson in dataProviderLesson.Data.LessonList)
                this.LessonData.Lessons().Add(this.CreateLessonManager(enVCLesson));
            // The lookup by AutoId is filled only after every manager has been created from the
            // lesson list.
            foreach (LessonManager lms in this.LessonData.Lessons())
                this.LessonData.LessonsDict().Add(lms.Lesson.AutoId, lms);
            // The act, entity and meeting dictionaries are built in this order after both lesson
            // collections are filled.
            this.BuildLessonActDict(false);
            this.BuildEntityLessonsDict();
            this.BuildMeetingDict();
            return;
        }
    }
}
