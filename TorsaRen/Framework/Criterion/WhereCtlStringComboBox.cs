/*
 * Presents a string condition as a single drop-down whose selected entry's key becomes an Equal
 * comparison on the bound property. The list is filled by LoadItems subscribers through
 * ReLoadItems, which runs on Load, when ParentItem changes, and when WhereAtom is set, and which
 * tries to keep the selected key across the rebuild. Index 0 of CompareCb is always a blank entry,
 * so the Item* methods shift every index by one. The blank entry, or no selection, reads back as
 * Invalid, and GetRemWhereNode turns that into null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 识别左右组合框
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    [System.ComponentModel.DefaultEvent("LoadItems")]
    public class WhereCtlStringComboBox : WhereCtlBase, ICanRemWhereControl, IWhereControl, Extend.ControlEx.IItemsParentStr
    {
        #region 字段 -------------------------------------------------
        /// <summary>
        /// Created in the constructor with this control as its parent.
        /// </summary>
        protected Extend.ControlEx.CollectionStrItems _Items;
        /// <summary>
        /// Passed to LoadItems handlers as arg.Parent so they can choose the entries based on it.
        /// </summary>
        private object _ParentItem;
        private System.ComponentModel.IContainer components;
        #endregion

        #region 属性 -------------------------------------------------

        #region 公开属性 ---------------------------------------------
        /// <summary>
        /// 集合
        /// </summary>
        [System.ComponentModel.Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.MergableProperty(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Extend.ControlEx.CollectionStrItems Items
        {
            get { return this._Items; }
        }

        /// <summary>
        /// 设置或返回语素
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public WhereNodeString WhereAtom
        {
            get
            {
                WhereNodeString atom = new WhereNodeString();
                atom.Bind = this.BindProperty;
                // Only a KeyText entry with a non-empty key yields a condition; the blank first
                // entry reads as null and so gives Invalid.
                string value = this.GetSelectedValue();
                if (string.IsNullOrEmpty(value))
                {
                    // CompareValue is left unset in the Invalid case.
                    atom.Compare = StringCompare.Invalid;
                }
                else
                {
                    atom.Compare = StringCompare.Equal;
                    atom.CompareValue = value;
                }
                return atom;
            }
            set
            {
                if (value == null)
                {
                    this.CompareCb.SelectedIndex = -1;
                }
                else
                {
                    string val = value.CompareValue;
                    // Adds an entry whose key and text are both the stored value and selects it,
                    // so the value can be shown even if no loader supplies it.
                    this.CompareCb.SelectedIndex = this.CompareCb.Items.Add(new Extend.KeyText<string>(val, val));
                    // If LoadItems has subscribers, the list is rebuilt and the value stays
                    // selected only if a loaded entry has the same key; with no subscribers the
                    // added entry remains.
                    this.ReLoadItems();
                }
            }
        }

        /// <summary>
        /// 设置或返回值
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public IWhereNode Value
        {
            get
            {
                return this.WhereAtom;
            }
            set
            {
                if (value is WhereNodeString)
                {
                    this.WhereAtom = value as WhereNodeString;
                }
                else
                {
                    this.WhereAtom = null;
                }
            }
        }

        /// <summary>
        /// 设置调用的父级
        /// </summary>
        public object ParentItem
        {
            get { return this._ParentItem; }
            set
            {
                // Reloads only at run time and only when the object reference actually changes, so
                // assigning the same parent again does not trigger LoadItems.
                if (!this.DesignMode && value != this._ParentItem)
                {
                    this._ParentItem = value;
                    this.ReLoadItems();
                }
            }
        }
        #endregion

        #endregion

        #region public event -----------------------------------------------------
        
        /// <summary>
        /// 加载项事件处理
        /// </summary>
        public event EventHandler<WhereCtlLoadItemsEventArgs_String> LoadItems;
        #endregion

        #region 实现构造 ---------------------------------------------
        /// <summary>
        /// 默认构造
        /// </summary>
        public WhereCtlStringComboBox()
            : base()
        {
            this._Items = new Extend.ControlEx.CollectionStrItems(this);
            // 初始化属性
            InitializeComponent();
            // This blank first entry is a plain string, not a KeyText, so GetSelectedValue returns
            // null while it is selected.
            this.CompareCb.Items.Add("");
        }
        #endregion

        #region 实现方法 ---------------------------------------------
        /// <summary>
        /// 大小改变
        /// </summary>
        protected override void _Resize()
        {
            base._Resize();
            if (this.CompareCb != null)
            {
                // Stretches the combo box to 10 pixels short of the right edge, e.g. a 180-wide
                // control with the box at Left 70 gives a width of 100.
                this.CompareCb.Width = this.Width - this.CompareCb.Left - 10;
            }
        }

        /// <summary>
        /// 清理子项目
        /// </summary>
        public void ItemClear()
        {
            this.CompareCb.Items.Clear();
            // Re-adds the blank entry at index 0 so the +1 offset used by ItemInsert, ItemRemove
            // and ItemSet still holds.
            this.CompareCb.Items.Add("");
        }

        /// <summary>
        /// 插入子项目
        /// </summary>
        /// <param name="index">序号</param>
        /// <param name="value">值</param>
        public void ItemInsert(int index, object value)
        {
            // The +1 skips the blank entry, so index 0 of the caller maps to index 1 in CompareCb.
            this.CompareCb.Items.Insert(index + 1, value);
        }

        /// <summary>
        /// 移除子项目
        /// </summary>
        /// <param name="index">序号</param>
        /// <param name="value">值</param>
        public void ItemRemove(int index, object value)
        {
            this.CompareCb.Items.RemoveAt(index + 1);
        }

        /// <summary>
        /// 设置子项目
        /// </summary>
        public void ItemSet(int index, object oldValue, object newValue)
        {
            this.CompareCb.Items[index + 1] = newValue;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        
        #region IWhereControl 接口 ---------------------------------------------
        
        /// <summary>
        /// 获得节点
        /// </summary>
        /// <returns>节点，如果比较无效则返回null</returns>
        public IWhereNode GetRemWhereNode()
        {
            WhereNodeString s = this.WhereAtom;
            // Returns null when the blank entry or nothing is selected.
            return s.Compare == StringCompare.Invalid ? null : (IWhereNode)s;
        }
        #endregion

        #region 事件处理 ---------------------------------------------
        /// <summary>
        /// 加载完毕事件处理
        /// </summary>
        private void WhereCtlStringCb_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                this._Resize();
                this.ReLoadItems();
            }
        }

        /// <summary>
        /// 返回选择项目的值
        /// </summary>
        protected string GetSelectedValue()
        {
            // Entries that are not KeyText, such as the plain blank string, are treated as no
            // value.
            Extend.KeyText<string> kt = this.CompareCb.SelectedItem as Extend.KeyText<string>;
            if (kt == null)
            {
                return null;
            }
            else
            {
                return (string)kt.Key;
            }
        }

        /// <summary>
        /// 重新加载
        /// </summary>
        public void ReLoadItems()
        {
            // Without subscribers this does nothing and the current entries are kept.
            if (this.LoadItems != null)
            {
                WhereCtlLoadItemsEventArgs_String arg = new WhereCtlLoadItemsEventArgs_String();
                arg.Parent = this.ParentItem;
                arg.Value = new List<Extend.KeyText<string>>();
                this.LoadItems(this, arg);
                // Read after the handlers run but before the list is cleared, so the previous
                // selection can be restored afterwards.
                string oldValue = this.GetSelectedValue();
                int newSelectIndex = -1;
                this.CompareCb.Items.Clear();
                // The blank entry has a null key, so it can never match oldValue, and selecting it
                // reads back as Invalid.
                this.CompareCb.Items.Add(new Extend.KeyText<string>(null, ""));
                foreach (Extend.KeyText<string> kv in arg.Value)
                {
                    if (string.IsNullOrEmpty(kv.Text))
                    {
                        // An empty display text throws; by this point the list has already been
                        // cleared, so it keeps only the entries added before the bad one.
                        throw new Exception("列表中的Text不能为空");
                    }
                    int index = this.CompareCb.Items.Add(new Extend.KeyText<string>(kv.Key, kv.Text));
                    // Selects the first entry whose key equals the old one; e.g. old key "A" with
                    // loaded keys A and B selects index 1 (A).
                    if (newSelectIndex <0 && oldValue != null && oldValue == kv.Key)
                    {
                        newSelectIndex = index;
                    }
                }
                // 设置位置
                this.CompareCb.SelectedIndex = newSelectIndex;
            }
        }
        #endregion

        #region designer ---------------------------------------------
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WhereCtlStringComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WhereCtlStringComboBox";
            this.Size = new System.Drawing.Size(180, 25);
            this.Load += new System.EventHandler(this.WhereCtlStringCb_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
