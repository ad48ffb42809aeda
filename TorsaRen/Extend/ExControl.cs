/*
 * Extension helpers for walking Windows Forms control trees. Most of them climb Parent links: up
 * to the owning Form, up to the topmost ancestor, or to test ancestry. GetTopBrotherCtlAtPoint
 * works the other way and descends from the form with GetChildAtPoint at the cursor until no
 * deeper child is hit. ControlClick forwards to ExWinFm, and TryAdd and TryRemove change a
 * Controls collection only when its membership would actually change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public static class ExControl
    {
        /// <summary>
        /// 由任意的Control返回该Control 所属的Form
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form GetControlParentForm(this Control ctl)
        {
            // The control itself is tested first, so a Form passed in is returned as it is; a null
            // argument or a chain with no Form ancestor gives null.
            while (!(ctl is Form) && ctl != null)
                ctl = ctl.Parent;
            if (ctl != null)
                return ctl as Form;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Control GetTopControl(this Control ctl)
        {
            // Unlike GetControlParentForm, a null ctl throws here.
            while (ctl.Parent != null)
                ctl = ctl.Parent;
            return ctl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParentOf(object obj, Control Parent)
        {
            // Climbs until obj's direct parent is Parent. It returns true when such an ancestor is
            // found and false when the walk runs past the root or obj is not a Control. With
            // Parent null, every Control gives true.
            while (obj is Control && (obj as Control).Parent != Parent)
                obj = (obj as Control).Parent;
            return obj is Control;
        }
        /// <summary>
        /// 获取鼠标所在当前窗体的最顶层控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Control GetTopBrotherCtlAtPoint(this Control ctl)
        {
            Form form = ExControl.GetControlParentForm(ctl);
            if (form == null) return null;
            Control result = null;
            Point pt = Cursor.Position;
            // Cursor.Position is in screen coordinates, so it is converted into each level's
            // client space before that level's hit test.
            ctl = form.GetChildAtPoint(form.PointToClient(pt));
            while (ctl != null)
            {
                result = ctl;
                ctl = ctl.GetChildAtPoint(ctl.PointToClient(pt));
            }
            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ControlClick(ToolStripItem toolStrip)
        {
            ExWinFm.ControlClick(toolStrip);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ControlClick(Control ctl)
        {
            ExWinFm.ControlClick(ctl);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TryAdd(this Control parent, Control child)
        {
            // The IndexOf check keeps Add from being called for a child that is already in the
            // collection.
            if (parent.Controls.IndexOf(child) < 0)
                parent.Controls.Add(child);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TryRemove(this Control parent, Control child)
        {
            if (parent.Controls.IndexOf(child) >= 0)
                parent.Controls.Remove(child);
        }
    }
}
