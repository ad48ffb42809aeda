namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// 日志级别：日志对象的Level不低于消息的级别时才写入，级别越高写入的越多
    /// </summary>
    public enum LogLevel
    {
        Fatal = 1,
        Error,
        Warn,
        Info,
        Debug,
        All
    }
}
