namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 无参数签名事件
    /// </summary>
    public delegate void VoidEvent();
}
