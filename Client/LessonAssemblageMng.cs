/*
 * Manages combined lessons in two tabs: the first lists lessons of kind Assemblage and the second
 * lessons of kind Selective, each through its own grid binding. The add, edit, delete, clear and
 * move handlers change lessons through the solution engine's lesson manager or an edit dialog.
 * They then call LoadAssemblageGridView, which syncs the client module, resets any AssemblageId
 * that points at no existing lesson, and rebinds both grids. InitToolButton then sets each tab's
 * buttons from that tab's selection. The Load handler has to create both bindings before the first
 * load, and closing the form syncs once more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using TorsaRen;
using TorsaRen.Framework;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;

using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI.New;

/**************************************************************************
 * 类名：LessonAssemblageMng
 * 
 * 描述：合班课关系管理主界面类
 * ************************************************************************/

public class LessonAssemblageMng : Form
{
    /// <summary>
    /// Binding for the first tab, which lists Assemblage lessons.
    /// </summary>
    private IGridViewBind<ViewLesson> assemblageClassGridViewBind;

    /// <summary>
    /// Binding for the second tab, which lists Selective lessons.
    /// </summary>
    private IGridViewBind<ViewLesson> assemblageClassGridViewBind2;

    /// <summary>
    /// Disposed in Dispose only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Label labeltop;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private Panel panel1;
    private Panel panel4;
    private Label label2;
    private LinkLabel linkDown;
    private Label label4;
    private LinkLabel linkUp;
    private Button DeleteAssemblageLsnBtn;
    private Button EditAssemblageLsnBtn;
    private Button AddAssemblageLsnBtn;
    private ExDataGridView AssemblageLsnGrid;
    private DataGridViewTextBoxColumn 序号;
    private DataGridViewTextBoxColumn 学科名称;
    private DataGridViewTextBoxColumn 合班班级;
    private DataGridViewTextBoxColumn 教师;
    private TabPage tabPage2;
    private ExDataGridView AssemblageLsnGrid2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private Panel panel2;
    private Panel panel3;
    private Label label1;
    private LinkLabel linkDown2;
    private Label label3;
    private LinkLabel linkUp2;
    private Button btnDel2;
    private Button btnEdit2;
    private Button btnAdd2;
    private Button btnClear;
    private Button brnClear2;


    /// <summary>
    /// Only the controls are built here; the grid bindings and the first data load wait for the
    /// Load event.
    /// </summary>
    public LessonAssemblageMng()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Opens the Assemblage edit dialog without an OldLesson, so it starts empty, and then
    /// refreshes both grids.
    /// </summary>
    private void AddAssemblageLsnTs_Click(object sender, EventArgs e)
    {
        //合班课恢复
        LessonAssemblageEdit lsnEditFm_Assemblage = new LessonAssemblageEdit();
        // The grid reloads whatever the dialog result, so anything the dialog saved shows up.
        lsnEditFm_Assemblage.ShowDialog();
        LoadAssemblageGridView();
        // Buttons are reset after the reload because rebinding replaces the rows and can change
        // what is selected.
        InitToolButton();
    }

    /// <summary>
    /// Edits the current Assemblage lesson in the same dialog as add, with OldLesson set to the
    /// selected lesson.
    /// </summary>
    private void EditAssemblageLsnTs_Click(object sender, EventArgs e)
    {
        //编辑
        var theBind = assemblageClassGridViewBind.Current;
        // Current is null when no row is selected; the handler then does nothing and no dialog
        // opens.
        if (theBind != null)
        {
            LessonAssemblageEdit lessonEditFm_Assemblage = new LessonAssemblageEdit();
            // OldLesson is set before the dialog opens, and its AutoId is read again after the
            // dialog closes.
            lessonEditFm_Assemblage.OldLesson = theBind.Value;
            lessonEditFm_Assemblage.ShowDialog();

            LoadAssemblageGridView();
            // Reloading replaces the bound rows, so the edited lesson is found again by AutoId to
            // keep it selected. If no row matches, FirstOrDefault gives null.
            assemblageClassGridViewBind.Current = assemblageClassGridViewBind.DataSource.FirstOrDefault(item => item.AutoId == lessonEditFm_Assemblage.OldLesson.AutoId);
            InitToolButton();
        }
    }

