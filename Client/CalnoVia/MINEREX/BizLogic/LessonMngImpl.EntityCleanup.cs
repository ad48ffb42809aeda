/*
 * Deletes or detaches the scheduling rows that refer to a grade, class, subject or teacher of a
 * plan, and separately flags every lesson of a plan as out of sync. DispatchEntityCleanup picks a
 * cleanup routine from the runtime type of the entity. Grades and subjects remove their grade
 * lessons together with the lessons built on them. Classes and subjects clear matching id slots on
 * lessons and delete a lesson once no slot is left, while teachers only have their slots cleared.
 * Wherever a lesson is deleted, its lesson acts, pre-schedules and RlnAndRuleMng.DeleteLessons are
 * handled before the lesson row itself goes.
 */
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using System.Data;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        /// <summary>
        /// 将方案中所有课次标记为占用资源
        /// </summary>
        /// <param name="enVCSolution"></param>
        internal void ArchiveSolutionLessons(EnVCSolution enVCSolution)
        {
            // Marks every lesson in the given plan out of sync, in a single update
            // filtered by the plan id.
            WhereList whereList = new WhereList();
            // The plan's own AutoId is matched against the lessons' SolutionId column, so only
            // lessons of this one plan are touched.
            whereList.Add(new WhereNodeInt("SolutionId", enVCSolution.AutoId));

            this.ThisModule.DbHelper.Update_Where<EnVCLesson>(whereList,
                new KeyValue<string, object>(nameof(EnVCLesson.IsOutOfSync), true));

        }

        /// <summary>
        /// Routes cleanup by the entity's concrete type; an entity that is none of the six checked
        /// types falls through every branch and nothing is changed.
        /// </summary>
        internal void DispatchEntityCleanup(ISlnEntity islnEntity)
        {
            if (islnEntity is EnVCGrade)
            {
                CleanupGradeDependencies(islnEntity);
            }
            else if (islnEntity is EnVCSquad)
            {
                CleanupSquadDependencies(islnEntity);
            }
            else if (islnEntity is EnVCSubject)
            {
                CleanupSubjectDependencies(islnEntity);
            }
            else if (islnEntity is EnVCTeacher)
            {
                CleanupTeacherDependencies(islnEntity);
            }
            else if (islnEntity is EnVCClassroom)
            {
                // Classrooms and resources are handled by separate routines rather than by the
                // slot-clearing code below.
                ClearClassroomReferences(islnEntity);
            }
            else if (islnEntity is EnVCResource)
            {
                ClearResourceReferences(islnEntity);
            }
        }

        /// <summary>
        /// Removes everything hanging off a grade within its plan: the grade's grade lessons, every
        /// lesson derived from them, and the rows and relations attached to both.
        /// </summary>
        private void CleanupGradeDependencies(ISlnEntity islnEntity)
        {
            // Both filters are applied, so a grade id is only matched inside the entity's own
            // plan.
            WhereList whereForGradeLesson = new WhereList();
            whereForGradeLesson.Add(new WhereNodeInt("SolutionId", islnEntity.SolutionId));
            whereForGradeLesson.Add(new WhereNodeInt("GradeId", islnEntity.AutoId));
            IList<EnVCGradeLesson> gradelessons = this.ThisModule.DbHelper.Query< EnVCGradeLesson>(whereForGradeLesson);
            // With no grade lessons the grade has nothing derived from it and the whole block is
            // skipped.
            if (gradelessons.Count > 0)
            {
                // Lessons are found through their GradeLessonId, so this list holds exactly the
                // lessons generated from the grade's grade lessons.
                IList<EnVCLesson> lessons = this.ThisModule.DbHelper.Query<EnVCLesson>(
                    new WhereList(
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeIntIn("GradeLessonId", gradelessons.Select(item => item.AutoId))));

                // Lesson acts and pre-schedules keyed by LessonId are removed first so no row is
                // left pointing at a lesson that is about to be deleted.
                this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                    new WhereList(
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeIntIn("LessonId", lessons.Select(item => item.AutoId))));

                this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                    new WhereList(
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeIntIn("LessonId", lessons.Select(item => item.AutoId))));

                foreach (EnVCLesson item in lessons)
                {
                    // DeleteLessons is called for each lesson before the lesson rows are removed,
                    // so relations and rules that point at the lesson are dealt with while it
                    // still exists.
                    this.ThisModule.RlnAndRuleMng.DeleteLessons(item);
                }
                // The lesson rows go only after their acts, pre-schedules and relations have been
                // cleared above.
                this.ThisModule.DbHelper.Delete_List(lessons);



                // A second pre-schedule pass targets rows tied to the grade lesson itself through
                // GradeLessonId, which the LessonId pass above does not reach.
                this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                    new WhereList(
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeIntIn("GradeLessonId", gradelessons.Select(item => item.AutoId))));


                // The same DeleteLessons call used for lessons is made for each grade lesson
                // before its row is deleted, mirroring the lesson order.
                foreach (EnVCGradeLesson item in gradelessons)
                {
                    this.ThisModule.RlnAndRuleMng.DeleteLessons(item);
                }
                this.ThisModule.DbHelper.Delete_List(gradelessons);
            }
        }

        /// <summary>
        /// Takes a class out of every lesson of its plan, either by deleting the lesson or by
        /// clearing the class from its slots.
        /// </summary>
        private void CleanupSquadDependencies(ISlnEntity islnEntity)
        {
            // A lesson has twelve class slots, and this query finds the plan's lessons that hold
            // the class in one of them.
            IList<EnVCLesson> lessons = this.ThisModule.DbHelper.Query<EnVCLesson>(
                    new WhereList(
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeIntMultiattribute("Squad1Id,Squad2Id,Squad3Id,Squad4Id,Squad5Id,Squad6Id,Squad7Id,Squad8Id,Squad9Id,Squad10Id,Squad11Id,Squad12Id", islnEntity.AutoId)));

            if (lessons.Count != 0)
            {
                foreach (EnVCLesson lesson in lessons)
                {
                    // An odd/even-week lesson of either form pairs its classes, so losing
                    // any one class deletes the whole lesson instead of leaving a partial group.
                    if (lesson.CombinedKind == LessonCombinedKind.SimulOddEvenWeek
                        || lesson.CombinedKind == LessonCombinedKind.OddEvenWeek)
                    {
                        // Deletion order for a single lesson: its acts, then its relations and
                        // rules, then its pre-schedules, then the lesson row.
                        this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                        new WhereList(
                        new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                        new WhereNodeInt("LessonId", lesson.AutoId)));

                        this.ThisModule.RlnAndRuleMng.DeleteLessons(lesson);

                        this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                        new WhereList(
                        new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                        new WhereNodeInt("LessonId", lesson.AutoId)));

                        this.ThisModule.DbHelper.Delete(lesson);
                    }
                    else
                    {
                        // Every slot holding the class is reset to 0, so a class listed twice is
                        // cleared twice; other slots keep their values. Example: with Squad1Id 7
                        // and Squad2Id 9, removing class 7 leaves Squad1Id 0 and Squad2Id 9.
                        if (lesson.Squad1Id == islnEntity.AutoId)
                        {
                            lesson.Squad1Id = 0;
                        }
                        if (lesson.Squad2Id == islnEntity.AutoId)
                        {
                            lesson.Squad2Id = 0;
                        }
                        if (lesson.Squad3Id == islnEntity.AutoId)
                        {
                            lesson.Squad3Id = 0;
                        }
                        if (lesson.Squad4Id == islnEntity.AutoId)
                        {
                            lesson.Squad4Id = 0;
                        }
                        if (lesson.Squad5Id == islnEntity.AutoId)
                        {
                            lesson.Squad5Id = 0;
                        }
                        if (lesson.Squad6Id == islnEntity.AutoId)
                        {
                            lesson.Squad6Id = 0;
                        }
                        if (lesson.Squad7Id == islnEntity.AutoId)
                        {
                            lesson.Squad7Id = 0;
                        }
                        if (lesson.Squad8Id == islnEntity.AutoId)
                        {
                            lesson.Squad8Id = 0;
                        }
                        if (lesson.Squad9Id == islnEntity.AutoId)
                        {
                            lesson.Squad9Id = 0;
                        }
                        if (lesson.Squad10Id == islnEntity.AutoId)
                        {
                            lesson.Squad10Id = 0;
                        }
                        if (lesson.Squad11Id == islnEntity.AutoId)
                        {
                            lesson.Squad11Id = 0;
                        }
                        if (lesson.Squad12Id == islnEntity.AutoId)
                        {
                            lesson.Squad12Id = 0;
                        }

                        // SquadCount is checked only after all twelve slots are cleared, so the
                        // lesson is deleted when the removed class was the last one left.
                        if (lesson.SquadCount == 0)//当班级数减少到0时，课次删除。
                        {
                            // Same order as the odd/even branch: acts, relations and rules,
                            // pre-schedules, then the lesson.
                            this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                            new WhereList(
                            new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                            new WhereNodeInt("LessonId", lesson.AutoId)));

                            this.ThisModule.RlnAndRuleMng.DeleteLessons(lesson);

                            this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                            new WhereList(
                            new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                            new WhereNodeInt("LessonId", lesson.AutoId)));

                            this.ThisModule.DbHelper.Delete(lesson);
                        }
                        else
                        {
                            // A lesson that still has classes is saved with its cleared slots
                            // instead of being deleted.
                            this.ThisModule.Business.Update(lesson, new string[0]);
                        }

                        
                    }

                }
            }

        }

        /// <summary>
        /// Removes a subject in two stages: first the grade lessons for that subject and every
        /// lesson derived from them, then lessons that carry the subject directly in one of six
        /// subject slots.
        /// </summary>
        private void CleanupSubjectDependencies(ISlnEntity islnEntity)
        {
            // Grade lessons are matched on SubjectId alone, and the lesson, act and pre-schedule
            // filters in this block likewise carry no SolutionId condition.
            WhereList whereForGradeLesson = new WhereList();
            whereForGradeLesson.Add(new WhereNodeInt("SubjectId", islnEntity.AutoId));

            IList<EnVCGradeLesson> gradelessons = this.ThisModule.DbHelper.Query<EnVCGradeLesson>(whereForGradeLesson);
            if (gradelessons.Count > 0)
            {
                IList<EnVCLesson> lessons = this.ThisModule.DbHelper.Query<EnVCLesson>(
                    new WhereList(
                    new WhereNodeIntIn("GradeLessonId", gradelessons.Select(item => item.AutoId))));

                // Acts and pre-schedules keyed by LessonId are cleared before the lessons are
                // deleted, as in the grade routine.
                this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                    new WhereList(
                    new WhereNodeIntIn("LessonId", lessons.Select(item => item.AutoId))));

                this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                    new WhereList(
                    new WhereNodeIntIn("LessonId", lessons.Select(item => item.AutoId))));

                foreach (EnVCLesson item in lessons)
                {
                    this.ThisModule.RlnAndRuleMng.DeleteLessons(item);
                }
                this.ThisModule.DbHelper.Delete_List(lessons);


                // Pre-schedules attached through GradeLessonId are removed before the grade
                // lessons themselves.
                this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                    new WhereList(
                    new WhereNodeIntIn("GradeLessonId", gradelessons.Select(item => item.AutoId))));

                foreach (EnVCGradeLesson item in gradelessons)
                {
                    this.ThisModule.RlnAndRuleMng.DeleteLessons(item);
                }
                this.ThisModule.DbHelper.Delete_List(gradelessons);
                
            }

            // The second stage looks at lessons selected by a null condition on GradeLessonId that
            // list the subject in any of their six subject slots.
            WhereList whereForLesson = new WhereList();
            whereForLesson.Add(new WhereNodeNull("GradeLessonId", true));
            whereForLesson.Add(new WhereNodeIntMultiattribute("Subject1Id,Subject2Id,Subject3Id,Subject4Id,Subject5Id,Subject6Id", islnEntity.AutoId));

            IList<EnVCLesson> subjectLessons = this.ThisModule.DbHelper.Query<EnVCLesson>(whereForLesson);
            if (subjectLessons.Count != 0)
            {
                foreach (EnVCLesson lesson in subjectLessons)
                {
                    // Only selective and delamination lessons can carry several subjects, so only
                    // those are detached; any other lesson that uses the subject is deleted.
                    if (lesson.CombinedKind != LessonCombinedKind.Selective
                        && lesson.CombinedKind != LessonCombinedKind.Delamination)
                    {
                        // Deletion order for one lesson: acts, relations and rules, pre-schedules,
                        // then the lesson row.
                        this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                        new WhereList(
                        new WhereNodeInt("LessonId", lesson.AutoId)));

                        this.ThisModule.RlnAndRuleMng.DeleteLessons(lesson);

                        this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                        new WhereList(
                        new WhereNodeInt("LessonId", lesson.AutoId)));

                        this.ThisModule.DbHelper.Delete(lesson);
                    }
                    else
                    {
                        // Each subject slot shares its index with a teacher, classroom and
                        // resource slot, so all four are cleared together. Example: the subject
                        // sitting in slot 3 resets Subject3Id, Teacher3Id, Classroom3Id and
                        // Resource3Id to 0 while slots 1, 2, 4, 5 and 6 stay as they were.
                        if (lesson.Subject1Id == islnEntity.AutoId)
                        {
                            lesson.Subject1Id = 0;
                            lesson.Teacher1Id = 0;
                            lesson.Classroom1Id = 0;
                            lesson.Resource1Id = 0;
                        }
                        if (lesson.Subject2Id == islnEntity.AutoId)
                        {
                            lesson.Subject2Id = 0;
                            lesson.Teacher2Id = 0;
                            lesson.Classroom2Id = 0;
                            lesson.Resource2Id = 0;
                        }
                        if (lesson.Subject3Id == islnEntity.AutoId)
                        {
                            lesson.Subject3Id = 0;
                            lesson.Teacher3Id = 0;
                            lesson.Classroom3Id = 0;
                            lesson.Resource3Id = 0;
                        }
                        if (lesson.Subject4Id == islnEntity.AutoId)
                        {
                            lesson.Subject4Id = 0;
                            lesson.Teacher4Id = 0;
                            lesson.Classroom4Id = 0;
                            lesson.Resource4Id = 0;
                        }
                        if (lesson.Subject5Id == islnEntity.AutoId)
                        {
                            lesson.Subject5Id = 0;
                            lesson.Teacher5Id = 0;
                            lesson.Classroom5Id = 0;
                            lesson.Resource5Id = 0;
                        }
                        if (lesson.Subject6Id == islnEntity.AutoId)
                        {
                            lesson.Subject6Id = 0;
                            lesson.Teacher6Id = 0;
                            lesson.Classroom6Id = 0;
                            lesson.Resource6Id = 0;
                        }

                        // SubjectCount is checked only after the six slots are processed, so a
                        // lesson that loses its last subject is deleted rather than kept with no
                        // subject.
                        if (lesson.SubjectCount == 0)
                        {
                            this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                            new WhereList(
                            new WhereNodeInt("LessonId", lesson.AutoId)));

                            this.ThisModule.RlnAndRuleMng.DeleteLessons(lesson);

                            this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                            new WhereList(
                            new WhereNodeInt("LessonId", lesson.AutoId)));

                            this.ThisModule.DbHelper.Delete(lesson);
                        }
                        else
                        {
                            // A lesson that still has at least one subject is saved with the
                            // cleared slot groups.
                            this.ThisModule.Business.Update(lesson, new string[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a teacher out of lessons by clearing every matching teacher slot, then removes the
        /// teacher's meeting rows; unlike the class and subject routines, no lesson is ever deleted
        /// here.
        /// </summary>
        private void CleanupTeacherDependencies(ISlnEntity islnEntity)
        {
            WhereList whereForLesson = new WhereList();
            // A lesson has twelve teacher slots, and this condition finds lessons that name the
            // teacher in one of them; no SolutionId filter is added.
            whereForLesson.Add(new WhereNodeIntMultiattribute("Teacher1Id,Teacher2Id,Teacher3Id,Teacher4Id,Teacher5Id,Teacher6Id,Teacher7Id,Teacher8Id,Teacher9Id,Teacher10Id,Teacher11Id,Teacher12Id", islnEntity.AutoId));
            
            IList<EnVCLesson> lessons = this.ThisModule.DbHelper.Query<EnVCLesson>(whereForLesson);
            foreach (EnVCLesson lesson in lessons)
            {
                // Only slots equal to the teacher's id are reset to 0, so a lesson shared with
                // other teachers keeps them.
                if (lesson.Teacher1Id == islnEntity.AutoId)
                {
                    lesson.Teacher1Id = 0;
                }
                if (lesson.Teacher2Id == islnEntity.AutoId)
                {
                    lesson.Teacher2Id = 0;
                }
                if (lesson.Teacher3Id == islnEntity.AutoId)
                {
                    lesson.Teacher3Id = 0;
                }
                if (lesson.Teacher4Id == islnEntity.AutoId)
                {
                    lesson.Teacher4Id = 0;
                }
                if (lesson.Teacher5Id == islnEntity.AutoId)
                {
                    lesson.Teacher5Id = 0;
                }
                if (lesson.Teacher6Id == islnEntity.AutoId)
                {
                    lesson.Teacher6Id = 0;
                }
                if (lesson.Teacher7Id == islnEntity.AutoId)
                {
                    lesson.Teacher7Id = 0;
                }
                if (lesson.Teacher8Id == islnEntity.AutoId)
                {
                    lesson.Teacher8Id = 0;
                }
                if (lesson.Teacher9Id == islnEntity.AutoId)
                {
                    lesson.Teacher9Id = 0;
                }
                if (lesson.Teacher10Id == islnEntity.AutoId)
                {
                    lesson.Teacher10Id = 0;
                }
                if (lesson.Teacher11Id == islnEntity.AutoId)
                {
                    lesson.Teacher11Id = 0;
                }
                if (lesson.Teacher12Id == islnEntity.AutoId)
                {
                    lesson.Teacher12Id = 0;
                }

                // Each matched lesson is saved, whether or not any teacher slots remain filled.
                this.ThisModule.Business.Update(lesson, new string[0]);
            }

            // Meeting-teacher rows are matched by TeacherId alone and deleted in one statement
            // after the lessons are updated.
            WhereList wheres= new WhereList();
            wheres.Add(new WhereNodeInt("TeacherId", islnEntity.AutoId));
           this.ThisModule.DbHelper.Delete_Where<EnVCMeetingTeacher>(wheres);
        }

    }
}
