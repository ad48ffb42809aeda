/*
 * Shows lesson rule analysis results for a chosen set of classes in a read-only grid, with export
 * to an Excel file and a per-row detail dialog. On Load, RefreshData fetches the rules for the
 * classes set through SetSquads, sorts them by result, keeps them in the rules field and binds a
 * DataTable whose first column is each rule's 1-based position in that list. ViewDetailsTs_Click,
 * which the grid's double-click also triggers, maps that position back into the stored list.
 * CellPainting colours the result column by matching its text, and ExportTs_Click writes whatever
 * table the grid is bound to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.CompilerServices;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;

/// <summary>
/// Lists each lesson's rule analysis result in a read-only grid; GetSquads and SetSquads hold the
/// classes to limit the analysis to, and must be set before the form loads.
/// </summary>
internal class LessonAbsRuleAnalysisFm : Form
{
    private ToolTip toolTip1;
    protected System.Windows.Forms.ToolStrip MainTs;
    private ToolStripButton ViewDetailsTs;
    private ExDataGridView LessonAbsRuleGrid;
    private ToolStripButton ExportTs;
    private ToolStripSeparator toolStripSeparator1;
    private Panel panel1;
    private Button OkBtn;
    private Label IsApplicationTestingLab;
    /// <summary>
    /// Classes chosen by the caller; RefreshData turns null or an empty list into a null filter.
    /// </summary>
    private IList<EnVCSquad> squads;
    /// <summary>
    /// Rules in the order the grid rows were built; a row's first cell minus one is the index into
    /// this list, so it must not be replaced without rebinding the grid.
    /// </summary>
    private IList<DtLessonAbsRule> rules;
    private IContainer components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LessonAbsRuleAnalysisFm()
    {
        // Creates and lays out the controls and wires the Load, click, double-click and
        // cell-painting handlers.
        InitializeComponent();
        // Columns come from the DataTable built in RefreshData, so each column header is that
        // table's column name.
        LessonAbsRuleGrid.AutoGenerateColumns = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IList<EnVCSquad> GetSquads()
    {
        return this.squads;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSquads(IList<EnVCSquad> squads)
    {
        this.squads = squads;
    }

    /// <summary>
    /// A later change of squads does not refill the grid, because RefreshData only runs here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LessonAbsRuleAnalysisFm_Load(object sender, EventArgs e)
    {
        this.RefreshData();
        // Called after the grid is filled, so the saved window state is applied to a populated
        // form.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IList<DtLessonAbsRule> GetRules()
    {
        return this.rules;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetRules(IList<DtLessonAbsRule> rules)
    {
        this.rules = rules;
    }

    /// <summary>
    /// A set of class AutoId values (or null) goes to GetLessonAbsRules, and the result list is
    /// reordered by AnalysisResult and stored. Each rule then becomes one row, built from the rule
    /// itself and the lesson view returned by ViewBuilder.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshData()
    {
        // An empty or absent class selection passes null, analysing lessons for all classes rather
        // than for none.
        RBTreeSet20<long> treeSet = this.GetSquads() == null
            || this.GetSquads().Count == 0 ? null
                : this.GetSquads().ToRBTreeSet(vs => vs.AutoId);
        this.SetRules(VC4WinFmApp.SolutionEngine.scheduleMngImpl
            .GetLessonAbsRules(treeSet));
        // Rules are sorted by analysis result before the rows are built, and the row number given
        // below depends on this final order.
        this.SetRules(TelriRio2.ToList(TelriRio2.OrderBy(this.GetRules(),
            r => r.AnalysisResult)));

        DataTable data = new DataTable("分析课时规则");
        data.Columns.Add(new DataColumn("序号", typeof(long)));
        data.Columns.Add(new DataColumn("分析结果", typeof(string)));
        data.Columns.Add(new DataColumn("单课时数", typeof(int)));
        data.Columns.Add(new DataColumn("单课时容量", typeof(int)));
        data.Columns.Add(new DataColumn("连排时数", typeof(int)));
        data.Columns.Add(new DataColumn("连排课时容量", typeof(int)));
        data.Columns.Add(new DataColumn("课时类别", typeof(string)));
        data.Columns.Add(new DataColumn("年级", typeof(string)));
        data.Columns.Add(new DataColumn("班级/专业", typeof(string)));
        data.Columns.Add(new DataColumn("学科", typeof(string)));
        data.Columns.Add(new DataColumn("教师", typeof(string)));
        data.Columns.Add(new DataColumn("教室", typeof(string)));

        VcTimeIndexConverter converter = new VcTimeIndexConverter(VC4WinFmApp
            .SolutionEngine.Solution, 17);
        VcSolution solution
            = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
        int num = 1;
        foreach (DtLessonAbsRule lsnRule in this.GetRules())
        {
            ViewLesson viewLsn = ViewBuilder.GetLessonView(lsnRule.Lesson);
            // Each index below fills the column added at the same position above, so a new column
            // needs both an Add and a matching index here.
            object[] objArray = new object[data.Columns.Count];
            // Row number starts at 1 so that zero can mean "no row" in ViewDetailsTs_Click; the
            // detail view subtracts 1 to index back into the rules list.
            objArray[0] = num++;
            objArray[1] = lsnRule.AnalysisResult.GetDescription();
            // Act counts come from the lesson view while the capacities come from the rule, so
            // each row pairs the lesson's figures with the rule's capacity values.
            objArray[2] = viewLsn.LessonActCount;
            objArray[3] = lsnRule.LsnActCapacity;
            objArray[4] = viewLsn.DblLessonActCount;
            objArray[5] = lsnRule.DblLsnActCapacity;
            objArray[6] = viewLsn.CombinedKind;
            objArray[7] = viewLsn.GradeName;
            objArray[8] = viewLsn.SquadNames;
            objArray[9] = viewLsn.SubjectNames;
            objArray[10] = viewLsn.TeacherNames;
            objArray[11] = viewLsn.ClassroomNames;

            data.Rows.Add(objArray);
        }

        // With AutoGenerateColumns on, each generated column gets its table column's name as
        // DataPropertyName, which is what CellPainting compares against.
        LessonAbsRuleGrid.DataSource = data;
    }

    /// <summary>
    /// Asks for a target .xls path, suggesting the solution name plus a fixed suffix in the
    /// schedule output folder, then writes the bound table as Excel bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExportTs_Click(object sender, EventArgs e)
    {
        string empty = VC4WinFmApp.SolutionEngine.Solution.Name;
        // A null or empty name skips the replacement, leaving the suggested name as just the
        // suffix.
        if (!string.IsNullOrEmpty(empty))
        {
            // Dots in the solution name are replaced so the suggested file name keeps a single
            // extension, e.g. "a.b" becomes "a_b-分析课时规则".
            empty = empty.Replace('.', '_');
        }
        string fileName = ExFileDialog.GetSaveFileName("Excel文件|*.xls",
            empty + "-分析课时规则", VC4WinFmApp.Path_ScheduleOutput);
        // An empty or null path skips the export entirely.
        if (!string.IsNullOrEmpty(fileName))
        {
            BindToExcelImpl cvt = new BindToExcelImpl();
            // The export reads the grid's bound table, so it writes exactly the rows and column
            // headers shown on screen.
            byte[] buffer = cvt.DataTableToExcel(LessonAbsRuleGrid.DataSource
                as DataTable).ToArray();
            try
            {
                // FileMode.Create overwrites an existing file of the same name.
                FileStream stream = new FileStream(fileName,
                    FileMode.Create);
                stream.Write(buffer, 0, buffer.Length);
                stream.Close();
                ExUI.ShowInfo("Excel文件输出成功!路径：" + fileName);
            }
            catch (Exception ex)
            {
                ExUI.ShowErrInfo("二进制文件输出失败!原因：" + ExDbg
                    .GetExceptionInfo(ex));
            }
        }
    }

    /// <summary>
    /// Opens the detail dialog for the selected row by reading its first cell; for example, a cell
    /// holding 3 opens the dialog on the rules list's element at index 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ViewDetailsTs_Click(object sender, EventArgs e)
    {
        // CurrentRow is null when the grid has no rows, which leaves obj null and skips the
        // dialog.
        object obj = LessonAbsRuleGrid.CurrentRow == null ? null
            : LessonAbsRuleGrid.CurrentRow.Cells[0].Value;
        if (obj != null)
        {
            int rowIndex = ExConvert.TryToInt32(obj, 0);
            // A value that cannot be read as a number yields 0 and opens nothing.
            if (rowIndex != 0)
            {
                LessonAbsRuleDetailsFm zm1 = new LessonAbsRuleDetailsFm();
                // The "序号" cell is the 1-based position in the sorted rules list, so the grid must
                // keep rule order (sorting the grid by a column would pick the wrong rule here).
                zm1.SetRule(GetRules()[rowIndex - 1]);
                // Shown modally, so this form waits until the detail dialog is closed.
                zm1.ShowDialog();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LessonAbsRuleGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-clicking reuses the view button's handler so both paths open the same detail
        // dialog.
        ExControl.ControlClick(ViewDetailsTs);
    }

    /// <summary>
    /// Runs for every cell being painted; only body cells of the result column change, and only
    /// their background colour before the default painting.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LessonAbsRuleGrid_CellPainting(object sender,
        DataGridViewCellPaintingEventArgs e)
    {
        // Negative indexes are header cells, which carry no result value.
        if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
            LessonAbsRuleGrid.Columns[e.ColumnIndex].DataPropertyName == "分析结果")
        {
            object value = LessonAbsRuleGrid.Rows[e.RowIndex].Cells[e
                .ColumnIndex].Value;
            // A null or non-string value gives a null string and leaves the cell's default colour.
            string strValue = value as string;
            if (!string.IsNullOrEmpty(strValue))
            {
                AbsRule rule = AbsRule.Common;
                // Colouring matches the displayed description text, so these strings must stay
                // identical to what RefreshData writes into the "分析结果" column.
                if (strValue == RuleAnalysisResult.Impossibly.GetDescription())
                {
                    // For example, a row whose result text equals Impossibly's description gets
                    // the Estop colour.
                    rule = AbsRule.Estop;
                }
                else if (strValue == RuleAnalysisResult.Difficult
                        .GetDescription()
                    || strValue == RuleAnalysisResult.Common
                        .GetDescription()
                    || strValue == RuleAnalysisResult.Flexible
                        .GetDescription())
                {
                    // The three softer outcomes share one colour; any other description keeps
                    // AbsRule.Common.
                    rule = AbsRule.Ill;
                }

                // The chosen rule is turned into a colour through the shared colour configuration,
                // so rows with the same result share a background.
                e.CellStyle.BackColor = VC4WinFmApp.ColorCfg.RuleToColor(rule);
            }
        }
    }

    /// <summary>
    /// Disposes the component container, which owns the tooltip, then the base form and its
    /// controls.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets fixed fonts, row heights and centred alignment for the grid, and docks the toolbar at
    /// the top and the button panel at the bottom around it. It also makes OkBtn close a modal form
    /// with DialogResult.OK.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
        this.components = new Container();
        DataGridViewCellStyle style = new DataGridViewCellStyle();
        DataGridViewCellStyle style2 = new DataGridViewCellStyle();
        DataGridViewCellStyle style3 = new DataGridViewCellStyle();
        DataGridViewCellStyle style4 = new DataGridViewCellStyle();
        this.toolTip1 = new ToolTip(this.components);
        this.MainTs = new System.Windows.Forms.ToolStrip();
        this.ExportTs = new ToolStripButton();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.ViewDetailsTs = new ToolStripButton();
        this.LessonAbsRuleGrid = new ExDataGridView();
        this.panel1 = new Panel();
        this.IsApplicationTestingLab = new Label();
        this.OkBtn = new Button();
        this.MainTs.SuspendLayout();
        ((ISupportInitialize)this.LessonAbsRuleGrid).BeginInit();
        this.panel1.SuspendLayout();
        base.SuspendLayout();
        ToolStripItem[] items = new ToolStripItem[] { this.ExportTs, this.toolStripSeparator1, this.ViewDetailsTs };
        this.MainTs.Items.AddRange(items);
        this.MainTs.Location = new Point(0, 0);
        this.MainTs.Name = "MainTs";
        this.MainTs.Size = new Size(0x250, 0x19);
        this.MainTs.TabIndex = 0x33;
        this.MainTs.Text = "MainTs";
        this.ExportTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.ExportTs.ImageTransparentColor = Color.Magenta;
        this.ExportTs.Name = "ExportTs";
        this.ExportTs.Size = new Size(0x41, 0x16);
        this.ExportTs.Text = "  输出(&P)  ";
        this.ExportTs.Click += new EventHandler(this.ExportTs_Click);
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new Size(6, 0x19);
        this.ViewDetailsTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.ViewDetailsTs.ImageTransparentColor = Color.Magenta;
        this.ViewDetailsTs.Name = "ViewDetailsTs";
        this.ViewDetailsTs.Size = new Size(60, 0x16);
        this.ViewDetailsTs.Text = "查看(&V)  ";
        this.ViewDetailsTs.Click += new EventHandler(this.ViewDetailsTs_Click);
        this.LessonAbsRuleGrid.AllowUserToAddRows = false;
        this.LessonAbsRuleGrid.AllowUserToDeleteRows = false;
        this.LessonAbsRuleGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.LessonAbsRuleGrid.BackgroundColor = Color.White;
        this.LessonAbsRuleGrid.BorderStyle = BorderStyle.None;
        this.LessonAbsRuleGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        this.LessonAbsRuleGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        style.BackColor = SystemColors.Control;
        style.Font = new Font("宋体", 12f);
        style.ForeColor = SystemColors.WindowText;
        style.SelectionBackColor = SystemColors.ActiveCaption;
        style.SelectionForeColor = SystemColors.Desktop;
        style.WrapMode = DataGridViewTriState.True;
        this.LessonAbsRuleGrid.ColumnHeadersDefaultCellStyle = style;
        this.LessonAbsRuleGrid.ColumnHeadersHeight = 40;
        style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
        style2.BackColor = SystemColors.Window;
        style2.Font = new Font("宋体", 10.5f);
        style2.ForeColor = SystemColors.ControlText;
        style2.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
        style2.SelectionForeColor = SystemColors.Desktop;
        style2.WrapMode = DataGridViewTriState.False;
        this.LessonAbsRuleGrid.DefaultCellStyle = style2;
        this.LessonAbsRuleGrid.Dock = DockStyle.Fill;
        this.LessonAbsRuleGrid.GridColor = SystemColors.ControlDarkDark;
        this.LessonAbsRuleGrid.Location = new Point(0, 0x19);
        this.LessonAbsRuleGrid.MultiSelect = false;
        this.LessonAbsRuleGrid.Name = "LessonAbsRuleGrid";
        this.LessonAbsRuleGrid.ReadOnly = true;
        style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
        style3.BackColor = SystemColors.Control;
        style3.Font = new Font("宋体", 10.5f);
        style3.ForeColor = SystemColors.WindowText;
        style3.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
        style3.SelectionForeColor = SystemColors.Desktop;
        style3.WrapMode = DataGridViewTriState.True;
        this.LessonAbsRuleGrid.RowHeadersDefaultCellStyle = style3;
        this.LessonAbsRuleGrid.RowHeadersVisible = false;
        style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
        style4.Font = new Font("宋体", 10.5f);
        style4.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
        style4.WrapMode = DataGridViewTriState.True;
        this.LessonAbsRuleGrid.RowsDefaultCellStyle = style4;
        this.LessonAbsRuleGrid.RowTemplate.Height = 40;
        this.LessonAbsRuleGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.LessonAbsRuleGrid.Size = new Size(0x250, 0x11b);
        this.LessonAbsRuleGrid.TabIndex = 0x34;
        this.LessonAbsRuleGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.LessonAbsRuleGrid_CellPainting);
        this.LessonAbsRuleGrid.DoubleClick += new EventHandler(this.LessonAbsRuleGrid_DoubleClick);
        this.panel1.Controls.Add(this.IsApplicationTestingLab);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 0x134);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new Padding(3);
        this.panel1.Size = new Size(0x250, 0x41);
        this.panel1.TabIndex = 0x35;
        this.IsApplicationTestingLab.Dock = DockStyle.Left;
        this.IsApplicationTestingLab.Font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
        this.IsApplicationTestingLab.ForeColor = Color.Red;
        this.IsApplicationTestingLab.Location = new Point(3, 3);
        this.IsApplicationTestingLab.Name = "IsApplicationTestingLab";
        this.IsApplicationTestingLab.Size = new Size(0x1bd, 0x3b);
        this.IsApplicationTestingLab.TabIndex = 0x70;
        this.IsApplicationTestingLab.Text = "版权所有：zenrolix";
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(0x1ef, 0x17);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(0x4b, 0x17);
        this.OkBtn.TabIndex = 0;
        this.OkBtn.Text = "确定(&O)";
        this.OkBtn.UseVisualStyleBackColor = true;
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x250, 0x175);
        base.Controls.Add(this.LessonAbsRuleGrid);
        base.Controls.Add(this.MainTs);
        base.Controls.Add(this.panel1);
        base.MinimizeBox = false;
        this.MinimumSize = new Size(600, 400);
        base.Name = "LessonAbsRuleAnalysisFm";
        this.Text = "分析课时规则";
        base.Load += new EventHandler(this.LessonAbsRuleAnalysisFm_Load);
        this.MainTs.ResumeLayout(false);
        this.MainTs.PerformLayout();
        ((ISupportInitialize)this.LessonAbsRuleGrid).EndInit();
        this.panel1.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
