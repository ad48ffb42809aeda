/*
 * Helpers for WinForms windows: raw Win32 messages through user32 P/Invoke, simulated clicks and
 * keystrokes, MDI child lookup and single-instance showing, process start, centering and
 * close-reason reset. The MDI helpers work as a chain. FindShowMdiChild and FindMdiParent walk up
 * MdiParent links from a sender form, and GetSinglerMdiChildFm uses them to reuse an open child of
 * the requested type or to create, parent and show a new one. Messages are either posted, which
 * returns at once, or sent, which waits for the target window to answer.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;
namespace TorsaRen.Extend
{
    public static class ExWinFm
    {
        /// <summary>
        /// Win32 message identifiers, passed as Msg to PostMessage and SendMessage.
        /// </summary>
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_CLOSE = 0x0010;
        public const int WM_LBUTTONDOWN = 0x201;
        public const int WM_LBUTTONUP = 0x202;
        public const int EM_GETLINECOUNT = 0xBA;
        public const int WM_PAINT = 0x000F;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_QUERYENDSESSION = 0x0011;
        public const int WM_ENDSESSION = 0x0016;

        public const int USERMESSAGE = 0x500;

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpClassName, string lpWindowName);
        /// <summary>
        /// PostMessage queues the message and returns without waiting. SendMessage below runs the
        /// target's window procedure and returns its result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "FlashWindow", CharSet = CharSet.Auto)]
        public static extern bool FlashWindow(IntPtr hWnd, bool flash);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ControlClick(this ToolStripItem toolStrip)
        {
            // A disabled item is skipped without error.
            if (toolStrip.Enabled) toolStrip.PerformClick();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ControlClick(this Control ctl)
        {
            // The click is queued, not run, so it runs later on the control's own message loop,
            // after this returns.
            if (ctl.Enabled)
                ctl.BeginInvoke(new MethodInvoker(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ctl, new object[] { EventArgs.Empty })));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FormClose(Form fm)
        {
            // Because the message is posted, the form closes later through its normal closing
            // events, after this returns. Reading Handle creates the window handle if the form has
            // none yet.
            PostMessage(fm.Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KeyPress(Control ctl, string keys)
        {
            // Each character is posted as its own WM_CHAR, in string order, so the characters
            // arrive in that order.
            for (int i = 0; i < keys.Length; i++)
            {
                var c = keys[i];
                KeyPress(ctl, c);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KeyPress(Control ctl, char value)
        {
            // The character code passes through unchanged as wParam; for example, 'a' posts 97.
            KeyPress(ctl, (Keys)(short)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KeyPress(Control ctl, Keys value)
        {
            PostMessage(ctl.Handle, WM_CHAR, new IntPtr((int)value), IntPtr.Zero);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTextCount(IntPtr hWnd)
        {
            // EM_GETLINECOUNT asks an edit control for its number of lines. The result is that
            // line count, not a character count.
            return (int)SendMessage(hWnd, EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form FindShowMdiChild(Form sender, Type mdiChildType)
        {
            // The walk starts at sender itself and climbs MdiParent links. The first container
            // holding a child of exactly this type wins, so subclasses do not match. The method
            // returns null once the chain runs out.
            while (sender != null)
            {
                if (sender.IsMdiContainer)
                {
                    foreach (Form childFm in sender.MdiChildren)
                        if (childFm.GetType() == mdiChildType) return childFm;
                }
                sender = sender.MdiParent;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindShowMdiChild<T>(Form sender) where T : Form
        {
            while (sender != null)
            {
                if (sender.IsMdiContainer)
                {
                    foreach (Form childFm in sender.MdiChildren)
                        if (childFm.GetType() == typeof(T)) return childFm as T;
                }
                sender = sender.MdiParent;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form FindMdiParent(Form sender)
        {
            while (sender != null)
            {
                // sender itself counts when it is a container.
                if (sender.IsMdiContainer) return sender;
                sender = sender.MdiParent;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetSinglerMdiChildFm<T>(Form sender) where T : Form, new()
        {
            var fm = FindShowMdiChild<T>(sender);
            if (fm == null)
            {
                fm = new T();
                // Fixed-border forms are shown modally, and ShowDialog blocks until the user
                // closes them, so the form returned is already closed. Other forms become children
                // of the nearest container. If none is found, MdiParent is set to null and the
                // form shows as a top-level window.
                if (fm.FormBorderStyle == FormBorderStyle.Fixed3D ||
                    fm.FormBorderStyle == FormBorderStyle.FixedDialog ||
                    fm.FormBorderStyle == FormBorderStyle.FixedSingle ||
                    fm.FormBorderStyle == FormBorderStyle.FixedToolWindow)
                    fm.ShowDialog();
                else
                {
                    fm.MdiParent = FindMdiParent(sender);
                    fm.Show();
                }
            }
            else
            {
                // An instance that is already open is brought forward and restored from minimized,
                // instead of a second one being created.
                fm.Activate();
                if (fm.WindowState == FormWindowState.Minimized)
                    fm.WindowState = FormWindowState.Normal;
            }
            return fm;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form GetSinglerMdiChildFm(Form sender, Type mdiChildType, bool toMaximizer = false)
        {
            var fm = FindShowMdiChild(sender, mdiChildType);
            if (fm == null)
            {
                // GetConstructors lists only public constructors, so the type needs a public
                // parameterless one; otherwise the loop ends and the exception below is thrown.
                // The type must also derive from Form, since the as cast yields null for anything
                // else.
                foreach (var csi in mdiChildType.GetConstructors())
                    if (csi.GetParameters().Length == 0)
                    {
                        fm = Activator.CreateInstance(mdiChildType) as Form;
                        if (fm.FormBorderStyle == FormBorderStyle.Fixed3D ||
                            fm.FormBorderStyle == FormBorderStyle.FixedDialog ||
                            fm.FormBorderStyle == FormBorderStyle.FixedSingle ||
                            fm.FormBorderStyle == FormBorderStyle.FixedToolWindow)
                            fm.ShowDialog();
                        else
                        {
                            fm.MdiParent = FindMdiParent(sender);
                            fm.Show();
                            // toMaximizer applies only to non-modal forms, after Show; the modal
                            // branch ignores it.
                            if (toMaximizer)
                                fm.WindowState = FormWindowState.Maximized;
                        }
                        return fm;
                    }
                throw new Exception("你要显示的窗体必须包含一个不带参数的构造函数，否则无法创建实例。");
            }
            else
            {
                fm.Activate();
                // Maximizing takes precedence. Otherwise only a minimized form is restored, and
                // any other window state is kept.
                if (toMaximizer)
                    fm.WindowState = FormWindowState.Maximized;
                else if (fm.WindowState == FormWindowState.Minimized)
                    fm.WindowState = FormWindowState.Normal;
            }
            return fm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartProcess(string processName)
        {
            // The Process object is not returned, so the caller cannot wait on or inspect the
            // started program.
            Process process1 = new Process();
            process1.StartInfo.FileName = processName;
            process1.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process1.Start();
        }

        /// <summary>
        /// 把窗体放在 baseForm 的中间; baseForm 为 null 时不动
        /// </summary>
        public static void CenterTo(this Form fm, Form baseForm)
        {
            if (baseForm == null) return;
            // A Manual start position keeps the location set below when the form is shown later.
            // For example, a base form at (100, 100) sized 800×600 and a 400×300 form give (300,
            // 250). A form larger than its base lands to the left of and above it.
            fm.StartPosition = FormStartPosition.Manual;
            fm.Location = new System.Drawing.Point(baseForm.Left + (baseForm.Width - fm.Width) / 2, baseForm.Top + (baseForm.Height - fm.Height) / 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetCloseReason(this Form fm)
        {
            // Form has no public setter for this, so reflection on the non-public property is
            // used; Mono's Form keeps no close reason, so there is nothing to reset there.
            var pi = typeof(Form).GetProperty("CloseReason", BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.NonPublic);
            if (pi != null) pi.SetValue(fm, CloseReason.None, null);
        }
    }
}
