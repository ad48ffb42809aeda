using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using Data.Rule;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 自排课参数
    /// </summary>
    public class DtSchedulePara
    {
        /// <summary>
        /// 是否部分排课
        /// </summary>
        public bool PartSchodule { get; set; }

        /// <summary>
        /// 教师特殊
        /// </summary>
        public IList<EnVCTeacherSpecialRule> TeacherSpecialRules { get; set; }
        /// <summary>
        /// 共享教室
        /// </summary>
        public IList<EnVCClassroom>          ShareClassrooms       { get; set; }
        /// <summary>
        /// 科目特殊
        /// </summary>
        public IList<EnVCSubjectSpecialRule> SubjectSpecialRules   { get; set; }
        /// <summary>
        /// 环节
        /// </summary>
        public IList<EnVCLessonCategory> LsnCategoryList { get; set; }
        /// <summary>
        /// 排课核心类
        /// </summary>
        public PKFunc<DtSchedulePara, bool>  TransAct          { get; set; }


        /// <summary>
        /// 总计算实体
        /// </summary>
        public List<EnVCLesson> Lessons { get; set; }

        /// <summary>
        /// Stored separately from TransAct. Nothing shown keeps it in step with whether TransAct is
        /// null.
        /// </summary>
        public bool HasTransAct { get; set; }

        /// <summary>
        /// 需要排的科目id集合
        /// </summary>
        public HashSet20<long> SubjectIdSet { get; set; }

        /// <summary>
        /// 班级列表
        /// </summary>
        public IList<EnVCSquad> SquadList { get; set; }
        /// <summary>
        /// 教师列表
        /// </summary>
        public IList<EnVCTeacher> TeacherList { get; set; }

        /// <summary>
        /// 教室列表
        /// </summary>
        public IList<EnVCClassroom> ClassroomList { get; set; }

        /// <summary>
        /// 排课类型
        /// </summary>
        public ScheduleKind Kind { get; set; }


        /// <summary>
        /// 是否继续排课
        /// </summary>
        public bool IsDoContinueSchedule { get; set; }

        /// <summary>
        /// 排课中
        /// </summary>
        public bool AtSchedule { get; set; }

        /// <summary>
        /// 排课完成
        /// </summary>
        public bool EndSchedule { get; set; }

        /// <summary>
        /// 手动排限-结束
        /// </summary>
        public bool HandEndSchedule { get; set; }
        /// <summary>
        /// 排课事件
        /// </summary>
        public EventHandler<ScheduleEventArgs> ScheduleEvent { get; set; }

        /// <summary>
        /// The property shares its name with its type, CleanType. Inside this class the bare name
        /// means the property, so static members of the type need a qualified name.
        /// </summary>
        public CleanType CleanType { get; set; }
    }
}
