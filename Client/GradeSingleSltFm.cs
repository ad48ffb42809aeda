using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Windows.Forms;

/// <summary>
/// Single-grade picker dialog. The caller sets the initial grade and the clear flag before showing
/// it, then reads GetResultGrade after it closes.
/// </summary>
internal class GradeSingleSltFm : Form
{
    private IGridViewBind<EnVCGrade> binder;
    private System.ComponentModel.IContainer components = null;
    protected DataGridView MainGrid;
    private Panel panel1;
    protected Button CancelBtn;
    protected Button OkBtn;
    protected Button ClearBtn;
    private NameQueryPanel QueryUc;
    private EnVCGrade initialGrade;
    private EnVCGrade resultGrade;
    private bool showClearButton;

    public GradeSingleSltFm()
    {
        InitializeComponent();
    }

    public void SetInitialGrade(EnVCGrade grade)
    {
        this.initialGrade = grade;
    }

    public EnVCGrade GetResultGrade()
    {
        return this.resultGrade;
    }

    public void SetShowClearButton(bool value)
    {
        this.showClearButton = value;
    }

    private void GradeSingleSltFm_Load(object sender, EventArgs e)
    {
        ClearBtn.Visible = this.showClearButton;

        binder = new GridViewBind<EnVCGrade>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        binder.Comparison = MINEREXCommon.SlnEntityAutoIdComparison;

        QueryUc.RunQuery();

        if (this.initialGrade != null && this.initialGrade.AutoId > 0)
            binder.Current = binder.DataSource.FirstOrDefault(t => t.AutoId == this.initialGrade.AutoId);

        SltConfirm();

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private void SltConfirm()
    {
        OkBtn.Enabled = this.showClearButton || binder.IsOnlyOneSelect;
    }

    private void QueryUc_Query(object sender, QueryEventArgs e)
    {
        binder.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QueryGrade(e.Name), VC4WinFmApp.SolutionEngine.Solution.Name + "的所有年级");
        SltConfirm();
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        OkBtn.ControlClick();
    }

    private void ClearBtn_Click(object sender, EventArgs e)
    {
        binder.ClearSelection();
        OkBtn.ControlClick();
    }

    private void GradeSingleSltFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        this.resultGrade = this.DialogResult == DialogResult.OK ? binder.CurrentSelect : null;
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        SltConfirm();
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
        this.ClearBtn = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.QueryUc = new NameQueryPanel();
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
        this.MainGrid.Location = new System.Drawing.Point(0, 53);
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.Size = new System.Drawing.Size(492, 267);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.ClearBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(492, 53);
        this.panel1.TabIndex = 10;
        // 
        // ClearBtn
        // 
        this.ClearBtn.Location = new System.Drawing.Point(36, 18);
        this.ClearBtn.Name = "ClearBtn";
        this.ClearBtn.Size = new System.Drawing.Size(90, 23);
        this.ClearBtn.TabIndex = 2;
        this.ClearBtn.Text = "不选任何年级";
        this.ClearBtn.UseVisualStyleBackColor = true;
        this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(394, 18);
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
        this.OkBtn.Location = new System.Drawing.Point(322, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // QueryUc
        // 
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(0, 0);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new System.Drawing.Size(492, 53);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.Query += new System.EventHandler<QueryEventArgs>(this.QueryUc_Query);
        // 
        // GradeSingleSltFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(492, 373);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.QueryUc);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(500, 400);
        this.Name = "GradeSingleSltFm";
        this.Text = "选择年级";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GradeSingleSltFm_FormClosing);
        this.Load += new System.EventHandler(this.GradeSingleSltFm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
