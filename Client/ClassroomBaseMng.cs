/*
 * Shows the classroom list from AreaAndClassroomMng in a grid and runs add, edit, delete, reorder,
 * import and export against it. Load creates the grid binding, then LoadClassroomGridView fetches
 * the list, passes it through ReSequence and binds it. Each change goes through a dialog or the
 * business layer and is followed by a full reload, with InitToolButton re-deriving button states
 * from the selection. Reloads replace the row objects, so edits and moves find their row again by
 * AutoId. Closing the form asks the client to synchronize.
 */
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

/// <summary>
/// Lists classrooms and lets staff add, edit, delete, reorder, import and export them.
/// </summary>
public class ClassroomBaseMng : Form
{
    /// <summary>
    /// Stays null until the Load handler creates it, so LoadClassroomGridView, which is public,
    /// throws a NullReferenceException if called before Load.
    /// </summary>
    private IGridViewBind<EnVCClassroom> classRoomGridViewBind;

    private IContainer components;
    private Panel panel1;
    private Button btnExport;
    private Button ClassroomDeleteBtn;
    private Button ClassroomEditBtn;
    private Button ClassroomAddBtn;
    private ExDataGridView ClassroomGrid;
    private Label label14;
    private Panel panel2;
    private Label label1;
    private LinkLabel linkDown;
    private Label label2;
    private LinkLabel linkUp;
    private Button btnImpExcel;
    private DataGridViewTextBoxColumn 序号;
    private DataGridViewTextBoxColumn 名称;
    private DataGridViewTextBoxColumn 类型;
    private DataGridViewTextBoxColumn 容纳班级数;

    public ClassroomBaseMng()
    {
        InitializeComponent();
    }

    private void ClassroomAddTs_Click(object sender, EventArgs e)
    {
        ClassroomEditFm editForm = new ClassroomEditFm();
        editForm.BaseForm = this;
        editForm.ShowDialog();
        // Reloads whatever the dialog returned, so a cancelled add still refreshes the grid.
        LoadClassroomGridView();
        InitToolButton();
    }

    private void ClassroomEditTs_Click(object sender, EventArgs e)
    {
        ClassroomEditFm classroomEditFm = new ClassroomEditFm();
        classroomEditFm.BaseForm = this;
        classroomEditFm.SetOldClassroom(classRoomGridViewBind.Current);
        
        // Only an OK result reloads; on cancel the grid and its selection stay as they were.
        if (classroomEditFm.ShowDialog() == DialogResult.OK)
        {
            LoadClassroomGridView();
            // The reload creates new row objects, so the edited classroom is found again by AutoId
            // to keep it selected.
            classRoomGridViewBind.Current = TelriRio2.FirstOrDefault(classRoomGridViewBind.DataSource, item =>
                item.AutoId == classroomEditFm.GetOldClassroom().AutoId);
        }
        InitToolButton();
    }

    private void ClassroomDeleteTs_Click(object sender, EventArgs e)
    {
        // Joins the names of every selected classroom into one string for the confirmation prompt.
        string singleScheduleNames = ViewEntityHelper.GetAllName(classRoomGridViewBind.SelectedObjects);

        if (VC4WinFmApp.Confirm("确定要删除" + singleScheduleNames + VC4WinFmApp.ProgrameConfirmStr)) 
        {
            // Each classroom is deleted on its own, and a failure only reports an error, so the
            // rest are still tried. The grid is reloaded afterwards either way, showing any
            // partial result.
            foreach (EnVCClassroom classRoom in classRoomGridViewBind.SelectedObjects)
            {
                // Key reports success and Text carries the failure reason shown to the user.
                KeyText<Boolean> ret = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.DeleteClassroom(classRoom);
                if (!ret.Key) 
                {
                    ExUI.ShowErrInfo("删除教室失败," + ret.Text);
                }
            }
            LoadClassroomGridView();
            InitToolButton();
        }
    }

