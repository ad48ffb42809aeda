namespace Data
{
    /// <summary>
    /// 调课时的相对位置类型
    /// </summary>
    public enum LocationTypeEnum
    {
        /// <summary>
        /// Target is placed before or after the reference lesson. Numbering starts at 1.
        /// </summary>
        之前 = 1,
        之后 = 2,
    }
}
