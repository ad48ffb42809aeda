/*
 * Shows log entries in a window form instead of on the console. The threshold is read from the
 * static Level of SimpleLogImpl_ShowFm, so every instance shares it. Each accepted entry is added
 * to the form and the form is shown, so a window that was closed comes back on the next entry.
 */
using System;
using System.Linq;
using System.DirectoryServices;
using TorsaRen.Framework.Threading;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Log
{
    public class SimpleLogImpl_Show : SimpleLogBase, ISimpleLog, IAsyncEngine
    {
        private SimpleLogImpl_ShowFm _Fm;

        /// <summary>
        /// Static on the form class, so changing it affects every instance of this logger at once.
        /// </summary>
        public LogLevel Level => SimpleLogImpl_ShowFm.Level;

        private SimpleLogImpl_ShowFm Fm
        {
            get
            {
                // Creates the form when none exists or the old one is disposed, for example after
                // the user closed it, so AddLog never targets a disposed form.
                if (_Fm == null || _Fm.IsDisposed) _Fm = new SimpleLogImpl_ShowFm();
                return _Fm;
            }
        }

        public void WriteStr(string Str)
        {
            Fm.AddLog(Str);
            // Show runs after every add; on a form that is already visible it just leaves the form
            // open.
            Fm.Show();
        }
        public override void Debug(object message, Exception exception)
        {
            if (Level >= LogLevel.Debug)
            {
                // As in the console logger, the LogLevel.All header carries no level name.
                Fm.AddLog(GetLogItemHead(LogLevel.All) + "\t" + GetLogItem(message, exception));
                Fm.Show();
            }
        }
        public override void Error(object message, Exception exception)
        {
            if (Level >= LogLevel.Error)
            {
                Fm.AddLog(GetLogItemHead(LogLevel.Error) + "\t" + GetLogItem(message, exception));
                Fm.Show();
            }
        }
        public override void Fatal(object message, Exception exception)
        {
            if (Level >= LogLevel.Fatal)
            {
                Fm.AddLog(GetLogItemHead(LogLevel.Fatal) + "\t" + GetLogItem(message, exception));
                Fm.Show();
            }
        }
        public override void Info(object message, Exception exception)
        {
            if (Level >= LogLevel.Info)
            {
                Fm.AddLog(GetLogItemHead(LogLevel.Info) + "\t" + GetLogItem(message, exception));
                Fm.Show();
            }
        }
        public override void Warn(object message, Exception exception)
        {
            if (Level >= LogLevel.Warn)
            {
                Fm.AddLog(GetLogItemHead(LogLevel.Warn) + "\t" + GetLogItem(message, exception));
                Fm.Show();
            }
        }
      
    }
}
