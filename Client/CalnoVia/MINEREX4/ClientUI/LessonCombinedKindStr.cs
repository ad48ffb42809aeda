namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 课务构成的显示文字
    /// </summary>
    internal static class LessonCombinedKindStr
    {
        /// <summary>
        /// 年级统一安排的标准课
        /// </summary>
        internal const string GradeStandard = "年级标准课";

        /// <summary>
        /// 班级单独安排的标准课
        /// </summary>
        internal const string SquadStandard = "班级标准课";

        /// <summary>
        /// 课表格子上的简写, 按 LessonCombinedKind 的值取; 标准课不标注
        /// </summary>
        internal static readonly string[] ShortValues = new string[] { null, "多", "合", "选", "层", "单双", "拼", "游" };
    }
}
