/*
 * Defines small nested holder classes for ScheduleMngImplV4. Each stores one captured value (a
 * custom act, a time, a squad id, a lesson or an act) and exposes a match method that works as a
 * filter over lesson acts, custom acts, lessons or pre-schedules. Some holders point to another
 * holder, so a LessonPreScheduleContext reaches its act through SquadFilter.TextFilter.act, and
 * every link in that chain must be assigned before its match method runs. The static VcCommonLogic
 * class adds shared helpers: it orders acts by pre-schedule and lock status, builds a time matrix
 * of scheduled acts, combines AbsRule values and validates entities. Two plain item classes carry
 * clash and rule source records.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX4.ScheduleMng {
    public partial class ScheduleMngImplV4 {
        /// <summary>
        /// Delegate that takes an operation and its kind and returns a DtOperation.
        /// </summary>
        public delegate CalnoVia.MINEREX5.ScheduleMng.DtOperation MathRuleDele(CalnoVia.MINEREX5.ScheduleMng.DtOperation operation, CalnoVia.MINEREX5.ScheduleMng.DtOperationKind operationKind);
        /// <summary>
        /// Groups an act id, its current time slot, a countdown event and a time matrix of
        /// operations into one value.
        /// </summary>
        private struct ActVCTime
        {
            public long actId;
            public VcTime vcTimeCurrent;
            public CountdownEvent countdownEvent;
            public VcTimeMatrix<CalnoVia.MINEREX5.ScheduleMng.DtOperation> TimeMatrix;
        }
        /// <summary>
        /// Matches the lesson act whose AutoId equals the custom act's ActId; custom must be set
        /// first.
        /// </summary>
        private sealed class CustomActIdFilter
        {
            public EnVCCustomAct custom;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCustomActId(EnVCLessonActEgn item)
            {
                return item.AutoId == this.custom.ActId;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CustomActIdFilter()
            {
            }
        }
        /// <summary>
        /// Compares in the other direction: it matches the custom act whose AutoId equals the
        /// lesson act's CustomId.
        /// </summary>
        private sealed class ClassroomActFilter
        {
            public EnVCLessonAct act;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesLessonCustom(EnVCCustomAct item)
            {
                return item.AutoId == this.act.CustomId;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassroomActFilter()
            {
            }
        }
        /// <summary>
        /// Uses the same AutoId-to-ActId test as CustomActIdFilter.
        /// </summary>
        private sealed class ClassroomCustomHolder
        {
            public EnVCCustomAct custom;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCustomActKey(EnVCLessonActEgn item)
            {
                return item.AutoId == this.custom.ActId;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassroomCustomHolder()
            {
            }
        }
        /// <summary>
        /// Uses the same AutoId-to-ActId test, with the captured custom act held in a field named
        /// item.
        /// </summary>
        private sealed class CustomActFilter2
        {
            public EnVCCustomAct item;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCustomActAct(EnVCLessonActEgn c)
            {
                return c.AutoId == this.item.ActId;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CustomActFilter2()
            {
            }
        }
        /// <summary>
        /// Matches acts whose TimeValue equals the captured slot's Value; TimeValuePredicate is a
        /// field for a predicate of the same shape.
        /// </summary>
        private sealed class ActTimeContext
        {
            public VcTime vcTime;
            public PKFunc<EnVCLessonActEgn, bool> TimeValuePredicate;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesTimeValue(EnVCLessonActEgn item)
            {
                return item.TimeValue == this.vcTime.Value;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ActTimeContext()
            {
            }
        }
        private sealed class ActSquadContext
        {
            public EnVCLessonActEgn act;
            public PKFunc<string, bool> TextPredicate;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StartsWithTimeValue(string item)
            {
                // The trailing underscore anchors the whole value, so for TimeValue 1 the key
                // "1_3" matches but "12_3" does not.
                return item.StartsWith(this.act.TimeValue + "_");
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ActSquadContext()
            {
            }
        }
        /// <summary>
        /// Matches lessons whose ExSquadIdList contains squadid; TextFilter links to the context
        /// that holds the act.
        /// </summary>
        private sealed class SquadLessonContext
        {
            public long squadid;
            public ScheduleMngImplV4.ActSquadContext TextFilter;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasSquadId(EnVCLesson item)
            {
                return item.ExSquadIdList.Contains(this.squadid);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SquadLessonContext()
            {
            }
        }
        private sealed class LessonPreScheduleContext
        {
            public EnVCLesson lesson;
            public ScheduleMngImplV4.SquadLessonContext SquadFilter;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesPreSchedule(EnVCPreSchedule item)
            {
                // With a positive GradeLessonId, the pre-schedule is keyed by grade lesson.
                // Otherwise LessonId is compared with the lesson's effective id, which is
                // AssemblageId when positive and AutoId otherwise. Example: a lesson with
                // AssemblageId 0 and AutoId 7 matches a pre-schedule with GradeLessonId 0 and
                // LessonId 7.
                if (item.GradeLessonId > 0 ? item.GradeLessonId == this.lesson.GradeLessonId : (this.lesson.AssemblageId > 0 ? this.lesson.AssemblageId : this.lesson.AutoId) == item.LessonId)
                {
                    // After a match, the method only returns true when the lesson differs from the
                    // chained act's own lesson, compared with the same kind of key, so
                    // pre-schedules of the act's own lesson are left out.
                    if (item.GradeLessonId <= 0)
                    {
                        return (this.lesson.AssemblageId > 0 ? this.lesson.AssemblageId : this.lesson.AutoId) != (this.SquadFilter.TextFilter.act.Lesson.AssemblageId > 0 ? this.SquadFilter.TextFilter.act.Lesson.AssemblageId : this.SquadFilter.TextFilter.act.Lesson.AutoId);
                    }
                    return item.GradeLessonId != this.SquadFilter.TextFilter.act.Lesson.GradeLessonId;
                }
                return false;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LessonPreScheduleContext()
            {
            }
        }
        /// <summary>
        /// Passes every act except the one whose AutoId equals the captured act's AutoId.
        /// </summary>
        private sealed class ClashActContext
        {
            public EnVCLessonAct enVCLessonAct;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ExcludesAct(EnVCLessonActEgn item)
            {
                return item.AutoId != this.enVCLessonAct.AutoId;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClashActContext()
            {
            }
        }
        private sealed class SameSlotActFilter
        {
            public EnVCLessonActEgn enVCLessonActEgn4;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSameSlotConflict(EnVCLessonActEgn item)
            {
                // To count as a conflict, the item must share the time value and Squad1Id and have
                // a different AutoId. Its week pattern must be neither every week nor the
                // reference's pattern. Only then is the result true, and only when both have the
                // same IsDblAct value.
                if (item.TimeValue != this.enVCLessonActEgn4.TimeValue || item.Lesson.Squad1Id != this.enVCLessonActEgn4.Lesson.Squad1Id || item.AutoId == this.enVCLessonActEgn4.AutoId || item.OddEvenWeek == TimeOddEven.EveryWeek || item.OddEvenWeek == this.enVCLessonActEgn4.OddEvenWeek)
                {
                    return false;
                }
                return item.IsDblAct == this.enVCLessonActEgn4.IsDblAct;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SameSlotActFilter()
            {
            }
        }
        private sealed class SameSlotDblActFilter
        {
            public EnVCLessonActEgn enVCLessonActEgn4;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSameSlotDblConflict(EnVCLessonActEgn item)
            {
                // Applies exactly the same conditions as SameSlotActFilter.IsSameSlotConflict.
                if (item.TimeValue != this.enVCLessonActEgn4.TimeValue || item.Lesson.Squad1Id != this.enVCLessonActEgn4.Lesson.Squad1Id || item.AutoId == this.enVCLessonActEgn4.AutoId || item.OddEvenWeek == TimeOddEven.EveryWeek || item.OddEvenWeek == this.enVCLessonActEgn4.OddEvenWeek)
                {
                    return false;
                }
                return item.IsDblAct == this.enVCLessonActEgn4.IsDblAct;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SameSlotDblActFilter()
            {
            }
        }
        private sealed class CurrentTimeFilter
        {
            public VcTime current;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCurrentTime(EnVCLessonActEgn item)
            {
                // Compares the act's Time with the captured slot using the == operator of VcTime.
                return item.Time == this.current;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MatchesCurrentSlot(EnVCLessonActEgn item)
            {
                // Performs the same test as MatchesCurrentTime.
                return item.Time == this.current;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CurrentTimeFilter()
            {
            }
        }
    }
}

namespace CalnoVia.MINEREX4.ScheduleMng
{
	/// <summary>
	/// Static helpers shared by the schedule logic.
	/// </summary>
	public static class VcCommonLogic
	{
        /// <summary>
        /// Yields acts lazily in three passes: first pre-scheduled acts, then locked acts that are
        /// not pre-scheduled, then all remaining acts. The three groups are disjoint and together
        /// cover every act, so each act is yielded once. Because values is enumerated three times,
        /// it must give the same sequence on each pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> EachActByLevel<T>(IEnumerable<T> values) where T : EnVCLessonAct
        {
            foreach (T PreScheduleCurrent in values)
            {
                if (PreScheduleCurrent.IsPreSchedule)
                {
                    yield return PreScheduleCurrent;
                }
            }
            foreach (T UnlockedCurrent in values)
            {
                if (!UnlockedCurrent.IsPreSchedule && UnlockedCurrent.IsLocked)
                {
                    yield return UnlockedCurrent;
                }
            }
            foreach (T LockedCurrent in values)
            {
                if (LockedCurrent.IsPreSchedule || LockedCurrent.IsLocked)
                {
                }
                else
                {
                    yield return LockedCurrent;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static VcTimeMatrix<IList<EnVCLessonActEgn>> ActListToSchedule(VcSolution solution, IList<EnVCLessonActEgn> actList)
        {
            // All slots start null; a list is created the first time an act lands in a slot.
            VcTimeMatrix<IList<EnVCLessonActEgn>> timeMatrix = new VcTimeMatrix<IList<EnVCLessonActEgn>>(solution);
            foreach (var act in actList)
            {
                // Acts that are not in the schedule are left out of the matrix.
                if (act.IsInSchedule)
                {
                    VcTime vcTime = act.Time;
                    if (timeMatrix[vcTime] == null) timeMatrix[vcTime] = new List<EnVCLessonActEgn> { act };
                    else timeMatrix[vcTime].Add(act);
                    // A double act fills its own slot and the slot returned by GetNext, so the
                    // same act appears in two lists.
                    if (act.IsDblAct)
                    {
                        vcTime = vcTime.GetNext();
                        if (timeMatrix[vcTime] == null) timeMatrix[vcTime] = new List<EnVCLessonActEgn> { act };
                        else timeMatrix[vcTime].Add(act);
                    }
                }
            }
            return timeMatrix;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AbsRule RuleAdd(AbsRule rule1, AbsRule rule2)
        {
            // A value below Common takes priority over the others. If either argument is below
            // Common, the smaller one is returned; otherwise the larger one is. Example: with
            // rule1 below Common and rule2 above it, the result is rule1.
            if (rule1 < AbsRule.Common || rule2 < AbsRule.Common)
            {
                return rule1 < rule2 ? rule1 : rule2;
            }
            return rule1 > rule2 ? rule1 : rule2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AbsRule RuleAdd(params AbsRule[] values)
        {
            // Both bounds start at Common, so an empty array yields Common. Since minRule never
            // exceeds Common and maxRule never falls below it, the else-if cannot skip a value
            // that belongs to both.
            AbsRule minRule = AbsRule.Common;
            AbsRule maxRule = AbsRule.Common;

            for (int i = 0; i < values.Length; i++)
            {
                AbsRule rule = values[i];
                if (rule < minRule)
                {
                    minRule = rule;
                }
                else if (rule > maxRule)
                {
                    maxRule = rule;
                }
            }

            // Any value below Common outranks every value above it, as in the two-argument
            // overload.
            if (minRule < AbsRule.Common)
            {
                return minRule;
            }

            return maxRule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<bool> CheckEntity(ISlnEntity entity)
        {
            // An entity with no positive SolutionId fails with an internal-error message.
            if (entity.SolutionId <= 0)
            {
                return new KeyText<bool>(false, "内部错误: 实体未向 Solution 注册 (SolutionId = 0)");
            }

            // Only view entities are checked for a name; a trimmed empty name fails.
            if (entity is IViewEntity)
            {
                var name = (entity as IViewEntity).Name.SafeTrim();
                if (string.IsNullOrEmpty(name))
                {
                    return new KeyText<bool>(false, "请输入有效的名称");
                }
            }
            // Success carries no message text.
            return new KeyText<bool>(true);
        }
    }

    /// <summary>
    /// Records one clash: the sequence text, the kind of clash, the conflicting act and the entity
    /// involved.
    /// </summary>
    public class VcLsnActClashSourceItem
    {
        public string Sequence { get; set; }
        public ClashKind ClashKind;
        public EnVCLessonActEgn ClashAct;
        public IRootEntity ClashEntity;
    }

    /// <summary>
    /// Records one rule that applies, together with the entity it comes from and a sequence text.
    /// </summary>
    public class VcLsnActRuleSourceItem
    {
        public string Sequence { get; set; }

        public AbsRule Rule;

        public ISlnEntity RuleEntity;


    }
}
