using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ScheduleMng {
    /// <summary>
    /// 失败或警告详情子项
    /// </summary>
    public class DtFailedAndWarnItem {
        /// <summary>
        /// 失败原因或警告类型
        /// </summary>
        FailedAndWarnCause iz;
        public FailedAndWarnCause Cause { get => iz; set => iz = value; }

        /// <summary>
        /// 影响的课程
        /// </summary>
        EnVCLessonActEgn ja;
        public EnVCLessonActEgn Act { get => ja; set => ja = value; }

        /// <summary>
        /// 级别(0最严重)
        /// </summary>
        int jb;
        public int Level { get => jb; set => jb = value; }

        /// <summary>
        /// 影响的实体
        /// </summary>
        EntityIdf jc;
        public EntityIdf Entity { get => jc; set => jc = value; }
    }
}
