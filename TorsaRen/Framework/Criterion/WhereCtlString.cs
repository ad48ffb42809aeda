/*
 * Lets the user build a string condition by choosing a comparison from CompareCb and typing a
 * value into ValueTb, and reads that condition back as a WhereNodeString. WhereAtom and Value both
 * read and write the two child controls directly, so the UI itself is the only state; each read
 * builds a new node. Choosing a comparison enables or disables the text box through
 * cbCompare_SelectedIndexChanged. The "..." button is visible only while EvtSelectClick has
 * subscribers, and pressing Return in the text box raises EnterKeyDown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 字符串判断的控件
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    [System.ComponentModel.DefaultEvent("EvtSelectClick")]
    public class WhereCtlString : WhereCtlBase, ICanRemWhereControl, IWhereControl
    {
        #region fields ----------------------------------------------------------
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the comparison value; WhereAtom copies its text into CompareValue even while it is
        /// disabled.
        /// </summary>
        private System.Windows.Forms.TextBox ValueTb;
        /// <summary>
        /// Raises EvtSelectClick; SetControlEnabled keeps it hidden while that event has no
        /// subscribers.
        /// </summary>
        private System.Windows.Forms.Button btnSelect;
        #endregion

        #region public events --------------------------------------------------

        /// <summary>
        /// 选择框按钮单击事件
        /// </summary>
        private event EventHandler evtSelectClick;
        /// <summary>
        /// Custom accessors re-run SetControlEnabled after each add or remove, so the button
        /// appears with the first handler and hides again once the last one is removed.
        /// </summary>
        public event EventHandler EvtSelectClick
        {
            add
            {
                this.evtSelectClick += value;
                this.SetControlEnabled();
            }
            remove
            {
                this.evtSelectClick -= value;
                // Removing the last handler leaves evtSelectClick null, which SetControlEnabled
                // reads as "no subscribers".
                this.SetControlEnabled();
            }
        }

        /// <summary>
        /// 回车键效验
        /// </summary>
        public event EventHandler EnterKeyDown;
        #endregion

        #region public properties -----------------------------------------------
        /// <summary>
        /// 获得或设置控件的值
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
                // Any node that is not a WhereNodeString, including null, goes through the null
                // branch of WhereAtom and clears the comparison selection.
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
        /// 获得或设置具体的关系节点
        /// 默认该节点的绑定属性与该控件的绑定属性一致
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public WhereNodeString WhereAtom
        {
            get
            {
                // A fresh node is built on each read, so editing the returned node does not change
                // the control; set WhereAtom to push changes back.
                WhereNodeString atom = new WhereNodeString();
                atom.Bind = this.BindProperty;
                if (this.CompareCb.SelectedItem == null)
                {
                    // With nothing selected the node is marked Invalid, which GetRemWhereNode
                    // turns into null.
                    atom.Compare = StringCompare.Invalid;
                }
                else
                {
                    atom.Compare = (StringCompare)((Extend.KeyText<StringCompare>)this.CompareCb.SelectedItem).Key;
                }
                atom.CompareValue = this.ValueTb.Text;
                return atom;
            }
            set
            {
                // For null only the comparison selection is cleared; ValueTb keeps whatever text
                // it had.
                if (value == null)
                {
                    this.CompareCb.SelectedIndex = -1;
                    return;
                }
                // Selects the first entry whose key matches value.Compare; if none matches, the
                // current selection stays as it was.
                foreach (Extend.KeyText<StringCompare> kv in (ComboBox.ObjectCollection)this.CompareCb.Items)
                {
                    if (kv.Key == value.Compare)
                    {
                        this.CompareCb.SelectedItem = kv;
                        break;
                    }
                }
                this.ValueTb.Text = value.CompareValue;
            }
        }

        #endregion

        #region construction ----------------------------------------------------
        /// <summary>
        /// 构造
        /// </summary>
        public WhereCtlString()
            : base()
        {
            InitializeComponent();

            // The first entry, Invalid with empty text, lets the user pick "no condition".
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.Invalid, ""));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.Equal, "等于"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.Contains, "包含"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.UnEqual, "不等于"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.StartsWith, "以..开始"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.EndsWith, "以..结束"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.IsNull, "为空"));
            this.CompareCb.Items.Add(new Extend.KeyText<StringCompare>(StringCompare.IsNotNull, "不为空"));

            // Runs the handler once so the text box starts in the state that matches the empty
            // initial selection.
            this.cbCompare_SelectedIndexChanged(null, null);
        }
        #endregion

        #region protected method ------------------------------------------------

        /// <summary>
        /// 大小改变
        /// </summary>
        protected override void _Resize()
        {
            base._Resize();
            // ValueTb is null until InitializeComponent has run, so a resize before that point
            // skips the layout.
            if (this.ValueTb != null)
            {
                // Centres the text box vertically, e.g. (25 - 21) / 2 = 2 at the designer size.
                this.ValueTb.Top = (this.Height - this.ValueTb.Height) / 2;
                this.ValueTb.Left = this.CompareCb.Left + this.CompareCb.Width + 10;
                // Fills the space between the combo box and the button, e.g. a width of 345 with
                // Left 178 and a 28-wide button gives 345 - 178 - 28 - 8 = 131.
                this.ValueTb.Width = this.Width - this.ValueTb.Left - this.btnSelect.Width - 8;
            }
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
            // Returns null for an Invalid comparison, which is the case when nothing is selected
            // or the blank first entry is chosen.
            return s.Compare == StringCompare.Invalid ? null : (IWhereNode)s;
        }
        #endregion

        #region public method ---------------------------------------------------

        /// <summary>
        /// 设置比较为=，并且设置文本框的值
        /// </summary>
        /// <param name="value">值</param>
        public void SetValueEquals(string value)
        {
            // Selecting the Equal entry raises SelectedIndexChanged, which enables the text box
            // before the value is written.
            foreach (Extend.KeyText<StringCompare> kv in (ComboBox.ObjectCollection)this.CompareCb.Items)
            {
                if (kv.Key == StringCompare.Equal)
                {
                    this.CompareCb.SelectedItem = kv;
                    break;
                }
            }
            this.ValueTb.Text = value;
        }
        #endregion

        #region event -----------------------------------------------------------
        /// <summary>
        /// 加载
        /// </summary>
        private void WhereString_Load(object sender, EventArgs e)
        {
            // Skipped in the designer; at run time it lays out the children and sets the button's
            // visibility from the handlers attached before Load.
            if (!this.DesignMode)
            {
                this._Resize();
                this.SetControlEnabled();
            }
        }

        /// <summary>
        /// 按钮单击事件
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (this.evtSelectClick != null)
            {
                this.evtSelectClick(this, e);
            }
        }
        
        /// <summary>
        /// 设置控件的特征
        /// </summary>
        private void SetControlEnabled()
        {
            // A non-null delegate always has at least one entry in its invocation list, so in
            // practice this reduces to the null check.
            this.btnSelect.Visible = this.evtSelectClick != null && this.evtSelectClick.GetInvocationList().Length > 0;
        }
       
        /// <summary>
        /// 比较符号选择改变
        /// </summary>
        private void cbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Enables the text only for comparisons that take a value (Equal, Contains,
                // UnEqual, StartsWith, EndsWith); no selection, Invalid, IsNull and IsNotNull
                // disable it.
                this.ValueTb.Enabled = this.CompareCb.SelectedItem != null
                    && ((Extend.KeyText<StringCompare>)this.CompareCb.SelectedItem).Key != StringCompare.Invalid
                    && ((Extend.KeyText<StringCompare>)this.CompareCb.SelectedItem).Key != StringCompare.IsNull
                    && ((Extend.KeyText<StringCompare>)this.CompareCb.SelectedItem).Key != StringCompare.IsNotNull;
            }
        }

        /// <summary>
        /// 值文本框按键处理
        /// </summary>
        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Raised only for Return, only when the node read from Value has its Enabled flag set,
            // and only while EnterKeyDown has subscribers.
            if (e.KeyCode == Keys.Return && this.Value.Enabled && this.EnterKeyDown != null)
            {
                this.EnterKeyDown(this, e);
            }
        }

        /// <summary>
        /// 设置焦点
        /// </summary>
        public new void SetFocus()
        {
            // Hides the base SetFocus; it moves focus to the text box only when a comparison is
            // selected and otherwise does nothing.
            if (this.CompareCb.SelectedItem != null)
            {
                this.ValueTb.Focus();
            }
        }
        #endregion

        #region designer --------------------------------------------------------
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.ValueTb = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CompareCb
            // 
            this.CompareCb.TabIndex = 0;
            this.CompareCb.SelectedIndexChanged += new System.EventHandler(this.cbCompare_SelectedIndexChanged);
            // 
            // ValueTb
            // 
            this.ValueTb.Location = new System.Drawing.Point(178, 2);
            this.ValueTb.Name = "ValueTb";
            this.ValueTb.Size = new System.Drawing.Size(122, 21);
            this.ValueTb.TabIndex = 1;
            this.ValueTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue_KeyDown);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSelect.Font = new System.Drawing.Font("宋体", 5.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSelect.Location = new System.Drawing.Point(313, 2);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(28, 21);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // WhereCtlString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ValueTb);
            this.Controls.Add(this.btnSelect);
            this.Name = "WhereCtlString";
            this.Size = new System.Drawing.Size(345, 25);
            this.Text = "";
            this.Load += new System.EventHandler(this.WhereString_Load);
            this.Controls.SetChildIndex(this.btnSelect, 0);
            this.Controls.SetChildIndex(this.ValueTb, 0);
            this.Controls.SetChildIndex(this.CompareCb, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
