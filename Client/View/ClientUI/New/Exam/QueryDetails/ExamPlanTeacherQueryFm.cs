/*
 * Shows one teacher's duties in each screening of the current examination, picked from a teacher
 * tree, and exports the list to an Excel workbook or prints it. On load the grid binding is
 * created, the tree is built and its first teacher node is selected. Each selection runs LoadData,
 * which queries the subject acts where the teacher fills any of seven teacher columns and pads the
 * result to one row per screening. Export and print both read the rows bound in examGridViewBind.
 * Both also take label2.Text, which LoadData sets, as the name of the file, sheet or printout.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;
using View.ClientUI.Class.ExamExport;
using System.Data;
using Aspose.Cells;
using Font = System.Drawing.Font;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;

namespace View.ClientUI.New.Exam.QueryDetails
{
    /// <summary>
    /// 考试计划执教查询
    /// </summary>
    public class ExamPlanTeacherQueryFm : Form
    {
        #region 全局变量

        /// <summary>
        /// Holds the rows now shown in dgvTeachers. Export and print read its DataSource, so they
        /// always reflect the teacher that was loaded last. It stays null until the Load handler
        /// creates it.
        /// </summary>
        private IGridViewBind<ExamTeacherExport> examGridViewBind;

        private IContainer components;
        private Panel panel1;
        private Splitter splitter1;
        private Panel panel2;
        private Label label2;
        private Panel panel3;
        private Button btnPrint;
        private Button btnExport;
        private Panel panel4;
        private ExDataGridView dgvTeachers;
        /// <summary>
        /// Each of these six columns binds to an ExamTeacherExport property through its
        /// DataPropertyName in InitializeComponent. Renaming one of those properties means renaming
        /// the DataPropertyName as well.
        /// </summary>
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 场次名称;
        private DataGridViewTextBoxColumn 考试时间;
        private DataGridViewTextBoxColumn 考试科目;
        private DataGridViewTextBoxColumn 班级名称;
        private DataGridViewTextBoxColumn 考试场地;
        private TorsaRen.Pub.TreeViewEnhanced tvTeacher;

        #endregion

        #region 运行期控制

        /// <summary>
        /// 运行期控制函数–构造函数
        /// </summary>
        public ExamPlanTeacherQueryFm()
        {
            InitializeComponent();
        }

        #endregion

        #region 事件方法

        //在加载页面时触发
        private void ExamPlanTeacherQueryFm_Load(object sender, EventArgs e)
        {


            // The binding must exist before InitSquadTree runs, because selecting the first
            // teacher there raises AfterSelect, which calls LoadData and binds through this
            // object.
            examGridViewBind = new GridViewBind<ExamTeacherExport>(dgvTeachers, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            InitSquadTree();
            // InitSquadTree's selection has already loaded the grid once, so this call runs the
            // same query a second time for the same teacher.
            LoadData();

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

            // Reseller accounts may view the plan but cannot export or print it.
            if (AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;
                btnPrint.Enabled = false;
            }
        }

        private void LoadData()
        {
            // The screening list is fetched before the selected node is checked, so this query
            // runs even on calls that return early.
            IList<EnVCExamScreening> screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);

            var node = tvTeacher.SelectedNode;

            // The tree can be empty or have no teacher node to select; then the grid keeps
            // whatever it last showed.
            if (node == null)
                return;


            // Nodes whose Tag is not an EntityIdf leave both the label and the grid as they were.
            if (node.Tag != null && node.Tag is EntityIdf)
            {
                // This text is reused as the export file name suffix, the worksheet name and the
                // print title, and the export strips the "的考试计划" suffix from it again.
                label2.Text = (node.Tag as EntityIdf).Name + "的考试计划";

                var dataMng = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng;
                var whereList = new WhereList();
                // The acts are limited to the current solution and examination. The teacher's
                // entity id is then checked against the seven teacher columns named in the
                // comma-separated list.
                whereList.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
                whereList.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
                whereList.Add(new WhereNodeIntMultiattribute("Teacher1Id,Teacher2Id,Teacher3Id,Teacher4Id,Teacher5Id,Teacher6Id,Teacher7Id", (node.Tag as EntityIdf).EntityId));
                var actList = dataMng.QuerySubjectActs(whereList);

                List<EnVCExamSubjectAct> subjectActModels = new List<EnVCExamSubjectAct>();
                // The grid gets one row for each screening, in screening order, even where the
                // teacher has no duty, so the teacher's plan always lists every session.
                foreach (var sm in screenings)
                {
                    // If the teacher has several acts in one screening, only the first one is
                    // shown.
                    var actTeacher = actList.FirstOrDefault(item => item.ScreeningId == sm.AutoId);
                    if (actTeacher != null)
                        subjectActModels.Add(actTeacher);
                    else
                    {
                        // This placeholder row carries only the screening, so the subject, class
                        // and room cells come out empty for that session.
                        subjectActModels.Add(new EnVCExamSubjectAct() { ScreeningId = sm.AutoId, Screening = sm });
                    }

                }


                // ReSequence renumbers the rows after the placeholders are merged in, so the 序号
                // column runs on without gaps.
                examGridViewBind.Binding(subjectActModels.Select(item => new ExamTeacherExport(item)).ToList().ReSequence());
            }

        }

        private void InitSquadTree()
        {
            // If the builder returns no root, the tree stays empty. LoadData then finds no
            // selected node and returns.
            EntityTreeNode rootNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForTeacherList();

            if (rootNode == null)
                return;

            // Only the root's children are added, so the root itself never appears in the tree.
            tvTeacher.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(rootNode.Nodes).ToArray());
            if (tvTeacher.Nodes.Count > 0)
            {
                tvTeacher.ExpandAll();
                //选中第一个
                var allNodes = Helper.TreeViewHepler.GetAllNodes(tvTeacher.Nodes);
                // The first node in the flattened list that carries an EntityIdf is chosen, so
                // nodes without an EntityIdf are skipped. If there is no such node, SelectedNode
                // becomes null and LoadData returns without binding.
                var fNode = allNodes.FirstOrDefault(item => item.Tag is EntityIdf);
                tvTeacher.SelectedNode = fNode;
                tvTeacher.Focus();
            }
        }

        //选中节点触发
        private void tvTeacher_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // This handler also fires when InitSquadTree sets the selection in code, not only when
            // the user clicks.
            LoadData();
        }

        //点击导出Excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The solution and examination names are joined with a dot, and every dot is then
            // turned into an underscore. For example, "A.B" and "C" give "A_B_C". The only dot
            // left in the suggested name is the one added before the label text.
            string fileName = VC4WinFmApp.SolutionEngine.Solution.Name + "." + VC4WinFmApp.SolutionEngine.Examination.Name;
            if (!string.IsNullOrEmpty(fileName))
                fileName = fileName.Replace('.', '_');

            // With a solution "A.B", an examination "C" and the label "X的考试计划", the suggested name
            // is "A_B_C.X的考试计划". The dialog starts in the schedule output folder. An empty or null
            // path skips the export, so nothing is built or written.
            string path = ExFileDialog.GetSaveFileName(VCClientAppCommon.ExcelFilter, fileName + "." + label2.Text, VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(path))
            {
                // The padding rows that LoadData adds for screenings without a duty are exported
                // too, so every screening appears in the file.
                var source = examGridViewBind.DataSource;

                //进行数据的组织
                var datasourceList = new List<List<string>>();
                foreach (var item in source)
                {
                    datasourceList.Add(new List<string>()
                    {
                        item.ReSequence.ToString(),
                        item.ScreeningName,
                        item.ScreeningTime,
                        item.SubjectName,
                        item.SquadName,
                        item.RoomName
                    });
                }

                var wk = new Workbook();
                // A new workbook starts with a default sheet; clearing it leaves the teacher's
                // plan as the only sheet.
                wk.Worksheets.Clear();
                // Add returns the index of the new sheet, and that index is used to fetch the
                // sheet itself.
                var ws = wk.Worksheets[wk.Worksheets.Add()];
                ws.Name = label2.Text;

                // The "的" is dropped from the title. For example, "X的考试计划" becomes "X考试计划".
                ws.Cells[0, 0].PutValue(label2.Text.Replace("的考试计划", "") + "考试计划");
                ws.Cells[0, 0].Style.VerticalAlignment = TextAlignmentType.Center;
                ws.Cells[0, 0].Style.HorizontalAlignment = TextAlignmentType.Center;
                ws.Cells[0, 0].Style.IsTextWrapped = true;
                ws.Cells[0, 0].Style.Font.Name = "微软雅黑";
                ws.Cells[0, 0].Style.Font.Size = 14;
                ws.Cells[0, 0].Style.Font.IsBold = true;

                // The title spans the six data columns, A to F.
                ws.Cells.Merge(0, 0, 1, 6);
                ws.Cells.SetRowHeight(0, 35);

                // The layout is the title in row 0, the headers in row 1 and the data from row 2.
                // The column index m is reset before each row.
                int m = 1, nRow = 1;
                // These headers must stay in the same order as the fields added to datasourceList
                // above.
                List<string> bindList = new List<string> { "序号", "场次名称", "考试时间", "考试科目", "班级名称", "考试场地" };
                m = 0;
                foreach (var item in bindList)
                {
                    // Headers go in row 1, directly under the merged title in row 0, one column
                    // per entry starting at column 0.
                    ws.Cells[nRow, m].PutValue(item);
                    ws.Cells[nRow, m].Style.IsTextWrapped = true;
                    ws.Cells[nRow, m].Style.VerticalAlignment = TextAlignmentType.Center;
                    ws.Cells[nRow, m].Style.HorizontalAlignment = TextAlignmentType.Center;
                    ws.Cells[nRow, m].Style.Font.Name = "微软雅黑";
                    ws.Cells[nRow, m].Style.Font.Size = 11;
                    ws.Cells[nRow, m].Style.Font.IsBold = true;
                    // Every column gets a width of 25. The data loop sets the same width again, so
                    // both loops must change together.
                    ws.Cells.SetColumnWidth(m, 25);
                    ws.Cells.SetRowHeight(nRow, 20);
                    m++;
                }

                nRow = 2;
                // A data item at index i lands in row i + 2. For example, the third screening (i =
                // 2) is written to row 4, which is row 5 in Excel.
                foreach (var item in datasourceList)
                {
                    m = 0;
                    // Cells are written in the order of datasourceList, which has to match the
                    // header order in bindList.
                    foreach (var cell in item)
                    {
                        ws.Cells[nRow, m].PutValue(cell);
                        ws.Cells[nRow, m].Style.IsTextWrapped = true;
                        ws.Cells[nRow, m].Style.VerticalAlignment = TextAlignmentType.Center;
                        ws.Cells[nRow, m].Style.HorizontalAlignment = TextAlignmentType.Center;
                        ws.Cells.SetColumnWidth(m, 25);
                        m++;
                    }
                    // The data rows are 50 high so that wrapped text fits, while the header row is
                    // 20.
                    ws.Cells.SetRowHeight(nRow, 50);
                    nRow++;
                }


                // Only saving is guarded. A file that is locked or a path that cannot be written
                // is reported to the user, not thrown.
                try
                {
                    // The workbook is written only after every cell is filled. A failure here
                    // leaves no partial workbook in memory that could be retried, and the user
                    // must export again.
                    wk.Save(path);
                    ExUI.ShowInfo("文件已成功导出！\n保存路径：" + path);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("文件导出过程中出现异常，请稍后再试！\n异常信息：" + ex.Message);
                }
            }
        }



        //点击打印数据
        private void button2_Click(object sender, EventArgs e)
        {
            // The print table repeats the grid's six fields in the same order, reading the same
            // bound rows as the export.
            PrintDataTable printDataTable = new PrintDataTable();
            var dt = new DataTable();
            // The print table uses "班级", which matches the grid header, where the export uses
            // "班级名称".
            dt.Columns.AddRange(new List<DataColumn>() { new DataColumn("序号"), new DataColumn("场次名称"), new DataColumn("考试时间"), new DataColumn("考试科目"), new DataColumn("班级"), new DataColumn("考试场地") }.ToArray());

            foreach (var item in examGridViewBind.DataSource)
            {
                // ReSequence is stored as its numeric value here, while the export writes it as a
                // string.
                dt.Rows.Add(new object[] { item.ReSequence, item.ScreeningName, item.ScreeningTime, item.SubjectName, item.SquadName, item.RoomName });
            }

            printDataTable.YUnit = 60;

            // Unlike the export, which rewrites the title, the print title is the label text
            // exactly as it is shown.
            printDataTable.Print(dt, label2.Text, true);
        }


        //是否显示全名
        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            // LoadData rebuilds the grid from a fresh query for the selected teacher rather than
            // adjusting the existing rows.
            LoadData();
        }

        #endregion

        /// <summary>
        /// Disposing the base form also disposes the controls added to it, including the grid, the
        /// tree and the buttons.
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
        /// Lays out the tree docked left in panel1, a 2-pixel splitter, and panel2 filling the
        /// rest. Inside panel2 are label2 on top, the button bar panel3 below it, and the grid in
        /// panel4 with 25-pixel padding. The form adds panel2 before the splitter and panel1
        /// because WinForms docks the last-added control first, so the left panel and splitter take
        /// their space before panel2 fills what remains. The Load, AfterSelect and both Click
        /// handlers are wired here. label2 starts as "的考试计划" with no teacher name until LoadData
        /// sets it.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tvTeacher = new TorsaRen.Pub.TreeViewEnhanced();
            this.splitter1 = new Splitter();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.dgvTeachers = new ExDataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.场次名称 = new DataGridViewTextBoxColumn();
            this.考试时间 = new DataGridViewTextBoxColumn();
            this.考试科目 = new DataGridViewTextBoxColumn();
            this.班级名称 = new DataGridViewTextBoxColumn();
            this.考试场地 = new DataGridViewTextBoxColumn();
            this.panel3 = new Panel();
            this.btnPrint = new Button();
            this.btnExport = new Button();
            this.label2 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)(this.dgvTeachers)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvTeacher);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(136, 488);
            this.panel1.TabIndex = 0;
            // 
            // tvTeacher
            // 
            this.tvTeacher.BorderStyle = BorderStyle.None;
            this.tvTeacher.Dock = DockStyle.Fill;
            this.tvTeacher.Location = new Point(0, 0);
            this.tvTeacher.Margin = new Padding(2);
            this.tvTeacher.Name = "tvTeacher";
            this.tvTeacher.Size = new Size(136, 488);
            this.tvTeacher.TabIndex = 1;
            this.tvTeacher.AfterSelect += new TreeViewEventHandler(this.tvTeacher_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = SystemColors.ControlDark;
            this.splitter1.Location = new Point(136, 0);
            this.splitter1.Margin = new Padding(2);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(2, 488);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(138, 0);
            this.panel2.Margin = new Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(630, 488);
            this.panel2.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dgvTeachers);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 81);
            this.panel4.Margin = new Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(25);
            this.panel4.Size = new Size(630, 407);
            this.panel4.TabIndex = 3;
            // 
            // dgvTeachers
            // 
            this.dgvTeachers.AllowUserToAddRows = false;
            this.dgvTeachers.AllowUserToDeleteRows = false;
            this.dgvTeachers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTeachers.BackgroundColor = Color.White;
            this.dgvTeachers.BorderStyle = BorderStyle.Fixed3D;
            this.dgvTeachers.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvTeachers.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("微软雅黑", 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgvTeachers.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvTeachers.ColumnHeadersHeight = 40;
            this.dgvTeachers.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.场次名称,
            this.考试时间,
            this.考试科目,
            this.班级名称,
            this.考试场地});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("微软雅黑", 10.5F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = SystemColors.Desktop;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvTeachers.DefaultCellStyle = cellStyle;
            this.dgvTeachers.Dock = DockStyle.Fill;
            this.dgvTeachers.GridColor = SystemColors.ControlDarkDark;
            this.dgvTeachers.Location = new Point(25, 25);
            this.dgvTeachers.Margin = new Padding(2);
            this.dgvTeachers.Name = "dgvTeachers";
            this.dgvTeachers.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvTeachers.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvTeachers.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font("微软雅黑", 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.dgvTeachers.RowsDefaultCellStyle = rowsStyle;
            this.dgvTeachers.RowTemplate.Height = 60;
            this.dgvTeachers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTeachers.Size = new Size(580, 357);
            this.dgvTeachers.TabIndex = 0;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = "ReSequence";
            this.序号.FillWeight = 10F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 场次名称
            // 
            this.场次名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.场次名称.DataPropertyName = "ScreeningName";
            this.场次名称.FillWeight = 12F;
            this.场次名称.HeaderText = "场次名称";
            this.场次名称.Name = "场次名称";
            this.场次名称.ReadOnly = true;
            // 
            // 考试时间
            // 
            this.考试时间.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.考试时间.DataPropertyName = "ScreeningTime";
            this.考试时间.FillWeight = 20F;
            this.考试时间.HeaderText = "考试时间";
            this.考试时间.Name = "考试时间";
            this.考试时间.ReadOnly = true;
            // 
            // 考试科目
            // 
            this.考试科目.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.考试科目.DataPropertyName = "SubjectName";
            this.考试科目.FillWeight = 20F;
            this.考试科目.HeaderText = "考试科目";
            this.考试科目.Name = "考试科目";
            this.考试科目.ReadOnly = true;
            // 
            // 班级名称
            // 
            this.班级名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.班级名称.DataPropertyName = "SquadName";
            this.班级名称.FillWeight = 20F;
            this.班级名称.HeaderText = "班级";
            this.班级名称.Name = "班级";
            this.班级名称.ReadOnly = true;
            // 
            // 考试场地
            // 
            this.考试场地.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.考试场地.DataPropertyName = "RoomName";
            this.考试场地.FillWeight = 20F;
            this.考试场地.HeaderText = "考试场地";
            this.考试场地.Name = "考试场地";
            this.考试场地.ReadOnly = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnPrint);
            this.panel3.Controls.Add(this.btnExport);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 27);
            this.panel3.Margin = new Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(630, 54);
            this.panel3.TabIndex = 2;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(154, 10);
            this.btnPrint.Margin = new Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(108, 34);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.button2_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(24, 10);
            this.btnExport.Margin = new Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(102, 34);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出Excel";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // label2
            // 
            this.label2.BackColor = SystemColors.Control;
            this.label2.Dock = DockStyle.Top;
            this.label2.Location = new Point(0, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(630, 27);
            this.label2.TabIndex = 1;
            this.label2.Text = "的考试计划";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ExamPlanTeacherQueryFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(768, 488);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "ExamPlanTeacherQueryFm";
            this.Text = "考试计划执教查询";
            this.Load += new EventHandler(this.ExamPlanTeacherQueryFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvTeachers)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
