namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
	partial class OddEvenWeekLsnImportFm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OddEvenWeekLsnImportFm));
			this.ImportBtn = new System.Windows.Forms.Button();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.ExportTempletTs = new System.Windows.Forms.ToolStripButton();
			this.ExportDataTs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.LoadDataTs = new System.Windows.Forms.ToolStripButton();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LessonGrid = new System.Windows.Forms.DataGridView();
			this.toolStrip2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ImportBtn
			// 
			this.ImportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportBtn.Location = new System.Drawing.Point(297, 22);
			this.ImportBtn.Name = "ImportBtn";
			this.ImportBtn.Size = new System.Drawing.Size(75, 21);
			this.ImportBtn.TabIndex = 7;
			this.ImportBtn.Text = "导入";
			this.ImportBtn.UseVisualStyleBackColor = true;
			this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ExportTempletTs,
			this.ExportDataTs,
			this.toolStripSeparator1,
			this.LoadDataTs});
			this.toolStrip2.Location = new System.Drawing.Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(503, 25);
			this.toolStrip2.TabIndex = 12;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// ExportTempletTs
			// 
			this.ExportTempletTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExportTempletTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportTempletTs.Name = "ExportTempletTs";
			this.ExportTempletTs.Size = new System.Drawing.Size(81, 22);
			this.ExportTempletTs.Text = "导出数据模板";
			this.ExportTempletTs.Click += new System.EventHandler(this.ExportTempletTs_Click);
			// 
			// ExportDataTs
			// 
			this.ExportDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExportDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportDataTs.Name = "ExportDataTs";
			this.ExportDataTs.Size = new System.Drawing.Size(81, 22);
			this.ExportDataTs.Text = "导出当前数据";
			this.ExportDataTs.Click += new System.EventHandler(this.ExportDataTs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// LoadDataTs
			// 
			this.LoadDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.LoadDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.LoadDataTs.Name = "LoadDataTs";
			this.LoadDataTs.Size = new System.Drawing.Size(81, 22);
			this.LoadDataTs.Text = "载入Excle文件";
			this.LoadDataTs.Click += new System.EventHandler(this.LoadDataTs_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(391, 22);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 21);
			this.CancelBtn.TabIndex = 8;
			this.CancelBtn.Text = "取消";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ImportBtn);
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 275);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(503, 55);
			this.panel1.TabIndex = 13;
			// 
			// LessonGrid
			// 
			this.LessonGrid.AllowUserToAddRows = false;
			this.LessonGrid.AllowUserToDeleteRows = false;
			this.LessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.LessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LessonGrid.Location = new System.Drawing.Point(0, 25);
			this.LessonGrid.Name = "LessonGrid";
			this.LessonGrid.ReadOnly = true;
			this.LessonGrid.RowTemplate.Height = 23;
			this.LessonGrid.Size = new System.Drawing.Size(503, 250);
			this.LessonGrid.TabIndex = 14;
			// 
			// OddEvenWeekLsnImportFm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(503, 330);
			this.Controls.Add(this.LessonGrid);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip2);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(511, 357);
			this.Name = "OddEvenWeekLsnImportFm";
			this.Text = "导入打破单双周课表";
			this.Load += new System.EventHandler(this.OddEvenWeekLsnImportFm_Load);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button ImportBtn;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton ExportTempletTs;
		private System.Windows.Forms.ToolStripButton ExportDataTs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton LoadDataTs;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView LessonGrid;
	}
}
