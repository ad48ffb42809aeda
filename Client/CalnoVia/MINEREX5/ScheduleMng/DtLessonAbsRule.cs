using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 约束仿真信息。
    /// 向LessonSchedule.LessonAbsRule返回。
    /// </summary>
    public class DtLessonAbsRule
    {
        /// <summary>
        /// 合系列课节
        /// </summary>
        public EnVCLesson Lesson { get; set; }

        /// <summary>
        /// 约束交叉后的真实教学容量。
        /// </summary>
        public int LsnActCapacity { get; set; }

        /// <summary>
        /// 约束交叉后的真实双自习课容量。
        /// </summary>
        public int DblLsnActCapacity { get; set; }

        /// <summary>
        /// 总体分析结果.LESSON
        /// </summary>
        public RuleAnalysisResult AnalysisResult { get; set; }

        /// <summary>
        /// 约束集合。
        /// </summary>
        public IList<VcTimeAbsRule> Items { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtLessonAbsRule()
        {
        }


    }
}
