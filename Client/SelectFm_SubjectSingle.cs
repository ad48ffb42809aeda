using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Picks one subject out of the list the caller hands in through DataSource.
/// </summary>
internal class SelectFm_SubjectSingle : Form
{
    private IGridViewBind<EnVCSubject> binder;
    private System.ComponentModel.IContainer components = null;
    protected DataGridView MainGrid;
    private Panel panel1;
    protected Button CancelBtn;
    protected Button OkBtn;
    private EnVCSubject result;

    public SelectFm_SubjectSingle()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 初始选中项
    /// </summary>
    public EnVCSubject SelectedItem { get; set; }

    /// <summary>
    /// 可选科目
    /// </summary>
    public IList<EnVCSubject> DataSource { get; set; }

    public EnVCSubject GetResult()
    {
        return this.result;
    }

    private void SelectFm_SubjectSingle_Load(object sender, EventArgs e)
    {
        binder = new GridViewBind<EnVCSubject>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        binder.Binding(this.DataSource ?? new List<EnVCSubject>(), VC4WinFmApp.SolutionEngine.Solution.Name + "科目");

        if (this.SelectedItem != null)
            binder.Current = binder.DataSource.FirstOrDefault(t => t.AutoId == this.SelectedItem.AutoId);

        OkBtn.Enabled = binder.IsOnlyOneSelect;

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        if (binder != null) OkBtn.Enabled = binder.IsOnlyOneSelect;
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        if (OkBtn.Enabled) OkBtn.ControlClick();
    }

    private void SelectFm_SubjectSingle_FormClosing(object sender, FormClosingEventArgs e)
    {
        this.result = this.DialogResult == DialogResult.OK ? binder.CurrentSelect : null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.panel1 = new System.Windows.Forms.Panel();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Location = new System.Drawing.Point(0, 0);
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.Size = new System.Drawing.Size(392, 320);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(392, 53);
        this.panel1.TabIndex = 10;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(294, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(222, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // SelectFm_SubjectSingle
        // 
        this.AcceptButton = this.OkBtn;
        this.CancelButton = this.CancelBtn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(392, 373);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(400, 400);
        this.Name = "SelectFm_SubjectSingle";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "选择科目";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectFm_SubjectSingle_FormClosing);
        this.Load += new System.EventHandler(this.SelectFm_SubjectSingle_Load);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
