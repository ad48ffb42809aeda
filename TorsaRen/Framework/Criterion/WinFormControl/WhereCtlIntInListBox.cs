/*
 * Shows a checklist whose long-keyed items come from handlers of the LoadItems event, with a
 * left-docked label as the caption. Checked items are read back as a WhereNodeIntIn whose compare
 * mode is At and whose values are the checked keys; assigning such a node checks the matching
 * items. Items are loaded on the control's Load event outside design mode, or on the first
 * WhereAtom assignment if that comes earlier. Reloading keeps the check mark of every key that is
 * still offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.Framework.Criterion.WinFormControl
{
    /// <summary>
    /// 整数In条件的列表框控件
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    [System.ComponentModel.DefaultEvent("LoadItems")]
    public partial class WhereCtlIntInListBox : UserControl, ICanRemWhereControl, IWhereControl
    {
        /// <summary>
        /// 是否已加载项
        /// </summary>
        private bool IsLoadedItems = false;

        /// <summary>
        /// 构造
        /// </summary>
        public WhereCtlIntInListBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 加载条目事件
        /// </summary>
        public event EventHandler<WhereCtlLoadItemsEventArgs<long>> LoadItems;

        #region ExTextbox接口

        /// <summary>
        /// 显示的文本
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("显示的文本")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            // The caption lives in the left label, not in the control's own Text.
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        /// <summary>
        /// 文本预留的空间
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("文本预留的空间")]
        public int TextSectionLength
        {
            // The label is docked left, so widening it shrinks the list box that fills the rest.
            get { return this.label1.Width; }
            set { this.label1.Width = value; }
        }

        /// <summary>
        /// 文本对齐方式
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("文本对齐方式")]
        public WhereContentAlignment TextAlign
        {
            // The casts map the two enums by numeric value.
            get { return (WhereContentAlignment)this.label1.TextAlign; }
            set { this.label1.TextAlign = (System.Drawing.ContentAlignment)value; }
        }

        /// <summary>
        /// 绑定的属性
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("绑定的属性")]
        public string BindProperty { get; set; }

        #endregion

        #region IWhereControl成员

        /// <summary>
        /// 条件部分
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public IWhereNode Value
        {
            // Each read builds a new node from the current check marks.
            get { return this.WhereAtom; }
            set
            {
                // Any other node type, and null, goes through the null path of WhereAtom and
                // unchecks everything.
                if (value is WhereNodeIntIn)
                {
                    this.WhereAtom = value as WhereNodeIntIn;
                }
                else
                {
                    this.WhereAtom = null;
                }
            }
        }

        /// <summary>
        /// 条件部分
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
        public WhereNodeIntIn WhereAtom
        {
            get
            {
                // Enabled is not set here, Compare is always At, and with nothing checked the
                // value list is empty.
                WhereNodeIntIn n = new WhereNodeIntIn();
                n.Bind = this.BindProperty;

                n.Compare = AtCompare.At;

                n.CompareValue = new List<long>();
                foreach (object obj in this.ItemsListBox.CheckedItems)
                {
                    // Every item is a KeyText<long> because ReLoadItems adds nothing else.
                    n.CompareValue.Add((obj as KeyText<long>).Key);
                }

                return n;
            }
            set
            {
                // ReLoadItems sets the flag itself, so this reload runs only when no load has
                // happened yet.
                if (!this.IsLoadedItems) this.ReLoadItems(); // 项没有加载，则更新项

                // A null, disabled or non-At node clears every check instead of being applied.
                if (value == null || !value.Enabled || value.Compare != AtCompare.At)
                {
                    for (int i = 0; i < this.ItemsListBox.Items.Count; i++)
                    {
                        this.ItemsListBox.SetItemChecked(i, false);
                    }
                    return;
                }

                // Keys missing from the list are ignored, e.g. values {2, 5} against items 1, 2
                // and 3 check only item 2.
                HashSet20<long> codeHash = TelriRio2.ToHashSet<long>(value.CompareValue);
                for (int i = 0; i < this.ItemsListBox.Items.Count; i++)
                {
                    this.ItemsListBox.SetItemChecked(i, codeHash.Contains((this.ItemsListBox.Items[i] as KeyText<long>).Key));
                }
            }
        }

        #endregion

        #region 功能方法

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WhereCtlCodeListBox_IntIn_Load(object sender, EventArgs e)
        {
            // Skipped in design mode so the designer does not raise LoadItems.
            if (!this.DesignMode)
            {
                // _Resize currently has an empty body.
                this._Resize();
                this.ReLoadItems();
            }
        }

        /// <summary>
        /// 重新设置
        /// </summary>
        private void _Resize()
        {
        }

        /// <summary>
        /// 重新加载项
        /// </summary>
        protected void ReLoadItems()
        {
            // The flag is set before the event is raised, so a handler that assigns WhereAtom does
            // not start another reload.
            this.IsLoadedItems = true;

            // With no handler attached the list stays empty and the box ends up cleared.
            WhereCtlLoadItemsEventArgs<long> arg = new WhereCtlLoadItemsEventArgs<long>();
            arg.Value = new List<KeyText<long>>();
            if (this.LoadItems != null) this.LoadItems(this, arg);

            // Checked keys are saved before clearing, e.g. keys 1 and 4 checked and a reload
            // offering 1, 2, 3 leaves only 1 checked.
            RBTreeSet20<long> hashCheckedItem = new RBTreeSet20<long>();
            foreach (object check in this.ItemsListBox.CheckedItems)
            {
                hashCheckedItem.Add((check as KeyText<long>).Key);
            }

            this.ItemsListBox.Items.Clear();
            foreach (KeyText<long> kt in arg.Value)
            {
                // An empty text throws partway through, leaving the items added so far in the box.
                if (string.IsNullOrEmpty(kt.Text)) throw new Exception("项的文本不能为空");

                int idx = this.ItemsListBox.Items.Add(kt);
                if (hashCheckedItem.Contains(kt.Key)) this.ItemsListBox.SetItemChecked(idx, true);
            }
        }

        #endregion

        #region ICanRemWhereControl成员

        /// <summary>
        /// 获取要去除的条件
        /// </summary>
        public IWhereNode GetRemWhereNode()
        {
            // The Value getter always sets Compare to At, so with the shown getter this returns
            // null.
            IWhereNode value = this.Value;
            if ((value as WhereNodeIntIn).Compare == AtCompare.At)
            {
                return null;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// 清除状态
        /// </summary>
        public void Clear()
        {
            // Only the check marks are cleared; the items stay loaded.
            for (int i = 0; i < ItemsListBox.Items.Count; i++)
            {
                ItemsListBox.SetItemChecked(i, false);
            }
        }

        #endregion

        /// <summary>
        /// 重新设置
        /// </summary>
        private void WhereCtlCodeListBox_IntIn_Resize(object sender, EventArgs e)
        {
            // Forwards every resize to _Resize.
            this._Resize();
        }
    }
}
