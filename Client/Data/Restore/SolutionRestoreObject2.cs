namespace Data.Restore
{
    using CalnoVia.MINEREX.Model;
    using Data.Exam;
    using Data.Rule;
    using System.Collections.Generic;


    /// <summary>
    /// 用以恢复课表方案
    /// </summary>
    public class SolutionRestoreObject2
    {
        /// <summary>
        /// Solution ID of the main solution, stored as a string, among the several solutions held
        /// in Solutions.
        /// </summary>
        public string MainSolutionId { get; set; }

        /// <summary>
        ///课表方案
        /// </summary>
        public List<EnVCSolution> Solutions { get; set; }

        /// <summary>
        ///方案配置
        /// </summary>
        public List<EnVCSolutionCfg> SolutionCfgs { get; set; }

        /// <summary>
        ///方案快照
        /// </summary>
        public List<EnVCSolutionSnapshot> SolutionSnapshots { get; set; }

        /// <summary>
        ///年级
        /// </summary>
        public List<EnVCGrade> Grades { get; set; }

        /// <summary>
        ///班级
        /// </summary>
        public List<EnVCSquad> Squads { get; set; }

        /// <summary>
        ///科目
        /// </summary>
        public List<EnVCSubject> Subjects { get; set; }

        /// <summary>
        ///教师
        /// </summary>
        public List<EnVCTeacher> Teachers { get; set; }

        /// <summary>
        ///功能单元
        /// </summary>
        public List<EnVCArea> Areas { get; set; }

        /// <summary>
        ///教室
        /// </summary>
        public List<EnVCClassroom> Classrooms { get; set; }

        /// <summary>
        ///可选资源
        /// </summary>
        public List<EnVCResource> Resources { get; set; }

        /// <summary>
        ///课程
        /// </summary>
        public List<EnVCGradeLesson> GradeLessons { get; set; }

        /// <summary>
        ///课程目录//生活技能
        /// </summary>
        public List<EnVCLessonCategory> LessonCategorys { get; set; }

        /// <summary>
        ///课程组合
        /// </summary>
        public List<EnVCLesson> Lessons { get; set; }

        /// <summary>
        ///课程活动
        /// </summary>
        public List<EnVCLessonAct> LessonActs { get; set; }

        /// <summary>
        ///会议
        /// </summary>
        public List<EnVCMeeting> Meetings { get; set; }

        /// <summary>
        ///会议活动
        /// </summary>
        public List<EnVCMeetingAct> MeetingActs { get; set; }

        /// <summary>
        ///会议关联的教师
        /// </summary>
        public List<EnVCMeetingTeacher> MeetingTeachers { get; set; }

        /// <summary>
        ///课程预排
        /// </summary>
        public List<EnVCPreSchedule> PreSchedules { get; set; }

        /// <summary>
        ///物理作息
        /// </summary>
        public List<EnVCEntityRelation> EntityRelations { get; set; }

        /// <summary>
        ///组合排课定义
        /// </summary>
        public List<EnVCGroupOfLsnSeries> GroupOfLsnSeriess { get; set; }

        /// <summary>
        ///组合排课定义
        /// </summary>
        public List<EnVCGroupOfTchActSumSmooth> GroupOfTchActSumSmooths { get; set; }

        /// <summary>
        ///组合排课定义
        /// </summary>
        public List<EnVCGroupOfTchMutex> GroupOfTchMutexs { get; set; }

        /// <summary>
        ///组合排课定义
        /// </summary>
        public List<EnVCGroupOfTchStyle> GroupOfTchStyles { get; set; }

        /// <summary>
        ///班级、教师、物理空间视图组合定义
        /// </summary>
        public List<EnVCGroupOfView> GroupOfViews { get; set; }

        /// <summary>
        ///实体时间绝对规则
        /// </summary>
        public List<EnVCEntityTimeAbsRule> EntityTimeAbsRules { get; set; }

        /// <summary>
        ///规则组
        /// </summary>
        public List<EnVCGroupOfRule> GroupOfRules { get; set; }

        /// <summary>
        ///实体装饰后的组合时间规则
        /// </summary>
        public List<EnVCEntityCombTimeAbsRule> EntityCombTimeAbsRules { get; set; }

        /// <summary>
        ///锁定资源
        /// </summary>
        public List<EnVCEntityLock> EntityLocks { get; set; }

        /// <summary>
        ///教师特殊规则
        /// </summary>
        public List<EnVCTeacherSpecialRule> TeacherSpecialRules { get; set; }

        /// <summary>
        ///教师特殊规则明细
        /// </summary>
        public List<EnVCTeacherSpecialRuleDetails> TeacherSpecialRuleDetailss { get; set; }

        /// <summary>
        ///监考考试
        /// </summary>
        public List<EnVCExamination> Examinations { get; set; }

        /// <summary>
        ///监考场次
        /// </summary>
        public List<EnVCExamScreening> ExamScreenings { get; set; }

        /// <summary>
        ///考试考场
        /// </summary>
        public List<EnVCExamRoom> ExamRooms { get; set; }

        /// <summary>
        ///考试科目
        /// </summary>
        public List<EnVCExamSubject> ExamSubjects { get; set; }

        /// <summary>
        ///监考场次禁排教师
        /// </summary>
        public List<EnVCScreeningBanTeacher> ScreeningBanTeachers { get; set; }

        /// <summary>
        /// Rows of exam subject activities that are restored together with the exam data above.
        /// </summary>
        public List<EnVCExamSubjectAct> ExamSubjectActs { get; set; }

        /// <summary>
        /// Class-time rows restored together with the solution.
        /// </summary>
        public List<EnVCClassTime> ClassTimes { get; set; }

        /// <summary>
        ///公共时段
        /// </summary>
        public List<EnVCPublicTime> PublicTimes { get; set; }

        /// <summary>
        ///暂存调课
        /// </summary>
        public List<EnVCTempChangeAct> TempChangeActs { get; set; }

        /// <summary>
        /// Teachers fixed to exam screenings, restored together with the other screening data.
        /// </summary>
        public List<EnVCScreeningStaticTeacher> ScreeningStaticTeachers { get; set; }

        /// <summary>
        /// 日常走班组合规则
        /// </summary>
        public List<EnVCTeacherScreeningSpecialRule> TeacherScreeningSpecialRules { get; set; }

        /// <summary>
        /// Detail rows that belong to TeacherScreeningSpecialRules.
        /// </summary>
        public List<EnVCTeacherScreeningSpecialRuleDetails> TeacherScreeningSpecialRuleDetails { get; set; }

        /// <summary>
        ///排课优先权
        /// </summary>
        public List<EnVCEntityWeight> EntityWeights { get; set; }

        /// <summary>
        ///库中的配置
        /// </summary>
        public List<DbConfig> DbConfigs { get; set; }

        /// <summary>
        /// 自由计划
        /// </summary>
        public List<EnVCCustomAct> CustomAct { get; set; }
    }
}
