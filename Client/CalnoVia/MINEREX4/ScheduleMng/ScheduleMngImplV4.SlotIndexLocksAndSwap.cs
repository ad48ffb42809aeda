/*
 * Keeps the editing schedule's lookup tables in step when a lesson act moves between time slots.
 * It also switches act locks on or off and saves them, and it builds per-slot target and score
 * matrices used to decide where an act can be swapped to. A meeting check for a lesson at one time
 * is included. Index updates run under _lock. Lock changes are made in memory first, then
 * persisted, then the affected squad schedules are marked modified before the UI events are
 * raised.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ScheduleMng
{
  public partial class ScheduleMngImplV4
  {
    /// <summary>
    /// Moves current.Act out of every index entry for current.From and into the one for current.To.
    /// A default VcTime on either side means there is no slot there, so that half is skipped. A
    /// move with only To set just adds the act, and one with only From set just removes it. Removal
    /// always runs before addition, so when From equals To the act ends up indexed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void InitStaticsAct(DtOperationItem current)
    {
      lock (_lock)
      {
        var act = current.Act;
        var lesson = act.Lesson;
        // For each teacher, the act is indexed twice: in TeacherDayActs under a bucket key, and in
        // TeacherTimeActs under ValueNoDay.
        foreach (var item in lesson.ExTeacherIdList)
        {
          if (!AtEditSchedule.TeacherDayActs.ContainsKey(item))
            AtEditSchedule.TeacherDayActs[item] = new Dictionary<int, HashSet20<EnVCLessonAct>>();
          var dict = AtEditSchedule.TeacherDayActs[item];
          // The bucket is Day+300 above 40, Day+200 above 20, and Day+100 below 20; exactly 20
          // keeps 20 itself. For example, ValueNoDay 45 on Day 3 gives 303, and ValueNoDay 7 on
          // Day 3 gives 103. Both keys are computed even for a default VcTime but are used only
          // when the side is set.
          int toValue = current.To.ValueNoDay > 40 ? current.To.Day + 300 : (current.To.ValueNoDay > 20 ? current.To.Day + 200 : (current.To.ValueNoDay < 20 ? current.To.Day + 100 : current.To.ValueNoDay));
          int fromValue = current.From.ValueNoDay > 40 ? current.From.Day + 300 : (current.From.ValueNoDay > 20 ? current.From.Day + 200 : (current.From.ValueNoDay < 20 ? current.From.Day + 100 : current.From.ValueNoDay));
          if (current.From != default(VcTime))
          {
            if (!dict.ContainsKey(fromValue))
              dict[fromValue] = new HashSet20<EnVCLessonAct>();
            dict[fromValue].Remove(current.Act);
          }
          if (current.To != default(VcTime))
          {
            if (!dict.ContainsKey(toValue))
              dict[toValue] = new HashSet20<EnVCLessonAct>();
            dict[toValue].Add(current.Act);
          }
          if (!AtEditSchedule.TeacherTimeActs.ContainsKey(item))
            AtEditSchedule.TeacherTimeActs[item] = new Dictionary<int, HashSet20<EnVCLessonAct>>();
          var dict2 = AtEditSchedule.TeacherTimeActs[item];
          if (current.From != default(VcTime))
          {
            if (!dict2.ContainsKey(current.From.ValueNoDay))
              dict2[current.From.ValueNoDay] = new HashSet20<EnVCLessonAct>();
            dict2[current.From.ValueNoDay].Remove(current.Act);
            // A double act fills its slot and the one GetNext returns, so both keys are updated.
            if (current.Act.IsDblAct)
            {
              if (!dict2.ContainsKey(current.From.GetNext().ValueNoDay))
                dict2[current.From.GetNext().ValueNoDay] = new HashSet20<EnVCLessonAct>();
              dict2[current.From.GetNext().ValueNoDay].Remove(current.Act);
            }
          }
          if (current.To != default(VcTime))
          {
            if (!dict2.ContainsKey(current.To.ValueNoDay))
              dict2[current.To.ValueNoDay] = new HashSet20<EnVCLessonAct>();
            dict2[current.To.ValueNoDay].Add(current.Act);
            if (current.Act.IsDblAct)
            {
              if (!dict2.ContainsKey(current.To.GetNext().ValueNoDay))
                dict2[current.To.GetNext().ValueNoDay] = new HashSet20<EnVCLessonAct>();
              dict2[current.To.GetNext().ValueNoDay].Add(current.Act);
            }
          }
        }
        // ActTeachers maps a full time Value to the set of teacher ids busy at that time, with a
        // double act's second slot handled the same way.
        if (current.From != default(VcTime))
        {
          if (!AtEditSchedule.ActTeachers.ContainsKey(current.From.Value))
            AtEditSchedule.ActTeachers[current.From.Value] = new HashSet20<long>();
          foreach (var item in current.Act.Lesson.ExTeacherIdList)
          {
            AtEditSchedule.ActTeachers[current.From.Value].Remove(item);
            if (current.Act.IsDblAct)
            {
              if (!AtEditSchedule.ActTeachers.ContainsKey(current.From.GetNext().Value))
                AtEditSchedule.ActTeachers[current.From.GetNext().Value] = new HashSet20<long>();
              AtEditSchedule.ActTeachers[current.From.GetNext().Value].Remove(item);
            }
          }
        }
        if (current.To != default(VcTime))
        {
          if (!AtEditSchedule.ActTeachers.ContainsKey(current.To.Value))
            AtEditSchedule.ActTeachers[current.To.Value] = new HashSet20<long>();
          foreach (var item in current.Act.Lesson.ExTeacherIdList)
          {
            AtEditSchedule.ActTeachers[current.To.Value].Add(item);
            if (current.Act.IsDblAct)
            {
              if (!AtEditSchedule.ActTeachers.ContainsKey(current.To.GetNext().Value))
                AtEditSchedule.ActTeachers[current.To.GetNext().Value] = new HashSet20<long>();
              AtEditSchedule.ActTeachers[current.To.GetNext().Value].Add(item);
            }
          }
        }

        // Classroom sets are keyed by full Value, not ValueNoDay as in TeacherTimeActs.
        foreach (var item in lesson.ExClassroomIdList)
        {
          if (!AtEditSchedule.ShareClassroomActs.ContainsKey(item))
            AtEditSchedule.ShareClassroomActs[item] = new Dictionary<int, HashSet20<EnVCLessonAct>>();
          var dict = AtEditSchedule.ShareClassroomActs[item];
          if (current.From != default(VcTime))
          {
            if (!dict.ContainsKey(current.From.Value))
              dict[current.From.Value] = new HashSet20<EnVCLessonAct>();
            dict[current.From.Value].Remove(current.Act);
            if (current.Act.IsDblAct)
            {
              if (!dict.ContainsKey(current.From.GetNext().Value))
                dict[current.From.GetNext().Value] = new HashSet20<EnVCLessonAct>();
              dict[current.From.GetNext().Value].Remove(current.Act);
            }
          }
          if (current.To != default(VcTime))
          {
            if (!dict.ContainsKey(current.To.Value))
              dict[current.To.Value] = new HashSet20<EnVCLessonAct>();
            dict[current.To.Value].Add(current.Act);
            if (current.Act.IsDblAct)
            {
              if (!dict.ContainsKey(current.To.GetNext().Value))
                dict[current.To.GetNext().Value] = new HashSet20<EnVCLessonAct>();
              dict[current.To.GetNext().Value].Add(current.Act);
            }
          }
        }
        // These entries are created up front so the indexer reads inside the subject loop find a
        // set. SubjectActs is keyed by time only, so each subject id repeats the same removal and
        // addition.
        if (current.From != default(VcTime))
        {
          if (!AtEditSchedule.SubjectActs.ContainsKey(current.From.Value))
            AtEditSchedule.SubjectActs[current.From.Value] = new HashSet20<EnVCLessonAct>();
        }
        if (current.To != default(VcTime))
        {
          if (!AtEditSchedule.SubjectActs.ContainsKey(current.To.Value))
            AtEditSchedule.SubjectActs[current.To.Value] = new HashSet20<EnVCLessonAct>();
        }
        foreach (var item in lesson.ExSubjectIdList)
        {
          if (current.From != default(VcTime))
          {
            var set = AtEditSchedule.SubjectActs[current.From.Value];
            set.Remove(current.Act);
            if (current.Act.IsDblAct)
            {
              if (!AtEditSchedule.SubjectActs.ContainsKey(current.From.GetNext().Value))
                AtEditSchedule.SubjectActs[current.From.GetNext().Value] = new HashSet20<EnVCLessonAct>();
              AtEditSchedule.SubjectActs[current.From.GetNext().Value].Remove(current.Act);
            }
          }
          if (current.To != default(VcTime))
          {
            var set = AtEditSchedule.SubjectActs[current.To.Value];
            set.Add(current.Act);
            if (current.Act.IsDblAct)
            {
              if (!AtEditSchedule.SubjectActs.ContainsKey(current.To.GetNext().Value))
                AtEditSchedule.SubjectActs[current.To.GetNext().Value] = new HashSet20<EnVCLessonAct>();
              AtEditSchedule.SubjectActs[current.To.GetNext().Value].Add(current.Act);
            }
          }
        }

        // For squads, the From side is only touched if a set already exists there. A missing To
        // set is created already holding the act.
        foreach (var item in lesson.ExSquadIdList)
        {
          if (!AtEditSchedule.SquadTimeActs.ContainsKey(item))
            AtEditSchedule.SquadTimeActs[item] = new Dictionary<int, HashSet20<EnVCLessonAct>>();
          if (current.From != default(VcTime))
          {
            var dict = AtEditSchedule.SquadTimeActs[item];
            if (dict.ContainsKey(current.From.Value))
              dict[current.From.Value].Remove(act);
          }
          if (current.To != default(VcTime))
          {
            var dict = AtEditSchedule.SquadTimeActs[item];
            if (!dict.ContainsKey(current.To.Value))
              dict[current.To.Value] = new HashSet20<EnVCLessonAct>() { act };
            else
            {
              if (!dict[current.To.Value].Contains(act))
                dict[current.To.Value].Add(act);
            }
          }
        }
      }
    }

    /// <summary>
    /// Locks the given acts. See SetActsLocked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public KeyText<bool> LockActs(IList<EnVCLessonAct> values)
    {
      return this.SetActsLocked(values, true);
    }

    /// <summary>
    /// Unlocks the given acts. See SetActsLocked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public KeyText<bool> UnLockActs(IList<EnVCLessonAct> values)
    {
      return this.SetActsLocked(values, false);
    }

    /// <summary>
    /// Sets IsLocked on the schedule's own copy of each act, found by AutoId, and on the passed
    /// item. Squads are gathered only from acts whose state actually changed, so re-locking a
    /// locked act refreshes no schedule.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    KeyText<bool> SetActsLocked(IList<EnVCLessonAct> values, bool act)
    {
      RBTreeSet20<long> squadIds = new RBTreeSet20<long>();
      foreach (var item in values)
      {
        EnVCLessonActEgn toAct = AtEditSchedule.GetAllLessonActDict()[item.AutoId];
        if (toAct.IsLocked != act)
        {
          toAct.IsLocked = act;
          foreach (var squadid in toAct.Lesson.EachSquadId())
            squadIds.Add(squadid);
        }
        item.IsLocked = act;
      }
      // Only the IsLocked column of the passed list is written, after all in-memory changes are
      // made.
      VCClientAppCommon.BizLogic.DbHelper.Update_List<EnVCLessonAct>(values, new string[] { nameof(CalnoVia.MINEREX.Model.EnVCLessonAct.IsLocked) });
      // Each affected squad's schedule is flagged modified before the schedule and lesson change
      // events fire. An empty list still saves, still raises both events and still returns true.
      foreach (var id in squadIds)
        this.AtEditSchedule.SquadSchedule()[id].SetModified(LessonData.GetLessonActDict());
      UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleChanged });
      UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.LessonChanged });
      return new KeyText<bool>(true);
    }

    /// <summary>
    /// Builds two slot matrices for sourceAct. TargetMatrix marks the slots the act may go to.
    /// SwapValueMatrix ranks each slot by its score. sourceEntity is only copied into the result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DtActSwapAnalysis GetActSwapAnalysis(IRootEntity sourceEntity, EnVCLessonAct sourceAct)
    {
      var currentAct = this.AtEditSchedule.GetAllLessonActDict()[sourceAct.AutoId];
      // Records the act being analysed in AtEditScheduleV5.
      this.AtEditScheduleV5 = sourceAct;
      // An act that is not in the schedule gets a default SourceTime, which also skips the
      // own-slot mark below.
      VcTime currentTime = (currentAct.IsInSchedule) ? currentAct.Time : default(VcTime);
      DtActSwapAnalysis result = new DtActSwapAnalysis();
      result.SourceEntity = sourceEntity;
      result.SourceAct = sourceAct;
      result.SourceTime = currentTime;
      var toMatrix = GetActOperationMatrix(sourceAct.AutoId);
      result.TargetMatrix = new VcTimeMatrix<bool>(this.Solution);
      foreach (var value2 in this.Solution.EachTimeValue())
      {
        // A slot is a target when the operation matrix holds a non-null entry for it.
        result.TargetMatrix[value2] = (toMatrix[value2] != null);
      }
      // A scheduled act's current slot is always marked, even when the operation matrix has no
      // entry there.
      if (currentTime != default(VcTime))
        result.TargetMatrix[currentTime] = true;

      result.SwapValueMatrix = new VcTimeMatrix<AbsRule>(this.Solution);
      // Scores are built from the same operation matrix, with true as the second argument, so both
      // matrices in the result are based on one set of candidate slots.
      var matrixOfTaget = BuildActScoreMatrix(sourceAct, true, toMatrix);
      foreach (var value2 in this.Solution.EachTimeValue())
      {
        var analyItem = matrixOfTaget[value2];
        // A slot with no score is ranked Estop. Every other slot gets the
        // rank of its aggregated score.
        result.SwapValueMatrix[value2] = analyItem == null ? AbsRule.Estop : CompareRuleRank(analyItem);
      }
      return result;
    }

    /// <summary>
    /// Returns the raw score matrix that GetActSwapAnalysis ranks, built from the same operation
    /// matrix and with the same true argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public VcTimeMatrix<ActScoreAggregate> GetActScores(IRootEntity sourceEntity, EnVCLessonAct sourceAct)
    {
      var toMatrix = GetActOperationMatrix(sourceAct.AutoId);
      return BuildActScoreMatrix(sourceAct, true, toMatrix);
    }

    /// <summary>
    /// Returns true when any entity of the lesson appears in the meeting set for vcTime. If there
    /// are no meetings at that time, the result is false without looking up the lesson.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool HasMeeting(long lessonId, VcTime vcTime)
    {
      HashSet20<EntityIdf> set;
      if (LessonData.GetMeetingDict().TryGetValue(vcTime, out set))
      {
        foreach (var item in LessonData.LessonsDict()[lessonId].EachEntitys)
        {
          if (set.Contains(new EntityIdf(item)))
          {
            return true;
          }
        }
      }
      return false;
    }
  }
}
