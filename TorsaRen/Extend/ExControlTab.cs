/*
 * Static WinForms helpers for keyboard navigation. SetTabIndex renumbers the TabIndex of a
 * container's tab-stop children by their screen position. ToNextTab moves focus to the next
 * eligible control by TabIndex, searching either the sender's siblings or every nested control of
 * its form through the recursive EachSonCotrols walk. EnterKeyDownToNextTab has the shape of a
 * KeyDown handler so that the Return key drives ToNextTab across the whole form. No state is kept
 * between calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace TorsaRen.Extend
{
    /// <summary>
    /// ExControlTab 的摘要说明
    /// </summary>
    public static class ExControlTab
    {
        /// <summary>
        /// 设置鼠标顺序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetTabIndex(Control.ControlCollection Controls)
        {
            // Starts at int.MaxValue so that the first tab-stop control sets it; when no control
            // has TabStop, the second loop has nothing to number and this value goes unused.
            int MinTabIndex = int.MaxValue;
            // Sorted by key ascending, so Values later yields controls in screen order. The
            // appended lstControl.Count is always smaller than Controls.Count, so every key is
            // distinct and Add cannot throw: with 3 children all at Left 10, Top 20, the keys are
            // 983130, 983131 and 983132.
            SortedDictionary<long, Control> lstControl = new SortedDictionary<long, Control>();
            // Only direct children are visited; controls nested inside panels or group boxes keep
            // their TabIndex.
            foreach (Control control in Controls)
            {
                // Controls with TabStop false are neither collected nor renumbered.
                if (control.TabStop)
                {
                    // Key example: Left 10, Top 20 gives 10 * 32767 + 20 = 327710. Left counts far
                    // more than Top, so order is by column first and by height within a column, as
                    // long as Top stays below 32767. Two controls at the same position share the
                    // same position, and keep the order in which they appear in the collection.
                    lstControl.Add(((long)control.Left * 32767 + control.Top) * Controls.Count + lstControl.Count, control);
                    // Keeps the smallest existing TabIndex among the tab-stop controls, so the new
                    // sequence starts where the old one did: indexes 4, 9 and 5 become 4, 5 and 6
                    // in screen order.
                    MinTabIndex = MinTabIndex > control.TabIndex ? control.TabIndex : MinTabIndex;
                }
            }
            foreach (Control control in lstControl.Values)
            {
                control.TabIndex = MinTabIndex;
                MinTabIndex++;
            }
        }

        /// <summary>
        /// 跳到下一个TabIndex的控件处，
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ToNextTab(this Control sender, bool atForm)
        {
            // The candidate pool is every nested control of the sender's form when atForm is true,
            // and only the sender's siblings otherwise.
            List<Control> lstControls = new List<Control>();
            Control controlToTab = null;
            Control controlLast = null;
            //从Form中查找所有的Control
            if (atForm)
            {
                Form frm = ExControl.GetControlParentForm(sender);
                // Parents come before their children, depth first; TabIndex values from different
                // containers are then compared as plain numbers.
                foreach (Control control in EachSonCotrols(frm.Controls))
                {
                    lstControls.Add(control);
                }
            }
            //只查找同一Parent的Control
            else
            {
                // Needs sender.Parent to be set; the sender itself is in this collection and is
                // skipped below.
                foreach (Control control in sender.Parent.Controls)
                {
                    lstControls.Add(control);
                }
            }
            //取另一个控件的Control
            foreach (Control tab in lstControls)
            {
                //只有TabStop为True的控件才参加Tab的选择
                //并且当前控件的TabIndex要大于传入控件的TabIndex
                if (tab != sender && tab.TabStop && tab.Enabled && tab.Visible)
                {
                    // controlLast ends as the eligible control with the lowest TabIndex and serves
                    // as the wrap-around target; on ties the first one met wins because the
                    // comparison is strict.
                    if (controlLast == null || controlLast.TabIndex > tab.TabIndex)
                        controlLast = tab;
                    // controlToTab ends as the lowest TabIndex strictly above the sender's.
                    // Example: with eligible indexes 1, 3 and 5 and the sender at 3, it picks 5;
                    // with the sender at 5 nothing is higher, so the step below wraps to 1.
                    if (tab.TabIndex > sender.TabIndex)
                    {
                        if (controlToTab == null || controlToTab.TabIndex > tab.TabIndex)
                            controlToTab = tab;
                    }
                }
            }
            if (controlToTab == null)
            {
                controlToTab = controlLast;
            }
            //找到下一个Control,是否移动到指定控件
            if (controlToTab != null)
            {
                // When no other control is enabled, visible and a tab stop, nothing gets focus;
                // the return value of Focus is not checked.
                controlToTab.Focus();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<Control> EachSonCotrols(Control.ControlCollection controlCollection)
        {
            // A null or empty collection yields nothing, which also ends the recursion at leaf
            // controls.
            if (controlCollection != null && controlCollection.Count > 0)
            {
                foreach (Control control in controlCollection)
                {
                    // Each control is yielded before its children, giving a lazy pre-order walk
                    // that runs as the caller enumerates.
                    yield return control;
                    if (control.Controls != null && control.Controls.Count > 0)
                    {
                        foreach (Control sonControl in EachSonCotrols(control.Controls))
                        {
                            yield return sonControl;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 回车键触发下一项Tab
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnterKeyDownToNextTab(object sender, KeyEventArgs e)
        {
            // Only Return triggers navigation. The sender is cast with as, so a sender that is not
            // a Control reaches ToNextTab as null.
            if (e.KeyCode == Keys.Return)
            {
                ToNextTab(sender as Control, true);
            }
        }
    }
}
