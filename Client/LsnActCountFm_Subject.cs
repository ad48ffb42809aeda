using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI;

/// <summary>
/// 学科课时统计: periods per subject from the solution counter, in subject order, with export
/// and print as on the class statistics page.
/// </summary>
internal class LsnActCountFm_Subject : Form
{
    private IGridViewBind<VcSubjectLsnCountItem> gridViewBind;
    private IContainer components = null;
    private Label labeltop;
    private Panel panel1;
    private Button btnExport;
    private Button btnPrint;
    private ExDataGridView MainGrid;

    public LsnActCountFm_Subject()
    {
        InitializeComponent();
    }

    private void LsnActCountFm_Subject_Load(object sender, EventArgs e)
    {
        gridViewBind = new GridViewBind<VcSubjectLsnCountItem>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        List<VcSubjectLsnCountItem> dataList = VC4WinFmApp.SolutionEngine.GetSolutionCounter().ListSubjectLsnCountItem().OrderBy(item => item.SubjectSequence).ToList();
        int index = 1;
        foreach (VcSubjectLsnCountItem item in dataList)
            item.ReSequence = index++;
        gridViewBind.Binding(dataList, VC4WinFmApp.SolutionEngine.Solution.Name + "学科统计");

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

        // As on the other statistics pages, resellers may look but not export or print.
        if (AgencyInfo.IsSeller)
        {
            btnExport.Enabled = false;
            btnPrint.Enabled = false;
        }
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        string solutionname = VC4WinFmApp.SolutionEngine.Solution.Name;
        if (!string.IsNullOrEmpty(solutionname)) solutionname = solutionname.Replace('.', '_');
        string text = ExFileDialog.GetSaveFileName("导出", solutionname + "学科统计", VC4WinFmApp.Path_ScheduleOutput);
        if (string.IsNullOrEmpty(text)) return;
        KeyText<bool> result = new ExcelImportExportImpl().ExportPlane(text, gridViewBind.DataSource, true);
        if (result.Key)
            ExUI.ShowInfo("已导出结果到【" + text);
        else
            ExUI.ShowErrInfo("导出异常:" + result.Text);
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
        PrintDataTable printDataTable = new PrintDataTable();
        DataTable dataTable = new DataTable();
        dataTable.Columns.AddRange(new DataColumn[]
        {
            new DataColumn("序号"),
            new DataColumn("学科组别"),
            new DataColumn("科目"),
            new DataColumn("正课节数"),
            new DataColumn("午读节数"),
            new DataColumn("早自习节数"),
            new DataColumn("晚自习节数"),
            new DataColumn("周课时总数"),
            new DataColumn("已排课时")
        });
        foreach (VcSubjectLsnCountItem item in gridViewBind.DataSource)
            dataTable.Rows.Add(item.ReSequence, item.SubjectType, item.Name, item.CommonCount, item.NoonCount, item.MorningCount, item.NightCount, item.LessonCount, item.ActCount);
        printDataTable.Print(dataTable, "学科课时统计", true);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private DataGridViewTextBoxColumn NewColumn(string title, string property)
    {
        return new DataGridViewTextBoxColumn { HeaderText = title, DataPropertyName = property, Name = title, ReadOnly = true };
    }

    private void InitializeComponent()
    {
        this.labeltop = new Label();
        this.panel1 = new Panel();
        this.btnExport = new Button();
        this.btnPrint = new Button();
        this.MainGrid = new ExDataGridView();
        ((ISupportInitialize)(this.MainGrid)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // labeltop
        this.labeltop.Dock = DockStyle.Top;
        this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
        this.labeltop.Height = 30;
        this.labeltop.Text = "学科课时统计";
        this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
        // panel1
        this.panel1.Controls.Add(this.btnExport);
        this.panel1.Controls.Add(this.btnPrint);
        this.panel1.Dock = DockStyle.Top;
        this.panel1.Height = 48;
        this.btnExport.Location = new Point(12, 9);
        this.btnExport.Size = new Size(100, 30);
        this.btnExport.Text = "导出Excel";
        this.btnExport.Click += new EventHandler(this.btnExport_Click);
        this.btnPrint.Location = new Point(122, 9);
        this.btnPrint.Size = new Size(100, 30);
        this.btnPrint.Text = "打印";
        this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
        // MainGrid
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.MainGrid.BackgroundColor = Color.White;
        this.MainGrid.ColumnHeadersHeight = 40;
        this.MainGrid.Columns.AddRange(new DataGridViewColumn[]
        {
            this.NewColumn("序号", "ReSequence"),
            this.NewColumn("学科组别", "SubjectType"),
            this.NewColumn("科目", "Name"),
            this.NewColumn("正课节数", "CommonCount"),
            this.NewColumn("午读节数", "NoonCount"),
            this.NewColumn("早自习节数", "MorningCount"),
            this.NewColumn("晚自习节数", "NightCount"),
            this.NewColumn("周课时总数", "LessonCount"),
            this.NewColumn("已排课时", "ActCount")
        });
        this.MainGrid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        this.MainGrid.Dock = DockStyle.Fill;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowHeadersVisible = false;
        this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        // LsnActCountFm_Subject
        this.ClientSize = new Size(1087, 465);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.labeltop);
        this.Font = new Font("微软雅黑", 10F);
        this.Name = "LsnActCountFm_Subject";
        this.Text = "学科课时统计";
        this.Load += new EventHandler(this.LsnActCountFm_Subject_Load);
        ((ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
