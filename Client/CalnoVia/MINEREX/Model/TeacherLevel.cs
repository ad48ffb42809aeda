namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 班级均衡分组键的组成符
    /// </summary>
    public static class TeacherLevel
    {
        /// <summary>
        /// 无均衡分组时按科目分组的前缀："S" + 科目ID
        /// </summary>
        public const string Level0 = "S";
        /// <summary>
        /// 班级与分组间的分隔符："班级ID_分组"
        /// </summary>
        public const string Level1 = "_";
        /// <summary>
        /// 课时总数与已排数间的分隔符："总数-已排"
        /// </summary>
        public const string Level2 = "-";
    }
}
