using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 为被锁定的实体排课提供位置补偿.合同：以IsLocked为真的课节只能排到课节所属的实体中[不强制]
    /// </summary>
    public class DtLockedEntityAndAct
    {
        /// <summary>
        /// 取/设置补偿是否有效
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// 取补偿解决时强置的实体
        /// </summary>
        public EntityIdf Entity { get; set; }

        /// <summary>
        /// 取补偿解决时的强置课节
        /// </summary>
        public EnVCLessonAct Act { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtLockedEntityAndAct()
        {
        }


    }
}
