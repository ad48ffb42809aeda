using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI.S3_RuleMng;
using CalnoVia.MINEREX.UserControls.UI;

internal partial class RuleGroupMngFm_BaseData : Form
{
    private System.ComponentModel.IContainer components;

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleGroupMngFm_BaseData));
        this.RuleGroupGrid = new System.Windows.Forms.DataGridView();
        this.MainTs = new System.Windows.Forms.ToolStrip();
        this.AddTs = new System.Windows.Forms.ToolStripButton();
        this.EditTs = new System.Windows.Forms.ToolStripButton();
        this.RemoveTs = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.ImportExportTs = new System.Windows.Forms.ToolStripDropDownButton();
        this.ExportTemplateTs = new System.Windows.Forms.ToolStripMenuItem();
        this.ExportTs = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.ImportTs = new System.Windows.Forms.ToolStripMenuItem();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.splitContainer2 = new System.Windows.Forms.SplitContainer();
        this.RulesEdit = new AbsRuleEditPanel();
        this.MemberGrid = new System.Windows.Forms.DataGridView();
        ((System.ComponentModel.ISupportInitialize)(this.RuleGroupGrid)).BeginInit();
        this.MainTs.SuspendLayout();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.splitContainer2.Panel1.SuspendLayout();
        this.splitContainer2.Panel2.SuspendLayout();
        this.splitContainer2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // RuleGroupGrid
        // 
        this.RuleGroupGrid.AllowUserToAddRows = false;
        this.RuleGroupGrid.AllowUserToDeleteRows = false;
        this.RuleGroupGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.RuleGroupGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.RuleGroupGrid.Location = new System.Drawing.Point(0, 25);
        this.RuleGroupGrid.Name = "RuleGroupGrid";
        this.RuleGroupGrid.ReadOnly = true;
        this.RuleGroupGrid.RowTemplate.Height = 23;
        this.RuleGroupGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.RuleGroupGrid.Size = new System.Drawing.Size(308, 394);
        this.RuleGroupGrid.TabIndex = 1;
        this.RuleGroupGrid.SelectionChanged += new System.EventHandler(this.RuleGroupGrid_SelectionChanged);
        this.RuleGroupGrid.DoubleClick += new System.EventHandler(this.RuleGroupGrid_DoubleClick);
        // 
        // MainTs
        // 
        this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.AddTs,
        this.EditTs,
        this.RemoveTs,
        this.toolStripSeparator2,
        this.ImportExportTs});
        this.MainTs.Location = new System.Drawing.Point(0, 0);
        this.MainTs.Name = "MainTs";
        this.MainTs.Size = new System.Drawing.Size(308, 25);
        this.MainTs.TabIndex = 0;
        this.MainTs.Text = "MainTs";
        // 
        // AddTs
        // 
        this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.AddTs.Name = "AddTs";
        this.AddTs.Size = new System.Drawing.Size(35, 22);
        this.AddTs.Text = "新增";
        this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
        // 
        // EditTs
        // 
        this.EditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.EditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.EditTs.Name = "EditTs";
        this.EditTs.Size = new System.Drawing.Size(35, 22);
        this.EditTs.Text = "编辑";
        this.EditTs.Click += new System.EventHandler(this.EditTs_Click);
        // 
        // RemoveTs
        // 
        this.RemoveTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.RemoveTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.RemoveTs.Name = "RemoveTs";
        this.RemoveTs.Size = new System.Drawing.Size(35, 22);
        this.RemoveTs.Text = "移除";
        this.RemoveTs.Click += new System.EventHandler(this.RemoveTs_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // ImportExportTs
        // 
        this.ImportExportTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.ImportExportTs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ExportTemplateTs,
        this.ExportTs,
        this.toolStripSeparator1,
        this.ImportTs});
        this.ImportExportTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ImportExportTs.Name = "ImportExportTs";
        this.ImportExportTs.Size = new System.Drawing.Size(44, 22);
        this.ImportExportTs.Text = "导入";
        // 
        // ExportTemplateTs
        // 
        this.ExportTemplateTs.Name = "ExportTemplateTs";
        this.ExportTemplateTs.Size = new System.Drawing.Size(159, 22);
        this.ExportTemplateTs.Text = "导出用户名单模板";
        this.ExportTemplateTs.Click += new System.EventHandler(this.ExportTemplateTs_Click);
        // 
        // ExportTs
        // 
        this.ExportTs.Name = "ExportTs";
        this.ExportTs.Size = new System.Drawing.Size(159, 22);
        this.ExportTs.Text = "导出用户名单";
        this.ExportTs.Click += new System.EventHandler(this.ExportTs_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
        // 
        // ImportTs
        // 
        this.ImportTs.Name = "ImportTs";
        this.ImportTs.Size = new System.Drawing.Size(159, 22);
        this.ImportTs.Text = "导入用户名单";
        this.ImportTs.Click += new System.EventHandler(this.ImportTs_Click);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer1.Location = new System.Drawing.Point(0, 0);
        this.splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        this.splitContainer1.Panel1.Controls.Add(this.RuleGroupGrid);
        this.splitContainer1.Panel1.Controls.Add(this.MainTs);
        // 
        // splitContainer1.Panel2
        // 
        this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
        this.splitContainer1.Size = new System.Drawing.Size(634, 419);
        this.splitContainer1.SplitterDistance = 308;
        this.splitContainer1.TabIndex = 2;
        // 
        // splitContainer2
        // 
        this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer2.Location = new System.Drawing.Point(0, 0);
        this.splitContainer2.Name = "splitContainer2";
        this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer2.Panel1
        // 
        this.splitContainer2.Panel1.Controls.Add(this.RulesEdit);
        // 
        // splitContainer2.Panel2
        // 
        this.splitContainer2.Panel2.Controls.Add(this.MemberGrid);
        this.splitContainer2.Size = new System.Drawing.Size(322, 419);
        this.splitContainer2.SplitterDistance = 237;
        this.splitContainer2.TabIndex = 0;
        // 
        // RulesEdit
        // 
        this.RulesEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.RulesEdit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.RulesEdit.Location = new System.Drawing.Point(0, 0);
        this.RulesEdit.Name = "RulesEdit";
        this.RulesEdit.SetGridLock(true);
        this.RulesEdit.Size = new System.Drawing.Size(322, 237);
        this.RulesEdit.TabIndex = 4;
        // 
        // MemberGrid
        // 
        this.MemberGrid.AllowUserToAddRows = false;
        this.MemberGrid.AllowUserToDeleteRows = false;
        this.MemberGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MemberGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MemberGrid.Location = new System.Drawing.Point(0, 0);
        this.MemberGrid.Name = "MemberGrid";
        this.MemberGrid.ReadOnly = true;
        this.MemberGrid.RowTemplate.Height = 23;
        this.MemberGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MemberGrid.Size = new System.Drawing.Size(322, 178);
        this.MemberGrid.TabIndex = 2;
        // 
        // RuleGroupMngFm_BaseData
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(634, 419);
        this.Controls.Add(this.splitContainer1);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(640, 445);
        this.Name = "RuleGroupMngFm_BaseData";
        this.Text = "规则组管理";
        this.Load += new System.EventHandler(this.RuleGroupMngFm_BaseData_Load);
        ((System.ComponentModel.ISupportInitialize)(this.RuleGroupGrid)).EndInit();
        this.MainTs.ResumeLayout(false);
        this.MainTs.PerformLayout();
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel1.PerformLayout();
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.ResumeLayout(false);
        this.splitContainer2.Panel1.ResumeLayout(false);
        this.splitContainer2.Panel2.ResumeLayout(false);
        this.splitContainer2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).EndInit();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    private Type entityType;

    private DataGridView RuleGroupGrid;
    protected System.Windows.Forms.ToolStrip MainTs;
    protected System.Windows.Forms.ToolStripButton AddTs;
    protected ToolStripButton RemoveTs;
    private ToolStripButton EditTs;
    private ToolTip toolTip;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private DataGridView MemberGrid;
    private AbsRuleEditPanel RulesEdit;
    private ToolStripDropDownButton ImportExportTs;
    private ToolStripMenuItem ExportTemplateTs;
    private ToolStripMenuItem ExportTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem ImportTs;
    private ToolStripSeparator toolStripSeparator2;
}
