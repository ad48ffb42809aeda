/*
 * A WinForms query-criterion control that edits one string value for a bound property in a single
 * text box, with the inherited comparison combo hidden. Reading Value or WhereAtom builds a fresh
 * WhereNodeStringMultiattribute from BindProperty and the box text. Setting them copies the node's
 * CompareValue back, clearing the box for null or any other node type. Pressing Enter raises
 * EnterKeyDown, and GetRemWhereNode returns a node only when text was entered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Framework.Criterion
{
    [ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    public class WhereCtlStringMultiattribute : WhereCtlBase, ICanRemWhereControl, IWhereControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox ValueTb;

        /// <summary>
        /// Declared new, so it hides the inherited member of the same name; code holding a
        /// base-class reference subscribes to the base event instead.
        /// </summary>
        public new event EventHandler EnterKeyDown;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWhereNode Value
        {
            get
            {
                return WhereAtom;
            }
            set
            {
                if (value is WhereNodeStringMultiattribute)
                {
                    WhereAtom = value as WhereNodeStringMultiattribute;
                }
                else
                {
                    WhereAtom = null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereNodeStringMultiattribute WhereAtom
        {
            get
            {
                // Each read creates a new node, so edits to a returned node never reach the text
                // box.
                return new WhereNodeStringMultiattribute(this.BindProperty, ValueTb.Text);
            }
            set
            {
                if (value == null)
                {
                    ValueTb.Text = "";
                    return;
                }
                ValueTb.Text = value.CompareValue;
            }
        }

        public WhereCtlStringMultiattribute()
        {
            InitializeComponent();
        }
         
        protected override void _Resize()
        {
            base._Resize();
            // ValueTb is null until InitializeComponent runs, so any resize before then skips this
            // layout.
            if (ValueTb != null)
            {
                // Centers vertically: height 25 with a 21-pixel box gives Top 2.
                ValueTb.Top = (this.Height - ValueTb.Height) / 2;
                ValueTb.Left = CompareCb.Left;
                // Leaves 36 pixels on the right; with Left 178 and width 345 the box is 131 wide.
                ValueTb.Width = this.Width - ValueTb.Left - 28 - 8;
            }
        }
        #region ICanRemWhereControl 成员
        public IWhereNode GetRemWhereNode()
        {
            if (!string.IsNullOrEmpty(ValueTb.Text))
                return this.WhereAtom;
            return null;
        }
        #endregion

        private void ValueTb_KeyDown(object sender, KeyEventArgs e)
        {
            // Raised only when the node built from the current text reports Enabled and a handler
            // is attached.
            if (e.KeyCode == Keys.Enter)
                if (this.Value.Enabled)
                    if (EnterKeyDown != null)
                        EnterKeyDown(this, e);
        }
        #region IWhereControl 成员
        public void SetFocus()
        {
            // The hidden combo must have a selection before the text box takes focus.
            if (CompareCb.SelectedItem != null)
                ValueTb.Focus();
        }
        #endregion

        private void WhereCtlStringMultiattribute_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
                _Resize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ValueTb = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // CompareCb
            // 
            this.CompareCb.Visible = false;
            // 
            // ValueTb
            // 
            this.ValueTb.Location = new System.Drawing.Point(178, 2);
            this.ValueTb.Name = "ValueTb";
            this.ValueTb.Size = new System.Drawing.Size(138, 21);
            this.ValueTb.TabIndex = 4;
            this.ValueTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValueTb_KeyDown);
            // 
            // WhereCtlStringMultiattribute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ValueTb);
            this.Name = "WhereCtlStringMultiattribute";
            this.Size = new System.Drawing.Size(345, 25);
            this.Load += new System.EventHandler(this.WhereCtlStringMultiattribute_Load);
            this.Controls.SetChildIndex(this.CompareCb, 0);
            this.Controls.SetChildIndex(this.ValueTb, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
