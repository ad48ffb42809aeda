using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 服务于TeaClalssAbsRuleMonitor.FailedAndWarnList的视图字段。
    /// </summary>
    public class DtFailedAndWarnItem
    {
        /// <summary>
        /// 取故障原因
        /// </summary>
        public FailedAndWarnCause Cause { get; set; }

        /// <summary>
        /// 实体/课节 的课节现行状态
        /// </summary>
        public EnVCLessonAct Act { get; set; }

        /// <summary>
        /// 取/设置故障原因的影响程序。
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 取故障时间
        /// </summary>
        public VcTime Time { get; set; }

        /// <summary>
        /// 取/设置故障作用实体
        /// </summary>
        public EntityIdf Entity { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtFailedAndWarnItem()
        {
        }


    }
}
