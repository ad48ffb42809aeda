using System;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 进度事件参数。处理者可置 Cancel 请求中止
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// 当前进度
        /// </summary>
        public int Progress { get; set; }
        /// <summary>
        /// 进度最大值
        /// </summary>
        public int ProgressMaximum { get; set; }
        /// <summary>
        /// 进度说明
        /// </summary>
        public string ProgressInfo { get; set; }
        /// <summary>
        /// 是否请求取消
        /// </summary>
        public bool Cancel { get; set; }
    }
}
