namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 隐藏字符串(经StringTable取得)
    /// </summary>
    internal static class S
    {
        internal static string EI(int id)
        {
            return global::StringTable.StringTable.x18ZyIKtY(id);
        }
    }
}