    /// <summary>
    /// Deletes the selected Assemblage lesson after the user confirms.
    /// </summary>
    private void DeleteAssemblageLsnTs_Click(object sender, EventArgs e)
    {
        var theBind = assemblageClassGridViewBind.Current;
        // Because && short-circuits, the confirm prompt appears only when a row is current.
        if (theBind != null
            && VC4WinFmApp.Confirm("确定删除合班班级[" + theBind.SquadNames + "]的[" + theBind.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
        {
            // The result pairs a success flag in Key with a message in Text, which is appended to
            // the error shown below.
            var resultAs = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(theBind.Value);

            // A failed delete shows the error, but the grid is still reloaded so it reflects what
            // the store holds.
            if (!resultAs.Key)
                ExUI.ShowErrInfo("删除课程失败！" + resultAs.Text);

            LoadAssemblageGridView();
            InitToolButton();
        }
    }

    /// <summary>
    /// On each tab, edit, delete, up and down are enabled only while that tab's grid has a
    /// selection. The clear buttons are not set here.
    /// </summary>
    private void InitToolButton()
    {
        var hasSelected = assemblageClassGridViewBind.HasSelected;

        this.EditAssemblageLsnBtn.Enabled = hasSelected;

        // Delete and both move links copy the edit button's state, so all four switch on and off
        // together.
        this.DeleteAssemblageLsnBtn.Enabled = this.EditAssemblageLsnBtn.Enabled;

        linkDown.Enabled = this.EditAssemblageLsnBtn.Enabled;
        linkUp.Enabled = this.EditAssemblageLsnBtn.Enabled;

        hasSelected = assemblageClassGridViewBind2.HasSelected;

        this.btnEdit2.Enabled = hasSelected;

        this.btnDel2.Enabled = this.btnEdit2.Enabled;

        linkDown2.Enabled = this.btnEdit2.Enabled;
        linkUp2.Enabled = this.btnEdit2.Enabled;
    }

    /// <summary>
    /// Rebuilds both grids from the lesson store. It syncs first so that the repair below and both
    /// lists work on the client module's current data.
    /// </summary>
    private void LoadAssemblageGridView()
    {
        // 同步数据
        VC4WinFmApp.TrySynchronizationClientModule();

        // ================= 先检查是否存在错误的合班课信息：合班关系ID指向的课程不存在。 =============

        var validAssemblageIds = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson()
                                            .Where(item => item.AssemblageId > 0).Select(item => item.AssemblageId)
                                            .Distinct().ToList();

        // A lesson's AssemblageId must be 0 or the AutoId of an existing lesson. Example: lessons
        // 5 and 7 exist and lesson 7 has AssemblageId 9. Since 9 is not in {5, 7}, lesson 7 is
        // reset to 0.
        var allLessonIds = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Select(item => item.AutoId).ToList();

        // errLessonIds keeps only referenced ids that match no lesson AutoId. ListLesson is called
        // again for each query, so each query reads the store as it is at that moment.
        var errLessonIds = validAssemblageIds.Where(item => !allLessonIds.Contains(item)).ToList();

        // Every lesson pointing at a missing id is caught, not just the first, because many
        // lessons can share one AssemblageId.
        var errLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => errLessonIds.Contains(item.AssemblageId)).ToList();

        if (errLessons.Count > 0)
        {
            // 如果发现有错误的合班课

            foreach (var lesson in errLessons)
            {
                // 修正错误
                lesson.AssemblageId = 0;
                // The lesson is written back after each reset, one ModifyLesson call per broken
                // lesson.
                VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(lesson, true);
            }

            // This second sync runs only when a repair was written, so a load with nothing to
            // repair syncs once.
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        // 获取所有的合班课
        var tpApers = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.Assemblage);

        // Each stored lesson is wrapped in a ViewLesson row so that the grid columns can bind to
        // its properties.
        var tpApers2 = new List<ViewLesson>();

        foreach (var tp in tpApers)
            tpApers2.Add(ViewBuilder.BuilderViewLesson(tp, null, 0));

        // ReSequence renumbers the rows before binding. The second argument joins the solution
        // name and the kind's description.
        assemblageClassGridViewBind.Binding(SequenceHelper.ReSequence(tpApers2.ToList()),
                                            VC4WinFmApp.SolutionEngine.Solution.Name + "-" + LessonCombinedKind.Assemblage.GetDescription());

        // The second tab repeats the same steps for the Selective kind and binds into the second
        // grid.
        var tpApers4 = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.Selective);

        var tpApers3 = new List<ViewLesson>();

        foreach (var tp in tpApers4)
            tpApers3.Add(ViewBuilder.BuilderViewLesson(tp, null, 0));

        // The title passed here is the solution name joined to the Selective kind's description.
        assemblageClassGridViewBind2.Binding(SequenceHelper.ReSequence(tpApers3.ToList()),
                                             VC4WinFmApp.SolutionEngine.Solution.Name + "-" + LessonCombinedKind.Selective.GetDescription());
    }


    private void LessonAssemblageMng_Load(object sender, EventArgs e)
    {
        // Both bindings must exist before LoadAssemblageGridView runs, because it binds data into
        // both of them.
        assemblageClassGridViewBind = new GridViewBind<ViewLesson>(
           AssemblageLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        assemblageClassGridViewBind2 = new GridViewBind<ViewLesson>(
                         AssemblageLsnGrid2, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        // The first load also runs the AssemblageId repair before anything is shown.
        LoadAssemblageGridView();


        FormMemoryImpl clientFm = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// Goes through the edit button so a double-click runs the same edit path.
    /// </summary>
    private void AssemblageLsnGrid_DoubleClick(object sender, EventArgs e)
    {
        // 修改弹出
        ExControl.ControlClick(this.EditAssemblageLsnBtn);

    }

    //单击后删除按钮可用
    private void AssemblageLsnGrid_SelectionChanged(object sender, EventArgs e)
    {
        // Both grids' SelectionChanged events are wired to this handler, so a change on either
        // grid refreshes the buttons on both tabs.
        InitToolButton();
    }


    private void LessonAssemblageMng_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Syncs on close so changes made on this screen reach the client module.
        VC4WinFmApp.TrySynchronizationClientModule();
    }


    private void linkUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // With no argument, isUp keeps its default of true, so this moves the lesson up.
        ChangeSquence();
    }

    private void linkDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ChangeSquence(false);
    }

