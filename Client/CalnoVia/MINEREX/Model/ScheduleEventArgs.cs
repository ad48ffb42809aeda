using System;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 排课过程消息事件参数
    /// </summary>
    public class ScheduleEventArgs : EventArgs
    {
        /// <summary>
        /// 排课尚未开始（一次排课开始前为 true，开始排第一批后为 false）
        /// </summary>
        public static bool NotStart { get; set; }

        public ScheduleEventArgs(string info, bool isDetailInfo)
        {
            Info = info;
            IsDetailInfo = isDetailInfo;
        }

        /// <summary>
        /// 消息
        /// </summary>
        public string Info { get; private set; }
        /// <summary>
        /// 是否明细消息
        /// </summary>
        public bool IsDetailInfo { get; private set; }
    }
}
