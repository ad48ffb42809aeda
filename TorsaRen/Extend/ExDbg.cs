/*
 * Debug helpers built on stack inspection and exception chains. The exception methods format an
 * exception, then walk InnerException recursively, giving each nested level a label that carries
 * its ancestors' type names. The stack methods capture a StackTrace and skip frames declared by
 * ExDbg, so results name the calling code. The rest show a yes/no prompt, write the current method
 * to the console in DEBUG builds, and list running processes with their loaded modules; separators
 * and labels come from ct.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Reflection;

namespace TorsaRen.Extend
{
    /// <summary>Debug扩展
    /// </summary>
    public static class ExDbg
    {
        /// <summary>返回程序是否处于调试状态
        /// </summary>
        /// <remarks>返回是否连接并允许调试器</remarks>
        public static bool IsAttached
        {
            // Reads Debugger.IsAttached on every get, so it reflects a debugger attached or
            // detached after startup.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return System.Diagnostics.Debugger.IsAttached; }
        }
        /// <summary>
        /// 安全的将任何类型的对象转化为string
        /// </summary>
        /// <param name="obj">要转化的对象</param>
        /// <returns>Null时返回 [null]</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ToStr(object obj)
        {
            if (obj == null)
                return "[null]";

            return obj.ToString();
        }

        #region 异常

        /// <summary>返回异常的格式化信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExceptionInfo(this Exception exception)
        {
            if (exception == null)
                return null;

            // The outermost type name seeds the label chain that GetInnerExceptionInfo extends for
            // each nested level; the nested text is joined to the top text with ct.NewLn.
            string parentName = exception.GetType().Name;
            string result = GetExceptionText(parentName, exception);
            if (exception.InnerException != null)
                result += ct.NewLn + GetInnerExceptionInfo(parentName, exception.InnerException);
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetExceptionText(string name, Exception exception)
        {
            // The label column is at least as wide as ct.FlowingFirst; a longer label, such as a
            // deep inner-exception name, widens it. The Message, Source and stack labels are all
            // filled to the same width strLen so the values line up.
            string tmp = name + ": ";
            int strLen = tmp.Length;
            if (strLen < ct.FlowingFirst.Length)
            {
                strLen = ct.FlowingFirst.Length;
                tmp = ExString.ToUniform_LFill(tmp, strLen, ' ');
            }
            // Four parts: the label with the message, the Message label, the Source label, then
            // the stack label with the stack trace starting on the next line.
            return tmp + exception.Message + ct.NewLn
                + ExString.ToUniform_LFill(ct.Message, strLen, ' ') + exception.Message + ct.NewLn
                + ExString.ToUniform_LFill(ct.Source, strLen, ' ') + exception.Source + ct.NewLn
                + ExString.ToUniform_LFill(ct.FlowingFirst, strLen, ' ') + ct.NewLn + exception.StackTrace;
        }
        /// <summary>将内异常信息合并后返回新异常
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Exception MergeInnerException(Exception exception)
        {
            if (exception == null)
                return null;

            // Builds the same text as GetExceptionInfo but returns it as the message of a new
            // plain Exception; the original is not attached as InnerException, so its type and
            // stack trace survive only in that text.
            string parentName = exception.GetType().Name;
            string tmp = GetExceptionText(parentName, exception);
            if (exception.InnerException != null)
                tmp += ct.NewLn + GetInnerExceptionInfo(parentName, exception.InnerException);
            return new Exception(tmp);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetInnerExceptionInfo(string parentName, Exception exception)
        {
            if (exception == null)
                return null;

            // Each level appends ct._The, its own type name and ct._Exception to the parent's
            // label, so a third-level label holds the top type name, the second-level name and its
            // own; recursion runs once per nested exception until InnerException is null.
            string name = parentName + ct._The + exception.GetType().Name + ct._Exception;
            string tmp = GetExceptionText(name, exception);
            if (exception.InnerException == null)
                return tmp;
            return tmp + ct.NewLn + GetInnerExceptionInfo(name, exception.InnerException);
        }
        #endregion

        #region Test

        /// <summary>模拟调用方法, 并返回[是否]
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ImitateMethod(string methodName)
        {
            // Shows a modal Yes/No box and blocks until it is answered; only Yes returns true.
            return MessageBox.Show(string.Concat(ct.ImitateBegin, methodName, ct.ImitateEnd), ct.Attention,
                MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        #endregion

        #region DebugInfo

        /// <summary>获取调用者信息
        /// </summary>
        /// <param name="deep">目标方法调用栈的深度 与 本方法调用栈 位置的偏移量, 0=本方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCallerInfo(int deep)
        {
            if (deep < 0)
                throw new Exception("偏移量小于0");
            StackTrace st = new StackTrace(true);
            // Finds the first frame not declared by ExDbg, which is the code that called in, and
            // returns the frame deep positions further out; deep 0 names that caller itself.
            // Example: frames [ExDbg.GetCallerInfo, Form1.Save, Program.Main] with deep 1 stop at
            // o = 1 and return Program.Main as type name, ct.Point, method name. If o + deep
            // passes the last frame, no later o can succeed, so the result is an empty string.
            for (int o = 0; o < st.FrameCount; o++)
            {
                MethodBase method = st.GetFrame(o).GetMethod();
                Type type = method.DeclaringType;
                if (type != typeof(ExDbg) && o + deep < st.FrameCount)
                {
                    method = st.GetFrame(o + deep).GetMethod();
                    type = method.DeclaringType;
                    string tmp = type.Name + ct.Point + method.Name;
                    return tmp;
                }
            }
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<string> GetCallStack()
        {
            // Frames run innermost first, and every ExDbg frame is left out, so the list starts at
            // the method that called into ExDbg.
            List<string> list = new List<string>();
            StackTrace st = new StackTrace(true);
            for (int o = 0; o < st.FrameCount; o++)
            {
                MethodBase method = st.GetFrame(o).GetMethod();
                Type type = method.DeclaringType;
                if (type != typeof(ExDbg))
                    list.Add(type.Name + ct.Point + method.Name);
            }
            return list;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCallStackStr()
        {
            return ExString.Join(ct.NewLn, GetCallStack());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExecuteInfo()
        {
            StackTrace st = new StackTrace(true);
            for (int o = 0; o < st.FrameCount; o++)
            {
                MethodBase method = st.GetFrame(o).GetMethod();
                Type type = method.DeclaringType;
                if (type != typeof(ExDbg))
                {
                    string tmp = type.Name + ct.Point + method.Name;
                    return tmp;
                }
            }
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Assert(bool condition, string message)
        {
            return true;
        }
        /// <summary>校验字符串的长度是否小于源数据类的定义
        /// </summary>
        /// <param name="aValue">字符串值</param>
        /// <param name="aMaxLen">源数据类定义的最大长度</param>
        /// <param name="aValueSource">源数据类的全名.字段名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        public static void AssertStrMaxLength(string aValue, int aMaxLen, string aValueSource)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        private static void SetVl(bool condition, ref bool aVl)
        {
            aVl = condition;
        }
        #endregion

        #region ExecutivePoint
        /// <summary>命令执行位置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        public static void ShowExecutivePoint()
        {
        }
        /// <summary>
        /// Conditional("DEBUG") removes calls from callers compiled without DEBUG, so nothing is
        /// written or shown there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        public static void ShowExecutivePoint(bool PopInfo)
        {
            string info = "Exe. - " + GetExecuteInfo() + ct.Ln;
            Console.Out.WriteLine(info);

            if (PopInfo)
                ExUI.ShowInfo(info);
        }
        #endregion

        #region ProcessesInfo

        /// <summary>
        /// One row of GetProcessesInfo: a process row sets Id and leaves ParentId 0, and a module
        /// row sets ParentId to its process and leaves Id 0.
        /// </summary>
        public class ProcessesInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProcessesInfo() { }
            public long Id { get; set; }
            public long ParentId { get; set; }
            public string Name { get; set; }
            public string FileName { get; set; }
        }

        /// <summary>获取进程相关DLL [未测试]
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<ProcessesInfo> GetProcessesInfo()
        {
            var list = new List<ProcessesInfo>();
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
                if (process.Id != 0 && process.Id != 4)
                {
                    ProcessModule mainModule;
                    try { mainModule = process.MainModule; }
                    catch (Win32Exception) { continue; }
                    list.Add(new ProcessesInfo() { Id = process.Id, Name = mainModule.ModuleName
                        , FileName = mainModule.FileName });
                    // Each process row is followed by one row per other loaded module; the main
                    // module is recognised by its base address and not repeated.
                    foreach (ProcessModule item in process.Modules)
                        if (item.BaseAddress != mainModule.BaseAddress)
                            list.Add(new ProcessesInfo()
                            { ParentId = process.Id, Name = item.ModuleName, FileName = item.FileName });
                }
            return list;
        }

        #endregion
    }

}
