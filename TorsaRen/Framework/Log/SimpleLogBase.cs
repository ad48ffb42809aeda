/*
 * Shared formatting and convenience overloads for the logger classes. Subclasses implement the
 * five two-argument level methods, and the one-argument overloads pass a null exception to them.
 * An entry is a header of the padded level name and current time, followed by body text built from
 * the message and an optional exception.
 */
using System;
using TorsaRen.Extend;
using TorsaRen.Framework.Threading;

namespace TorsaRen.Framework.Log
{
    public abstract class SimpleLogBase
    {
        /// <summary>
        /// 获取日志写入日志文件时的写入格式的文本头部
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public string GetLogItemHead(LogLevel level)
        {
            // LogLevel.All gives an empty level name; the Debug methods of the loggers pass it, so
            // their header has only filler.
            string str = level == LogLevel.All ? "" : level.ToString();
            // The name goes to ToUniform_LFill_Tough with width 7 and a space filler, then a tab,
            // the time as HH:mm:ss and a trailing tab.
            return (str.ToUniform_LFill_Tough(7, ' ')) + "\t" + DateTime.Now.ToString("HH:mm:ss") + "\t";
        }
        /// <summary>
        /// 获取日志写入日志文件时的写入格式的文本内容，不含头部
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetLogItem(object message)
        {
            // A null message gives a null body.
            if (message == null) return null;
            // An exception passed as the message is formatted by ExDbg.GetExceptionInfo instead of
            // ToString.
            if (message is Exception) return TorsaRen.Extend.ExDbg.GetExceptionInfo(message as Exception);
            return message.ToString();
        }
        public string GetLogItem(object message, Exception exception)
        {
            // With an exception, its details follow the message after a CRLF; a null message adds
            // nothing before the CRLF, because null concatenates as empty.
            if (exception == null) return GetLogItem(message);
            else return GetLogItem(message) + "\r\n" + TorsaRen.Extend.ExDbg.GetExceptionInfo(exception);
        }

        public void Start()
        {
        }
        public void Debug(object message) => Debug(message, null);
        public void Info(object message) => Info(message, null);
        public void Warn(object message) => Warn(message, null);
        public void Error(object message) => Error(message, null);
        public void Fatal(object message) => Fatal(message, null);
        public abstract void Debug(object message, Exception exception);
        public abstract void Info(object message, Exception exception);
        public abstract void Warn(object message, Exception exception);
        public abstract void Error(object message, Exception exception);
        public abstract void Fatal(object message, Exception exception);
        /// <summary>
        /// No-op by default; subclasses may override it to release resources.
        /// </summary>
        public virtual void End()
        {
        }
    }
}
