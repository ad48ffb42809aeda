namespace View.ClientUI.New.Print
{
    partial class ExportWordFm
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
            this.TemplateFileNameTb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ExportFileNameTb = new System.Windows.Forms.TextBox();
            this.ExportFileNameBtn = new System.Windows.Forms.Button();
            this.TemplateFileNameBtn = new System.Windows.Forms.Button();
            this.BuildBtn = new System.Windows.Forms.Button();
            this.BuildAndOpenBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TemplateFileNameTb
            // 
            this.TemplateFileNameTb.Location = new System.Drawing.Point(174, 36);
            this.TemplateFileNameTb.Margin = new System.Windows.Forms.Padding(6);
            this.TemplateFileNameTb.Name = "TemplateFileNameTb";
            this.TemplateFileNameTb.Size = new System.Drawing.Size(826, 35);
            this.TemplateFileNameTb.TabIndex = 74;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 44);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 24);
            this.label2.TabIndex = 75;
            this.label2.Text = "课表模板文件：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 114);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 24);
            this.label1.TabIndex = 77;
            this.label1.Text = "导出课表文件：";
            // 
            // ExportFileNameTb
            // 
            this.ExportFileNameTb.Location = new System.Drawing.Point(174, 106);
            this.ExportFileNameTb.Margin = new System.Windows.Forms.Padding(6);
            this.ExportFileNameTb.Name = "ExportFileNameTb";
            this.ExportFileNameTb.Size = new System.Drawing.Size(826, 35);
            this.ExportFileNameTb.TabIndex = 76;
            // 
            // ExportFileNameBtn
            // 
            this.ExportFileNameBtn.Location = new System.Drawing.Point(1018, 104);
            this.ExportFileNameBtn.Margin = new System.Windows.Forms.Padding(6);
            this.ExportFileNameBtn.Name = "ExportFileNameBtn";
            this.ExportFileNameBtn.Size = new System.Drawing.Size(64, 46);
            this.ExportFileNameBtn.TabIndex = 79;
            this.ExportFileNameBtn.Text = "...";
            this.ExportFileNameBtn.UseVisualStyleBackColor = true;
            this.ExportFileNameBtn.Click += new System.EventHandler(this.ExportFileNameBtn_Click);
            // 
            // TemplateFileNameBtn
            // 
            this.TemplateFileNameBtn.Location = new System.Drawing.Point(1018, 34);
            this.TemplateFileNameBtn.Margin = new System.Windows.Forms.Padding(6);
            this.TemplateFileNameBtn.Name = "TemplateFileNameBtn";
            this.TemplateFileNameBtn.Size = new System.Drawing.Size(64, 46);
            this.TemplateFileNameBtn.TabIndex = 78;
            this.TemplateFileNameBtn.Text = "...";
            this.TemplateFileNameBtn.UseVisualStyleBackColor = true;
            this.TemplateFileNameBtn.Click += new System.EventHandler(this.TemplateFileNameBtn_Click);
            // 
            // BuildBtn
            // 
            this.BuildBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BuildBtn.Location = new System.Drawing.Point(323, 200);
            this.BuildBtn.Margin = new System.Windows.Forms.Padding(6);
            this.BuildBtn.Name = "BuildBtn";
            this.BuildBtn.Size = new System.Drawing.Size(184, 70);
            this.BuildBtn.TabIndex = 80;
            this.BuildBtn.Text = "导出Word课表";
            this.BuildBtn.UseVisualStyleBackColor = true;
            this.BuildBtn.Click += new System.EventHandler(this.BuildBtn_Click);
            // 
            // BuildAndOpenBtn
            // 
            this.BuildAndOpenBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BuildAndOpenBtn.Location = new System.Drawing.Point(603, 200);
            this.BuildAndOpenBtn.Margin = new System.Windows.Forms.Padding(6);
            this.BuildAndOpenBtn.Name = "BuildAndOpenBtn";
            this.BuildAndOpenBtn.Size = new System.Drawing.Size(181, 70);
            this.BuildAndOpenBtn.TabIndex = 81;
            this.BuildAndOpenBtn.Text = "导出并打开";
            this.BuildAndOpenBtn.UseVisualStyleBackColor = true;
            this.BuildAndOpenBtn.Click += new System.EventHandler(this.BuildAndOpenBtn_Click);
            // 
            // ExportWordFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1133, 311);
            this.Controls.Add(this.BuildBtn);
            this.Controls.Add(this.BuildAndOpenBtn);
            this.Controls.Add(this.TemplateFileNameTb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ExportFileNameTb);
            this.Controls.Add(this.ExportFileNameBtn);
            this.Controls.Add(this.TemplateFileNameBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ExportWordFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "课表导出";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TemplateFileNameTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ExportFileNameTb;
        private System.Windows.Forms.Button ExportFileNameBtn;
        private System.Windows.Forms.Button TemplateFileNameBtn;
        private System.Windows.Forms.Button BuildBtn;
        private System.Windows.Forms.Button BuildAndOpenBtn;
    }
}