    private void ClassroomGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-click reuses the edit button's click path rather than calling the edit handler
        // directly.
        ExControl.ControlClick(ClassroomEditBtn);
    }

    private void ClassroomGrid_SelectionChanged(object sender, EventArgs e)
    {
        // Keeps the button states matched to the selection as it changes.
        InitToolButton();
    }

    private void ClassroomBaseMng_Load(object sender, EventArgs e)
    {
        // The binding must exist before LoadClassroomGridView runs, because that method binds
        // through it.
        classRoomGridViewBind = new GridViewBind<EnVCClassroom>(ClassroomGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        LoadClassroomGridView();

        // Resellers may not import or export classrooms.
        if (AgencyInfo.IsSeller)
        {
            // InitToolButton never touches these two buttons, so once disabled here they stay
            // disabled for the life of the form.
            btnExport.Enabled = false;
            btnImpExcel.Enabled = false;
        }
    }

    private void InitToolButton()
    {
        // Edit, delete and both move links need a selected row, so they all share one enabled
        // state.
        this.ClassroomEditBtn.Enabled = this.classRoomGridViewBind.HasSelected;
        this.ClassroomDeleteBtn.Enabled = this.ClassroomEditBtn.Enabled;
        this.linkDown.Enabled = this.ClassroomEditBtn.Enabled;
        this.linkUp.Enabled = this.ClassroomEditBtn.Enabled;
    }

	public void LoadClassroomGridView()
	{
        IList<EnVCClassroom> lsClassEntitys = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom();
        // The 序号 column binds to the ReSequence property of each row.
        classRoomGridViewBind.Binding(lsClassEntitys.ReSequence());
	}

    private void ClassroomBaseMng_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Runs on every close, whether or not anything was changed.
        VC4WinFmApp.TrySynchronizationClientModule();
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        string solName = VC4WinFmApp.SolutionEngine.Solution.Name;
        // Replace would throw on a null name, hence the check; a name such as "Term1.2" becomes
        // "Term1_2", leaving the extension as the only dot in the suggested file name.
        if (!string.IsNullOrEmpty(solName))
            solName = solName.Replace('.','_');
        string fullFileName = ExFileDialog.GetSaveFileName("导出教师基础数据", solName + "_教师数据.xls", VC4WinFmApp.Path_ScheduleOutput);
        // Nothing is exported when no file name comes back from the dialog.
        if (!string.IsNullOrEmpty(fullFileName))
        {
            // Exports the bound list in the order the grid shows.
            IList<EnVCClassroom> classrooms = this.classRoomGridViewBind.DataSource;
            TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl ExportExcel = new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl();
            KeyText<Boolean> ret = ExportExcel.ExportPlane(fullFileName, classrooms, true);
            if (ret.Key)
            {
                ExUI.ShowInfo("成功生成了报表文件." + fullFileName);
            }
            else
            {
                ExUI.ShowErrInfo("生成报表文件失败," + ret.Text);
            }
        }

    }

    private void linkUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ChangeSquence();
    }
    private void linkDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ChangeSquence(false);
    }
    /// <summary>
    /// isUp defaults to true, so linkUp calls this with no argument and linkDown passes false.
    /// </summary>
    private void ChangeSquence(bool isUp = true)
    {
        EnVCClassroom current = this.classRoomGridViewBind.CurrentSelect;
        // With no selected row the click does nothing.
        if (current != null)
        {
            // Picks the neighbour of current in the bound list, above it when isUp is true and
            // below it otherwise.
            EnVCClassroom targetClassroom = current.GetChangeItem(classRoomGridViewBind.DataSource, isUp);
            // A target with the same AutoId means there is no neighbour to swap with, so nothing
            // is updated.
            if (targetClassroom.AutoId != current.AutoId)
            {
                // The swap is applied against the full buffered classroom list rather than the
                // grid's bound list.
                if (SequenceHelper.UpdateSequence(current, targetClassroom, VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroomBuf()).Key)
                {
                    // Only a successful update reloads the grid; otherwise the list is left
                    // unchanged.
                    LoadClassroomGridView();
                    // Re-select the moved classroom by AutoId after the reload so the selection
                    // follows it to its new position.
                    classRoomGridViewBind.Current = TelriRio2.FirstOrDefault(classRoomGridViewBind.DataSource, item =>
                        item.AutoId == current.AutoId);
                }
            }

        }
    }

    private void btnImpExcel_Click(object sender, EventArgs e)
    {
        View.ClientUI.New.BaseMsg.Imp.ClassroomImpFm impDiag = new View.ClientUI.New.BaseMsg.Imp.ClassroomImpFm();
        // Unlike add, import reloads only when the dialog returns OK.
        if (impDiag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            LoadClassroomGridView();
        }
    }

    /// <summary>
    /// Disposes the designer container when one exists, then lets the base Form release its
    /// controls.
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
    /// Docks the title label and then the button panel at the top, with the grid filling the rest.
    /// The grid is read-only with full-row selection and no user add or delete, so changes go only
    /// through the buttons. Each column reads its value through DataPropertyName, and the fill
    /// weights 33, 33, 33 and 20 share the width, so the last column gets about 20/119 of it.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
        this.panel1 = new Panel();
        this.btnImpExcel = new Button();
        this.panel2 = new Panel();
        this.label1 = new Label();
        this.linkDown = new LinkLabel();
        this.label2 = new Label();
        this.linkUp = new LinkLabel();
        this.btnExport = new Button();
        this.ClassroomDeleteBtn = new Button();
        this.ClassroomEditBtn = new Button();
        this.ClassroomAddBtn = new Button();
        this.ClassroomGrid = new ExDataGridView();
        this.label14 = new Label();
        this.序号 = new DataGridViewTextBoxColumn();
        this.名称 = new DataGridViewTextBoxColumn();
        this.类型 = new DataGridViewTextBoxColumn();
        this.容纳班级数 = new DataGridViewTextBoxColumn();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        ((ISupportInitialize)(this.ClassroomGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.BackColor = Color.White;
        this.panel1.Controls.Add(this.btnImpExcel);
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.btnExport);
        this.panel1.Controls.Add(this.ClassroomDeleteBtn);
        this.panel1.Controls.Add(this.ClassroomEditBtn);
        this.panel1.Controls.Add(this.ClassroomAddBtn);
        this.panel1.Dock = DockStyle.Top;
        this.panel1.Location = new Point(0, 30);
        this.panel1.Margin = new Padding(2);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(844, 50);
        this.panel1.TabIndex = 11;
        // 
        // btnImpExcel
        // 
        this.btnImpExcel.Location = new Point(293, 11);
        this.btnImpExcel.Margin = new Padding(2);
        this.btnImpExcel.Name = "btnImpExcel";
        this.btnImpExcel.Size = new Size(79, 28);
        this.btnImpExcel.TabIndex = 20;
        this.btnImpExcel.Text = "Excel导入";
        this.btnImpExcel.UseVisualStyleBackColor = true;
        this.btnImpExcel.Click += new EventHandler(this.btnImpExcel_Click);
        // 
        // panel2
        // 
        this.panel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.panel2.Controls.Add(this.label1);
        this.panel2.Controls.Add(this.linkDown);
        this.panel2.Controls.Add(this.label2);
        this.panel2.Controls.Add(this.linkUp);
        this.panel2.Location = new Point(696, 26);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(148, 24);
        this.panel2.TabIndex = 19;
        // 
        // label1
        // 
        this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.label1.AutoSize = true;
        this.label1.ForeColor = SystemColors.ControlDarkDark;
        this.label1.Location = new Point(20, 9);
        this.label1.Name = "label1";
        this.label1.Size = new Size(35, 12);
        this.label1.TabIndex = 5;
        this.label1.Text = "";
        // 
        // linkDown
        // 
        this.linkDown.ActiveLinkColor = Color.Blue;
        this.linkDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.linkDown.AutoSize = true;
        this.linkDown.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkDown.LinkColor = Color.Blue;
        this.linkDown.Location = new Point(103, 9);
        this.linkDown.Name = "linkDown";
        this.linkDown.Size = new Size(41, 12);
        this.linkDown.TabIndex = 7;
        this.linkDown.TabStop = true;
        this.linkDown.Text = "下移";
        this.linkDown.VisitedLinkColor = Color.Blue;
        this.linkDown.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDown_LinkClicked);
        // 
        // label2
        // 
        this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.label2.AutoSize = true;
        this.label2.ForeColor = SystemColors.ControlDarkDark;
        this.label2.Location = new Point(92, 9);
        this.label2.Name = "label2";
        this.label2.Size = new Size(11, 12);
        this.label2.TabIndex = 6;
        this.label2.Text = "";
        // 
        // linkUp
        // 
        this.linkUp.ActiveLinkColor = Color.Blue;
        this.linkUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.linkUp.AutoSize = true;
        this.linkUp.LinkBehavior = LinkBehavior.NeverUnderline;
        this.linkUp.LinkColor = Color.Blue;
        this.linkUp.Location = new Point(54, 9);
        this.linkUp.Name = "linkUp";
        this.linkUp.Size = new Size(41, 12);
        this.linkUp.TabIndex = 7;
        this.linkUp.TabStop = true;
        this.linkUp.Text = "上移";
        this.linkUp.VisitedLinkColor = Color.Blue;
        this.linkUp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
        // 
        // btnExport
        // 
        this.btnExport.Location = new Point(385, 11);
        this.btnExport.Margin = new Padding(2);
        this.btnExport.Name = "btnExport";
        this.btnExport.Size = new Size(79, 28);
        this.btnExport.TabIndex = 0;
        this.btnExport.Text = "导出";
        this.btnExport.UseVisualStyleBackColor = true;
        this.btnExport.Click += new EventHandler(this.btnExport_Click);
        // 
        // ClassroomDeleteBtn
        // 
        this.ClassroomDeleteBtn.Location = new Point(198, 11);
        this.ClassroomDeleteBtn.Margin = new Padding(2);
        this.ClassroomDeleteBtn.Name = "ClassroomDeleteBtn";
        this.ClassroomDeleteBtn.Size = new Size(79, 28);
        this.ClassroomDeleteBtn.TabIndex = 0;
        this.ClassroomDeleteBtn.Text = "删除";
        this.ClassroomDeleteBtn.UseVisualStyleBackColor = true;
        this.ClassroomDeleteBtn.Click += new EventHandler(this.ClassroomDeleteTs_Click);
        // 
        // ClassroomEditBtn
        // 
        this.ClassroomEditBtn.Location = new Point(106, 11);
        this.ClassroomEditBtn.Margin = new Padding(2);
        this.ClassroomEditBtn.Name = "ClassroomEditBtn";
        this.ClassroomEditBtn.Size = new Size(79, 28);
        this.ClassroomEditBtn.TabIndex = 0;
        this.ClassroomEditBtn.Text = "修改";
        this.ClassroomEditBtn.UseVisualStyleBackColor = true;
        this.ClassroomEditBtn.Click += new EventHandler(this.ClassroomEditTs_Click);
        // 
        // ClassroomAddBtn
        // 
        this.ClassroomAddBtn.Location = new Point(15, 11);
        this.ClassroomAddBtn.Margin = new Padding(2);
        this.ClassroomAddBtn.Name = "ClassroomAddBtn";
        this.ClassroomAddBtn.Size = new Size(79, 28);
        this.ClassroomAddBtn.TabIndex = 0;
        this.ClassroomAddBtn.Text = "添加";
        this.ClassroomAddBtn.UseVisualStyleBackColor = true;
        this.ClassroomAddBtn.Click += new EventHandler(this.ClassroomAddTs_Click);
        // 
        // ClassroomGrid
        // 
        this.ClassroomGrid.AllowUserToAddRows = false;
        this.ClassroomGrid.AllowUserToDeleteRows = false;
        this.ClassroomGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.ClassroomGrid.BackgroundColor = Color.White;
        this.ClassroomGrid.BorderStyle = BorderStyle.None;
        this.ClassroomGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        this.ClassroomGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        headerStyle.BackColor = SystemColors.Control;
        headerStyle.Font = new Font("", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        headerStyle.ForeColor = SystemColors.ControlText;
        headerStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
        headerStyle.SelectionForeColor = SystemColors.Desktop;
        headerStyle.WrapMode = DataGridViewTriState.True;
        this.ClassroomGrid.ColumnHeadersDefaultCellStyle = headerStyle;
        this.ClassroomGrid.ColumnHeadersHeight = 40;
        this.ClassroomGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.名称,
            this.类型,
            this.容纳班级数});
        cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        cellStyle.BackColor = SystemColors.Window;
        cellStyle.Font = new Font("", 10.5F);
        cellStyle.ForeColor = SystemColors.ControlText;
        cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
        cellStyle.SelectionForeColor = SystemColors.Desktop;
        cellStyle.WrapMode = DataGridViewTriState.False;
        this.ClassroomGrid.DefaultCellStyle = cellStyle;
        this.ClassroomGrid.Dock = DockStyle.Fill;
        this.ClassroomGrid.GridColor = SystemColors.ControlText;
        this.ClassroomGrid.Location = new Point(0, 80);
        this.ClassroomGrid.Margin = new Padding(2);
        this.ClassroomGrid.Name = "ClassroomGrid";
        this.ClassroomGrid.ReadOnly = true;
        rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        rowHeaderStyle.BackColor = SystemColors.Control;
        rowHeaderStyle.Font = new Font("", 10.5F);
        rowHeaderStyle.ForeColor = SystemColors.WindowText;
        rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
        rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
        rowHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.ClassroomGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
        this.ClassroomGrid.RowHeadersVisible = false;
        rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        rowsStyle.Font = new Font("", 10.5F);
        rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
        rowsStyle.WrapMode = DataGridViewTriState.True;
        this.ClassroomGrid.RowsDefaultCellStyle = rowsStyle;
        this.ClassroomGrid.RowTemplate.Height = 40;
        this.ClassroomGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.ClassroomGrid.Size = new Size(844, 306);
        this.ClassroomGrid.TabIndex = 12;
        this.ClassroomGrid.SelectionChanged += new EventHandler(this.ClassroomGrid_SelectionChanged);
        this.ClassroomGrid.DoubleClick += new EventHandler(this.ClassroomGrid_DoubleClick);
        // 
        // label14
        // 
        this.label14.BackColor = SystemColors.Control;
        this.label14.Dock = DockStyle.Top;
        this.label14.Font = new Font("", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.label14.Location = new Point(0, 0);
        this.label14.Name = "label14";
        this.label14.Size = new Size(844, 30);
        this.label14.TabIndex = 15;
        this.label14.Text = "";
        this.label14.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = "ReSequence";
        this.序号.FillWeight = 33F;
        this.序号.HeaderText = "序号";
        this.序号.Name = "序号";
        this.序号.ReadOnly = true;
        // 
        // 名称
        // 
        this.名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.名称.DataPropertyName = "Name";
        this.名称.FillWeight = 33F;
        this.名称.HeaderText = "名称";
        this.名称.Name = "名称";
        this.名称.ReadOnly = true;
        // 
        // 类型
        // 
        this.类型.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.类型.DataPropertyName = "TheTypeText";
        this.类型.FillWeight = 33F;
        this.类型.HeaderText = "类型";
        this.类型.Name = "类型";
        this.类型.ReadOnly = true;
        // 
        // 容纳班级数
        // 
        this.容纳班级数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.容纳班级数.DataPropertyName = "MaxShareSquadCount";
        this.容纳班级数.FillWeight = 20F;
        this.容纳班级数.HeaderText = "容纳班级数";
        this.容纳班级数.Name = "容纳班级数";
        this.容纳班级数.ReadOnly = true;
        // 
        // ClassroomBaseMng
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(844, 386);
        this.Controls.Add(this.ClassroomGrid);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.label14);
        this.Margin = new Padding(2);
        this.Name = "ClassroomBaseMng";
        this.Text = "";
        this.FormClosing += new FormClosingEventHandler(this.ClassroomBaseMng_FormClosing);
        this.Load += new EventHandler(this.ClassroomBaseMng_Load);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        ((ISupportInitialize)(this.ClassroomGrid)).EndInit();
        this.ResumeLayout(false);
    }
}
