/*
 * Wraps modal message boxes for WinForms code: error reports, plain notices and confirmations.
 * Each call blocks the calling UI thread until the user closes the box.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using TorsaRen.Extend.ControlEx;
namespace TorsaRen.Extend
{
    public static class ExUI
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetInputString(string title, string oldValue, char passwordChar = (char)0)
        {
            return InputStringFm.GetInputString(title, oldValue, passwordChar);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowExceptioInfo(string title, Exception e)
        {
            // Only the outer message and one level of inner exception are shown. A null inner
            // exception adds nothing, because concatenating null adds no text.
            string info = "错误信息：" + e.Message +
                (e.InnerException != null ? "\r\n\r\n内部错误信息：" + e.InnerException.Message : null);
            if (!string.IsNullOrEmpty(title))
                info = title + "\r\n\r\n" + info;
            MessageBox.Show(info, "发生错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowExceptioInfo(Exception e)
        {
            ShowExceptioInfo(null, e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowErrInfo(this string info)
        {
            MessageBox.Show(info, "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowInfo(this string info)
        {
            MessageBox.Show(info);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowInfo(this object obj)
        {
            // A string argument binds to the string overload above. This overload covers other
            // objects and shows a fixed notice for null instead of throwing.
            MessageBox.Show(obj == null ? "对象值为 null" : obj.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Confirm(this string info, string title = "要求确认")
        {
            // A full-width question mark "？" in the text selects Yes/No buttons; without it the
            // box uses OK/Cancel. Only Yes or OK returns true. A null info throws
            // NullReferenceException here.
            if (info.Contains("？"))
                return MessageBox.Show(info, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
            return MessageBox.Show(info, title, MessageBoxButtons.OKCancel) == DialogResult.OK;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ConfirmYesNoCancel(this string info)
        {
            return MessageBox.Show(info, "是/否/取消", MessageBoxButtons.YesNoCancel);
        }
    }
}
