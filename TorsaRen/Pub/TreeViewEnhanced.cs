/*
 * Intercepts window message 515 and marks it handled without passing it to the base TreeView;
 * every other message goes through unchanged.
 */
using System;
using System.Windows.Forms;

namespace TorsaRen.Pub
{
    /// <summary>
    /// TreeViewEnhanced屏蔽了鼠标左键双击消息，双击节点不会展开或折叠节点。
    /// </summary>
    public class TreeViewEnhanced : System.Windows.Forms.TreeView
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 515)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
