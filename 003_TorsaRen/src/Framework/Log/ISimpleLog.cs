using System;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// 简单日志接口
    /// </summary>
    public interface ISimpleLog
    {
        /// <summary>
        /// 当前日志级别
        /// </summary>
        LogLevel Level { get; }

        /// <summary>
        /// 不检查级别，直接写入文本
        /// </summary>
        void WriteStr(string Str);

        void Debug(object message, Exception exception);

        void Info(object message, Exception exception);

        void Warn(object message, Exception exception);

        void Error(object message, Exception exception);

        void Fatal(object source, Exception exception);
    }
}
