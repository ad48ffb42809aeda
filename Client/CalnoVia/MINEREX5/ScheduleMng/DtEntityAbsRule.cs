using System.Collections.Generic;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 关于CnJy.MINEREX5.ScheduleObj.ObjTeaSchRule和ObjClassSchRule;提供CnJy.MINEREX5.ScheduleObj.EntityScheduleLOC的运行期或后处理期的约束冲突问题。
    /// 向DtEntitySchedule.EntityAbsRule返回。
    /// </summary>
    public class DtEntityAbsRule
    {
        /// <summary>
        /// 获取实体属性。
        /// </summary>
        public EntityIdf entityIdf { get; set; }

        /// <summary>
        /// 取约束交叉后的真实学生容量。
        /// </summary>
        public int LsnActCount { get; set; }

        /// <summary>
        /// 取约束交叉后的真实学生容量。DblLsnActCount-LsnActCount 即为班级人数超员数量
        /// </summary>
        public int DblLsnActCount { get; set; }

        /// <summary>
        /// 最大教学容量
        /// </summary>
        public int LsnActCapacity { get; set; }

        /// <summary>
        /// 约束交叉后的真实双自习课容量。
        /// </summary>
        public int DblLsnActCapacity { get; set; }

        /// <summary>
        /// 总体分析结果.
        /// </summary>
        public RuleAnalysisResult AnalysisResult { get; set; }

        /// <summary>
        /// 约束项
        /// </summary>
        public IList<VcTimeAbsRule> Items { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtEntityAbsRule()
        {
        }


    }
}
