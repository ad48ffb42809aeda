namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Top-level UI host. Panels forward UI, focused-cell and reference-activity events here, and
    /// the host also switches between UIStatus screens.
    /// </summary>
    public interface IUIRoot
    {
        /// <summary>
        /// 设置状态. UIStatus
        /// </summary>
        void SetUIStatus(UIStatus value);
        /// <summary>
        /// 响应 回调. 一般的UI事件
        /// </summary>
        void OnUIEvent(object sender, UIEventArgs e);
        /// <summary>
        /// 响应 回调. 单元格 FocusedCellChanged 事件事件
        /// </summary>
        void OnFocusedCellEvent(object sender, FocusedCellEventArgs e);
        /// <summary>
        /// 响应 回调. 参考活动 的选定 事件
        /// </summary>
        void OnReferenceActEvent(object sender, ReferenceActEventArgs e);
    }//end class;
}
