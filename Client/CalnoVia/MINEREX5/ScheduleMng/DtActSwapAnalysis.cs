using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 服务于SearchSwap函数。用以将非满足课节提交给图形交换。
    /// </summary>
    public class DtActSwapAnalysis
    {
        /// <summary>
        /// 取/设置用以查找交换作用矩阵的源实体
        /// </summary>
        public IRootEntity SourceEntity { get; set; }

        /// <summary>
        /// 取/设置交换源活动
        /// </summary>
        public EnVCLessonAct SourceAct { get; set; }

        /// <summary>
        /// 取/设置交换源位置
        /// </summary>
        public VcTime SourceTime { get; set; }

        /// <summary>
        /// 取特定实体的目标位置集，true即为目标位置；设置交换目标位置集
        /// </summary>
        public VcTimeMatrix<bool> TargetMatrix { get; set; }

        /// <summary>
        /// 取/设置交换时SourceTime作用时间矩阵的值。这个值可用以判断功能性约降等约束。
        /// </summary>
        public VcTimeMatrix<AbsRule> SwapValueMatrix { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtActSwapAnalysis()
        {
        }
    }
}
