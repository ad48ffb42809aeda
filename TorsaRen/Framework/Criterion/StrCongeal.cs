namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// WhereNodeDate拼接Sql与描述文字时使用的字符串。
    /// 区间的两个参数名为ParaName + Ci(下限)与ParaName + Cа(上限)，
    /// Sql为：Fa + 字段 + Eb + 参数 + feO + 字段 + Ex + 参数 + GN，即 (F >= @p_0 And F &lt; @p_1)
    /// </summary>
    internal static class StrCongeal
    {
        public const string Ci = "_0";
        public const string Cа = "_1";
        public const string Fa = "(";
        public const string Eb = " >= ";
        public const string Ex = " < ";
        public const string feO = Ci + " And ";
        public const string GN = Cа + ")";
        public const string cIr = " Or ";
        public const string iO = " is null)";

        public const string A = " = ";
        public const string UnEqual = " <> ";
        public const string LowExclusive = " > ";
        public const string RangeInclusive = " <= ";
        public const string IO = " {";
        public const string S = "x=[";

        public const string qcx = "无法解析的比较方法";
        public const string kfw = "没有处理的DateCompareByNow枚举:";
        public const string kd1 = "没有处理的DateCompare枚举:";
    }
}
