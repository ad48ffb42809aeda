using System;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 参考活动选定事件参数
    /// </summary>
    public class ReferenceActEventArgs : EventArgs
    {
        /// <summary>
        /// 选定的课时活动
        /// </summary>
        public EnVCLessonAct CurrentAct { get; set; }
        /// <summary>
        /// 活动所在课表的根实体
        /// </summary>
        public IRootEntity CurrentEntity { get; set; }
    }
}
