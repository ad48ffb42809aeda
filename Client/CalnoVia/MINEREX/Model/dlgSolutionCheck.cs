namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 检测方案. 无参数签名委托
    /// </summary>
    public delegate SolutionCheckResult dlgSolutionCheck();
}
