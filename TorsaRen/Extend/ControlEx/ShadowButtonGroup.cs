/*
 * Builds a labeled group: one read-only ShadowButton on the left carries Text, and a column of
 * item ShadowButtons sits to its right, one per string in Items, joined to it by lines drawn in
 * OnPaint. Buttons is kept index-parallel to Items through the ItemInsert, ItemRemove, ItemSet and
 * ItemClear callbacks, and the text-based enable lookups depend on that order. Locate recomputes
 * sizes and positions when a layout property changes and on resize and load. Clicking an item
 * raises ItemClick with that item's processed text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;


namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// A designer double-click wires up ItemClick.
    /// </summary>
    [DefaultEvent("ItemClick")]
    public class ShadowButtonGroup : UserControl, IItemsParentStr
    {
        /// <summary>
        /// Being read-only, the group button never shows a pressed state, tooltip or focus box; it
        /// keeps a fixed Left of 10.
        /// </summary>
        private ShadowButton groutButton;
        /// <summary>
        /// Constructed with this control as its owner; Buttons[i] is the button for Items[i].
        /// </summary>
        protected CollectionStrItems items;
        protected List<ShadowButton> Buttons;
        private IContainer components;

        /// <summary>
        /// Image offsets from the group button's top-left corner; the defaults put the image 15 px
        /// above and 5 px left of that corner, partly outside the button.
        /// </summary>
        private int imageTop = -15;
        private int imageLeft = -5;
        public event EventHandler<ButtonGroupEventArgs> ItemClick;

        #region 公共属性
        /// <summary>
        /// 图标偏移
        /// </summary>
        [Description("图标偏移")]
        public int ImageTop
        {
            get { return imageTop; }
            set { imageTop = value; }
        }
        /// <summary>
        /// 图标偏移
        /// </summary>
        [Description("图标偏移")]
        public int ImageLeft
        {
            get { return imageLeft; }
            set { imageLeft = value; }
        }
        /// <summary>
        /// 图标，请用Color.White(我实在太累，不想写了，所以写死)
        /// </summary>
        [Description("图标，请用Color.White(我实在太累，不想写了，所以写死)")]
        [Bindable(true)]
        [Localizable(true)]
        public Image Image { get; set; }

        /// <summary>
        /// 组名称
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("组名称")]
        public override string Text
        {
            get { return groutButton.Text; }
            set { groutButton.Text = value; }
        }

        /// <summary>
        /// Writing this public field directly skips Locate, and the same holds for the layout
        /// fields below; only the property setters re-lay out.
        /// </summary>
        public int buttonHeight = 29;
        /// <summary>
        /// 按钮高度
        /// </summary>
        [Localizable(true)]
        public int ButtonHeight
        {
            get { return buttonHeight; }
            set
            {
                buttonHeight = value;
                Locate();
            }
        }

        public int buttonWidth_Group = 125;
        /// <summary>
        /// 分组按钮宽度
        /// </summary>
        [Localizable(true)]
        public int ButtonWidth_Group
        {
            get { return buttonWidth_Group; }
            set
            {
                buttonWidth_Group = value;
                Locate();
            }
        }
        public int buttonWidth_Item = 125;
        /// <summary>
        /// 分项按钮宽度
        /// </summary>
        [Localizable(true)]
        public int ButtonWidth_Item
        {
            get { return buttonWidth_Item; }
            set
            {
                buttonWidth_Item = value;
                Locate();
            }
        }

        public int distance_GroupItem = 45;
        /// <summary>
        /// 分组按钮与分项按钮之间的距离
        /// </summary>
        [Localizable(true)]
        public int Distance_GroupItem
        {
            get { return distance_GroupItem; }
            set
            {
                distance_GroupItem = value;
                Locate();
            }
        }
        public int distance_ItemItem = 6;
        /// <summary>
        /// 分项按钮之间的距离
        /// </summary>
        [Localizable(true)]
        public int Distance_ItemItem
        {
            get { return distance_ItemItem; }
            set
            {
                distance_ItemItem = value;
                Locate();
            }
        }

        /// <summary>
        /// 按钮组的文本，使用'&'分隔文本与ToolTip
        /// </summary>
        [Description("按钮组的文本，使用'&&'分隔文本与ToolTip")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public CollectionStrItems Items
        {
            get { return items; }
        }

        /// <summary>
        /// 填充的颜色
        /// </summary>
        [Description("填充的颜色")]
        public Color FillColor
        {
            get
            {
                return groutButton.FillColor;
            }
            set
            {
                // Pushes the color to the group button and to every existing item button.
                groutButton.FillColor = value;
                foreach (var s in Buttons)
                    s.FillColor = FillColor;
            }
        }
        #endregion
        public ShadowButtonGroup()
        {
            Buttons = new List<ShadowButton>();
            items = new CollectionStrItems(this);
            groutButton = new ShadowButton();
            groutButton.ForeColor = SystemColors.ControlText;
            groutButton.Left = 10;
            groutButton.ShadowColor = Color.Crimson;
            groutButton.Parent = this;
            groutButton.ReadOnly = true;
            groutButton.AfterPaint += new PaintEventHandler(groutButtonPaint);
            InitializeComponent();
            // Initial layout against the default 421x248 size.
            Locate();
        }

        private void groutButtonPaint(object sender, PaintEventArgs e)
        {
            if (Image != null)
            {
                // Works on a copy so that MakeTransparent leaves Image unchanged; the copy is
                // disposed after drawing.
                using (Bitmap b = new Bitmap(Image))
                {
                    b.MakeTransparent(Color.White);
                    e.Graphics.DrawImage(b, ImageLeft, ImageTop);
                }
            }
        }

        #region 公共方法
        /// <summary>
        /// 设置某一项是否可用
        /// <para>输入参数：带过滤；或文本；可使用”分类名:“方式来引用分类</para>
        /// </summary>
        public void SetItemEnabled(string text, bool value)
        {
            if (Items != null)
            {
                int index = -1;
                // The first item that equals text or starts with text plus ':' wins; for example,
                // "Open" matches "Open" and "Open:x" but not "OpenAll". The found Items position
                // indexes Buttons.
                for (int i = 0; i < Items.Count; i++)
                    if (Items[i] == text || Items[i].StartsWith(text + ":"))
                    {
                        index = i;
                        break;
                    }
                if (index >= 0)
                    Buttons[index].Enabled = value;
            }
        }
        /// <summary>
        /// Enables or disables every item button; the group button is left as it is.
        /// </summary>
        public void SetItemEnabled(bool value)
        {
            if (Buttons != null)
                foreach (var s in Buttons)
                    s.Enabled = value;
        }
        /// <summary>
        /// 获取某一项是否可用
        /// <para>输入参数：带过滤；或文本；可使用”分类名:“方式来引用分类</para>
        /// </summary>
        public bool GetItemEnabled(string text)
        {
            if (Items == null)
                return false;
            else
            {
                int index = -1;
                for (int i = 0; i < Items.Count; i++)
                    if (Items[i] == text || Items[i].StartsWith(text + ":"))
                    {
                        index = i;
                        break;
                    }
                // A missing item reports false, the same as a disabled one.
                if (index >= 0)
                    return Buttons[index].Enabled;
                else
                    return false;
            }
        }
        #endregion
        #region 事件处理

        private void EscaladeButtonGroup_Resize(object sender, EventArgs e)
        {
            Locate();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            if (ItemClick != null)
            {
                ButtonGroupEventArgs args = new ButtonGroupEventArgs();
                // The sender is the clicked item button; its Text goes through ExString.SafeCut
                // with ':' and the result becomes Value.
                string str = (sender as Control).Text;
                str = ExString.SafeCut(ref str, ":");
                args.Value = str;
                ItemClick(this, args);
            }

        }
        #endregion
        #region 按钮处理
        /// <summary>
        /// 定位组内分类按钮和项目按钮的位置
        /// </summary>
        protected void Locate()
        {
            if (groutButton != null)
            {
                groutButton.Width = buttonWidth_Group;
                groutButton.Height = buttonHeight;
                // Centers the group button vertically: a Height of 248 with a ButtonHeight of 29
                // gives Top 109.
                groutButton.Top = (this.Height - buttonHeight) / 2;
                if (Buttons != null)
                {
                    int i = 0;
                    foreach (var s in Buttons)
                    {
                        s.Width = buttonWidth_Item;
                        s.Height = buttonHeight;
                        // All items share one column at the group's Left plus its width plus the
                        // distance; with defaults that is 10 + 125 + 45 = 180.
                        s.Left = groutButton.Left + groutButton.Width + distance_GroupItem;
                        // Items are stacked symmetrically about the group's top, each offset by
                        // (2i + 1 - Count) times half the pitch, truncated. For three items of
                        // height 29 with gap 6, the half pitch is 17 and the tops are 75, 109 and
                        // 143, so the real gap is 5 px. Hidden items still take a slot.
                        s.Top = (this.Height - buttonHeight) / 2 + (i * 2 + 1 - Buttons.Count) * ((buttonHeight + distance_ItemItem) / 2);
                        i++;
                    }
                }
                // Repaints so that the connector lines follow the new positions.
                this.Invalidate();
            }
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// 重写OnPaint事件
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With no items, only the base background is painted.
            if (Buttons.Count == 0)
                return;
            Pen pen = new Pen(Color.Black, 1);
            // The vertical trunk sits halfway across the gap: 10 + 125 + 22 = 157 with defaults.
            int xVert = groutButton.Left + groutButton.Width + distance_GroupItem / 2; //垂直线横坐标
            int xGroutButton = groutButton.Left + groutButton.Width; //分组按钮右侧横坐标
            // Vertical middle of the group button, 109 + 14 = 123 with defaults; the stub runs
            // from its right edge to the trunk.
            int y = groutButton.Top + groutButton.Height / 2;
            e.Graphics.DrawLine(pen, xGroutButton, y, xVert, y);
            int min = y;
            int max = y;
            foreach (var s in Buttons)
                if (s.Visible)
                {
                    y = s.Top + s.Height / 2;
                    if (min > y) min = y;
                    if (max < y) max = y;
                    e.Graphics.DrawLine(pen, xVert, y, s.Left, y);
                }
            // The trunk spans from the topmost to the bottommost branch, the group stub included.
            e.Graphics.DrawLine(pen, xVert, min, xVert, max);
            if (Image != null)
            {
                using (Bitmap b = new Bitmap(Image))
                {
                    b.MakeTransparent(Color.White);
                    // Drawn in the group's coordinates under the child button, while
                    // groutButtonPaint draws the same image in the button's coordinates; together
                    // they show the part inside the button and the part outside it.
                    e.Graphics.DrawImage(b, groutButton.Left + ImageLeft, groutButton.Top + ImageTop);
                }
            }
        }
        #endregion

        #region 属性处理，正常情况不应该直接调用
        public void ItemClear()
        {
            // Disposing a button also removes it from this control's Controls.
            foreach (var s in Buttons)
                s.Dispose();
            Buttons.Clear();
            Locate();
        }
        public void ItemInsert(int index, object value)
        {
            ShadowButton b = new ShadowButton();
            // Parented at once so that it paints and its OnPaint can read Parent.BackColor; its
            // shadow is blue, unlike the crimson group button.
            b.Parent = this;
            b.Text = value.ToString();
            // Empty text gives a hidden button that still holds its index, keeping Buttons aligned
            // with Items.
            b.Visible = !string.IsNullOrEmpty(b.Text);
            b.Click += new EventHandler(Button_Click);
            b.ForeColor = this.ForeColor;
            b.ShadowColor = Color.DeepSkyBlue;
            Buttons.Insert(index, b);
            Locate();
        }

        public void ItemRemove(int index, object value)
        {
            // The index must be valid; the button is disposed before it leaves the list, and the
            // remaining buttons are restacked.
            Buttons[index].Dispose();
            Buttons.RemoveAt(index);
            Locate();
        }
        public void ItemSet(int index, object oldValue, object newValue)
        {
            // Only the text changes, so no re-layout happens.
            Buttons[index].Text = newValue.ToString();
        }
        #endregion



        private void EscaladeButtonGroup_ForeColorChanged(object sender, EventArgs e)
        {
            // Propagates to the group button and all current items; new items copy ForeColor in
            // ItemInsert.
            groutButton.ForeColor = this.ForeColor;
            foreach (var t in Buttons)
                t.ForeColor = this.ForeColor;
        }

        private void ShadowButtonGroup_Load(object sender, EventArgs e)
        {
            // Both calls end in Locate, laying out against the size the control has once it is
            // loaded.
            EscaladeButtonGroup_Resize(sender, e);
            Locate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal also disposes child controls, including the group and item buttons.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default 421x248 size and hooks Load and Resize, which lead to Locate, and
        /// ForeColorChanged, which spreads the color.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ForeColor = SystemColors.Desktop;
            this.Name = "ShadowButtonGroup";
            this.Size = new Size(421, 248);
            this.Load += new EventHandler(ShadowButtonGroup_Load);
            this.ForeColorChanged += new EventHandler(EscaladeButtonGroup_ForeColorChanged);
            this.Resize += new EventHandler(EscaladeButtonGroup_Resize);
            this.ResumeLayout(false);
        }
    }




}
