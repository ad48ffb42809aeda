namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    partial class Step5_Export
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.PrintBtn = new TorsaRen.Extend.ControlEx.ShadowButton();
            this.PrintSetupBtn = new TorsaRen.Extend.ControlEx.ShadowButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ExportToExcelBtn = new TorsaRen.Extend.ControlEx.ShadowButton();
            this.MainTv = new TorsaRen.Pub.TreeViewEnhanced();
            this.TreeTs = new System.Windows.Forms.ToolStrip();
            this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
            this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.shadowButtonGroup1 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.shadowButtonGroup3 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.panel1.SuspendLayout();
            this.TreeTs.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PrintBtn);
            this.panel1.Controls.Add(this.PrintSetupBtn);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.ExportToExcelBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(964, 44);
            this.panel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 864);
            this.panel1.TabIndex = 9;
            // 
            // PrintBtn
            // 
            this.PrintBtn.FillColor = System.Drawing.SystemColors.Control;
            this.PrintBtn.Location = new System.Drawing.Point(54, 462);
            this.PrintBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.ReadOnly = false;
            this.PrintBtn.ShadowColor = System.Drawing.Color.DeepSkyBlue;
            this.PrintBtn.Size = new System.Drawing.Size(360, 60);
            this.PrintBtn.TabIndex = 90;
            this.PrintBtn.Text = "";
            this.PrintBtn.UseVisualStyleBackColor = true;
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // PrintSetupBtn
            // 
            this.PrintSetupBtn.FillColor = System.Drawing.SystemColors.Control;
            this.PrintSetupBtn.Location = new System.Drawing.Point(54, 334);
            this.PrintSetupBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.PrintSetupBtn.Name = "PrintSetupBtn";
            this.PrintSetupBtn.ReadOnly = false;
            this.PrintSetupBtn.ShadowColor = System.Drawing.Color.DeepSkyBlue;
            this.PrintSetupBtn.Size = new System.Drawing.Size(360, 60);
            this.PrintSetupBtn.TabIndex = 89;
            this.PrintSetupBtn.Text = "";
            this.PrintSetupBtn.UseVisualStyleBackColor = true;
            this.PrintSetupBtn.Click += new System.EventHandler(this.PrintSetupBtn_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(134, 190);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(234, 28);
            this.checkBox1.TabIndex = 88;
            this.checkBox1.Text = "";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ExportToExcelBtn
            // 
            this.ExportToExcelBtn.FillColor = System.Drawing.SystemColors.Control;
            this.ExportToExcelBtn.Location = new System.Drawing.Point(54, 76);
            this.ExportToExcelBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.ExportToExcelBtn.Name = "ExportToExcelBtn";
            this.ExportToExcelBtn.ReadOnly = false;
            this.ExportToExcelBtn.ShadowColor = System.Drawing.Color.DeepSkyBlue;
            this.ExportToExcelBtn.Size = new System.Drawing.Size(360, 60);
            this.ExportToExcelBtn.TabIndex = 10;
            this.ExportToExcelBtn.Text = "";
            this.ExportToExcelBtn.UseVisualStyleBackColor = true;
            this.ExportToExcelBtn.Click += new System.EventHandler(this.ExportToExcelBtn_Click);
            // 
            // MainTv
            // 
            this.MainTv.CheckBoxes = true;
            this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MainTv.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainTv.HideSelection = false;
            this.MainTv.ItemHeight = 20;
            this.MainTv.Location = new System.Drawing.Point(6, 44);
            this.MainTv.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MainTv.Name = "MainTv";
            this.MainTv.Size = new System.Drawing.Size(958, 864);
            this.MainTv.TabIndex = 88;
            this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.MainTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.MainTv_DrawNode);
            // 
            // TreeTs
            // 
            this.TreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.TreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.FindItemTb,
            this.FindItemNextTs});
            this.TreeTs.Location = new System.Drawing.Point(6, 6);
            this.TreeTs.Name = "TreeTs";
            this.TreeTs.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.TreeTs.Size = new System.Drawing.Size(1438, 38);
            this.TreeTs.TabIndex = 89;
            this.TreeTs.Text = "";
            // 
            // TreeExpandTx
            // 
            this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeExpandTx.Name = "TreeExpandTx";
            this.TreeExpandTx.Size = new System.Drawing.Size(66, 35);
            this.TreeExpandTx.Text = "";
            this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
            // 
            // TreeCollapseTs
            // 
            this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeCollapseTs.Name = "TreeCollapseTs";
            this.TreeCollapseTs.Size = new System.Drawing.Size(66, 35);
            this.TreeCollapseTs.Text = "";
            this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(86, 35);
            this.toolStripLabel2.Text = "";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new System.Drawing.Size(196, 38);
            this.FindItemTb.ToolTipText = "";
            this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new System.Drawing.Size(54, 35);
            this.FindItemNextTs.Text = "";
            this.FindItemNextTs.ToolTipText = "";
            this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(8, 33);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1466, 961);
            this.tabControl1.TabIndex = 90;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPage2.Controls.Add(this.MainTv);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.TreeTs);
            this.tabPage2.Location = new System.Drawing.Point(8, 39);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage2.Size = new System.Drawing.Size(1450, 914);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPage4.Controls.Add(this.label1);
            this.tabPage4.Controls.Add(this.shadowButtonGroup1);
            this.tabPage4.Location = new System.Drawing.Point(8, 39);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage4.Size = new System.Drawing.Size(1450, 889);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "";
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(6, 831);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1438, 52);
            this.label1.TabIndex = 103;
            this.label1.Text = "";
            // 
            // shadowButtonGroup1
            // 
            this.shadowButtonGroup1.ButtonHeight = 29;
            this.shadowButtonGroup1.ButtonWidth_Group = 120;
            this.shadowButtonGroup1.ButtonWidth_Item = 180;
            this.shadowButtonGroup1.Distance_GroupItem = 30;
            this.shadowButtonGroup1.Distance_ItemItem = 6;
            this.shadowButtonGroup1.FillColor = System.Drawing.SystemColors.Control;
            this.shadowButtonGroup1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shadowButtonGroup1.Image = null;
            this.shadowButtonGroup1.ImageLeft = -5;
            this.shadowButtonGroup1.ImageTop = -15;
            this.shadowButtonGroup1.Items.Add("向导-行政班");
            this.shadowButtonGroup1.Items.Add("组织行政班");
            this.shadowButtonGroup1.Location = new System.Drawing.Point(276, 188);
            this.shadowButtonGroup1.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.shadowButtonGroup1.Name = "shadowButtonGroup1";
            this.shadowButtonGroup1.Size = new System.Drawing.Size(686, 388);
            this.shadowButtonGroup1.TabIndex = 1;
            this.shadowButtonGroup1.Text = "";
            this.shadowButtonGroup1.ItemClick += new System.EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.buttonGroup1_ItemClick);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPage3.Controls.Add(this.shadowButtonGroup3);
            this.tabPage3.Location = new System.Drawing.Point(8, 39);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage3.Size = new System.Drawing.Size(1450, 914);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "";
            // 
            // shadowButtonGroup3
            // 
            this.shadowButtonGroup3.ButtonHeight = 29;
            this.shadowButtonGroup3.ButtonWidth_Group = 120;
            this.shadowButtonGroup3.ButtonWidth_Item = 180;
            this.shadowButtonGroup3.Distance_GroupItem = 30;
            this.shadowButtonGroup3.Distance_ItemItem = 6;
            this.shadowButtonGroup3.FillColor = System.Drawing.SystemColors.Control;
            this.shadowButtonGroup3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shadowButtonGroup3.Image = null;
            this.shadowButtonGroup3.ImageLeft = -5;
            this.shadowButtonGroup3.ImageTop = -15;
            this.shadowButtonGroup3.Items.Add("向导-会考班");
            this.shadowButtonGroup3.Items.Add("会考班搬迁");
            this.shadowButtonGroup3.Items.Add("组织会考班");
            this.shadowButtonGroup3.Location = new System.Drawing.Point(237, 218);
            this.shadowButtonGroup3.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.shadowButtonGroup3.Name = "shadowButtonGroup3";
            this.shadowButtonGroup3.Size = new System.Drawing.Size(686, 388);
            this.shadowButtonGroup3.TabIndex = 3;
            this.shadowButtonGroup3.Text = "";
            this.shadowButtonGroup3.ItemClick += new System.EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.buttonGroup1_ItemClick);
            // 
            // toolStrip4
            // 
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip4.Location = new System.Drawing.Point(8, 8);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip4.Size = new System.Drawing.Size(1466, 25);
            this.toolStrip4.TabIndex = 91;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // Step5_Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(1482, 1002);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip4);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "Step5_Export";
            this.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.Text = "";
            this.Load += new System.EventHandler(this.Step5_Export_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Step5_Export_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.TreeTs.ResumeLayout(false);
            this.TreeTs.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private TorsaRen.Extend.ControlEx.ShadowButton ExportToExcelBtn;
        private System.Windows.Forms.TreeView MainTv;
        private System.Windows.Forms.ToolStrip TreeTs;
        private System.Windows.Forms.ToolStripButton TreeExpandTx;
        private System.Windows.Forms.ToolStripButton TreeCollapseTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox FindItemTb;
        private System.Windows.Forms.ToolStripButton FindItemNextTs;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private TorsaRen.Extend.ControlEx.ShadowButton PrintBtn;
        private TorsaRen.Extend.ControlEx.ShadowButton PrintSetupBtn;
        private System.Windows.Forms.TabPage tabPage3;
        private TorsaRen.Extend.ControlEx.ShadowButtonGroup shadowButtonGroup3;
        private System.Windows.Forms.TabPage tabPage4;
        private TorsaRen.Extend.ControlEx.ShadowButtonGroup shadowButtonGroup1;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.ToolStrip toolStrip4;
    }
}
