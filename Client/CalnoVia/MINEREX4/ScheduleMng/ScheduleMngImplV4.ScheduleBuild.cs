/*
 * Builds the shared lookup tables that scheduling reads, then lays the lesson acts onto one grid
 * per squad. BuildMeetingDict maps each enabled meeting time to the teachers and classroom it
 * occupies. CreateLessonManager wraps a lesson with its resolved entities. BuildLessonActDict
 * attaches acts to LessonManagers already in LessonsDict, and BuildEntityLessonsDict inverts those
 * managers into an index from each entity to its lesson ids. BuildSchedule reads the entity-lesson
 * index and the act dictionary, so both must be filled before it runs; the nested classes each
 * hold one captured value, or static delegate slots, behind predicate and selector methods.
 */
using CalnoVia.MINEREX;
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
    /// Adds to the shared meeting dictionary, keyed by time, the entities each meeting ties up. A
    /// meeting is skipped unless it has both times and members, and a time is skipped when the
    /// solution reports it disabled. Sets are merged rather than replaced, so several meetings at
    /// one time pool into one set. The dictionary is not cleared here, so entries from earlier
    /// calls remain.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BuildMeetingDict()
    {
      foreach (EnVCMeetingEx meeting in this.dataProviderLesson.Data.MeetingList)
      {
        if (meeting.ExTimes != null && meeting.ExTimes.Count > 0 && meeting.ExMembeies != null && meeting.ExMembeies.Count > 0)
        {
          foreach (VcTime exTime in meeting.ExTimes)
          {
            if (Solution.TimeIsEnabled(exTime, false))
            {
              HashSet20<EntityIdf> equips;
              // Lookup-or-create: the first meeting seen at a time makes the set, and later
              // meetings at that time add to the same set.
              if (!LessonData.GetMeetingDict().TryGetValue(exTime, out equips))
              {
                equips = new HashSet20<EntityIdf>();
                LessonData.GetMeetingDict().Add(exTime, equips);
              }
              // Every member id is recorded under the teacher type, so members are indexed as
              // teachers.
              foreach (long exMember in meeting.ExMembeies)
                equips.Add(new EntityIdf(typeof (EnVCTeacher), exMember));
              // A ClassroomId of zero or below means the meeting has no room, so only the members
              // are added.
              if (meeting.ClassroomId > 0L)
                equips.Add(new EntityIdf(typeof (EnVCClassroom), meeting.ClassroomId));
            }
          }
        }
      }
    }

    /// <summary>
    /// Wraps one lesson with its grade lesson and its resolved entities, and fills the manager's
    /// checker with keys of the squads, teachers and non-shared classrooms it uses. The grade
    /// lesson is looked up only when GradeLessonId is positive. Entities are appended in the order
    /// squads, subjects, teachers, classrooms, and that order carries into EachEntitys.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private LessonManager CreateLessonManager(EnVCLesson lesson)
    {
      LessonManager lessonManager = new LessonManager();
      lessonManager.Lesson = lesson;
      if (lesson.GradeLessonId > 0L)
        lessonManager.GradeLesson = this.dataProviderLesson.TryGetGradeLesson(lessonManager.Lesson.GradeLessonId);
      foreach (long num in lessonManager.Lesson.EachSquadId())
        lessonManager.EachEntitys.Add((ISlnEntity) this.dataProviderBaseData.TryGetSquad(num));
      foreach (long num in lessonManager.Lesson.EachSubjectId())
        lessonManager.EachEntitys.Add((ISlnEntity) this.dataProviderBaseData.TryGetSubject(num));
      foreach (long num in lessonManager.Lesson.EachTeacherId())
        lessonManager.EachEntitys.Add((ISlnEntity) this.dataProviderBaseData.TryGetTeacher(num));
      foreach (long num in lessonManager.Lesson.EachClassroomId())
        lessonManager.EachEntitys.Add((ISlnEntity) this.dataProviderBaseData.TryGetClassroom(num));
      foreach (ISlnEntity entity in lessonManager.EachEntitys)
      {
        string entityKey = this.GetEntityKey(entity);
        // Subjects match no branch, so they appear in EachEntitys, and through it in the
        // entity-lesson index, but never in the checker sets. A classroom with IsShare set is
        // likewise kept out of the checker's classroom set.
        if (entity is EnVCSquad)
          lessonManager.GetChecker().GetSquads().Add(entityKey);
        else if (entity is EnVCTeacher)
          lessonManager.GetChecker().GetTeachers().Add(entityKey);
        else if (entity is EnVCClassroom && !((EnVCClassroom) entity).IsShare)
          lessonManager.GetChecker().GetClassrooms().Add(entityKey);
      }
      return lessonManager;
    }

    /// <summary>
    /// Fills the shared act dictionary and each LessonManager's act list from the provider's acts.
    /// Acts whose lesson is not in LessonsDict are skipped, so LessonsDict must be built first.
    /// Without clear, entries from a previous call stay in the act dictionary.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BuildLessonActDict(bool clear = false)
    {
      if (clear)
        LessonData.GetLessonActDict().Clear();
      foreach (EnVCLessonAct lessonAct in this.dataProviderLesson.Data.LessonActList)
      {
        // This runs for every act before any filtering, so an act at a disabled time loses its
        // pre-scheduled and locked flags even if it is not registered below.
        if (!Solution.TimeIsEnabled(lessonAct.Time, lessonAct.IsDblAct))
        {
          lessonAct.IsPreSchedule = false;
          lessonAct.IsLocked = false;
        }
        // The mode decides which level of acts is kept. Example: a parent act with ParentId 0 and
        // HasChild true is kept when IsSchdule is set and dropped otherwise. A child act with a
        // nonzero ParentId and no children is handled the reverse way.
        if (DoHelper.IsSchdule)
        {
          if (LessonData.LessonsDict().ContainsKey(lessonAct.LessonId) && lessonAct.ParentId == 0L)
          {
            LessonManager lessonManager = LessonData.LessonsDict()[lessonAct.LessonId];
            lessonManager.GetLessonActs().Add(lessonAct);
            LessonData.GetLessonActDict().Add(lessonAct.AutoId, lessonAct);
          }
        }
        else if (LessonData.LessonsDict().ContainsKey(lessonAct.LessonId) && !lessonAct.HasChild)
        {
          LessonManager lessonManager = LessonData.LessonsDict()[lessonAct.LessonId];
          lessonManager.GetLessonActs().Add(lessonAct);
          LessonData.GetLessonActDict().Add(lessonAct.AutoId, lessonAct);
        }
      }
    }

    /// <summary>
    /// Inverts LessonManager.EachEntitys into an index from each entity to the ids of the lessons
    /// that use it. Example: a teacher on lessons 5 and 9 ends up keyed to [5, 9], in the order
    /// LessonData.Lessons() yields those lessons. Nothing is cleared first, so a second run appends
    /// each id again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BuildEntityLessonsDict()
    {
      foreach (LessonManager lesson in LessonData.Lessons())
      {
        foreach (ISlnEntity eachEntity in lesson.EachEntitys)
        {
          // Keys pair the entity's type with its id. Squads, subjects, teachers and classrooms all
          // get entries, and BuildSchedule later takes only the squad keys.
          EntityIdf entityIdf = new EntityIdf(eachEntity);
          IList<long> longList;
          if (LessonData.GetEntityLessonsDict().TryGetValue(entityIdf, out longList))
            longList.Add(lesson.Lesson.AutoId);
          else
            LessonData.GetEntityLessonsDict().Add(entityIdf, (IList<long>) new List<long>()
            {
              lesson.Lesson.AutoId
            });
        }
      }
    }

    /// <summary>
    /// Rebuilds AtEditSchedule from the shared tables in four steps: one grid per squad in the
    /// entity-lesson index, an engine copy of every registered act, placement of each act on its
    /// squads' grids, and a per-time index of the placed acts. It always returns true. An act that
    /// cannot be placed is marked on the act itself by IsInSchedule being false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal KeyText<bool> BuildSchedule(DtScheduleTransient scheduleTransient)
    {
      // An existing index is reused, with its three tables cleared so no grid or act from a
      // previous build survives.
      if (this.AtEditSchedule == null)
        this.AtEditSchedule = new LessonActIndex();
      else
      {
        this.AtEditSchedule.GetAllLessonActDict().Clear();
        this.AtEditSchedule.SquadSchedule().Clear();
        this.AtEditSchedule.TimeActDict().Clear();
      }
      foreach (EntityIdf key in LessonData.GetEntityLessonsDict().Keys)
      {
        // Only squad keys get a grid; every other entity type in the index is ignored here. Grids
        // are keyed by the squad's AutoId.
        if (key.EntityType == typeof (EnVCSquad))
        {
          ADtSquadSchedule adtSquadSchedule = new ADtSquadSchedule(this.Solution);
          adtSquadSchedule.Squad = this.dataProviderBaseData.TryGetSquad(key.EntityId);
          this.AtEditSchedule.SquadSchedule().Add(adtSquadSchedule.Squad.AutoId, adtSquadSchedule);
        }
      }
      this.AtEditSchedule.GetAllLessonActDict().Clear();
      foreach (EnVCLessonAct lessonAct in LessonData.GetLessonActDict().Values)
      {
        // Each act gets a new engine object with its lesson attached, and is added to the act list
        // of each of its lesson's squads. Each of those squads must already have a grid from the
        // loop above.
        EnVCLessonActEgn actEgn = new EnVCLessonActEgn(lessonAct);
        actEgn.Lesson = this.dataProviderLesson.TryGetLesson(actEgn.LessonId);
        this.AtEditSchedule.GetAllLessonActDict().Add(actEgn.AutoId, actEgn);
        foreach (long num in actEgn.Lesson.EachSquadId())
          this.AtEditSchedule.SquadSchedule()[num].ActList.Add(actEgn);
      }
      SortedDictionary<long, EnVCLessonAct> transientActs;
      // Saved acts are keyed by AutoId in a sorted dictionary. The selector delegate is created
      // once and then reused from a static field.
      if (scheduleTransient != null && scheduleTransient.ActList != null)
      {
        IEnumerable<EnVCLessonAct> actList = scheduleTransient.ActList;
        if (ScheduleMngImplV4.ActToLongSelector == null)
          ScheduleMngImplV4.ActToLongSelector = new PKFunc<EnVCLessonAct, long>(GetActAutoId);
        PKFunc<EnVCLessonAct, long> selector = ScheduleMngImplV4.ActToLongSelector;
        transientActs = TelriRio2.ToSortedDictionary<long, EnVCLessonAct>(actList, selector);
      }
      else
        transientActs = (SortedDictionary<long, EnVCLessonAct>) null;
      SortedDictionary<long, EnVCLessonAct> savedActs = transientActs;
      // Acts are visited in the order EachActByLevel yields them, and that order decides clashes:
      // the first act to claim free cells keeps them, and a later act that finds them taken is
      // left unscheduled.
      foreach (EnVCLessonActEgn actEgn in VcCommonLogic.EachActByLevel<EnVCLessonActEgn>(AtEditSchedule.GetAllLessonActDict().Values))
      {
        // A pre-scheduled act keeps its own time and lock. Any other act found in the saved set
        // takes that set's time value and lock flag.
        if (savedActs != null && !actEgn.IsPreSchedule && savedActs.ContainsKey(actEgn.AutoId))
        {
          actEgn.TimeValue = savedActs[actEgn.AutoId].TimeValue;
          actEgn.IsLocked = savedActs[actEgn.AutoId].IsLocked;
        }
        // A disabled time leaves the act unscheduled and unlocked before any grid is checked.
        actEgn.IsInSchedule = Solution.TimeIsEnabled(actEgn.Time, actEgn.IsDblAct);
        if (!actEgn.IsInSchedule)
        {
          actEgn.IsInSchedule = false;
          actEgn.IsLocked = false;
        }
        else
        {
          // Placement is all-or-nothing. The act is made on every squad grid only if all of them
          // are free for its time, double flag and odd/even week. Example: for an act of squads 1
          // and 2, where squad 2 is busy, the act is placed on neither grid and is unlocked.
          bool flag = true;
          foreach (long num in actEgn.Lesson.EachSquadId())
          {
            if (!this.AtEditSchedule.SquadSchedule()[num].Matrix.IsFree(actEgn.Time, actEgn.IsDblAct, actEgn.OddEvenWeek))
            {
              flag = false;
              break;
            }
          }
          if (flag)
          {
            foreach (long num in actEgn.Lesson.EachSquadId())
              this.AtEditSchedule.SquadSchedule()[num].Matrix.Make(actEgn, actEgn.Time, actEgn.IsDblAct);
          }
          else
          {
            actEgn.IsInSchedule = false;
            actEgn.IsLocked = false;
          }
        }
      }
      // Creates one empty bucket for each time value the solution enumerates. Only placed acts are
      // filed into these buckets below.
      foreach (int index in this.Solution.EachTimeValue())
        this.AtEditSchedule.TimeActDict().Add(index, (IDictionary<long, EnVCLessonActEgn>) new Dictionary<long, EnVCLessonActEgn>());
      foreach (EnVCLessonActEgn actEgn in AtEditSchedule.GetAllLessonActDict().Values)
      {
        if (actEgn.IsInSchedule)
        {
          AtEditSchedule.TimeActDict()[actEgn.TimeValue].Add(actEgn.AutoId, actEgn);
          // A double act is also filed under the following time, so it appears at both slots. Each
          // placed act's time value, and for a double act the next one, must be among the buckets
          // just created.
          if (actEgn.IsDblAct)
            AtEditSchedule.TimeActDict()[actEgn.Time.GetNext().Value].Add(actEgn.AutoId, actEgn);
        }
      }
      // Each squad grid then receives the whole shared act dictionary through SetModified.
      foreach (ADtSquadSchedule adtSquadSchedule in AtEditSchedule.SquadSchedule().Values)
        adtSquadSchedule.SetModified(LessonData.GetLessonActDict());
      return new KeyText<bool>(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsPositive(int value)
    {
      return value > 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsPositiveCount(int value)
    {
      return value > 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetEntityName(EntityIdf entity)
    {
      return entity.Name;
    }

    /// <summary>
    /// Key selector that BuildSchedule caches in ActToLongSelector to key the saved acts by AutoId.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static long GetActAutoId(EnVCLessonAct act)
    {
      return act.AutoId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private EnVCLesson GetLessonById(long item)
    {
      return this.dataProviderLesson.TryGetLesson(item);
    }

    /// <summary>
    /// Creates the object held in _historylock once for the type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ScheduleMngImplV4()
    {
      ScheduleMngImplV4._historylock = new object();
    }

    /// <summary>
    /// Holds a target lesson so that MatchesGradeLesson can act as a predicate comparing grade
    /// lesson ids with it.
    /// </summary>
    private sealed class GradeLessonFilter
    {
      public LessonManager targetLesson;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool MatchesGradeLesson(GradeLesson gradeLesson)
      {
        return gradeLesson.GetGradeLessonId() == this.targetLesson.Lesson.GradeLessonId;
      }
    }

    /// <summary>
    /// Holds a target act so that MatchesAct can act as a predicate matching on AutoId alone.
    /// </summary>
    private sealed class ClashActFilter
    {
      public EnVCLessonActEgn targetAct;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool MatchesAct(EnVCLessonActEgn act)
      {
        return act.AutoId == this.targetAct.AutoId;
      }
    }

    private sealed class EntityMatcher
    {
      public EntityIdf targetEntity;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool MatchesEntity(ISlnEntity entity)
      {
        // Compares the runtime type's simple name, without its namespace, to EntityTypeName before
        // checking AutoId. Both must agree for a match.
        if (((object) entity).GetType().Name == this.targetEntity.EntityTypeName)
          return entity.AutoId == this.targetEntity.EntityId;
        return false;
      }
    }

    /// <summary>
    /// The static constructor creates Instance, whose methods are the predicate and selector
    /// bodies. The static delegate fields start null until they are assigned.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
      public static readonly ScheduleMngImplV4.DelegateCache Instance;
      public static PKFunc<ADtSquadSchedule, bool> SquadModifiedFilter;
      public static PKFunc<EnVCLesson, bool> EveryWeekStandaloneFilter;
      public static PKFunc<EnVCLesson, bool> OddEvenStandaloneFilter;
      public static PKFunc<EnVCLesson, bool> DoubleWeekFilter;
      public static PKFunc<EnVCLesson, int> LessonActCountSelector;
      public static PKFunc<EnVCLesson, bool> OddWeekFilter;
      public static PKFunc<EnVCLesson, int> LessonActCountTotalSelector;
      public static PKFunc<EnVCLesson, bool> EvenWeekFilter;
      public static PKFunc<EnVCLesson, int> LessonActTallySelector;
      public static PKFunc<EnVCLesson, bool> OddOnlyFilter;
      public static PKFunc<EnVCLesson, int> LessonActSumSelector;
      public static PKFunc<EnVCLesson, int> DblLessonActSumSelector;
      public static PKFunc<EnVCLesson, int> LessonActTallySelectorB;
      public static PKFunc<EnVCLesson, int> DblLessonActTallySelector;
      public static PKFunc<EnVCLesson, int> DblLessonActCountSelector;
      public static PKFunc<EnVCCustomAct, long> CustomActIdSelector;
      public static PKFunc<KeyValuePair<long, EnVCLessonAct>, EnVCLessonAct> LessonActValueSelector;
      public static PKFunc<EnVCLessonActEgn, bool> EgnEveryWeekFilter;
      public static PKFunc<EnVCLessonActEgn, TimeOddEven> EgnOddEvenSelector;
      public static PKFunc<EnVCLessonActEgn, bool> EgnDblActFilter;
      public static PKFunc<EnVCLessonActEgn, int> EgnTimeValueSelector;
      public static PKFunc<EnVCPreSchedule, string> PreScheduleTimeListSelector;
      public static PKFunc<string, bool> FirstSuffixFilter;
      public static PKFunc<string, bool> SecondSuffixFilter;
      public static PKFunc<EnVCLessonActEgn, bool> EgnEveryWeekFilterB;
      public static PKFunc<EnVCLessonActEgn, TimeOddEven> EgnOddEvenSelectorB;
      public static PKFunc<EnVCLessonActEgn, bool> EgnDblActFilterB;
      public static PKFunc<EnVCLessonActEgn, int> EgnTimeValueSelectorB;
      public static PKFunc<VcLsnActClashSourceItem, bool> SubjectSpecialClashFilter;
      public static PKFunc<VcTimeValue<DtOperation>, bool> TimeValueOperationFilter;
      public static PKFunc<DtFailedAndWarnItem, bool> FailedEveryWeekFilter;
      public static PKFunc<DtFailedAndWarnItem, TimeOddEven> FailedOddEvenSelector;
      public static PKFunc<DtFailedAndWarnItem, bool> FailedDblActFilter;
      public static PKFunc<DtFailedAndWarnItem, int> FailedTimeValueSelector;
      public static PKFunc<DtFailedAndWarnItem, bool> WarnEveryWeekFilter;
      public static PKFunc<DtFailedAndWarnItem, TimeOddEven> WarnOddEvenSelector;
      public static PKFunc<DtFailedAndWarnItem, bool> WarnDblActFilter;
      public static PKFunc<DtFailedAndWarnItem, int> WarnTimeValueSelector;

      [MethodImpl(MethodImplOptions.NoInlining)]
      static DelegateCache()
      {
        ScheduleMngImplV4.DelegateCache.Instance = new ScheduleMngImplV4.DelegateCache();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsSquadModified(ADtSquadSchedule item)
      {
        return item.IsModified;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsEveryWeekStandalone(EnVCLesson item)
      {
        // True only for an every-week lesson (OddEvenWeek EveryWeek) with no assemblage
        // (AssemblageId 0).
        if (item.OddEvenWeek != TimeOddEven.EveryWeek)
          return false;
        return item.AssemblageId == 0L;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsOddEvenWeekStandalone(EnVCLesson item)
      {
        // True for any odd/even lesson with no assemblage. Every value except EveryWeek counts.
        if (item.OddEvenWeek == TimeOddEven.EveryWeek)
          return false;
        return item.AssemblageId == 0L;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsDoubleWeekLesson(EnVCLesson item)
      {
        return item.OddEvenWeek == TimeOddEven.EvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetLessonActCount(EnVCLesson item)
      {
        return item.LessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsOddWeekLesson(EnVCLesson item)
      {
        return item.OddEvenWeek == TimeOddEven.OddWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetLessonActTotal(EnVCLesson item)
      {
        return item.LessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsEvenWeekOnly(EnVCLesson item)
      {
        return item.OddEvenWeek == TimeOddEven.EvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetDblLessonActCount(EnVCLesson item)
      {
        return item.DblLessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsOddWeekOnly(EnVCLesson item)
      {
        return item.OddEvenWeek == TimeOddEven.OddWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetDblLessonActTotal(EnVCLesson item)
      {
        return item.DblLessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetLessonActSum(EnVCLesson item)
      {
        return item.LessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetDblLessonActSum(EnVCLesson item)
      {
        return item.DblLessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetLessonActTally(EnVCLesson item)
      {
        return item.LessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetDblLessonActTally(EnVCLesson item)
      {
        return item.DblLessonActCount;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal long GetCustomActId(EnVCCustomAct item)
      {
        return item.ActId;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal EnVCLessonAct GetKeyValueAct(KeyValuePair<long, EnVCLessonAct> item)
      {
        return item.Value;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsEveryWeekAct(EnVCLessonActEgn item)
      {
        return item.OddEvenWeek == TimeOddEven.EveryWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal TimeOddEven GetActOddEven(EnVCLessonActEgn item)
      {
        return item.OddEvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsActDblAct(EnVCLessonActEgn item)
      {
        return item.IsDblAct;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetActTimeValue(EnVCLessonActEgn item)
      {
        return item.TimeValue;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal string GetPreScheduleTimeList(EnVCPreSchedule item)
      {
        return item.ActTimeList;
      }

      /// <summary>
      /// True when the string ends with a suffix read from the resource string table. The
      /// single-argument EndsWith compares using the current culture.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool EndsWithFirstSuffix(string item)
      {
        return item.EndsWith(ResourceText.StringTable.x18ZyIKtY(1468));
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool EndsWithSecondSuffix(string item)
      {
        return item.EndsWith(ResourceText.StringTable.x18ZyIKtY(1474));
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsEgnEveryWeek(EnVCLessonActEgn item)
      {
        return item.OddEvenWeek == TimeOddEven.EveryWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal TimeOddEven GetEgnOddEven(EnVCLessonActEgn item)
      {
        return item.OddEvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsEgnDblAct(EnVCLessonActEgn item)
      {
        return item.IsDblAct;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetEgnTimeValue(EnVCLessonActEgn item)
      {
        return item.TimeValue;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsSubjectSpecialClash(VcLsnActClashSourceItem item)
      {
        return item.ClashKind == ClashKind.SubjectSpecial;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool HasTimeValueOperation(VcTimeValue<DtOperation> item)
      {
        // The cast to object makes this a plain reference null test on the operation value.
        return (object) item.Value != null;
      }

      /// <summary>
      /// Reads the week pattern from the act's lesson rather than from the act itself, so
      /// item.Act.Lesson must be set.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsFailedActEveryWeek(DtFailedAndWarnItem item)
      {
        return item.Act.Lesson.OddEvenWeek == TimeOddEven.EveryWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal TimeOddEven GetFailedActOddEven(DtFailedAndWarnItem item)
      {
        return item.Act.Lesson.OddEvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsFailedActDblAct(DtFailedAndWarnItem item)
      {
        return item.Act.IsDblAct;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetFailedActTimeValue(DtFailedAndWarnItem item)
      {
        return item.Act.TimeValue;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsWarnActEveryWeek(DtFailedAndWarnItem item)
      {
        return item.Act.Lesson.OddEvenWeek == TimeOddEven.EveryWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal TimeOddEven GetWarnOddEven(DtFailedAndWarnItem item)
      {
        return item.Act.Lesson.OddEvenWeek;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsWarnDblAct(DtFailedAndWarnItem item)
      {
        return item.Act.IsDblAct;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal int GetWarnTimeValue(DtFailedAndWarnItem item)
      {
        return item.Act.TimeValue;
      }
    }

    /// <summary>
    /// Matches an engine act to a temporary change when the act's AutoId equals the change's ActId.
    /// </summary>
    private sealed class TempActFilter
    {
      public Data.EnVCTempChangeAct tempAct;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool MatchesTempAct(EnVCLessonActEgn item)
      {
        return item.AutoId == this.tempAct.ActId;
      }
    }

    /// <summary>
    /// Carries a target entity and a list of custom act ids. Its teacher and classroom tests read
    /// the Ex id lists of the custom act or of the act's lesson.
    /// </summary>
    private sealed class ClashFilter
    {
      public List<long> allCusId;
      public ISlnEntity targetEntity;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool ContainsCusId(KeyValuePair<long, EnVCLessonAct> item)
      {
        return this.allCusId.Contains(item.Key);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool HasCustomActTeacher(EnVCCustomAct item)
      {
        return item.ExTeacherIdList.Contains(this.targetEntity.AutoId);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool HasLessonActTeacher(EnVCLessonAct item)
      {
        // An act with no lesson never matches, so the Ex list is never read for it.
        if (item.Lesson == null)
          return false;
        return item.Lesson.ExTeacherIdList.Contains(this.targetEntity.AutoId);
      }

      /// <summary>
      /// Only Classroom1Id is compared with the target entity's AutoId.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool IsCustomActClassroom1(EnVCCustomAct item)
      {
        return item.Classroom1Id == this.targetEntity.AutoId;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool HasLessonActClassroom(EnVCLessonAct item)
      {
        if (item.Lesson == null)
          return false;
        return item.Lesson.ExClassroomIdList.Contains(this.targetEntity.AutoId);
      }
    }

    /// <summary>
    /// Links a lesson act to its custom act when the custom act's AutoId equals the act's CustomId.
    /// </summary>
    private sealed class CustomActFilter
    {
      public EnVCLessonAct act;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool MatchesCustomAct(EnVCCustomAct item)
      {
        return item.AutoId == this.act.CustomId;
      }
    }
  }
}
