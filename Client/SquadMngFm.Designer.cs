using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;

internal partial class SquadMngFm
{
    private System.ComponentModel.IContainer components;
    protected DataGridView MainGrid;
    protected ToolStrip MainTs;
    protected ToolStripButton AddTs;
    protected ToolStripButton EditTs;
    protected ToolStripButton DeleteTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton WizardTs;
    private NameQueryPanel QueryUc;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        MainGrid = new DataGridView();
        MainTs = new ToolStrip();
        AddTs = new ToolStripButton();
        EditTs = new ToolStripButton();
        DeleteTs = new ToolStripButton();
        toolStripSeparator1 = new ToolStripSeparator();
        WizardTs = new ToolStripButton();
        QueryUc = new NameQueryPanel();
        ((System.ComponentModel.ISupportInitialize)MainGrid).BeginInit();
        MainTs.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        MainGrid.AllowUserToAddRows = false;
        MainGrid.AllowUserToDeleteRows = false;
        MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        MainGrid.Dock = DockStyle.Fill;
        MainGrid.Location = new Point(0, 78);
        MainGrid.Name = "MainGrid";
        MainGrid.ReadOnly = true;
        MainGrid.RowTemplate.Height = 23;
        MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        MainGrid.Size = new Size(632, 375);
        MainGrid.TabIndex = 1;
        MainGrid.SelectionChanged += new EventHandler(MainGrid_SelectionChanged);
        MainGrid.DoubleClick += new EventHandler(MainGrid_DoubleClick);
        // 
        // MainTs
        // 
        MainTs.Items.AddRange(new ToolStripItem[] { AddTs, EditTs, DeleteTs, toolStripSeparator1, WizardTs });
        MainTs.Location = new Point(0, 53);
        MainTs.Name = "MainTs";
        MainTs.Size = new Size(632, 25);
        MainTs.TabIndex = 0;
        MainTs.Text = "";
        // 
        // AddTs
        // 
        AddTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        AddTs.ImageTransparentColor = Color.Magenta;
        AddTs.Name = "AddTs";
        AddTs.Size = new Size(35, 22);
        AddTs.Text = "添加";
        AddTs.Click += new EventHandler(AddTs_Click);
        // 
        // EditTs
        // 
        EditTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        EditTs.ImageTransparentColor = Color.Magenta;
        EditTs.Name = "EditTs";
        EditTs.Size = new Size(35, 22);
        EditTs.Text = "修改";
        EditTs.Click += new EventHandler(EditTs_Click);
        // 
        // DeleteTs
        // 
        DeleteTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        DeleteTs.ImageTransparentColor = Color.Magenta;
        DeleteTs.Name = "DeleteTs";
        DeleteTs.Size = new Size(35, 22);
        DeleteTs.Text = "删除";
        DeleteTs.Click += new EventHandler(DeleteTs_Click);
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(6, 25);
        // 
        // WizardTs
        // 
        WizardTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        WizardTs.ImageTransparentColor = Color.Magenta;
        WizardTs.Name = "WizardTs";
        WizardTs.Size = new Size(59, 22);
        WizardTs.Text = "批量添加";
        WizardTs.Click += new EventHandler(WizardTs_Click);
        // 
        // QueryUc
        // 
        QueryUc.Dock = DockStyle.Top;
        QueryUc.Location = new Point(0, 0);
        QueryUc.Name = "QueryUc";
        QueryUc.Size = new Size(632, 53);
        QueryUc.TabIndex = 0;
        QueryUc.Query += new EventHandler<QueryEventArgs>(QueryUc_Query);
        // 
        // SquadMngFm
        // 
        this.ClientSize = new Size(632, 453);
        this.Controls.Add(MainGrid);
        this.Controls.Add(MainTs);
        this.Controls.Add(QueryUc);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(640, 480);
        this.Name = "SquadMngFm";
        this.Text = "";
        this.Load += new EventHandler(SquadMngFm_Load);
        ((System.ComponentModel.ISupportInitialize)MainGrid).EndInit();
        MainTs.ResumeLayout(false);
        MainTs.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
