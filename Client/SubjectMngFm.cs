/*
 * Lets a user query, add, edit and delete subject records in a read-only grid. The grid is wrapped
 * by oGridView, which Load creates before running the first query. The query panel's Query event
 * is handled by QueryUc_BeforeQuery, which rebinds the grid to the results. Add and edit open a
 * SubjectEditFm whose Geted and Saved events put the returned subject into the grid and select it.
 * The wizard and batch-add dialogs instead rerun the whole query when they close with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

/// <summary>
/// 科目管理窗体。
/// </summary>
internal class SubjectMngFm : Form
{
    /// <summary>
    /// Set up in SubjectMngFm_Load. Every handler and UpdateButtonStates reads it, so it must exist
    /// before any of them runs.
    /// </summary>
    private TorsaRen.Framework.GridBind.WinForm.IGridViewBind<EnVCSubject> oGridView;

    #region - 初始化 -

    /// <summary>
    /// 构造函数。
    /// </summary>
    public SubjectMngFm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 窗体初始化事件。
    /// </summary>
    /// <param name="sender">输入参数。</param>
    /// <param name="e">输入参数。</param>
    private void SubjectMngFm_Load(object sender, EventArgs e)
    {
        // Created before RunQuery and UpdateButtonStates because both go through this wrapper.
        oGridView = new TorsaRen.Framework.GridBind.WinForm.GridViewBind<EnVCSubject>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 
            GridBindOp.NoRemind, null);
        QueryUc.RunQuery();
        UpdateButtonStates();

        // Built only for its effect on this form and the client config; no reference is kept.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    #endregion - 窗体初始化 -

    #region - 查询 -

    /// <summary>
    /// Handles the panel's Query event and replaces the grid contents with subjects matching
    /// e.Name. The buttons are then refreshed because the selection may have changed.
    /// </summary>
    private void QueryUc_BeforeQuery(object sender, QueryEventArgs e)
    {
        oGridView.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(e.Name), VC4WinFmApp.SolutionEngine.Solution.Name + @"-全部科目");
        UpdateButtonStates();
    }

    #endregion - 查询 -

    #region - 新增、修改、删除科目 -

    private void AddTs_Click(object sender, EventArgs e)
    {
        SubjectEditFm ufm = new SubjectEditFm();
        // AddGeted appends the subject the dialog returns. AddSaved then makes it the current row.
        ufm.Geted += AddGeted;
        ufm.Saved += AddSaved;
        ufm.ShowDialog();
        UpdateButtonStates();
    }

    private void EditTs_Click(object sender, EventArgs e)
    {
        SubjectEditFm ufm = new SubjectEditFm();
        // Loads the grid's current row into the dialog. The button is enabled only when exactly
        // one row is selected.
        ufm.SetSubject(oGridView.Current);
        ufm.Geted += AddGeted;
        ufm.Saved += AddSaved;
        ufm.ShowDialog();
    }

    private void DeleteTs_Click(object sender, EventArgs e)
    {
        string name = ViewEntityHelper.GetAllName(oGridView.SelectedObjects);
        // If the user declines, the method returns and nothing is deleted.
        if (!VC4WinFmApp.Confirm(@"确定要删除 [" + name + VC4WinFmApp.ProgrameConfirmStr))
        {
            return;
        }

        // Loops over a separate list, so removing rows inside the loop acts on a fixed snapshot.
        // Each subject is deleted on its own.
        foreach (var item in new List<EnVCSubject>(oGridView.SelectedObjects))
        {
            var result = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.DeleteSubject(item);
            if (result.Key)
            {
                oGridView.Remove(new List<EnVCSubject> { item });
            }
            else
            {
                // On failure the subject stays in the grid, and the loop goes on with the next
                // one.
                ExUI.ShowErrInfo(@"删除失败：" + result.Text);
            }
        }

        UpdateButtonStates();
    }

    /// <summary>
    /// 根据当前科目数据进行界面更新。
    /// </summary>
    protected void UpdateButtonStates()
    {
        // Edit needs exactly one selected row, while Delete needs at least one.
        EditTs.Enabled = oGridView.IsOnlyOneSelect;
        DeleteTs.Enabled = oGridView.HasSelected;
    }

    private void AddGeted(object sender, TorsaRen.Extend.EventArgs<EnVCSubject> e)
    {
        oGridView.Add(e.Value);
    }

    private void AddSaved(object sender, TorsaRen.Extend.EventArgs<EnVCSubject> e)
    {
        oGridView.Current = e.Value;
    }

    #endregion - 新增、修改、删除科目 -

    #region - 快速新增科目 -

    private void WizardTs_Click(object sender, EventArgs e)
    {
        SubjectWizardFm ufm = new SubjectWizardFm();
        if (ufm.ShowDialog() == DialogResult.OK)
        {
            QueryUc.RunQuery();
        }
    }

    #endregion - 快速新增科目 -

    #region - MainGrid事件 -

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-clicking with no current row does nothing. Otherwise it follows the same path as
        // clicking the edit button.
        if (oGridView.Current == null) return;

        ExWinFm.ControlClick(EditTs);
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        UpdateButtonStates();
    }

    #endregion - MainGrid事件 -

    #region - 快速新增科目 -

    private void AddSomeTs_Click(object sender, EventArgs e)
    {
        SubjectAddSomeFm ufm = new SubjectAddSomeFm();
        // The grid is requeried only when the dialog returns OK. Cancelling leaves the current
        // results as they are.
        if (ufm.ShowDialog() == DialogResult.OK)
        {
            QueryUc.RunQuery();
        }
    }

    #endregion - 快速新增科目 -

    #region - 窗体设计 -

    private System.ComponentModel.IContainer components = null;
    protected System.Windows.Forms.DataGridView MainGrid;
    protected System.Windows.Forms.ToolStrip MainTs;
    protected System.Windows.Forms.ToolStripButton AddTs;
    protected System.Windows.Forms.ToolStripButton EditTs;
    protected System.Windows.Forms.ToolStripButton DeleteTs;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton WizardTs;
    private NameQueryPanel QueryUc;
    private System.Windows.Forms.ToolStripButton AddSomeTs;

    /// <summary>
    /// 释放资源。
    /// </summary>
    /// <param name="disposing">是否释放托管资源。</param>
    protected override void Dispose(bool disposing)
    {
        // Components are disposed only on an explicit Dispose, not during finalization.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.MainTs = new System.Windows.Forms.ToolStrip();
        this.AddTs = new System.Windows.Forms.ToolStripButton();
        this.EditTs = new System.Windows.Forms.ToolStripButton();
        this.DeleteTs = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.WizardTs = new System.Windows.Forms.ToolStripButton();
        this.QueryUc = new NameQueryPanel();
        this.AddSomeTs = new System.Windows.Forms.ToolStripButton();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.MainTs.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Location = new System.Drawing.Point(0, 78);
        this.MainGrid.Name = "";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.Size = new System.Drawing.Size(632, 375);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // MainTs
        // 
        this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.AddTs,
        this.EditTs,
        this.DeleteTs,
        this.toolStripSeparator1,
        this.AddSomeTs,
        this.WizardTs});
        this.MainTs.Location = new System.Drawing.Point(0, 53);
        this.MainTs.Name = "";
        this.MainTs.Size = new System.Drawing.Size(632, 25);
        this.MainTs.TabIndex = 0;
        this.MainTs.Text = "";
        // 
        // AddTs
        // 
        this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.AddTs.Name = "";
        this.AddTs.Size = new System.Drawing.Size(33, 22);
        this.AddTs.Text = "";
        this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
        // 
        // EditTs
        // 
        this.EditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.EditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.EditTs.Name = "";
        this.EditTs.Size = new System.Drawing.Size(33, 22);
        this.EditTs.Text = "";
        this.EditTs.Click += new System.EventHandler(this.EditTs_Click);
        // 
        // DeleteTs
        // 
        this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.DeleteTs.Name = "";
        this.DeleteTs.Size = new System.Drawing.Size(33, 22);
        this.DeleteTs.Text = "";
        this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // WizardTs
        // 
        this.WizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.WizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.WizardTs.Name = "";
        this.WizardTs.Size = new System.Drawing.Size(57, 22);
        this.WizardTs.Text = "";
        this.WizardTs.Click += new System.EventHandler(this.WizardTs_Click);
        // 
        // QueryUc
        // 
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(0, 0);
        this.QueryUc.Name = "";
        this.QueryUc.Size = new System.Drawing.Size(632, 53);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.Query += new System.EventHandler<QueryEventArgs>(this.QueryUc_BeforeQuery);
        // 
        // AddSomeTs
        // 
        this.AddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.AddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.AddSomeTs.Name = "";
        this.AddSomeTs.Size = new System.Drawing.Size(57, 22);
        this.AddSomeTs.Text = "";
        this.AddSomeTs.Click += new System.EventHandler(this.AddSomeTs_Click);
        // 
        // SubjectMngFm
        // 
        this.ClientSize = new System.Drawing.Size(632, 453);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.MainTs);
        this.Controls.Add(this.QueryUc);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(640, 480);
        this.Name = "SubjectMngFm";
        this.Text = "";
        this.Load += new System.EventHandler(this.SubjectMngFm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.MainTs.ResumeLayout(false);
        this.MainTs.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion - 窗体设计 -
}