    /// <summary>
    /// Moves the selected Assemblage lesson one place up (the default) or down.
    /// </summary>
    void ChangeSquence(bool isUp = true)
    {
        // CurrentSelect gives the selected row, and its Value is the lesson to move.
        var current = this.assemblageClassGridViewBind.CurrentSelect.Value;

        if (current != null)
        {
            // GetChangeItem returns the neighbour in the given direction. Getting the same lesson
            // back means it is already at the end, so nothing is saved.
            var change = SequenceHelper.GetChangeItem(current, this.assemblageClassGridViewBind.DataSource.Select(item => item.Value).ToList(), isUp);

            // The swap is saved against the buffered Assemblage list. Only when the save reports
            // success is the grid reloaded and the moved lesson reselected by AutoId.
            if (change.AutoId != current.AutoId &&
                SequenceHelper.UpdateSequence(current, change,
                VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_AtypicalBuf(LessonCombinedKind.Assemblage)).Key == true)
            {
                LoadAssemblageGridView();

                // The reload replaces every row, so the moved lesson is looked up again by AutoId
                // to stay selected at its new position.
                assemblageClassGridViewBind.Current = assemblageClassGridViewBind.DataSource.FirstOrDefault(item => item.AutoId == current.AutoId);
            }
        }
    }

    /// <summary>
    /// Counterpart of ChangeSquence for the Selective tab, using the second binding and the
    /// buffered Selective list.
    /// </summary>
    void ChangeSquence2(bool isUp = true)
    {
        var current = this.assemblageClassGridViewBind2.CurrentSelect.Value;

        if (current != null)
        {
            // Same rule as ChangeSquence, applied to the Selective list.
            var change = SequenceHelper.GetChangeItem(current, this.assemblageClassGridViewBind2.DataSource.Select(item => item.Value).ToList(), isUp);

            if (change.AutoId != current.AutoId &&
                SequenceHelper.UpdateSequence(current, change,
                VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_AtypicalBuf(LessonCombinedKind.Selective)).Key == true)
            {
                // The reload rebuilds both tabs, not only this one.
                LoadAssemblageGridView();

                assemblageClassGridViewBind2.Current = assemblageClassGridViewBind2.DataSource.FirstOrDefault(item => item.AutoId == current.AutoId);
            }
        }
    }

    /// <summary>
    /// Opens the Selective edit dialog without an OldLesson and refreshes both grids when it
    /// closes.
    /// </summary>
    private void btnAdd2_Click(object sender, EventArgs e)
    {
        LessonAssemblageEdit2 lsnEditFm_Assemblage = new LessonAssemblageEdit2();
        lsnEditFm_Assemblage.ShowDialog();
        LoadAssemblageGridView();
        InitToolButton();
    }

    /// <summary>
    /// Edits the current Selective lesson through LessonAssemblageEdit2.
    /// </summary>
    private void btnEdit2_Click(object sender, EventArgs e)
    {
        //编辑
        var theBind = assemblageClassGridViewBind2.Current;
        if (theBind != null)
        {
            LessonAssemblageEdit2 lessonEditFm_Assemblage = new LessonAssemblageEdit2();
            lessonEditFm_Assemblage.OldLesson = theBind.Value;
            lessonEditFm_Assemblage.ShowDialog();

            // Unlike the first tab's edit, nothing reselects the edited lesson by AutoId after
            // this reload.
            LoadAssemblageGridView();

            InitToolButton();
        }
    }

    /// <summary>
    /// Same delete flow as the first tab, applied to the Selective binding.
    /// </summary>
    private void btnDel2_Click(object sender, EventArgs e)
    {
        var theBind = assemblageClassGridViewBind2.Current;
        if (theBind != null
            && VC4WinFmApp.Confirm("确定删除合班班级[" + theBind.SquadNames + "]的[" + theBind.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
        {
            var resultAs = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(theBind.Value);

            if (!resultAs.Key)
                ExUI.ShowErrInfo("删除课程失败！" + resultAs.Text);

            LoadAssemblageGridView();
            InitToolButton();
        }
    }

    private void linkUp2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Calls with the default isUp of true.
        ChangeSquence2();

    }

    private void linkDown2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Passing false makes ChangeSquence2 move the lesson one place down.
        ChangeSquence2(false);
    }

    private void btnClear_Click(object sender, EventArgs e)
    {
        // One confirmation covers the whole list; no prompt is shown for each lesson.
        if (VC4WinFmApp.Confirm("确定要删除合班班级的所有课程吗 ?\r\n"))
        {
            // Deletes go to the lesson store, not to DataSource, so the loop covers the rows shown
            // at confirm time. A failure is reported and the loop goes on with the next lesson.
            // The grid reloads once at the end.
            foreach (var l in assemblageClassGridViewBind.DataSource)
            {
                // Each row's Value is the stored lesson passed to DeleteLesson.
                var resultAs = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(l.Value);

                if (!resultAs.Key)
                    ExUI.ShowErrInfo("删除课程失败！" + resultAs.Text);
            }

            LoadAssemblageGridView();
            InitToolButton();
        }
    }

