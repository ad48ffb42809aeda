/*
 * Lists classrooms in a read-only grid filtered by name, and lets the user add, edit or delete
 * them, or open a creation wizard. On Load the grid binding is built and the name query runs; the
 * query handler fetches matching classrooms and binds them to the grid. The edit dialog raises
 * added or modified events, which this form turns into a new grid row or a replacement of the
 * current row, so no new query is needed. The toolbar's enabled state is recomputed from the
 * selection after changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

/// <summary>
/// 管理教室窗体/班级
/// </summary>
internal class ClassroomMngFm : Form
{
    #region ===字段及构造函数==

    /// <summary>
    /// Stays null until Load, and every handler that reads rows or selection goes through it.
    /// </summary>
    private IGridViewBind<EnVCClassroom> _gridViewBind;
    private IContainer components;
    protected DataGridView MainGrid;
    protected ToolStrip MainTs;
    protected ToolStripButton AddTs;
    protected ToolStripButton EditTs;
    protected ToolStripButton DeleteTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton WizardTs;
    private NameQueryPanel QueryUc;

    public ClassroomMngFm()
    {
        InitializeComponent();
    }
    #endregion

    #region ===加载===
    private void ClassroomMngFm_Load(object sender, EventArgs e)
    {
        // The binding is created on Load rather than in the constructor, and it must exist before
        // the query runs, since the query handler binds rows through it.
        _gridViewBind = new GridViewBind<EnVCClassroom>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
        QueryUc.RunQuery();
        RefreshSelectionState();
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }
    #endregion

    #region ===查询===
    private void QueryUc_Query(object sender, QueryEventArgs e)
    {
        // The layout key is the solution name plus "ClassroomMng".
        _gridViewBind.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.QueryClassroom(e.Name), VC4WinFmApp.SolutionEngine.Solution.Name + "ClassroomMng");
        RefreshSelectionState();
    }
    #endregion

    #region === 区域菜单事件 ==

    /// <summary>
    /// Both events are wired because the dialog reports its result through them and not through a
    /// return value.
    /// </summary>
    private void AddTs_Click(object sender, EventArgs e)
    {
        var fm = new ClassroomEditFm { };
        fm.ClassroomAdded += OnClassroomAdded;
        fm.ClassroomModified += OnClassroomUpdated;
        fm.ShowDialog();

        // Recomputed after the modal dialog closes, since an added row can change what is
        // selected.
        RefreshSelectionState();
    }

    private void EditTs_Click(object sender, EventArgs e)
    {
        var fm = new ClassroomEditFm { };
        // Giving the dialog the current row makes it edit that row. OnClassroomUpdated then writes
        // the returned entity back into the current row, which cannot change while the modal
        // dialog is open.
        fm.SetOldClassroom(_gridViewBind.Current);
        fm.ClassroomAdded += OnClassroomAdded;
        fm.ClassroomModified += OnClassroomUpdated;
        fm.ShowDialog();
    }

    private void DeleteTs_Click(object sender, EventArgs e)
    {
        // Names come from every selected row, so the prompt shows the whole batch.
        var nameStr = ViewEntityHelper.GetAllName(_gridViewBind.SelectedObjects);
        // Nothing is deleted unless the user confirms the prompt that lists every selected name.
        if (!VC4WinFmApp.Confirm("确定删除班级: " + nameStr + VC4WinFmApp.ProgrameConfirmStr))
        {
            return;
        }

        // Each classroom is deleted on its own, so a failure shows an error for that classroom and
        // the loop goes on with the rest.
        foreach (var item in _gridViewBind.SelectedObjects)
        {
            var flag = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.DeleteClassroom(item);
            // Key reports success, and Text carries the message shown on failure.
            if (flag.Key)
            {
                // The row is taken out of the grid only when the delete reports success, so failed
                // rows stay listed.
                _gridViewBind.Remove(new List<EnVCClassroom> { item });
            }
            else
            {
                ExUI.ShowErrInfo("删除失败: " + flag.Text);
            }
        }

        RefreshSelectionState();
    }
    #endregion

    #region ===成员方法===

    /// <summary>
    /// Edit is enabled only for a single selected row and Delete for any selection; call this after
    /// every action that changes the grid's rows or selection.
    /// </summary>
    protected void RefreshSelectionState()
    {
        EditTs.Enabled = _gridViewBind.IsOnlyOneSelect;
        DeleteTs.Enabled = _gridViewBind.HasSelected;
    }

    private void OnClassroomAdded(object sender, EventArgs<EnVCClassroom> e)
    {
        // The new entity is appended to the bound rows without a new query, so it shows even if it
        // does not match the current name filter.
        _gridViewBind.Add(e.Value);
    }

    private void OnClassroomUpdated(object sender, EventArgs<EnVCClassroom> e)
    {
        _gridViewBind.Current = e.Value;
    }
    #endregion

    private void WizardTs_Click(object sender, EventArgs e)
    {
        var f = new ClassroomWizardFm();
        if (f.ShowDialog() == DialogResult.OK)
        {
            // The list is queried again only when the wizard closes with OK.
            QueryUc.RunQuery();
        }
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        if (_gridViewBind.Current != null)
        {
            // Double-click goes through the Edit button, so a disabled Edit button keeps the rule
            // of editing only a single selection.
            ExWinFm.ControlClick(EditTs);
        }
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        RefreshSelectionState();
    }

    /// <summary>
    /// Releases the designer's component container, then the form's own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls are added as grid, toolstrip, then query panel. This puts the fill-docked grid
    /// first in z-order, so it takes only the space left under the top-docked panel and toolstrip.
    /// The query handler wired here is what the RunQuery call in Load triggers.
    /// </summary>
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
        ((ISupportInitialize)MainGrid).BeginInit();
        MainTs.SuspendLayout();
        this.SuspendLayout();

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

        MainTs.Items.AddRange(new ToolStripItem[] { AddTs, EditTs, DeleteTs, toolStripSeparator1, WizardTs });
        MainTs.Location = new Point(0, 53);
        MainTs.Name = "MainTs";
        MainTs.Size = new Size(632, 25);
        MainTs.TabIndex = 0;
        MainTs.Text = "toolStrip1";

        AddTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        AddTs.ImageTransparentColor = Color.Magenta;
        AddTs.Name = "AddTs";
        AddTs.Size = new Size(35, 22);
        AddTs.Text = "新增";
        AddTs.Click += new EventHandler(AddTs_Click);

        EditTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        EditTs.ImageTransparentColor = Color.Magenta;
        EditTs.Name = "EditTs";
        EditTs.Size = new Size(35, 22);
        EditTs.Text = "编辑";
        EditTs.Click += new EventHandler(EditTs_Click);

        DeleteTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        DeleteTs.ImageTransparentColor = Color.Magenta;
        DeleteTs.Name = "DeleteTs";
        DeleteTs.Size = new Size(35, 22);
        DeleteTs.Text = "删除";
        DeleteTs.Click += new EventHandler(DeleteTs_Click);

        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(6, 25);

        WizardTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        WizardTs.ImageTransparentColor = Color.Magenta;
        WizardTs.Name = "WizardTs";
        WizardTs.Size = new Size(59, 22);
        WizardTs.Text = "创建向导";
        WizardTs.Click += new EventHandler(WizardTs_Click);

        QueryUc.Dock = DockStyle.Top;
        QueryUc.Location = new Point(0, 0);
        QueryUc.Name = "QueryUc";
        QueryUc.Size = new Size(632, 53);
        QueryUc.TabIndex = 0;
        QueryUc.AddQueryHandler(new EventHandler<QueryEventArgs>(QueryUc_Query));

        ClientSize = new Size(632, 453);
        this.Controls.Add(MainGrid);
        this.Controls.Add(MainTs);
        this.Controls.Add(QueryUc);
        MinimizeBox = false;
        this.MinimumSize = new Size(640, 480);
        this.Name = "ClassroomMngFm";
        this.Text = "班级管理";
        Load += new EventHandler(ClassroomMngFm_Load);
        ((ISupportInitialize)MainGrid).EndInit();
        MainTs.ResumeLayout(false);
        MainTs.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
