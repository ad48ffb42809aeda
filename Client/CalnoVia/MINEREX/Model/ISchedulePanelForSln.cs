namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 可切换所显示实体的方案课表界面. 接口
    /// </summary>
    public interface ISchedulePanelForSln : ISchedulePanel
    {
        /// <summary>
        /// 设置课表界面绑定的根实体
        /// </summary>
        void SetEntity(IRootEntity rootEntity);
    }
}
