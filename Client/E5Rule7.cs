/*
 * Scores candidate schedule operations by how much each would reduce a mismatch cost, producing
 * one integer per time slot. Both evaluators follow the same shape: they collect the affected
 * entities from the operations in the detail matrix, score each entity once against the current
 * schedule, then re-score only the entities a slot's operation touches, using a
 * ScheduleTimeMatrixBuilder constructed with that operation, and store baseline minus new score. A
 * positive cell therefore means fewer mismatches than now, and zero or negative means no gain.
 * SquadCostEvaluator counts subject and teacher differences between paired days for squads, while
 * TeacherCostEvaluator sums ScheduleConflictChecker grade-lesson results per teacher.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

using System.Collections;
using TorsaRen;


/// <summary>
/// Holds only the schedule manager, and every lesson lookup and matrix build goes through it, so it
/// must be non-null before BuildMatrix is called.
/// </summary>
class SquadCostEvaluator : IMatrixBuilder
{
    private ScheduleMngImplV4 _scheduleMng;

    public SquadCostEvaluator(ScheduleMngImplV4 _scheduleMng)
    {
        SetScheduleMng(_scheduleMng);
    }

    internal ScheduleMngImplV4 GetScheduleMng()
    {
        return _scheduleMng;
    }

    void SetScheduleMng(ScheduleMngImplV4 _scheduleMng)
    {
        this._scheduleMng = _scheduleMng;
    }

    public VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn stu, VcTimeMatrix<DtOperation> detail)
    {
        ScheduleTimeMatrixBuilder builder = new ScheduleTimeMatrixBuilder(GetScheduleMng());

        // Squad ids from the lessons of every operation in every enabled cell; a set, so each
        // squad is scored once even when many operations involve it.
        RBTreeSet20<long> AllSquad = new RBTreeSet20<long>();
        foreach (VcTimeValue<DtOperation> val in detail.EachEnabled())
        {
            foreach (DtOperationItem item in val.Value.Details)
            {
                // The dictionary indexer throws if an operation's lesson id is not a key of the
                // lesson dictionary.
                foreach (ISlnEntity slnEntity in GetScheduleMng().LessonData.LessonsDict()[item.Act.LessonId].EachEntitys)
                {
                    if (slnEntity is EnVCSquad)
                        AllSquad.Add(slnEntity.AutoId);
                }
            }
        }

        // Baseline per squad: the mismatch count of the squad's timetable from the builder that
        // has no operation.
        SortedDictionary<long, int> sqDict = new SortedDictionary<long, int>();
        foreach (long sid in AllSquad)
        {
            VcTimeMatrix<EnVCLessonAct> matrix = builder.BuildTimeMatrix(new EnVCSquad() { AutoId = sid });
            sqDict.Add(sid, CountMismatches(matrix));
        }

        VcTimeMatrix<int> ret = new VcTimeMatrix<int>(GetScheduleMng().Solution);
        // Only slots that hold an operation in detail are written here.
        foreach (int tv in GetScheduleMng().Solution.EachTimeValue())
        {
            if (detail[tv] != null)
            {
                DtOperation operation = detail[tv];
                // A second builder that is given this slot's operation; the matrices it builds are
                // scored against the baseline from the plain builder.
                ScheduleTimeMatrixBuilder overlap = new ScheduleTimeMatrixBuilder(GetScheduleMng(), operation);
                RBTreeSet20<long> sqInTime = new RBTreeSet20<long>();
                foreach (DtOperationItem item in operation.Details)
                {
                    foreach (ISlnEntity slnEntity in GetScheduleMng().LessonData.LessonsDict()[item.Act.LessonId].EachEntitys)
                    {
                        if (slnEntity is EnVCSquad)
                            sqInTime.Add(slnEntity.AutoId);
                    }
                }

                int optTotal = 0;
                int optScore = 0;
                foreach (long sid in sqInTime)
                {
                    optTotal += sqDict[sid];
                    VcTimeMatrix<EnVCLessonAct> matrix = overlap.BuildTimeMatrix(new EnVCSquad() { AutoId = sid });
                    optScore += CountMismatches(matrix);
                }

                // Baseline minus new count, e.g. two squads with baselines 5 and 3 that score 4
                // and 3 here give 8 - 7 = 1.
                ret[tv] = optTotal - optScore;
            }
        }

        return ret;
    }

    /// <summary>
    /// Compares each enabled time on day 30 or earlier with the time 30 days later and counts how
    /// the two slots differ in one squad's matrix.
    /// </summary>
    private int CountMismatches(VcTimeMatrix<EnVCLessonAct> matrix)
    {
        int subjectDiff = 0;
        int teacherDiff = 0;
        foreach (VcTime tm in GetScheduleMng().Solution.EachTime())
        {
            if (tm.Day <= 30)
            {
                VcTime pairTime = tm;
                pairTime.Day += 30;
                // Times whose partner time is not enabled are skipped entirely.
                if (GetScheduleMng().Solution.TimeIsEnabled(pairTime, false))
                {
                    EnVCLessonAct act = matrix[tm];
                    EnVCLessonAct pairAct = matrix[pairTime];
                    // An empty slot counts as subject 0, so an empty slot opposite an occupied one
                    // is a subject difference, while two empty slots match.
                    long subject = act == null ? 0L : GetScheduleMng().LessonData.LessonsDict()[act.LessonId].Lesson.Subject1Id;
                    long pairSubject = pairAct == null ? 0L : GetScheduleMng().LessonData.LessonsDict()[pairAct.LessonId].Lesson.Subject1Id;
                    if (subject != pairSubject)
                    {
                        subjectDiff++;
                        // Teacher differences are only checked when the subjects already differ
                        // and both slots hold an act.
                        if (act != null && pairAct != null)
                        {
                            long teacher = GetScheduleMng().LessonData.LessonsDict()[act.LessonId].Lesson.Teacher1Id;
                            long pairTeacher = GetScheduleMng().LessonData.LessonsDict()[pairAct.LessonId].Lesson.Teacher1Id;
                            if (teacher != pairTeacher)
                                teacherDiff++;
                        }
                    }
                }
            }
        }

        // Integer division halves teacher differences rounding down: 4 subject differences and 3
        // teacher differences return 4 + 1 = 5.
        return subjectDiff + teacherDiff / 2;
    }
}

/// <summary>
/// Same contract as SquadCostEvaluator, but the entities scored are teachers and the score comes
/// from ScheduleConflictChecker.CheckGradeLessonSquads over each teacher's grade lessons.
/// </summary>
class TeacherCostEvaluator : IMatrixBuilder
{
    private ScheduleMngImplV4 _scheduleMng;

    public TeacherCostEvaluator(ScheduleMngImplV4 _scheduleMng)
    {
        SetScheduleMng(_scheduleMng);
    }

    internal ScheduleMngImplV4 GetScheduleMng()
    {
        return _scheduleMng;
    }

    void SetScheduleMng(ScheduleMngImplV4 _scheduleMng)
    {
        this._scheduleMng = _scheduleMng;
    }

    public VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn stu, VcTimeMatrix<DtOperation> detail)
    {            
        // Holds teacher ids, not squad ids: a teacher is added only when its list in
        // GetTeacherGradelessons contains the lesson's grade lesson.
        RBTreeSet20<long> AllSquad = new RBTreeSet20<long>();
        // Grade lessons seen in the operations; both scoring passes consider only grade lessons in
        // this set.
        RBTreeSet20<long> AllGradeLesson = new RBTreeSet20<long>();
        foreach (VcTimeValue<DtOperation> val in detail.EachEnabled())
        {
            foreach (DtOperationItem item in val.Value.Details)                
            {                                       
                LessonManager lessonmanager  = GetScheduleMng().LessonData.LessonsDict()[item.Act.LessonId];
                if ( GetScheduleMng().FuzzyRule.GetTeacherGradelessons().ContainsKey(lessonmanager.Lesson.Teacher1Id) &&
                    TelriRio2.Any<GradeLesson>(GetScheduleMng().FuzzyRule.GetTeacherGradelessons()[lessonmanager.Lesson.Teacher1Id],
                        gradeLesson => {
                        return gradeLesson.GetGradeLessonId()  == lessonmanager.Lesson.GradeLessonId;
                    }))
                {
                    AllSquad.Add (lessonmanager.Lesson.Teacher1Id);                        
                    AllGradeLesson.Add(lessonmanager.GradeLesson.AutoId);
                }
            }
        }

        Dictionary<long, int> sqDict = new Dictionary<long, int>();
        foreach (long tid in AllSquad)
        {
            // This indexer cannot miss, because a teacher enters AllSquad only after ContainsKey
            // succeeded on the same dictionary.
            IList<GradeLesson> gl = GetScheduleMng().FuzzyRule.GetTeacherGradelessons()[tid];
            List<EnVCLessonActEgn> lessonActs = 
                    new List<EnVCLessonActEgn>();
            
            // Baseline acts: this teacher's acts that are in the schedule and belong to a
            // collected grade lesson, ordered by TimeValue.
            foreach (EnVCLessonActEgn act in GetScheduleMng().AtEditSchedule.GetAllLessonActDict().Values)
            {
                if (act.IsInSchedule && act.Lesson.Teacher1Id == tid)
                    if (AllGradeLesson.Contains(act.Lesson.GradeLessonId))
                    {
                        lessonActs.Add(act);
                    }                       
            }
            lessonActs = TelriRio2.ToList<EnVCLessonActEgn>(TelriRio2.OrderBy<EnVCLessonActEgn, int>(lessonActs, foo => foo.TimeValue));
            int score = 0;
            foreach (GradeLesson cs in gl)
            {      
                if (AllGradeLesson.Contains(cs.GetGradeLessonId()))
                    score += ScheduleConflictChecker.CheckGradeLessonSquads(lessonActs, cs, null);
            }
            // Sum of CheckGradeLessonSquads over the teacher's rule grade lessons that appear in
            // the operations.
            sqDict[tid] = score;
        }

        VcTimeMatrix<int> ret = new VcTimeMatrix<int>(GetScheduleMng().Solution);            
        // Unlike the squad evaluator, this pass visits only the enabled cells of detail.
        foreach (VcTimeValue<DtOperation> val in detail.EachEnabled())
        {
            // A teacher with several items in the same operation is scored once per cell.
            HashSet20<long> sqInTime = new HashSet20<long>();
            foreach (DtOperationItem item in val.Value.Details)
            {
                LessonManager lessonmanager = GetScheduleMng().LessonData.LessonsDict()[item.Act.LessonId];
                // Filtering by AllSquad keeps the sqDict[sid] lookup below from missing.
                if (AllSquad.Contains(lessonmanager.Lesson.Teacher1Id))
                    sqInTime.Add(lessonmanager.Lesson.Teacher1Id);
            }
            ScheduleTimeMatrixBuilder overlap = new ScheduleTimeMatrixBuilder(GetScheduleMng(), val.Value);
            int optTotal = 0;
            int optScore = 0;
            foreach (long sid in sqInTime)
            {
                optTotal += sqDict[sid];
                List<EnVCLessonActEgn> lessonActs = new List<EnVCLessonActEgn>();
                CalnoVia.MINEREX.Model.EntityIdf eniTeacher = new CalnoVia.MINEREX.Model.EntityIdf();
                eniTeacher.EntityTypeName = typeof(CalnoVia.MINEREX.Model.EnVCTeacher).Name;
                eniTeacher.EntityId = sid;

                // Takes all of this teacher's acts from its lessons via the entity index keyed by
                // type name and id, each adjusted by the builder holding this cell's operation;
                // acts whose adjusted TimeValue is 0 are left out.
                foreach (long lan in GetScheduleMng().LessonData.GetEntityLessonsDict()[eniTeacher])
                {
                    foreach (EnVCLessonAct  act in  GetScheduleMng().LessonData.LessonsDict()[lan].GetLessonActs())
                    {
                        EnVCLessonActEgn ac = overlap.GetLessonActAdjusted(act.AutoId);
                        if (ac.TimeValue != 0)
                            lessonActs.Add(ac);
                    }
                }

                // Sorted by TimeValue as in the baseline pass, so both scores are computed over
                // lists in the same order.
                lessonActs = TelriRio2.ToList<EnVCLessonActEgn>(TelriRio2.OrderBy<EnVCLessonActEgn, int>(lessonActs, foo => foo.TimeValue));

                IList<GradeLesson> gl = GetScheduleMng().FuzzyRule.GetTeacherGradelessons()[sid];
                foreach (GradeLesson cs in gl)
                {
                    if (AllGradeLesson.Contains(cs.GetGradeLessonId()))
                        optScore += ScheduleConflictChecker.CheckGradeLessonSquads(lessonActs, cs, null);
                }
            }

            // Positive when the operation lowers the teacher's conflict total, e.g. baseline 6 and
            // new score 4 give 2.
            ret[val.Time] = optTotal - optScore;
        }


        return ret;
    }
}
