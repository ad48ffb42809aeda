namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Entry point for scheduling. Both calls take the same DtSchedulePara, which describes what to
    /// schedule or clear.
    /// </summary>
    public interface IScheduleEngine
    {
        /// <summary>
        /// 执行排课
        /// </summary>
        void Schedule(DtSchedulePara param);

        /// <summary>
        /// 执行清空
        /// </summary>
        void Clean(DtSchedulePara schedulePara);
    }
}
