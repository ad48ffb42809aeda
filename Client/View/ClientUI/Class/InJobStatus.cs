namespace View.ClientUI.Class
{
    /// <summary>
    /// 教师在职状态, the values EnVCTeacher.InJobStatus holds.
    /// </summary>
    public static class InJobStatus
    {
        public const int 在职 = 0;
    }
}
