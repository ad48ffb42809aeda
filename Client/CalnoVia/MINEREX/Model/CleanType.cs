namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 清除类型
    /// </summary>
    public enum CleanType
    {
        /// <summary>
        /// 班级
        /// </summary>
        班级=0,
        /// <summary>
        /// 教师
        /// </summary>
        教师=1,

        /// <summary>
        /// 教学场所
        /// </summary>
        教学场所=2
    }
}
