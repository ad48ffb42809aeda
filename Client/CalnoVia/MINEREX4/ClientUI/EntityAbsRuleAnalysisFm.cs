/*
 * A dialog lists entity rule analysis results in a read-only grid. On load it fetches the rules
 * from the schedule engine, optionally limited to the AutoId values of LimitSquadList, and sorts
 * them by AnalysisResult. It keeps the sorted list in a field and copies each rule into a
 * DataTable row numbered from 1. The details command maps a row's No value back to that list by
 * position. Cell painting colours the result column, and export writes the bound DataTable to an
 * .xls file. LimitSquadList only takes effect if it is set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX4.ClientUI.S3_RuleMng.RuleAnalysis;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.ExcelImportExport.ByAspose;

namespace CalnoVia.MINEREX4.ClientUI
{
    internal class EntityAbsRuleAnalysisFm : Form
    {
        private IContainer components = null;
        private Panel panel1;
        private Button OkBtn;
        private ExDataGridView EntityAbsRuleGrid;
        protected ToolStrip MainTs;
        private ToolStripButton ExportTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ViewDetailsTs;

        public EntityAbsRuleAnalysisFm()
        {
            InitializeComponent();

            // Columns are generated from the DataTable column names, so each grid column's
            // DataPropertyName matches names such as "AnalysisResult" that the cell-painting
            // handler compares against.
            EntityAbsRuleGrid.AutoGenerateColumns = true;
        }

        IList<EnVCSquad> limitSquadList = null;
        /// <summary>
        /// A null or empty list makes initEntityAbsRuleGrid pass null instead of an id set to
        /// GetEntityAbsRules.
        /// </summary>
        public IList<EnVCSquad> LimitSquadList { get { return limitSquadList; } set { limitSquadList = value; } }

        private void EntityAbsRuleAnalysisFm_Load(object sender, EventArgs e)
        {
            initEntityAbsRuleGrid();

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        IList<DtEntityAbsRule> entityAbsRuleList = null;
        private IList<DtEntityAbsRule> EntityAbsRuleList { get { return entityAbsRuleList; } }
        private void setEntityAbsRuleList(IList<DtEntityAbsRule> list)
        {
            entityAbsRuleList = list;
        }

        private void initEntityAbsRuleGrid()
        {
            RBTreeSet20<long> squadIdfs = LimitSquadList != null && LimitSquadList.Count > 0
                ? TelriRio2.ToRBTreeSet(LimitSquadList, enVCSquad => enVCSquad.AutoId)
                : null;

            setEntityAbsRuleList(VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetEntityAbsRules(squadIdfs));

            IEnumerable<DtEntityAbsRule> enumerable = EntityAbsRuleList;

            // The list is replaced by its sorted copy, so the No numbering below follows this
            // order and ViewDetailsTs_Click indexes into this same sorted list.
            setEntityAbsRuleList(TelriRio2.ToList(TelriRio2.OrderBy(enumerable, dtEntityAbsRule => dtEntityAbsRule.AnalysisResult)));

            DataTable dtbl = new DataTable("EntityAbsRuleAnalysis");
            dtbl.Columns.Add(new DataColumn("No", typeof(long)));
            dtbl.Columns.Add(new DataColumn("AnalysisResult", typeof(string)));
            dtbl.Columns.Add(new DataColumn("Name", typeof(string)));
            dtbl.Columns.Add(new DataColumn("Type", typeof(string)));
            dtbl.Columns.Add(new DataColumn("Parent", typeof(string)));
            dtbl.Columns.Add(new DataColumn("LsnActCount", typeof(int)));
            dtbl.Columns.Add(new DataColumn("LsnActCapacity", typeof(int)));
            dtbl.Columns.Add(new DataColumn("DblLsnActCount", typeof(int)));
            dtbl.Columns.Add(new DataColumn("DblLsnActCapacity", typeof(int)));


            VcTimeIndexConverter timeIdxConverter = new VcTimeIndexConverter(VC4WinFmApp.SolutionEngine.Solution, 10);

            VcSolution vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

            int idx = 1;
            foreach (DtEntityAbsRule entityAbsRule in EntityAbsRuleList)
            {
                ViewEntity viewEntity = ViewBuilder.GetEntityView(entityAbsRule.entityIdf);

                object[] newData = new object[dtbl.Columns.Count];
                // Numbering starts at 1, so row k carries No = k and maps to EntityAbsRuleList[k -
                // 1]. For example, the third rule gets No 3 and is read back as index 2.
                newData[0] = idx++;
                // The description text is stored, not the enum value, so the painting handler has
                // to compare strings against GetDescription results.
                newData[1] = entityAbsRule.AnalysisResult.GetDescription();
                newData[2] = viewEntity.Name;
                newData[3] = viewEntity.TheTypeText;
                newData[4] = viewEntity.Parent;
                newData[5] = entityAbsRule.LsnActCount;
                newData[6] = entityAbsRule.LsnActCapacity;
                newData[7] = entityAbsRule.DblLsnActCount;
                newData[8] = entityAbsRule.DblLsnActCapacity;

                dtbl.Rows.Add(newData);
            }

            EntityAbsRuleGrid.DataSource = dtbl;
        }

        private void EntityAbsRuleGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells arrive with index -1 and are skipped. Only the AnalysisResult column is
            // coloured.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0
                && EntityAbsRuleGrid.Columns[e.ColumnIndex].DataPropertyName == "AnalysisResult")
            {
                string analysisResult = EntityAbsRuleGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;

                if (!string.IsNullOrEmpty(analysisResult))
                {
                    AbsRule mx;
                    // Impossibly maps to Estop, Difficult or Common map to Ill, and any other
                    // description gets the default AbsRule value. ColorCfg then turns the chosen
                    // value into the cell's background.
                    if (analysisResult == RuleAnalysisResult.Impossibly.GetDescription())
                    {
                        mx = AbsRule.Estop;
                    }
                    else if (analysisResult == RuleAnalysisResult.Difficult.GetDescription()
                        || analysisResult == RuleAnalysisResult.Difficult.GetDescription()
                        || analysisResult == RuleAnalysisResult.Common.GetDescription())
                    {
                        mx = AbsRule.Ill;
                    }
                    else
                    {
                        mx = default(AbsRule);
                    }

                    e.CellStyle.BackColor = VC4WinFmApp.ColorCfg.RuleToColor(mx);
                }
            }
        }

        private void ExportTs_Click(object sender, EventArgs e)
        {
            string fileName = VC4WinFmApp.SolutionEngine.Solution.Name;
            // Dots in the solution name become underscores in the suggested file name.
            if (!string.IsNullOrEmpty(fileName))
                fileName = fileName.Replace('.', '_');
            string filter = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", fileName + "实体关系条件分析结果", VC4WinFmApp.Path_ScheduleOutput);
            // An empty path from the save dialog skips the export entirely.
            if (!string.IsNullOrEmpty(filter))
            {
                // The workbook bytes are built before the try block, so only the file write and
                // the success message are covered by the error handler.
                byte[] bytes = new TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl().DataTableToExcel(EntityAbsRuleGrid.DataSource as DataTable).ToArray();
                try
                {
                    // FileMode.Create overwrites an existing file at the chosen path.
                    FileStream fileStream = new FileStream(filter, FileMode.Create);
                    fileStream.Write(bytes, 0, bytes.Length);
                    fileStream.Close();
                    ExUI.ShowInfo("导出成功：" + filter);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("文件保存失败！"+ExDbg.GetExceptionInfo(ex));
                }
            }
        }

        private void EntityAbsRuleGrid_DoubleClick(object sender, EventArgs e)
        {
            // A double-click runs the same code path as the toolbar's details button.
            ExControl.ControlClick(ViewDetailsTs);
        }

        private void ViewDetailsTs_Click(object sender, EventArgs e)
        {
            // Cells[0] is the No column. Because the number travels with the cell value, it still
            // finds the right rule after the user re-sorts the grid.
            object idValue = EntityAbsRuleGrid.CurrentRow == null
                ? null
                : EntityAbsRuleGrid.CurrentRow.Cells[0].Value;
            if (null != idValue)
            {
                // A value that converts to 0 is treated as no selection.
                int recordNo = idValue.TryToInt32(0);
                if (recordNo != 0)
                {
                    // No - 1 is in range because every grid row came from one list entry and the
                    // grid does not allow adding rows.
                    DtEntityAbsRule EntityAbsRule = EntityAbsRuleList[recordNo - 1];
                    EntityAbsRuleDetailsFm efm = new EntityAbsRuleDetailsFm();
                    efm.EntityAbsRule = EntityAbsRule;
                    efm.ShowDialog();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the toolbar sits at the top, the OK panel is docked at the bottom,
        /// and the grid fills the rest. It also wires the load, painting, double-click and button
        /// click handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.OkBtn = new Button();
            this.EntityAbsRuleGrid = new ExDataGridView();
            this.MainTs = new ToolStrip();
            this.ExportTs = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ViewDetailsTs = new ToolStripButton();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.EntityAbsRuleGrid).BeginInit();
            this.MainTs.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 313);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(592, 60);
            this.panel1.TabIndex = 0;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(474, 22);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(75, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // EntityAbsRuleGrid
            // 
            this.EntityAbsRuleGrid.AllowUserToAddRows = false;
            this.EntityAbsRuleGrid.AllowUserToDeleteRows = false;
            this.EntityAbsRuleGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.EntityAbsRuleGrid.BackgroundColor = Color.White;
            this.EntityAbsRuleGrid.BorderStyle = BorderStyle.None;
            this.EntityAbsRuleGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.EntityAbsRuleGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.EntityAbsRuleGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            this.EntityAbsRuleGrid.ColumnHeadersHeight = 40;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("宋体", 10.5F);
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            defaultStyle.SelectionForeColor = SystemColors.Desktop;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.EntityAbsRuleGrid.DefaultCellStyle = defaultStyle;
            this.EntityAbsRuleGrid.Dock = DockStyle.Fill;
            this.EntityAbsRuleGrid.GridColor = SystemColors.ControlDarkDark;
            this.EntityAbsRuleGrid.Location = new Point(0, 25);
            this.EntityAbsRuleGrid.MultiSelect = false;
            this.EntityAbsRuleGrid.Name = "EntityAbsRuleGrid";
            this.EntityAbsRuleGrid.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("宋体", 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.EntityAbsRuleGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.EntityAbsRuleGrid.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font("宋体", 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.EntityAbsRuleGrid.RowsDefaultCellStyle = rowsStyle;
            this.EntityAbsRuleGrid.RowTemplate.Height = 40;
            this.EntityAbsRuleGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.EntityAbsRuleGrid.Size = new Size(592, 288);
            this.EntityAbsRuleGrid.TabIndex = 54;
            this.EntityAbsRuleGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.EntityAbsRuleGrid_CellPainting);
            this.EntityAbsRuleGrid.DoubleClick += new EventHandler(this.EntityAbsRuleGrid_DoubleClick);
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new ToolStripItem[] {
            this.ExportTs,
            this.toolStripSeparator1,
            this.ViewDetailsTs});
            this.MainTs.Location = new Point(0, 0);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new Size(592, 25);
            this.MainTs.TabIndex = 53;
            this.MainTs.Text = "toolStrip1";
            // 
            // ExportTs
            // 
            this.ExportTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ExportTs.ImageTransparentColor = Color.Magenta;
            this.ExportTs.Name = "ExportTs";
            this.ExportTs.Size = new Size(65, 22);
            this.ExportTs.Text = "导出";
            this.ExportTs.Click += new EventHandler(this.ExportTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // ViewDetailsTs
            // 
            this.ViewDetailsTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ViewDetailsTs.ImageTransparentColor = Color.Magenta;
            this.ViewDetailsTs.Name = "ViewDetailsTs";
            this.ViewDetailsTs.Size = new Size(96, 22);
            this.ViewDetailsTs.Text = "查看详细信息";
            this.ViewDetailsTs.Click += new EventHandler(this.ViewDetailsTs_Click);
            // 
            // EntityAbsRuleAnalysisFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(592, 373);
            this.Controls.Add(this.EntityAbsRuleGrid);
            this.Controls.Add(this.MainTs);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(600, 400);
            this.Name = "EntityAbsRuleAnalysisFm";
            this.Text = "实体关系条件分析";
            this.Load += new EventHandler(this.EntityAbsRuleAnalysisFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.EntityAbsRuleGrid).EndInit();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
