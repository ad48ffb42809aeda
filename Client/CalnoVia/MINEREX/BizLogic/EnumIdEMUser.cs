namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 用户事件日志的记录者
    /// </summary>
    public static class EnumIdEMUser
    {
        public enum Type
        {
            /// <summary>
            /// 用户事件(EventId_EMUser)
            /// </summary>
            EMU
        }
    }
}
