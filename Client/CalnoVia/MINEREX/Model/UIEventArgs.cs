using System;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 全局UI事件参数
    /// </summary>
    public class UIEventArgs : EventArgs
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public UIEventKind Kind { get; set; }
    }
}
