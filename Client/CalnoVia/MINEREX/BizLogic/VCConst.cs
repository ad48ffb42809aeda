namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 排课业务常量
    /// </summary>
    public static class VCConst
    {
        /// <summary>
        /// 科目名称或简称不能包含的系统预置关键字
        /// </summary>
        public static readonly string[] ExcludeSubjectNames = new string[0];
    }
}
