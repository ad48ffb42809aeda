using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
namespace CalnoVia.MINEREX4.ClientUI.V4SltFm

{
	partial class ExportSltFm_Squad
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSltFm_Squad));
			this.panel1 = new System.Windows.Forms.Panel();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OkBtn = new System.Windows.Forms.Button();
			this.MainGrid = new System.Windows.Forms.DataGridView();
			this.QueryUc = new NameQueryPanel();
			this.MainTc = new System.Windows.Forms.TabControl();
			this.GridTp = new System.Windows.Forms.TabPage();
			this.TreeTp = new System.Windows.Forms.TabPage();
			this.MainTv = new System.Windows.Forms.TreeView();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
			this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
			this.MainTc.SuspendLayout();
			this.GridTp.SuspendLayout();
			this.TreeTp.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Controls.Add(this.OkBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 320);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(492, 53);
			this.panel1.TabIndex = 10;
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(394, 18);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(66, 23);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "取消(&C)";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// OkBtn
			// 
			this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkBtn.Location = new System.Drawing.Point(322, 18);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(66, 23);
			this.OkBtn.TabIndex = 2;
			this.OkBtn.Text = "确定(&K)";
			this.OkBtn.UseVisualStyleBackColor = true;
			// 
			// MainGrid
			// 
			this.MainGrid.AllowUserToAddRows = false;
			this.MainGrid.AllowUserToDeleteRows = false;
			this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainGrid.Location = new System.Drawing.Point(3, 63);
			this.MainGrid.Name = "MainGrid";
			this.MainGrid.RowTemplate.Height = 23;
			this.MainGrid.ShowEditingIcon = false;
			this.MainGrid.Size = new System.Drawing.Size(478, 229);
			this.MainGrid.TabIndex = 1;
			this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
			// 
			// QueryUc
			// 
			this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
			this.QueryUc.Location = new System.Drawing.Point(3, 3);
			this.QueryUc.Name = "QueryUc";
			this.QueryUc.Size = new System.Drawing.Size(478, 60);
			this.QueryUc.TabIndex = 0;
			this.QueryUc.Query += new System.EventHandler<QueryEventArgs>(this.QueryUc_OnSerach);
			// 
			// MainTc
			// 
			this.MainTc.Controls.Add(this.GridTp);
			this.MainTc.Controls.Add(this.TreeTp);
			this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTc.Location = new System.Drawing.Point(0, 0);
			this.MainTc.Name = "MainTc";
			this.MainTc.SelectedIndex = 0;
			this.MainTc.Size = new System.Drawing.Size(492, 320);
			this.MainTc.TabIndex = 11;
			// 
			// GridTp
			// 
			this.GridTp.Controls.Add(this.MainGrid);
			this.GridTp.Controls.Add(this.QueryUc);
			this.GridTp.Location = new System.Drawing.Point(4, 21);
			this.GridTp.Name = "GridTp";
			this.GridTp.Padding = new System.Windows.Forms.Padding(3);
			this.GridTp.Size = new System.Drawing.Size(484, 295);
			this.GridTp.TabIndex = 0;
			this.GridTp.Text = "按条件";
			this.GridTp.UseVisualStyleBackColor = true;
			// 
			// TreeTp
			// 
			this.TreeTp.Controls.Add(this.MainTv);
			this.TreeTp.Controls.Add(this.toolStrip3);
			this.TreeTp.Location = new System.Drawing.Point(4, 21);
			this.TreeTp.Name = "TreeTp";
			this.TreeTp.Padding = new System.Windows.Forms.Padding(3);
			this.TreeTp.Size = new System.Drawing.Size(484, 295);
			this.TreeTp.TabIndex = 1;
			this.TreeTp.Text = "树形";
			this.TreeTp.UseVisualStyleBackColor = true;
			// 
			// MainTv
			// 
			this.MainTv.CheckBoxes = true;
			this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTv.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.MainTv.HideSelection = false;
			this.MainTv.ItemHeight = 20;
			this.MainTv.Location = new System.Drawing.Point(3, 28);
			this.MainTv.Name = "MainTv";
			this.MainTv.Size = new System.Drawing.Size(478, 264);
			this.MainTv.TabIndex = 6;
			this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
			this.MainTv.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
			// 
			// toolStrip3
			// 
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs});
			this.toolStrip3.Location = new System.Drawing.Point(3, 3);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(478, 25);
			this.toolStrip3.TabIndex = 5;
			this.toolStrip3.Text = "工具栏";
			// 
			// TreeExpandTx
			// 
			this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TreeExpandTx.Name = "TreeExpandTx";
			this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
			this.TreeExpandTx.Text = "展开";
			this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
			// 
			// TreeCollapseTs
			// 
			this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TreeCollapseTs.Name = "TreeCollapseTs";
			this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
			this.TreeCollapseTs.Text = "收起";
			this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
			// 
			// ExportSltFm_Squad
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 373);
			this.Controls.Add(this.MainTc);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 400);
			this.Name = "ExportSltFm_Squad";
			this.Text = "班级导出模板对象选择";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportSltFm_Squad_FormClosing);
			this.Load += new System.EventHandler(this.ExportSltFm_Squad_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportSltFm_Squad_KeyDown);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
			this.MainTc.ResumeLayout(false);
			this.GridTp.ResumeLayout(false);
			this.TreeTp.ResumeLayout(false);
			this.TreeTp.PerformLayout();
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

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

		private System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Button CancelBtn;
		protected System.Windows.Forms.Button OkBtn;
		protected System.Windows.Forms.DataGridView MainGrid;
		private NameQueryPanel QueryUc;
		private TabControl MainTc;
		private TabPage GridTp;
		private TabPage TreeTp;
		private TreeView MainTv;
		private ToolStrip toolStrip3;
		private ToolStripButton TreeExpandTx;
		private ToolStripButton TreeCollapseTs;
	}
}
