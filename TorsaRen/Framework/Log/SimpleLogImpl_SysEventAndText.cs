/*
 * Three logging back ends share one rule: a message is written only when the configured Level is
 * at or above the message's level. One writes to the Windows Application event log and registers
 * its event source on first use. Another writes to a text file that it opens lazily with a start
 * banner and closes with an end banner, flushing on each write or on a periodic timer. The third
 * wraps the text logger behind one lock and its own thread-pool timer, so calls from several
 * threads and from the timer never interleave.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.EnterpriseServices;
using System.IO;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Log
{
  [Transaction(TransactionOption.Disabled)]
  public class SimpleLogImpl_SysEvent : SimpleLogBase
  {
    string source;
    System.Diagnostics.EventLog log;

    public LogLevel Level { get; private set; }

    public SimpleLogImpl_SysEvent(LogLevel level)
      : this(level, null)
    { }

    public SimpleLogImpl_SysEvent(LogLevel level, string source)
    {
      this.Level = level;
      this.source = source;
      // A null or empty source falls back to a name derived from the running executable's path.
      if (String.IsNullOrEmpty(source))
        this.source = System.Windows.Forms.Application.ExecutablePath.GetNameFromFileName();
    }

    void WriteLog(System.Diagnostics.EventLogEntryType logType, string message)
    {
      // The event log handle and source registration are deferred to the first write, so nothing
      // is registered unless something is actually logged.
      if (log == null)
      {
        if (!System.Diagnostics.EventLog.SourceExists(source))
          System.Diagnostics.EventLog.CreateEventSource(source, "Application");
        log = new System.Diagnostics.EventLog("Application");
        log.Source = source;
      }
      log.WriteEntry(message, logType);
    }
    public void WriteStr(String Str)
    {
      WriteLog(System.Diagnostics.EventLogEntryType.Information, Str);
    }

    public override void Debug(object message, Exception exception)
    {
      // The LogLevel enum's numeric order decides which levels pass this comparison.
      if (this.Level >= LogLevel.Debug)
        WriteLog(System.Diagnostics.EventLogEntryType.Information, GetLogItem(message, exception));
    }
    public override void Info(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Info)
        WriteLog(System.Diagnostics.EventLogEntryType.Information, GetLogItem(message, exception));
    }
    public override void Warn(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Warn)
        WriteLog(System.Diagnostics.EventLogEntryType.Warning, GetLogItem(message, exception));
    }
    public override void Error(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Error)
        WriteLog(System.Diagnostics.EventLogEntryType.Error, GetLogItem(message, exception));
    }
    public override void Fatal(object message, Exception exception)
    {
      // There is no separate event log entry type for Fatal, so it is recorded as an Error entry.
      if (this.Level >= LogLevel.Fatal)
        WriteLog(System.Diagnostics.EventLogEntryType.Error, GetLogItem(message, exception));
    }
  }

  /// <summary>
  /// The file is opened by the first write that passes the level check and closed by End; a later
  /// write reopens it as a new session.
  /// </summary>
  public class SimpleLogImpl_Text : SimpleLogBase, ISimpleLog, IDisposable
  {
    /// <summary>
    /// The separator line is forty '=' characters, written above the start line and below the end
    /// line of each session.
    /// </summary>
    string BeginEndStr = new string('=', 40);
    StreamWriter txt;
    DateTime BeginTime;

    System.Windows.Forms.Timer timer;
    // The current log level
    public LogLevel Level { get; private set; }

    // Holds the path of the log file
    public string LogFileName { get; private set; }

    //追加寫入
    bool Append;
    //自動寫入
    uint PushTime;

    //有新行
    bool newLog;
    /// <summary>
    /// With a push interval, setting this only marks output as pending for Push to flush. With
    /// PushTime 0, setting it to true flushes at once and the flag itself stays false.
    /// </summary>
    bool NewLog
    {
      get
      {
        return newLog;
      }
      set
      {
        if (PushTime > 0)
        {
          newLog = value;
          return;
        }
        if (value && txt != null)
          txt.Flush();
      }
    }

    public SimpleLogImpl_Text(string LogFileName, bool Append, uint PushTime, LogLevel level)
    {
      this.Level = level;
      this.LogFileName = LogFileName;
      this.Append = Append;
      this.PushTime = PushTime;
      // When the Windows Forms application exits, the end banner is written and the file is
      // closed.
      System.Windows.Forms.Application.ApplicationExit += new EventHandler(ApplicationExit);
      BeginTime = System.DateTime.Now;
    }
    private void ApplicationExit(object sender, EventArgs e)
    {
      End();
    }
    public override string ToString()
    {
      return this.LogFileName;
    }

    /// <summary>
    /// Returns true once the writer is open. Returns false when MakeReadyFileDir fails, in which
    /// case the caller drops its message.
    /// </summary>
    bool makeReadyFile()
    {
      if (txt != null)
        return true;
      if (!LogFileName.MakeReadyFileDir())
        return false;
      txt = new StreamWriter(LogFileName, Append);
      txt.WriteLine(BeginEndStr);
      txt.WriteLine("開始:" + BeginTime.ToString());
      // BeginTime is MaxValue only after End, so only a reopened file gets this extra line after
      // its start line.
      if (BeginTime == System.DateTime.MaxValue) txt.WriteLine("For文件:" + LogFileName + "   From TEST");

      // PushTime is used as milliseconds: 5000 flushes pending lines at most every five seconds. A
      // Windows Forms timer ticks only while a message loop runs.
      if (PushTime > 0)
      {
        timer = new System.Windows.Forms.Timer();
        timer.Interval = (int)PushTime;
        timer.Tick += new EventHandler(Push);
        timer.Start();
      }
      return true;
    }

    internal void Push(object sender, EventArgs e)
    {
      // Flushes only when lines were written since the last flush.
      if (txt != null && NewLog)
      {
        txt.Flush();
        NewLog = false;
      }
    }
    public void Dispose()
    {
      End();
    }

    public void WriteStr(string Str)
    {
      if (makeReadyFile())
      {
        txt.WriteLine(Str);
        NewLog = true;
      }
    }
    public override void Debug(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Debug && makeReadyFile())
      {
        txt.WriteLine(GetLogItemHead(LogLevel.All) + ":" + GetLogItem(message, exception));
        NewLog = true;
      }
    }
    public override void Info(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Info && makeReadyFile())
      {
        txt.WriteLine(GetLogItemHead(LogLevel.Info) + ":" + GetLogItem(message, exception));
        NewLog = true;
      }
    }
    public override void Warn(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Warn && makeReadyFile())
      {
        txt.WriteLine(GetLogItemHead(LogLevel.Warn) + ":" + GetLogItem(message, exception));
        NewLog = true;
      }
    }
    public override void Error(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Error && makeReadyFile())
      {
        txt.WriteLine(GetLogItemHead(LogLevel.Error) + ":" + GetLogItem(message, exception));
        NewLog = true;
      }
    }
    public override void Fatal(object message, Exception exception)
    {
      if (this.Level >= LogLevel.Fatal && makeReadyFile())
      {
        txt.WriteLine(GetLogItemHead(LogLevel.Fatal) + ":" + GetLogItem(message, exception));
        NewLog = true;
      }
    }

    /// <summary>
    /// Does nothing if the file was never opened or is already closed, so a second call has no
    /// effect.
    /// </summary>
    public override void End()
    {
      if (txt != null)
      {
        if (timer != null) timer.Stop();
        txt.WriteLine("結束:" + System.DateTime.Now.ToString());
        txt.WriteLine(BeginEndStr);
        txt.WriteLine("");
        txt.Close();
        txt = null;
        NewLog = false;

        //設定還可以重再開始
        BeginTime = System.DateTime.MaxValue;
        // With txt and timer both cleared, the next write runs makeReadyFile again, which creates
        // a new writer and, if PushTime is set, a new timer.
        timer = null;
      }
    }
  }

  /// <summary>
  /// Every call to the inner text logger goes through LockObj, because callers and this timer's
  /// Elapsed handler, which runs on a thread-pool thread, can reach it at the same time.
  /// </summary>
  public class SimpleLogImpl_ThreadSafeText : ISimpleLog, IDisposable
  {
    SimpleLogImpl_Text Log = null;
    uint PushTime;

    object LockObj;
    System.Timers.Timer timer;

    #region 是否忽略訊息 IgnoreInfo
    bool _IgnoreInfo = false;
    public bool IgnoreInfo
    {
      get { return _IgnoreInfo; }
      set { _IgnoreInfo = value; }
    }
    #endregion

    /// <summary>
    /// Level is read from the inner logger, which holds the level given to the constructor.
    /// </summary>
    public LogLevel Level
    {
      get
      {
        return Log.Level;
      }
    }

    public SimpleLogImpl_ThreadSafeText(string LogFileName, bool Append, uint PushTime, LogLevel level)
    {
      // On process exit, the end banner is written and the file closed under the lock.
      AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExit);
      // The inner logger gets PushTime 0, so it flushes on each write and never starts its own UI
      // timer; the PushTime passed here drives only this outer timer.
      this.Log = new SimpleLogImpl_Text(LogFileName, Append, 0, level);
      LockObj = new object();
      this.PushTime = PushTime;
      timer = new System.Timers.Timer();
      timer.Interval = PushTime;
      timer.Elapsed += new System.Timers.ElapsedEventHandler(Push);
      timer.Start();
    }

    void ProcessExit(object sender, EventArgs e)
    {
      lock (LockObj)
      {
        Log.End();
      }
    }
    public override string ToString()
    {
      return Log.LogFileName;
    }

    internal void Push(object sender, EventArgs e)
    {
      lock (LockObj)
      {
        Log.Push(sender, e);
      }
    }

    public void Dispose()
    {
      End();
    }
    public void Start()
    {
    }
    public void WriteStr(string Str)
    {
      lock (LockObj)
      {
        Log.WriteStr(Str);
      }
    }
    public void Debug(object message, Exception exception)
    {
      lock (LockObj)
      {
        Log.Debug(message, exception);
      }
    }
    public void Info(object message, Exception exception)
    {
      lock (LockObj)
      {
        Log.Info(message, exception);
      }
    }
    public void Warn(object message, Exception exception)
    {
      lock (LockObj)
      {
        Log.Warn(message, exception);
      }
    }
    public void Error(object message, Exception exception)
    {
      lock (LockObj)
      {
        Log.Error(message, exception);
      }
    }
    public void Fatal(object source, Exception exception)
    {
      lock (LockObj)
      {
        Log.Fatal(source, exception);
      }
    }
    /// <summary>
    /// Stops the outer timer, then ends the inner logger. A later write reopens the file through
    /// the inner logger, but this timer is not restarted.
    /// </summary>
    public void End()
    {
      lock (LockObj)
      {
        timer.Stop();
        Log.End();
      }
    }

    /// <summary>
    /// The single-argument overloads forward to the full overloads with no exception.
    /// </summary>
    public void Debug(object message)
    {
      Debug(message, null);
    }
    public void Error(object message)
    {
      Error(message, null);
    }
    public void Fatal(object message)
    {
      Fatal(message, null);
    }
    public void Info(object message)
    {
      Info(message, null);
    }
    public void Warn(object message)
    {
      Warn(message, null);
    }
  }
}
