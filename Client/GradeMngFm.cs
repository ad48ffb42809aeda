/*
 * Provides a grade management screen in which a name query panel fills a grid, and toolbar buttons
 * add, edit or delete a grade or launch a squad wizard. On Load the grid binding is created before
 * the first query runs, because the query handler writes into gridBind. Edit and delete act on
 * gridBind.Current, and RefreshButtonStates enables them only while exactly one row is selected.
 * GradeEditFm reports its results back through events that append a new grade to the grid or
 * replace the current row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;

/// <summary>
/// 年级管理界面
/// </summary>
internal class GradeMngFm : Form
{
    /// <summary>
    /// Created in GradeMngFm_Load; the query, edit, delete and button-state code all read it.
    /// </summary>
    private IGridViewBind<EnVCGrade> gridBind;
    private IContainer components;
    protected DataGridView MainGrid;
    protected ToolStrip MainTs;
    protected ToolStripButton AddTs;
    protected ToolStripButton EditTs;
    protected ToolStripButton DeleteTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton WizardTs;
    private NameQueryPanel QueryUc;

    public GradeMngFm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 窗体加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GradeMngFm_Load(object sender, EventArgs e)
    {
        // Must come before RunQuery on the next line, since the query handler binds its results
        // into this object.
        gridBind = new GridViewBind<EnVCGrade>(MainGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel, 0, null);
        QueryUc.RunQuery();
        RefreshButtonStates();
        new FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// 按名称查询年级列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void QueryUc_Query(object sender, QueryEventArgs e)
    {
        // Rebinds the grid with the grades that match the name typed in the query panel.
        gridBind.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QueryGrade(e.Name));
        RefreshButtonStates();
    }

    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AddTs_Click(object sender, EventArgs e)
    {
        GradeEditFm gradeEditFm = new GradeEditFm();
        // Both events are subscribed, so the dialog can either append a new grade or replace the
        // current row, whichever it raises.
        gradeEditFm.GradeAdded += GradeEditFm_GradeAdded;
        gradeEditFm.GradeSaved += GradeEditFm_GradeSaved;
        gradeEditFm.ShowDialog();
        RefreshButtonStates();
    }

    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void EditTs_Click(object sender, EventArgs e)
    {
        GradeEditFm gradeEditFm = new GradeEditFm();
        gradeEditFm.GradeAdded += GradeEditFm_GradeAdded;
        gradeEditFm.GradeSaved += GradeEditFm_GradeSaved;
        // Loads the selected grade into the dialog; the Edit button is enabled only while exactly
        // one row is selected.
        gradeEditFm.SetGrade(gridBind.Current);
        gradeEditFm.ShowDialog();
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteTs_Click(object sender, EventArgs e)
    {
        // Nothing happens if the user declines; the prompt names the current grade.
        if (VC4WinFmApp.Confirm("您确定删除年段:" + gridBind.Current.Name + "及其相关的所有班级、任教班级、教学班级、专业课时课程等所有数据" + VC4WinFmApp.ProgrameConfirmStr))
        {
            // Key reports success; Text carries the reason that is shown when it fails.
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteGrade(gridBind.Current);
            if (result.Key)
            {
                // The row leaves the grid only on success; on failure the grid is left as it was.
                gridBind.RemoveCurrent();
            }
            else
            {
                ExUI.ShowErrInfo("删除失败:" + result.Text);
            }
            RefreshButtonStates();
        }
    }

    /// <summary>
    /// 仅选中一行时可编辑和删除
    /// </summary>
    protected void RefreshButtonStates()
    {
        EditTs.Enabled = gridBind.IsOnlyOneSelect;
        DeleteTs.Enabled = gridBind.IsOnlyOneSelect;
    }

    /// <summary>
    /// 将创建的年级加入列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GradeEditFm_GradeAdded(object sender, EventArgs<EnVCGrade> e)
    {
        gridBind.Add(e.Value);
    }


    private void GradeEditFm_GradeSaved(object sender, EventArgs<EnVCGrade> e)
    {
        // Replaces the current row with the saved instance so the grid shows the edited values.
        gridBind.Current = e.Value;
    }

    /// <summary>
    /// 创建班级向导
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WizardTs_Click(object sender, EventArgs e)
    {
        // Re-runs the query only when the wizard closes with OK.
        if (new SquadWizardFm().ShowDialog() == DialogResult.OK)
            QueryUc.RunQuery();
    }

    /// <summary>
    /// 双击事件触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // A double-click acts like clicking Edit, but only when a row is current.
        if (gridBind.Current != null)
            ExWinFm.ControlClick(EditTs);
    }

    /// <summary>
    /// 列表选中状态发生变化后刷新删除修改按钮状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        RefreshButtonStates();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires every handler, including the Load handler and the query
    /// handler registered through AddQueryHandler.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(GradeMngFm));
        this.MainGrid = new DataGridView();
        this.MainTs = new ToolStrip();
        this.AddTs = new ToolStripButton();
        this.EditTs = new ToolStripButton();
        this.DeleteTs = new ToolStripButton();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.WizardTs = new ToolStripButton();
        this.QueryUc = new NameQueryPanel();
        ((ISupportInitialize)this.MainGrid).BeginInit();
        this.MainTs.SuspendLayout();
        this.SuspendLayout();
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = DockStyle.Fill;
        DataGridView mainGrid = this.MainGrid;
        Point point = new Point(0, 78);
        mainGrid.Location = point;
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        DataGridView mainGrid2 = this.MainGrid;
        Size size = new Size(632, 375);
        mainGrid2.Size = size;
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += this.MainGrid_SelectionChanged;
        this.MainGrid.DoubleClick += this.MainGrid_DoubleClick;
        ToolStrip mainTs = this.MainTs;
        ToolStripItem[] items = new ToolStripItem[5] { this.AddTs, this.EditTs, this.DeleteTs, this.toolStripSeparator1, this.WizardTs };
        mainTs.Items.AddRange(items);
        this.MainTs.Location = new Point(0, 53);
        this.MainTs.Name = "MainTs";
        this.MainTs.Size = new Size(632, 25);
        this.MainTs.TabIndex = 0;
        this.MainTs.Text = "toolStrip1";
        this.AddTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.AddTs.ImageTransparentColor = Color.Magenta;
        this.AddTs.Name = "AddTs";
        this.AddTs.Size = new Size(33, 22);
        this.AddTs.Text = "新增";
        this.AddTs.Click += this.AddTs_Click;
        this.EditTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.EditTs.ImageTransparentColor = Color.Magenta;
        this.EditTs.Name = "EditTs";
        this.EditTs.Size = new Size(33, 22);
        this.EditTs.Text = "编辑";
        this.EditTs.Click += this.EditTs_Click;
        this.DeleteTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.DeleteTs.ImageTransparentColor = Color.Magenta;
        this.DeleteTs.Name = "DeleteTs";
        this.DeleteTs.Size = new Size(33, 22);
        this.DeleteTs.Text = "删除";
        this.DeleteTs.Click += this.DeleteTs_Click;
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        ToolStripSeparator toolStripSeparator = this.toolStripSeparator1;
        size = new Size(6, 25);
        toolStripSeparator.Size = size;
        this.WizardTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.WizardTs.ImageTransparentColor = Color.Magenta;
        this.WizardTs.Name = "WizardTs";
        this.WizardTs.Size = new Size(57, 22);
        this.WizardTs.Text = "向导创建";
        this.WizardTs.Click += this.WizardTs_Click;
        this.QueryUc.Dock = DockStyle.Top;
        this.QueryUc.Location = new Point(0, 0);
        this.QueryUc.Name = "QueryUc";
        size = new Size(632, 53);
        this.QueryUc.Size = size;
        this.QueryUc.TabIndex = 0;
        this.QueryUc.AddQueryHandler(QueryUc_Query);
        size = new Size(632, 453);
        this.ClientSize = size;
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.MainTs);
        this.Controls.Add(this.QueryUc);
        this.MinimizeBox = false;
        size = new Size(640, 480);
        this.MinimumSize = size;
        this.Name = "GradeMngFm";
        this.Text = "年段管理";
        this.Load += this.GradeMngFm_Load;
        ((ISupportInitialize)this.MainGrid).EndInit();
        this.MainTs.ResumeLayout(false);
        this.MainTs.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
