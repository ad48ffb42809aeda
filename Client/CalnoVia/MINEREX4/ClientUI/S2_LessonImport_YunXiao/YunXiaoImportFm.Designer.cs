namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_YunXiao
{
    partial class YunXiaoImportFm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YunXiaoImportFm));
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.ExportTempletTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadDataTs = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BackupSlnCb = new System.Windows.Forms.CheckBox();
            this.ImportBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GradeLessonTp = new System.Windows.Forms.TabPage();
            this.LessonGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.GradeLessonTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportTempletTs,
            this.toolStripSeparator2,
            this.LoadDataTs});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(600, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // ExportTempletTs
            // 
            this.ExportTempletTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ExportTempletTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportTempletTs.Name = "ExportTempletTs";
            this.ExportTempletTs.Size = new System.Drawing.Size(81, 22);
            this.ExportTempletTs.Text = "导出空模板";
            this.ExportTempletTs.Click += new System.EventHandler(this.ExportTempletTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // LoadDataTs
            // 
            this.LoadDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LoadDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadDataTs.Name = "LoadDataTs";
            this.LoadDataTs.Size = new System.Drawing.Size(81, 22);
            this.LoadDataTs.Text = "加载数据...";
            this.LoadDataTs.Click += new System.EventHandler(this.LoadDataTs_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BackupSlnCb);
            this.panel1.Controls.Add(this.ImportBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 340);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 79);
            this.panel1.TabIndex = 10;
            // 
            // BackupSlnCb
            // 
            this.BackupSlnCb.AutoSize = true;
            this.BackupSlnCb.Location = new System.Drawing.Point(45, 27);
            this.BackupSlnCb.Name = "BackupSlnCb";
            this.BackupSlnCb.Size = new System.Drawing.Size(180, 16);
            this.BackupSlnCb.TabIndex = 10;
            this.BackupSlnCb.Text = "提前备份当前排课体系文件";
            this.BackupSlnCb.UseVisualStyleBackColor = true;
            // 
            // ImportBtn
            // 
            this.ImportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportBtn.Location = new System.Drawing.Point(383, 25);
            this.ImportBtn.Name = "ImportBtn";
            this.ImportBtn.Size = new System.Drawing.Size(75, 21);
            this.ImportBtn.TabIndex = 7;
            this.ImportBtn.Text = "导入";
            this.ImportBtn.UseVisualStyleBackColor = true;
            this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(477, 25);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 21);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GradeLessonTp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 315);
            this.tabControl1.TabIndex = 12;
            // 
            // GradeLessonTp
            // 
            this.GradeLessonTp.Controls.Add(this.LessonGrid);
            this.GradeLessonTp.Location = new System.Drawing.Point(4, 22);
            this.GradeLessonTp.Name = "GradeLessonTp";
            this.GradeLessonTp.Padding = new System.Windows.Forms.Padding(3);
            this.GradeLessonTp.Size = new System.Drawing.Size(592, 289);
            this.GradeLessonTp.TabIndex = 1;
            this.GradeLessonTp.Text = "年级-班级-课程设置";
            this.GradeLessonTp.UseVisualStyleBackColor = true;
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonGrid.Location = new System.Drawing.Point(3, 3);
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            this.LessonGrid.RowTemplate.Height = 23;
            this.LessonGrid.Size = new System.Drawing.Size(586, 283);
            this.LessonGrid.TabIndex = 6;
            // 
            // YunXiaoImportFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 419);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip2);
            this.Name = "YunXiaoImportFm";
            this.Text = "云校同步";
            this.Load += new System.EventHandler(this.YunXiaoImportFm_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.GradeLessonTp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton LoadDataTs;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ImportBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.CheckBox BackupSlnCb;
        private System.Windows.Forms.ToolStripButton ExportTempletTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage GradeLessonTp;
        private System.Windows.Forms.DataGridView LessonGrid;
    }
}
