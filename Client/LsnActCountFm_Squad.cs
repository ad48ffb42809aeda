/*
 * Shows per-class lesson counts from the solution engine in a read-only grid, sorted by class
 * sequence, and lets the user export or print them. The load handler builds gridViewBind and binds
 * the sorted list, and both the export and print handlers read that same bound list back through
 * gridViewBind.DataSource. Load must therefore run before either button handler.
 */
using System;
using System.Windows.Forms;

using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen;
using TorsaRen.ExcelImportExport.ByAspose;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;

using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System.Collections.Generic;

using System.Data;


using Aspose.Words;
using View.ClientUI;
/*
报课统计
*/
internal class LsnActCountFm_Squad : Form
{
  /// <summary>
  /// Holds the grid binding created on load; its DataSource is the row source for export and
  /// printing.
  /// </summary>
  private IGridViewBind<VcSqdLsnCountItem> gridViewBind;
  private System.ComponentModel.IContainer components;
  protected ExDataGridView MainGrid;
  private System.Windows.Forms.Panel panel1;
  private System.Windows.Forms.Button btnPrint;
  private System.Windows.Forms.Button btnExport;
  private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
  private System.Windows.Forms.DataGridViewTextBoxColumn 年级;
  private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
  private System.Windows.Forms.DataGridViewTextBoxColumn 正课节数;
  private System.Windows.Forms.DataGridViewTextBoxColumn 午读节数;
  private System.Windows.Forms.DataGridViewTextBoxColumn 早自习节数;
  private System.Windows.Forms.DataGridViewTextBoxColumn 晚自习节数;
  private System.Windows.Forms.DataGridViewTextBoxColumn 周课时总数;
  private System.Windows.Forms.DataGridViewTextBoxColumn 已排节数;
  private System.Windows.Forms.Label labeltop;

  public LsnActCountFm_Squad()
  {
    InitializeComponent();
  }

  private void LsnActCountFm_Squad_Load(object sender, EventArgs e)
  {
    gridViewBind = new GridViewBind<VcSqdLsnCountItem>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

    // The list is sorted by SquadSequence before binding, so grid, export and print all follow
    // class order.
    IList<VcSqdLsnCountItem> dataList = VC4WinFmApp.SolutionEngine.GetSolutionCounter().ListSqdLsnCountItem();
    dataList = dataList.OrderBy(item => item.SquadSequence).ToList();
    gridViewBind.Binding(SequenceHelper.ReSequence(dataList), VC4WinFmApp.SolutionEngine.Solution.Name + "统计");

    new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

    // For seller agencies both buttons are disabled, so neither export nor print can be started
    // from them.
    if (AgencyInfo.IsSeller){
        btnExport.Enabled = false;
	    btnPrint.Enabled = false;
    }    

  }

