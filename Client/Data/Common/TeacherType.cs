namespace Data.Common
{
    /// <summary>
    /// 排课教师类型
    /// </summary>
   public enum TeacherType
    {
        /// <summary>
        /// 全部教师
        /// </summary>
        All = 0,
        /// <summary>
        /// 在职教师
        /// </summary>
        InJob = 1,

        /// <summary>
        /// 有课教师
        /// </summary>
        HasLesson = 2
    }
}
