/*
 * Lets the user check several subjects from the subject library in a grid and returns them when
 * the dialog closes with OK. The caller sets the preselected subjects and an optional maximum
 * before showing the form. On load, the grid is bound with the preselected subjects checked and
 * listed first. Each name search rebinds the grid but keeps the currently checked subjects listed
 * and checked. The header checkbox, a double-click and Ctrl+A change which rows are checked, and
 * closing turns the checked rows into the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

/// <summary>
/// 科目多选窗口
/// </summary>
internal class SubjectMultiSltFm : Form
{
    /// <summary>
    /// Created in the Load handler, so the query, double-click, key and closing handlers that use
    /// it depend on Load having run first.
    /// </summary>
    private GridCheckBind<EnVCSubject> _gridBind;
    public SubjectMultiSltFm()
    {
        InitializeComponent();
        MainGrid.DataBindingComplete += DgvTemp_DataBindingComplete;
    }

    /// <summary>
    /// The header checkbox is installed after each binding, since rebinding may rebuild the header
    /// cell of the first column.
    /// </summary>
    void DgvTemp_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
    {
        var headerCell = new DataGridviewCheckboxHeaderCell();
        headerCell.OnCheckBoxClicked += Cell_OnCheckBoxClicked;
        // Only a checkbox first column gets the header checkbox; any other column type leaves the
        // header unchanged.
        var FtsCheckHeader = MainGrid.Columns[0] as DataGridViewCheckBoxColumn;
        if (FtsCheckHeader != null)
        {
            FtsCheckHeader.HeaderCell = headerCell;
            FtsCheckHeader.HeaderCell.Value = string.Empty;
        }
    }

    private void Cell_OnCheckBoxClicked(object sender, DataGridviewCheckboxHeaderEventHander e)
    {
        // Clearing the current cell ends any pending edit, so the checkbox being edited also takes
        // the new value.
        MainGrid.CurrentCell = null;
        // Every row's first cell takes the header's checked state, so one header click checks or
        // unchecks all listed rows.
        foreach (DataGridViewRow roll in MainGrid.Rows)
            roll.Cells[0].Value = e.CheckedState;
    }

    /// <summary>
    /// 已经选中的科目
    /// </summary>
    public IList<EnVCSubject> GetPreselectedSubjects()
    {
        return _selectedList;
    }

    public void SetPreselectedSubjects(IList<EnVCSubject> value)
    {
        _selectedList = value;
    }
    /// <summary>
    /// Set by the caller before the form is shown and read once in the Load handler.
    /// </summary>
    private IList<EnVCSubject> _selectedList;

    /// <summary>
    /// 选择的科目
    /// </summary>
    public IList<EnVCSubject> GetSelectedSubjects()
    {
        return _result;
    }

    private void SetSelectedSubjects(IList<EnVCSubject> value)
    {
        _result = value;
    }
    /// <summary>
    /// Stays null until the form closes; it is null again after any close other than OK.
    /// </summary>
    private IList<EnVCSubject> _result;

    /// <summary>
    /// 最大选择数量（0代表不限）
    /// </summary>
    public int GetMaxCount()
    {
        return _maxCount;
    }

    public void SetMaxCount(int value)
    {
        _maxCount = value;
    }
    /// <summary>
    /// Defaults to 0, which means no limit.
    /// </summary>
    private int _maxCount;

    /// <summary>
    /// 加载
    /// </summary>
    private void SubjectMultiSltFm_Load(object sender, EventArgs e)
    {
        // The handler is attached before RunQuery below, so the first query already reaches
        // DoQueryAct.
        QueryUc.Query += DoQueryAct;
        // A limit of 0 or less means no limit, and the label is hidden.
        if (GetMaxCount() > 0)
            this.MaxCountLab.Text += GetMaxCount();
        else
            this.MaxCountLab.Visible = false;
        // The binding helper must exist before ShowObjects or DoQueryAct bind rows through it.
        _gridBind = new GridCheckBind<EnVCSubject>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        _gridBind.Comparison = MINEREXCommon.SlnEntityAutoIdComparison;
        // Without preselected subjects nothing is bound here; the grid fills when the query panel
        // runs its first search.
        if (GetPreselectedSubjects() != null && GetPreselectedSubjects().Count > 0)
            ShowObjects();
        QueryUc.RunQuery();
        RefreshPage();
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// 根据选中的科目，显示相应的数据
    /// </summary>
    private void ShowObjects()
    {
        var currentList = GetPreselectedSubjects();
        // The whole subject library, not a search result.
        var allList = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
        if (currentList != null)
            currentList = allList.Where(vcModel => currentList.Any(sst => sst.AutoId == vcModel.AutoId)).ToList();
        var noSltVCSubjects = from vcModel in allList where ((currentList == null) || (currentList.Any(sst => sst.AutoId == vcModel.AutoId) == false)) select vcModel;
        // Chosen subjects come first in the bound list, so they stay at the top of the grid; the
        // rest follow in library order.
        this._gridBind.Binding((from vcModel in (IEnumerable<EnVCSubject>)currentList.Union(noSltVCSubjects) select vcModel).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + VC4WinFmRes.科目库);
        // Checks are applied after binding because binding replaces the rows. Continuing the
        // example, the bound order is [5, 9, 3, 7] with 5 and 9 checked.
        this._gridBind.SelectedObjects = currentList;
    }

    /// <summary>
    /// 查询委托
    /// </summary>
    private void DoQueryAct(object sender, QueryEventArgs e)
    {
        // The checked subjects are read before rebinding, since Binding replaces the rows that
        // hold them.
        var selectedLst = this._gridBind.SelectedObjects;
        IList<EnVCSubject> lst = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(e.Name);
        // The search result is filtered by AutoId so a subject already checked is not listed
        // twice.
        var noSltVCSubjects = from vcModel in (IEnumerable<EnVCSubject>)lst where selectedLst == null || selectedLst.Any(sst => sst.AutoId == vcModel.AutoId) == false select vcModel;
        // Checked subjects stay listed even when they do not match the search name, so a new
        // search never loses the current selection.
        this._gridBind.Binding((from vcModel in (IEnumerable<EnVCSubject>)selectedLst.Union(noSltVCSubjects) select vcModel).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + VC4WinFmRes.科目库);
        // Example: with 5 checked, a search returning {3, 5} binds [5, 3], and 5 is checked again.
        this._gridBind.SelectedObjects = selectedLst;
        this.RefreshPage();
    }

    /// <summary>
    /// 刷新页
    /// </summary>
    private void RefreshPage()
    {
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-clicks in the top 40 pixels land on the column header (ColumnHeadersHeight is 40)
        // and must not toggle the current row.
        if (((MouseEventArgs)e).Y < 40) return;
        // Toggles the check of the current row only when there is a current item.
        if (this._gridBind.Current != null)
            this._gridBind.CurrentSelected = !this._gridBind.CurrentSelected;
    }

    /// <summary>
    /// 窗口关闭时
    /// </summary>
    private void SubjectMultiSltFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Any close other than OK leaves the result null, so callers can tell a cancel from an
        // empty selection.
        if (this.DialogResult != DialogResult.OK)
        {
            this.SetSelectedSubjects(null);
            return;
        }
        // The result is the grid's checked set at the moment of closing.
        this.SetSelectedSubjects(this._gridBind.SelectedObjects);
        // The limit is checked only on OK; exceeding it shows an error and cancels the close, so
        // the dialog stays open for the user to uncheck rows.
        if (this.GetMaxCount() > 0 && this.GetSelectedSubjects().Count > this.GetMaxCount())
        {
            ExUI.ShowErrInfo("最多选择" + this.GetMaxCount());
            e.Cancel = true;
        }
    }

    private void MainGrid_Click(object sender, EventArgs e)
    {

    }

    private void MainGrid_KeyDown(object sender, KeyEventArgs e)
    {
        // Ctrl+A checks every row through the binding helper rather than selecting cells.
        if (e.Control && e.KeyCode == Keys.A)
            this._gridBind.SelectedAll();
    }

    private IContainer components;
    protected ExDataGridView MainGrid;
    private Panel panel1;
    protected Button CancelBtn;
    protected Button OkBtn;
    private Label MaxCountLab;
    private NameQueryPanel QueryUc;
    private DataGridViewCheckBoxColumn 选中;
    private DataGridViewTextBoxColumn 序号;
    private DataGridViewTextBoxColumn 科目名称;
    private DataGridViewTextBoxColumn 简称;
    private DataGridViewTextBoxColumn 科目类别;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docks the query panel at the top, the button panel at the bottom and the grid in the
    /// remaining space. The checkbox column is added first, which the header checkbox and the
    /// check-all loop rely on. The OK and Cancel buttons set the DialogResult that the closing
    /// handler reads.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        this.MainGrid = new ExDataGridView();
        this.选中 = new DataGridViewCheckBoxColumn();
        this.序号 = new DataGridViewTextBoxColumn();
        this.科目名称 = new DataGridViewTextBoxColumn();
        this.简称 = new DataGridViewTextBoxColumn();
        this.科目类别 = new DataGridViewTextBoxColumn();
        this.panel1 = new Panel();
        this.MaxCountLab = new Label();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.QueryUc = new NameQueryPanel();
        ((ISupportInitialize)this.MainGrid).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.MainGrid.BackgroundColor = Color.White;
        this.MainGrid.BorderStyle = BorderStyle.None;
        this.MainGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        this.MainGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = SystemColors.Control;
        dataGridViewCellStyle1.Font = new Font("", 12F);
        dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.ActiveCaption;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
        this.MainGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.MainGrid.ColumnHeadersHeight = 40;
        this.MainGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.选中,
            this.序号,
            this.科目名称,
            this.简称,
            this.科目类别});
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = SystemColors.Window;
        dataGridViewCellStyle2.Font = new Font("", 10.5F);
        dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(224, 224, 224);
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
        this.MainGrid.DefaultCellStyle = dataGridViewCellStyle2;
        this.MainGrid.Dock = DockStyle.Fill;
        this.MainGrid.GridColor = SystemColors.ControlDarkDark;
        this.MainGrid.Location = new Point(0, 53);
        this.MainGrid.Name = "MainGrid";
        dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = SystemColors.Control;
        dataGridViewCellStyle3.Font = new Font("", 10.5F);
        dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(224, 224, 224);
        dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
        this.MainGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.MainGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new Font("", 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(224, 224, 224);
        dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
        this.MainGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        this.MainGrid.RowTemplate.Height = 40;
        this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.ShowEditingIcon = false;
        this.MainGrid.Size = new Size(492, 267);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.Click += new EventHandler(this.MainGrid_Click);
        this.MainGrid.DoubleClick += new EventHandler(this.MainGrid_DoubleClick);
        this.MainGrid.KeyDown += new KeyEventHandler(this.MainGrid_KeyDown);
        // 
        // 选中
        // 
        this.选中.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.选中.DataPropertyName = "";
        this.选中.FillWeight = 15F;
        this.选中.HeaderText = "选中";
        this.选中.Name = "选中";
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = "";
        this.序号.FillWeight = 20F;
        this.序号.HeaderText = "序号";
        this.序号.Name = "序号";
        this.序号.ReadOnly = true;
        // 
        // 科目名称
        // 
        this.科目名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.科目名称.DataPropertyName = "";
        this.科目名称.FillWeight = 20F;
        this.科目名称.HeaderText = "科目名称";
        this.科目名称.Name = "科目名称";
        this.科目名称.ReadOnly = true;
        // 
        // 简称
        // 
        this.简称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.简称.DataPropertyName = "";
        this.简称.FillWeight = 20F;
        this.简称.HeaderText = "简称";
        this.简称.Name = "简称";
        this.简称.ReadOnly = true;
        // 
        // 科目类别
        // 
        this.科目类别.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.科目类别.DataPropertyName = "";
        this.科目类别.FillWeight = 25F;
        this.科目类别.HeaderText = "科目类别";
        this.科目类别.Name = "科目类别";
        this.科目类别.ReadOnly = true;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.MaxCountLab);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(492, 53);
        this.panel1.TabIndex = 10;
        // 
        // MaxCountLab
        // 
        this.MaxCountLab.AutoSize = true;
        this.MaxCountLab.Font = new Font("", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.MaxCountLab.ForeColor = Color.Blue;
        this.MaxCountLab.Location = new Point(35, 21);
        this.MaxCountLab.Name = "MaxCountLab";
        this.MaxCountLab.Size = new Size(77, 14);
        this.MaxCountLab.TabIndex = 0;
        this.MaxCountLab.Text = "";
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(394, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 3;
        this.CancelBtn.Text = "";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(322, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 2;
        this.OkBtn.Text = "";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // QueryUc
        // 
        this.QueryUc.BackColor = Color.Transparent;
        this.QueryUc.Dock = DockStyle.Top;
        this.QueryUc.Location = new Point(0, 0);
        this.QueryUc.Margin = new Padding(6, 6, 6, 6);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new Size(492, 53);
        this.QueryUc.TabIndex = 0;
        // 
        // SubjectMultiSltFm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(492, 373);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.QueryUc);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(495, 384);
        this.Name = "SubjectMultiSltFm";
        this.Text = "";
        this.FormClosing += new FormClosingEventHandler(this.SubjectMultiSltFm_FormClosing);
        this.Load += new EventHandler(this.SubjectMultiSltFm_Load);
        ((ISupportInitialize)this.MainGrid).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
