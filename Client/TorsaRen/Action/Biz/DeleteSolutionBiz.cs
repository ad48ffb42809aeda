using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Action.Biz
{
    /// <summary>
    /// Deletes a timetabling solution and every row that carries its SolutionId, then the solution
    /// record itself.
    /// </summary>
    class DeleteSolutionBiz
    {
        ORMDbHelperImpl ormdbHelperImp;
        public DeleteSolutionBiz(ORMDbHelperImpl ormdbHelperImp)
        {
            this.ormdbHelperImp = ormdbHelperImp;
        }

        /// <summary>
        /// Always reports true; this method never reports failure through the return value.
        /// </summary>
        public KeyText<bool> Execute(EnVCSolution solution)
        {
            // One filter on SolutionId is shared by every delete below, so each table is cleared
            // only for this solution.
            WhereList ws = new WhereList
            {
                new WhereNodeInt("SolutionId", solution.AutoId)
            };

            //班级学期现行S
            ormdbHelperImp.Delete_Where<EnVCEntityTimeAbsRule>(ws);
            //教材章节课次定义S
            ormdbHelperImp.Delete_Where<EnVCGroupOfLsnSeries>(ws);
            //教师合班活动合并S
            ormdbHelperImp.Delete_Where<EnVCGroupOfTchActSumSmooth>(ws);
            //教师互斥规则S
            ormdbHelperImp.Delete_Where<EnVCGroupOfTchMutex>(ws);
            //教师合班活动风格S
            ormdbHelperImp.Delete_Where<EnVCGroupOfTchStyle>(ws);
            //教师视图S
            ormdbHelperImp.Delete_Where<EnVCGroupOfView>(ws);
            //磋商教师列表
            ormdbHelperImp.Delete_Where<EnVCMeetingTeacher>(ws);
            //磋商活动列表
            ormdbHelperImp.Delete_Where<EnVCMeetingAct>(ws);
            //磋商方案E
            ormdbHelperImp.Delete_Where<EnVCMeeting>(ws);
            //排课实体锁定
            ormdbHelperImp.Delete_Where<EnVCEntityLock>(ws);
            //排课教师决定性排课
            ormdbHelperImp.Delete_Where<EnVCLessonAct>(ws);
            //排课预排
            ormdbHelperImp.Delete_Where<EnVCPreSchedule>(ws);
            //科目E
            ormdbHelperImp.Delete_Where<EnVCLesson>(ws);
            //教材版别课时定义D
            ormdbHelperImp.Delete_Where<EnVCGradeLesson>(ws);
            //课时类型
            ormdbHelperImp.Delete_Where<EnVCLessonCategory>(ws);
            //班级E
            ormdbHelperImp.Delete_Where<EnVCSquad>(ws);
            //年级E
            ormdbHelperImp.Delete_Where<EnVCGrade>(ws);
            //教室E
            ormdbHelperImp.Delete_Where<EnVCClassroom>(ws);
            //校区E
            ormdbHelperImp.Delete_Where<EnVCArea>(ws);
            //资源E
            ormdbHelperImp.Delete_Where<EnVCResource>(ws);
            //排课方案配置
            ormdbHelperImp.Delete_Where<EnVCSolutionCfg>(ws);
            //数据版本
            ormdbHelperImp.Delete_Where<EnVCSolutionSnapshot>(ws);

            //教师特殊规则
            ormdbHelperImp.Delete_Where<Data.Rule.EnVCTeacherSpecialRule>(ws);
            // Detail rows go by SolutionId alone, not through their parent rule, so clearing them
            // after the parent still reaches every row.
            ormdbHelperImp.Delete_Where<Data.Rule.EnVCTeacherSpecialRuleDetails>(ws);

            // Exam tables are cleared in this order by SolutionId; none of these deletes depends
            // on a row removed earlier.
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCExamination>(ws);
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCExamScreening>(ws);
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCExamRoom>(ws);
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCExamSubject>(ws);
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCScreeningBanTeacher>(ws);
            ormdbHelperImp.Delete_Where<Data.Exam.EnVCExamSubjectAct>(ws);

            // Class time, public time and temporary change rows are scoped by SolutionId like
            // everything above.
            ormdbHelperImp.Delete_Where<Data.EnVCClassTime>(ws);
            ormdbHelperImp.Delete_Where<Data.EnVCPublicTime>(ws);
            ormdbHelperImp.Delete_Where<Data.EnVCTempChangeAct>(ws);

            //最后删除方案
            ormdbHelperImp.Delete<EnVCSolution>(solution);

            // Reaching this line means every delete call returned without throwing.
            return new KeyText<bool>(true);
        }
    }
}