  private void ExportTs_Click(object sender, EventArgs e)
  {
    string solutionname = VC4WinFmApp.SolutionEngine.Solution.Name;
    // Dots become underscores in the default file name, so a solution named "A.B" suggests
    // "A_B统计".
    if (!string.IsNullOrEmpty(solutionname)) solutionname = solutionname.Replace('.', '_');
    string text = ExFileDialog.GetSaveFileName("导出", solutionname + "统计", VC4WinFmApp.Path_ScheduleOutput);
    // An empty path skips the export entirely.
    if (!string.IsNullOrEmpty(text))
    {
      IList<VcSqdLsnCountItem> dataList = gridViewBind.DataSource;
      ExcelImportExportImpl excelImportExport = new ExcelImportExportImpl();
      // The result's Key reports success, and its Text supplies the message shown on failure.
      KeyText<bool> result = excelImportExport.ExportPlane(text, dataList, true);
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

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Each grid column binds to a VcSqdLsnCountItem property through DataPropertyName, and
  /// FillWeight sets its share of the width.
  /// </summary>
  private void InitializeComponent()
  {
    System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle rowHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    this.MainGrid = new ExDataGridView();
    this.panel1 = new System.Windows.Forms.Panel();
    this.btnPrint = new System.Windows.Forms.Button();
    this.btnExport = new System.Windows.Forms.Button();
    this.labeltop = new System.Windows.Forms.Label();
    this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.正课节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.午读节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.早自习节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.晚自习节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.周课时总数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    this.已排节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
    ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
    this.panel1.SuspendLayout();
    this.SuspendLayout();
    // 
    // MainGrid
    // 
    this.MainGrid.AllowUserToAddRows = false;
    this.MainGrid.AllowUserToDeleteRows = false;
    this.MainGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
    this.MainGrid.BackgroundColor = System.Drawing.Color.White;
    this.MainGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
    this.MainGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
    this.MainGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
    headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
    headerCellStyle.Font = new System.Drawing.Font("宋体", 12F);
    headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
    headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
    headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
    headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
    this.MainGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
    this.MainGrid.ColumnHeadersHeight = 40;
    this.MainGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.序号,
        this.年级,
        this.班级,
        this.正课节数,
        this.午读节数,
        this.早自习节数,
        this.晚自习节数,
        this.周课时总数,
        this.已排节数});
    defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
    defaultCellStyle.Font = new System.Drawing.Font("宋体", 10.5F);
    defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
    defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
    defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
    defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
    this.MainGrid.DefaultCellStyle = defaultCellStyle;
    this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
    this.MainGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
    this.MainGrid.Location = new System.Drawing.Point(0, 78);
    this.MainGrid.Name = "MainGrid";
    this.MainGrid.ReadOnly = true;
    rowHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    rowHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
    rowHeaderCellStyle.Font = new System.Drawing.Font("宋体", 10.5F);
    rowHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
    rowHeaderCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
    rowHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
    rowHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
    this.MainGrid.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
    this.MainGrid.RowHeadersVisible = false;
    rowsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
    rowsCellStyle.Font = new System.Drawing.Font("宋体", 10.5F);
    rowsCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
    rowsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
    this.MainGrid.RowsDefaultCellStyle = rowsCellStyle;
    this.MainGrid.RowTemplate.Height = 40;
    this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
    this.MainGrid.Size = new System.Drawing.Size(1087, 387);
    this.MainGrid.TabIndex = 0;
    // 
    // panel1
    // 
    this.panel1.Controls.Add(this.btnPrint);
    this.panel1.Controls.Add(this.btnExport);
    this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
    this.panel1.Location = new System.Drawing.Point(0, 30);
    this.panel1.Margin = new System.Windows.Forms.Padding(2);
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(1087, 48);
    this.panel1.TabIndex = 1;
    // 
    // btnPrint
    // 
    this.btnPrint.Location = new System.Drawing.Point(122, 9);
    this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
    this.btnPrint.Name = "btnPrint";
    this.btnPrint.Size = new System.Drawing.Size(70, 30);
    this.btnPrint.TabIndex = 1;
    this.btnPrint.Text = "打印";
    this.btnPrint.UseVisualStyleBackColor = true;
    this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
    // 
    // btnExport
    // 
    this.btnExport.Location = new System.Drawing.Point(26, 8);
    this.btnExport.Margin = new System.Windows.Forms.Padding(2);
    this.btnExport.Name = "btnExport";
    this.btnExport.Size = new System.Drawing.Size(80, 32);
    this.btnExport.TabIndex = 0;
    this.btnExport.Text = "导出";
    this.btnExport.UseVisualStyleBackColor = true;
    this.btnExport.Click += new System.EventHandler(this.ExportTs_Click);
    // 
    // labeltop
    // 
    this.labeltop.BackColor = System.Drawing.SystemColors.Control;
    this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
    this.labeltop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
    this.labeltop.Location = new System.Drawing.Point(0, 0);
    this.labeltop.Name = "labeltop";
    this.labeltop.Size = new System.Drawing.Size(1087, 30);
    this.labeltop.TabIndex = 18;
    this.labeltop.Text = "报课统计";
    this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    // 
    // 序号
    // 
    this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.序号.DataPropertyName = "ReSequence";
    this.序号.FillWeight = 10F;
    this.序号.HeaderText = "序号";
    this.序号.Name = "序号";
    this.序号.ReadOnly = true;
    // 
    // 年级
    // 
    this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.年级.DataPropertyName = "GradeName";
    this.年级.FillWeight = 15F;
    this.年级.HeaderText = "年级";
    this.年级.Name = "年级";
    this.年级.ReadOnly = true;
    // 
    // 班级
    // 
    this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.班级.DataPropertyName = "SquadName";
    this.班级.FillWeight = 15F;
    this.班级.HeaderText = "班级";
    this.班级.Name = "班级";
    this.班级.ReadOnly = true;
    // 
    // 正课节数
    // 
    this.正课节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.正课节数.DataPropertyName = "CommonCount";
    this.正课节数.FillWeight = 10F;
    this.正课节数.HeaderText = "正课节数";
    this.正课节数.Name = "正课节数";
    this.正课节数.ReadOnly = true;
    // 
    // 午读节数
    // 
    this.午读节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.午读节数.DataPropertyName = "NoonCount";
    this.午读节数.FillWeight = 10F;
    this.午读节数.HeaderText = "午读节数";
    this.午读节数.Name = "午读节数";
    this.午读节数.ReadOnly = true;
    // 
    // 早自习节数
    // 
    this.早自习节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.早自习节数.DataPropertyName = "MorningCount";
    this.早自习节数.FillWeight = 13F;
    this.早自习节数.HeaderText = "早自习节数";
    this.早自习节数.Name = "早自习节数";
    this.早自习节数.ReadOnly = true;
    // 
    // 晚自习节数
    // 
    this.晚自习节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.晚自习节数.DataPropertyName = "NightCount";
    this.晚自习节数.FillWeight = 13F;
    this.晚自习节数.HeaderText = "晚自习节数";
    this.晚自习节数.Name = "晚自习节数";
    this.晚自习节数.ReadOnly = true;
    // 
    // 周课时总数
    // 
    this.周课时总数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.周课时总数.DataPropertyName = "LessonCount";
    this.周课时总数.FillWeight = 15F;
    this.周课时总数.HeaderText = "周课时总数";
    this.周课时总数.Name = "周课时总数";
    this.周课时总数.ReadOnly = true;
    // 
    // 已排节数
    // 
    this.已排节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    this.已排节数.DataPropertyName = "ActCount";
    this.已排节数.FillWeight = 10F;
    this.已排节数.HeaderText = "已排节数";
    this.已排节数.Name = "已排节数";
    this.已排节数.ReadOnly = true;
    // 
    // LsnActCountFm_Squad
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackColor = System.Drawing.Color.White;
    this.ClientSize = new System.Drawing.Size(1087, 465);
    this.Controls.Add(this.MainGrid);
    this.Controls.Add(this.panel1);
    this.Controls.Add(this.labeltop);
    this.MinimizeBox = false;
    this.MinimumSize = new System.Drawing.Size(475, 304);
    this.Name = "LsnActCountFm_Squad";
    this.Text = "报课统计";
    this.Load += new System.EventHandler(this.LsnActCountFm_Squad_Load);
    ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
    this.panel1.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  /// <summary>
  /// Copies the bound rows into a new eight-column DataTable and prints it.
  /// </summary>
  private void btnPrint_Click(object sender, EventArgs e)
  {
    PrintDataTable PrintDataTable = new PrintDataTable();
    DataTable dataTable = new DataTable();
    dataTable.Columns.AddRange(
                      new List<DataColumn>()
                    {
                        new DataColumn("序号"),
                        new DataColumn("年级"),
                        new DataColumn("班级"),
                        new DataColumn("正课节数"),
                        new DataColumn("早自习节数"),
                        new DataColumn("晚自习节数"),
                        new DataColumn("周课时总数"),
                        new DataColumn("已排节数")
                    }.ToArray()
                    );
    // Row values must stay in the same order as the columns added above.
    foreach (VcSqdLsnCountItem item in gridViewBind.DataSource)
    {
      dataTable.Rows.Add(new object[]
                {
                item.ReSequence,
                item.GradeName,
                item.SquadName,
                item.CommonCount,
				item.MorningCount,
                item.NightCount,
				item.LessonCount,
                item.ActCount
                });
    }

    PrintDataTable.Print(dataTable, "开班统计", true);
  }
}
