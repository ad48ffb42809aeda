using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using View.ClientUI;

/// <summary>
/// 教师课时统计
/// </summary>
internal class LsnActCountFm_Teacher : Form
{
  private IGridViewBind<VcTchLsnCountItem> gridViewBind;
  private System.ComponentModel.IContainer components = null;
  private DataGridView MainGrid;
  private Panel panel1;
  private Button btnPrint;
  private Button btnExport;

  public LsnActCountFm_Teacher()
  {
    InitializeComponent();
  }

  private void LsnActCountFm_Teacher_Load(object sender, EventArgs e)
  {
    gridViewBind = new GridViewBind<VcTchLsnCountItem>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

    IList<VcTchLsnCountItem> dataList = VC4WinFmApp.SolutionEngine.GetSolutionCounter().ListTchLsnCountItem();
    dataList = TelriRio2.ToList(TelriRio2.OrderBy(dataList, item => item.TeacherSequence));
    gridViewBind.Binding(SequenceHelper.ReSequence(dataList), VC4WinFmApp.SolutionEngine.Solution.Name + "统计");

    new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

    // Reseller accounts can view the statistics, but export and print stay disabled.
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
    string text = ExFileDialog.GetSaveFileName("导出", solutionname + "教师统计", VC4WinFmApp.Path_ScheduleOutput);
    if (!string.IsNullOrEmpty(text))
    {
      ExcelImportExportImpl excelImportExport = new ExcelImportExportImpl();
      KeyText<bool> result = excelImportExport.ExportPlane(text, gridViewBind.DataSource, true);
      if (result.Key)
      {
        ExUI.ShowInfo("已导出结果到【" + text);
      }
      else
      {
        ExUI.ShowErrInfo("导出异常:" + result.Text);
      }
    }
  }

  private void btnPrint_Click(object sender, EventArgs e)
  {
    PrintDataTable printDataTable = new PrintDataTable();
    DataTable dataTable = new DataTable();
    dataTable.Columns.AddRange(new DataColumn[]
    {
      new DataColumn("序号"),
      new DataColumn("教师名称"),
      new DataColumn("学科组"),
      new DataColumn("正课节数"),
      new DataColumn("早自习节数"),
      new DataColumn("晚自习节数"),
      new DataColumn("周课时总数"),
      new DataColumn("已排课时")
    });
    foreach (VcTchLsnCountItem item in gridViewBind.DataSource)
    {
      dataTable.Rows.Add(new object[]
      {
        item.ReSequence,
        item.TeacherName,
        item.TeacherGroup,
        item.CommonCount,
        item.MorningCount,
        item.NightCount,
        item.LessonCount,
        item.ActCount
      });
    }

    printDataTable.Print(dataTable, "教师课时统计", true);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.MainGrid = new DataGridView();
    this.panel1 = new Panel();
    this.btnPrint = new Button();
    this.btnExport = new Button();
    ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
    this.panel1.SuspendLayout();
    this.SuspendLayout();
    // 
    // MainGrid
    // 
    this.MainGrid.AllowUserToAddRows = false;
    this.MainGrid.AllowUserToDeleteRows = false;
    this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    this.MainGrid.Dock = DockStyle.Fill;
    this.MainGrid.Name = "MainGrid";
    this.MainGrid.ReadOnly = true;
    this.MainGrid.RowTemplate.Height = 23;
    this.MainGrid.TabIndex = 0;
    // 
    // panel1
    // 
    this.panel1.Controls.Add(this.btnPrint);
    this.panel1.Controls.Add(this.btnExport);
    this.panel1.Dock = DockStyle.Bottom;
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(684, 45);
    // 
    // btnPrint
    // 
    this.btnPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.btnPrint.Location = new System.Drawing.Point(516, 11);
    this.btnPrint.Name = "btnPrint";
    this.btnPrint.Size = new System.Drawing.Size(75, 23);
    this.btnPrint.TabIndex = 1;
    this.btnPrint.Text = "打印";
    this.btnPrint.UseVisualStyleBackColor = true;
    this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
    // 
    // btnExport
    // 
    this.btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.btnExport.Location = new System.Drawing.Point(597, 11);
    this.btnExport.Name = "btnExport";
    this.btnExport.Size = new System.Drawing.Size(75, 23);
    this.btnExport.TabIndex = 2;
    this.btnExport.Text = "导出";
    this.btnExport.UseVisualStyleBackColor = true;
    this.btnExport.Click += new EventHandler(this.btnExport_Click);
    // 
    // LsnActCountFm_Teacher
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(684, 461);
    this.Controls.Add(this.MainGrid);
    this.Controls.Add(this.panel1);
    this.MinimizeBox = false;
    this.MinimumSize = new System.Drawing.Size(475, 304);
    this.Name = "LsnActCountFm_Teacher";
    this.Text = "教师课时统计";
    this.Load += new EventHandler(this.LsnActCountFm_Teacher_Load);
    ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
    this.panel1.ResumeLayout(false);
    this.ResumeLayout(false);
  }
}
