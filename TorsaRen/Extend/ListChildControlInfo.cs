/*
 * Given a parent window handle, collects each child window into Values during construction. It
 * then reads each child's control ID, class name and text through Win32Api calls. Enumeration must
 * finish before FillControlInfo runs, because filling walks the collected list.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TorsaRen.Extend
{
    /// <summary>
    /// B/S模式的控件查询工具
    /// </summary>
    public class ListChildControlInfo
    {
        IntPtr ParentHwnd;
        /// <summary>
        /// Kept in a field so the delegate stays referenced while native code calls back into it.
        /// </summary>
        Win32Api.EnumWindowProc ChildProc;
        public IList<ControlInfo> Values;
        /// <summary>
        /// B/S模式的控件查询工具
        /// </summary>
        public ListChildControlInfo(IntPtr parentHwnd)
        {
            ParentHwnd = parentHwnd;
            this.Values = new List<ControlInfo>();
            ChildProc = AddChildHwndToValues;
            Win32Api.EnumChildWindows(ParentHwnd, ChildProc, IntPtr.Zero);
            FillControlInfo();
        }
        private bool AddChildHwndToValues(IntPtr hWnd, IntPtr parameter)
        {
            // EnumChildWindows already visits all descendants, so each handle is recorded once.
            this.Values.Add(new ControlInfo() { Hwnd = hWnd });
            // Returning true keeps the enumeration going until every child has been visited.
            return true;
        }

        private void FillControlInfo()
        {
            // One 260-character buffer is reused for class names, and each GetClassName call
            // overwrites it.
            var sb = new System.Text.StringBuilder(260);
            var text = new StringBuilder();
            foreach (var c in this.Values)
            {
                c.CtrlID = Win32Api.GetDlgCtrlID(c.Hwnd);

                Win32Api.GetClassName(c.Hwnd, sb, 260);
                c.ClassName = sb.ToString();

                // Edit and RichEdit20W controls are read with WM_GETTEXTLENGTH and then
                // WM_GETTEXT. The buffer is one larger than the length so the terminating null
                // fits; for example, 5 characters need capacity 6.
                if (c.ClassName == "Edit" || c.ClassName == "RichEdit20W")
                {
                    const uint WM_GETTEXTLENGTH = 0x000E;
                    const uint WM_GETTEXT = 0x000D;
                    int length = (int)Win32Api.SendMessage(c.Hwnd, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero);

                    text = new StringBuilder(length + 1);
                    Win32Api.SendMessage(c.Hwnd, WM_GETTEXT, (IntPtr)text.Capacity, text);
                }
                else
                {
                    // Other windows go through GetWindowText, with text capped at 1024 characters.
                    text = new StringBuilder(1024);
                    Win32Api.GetWindowText(c.Hwnd, text, 1024);
                }
                c.Text = text.ToString();
            }
        }
    }
}
