using System;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// 简单日志接口
    /// </summary>
    public interface ISimpleLog
    {
        /// <summary>
        /// 不检查级别，直接写入文本
        /// </summary>
        void WriteStr(string Str);

        void Error(object message, Exception exception);
    }
}
