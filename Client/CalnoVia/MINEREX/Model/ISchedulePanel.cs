namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 课表界面. 接口
    /// </summary>
    public interface ISchedulePanel
    {
        /// <summary>
        /// 课表界面. 绑定的根实体
        /// </summary>
        IRootEntity Entity { get; }
        /// <summary>
        ///  课表界面. 绑定的根实体的文本
        /// </summary>
        string EntityText { get;  }

        /// <summary>
        /// 监听 UIEvent. 课表界面
        /// </summary>
        void UIEventHandler(object sender, UIEventArgs e);

        /// <summary>
        /// 监听 单元格 FocusedCellChanged 事件事件. 课表界面
        /// </summary>
        void FocusedCellEventHandler(object sender, FocusedCellEventArgs e);

        /// <summary>
        /// 监听 参考活动 的选定 事件. 课表界面
        /// </summary>
        void ReferenceActEventHandler(object sender, ReferenceActEventArgs e);

        /// <summary>
        /// 重建显示，重新加载数据
        /// </summary>
        void RebuildScheduleAndLoadData();

        /// <summary>
        /// 重排. 课表界面
        /// </summary>
        void ReLoadScheduleData();
    }
}
