using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using Data.Rule;

namespace View.ClientUI.Class
{
    /// <summary>
    /// Checks the invigilators of an exam act against the bans, the other duties and the teacher
    /// rules of the current exam. The data is read once, when the helper is made.
    /// </summary>
    public class ActRuleHelper
    {
        private readonly IList<EnVCScreeningBanTeacher> banTeachers;
        private readonly IList<EnVCExamSubjectAct> acts;
        private readonly IList<EnVCTeacherScreeningSpecialRule> specialRules;
        private readonly IList<EnVCLesson> lessons;

        public ActRuleHelper()
        {
            banTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.BanTeachers();
            acts = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs();
            specialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListScreeningTeacherSpecialRule();
            lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
        }

        /// <summary>
        /// 0 合适; 1 较差: an invigilator teaches this class this subject, or a teacher group rule
        /// is broken; 2 无法排: an invigilator is barred from the screening or has another duty in it.
        /// </summary>
        public int GetError(EnVCExamSubjectAct act)
        {
            int ret = 0;
            foreach (long teacherId in act.TeacherIds)
            {
                if (banTeachers.Any(item => item.TeacherId == teacherId && item.ScreeningId == act.ScreeningId))
                    return 2;
                if (acts.Any(item => item.AutoId != act.AutoId && item.ScreeningId == act.ScreeningId && item.TeacherIds.Contains(teacherId)))
                    return 2;

                if (lessons.Any(item => item.ExTeacherIdList.Contains(teacherId) && item.ExSquadIdList.Contains(act.SquadId) && item.ExSubjectIdList.Contains(act.SubjectId)))
                    ret = 1;
                foreach (var rule in specialRules.Where(item => item.ExTeacherIds.Contains(teacherId)))
                {
                    if (rule.Type == TeacherScreeningSpecialRuleType.相同考场限制
                        && act.TeacherIds.Count(id => id != teacherId && rule.ExTeacherIds.Contains(id)) > 0)
                        ret = 1;
                    if (rule.Type == TeacherScreeningSpecialRuleType.相同场次限制
                        && acts.Any(item => item.AutoId != act.AutoId && item.ScreeningId == act.ScreeningId && item.TeacherIds.Any(id => id != teacherId && rule.ExTeacherIds.Contains(id))))
                        ret = 1;
                }
            }
            return ret;
        }
    }
}
