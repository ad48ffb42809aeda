using System.Collections.Generic;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 提供实体排课。
    /// GetEntitySchedule函数。
    /// </summary>
    public class DtEntitySchedule
    {

        /// <summary>
        /// 实体
        /// </summary>
        public IRootEntity Entity { get; set; }

        /// <summary>
        /// 实体的课节排课管理者
        /// </summary>
        public EnVCTeacher Manager { get; set; }

        /// <summary>
        /// 实体排课周期锁定
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// 任务课节列表
        /// </summary>
        public IList<EnVCLessonAct> TaskActList { get; set; }

        /// <summary>
        /// 二位分析排课单元环境
        /// </summary>
        public VcTimeMatrix<DtScheduleCell> CellMatrix { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtEntitySchedule()
        {
        }


    }
}
