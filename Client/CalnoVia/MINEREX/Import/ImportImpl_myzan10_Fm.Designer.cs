namespace CalnoVia.MINEREX.Import
{
    partial class ImportImpl_myzan10_Fm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.JiGrid = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.BanGrid = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.KeMuGrid = new System.Windows.Forms.DataGridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.TeaGrid = new System.Windows.Forms.DataGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.RoomGrid = new System.Windows.Forms.DataGridView();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.GuDinGrid = new System.Windows.Forms.DataGridView();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.KeMuJieShuGrid = new System.Windows.Forms.DataGridView();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.RenKeGrid = new System.Windows.Forms.DataGridView();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.KeChenGrid = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.InfoLab = new System.Windows.Forms.Label();
            this.SourceBtn = new System.Windows.Forms.Button();
            this.SolutionTb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SourceTb = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.JiGrid)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BanGrid)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeMuGrid)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeaGrid)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RoomGrid)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GuDinGrid)).BeginInit();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeMuJieShuGrid)).BeginInit();
            this.tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RenKeGrid)).BeginInit();
            this.tabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeChenGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CancelBtn);
            this.panel2.Controls.Add(this.OkBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 400);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(632, 53);
            this.panel2.TabIndex = 18;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(554, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(66, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(482, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(66, 23);
            this.OkBtn.TabIndex = 4;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 180);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(632, 220);
            this.tabControl1.TabIndex = 19;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.JiGrid);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(624, 194);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "年级";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // JiGrid
            // 
            this.JiGrid.AllowUserToAddRows = false;
            this.JiGrid.AllowUserToDeleteRows = false;
            this.JiGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.JiGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.JiGrid.Location = new System.Drawing.Point(3, 3);
            this.JiGrid.Name = "JiGrid";
            this.JiGrid.ReadOnly = true;
            this.JiGrid.RowTemplate.Height = 23;
            this.JiGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.JiGrid.Size = new System.Drawing.Size(618, 188);
            this.JiGrid.TabIndex = 4;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.BanGrid);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(624, 194);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "班级";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // BanGrid
            // 
            this.BanGrid.AllowUserToAddRows = false;
            this.BanGrid.AllowUserToDeleteRows = false;
            this.BanGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BanGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BanGrid.Location = new System.Drawing.Point(3, 3);
            this.BanGrid.Name = "BanGrid";
            this.BanGrid.ReadOnly = true;
            this.BanGrid.RowTemplate.Height = 23;
            this.BanGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.BanGrid.Size = new System.Drawing.Size(618, 188);
            this.BanGrid.TabIndex = 5;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.KeMuGrid);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(624, 194);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "科目";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // KeMuGrid
            // 
            this.KeMuGrid.AllowUserToAddRows = false;
            this.KeMuGrid.AllowUserToDeleteRows = false;
            this.KeMuGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.KeMuGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeMuGrid.Location = new System.Drawing.Point(3, 3);
            this.KeMuGrid.Name = "KeMuGrid";
            this.KeMuGrid.ReadOnly = true;
            this.KeMuGrid.RowTemplate.Height = 23;
            this.KeMuGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.KeMuGrid.Size = new System.Drawing.Size(618, 188);
            this.KeMuGrid.TabIndex = 5;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.TeaGrid);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(624, 194);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "教师";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // TeaGrid
            // 
            this.TeaGrid.AllowUserToAddRows = false;
            this.TeaGrid.AllowUserToDeleteRows = false;
            this.TeaGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TeaGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeaGrid.Location = new System.Drawing.Point(3, 3);
            this.TeaGrid.Name = "TeaGrid";
            this.TeaGrid.ReadOnly = true;
            this.TeaGrid.RowTemplate.Height = 23;
            this.TeaGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TeaGrid.Size = new System.Drawing.Size(618, 188);
            this.TeaGrid.TabIndex = 5;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.RoomGrid);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(624, 194);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "教室";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // RoomGrid
            // 
            this.RoomGrid.AllowUserToAddRows = false;
            this.RoomGrid.AllowUserToDeleteRows = false;
            this.RoomGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RoomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RoomGrid.Location = new System.Drawing.Point(3, 3);
            this.RoomGrid.Name = "RoomGrid";
            this.RoomGrid.ReadOnly = true;
            this.RoomGrid.RowTemplate.Height = 23;
            this.RoomGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.RoomGrid.Size = new System.Drawing.Size(618, 188);
            this.RoomGrid.TabIndex = 5;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.GuDinGrid);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(624, 194);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "固定";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // GuDinGrid
            // 
            this.GuDinGrid.AllowUserToAddRows = false;
            this.GuDinGrid.AllowUserToDeleteRows = false;
            this.GuDinGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GuDinGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GuDinGrid.Location = new System.Drawing.Point(3, 3);
            this.GuDinGrid.Name = "GuDinGrid";
            this.GuDinGrid.ReadOnly = true;
            this.GuDinGrid.RowTemplate.Height = 23;
            this.GuDinGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GuDinGrid.Size = new System.Drawing.Size(618, 188);
            this.GuDinGrid.TabIndex = 5;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.KeMuJieShuGrid);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(624, 194);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "科目节数";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // KeMuJieShuGrid
            // 
            this.KeMuJieShuGrid.AllowUserToAddRows = false;
            this.KeMuJieShuGrid.AllowUserToDeleteRows = false;
            this.KeMuJieShuGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.KeMuJieShuGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeMuJieShuGrid.Location = new System.Drawing.Point(3, 3);
            this.KeMuJieShuGrid.Name = "KeMuJieShuGrid";
            this.KeMuJieShuGrid.ReadOnly = true;
            this.KeMuJieShuGrid.RowTemplate.Height = 23;
            this.KeMuJieShuGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.KeMuJieShuGrid.Size = new System.Drawing.Size(618, 188);
            this.KeMuJieShuGrid.TabIndex = 5;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.RenKeGrid);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(624, 194);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "任课";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // RenKeGrid
            // 
            this.RenKeGrid.AllowUserToAddRows = false;
            this.RenKeGrid.AllowUserToDeleteRows = false;
            this.RenKeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RenKeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RenKeGrid.Location = new System.Drawing.Point(3, 3);
            this.RenKeGrid.Name = "RenKeGrid";
            this.RenKeGrid.ReadOnly = true;
            this.RenKeGrid.RowTemplate.Height = 23;
            this.RenKeGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.RenKeGrid.Size = new System.Drawing.Size(618, 188);
            this.RenKeGrid.TabIndex = 5;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.KeChenGrid);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(624, 194);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "课程";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // KeChenGrid
            // 
            this.KeChenGrid.AllowUserToAddRows = false;
            this.KeChenGrid.AllowUserToDeleteRows = false;
            this.KeChenGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.KeChenGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeChenGrid.Location = new System.Drawing.Point(3, 3);
            this.KeChenGrid.Name = "KeChenGrid";
            this.KeChenGrid.ReadOnly = true;
            this.KeChenGrid.RowTemplate.Height = 23;
            this.KeChenGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.KeChenGrid.Size = new System.Drawing.Size(618, 188);
            this.KeChenGrid.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InfoLab);
            this.panel1.Controls.Add(this.SourceBtn);
            this.panel1.Controls.Add(this.SolutionTb);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.SourceTb);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 180);
            this.panel1.TabIndex = 20;
            // 
            // InfoLab
            // 
            this.InfoLab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.InfoLab.ForeColor = System.Drawing.Color.Blue;
            this.InfoLab.Location = new System.Drawing.Point(158, 9);
            this.InfoLab.Name = "InfoLab";
            this.InfoLab.Size = new System.Drawing.Size(453, 86);
            this.InfoLab.TabIndex = 79;
            this.InfoLab.Text = "提示";
            // 
            // SourceBtn
            // 
            this.SourceBtn.Location = new System.Drawing.Point(581, 98);
            this.SourceBtn.Name = "SourceBtn";
            this.SourceBtn.Size = new System.Drawing.Size(32, 23);
            this.SourceBtn.TabIndex = 78;
            this.SourceBtn.Text = "...";
            this.SourceBtn.UseVisualStyleBackColor = true;
            this.SourceBtn.Click += new System.EventHandler(this.SourceBtn_Click);
            // 
            // SolutionTb
            // 
            this.SolutionTb.Location = new System.Drawing.Point(160, 137);
            this.SolutionTb.Name = "SolutionTb";
            this.SolutionTb.Size = new System.Drawing.Size(227, 21);
            this.SolutionTb.TabIndex = 76;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "解决方案名称：";
            // 
            // SourceTb
            // 
            this.SourceTb.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.SourceTb.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SourceTb.Location = new System.Drawing.Point(160, 99);
            this.SourceTb.Name = "SourceTb";
            this.SourceTb.ReadOnly = true;
            this.SourceTb.Size = new System.Drawing.Size(415, 21);
            this.SourceTb.TabIndex = 74;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(89, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 75;
            this.label1.Text = "源文件：";
            // 
            // ImportImpl_myzan10_Fm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ImportImpl_myzan10_Fm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入解决方案";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportImpl_myzan10_Fm_FormClosing);
            this.Load += new System.EventHandler(this.ImportImpl_myzan10_Fm_Load);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.JiGrid)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BanGrid)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeMuGrid)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TeaGrid)).EndInit();
            this.tabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RoomGrid)).EndInit();
            this.tabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GuDinGrid)).EndInit();
            this.tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeMuJieShuGrid)).EndInit();
            this.tabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RenKeGrid)).EndInit();
            this.tabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeChenGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel2;
        protected System.Windows.Forms.Button CancelBtn;
        protected System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox SolutionTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox SourceTb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SourceBtn;
        protected System.Windows.Forms.DataGridView JiGrid;
        private System.Windows.Forms.Label InfoLab;
        protected System.Windows.Forms.DataGridView BanGrid;
        private System.Windows.Forms.TabPage tabPage3;
        protected System.Windows.Forms.DataGridView KeMuGrid;
        private System.Windows.Forms.TabPage tabPage4;
        protected System.Windows.Forms.DataGridView TeaGrid;
        private System.Windows.Forms.TabPage tabPage5;
        protected System.Windows.Forms.DataGridView RoomGrid;
        private System.Windows.Forms.TabPage tabPage6;
        protected System.Windows.Forms.DataGridView GuDinGrid;
        private System.Windows.Forms.TabPage tabPage7;
        protected System.Windows.Forms.DataGridView KeMuJieShuGrid;
        private System.Windows.Forms.TabPage tabPage8;
        protected System.Windows.Forms.DataGridView RenKeGrid;
        private System.Windows.Forms.TabPage tabPage9;
        protected System.Windows.Forms.DataGridView KeChenGrid;
    }
}
