namespace TorsaRen.Framework.Criterion
{
    partial class WhereCtlFilter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.CompareCb = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CompareCb
            // 
            this.CompareCb.FormattingEnabled = true;
            this.CompareCb.Location = new System.Drawing.Point(89, 2);
            this.CompareCb.Name = nameof(CompareCb);
            this.CompareCb.Size = new System.Drawing.Size(123, 20);
            this.CompareCb.TabIndex = 5;
            this.CompareCb.SelectedIndexChanged += new System.EventHandler(this.CompareCb_SelectedIndexChanged);
            this.CompareCb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompareCb_KeyDown);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = nameof(label1);
            this.label1.Size = new System.Drawing.Size(83, 25);
            this.label1.TabIndex = 4;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WhereCtlFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CompareCb);
            this.Controls.Add(this.label1);
            this.Name = nameof(WhereCtlFilter);
            this.Size = new System.Drawing.Size(215, 25);
            this.Load += new System.EventHandler(this.WhereControlFilter_Load);
            this.Resize += new System.EventHandler(this.WhereCtlFilter_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.ComboBox CompareCb;
        private System.Windows.Forms.Label label1;
    }
}
