namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 窗体记忆(FormMemoryImpl)在配置中使用的项名
    /// </summary>
    public static class InfMemoryForm
    {
        public const string ITEMNAME_UI = "UI";
    }
}
