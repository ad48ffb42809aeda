/*
 * Wraps a System.Diagnostics.Stopwatch that starts out stopped. Start, Stop and Reset pass
 * straight through, and the elapsed milliseconds can be read as a number or as a grouped string
 * with a unit. Search shows the elapsed time through ExUI.ShowInfo with the watch paused, so the
 * time spent showing it is not counted.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 秒表扩展类
    /// </summary>
    public class ExStopwatch
    {
        private System.Diagnostics.Stopwatch Stopwatch;

        /// <summary>
        /// 流过的毫秒数
        /// </summary>
        public Int64 FlowMillisecond
        {
            // Can be read at any time; while the watch runs the value keeps growing.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Stopwatch.ElapsedMilliseconds; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExStopwatch()
        {
            Stopwatch = new System.Diagnostics.Stopwatch();
        }

        /// <summary>
        /// 重置为创建时候的状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            Stopwatch.Reset();
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            Stopwatch.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            Stopwatch.Stop();
        }

        /// <summary>
        /// 输出当前时间，告知给用户
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Search()
        {
            Search("用时");
        }

        /// <summary>
        /// 输出当前时间，告知给用户
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Search(String Info)
        {
            // The watch is paused for the length of the ShowInfo call, so that call's time is not
            // added. It is restarted only if it was running before, so a stopped watch stays
            // stopped.
            Boolean isRun = Stopwatch.IsRunning;
            if (isRun) Stopwatch.Stop(); //首先停止计时
            //开始输出文本
            ExUI.ShowInfo(Info + ":" + GetFlowMillisecondsStr());
            if (isRun) Stopwatch.Start(); //开始计时
        }

        /// <summary>
        /// 获取流逝的毫秒数的字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetFlowMillisecondsStr()
        {
            // "N0" formats with the current culture's group separators and no decimals, so 1234567
            // becomes "1,234,567" under en-US.
            return Stopwatch.ElapsedMilliseconds.ToString("N0") + "毫秒";
        }
    }
}
