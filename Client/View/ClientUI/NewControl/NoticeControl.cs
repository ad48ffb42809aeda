/*
 * Stacks a list of child controls vertically inside one inner panel that is rebuilt on every list
 * change. Assigning Items, AddItems, RemoveItems and Clear each call bindSource. That method
 * empties the panel, sizes it from the item count, ItemHeight and ItemPadding, and places each
 * item. ItemHeight and ItemPadding are read only there, so changing them takes effect at the next
 * list change. At load, outside design mode, an empty list is created if none was assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace View.ClientUI.NewControl
{
    public class NoticeControl : System.Windows.Forms.UserControl
    {
        private System.Collections.Generic.List<System.Windows.Forms.Control> _tempMasterPanel = null;

        private System.Windows.Forms.Panel contentPannel = new Panel();
        public System.Collections.Generic.List<System.Windows.Forms.Control> Items
        {
            get { return _tempMasterPanel; }
            set
            {
                _tempMasterPanel = value;
                this.bindSource();
            }
        }

        public void AddItems(System.Windows.Forms.Control item)
        {
            // Assigns the field directly so the setter's bindSource does not run twice.
            if (this.Items == null) _tempMasterPanel = new List<Control>();
            this.Items.Add(item);
            bindSource();
        }

        public void RemoveItems(System.Windows.Forms.Control item)
        {
            // RemoveItems and Clear need Items to be non-null, either from Load or from an earlier
            // assignment.
            this.Items.Remove(item);
            this.bindSource();
        }

        public void Clear()
        {
            Items.Clear();
            bindSource();
        }
        private Padding cpntentPadding;
        public Padding CpntentPadding
        {
            get { return cpntentPadding; }
            set { cpntentPadding = value; }
        }

        private int _ItemHeight;
        public int ItemHeight
        {
            get { return _ItemHeight; }
            set { _ItemHeight = value; }
        }

        private int _ItemPadding;
        public int ItemPadding
        {
            get { return _ItemPadding; }
            set { _ItemPadding = value; }
        }

        public NoticeControl()
            : base()
        {
            InitializeComponent();
            this.Load += new EventHandler(NoticeControl_Load);
        }

        private void NoticeControl_Load(object sender, EventArgs e)
        {
            this.VScroll = true;
            if (!this.DesignMode && !TorsaRen.Extend.ExComponentModel.DesignMode && Items == null)
            {
                Items = new List<Control>();
            }
        }

        private void bindSource()
        {
            this.contentPannel.Controls.Clear();
            if (Items == null) return;
            // The panel is kept 20 pixels narrower than the control.
            this.contentPannel.Width = this.Width - 20;
            // For example, 3 items with height 30 and padding 5 give a panel 105 high.
            this.contentPannel.Height = Items.Count * ItemHeight + Items.Count * ItemPadding;

            this.contentPannel.Location = new Point(1, 0);

            int i = 0;
            foreach (var item in Items)
            {
                // i++ is evaluated before i * ItemPadding, so padding counts from 1. With height
                // 30 and padding 5, items sit at y = 5, 40 and 75.
                item.Location = new Point(1, i++ * ItemHeight + i * ItemPadding);
                this.contentPannel.Controls.Add(item);
            }

            // The same panel instance is added each time instead of a new one.
            Controls.Add(contentPannel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout that sets only scaling, the name and a default size of 354 by 637.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // $this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RulesCtrl";
            this.Size = new System.Drawing.Size(354, 637);
            this.ResumeLayout(false);

        }

    }
}
