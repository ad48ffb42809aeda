namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 公用方法
    /// </summary>
    public static class MINEREXCommon
    {
        /// <summary>
        /// 按 AutoId 比较方案实体
        /// </summary>
        public static int SlnEntityAutoIdComparison<T>(T x, T y) where T : ISlnEntity
        {
            return x.AutoId.CompareTo(y.AutoId);
        }
    }
}