    /// <summary>
    /// Clears the Selective tab in the same way as btnClear, with the same confirmation text.
    /// </summary>
    private void brnClear2_Click(object sender, EventArgs e)
    {
        if (VC4WinFmApp.Confirm("确定要删除合班班级的所有课程吗 ?\r\n"))
        {
            foreach (var l in assemblageClassGridViewBind2.DataSource)
            {
                var resultAs = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(l.Value);

                if (!resultAs.Key)
                    ExUI.ShowErrInfo("删除课程失败！" + resultAs.Text);
            }

            LoadAssemblageGridView();
            InitToolButton();
        }
    }

    /// <summary>
    /// Standard Form disposal: components are released first, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. A title label is docked at the top and the tab control fills the rest.
    /// Each tab holds a read-only, single-selection, full-row grid that fills the space below a
    /// 50-pixel top panel. That panel carries the add, edit, delete and clear buttons, plus up and
    /// down links anchored bottom-right. The handlers are wired here, and the columns'
    /// DataPropertyName values pick the ViewLesson properties shown in each column.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
        this.labeltop = new Label();
        this.tabControl1 = new TabControl();
        this.tabPage1 = new TabPage();
        this.AssemblageLsnGrid = new ExDataGridView();
        this.序号 = new DataGridViewTextBoxColumn();
        this.学科名称 = new DataGridViewTextBoxColumn();
        this.合班班级 = new DataGridViewTextBoxColumn();
        this.教师 = new DataGridViewTextBoxColumn();
        this.panel1 = new Panel();
        this.panel4 = new Panel();
        this.label2 = new Label();
        this.linkDown = new LinkLabel();
        this.label4 = new Label();
        this.linkUp = new LinkLabel();
        this.DeleteAssemblageLsnBtn = new Button();
        this.EditAssemblageLsnBtn = new Button();
        this.AddAssemblageLsnBtn = new Button();
        this.tabPage2 = new TabPage();
        this.AssemblageLsnGrid2 = new ExDataGridView();
        this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
        this.panel2 = new Panel();
        this.panel3 = new Panel();
        this.label1 = new Label();
        this.linkDown2 = new LinkLabel();
        this.label3 = new Label();
        this.linkUp2 = new LinkLabel();
        this.btnDel2 = new Button();
        this.btnEdit2 = new Button();
        this.btnAdd2 = new Button();
        this.btnClear = new Button();
        this.brnClear2 = new Button();
        this.tabControl1.SuspendLayout();
        this.tabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid)).BeginInit();
        this.panel1.SuspendLayout();
        this.panel4.SuspendLayout();
        this.tabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid2)).BeginInit();
        this.panel2.SuspendLayout();
        this.panel3.SuspendLayout();
        this.SuspendLayout();
        // 
        // labeltop
        // 
        this.labeltop.BackColor = SystemColors.Control;
        this.labeltop.Dock = DockStyle.Top;
        this.labeltop.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.labeltop.Location = new Point(0, 0);
        this.labeltop.Name = StringTable.StringTable.x18ZyIKtY(4530);
        this.labeltop.Size = new Size(947, 30);
        this.labeltop.TabIndex = 18;
        this.labeltop.Text = StringTable.StringTable.x18ZyIKtY(2716);
        this.labeltop.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // tabControl1
        // 
        this.tabControl1.Controls.Add(this.tabPage1);
        this.tabControl1.Controls.Add(this.tabPage2);
        this.tabControl1.Dock = DockStyle.Fill;
        this.tabControl1.Location = new Point(0, 30);
        this.tabControl1.Name = StringTable.StringTable.x18ZyIKtY(1446);
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new Size(947, 400);
        this.tabControl1.TabIndex = 22;
        // 
        // tabPage1
        // 
        this.tabPage1.Controls.Add(this.AssemblageLsnGrid);
        this.tabPage1.Controls.Add(this.panel1);
        this.tabPage1.Location = new Point(4, 22);
        this.tabPage1.Name = StringTable.StringTable.x18ZyIKtY(4550);
        this.tabPage1.Padding = new Padding(3);
        this.tabPage1.Size = new Size(939, 374);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = StringTable.StringTable.x18ZyIKtY(4570);
        this.tabPage1.UseVisualStyleBackColor = true;
        // 
        // AssemblageLsnGrid
        // 
        this.AssemblageLsnGrid.AllowUserToAddRows = false;
        this.AssemblageLsnGrid.AllowUserToDeleteRows = false;
        this.AssemblageLsnGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.AssemblageLsnGrid.BackgroundColor = Color.White;
        this.AssemblageLsnGrid.BorderStyle = BorderStyle.None;
        this.AssemblageLsnGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        this.AssemblageLsnGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = SystemColors.Control;
        dataGridViewCellStyle1.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
        this.AssemblageLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.AssemblageLsnGrid.ColumnHeadersHeight = 40;
        this.AssemblageLsnGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.学科名称,
            this.合班班级,
            this.教师});
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = SystemColors.Window;
        dataGridViewCellStyle2.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
        this.AssemblageLsnGrid.DefaultCellStyle = dataGridViewCellStyle2;
        this.AssemblageLsnGrid.Dock = DockStyle.Fill;
        this.AssemblageLsnGrid.GridColor = SystemColors.ControlDarkDark;
        this.AssemblageLsnGrid.Location = new Point(3, 53);
        this.AssemblageLsnGrid.MultiSelect = false;
        this.AssemblageLsnGrid.Name = StringTable.StringTable.x18ZyIKtY(4584);
        this.AssemblageLsnGrid.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = SystemColors.Control;
        dataGridViewCellStyle3.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
        this.AssemblageLsnGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.AssemblageLsnGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
        this.AssemblageLsnGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        this.AssemblageLsnGrid.RowTemplate.Height = 40;
        this.AssemblageLsnGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.AssemblageLsnGrid.Size = new Size(933, 318);
        this.AssemblageLsnGrid.TabIndex = 11;
        this.AssemblageLsnGrid.SelectionChanged += new EventHandler(this.AssemblageLsnGrid_SelectionChanged);
        this.AssemblageLsnGrid.DoubleClick += new EventHandler(this.AssemblageLsnGrid_DoubleClick);
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = StringTable.StringTable.x18ZyIKtY(2728);
        this.序号.FillWeight = 15F;
        this.序号.HeaderText = StringTable.StringTable.x18ZyIKtY(2752);
        this.序号.Name = StringTable.StringTable.x18ZyIKtY(2752);
        this.序号.ReadOnly = true;
        // 
        // 学科名称
        // 
        this.学科名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.学科名称.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4622);
        this.学科名称.FillWeight = 20F;
        this.学科名称.HeaderText = StringTable.StringTable.x18ZyIKtY(3200);
        this.学科名称.Name = StringTable.StringTable.x18ZyIKtY(3200);
        this.学科名称.ReadOnly = true;
        // 
        // 合班班级
        // 
        this.合班班级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.合班班级.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4650);
        this.合班班级.FillWeight = 30F;
        this.合班班级.HeaderText = StringTable.StringTable.x18ZyIKtY(4674);
        this.合班班级.Name = StringTable.StringTable.x18ZyIKtY(4674);
        this.合班班级.ReadOnly = true;
        // 
        // 教师
        // 
        this.教师.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.教师.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4686);
        this.教师.FillWeight = 20F;
        this.教师.HeaderText = StringTable.StringTable.x18ZyIKtY(1542);
        this.教师.Name = StringTable.StringTable.x18ZyIKtY(1542);
        this.教师.ReadOnly = true;
        // 
        // panel1
        // 
        this.panel1.BackColor = Color.White;
        this.panel1.Controls.Add(this.btnClear);
        this.panel1.Controls.Add(this.panel4);
        this.panel1.Controls.Add(this.DeleteAssemblageLsnBtn);
        this.panel1.Controls.Add(this.EditAssemblageLsnBtn);
        this.panel1.Controls.Add(this.AddAssemblageLsnBtn);
        this.panel1.Dock = DockStyle.Top;
        this.panel1.Location = new Point(3, 3);
        this.panel1.Margin = new Padding(2);
        this.panel1.Name = StringTable.StringTable.x18ZyIKtY(296);
        this.panel1.Size = new Size(933, 50);
        this.panel1.TabIndex = 10;
        // 
        // panel4
        // 
        this.panel4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.panel4.Controls.Add(this.label2);
        this.panel4.Controls.Add(this.linkDown);
        this.panel4.Controls.Add(this.label4);
        this.panel4.Controls.Add(this.linkUp);
        this.panel4.Location = new Point(782, 23);
        this.panel4.Name = StringTable.StringTable.x18ZyIKtY(4714);
        this.panel4.Size = new Size(148, 24);
        this.panel4.TabIndex = 21;
        // 
        // label2
        // 
        this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.label2.AutoSize = true;
        this.label2.ForeColor = SystemColors.ControlDarkDark;
        this.label2.Location = new Point(20, 9);
        this.label2.Name = StringTable.StringTable.x18ZyIKtY(1792);
        this.label2.Size = new Size(35, 12);
        this.label2.TabIndex = 5;
        this.label2.Text = StringTable.StringTable.x18ZyIKtY(2462);
        // 
        // linkDown
        // 
        this.linkDown.ActiveLinkColor = Color.Blue;
        this.linkDown.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.linkDown.AutoSize = true;
        this.linkDown.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkDown.LinkColor = Color.Blue;
        this.linkDown.Location = new Point(103, 9);
        this.linkDown.Name = StringTable.StringTable.x18ZyIKtY(2472);
        this.linkDown.Size = new Size(41, 12);
        this.linkDown.TabIndex = 7;
        this.linkDown.TabStop = true;
        this.linkDown.Text = StringTable.StringTable.x18ZyIKtY(2492);
        this.linkDown.VisitedLinkColor = Color.Blue;
        this.linkDown.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDown_LinkClicked);
        // 
        // label4
        // 
        this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.label4.AutoSize = true;
        this.label4.ForeColor = SystemColors.ControlDarkDark;
        this.label4.Location = new Point(92, 9);
        this.label4.Name = StringTable.StringTable.x18ZyIKtY(3540);
        this.label4.Size = new Size(11, 12);
        this.label4.TabIndex = 6;
        this.label4.Text = StringTable.StringTable.x18ZyIKtY(2502);
        // 
        // linkUp
        // 
        this.linkUp.ActiveLinkColor = Color.Blue;
        this.linkUp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.linkUp.AutoSize = true;
        this.linkUp.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkUp.LinkColor = Color.Blue;
        this.linkUp.Location = new Point(54, 9);
        this.linkUp.Name = StringTable.StringTable.x18ZyIKtY(2508);
        this.linkUp.Size = new Size(41, 12);
        this.linkUp.TabIndex = 7;
        this.linkUp.TabStop = true;
        this.linkUp.Text = StringTable.StringTable.x18ZyIKtY(2524);
        this.linkUp.VisitedLinkColor = Color.Blue;
        this.linkUp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
        // 
        // DeleteAssemblageLsnBtn
        // 
        this.DeleteAssemblageLsnBtn.Location = new Point(228, 12);
        this.DeleteAssemblageLsnBtn.Margin = new Padding(2);
        this.DeleteAssemblageLsnBtn.Name = StringTable.StringTable.x18ZyIKtY(4730);
        this.DeleteAssemblageLsnBtn.Size = new Size(79, 28);
        this.DeleteAssemblageLsnBtn.TabIndex = 6;
        this.DeleteAssemblageLsnBtn.Text = StringTable.StringTable.x18ZyIKtY(2604);
        this.DeleteAssemblageLsnBtn.UseVisualStyleBackColor = true;
        this.DeleteAssemblageLsnBtn.Click += new EventHandler(this.DeleteAssemblageLsnTs_Click);
        // 
        // EditAssemblageLsnBtn
        // 
        this.EditAssemblageLsnBtn.Location = new Point(118, 12);
        this.EditAssemblageLsnBtn.Margin = new Padding(2);
        this.EditAssemblageLsnBtn.Name = StringTable.StringTable.x18ZyIKtY(4778);
        this.EditAssemblageLsnBtn.Size = new Size(79, 28);
        this.EditAssemblageLsnBtn.TabIndex = 7;
        this.EditAssemblageLsnBtn.Text = StringTable.StringTable.x18ZyIKtY(2648);
        this.EditAssemblageLsnBtn.UseVisualStyleBackColor = true;
        this.EditAssemblageLsnBtn.Click += new EventHandler(this.EditAssemblageLsnTs_Click);
        // 
        // AddAssemblageLsnBtn
        // 
        this.AddAssemblageLsnBtn.Location = new Point(7, 12);
        this.AddAssemblageLsnBtn.Margin = new Padding(2);
        this.AddAssemblageLsnBtn.Name = StringTable.StringTable.x18ZyIKtY(4822);
        this.AddAssemblageLsnBtn.Size = new Size(79, 28);
        this.AddAssemblageLsnBtn.TabIndex = 8;
        this.AddAssemblageLsnBtn.Text = StringTable.StringTable.x18ZyIKtY(4864);
        this.AddAssemblageLsnBtn.UseVisualStyleBackColor = true;
        this.AddAssemblageLsnBtn.Click += new EventHandler(this.AddAssemblageLsnTs_Click);
        // 
        // tabPage2
        // 
        this.tabPage2.Controls.Add(this.AssemblageLsnGrid2);
        this.tabPage2.Controls.Add(this.panel2);
        this.tabPage2.Location = new Point(4, 22);
        this.tabPage2.Name = StringTable.StringTable.x18ZyIKtY(4876);
        this.tabPage2.Padding = new Padding(3);
        this.tabPage2.Size = new Size(939, 374);
        this.tabPage2.TabIndex = 1;
        this.tabPage2.Text = StringTable.StringTable.x18ZyIKtY(4896);
        this.tabPage2.UseVisualStyleBackColor = true;
        // 
        // AssemblageLsnGrid2
        // 
        this.AssemblageLsnGrid2.AllowUserToAddRows = false;
        this.AssemblageLsnGrid2.AllowUserToDeleteRows = false;
        this.AssemblageLsnGrid2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.AssemblageLsnGrid2.BackgroundColor = Color.White;
        this.AssemblageLsnGrid2.BorderStyle = BorderStyle.None;
        this.AssemblageLsnGrid2.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        this.AssemblageLsnGrid2.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle5.BackColor = SystemColors.Control;
        dataGridViewCellStyle5.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        dataGridViewCellStyle5.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle5.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
        this.AssemblageLsnGrid2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
        this.AssemblageLsnGrid2.ColumnHeadersHeight = 40;
        this.AssemblageLsnGrid2.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
        dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle6.BackColor = SystemColors.Window;
        dataGridViewCellStyle6.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle6.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle6.WrapMode = DataGridViewTriState.False;
        this.AssemblageLsnGrid2.DefaultCellStyle = dataGridViewCellStyle6;
        this.AssemblageLsnGrid2.Dock = DockStyle.Fill;
        this.AssemblageLsnGrid2.GridColor = SystemColors.ControlDarkDark;
        this.AssemblageLsnGrid2.Location = new Point(3, 53);
        this.AssemblageLsnGrid2.MultiSelect = false;
        this.AssemblageLsnGrid2.Name = StringTable.StringTable.x18ZyIKtY(4910);
        this.AssemblageLsnGrid2.ReadOnly = true;
        dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle7.BackColor = SystemColors.Control;
        dataGridViewCellStyle7.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle7.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle7.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
        this.AssemblageLsnGrid2.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
        this.AssemblageLsnGrid2.RowHeadersVisible = false;
        dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle8.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
        dataGridViewCellStyle8.SelectionBackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
        this.AssemblageLsnGrid2.RowsDefaultCellStyle = dataGridViewCellStyle8;
        this.AssemblageLsnGrid2.RowTemplate.Height = 40;
        this.AssemblageLsnGrid2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.AssemblageLsnGrid2.Size = new Size(933, 318);
        this.AssemblageLsnGrid2.TabIndex = 13;
        this.AssemblageLsnGrid2.SelectionChanged += new EventHandler(this.AssemblageLsnGrid_SelectionChanged);
        // 
        // dataGridViewTextBoxColumn1
        // 
        this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn1.DataPropertyName = StringTable.StringTable.x18ZyIKtY(2728);
        this.dataGridViewTextBoxColumn1.FillWeight = 15F;
        this.dataGridViewTextBoxColumn1.HeaderText = StringTable.StringTable.x18ZyIKtY(2752);
        this.dataGridViewTextBoxColumn1.Name = StringTable.StringTable.x18ZyIKtY(4950);
        this.dataGridViewTextBoxColumn1.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn2
        // 
        this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn2.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4622);
        this.dataGridViewTextBoxColumn2.FillWeight = 20F;
        this.dataGridViewTextBoxColumn2.HeaderText = StringTable.StringTable.x18ZyIKtY(3200);
        this.dataGridViewTextBoxColumn2.Name = StringTable.StringTable.x18ZyIKtY(5006);
        this.dataGridViewTextBoxColumn2.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn3
        // 
        this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn3.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4650);
        this.dataGridViewTextBoxColumn3.FillWeight = 30F;
        this.dataGridViewTextBoxColumn3.HeaderText = StringTable.StringTable.x18ZyIKtY(4674);
        this.dataGridViewTextBoxColumn3.Name = StringTable.StringTable.x18ZyIKtY(5062);
        this.dataGridViewTextBoxColumn3.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn4
        // 
        this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn4.DataPropertyName = StringTable.StringTable.x18ZyIKtY(4686);
        this.dataGridViewTextBoxColumn4.FillWeight = 20F;
        this.dataGridViewTextBoxColumn4.HeaderText = StringTable.StringTable.x18ZyIKtY(1542);
        this.dataGridViewTextBoxColumn4.Name = StringTable.StringTable.x18ZyIKtY(5118);
        this.dataGridViewTextBoxColumn4.ReadOnly = true;
        // 
        // panel2
        // 
        this.panel2.BackColor = Color.White;
        this.panel2.Controls.Add(this.brnClear2);
        this.panel2.Controls.Add(this.panel3);
        this.panel2.Controls.Add(this.btnDel2);
        this.panel2.Controls.Add(this.btnEdit2);
        this.panel2.Controls.Add(this.btnAdd2);
        this.panel2.Dock = DockStyle.Top;
        this.panel2.Location = new Point(3, 3);
        this.panel2.Margin = new Padding(2);
        this.panel2.Name = StringTable.StringTable.x18ZyIKtY(556);
        this.panel2.Size = new Size(933, 50);
        this.panel2.TabIndex = 12;
        // 
        // panel3
        // 
        this.panel3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.panel3.Controls.Add(this.label1);
        this.panel3.Controls.Add(this.linkDown2);
        this.panel3.Controls.Add(this.label3);
        this.panel3.Controls.Add(this.linkUp2);
        this.panel3.Location = new Point(782, 23);
        this.panel3.Name = StringTable.StringTable.x18ZyIKtY(5174);
        this.panel3.Size = new Size(148, 24);
        this.panel3.TabIndex = 21;
        // 
        // label1
        // 
        this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.label1.AutoSize = true;
        this.label1.ForeColor = SystemColors.ControlDarkDark;
        this.label1.Location = new Point(20, 9);
        this.label1.Name = StringTable.StringTable.x18ZyIKtY(774);
        this.label1.Size = new Size(35, 12);
        this.label1.TabIndex = 5;
        this.label1.Text = StringTable.StringTable.x18ZyIKtY(2462);
        // 
        // linkDown2
        // 
        this.linkDown2.ActiveLinkColor = Color.Blue;
        this.linkDown2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.linkDown2.AutoSize = true;
        this.linkDown2.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkDown2.LinkColor = Color.Blue;
        this.linkDown2.Location = new Point(103, 9);
        this.linkDown2.Name = StringTable.StringTable.x18ZyIKtY(5190);
        this.linkDown2.Size = new Size(41, 12);
        this.linkDown2.TabIndex = 7;
        this.linkDown2.TabStop = true;
        this.linkDown2.Text = StringTable.StringTable.x18ZyIKtY(2492);
        this.linkDown2.VisitedLinkColor = Color.Blue;
        this.linkDown2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDown2_LinkClicked);
        // 
        // label3
        // 
        this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.label3.AutoSize = true;
        this.label3.ForeColor = SystemColors.ControlDarkDark;
        this.label3.Location = new Point(92, 9);
        this.label3.Name = StringTable.StringTable.x18ZyIKtY(3608);
        this.label3.Size = new Size(11, 12);
        this.label3.TabIndex = 6;
        this.label3.Text = StringTable.StringTable.x18ZyIKtY(2502);
        // 
        // linkUp2
        // 
        this.linkUp2.ActiveLinkColor = Color.Blue;
        this.linkUp2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.linkUp2.AutoSize = true;
        this.linkUp2.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkUp2.LinkColor = Color.Blue;
        this.linkUp2.Location = new Point(54, 9);
        this.linkUp2.Name = StringTable.StringTable.x18ZyIKtY(5212);
        this.linkUp2.Size = new Size(41, 12);
        this.linkUp2.TabIndex = 7;
        this.linkUp2.TabStop = true;
        this.linkUp2.Text = StringTable.StringTable.x18ZyIKtY(2524);
        this.linkUp2.VisitedLinkColor = Color.Blue;
        this.linkUp2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkUp2_LinkClicked);
        // 
        // btnDel2
        // 
        this.btnDel2.Location = new Point(228, 12);
        this.btnDel2.Margin = new Padding(2);
        this.btnDel2.Name = StringTable.StringTable.x18ZyIKtY(5230);
        this.btnDel2.Size = new Size(79, 28);
        this.btnDel2.TabIndex = 6;
        this.btnDel2.Text = StringTable.StringTable.x18ZyIKtY(2604);
        this.btnDel2.UseVisualStyleBackColor = true;
        this.btnDel2.Click += new EventHandler(this.btnDel2_Click);
        // 
        // btnEdit2
        // 
        this.btnEdit2.Location = new Point(118, 12);
        this.btnEdit2.Margin = new Padding(2);
        this.btnEdit2.Name = StringTable.StringTable.x18ZyIKtY(5248);
        this.btnEdit2.Size = new Size(79, 28);
        this.btnEdit2.TabIndex = 7;
        this.btnEdit2.Text = StringTable.StringTable.x18ZyIKtY(2648);
        this.btnEdit2.UseVisualStyleBackColor = true;
        this.btnEdit2.Click += new EventHandler(this.btnEdit2_Click);
        // 
        // btnAdd2
        // 
        this.btnAdd2.Location = new Point(7, 12);
        this.btnAdd2.Margin = new Padding(2);
        this.btnAdd2.Name = StringTable.StringTable.x18ZyIKtY(5268);
        this.btnAdd2.Size = new Size(80, 28);
        this.btnAdd2.TabIndex = 8;
        this.btnAdd2.Text = StringTable.StringTable.x18ZyIKtY(4864);
        this.btnAdd2.UseVisualStyleBackColor = true;
        this.btnAdd2.Click += new EventHandler(this.btnAdd2_Click);
        // 
        // btnClear
        // 
        this.btnClear.Location = new Point(347, 12);
        this.btnClear.Margin = new Padding(2);
        this.btnClear.Name = StringTable.StringTable.x18ZyIKtY(5286);
        this.btnClear.Size = new Size(79, 28);
        this.btnClear.TabIndex = 22;
        this.btnClear.Text = StringTable.StringTable.x18ZyIKtY(5306);
        this.btnClear.UseVisualStyleBackColor = true;
        this.btnClear.Click += new EventHandler(this.btnClear_Click);
        // 
        // brnClear2
        // 
        this.brnClear2.Location = new Point(347, 12);
        this.brnClear2.Margin = new Padding(2);
        this.brnClear2.Name = StringTable.StringTable.x18ZyIKtY(5314);
        this.brnClear2.Size = new Size(79, 28);
        this.brnClear2.TabIndex = 23;
        this.brnClear2.Text = StringTable.StringTable.x18ZyIKtY(5306);
        this.brnClear2.UseVisualStyleBackColor = true;
        this.brnClear2.Click += new EventHandler(this.brnClear2_Click);
        // 
        // LessonAssemblageMng
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(947, 430);
        this.Controls.Add(this.tabControl1);
        this.Controls.Add(this.labeltop);
        this.Margin = new Padding(2);
        this.Name = "LessonAssemblageMng";
        this.Text = StringTable.StringTable.x18ZyIKtY(5336);
        this.FormClosing += new FormClosingEventHandler(this.LessonAssemblageMng_FormClosing);
        this.Load += new EventHandler(this.LessonAssemblageMng_Load);
        this.tabControl1.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel4.ResumeLayout(false);
        this.panel4.PerformLayout();
        this.tabPage2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid2)).EndInit();
        this.panel2.ResumeLayout(false);
        this.panel3.ResumeLayout(false);
        this.panel3.PerformLayout();
        this.ResumeLayout(false);
    }
}
