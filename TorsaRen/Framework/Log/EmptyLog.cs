/*
 * Logger that discards everything: every level method and WriteStr have empty bodies, so callers
 * can hold an ISimpleLog that produces no output.
 */
using System;
using TorsaRen.Framework.Threading;

namespace TorsaRen.Framework.Log
{
    public class EmptyLog : SimpleLogBase, ISimpleLog, IAsyncEngine
    {
        /// <summary>
        /// Level can be set and read, but no method here reads it, because nothing is written at
        /// any level.
        /// </summary>
        public LogLevel Level { get; set; }

        public void WriteStr(string Str)
        {
        }

        public override void Debug(object message, Exception exception)
        {
        }

        public override void Info(object message, Exception exception)
        {
        }

        public override void Warn(object message, Exception exception)
        {
        }

        public override void Error(object message, Exception exception)
        {
        }

        public override void Fatal(object source, Exception e)
        {
        }
    }
}
