/*
 * Finds clashes for lesson acts placed in the schedule, checks the squad-manager fixed-time rule,
 * and adds up weighted time scores. LessonConflictChecker seeds a sorted dictionary with the
 * exclusive entities of one act's lesson bundle. It then counts how heavily the acts sharing that
 * slot use each of them, and turns counts over the limit into DtActRuleSource entries.
 * SquadConflictFinder compares a squad's placed acts with the fixed times of its grade.
 * WeightedScoreCalculator adds per-time integer matrices from weighted builders into one float
 * matrix. The first two classes read acts through the ScheduleActView given to their constructors.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

/// <summary>
/// Finds the teacher, classroom and resource clashes of one lesson act, per period, against the
/// other acts listed in the same slot.
/// </summary>
internal class LessonConflictChecker
{
    private ScheduleMngImpl scheduleMng;
    private ScheduleActView actView;

    public LessonConflictChecker(ScheduleMngImpl scheduleMngImpl, ScheduleActView view)
    {
        this.scheduleMng = scheduleMngImpl;
        SetActView(view);
    }

    private ScheduleActView GetActView()
    {
        return this.actView;
    }

    private void SetActView(ScheduleActView view)
    {
        this.actView = view;
    }

    /// <summary>
    /// Returns one entry per period of the act, or null when its TimeValue is 0. Entry 0 holds the
    /// first clash at the act's time. Entry 1 is filled only for a double act, from the next slot.
    /// An entry stays null when that period has no clash or only a warning-free slot, and any slots
    /// past index 1 stay null.
    /// </summary>
    internal DtActRuleSource[] GetLessonRules(long lessonActId)
    {
        EnVCLessonAct thisAct = this.GetActView().GetAct(lessonActId);
        if (thisAct.TimeValue == 0)
            return null;
        // Dictionary.Add throws if the bundle lists the same exclusive entity twice. Being sorted,
        // the dictionary's key order decides which clash FindFirstConflict reports first.
        SortedDictionary<EntityIdf_Exclusive, int> dictionary = new SortedDictionary<EntityIdf_Exclusive, int>();
        LessonBundle bundle = this.scheduleMng.LessonData.GetBundles()[thisAct.LessonId];
        foreach (EntityIdf_Exclusive exclusive in bundle.Getentityexclusives())
        {
            dictionary.Add(exclusive, 0);
        }
        this.CountExclusiveUse(dictionary, thisAct.Time);
        // Sized by the act's Length, so indexing entry 1 relies on a double act having a Length of
        // at least 2.
        DtActRuleSource[] sourceArray = new DtActRuleSource[thisAct.Length];
        sourceArray[0] = this.FindFirstConflict(dictionary, thisAct.Time);
        if (!thisAct.IsDblAct)
        {
            return sourceArray;
        }
        // The second period of a double act is checked against fresh counts taken for the next
        // slot.
        dictionary.Clear();
        foreach (EntityIdf_Exclusive exclusive in bundle.Getentityexclusives())
        {
            dictionary.Add(exclusive, 0);
        }
        this.CountExclusiveUse(dictionary, thisAct.Time.GetNext());
        sourceArray[1] = this.FindFirstConflict(dictionary, thisAct.Time.GetNext());
        return sourceArray;
    }

    /// <summary>
    /// Walks the entities in key order. A non-shared entity used more than once is an Estop clash
    /// and is returned at once. A shared entity only counts when MaxShareSquadCount is positive and
    /// exceeded, for example a limit of 4 against a count of 6. If its count is not a reference,
    /// that is also an Estop returned at once. If the count is only a reference, an Ill overflow is
    /// noted and the loop goes on, so a later hard clash still replaces it.
    /// </summary>
    private DtActRuleSource FindFirstConflict(IDictionary<EntityIdf_Exclusive, int> exclusiveUseCounts, VcTime time)
    {
        DtActRuleSource source = null;
        foreach (KeyValuePair<EntityIdf_Exclusive, int> pair in exclusiveUseCounts)
        {
            if (pair.Key.IsShare)
            {
                if ((pair.Key.MaxShareSquadCount > 0) && (pair.Value > pair.Key.MaxShareSquadCount))
                {
                    if (!pair.Key.CountIsReference)
                    {
                        source = new DtActRuleSource
                        {
                            AtTime = time,
                            AtEntity = pair.Key,
                            RuleValue = AbsRule.Estop
                        };
                        source.FailedAndWarnCause = (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name) ? FailedAndWarnCause.ClashByClassroom : FailedAndWarnCause.ClashByResource;
                        return source;
                    }
                    // A non-null source here can only be an earlier Ill overflow, because every
                    // Estop returns at once. AtEntity therefore stays on the first overflowing
                    // entity, while the next line resets the cause from the current one.
                    if (source == null)
                        source = new DtActRuleSource
                        {
                            AtTime = time,
                            AtEntity = pair.Key,
                            RuleValue = AbsRule.Ill
                        };
                    source.FailedAndWarnCause = (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name) ? FailedAndWarnCause.OverflowByClassroom : FailedAndWarnCause.OverflowByResource;
                }
                continue;
            }
            // The count includes every act the view lists in the slot, so a non-shared entity is a
            // clash from two uses upward.
            if (pair.Value > 1)
            {
                source = new DtActRuleSource
                {
                    AtTime = time,
                    AtEntity = pair.Key,
                    RuleValue = AbsRule.Estop
                };
                if (pair.Key.EntityTypeName == typeof(EnVCTeacher).Name)
                {
                    source.FailedAndWarnCause = FailedAndWarnCause.ClashByTeacher;
                }
                else if (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name)
                {
                    source.FailedAndWarnCause = FailedAndWarnCause.ClashByClassroom;
                }
                else
                {
                    // A non-shared clash on an entity type other than teacher, classroom or
                    // resource is not mapped to a cause and throws.
                    if (pair.Key.EntityTypeName != typeof(EnVCResource).Name)
                    {
                        throw new Exception(StringResource.Get("Class11.Code1"));
                    }
                    source.FailedAndWarnCause = FailedAndWarnCause.ClashByResource;
                }
                return source;
            }
        }
        return source;
    }

    /// <summary>
    /// Like GetLessonRules, but it gathers every over-limit entity rather than the first one. V0
    /// holds the Estop errors and V1 the Ill warnings, covering both periods of a double act. It
    /// returns null when the act has no time or nothing was found.
    /// </summary>
    internal Values<IList<DtActRuleSource>, IList<DtActRuleSource>> GetLessonRuleSourcePair(long lessonActId)
    {
        EnVCLessonAct thisAct = this.GetActView().GetAct(lessonActId);
        if (thisAct.TimeValue == 0)
        {
            return null;
        }
        SortedDictionary<EntityIdf_Exclusive, int> dictionary = new SortedDictionary<EntityIdf_Exclusive, int>();
        LessonBundle bundle = this.scheduleMng.LessonData.GetBundles()[thisAct.LessonId];
        foreach (EntityIdf_Exclusive exclusive in bundle.Getentityexclusives())
        {
            dictionary.Add(exclusive, 0);
        }
        // list and dst take the errors and warnings of the first period; list3 and list4 take
        // those of the second.
        IList<DtActRuleSource> list = null;
        IList<DtActRuleSource> dst = null;
        this.CountExclusiveUse(dictionary, thisAct.Time);
        CollectConflicts(dictionary, thisAct.Time, ref list, ref dst);
        IList<DtActRuleSource> list3 = null;
        IList<DtActRuleSource> list4 = null;
        if (thisAct.IsDblAct)
        {
            dictionary.Clear();
            foreach (EntityIdf_Exclusive exclusive in bundle.Getentityexclusives())
            {
                dictionary.Add(exclusive, 0);
            }
            this.CountExclusiveUse(dictionary, thisAct.Time.GetNext());
            CollectConflicts(dictionary, thisAct.Time.GetNext(), ref list3, ref list4);
        }
        // The first-period list is created before Append if it is still null, so the second-period
        // items have a list to go with.
        if (list3 != null)
        {
            if (list == null)
                list = new List<DtActRuleSource>();
            list3.Append(list);
        }
        if (list4 != null)
        {
            if (dst == null)
                dst = new List<DtActRuleSource>();
            list4.Append(dst);
        }
        // One non-null list is enough to return a pair, and the other side may then be null.
        if ((list == null) && (dst == null))
        {
            return null;
        }
        return new Values<IList<DtActRuleSource>, IList<DtActRuleSource>> { V0 = list, V1 = dst };
    }

    /// <summary>
    /// Uses the same rules as FindFirstConflict, but it records each over-limit entity instead of
    /// stopping. Shared entities whose count is only a reference go to Warns as Ill, and all other
    /// over-limit entities go to Errors as Estop. Both lists are created on first use through ref,
    /// so they stay null when nothing is found, which the caller's null checks rely on.
    /// </summary>
    private static void CollectConflicts(IDictionary<EntityIdf_Exclusive, int> exclusiveUseCounts, VcTime time, ref IList<DtActRuleSource> Errors, ref IList<DtActRuleSource> Warns)
    {
        foreach (KeyValuePair<EntityIdf_Exclusive, int> pair in exclusiveUseCounts)
        {
            if (pair.Key.IsShare)
            {
                if ((pair.Key.MaxShareSquadCount > 0) && (pair.Value > pair.Key.MaxShareSquadCount))
                {
                    DtActRuleSource source = new DtActRuleSource
                    {
                        AtTime = time,
                        AtEntity = pair.Key
                    };
                    if (pair.Key.CountIsReference)
                    {
                        source.FailedAndWarnCause = (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name) ? FailedAndWarnCause.OverflowByClassroom : FailedAndWarnCause.OverflowByResource;
                        source.RuleValue = AbsRule.Ill;
                        if (Warns == null)
                        {
                            Warns = new List<DtActRuleSource>();
                        }
                        Warns.Add(source);
                    }
                    else
                    {
                        source.FailedAndWarnCause = (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name) ? FailedAndWarnCause.ClashByClassroom : FailedAndWarnCause.ClashByResource;
                        source.RuleValue = AbsRule.Estop;
                        if (Errors == null)
                        {
                            Errors = new List<DtActRuleSource>();
                        }
                        Errors.Add(source);
                    }
                }
                continue;
            }
            if (pair.Value > 1)
            {
                DtActRuleSource source2 = new DtActRuleSource
                {
                    AtTime = time,
                    AtEntity = pair.Key,
                    RuleValue = AbsRule.Estop
                };
                if (pair.Key.EntityTypeName == typeof(EnVCTeacher).Name)
                {
                    source2.FailedAndWarnCause = FailedAndWarnCause.ClashByTeacher;
                }
                else if (pair.Key.EntityTypeName == typeof(EnVCClassroom).Name)
                {
                    source2.FailedAndWarnCause = FailedAndWarnCause.ClashByClassroom;
                }
                else
                {
                    if (pair.Key.EntityTypeName != typeof(EnVCResource).Name)
                    {
                        throw new Exception(StringResource.Get("Class11.Code1"));
                    }
                    source2.FailedAndWarnCause = FailedAndWarnCause.ClashByResource;
                }
                if (Errors == null)
                {
                    Errors = new List<DtActRuleSource>();
                }
                Errors.Add(source2);
            }
        }
    }

    /// <summary>
    /// Adds to the counts for every act the view lists in the slot. Entities missing from the
    /// dictionary are skipped, so only the entities of the act under check are counted. Callers
    /// must reset the counts to 0 before each slot.
    /// </summary>
    private void CountExclusiveUse(IDictionary<EntityIdf_Exclusive, int> exclusiveUseCounts, VcTime time)
    {
        foreach (EnVCLessonAct act in this.GetActView().EnumerateActsInSlot(time.Value))
        {
            LessonBundle bundle = this.scheduleMng.LessonData.GetBundles()[act.LessonId];
            foreach (EntityIdf_Exclusive exclusive in bundle.Getentityexclusives())
            {
                if (exclusiveUseCounts.ContainsKey(exclusive))
                {
                    int num;
                    // A shared entity is charged per class it holds: an assemblage lesson adds its
                    // SquadCount, any other lesson adds 1. Two assemblage lessons of 3 classes each in
                    // one room give a count of 6.
                    if (exclusive.IsShare)
                    {
                        if (bundle.GetLesson().CombinedKind == LessonCombinedKind.Assemblage)
                        {
                            num = bundle.GetLesson().SquadCount;
                        }
                        else
                        {
                            num = 1;
                        }
                        exclusiveUseCounts[exclusive] = exclusiveUseCounts[exclusive] + num;
                    }
                    else
                    {
                        // A non-shared entity adds 1 per act, whatever the lesson's squad count.
                        exclusiveUseCounts[exclusive] = exclusiveUseCounts[exclusive] + 1;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Checks the squad-manager fixed-time rule: at the fixed times of a squad's grade, the squad's act
/// must be one whose bundle includes the squad's manager.
/// </summary>
internal class SquadConflictFinder
{
    private ScheduleMngImpl scheduleMng;
    private ScheduleActView actView;

    public SquadConflictFinder(ScheduleMngImpl scheduleMngImpl, ScheduleActView view)
    {
        this.scheduleMng = scheduleMngImpl;
        SetActView(view);
    }

    private ScheduleActView GetActView()
    {
        return this.actView;
    }

    private void SetActView(ScheduleActView view)
    {
        this.actView = view;
    }

    /// <summary>
    /// Returns null when the squad has no manager, a GradeId of 0, or no fixed times for its grade.
    /// Time is not looked up in that list, which only has to be non-empty. Otherwise an Estop on
    /// the squad is returned when no act of the squad sits at Time, or when the act there does not
    /// list the manager among its exclusive entities.
    /// </summary>
    internal DtActRuleSource FindSquadConflict(long entityId, VcTime Time)
    {
        EntityIdf squadEntity = new EntityIdf(typeof(EnVCSquad), entityId);
        EntityIdf manager = this.scheduleMng.LessonDataProvider.TryGetManagerByEntity(squadEntity, null);
        if ((manager == null) || (!manager.HasValue))
        {
            return null;
        }
        EnVCSquad squad = this.scheduleMng.BaseDataProvider.TryGetSquad(entityId);
        if (squad.GradeId == 0L)
        {
            return null;
        }
        IList<VcTime> timeList = this.scheduleMng.RlnAndRuleDataProvider.TryGetSquadManagerFixedTimeListByGradeId(squad.GradeId);
        if ((timeList == null) || (timeList.Count == 0))
        {
            return null;
        }
        EnVCLessonAct squadActAtTime = this.GetActView().GetActAtTime(entityId, Time);
        // The bundle is looked up only when an act exists, and the short-circuit check below keeps
        // a null bundle from being used.
        LessonBundle bundle = (squadActAtTime == null) ? null : this.scheduleMng.LessonData.GetBundles()[squadActAtTime.LessonId];
        if ((squadActAtTime == null) || (!bundle.Getentityexclusives().Any(e => (EntityIdf)e == manager)))
        {
            DtActRuleSource source = new DtActRuleSource
            {
                AtTime = Time,
                AtEntity = squadEntity,
                RuleSourceKind = RuleSourceKind.RuleBySquadManagerFixed,
                RuleValue = AbsRule.Estop
            };
            return source;
        }
        return null;
    }

    /// <summary>
    /// Checks every fixed time of the squad's grade and skips times that Solution.TimeIsEnabled
    /// rejects. Each remaining time without the manager's act adds an Estop entry. Despite its
    /// name, warns holds these Estop entries, and it stays null when none are found.
    /// </summary>
    internal IList<DtActRuleSource> FindSquadConflicts(long entityId)
    {
        var squadEntity = new EntityIdf(typeof(EnVCSquad), entityId);
        EntityIdf manager = this.scheduleMng.LessonDataProvider.TryGetManagerByEntity(squadEntity, null);
        if ((manager == null) || (!manager.HasValue))
        {
            return null;
        }
        var squad = this.scheduleMng.BaseDataProvider.TryGetSquad(entityId);
        if (squad.GradeId == 0L)
        {
            return null;
        }
        var timeList = this.scheduleMng.RlnAndRuleDataProvider.TryGetSquadManagerFixedTimeListByGradeId(squad.GradeId);
        if ((timeList == null) || (timeList.Count == 0))
        {
            return null;
        }
        IList<DtActRuleSource> warns = null;
        foreach (var time in timeList)
            if (this.scheduleMng.Solution.TimeIsEnabled(time, false))
            {
                var squadActAtTime = this.GetActView().GetActAtTime(entityId, time);
                var lesson = (squadActAtTime == null) ? null : this.scheduleMng.LessonData.GetBundles()[squadActAtTime.LessonId];
                if ((squadActAtTime == null) || (!lesson.Getentityexclusives().Any(q => (EntityIdf)q == manager)))
                {
                    var source = new DtActRuleSource
                    {
                        AtTime = time,
                        AtEntity = squadEntity,
                        RuleSourceKind = RuleSourceKind.RuleBySquadManagerFixed,
                        RuleValue = AbsRule.Estop
                    };
                    if (warns == null)
                    {
                        warns = new List<DtActRuleSource>();
                    }
                    warns.Add(source);
                }
            }
        return warns;
    }
}

/// <summary>
/// Builds a per-time float score for a pending act as the weighted sum of the matrices from its
/// ITimeMatrixBuilder entries.
/// </summary>
internal class WeightedScoreCalculator
{
    internal ScheduleMngImpl ScheduleMng;
    /// <summary>
    /// Each pair's float is the multiplier applied to the builder's matrix. The constructor seeds
    /// one ScheduleEvaluator with weight 1, and callers may add more pairs.
    /// </summary>
    public IList<KeyValue<ITimeMatrixBuilder, float>> weightedScores;

    public WeightedScoreCalculator(ScheduleMngImpl scheduleMngImpl)
    {
        this.ScheduleMng = scheduleMngImpl;
        this.weightedScores = new List<KeyValue<ITimeMatrixBuilder, float>>();
        ITimeMatrixBuilder key = new ScheduleEvaluator(ScheduleMng);
        this.weightedScores.Add(new KeyValue<ITimeMatrixBuilder, float>(key, 1f));
    }

    /// <summary>
    /// For each builder, Build gives an int matrix, and a null result skips that builder. Each
    /// value is multiplied by its weight and added only at times where input.matrix has an entry.
    /// For example, a value of 3 at weight 1 plus a value of 4 at weight 0.5 sums to 5 at that
    /// time.
    /// </summary>
    internal VcTimeMatrix<float> Calculate(PendingAct input, VcTimeMatrix<ActScore> scoreMatrix)
    {
        VcTimeMatrix<float> matrix = new VcTimeMatrix<float>(this.ScheduleMng.Solution);
        foreach (KeyValue<ITimeMatrixBuilder, float> pair in this.weightedScores)
        {
            VcTimeMatrix<int> values = pair.Key.Build(input.lessonAct, input.matrix);
            if (values != null)
            {
                foreach (VcTime time in this.ScheduleMng.Solution.EachTime())
                {
                    if (input.matrix[time] != null)
                    {
                        matrix[time] = matrix[time] + (pair.Value * values[time]);
                    }
                }
            }
        }
        return matrix;
    }

    /// <summary>
    /// Builds a new ScheduleEvaluator on the same schedule rather than using the one stored in
    /// weightedScores.
    /// </summary>
    internal IList<DtFailedAndWarnItem> GetFailedItems()
    {
        return new ScheduleEvaluator(this.ScheduleMng).GetFailedAndWarnings();
    }
}
