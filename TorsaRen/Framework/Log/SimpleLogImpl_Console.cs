/*
 * Writes log entries to the console, filtered by a threshold fixed at construction. Each level
 * method prints only when Level is at or above that method's level in the LogLevel order. It then
 * writes the header, an extra tab and the body. WriteStr prints raw text with no filtering.
 */
using System;
using System.Linq;
using System.DirectoryServices;
using TorsaRen.Framework.Threading;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Log
{
    public class SimpleLogImpl_Console : SimpleLogBase, ISimpleLog, IAsyncEngine
    {
        /// <summary>
        /// The private setter means the threshold cannot change after construction.
        /// </summary>
        public LogLevel Level { get; private set; }

        public SimpleLogImpl_Console(LogLevel level)
        {
            Level = level;
        }


        public void WriteStr(string Str)
        {
            Console.WriteLine(Str);
        }
        public override void Debug(object message, Exception exception)
        {
            // Passes LogLevel.All rather than Debug, so the header carries no level name.
            if (Level >= LogLevel.Debug) Console.WriteLine(GetLogItemHead(LogLevel.All) + "\t" + GetLogItem(message, exception));
        }
        public override void Error(object message, Exception exception)
        {
            if (Level >= LogLevel.Error) Console.WriteLine(GetLogItemHead(LogLevel.Error) + "\t" + GetLogItem(message, exception));
        }
        public override void Fatal(object message, Exception exception)
        {
            if (Level >= LogLevel.Fatal) Console.WriteLine(GetLogItemHead(LogLevel.Fatal) + "\t" + GetLogItem(message, exception));
        }
        public override void Info(object message, Exception exception)
        {
            if (Level >= LogLevel.Info) Console.WriteLine(GetLogItemHead(LogLevel.Info) + "\t" + GetLogItem(message, exception));
        }
        public override void Warn(object message, Exception exception)
        {
            if (Level >= LogLevel.Warn) Console.WriteLine(GetLogItemHead(LogLevel.Warn) + "\t" + GetLogItem(message, exception));
        }
    }
}
