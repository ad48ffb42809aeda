namespace Data
{
    /// <summary>
    /// Kind of temporary activity: a one-off lesson swap (0) or a substitute teacher (1).
    /// </summary>
    public enum TempActType
    {
        /// <summary>
        /// 临时调课

        /// </summary>
        临时调课 = 0,

        /// <summary>
        /// 代课

        /// </summary>
        代课 = 1
    }
}
