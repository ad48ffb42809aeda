/*
 * Shows, for the room picked in a tree, one row per exam screening with its subject, class and
 * invigilators, and lets the user export the rows to an Excel sheet, print them, or edit a row's
 * invigilators. Load creates the grid binding, fills the tree and selects the first room node.
 * Each selection, name-style toggle or successful edit goes back through LoadData, which queries
 * the acts for that room and rebinds the grid. Export and print both read the binding's
 * DataSource, so they output the rows the grid last showed. The painting handler caches a rule
 * result on each act, using the shared ActRuleHelper.
 */
using Core;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Pub;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI.New.Exam.QueryDetails;
using View.ClientUI.Class;
using View.ClientUI.Class.ExamExport;


namespace View.ClientUI.New.Exam.QueryDetails
{
    public class ExamPlanRoomQueryFm : Form
    {
        /// <summary>
        /// 这东西不仅仅是一个绑定模型，更是一个数据上下文对象。
        /// </summary>
        IGridViewBind<ExamRoomExport> examGridViewBind;
        /// <summary>
        /// Rule checker used only by the invigilator-cell painting to score each act; a new
        /// instance replaces it after each successful invigilator edit.
        /// </summary>
        ActRuleHelper helper;

        private IContainer components;
        private Panel panel1;
        private Splitter splitter1;
        private Panel panel2;
        private Label label2;
        private Panel panel3;
        private Button btnPrint;
        private Button btnExport;
        private Panel panel4;
        private ExDataGridView dgvRooms;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 场次名称;
        private DataGridViewTextBoxColumn 考试时间;
        private DataGridViewTextBoxColumn 考试科目;
        private DataGridViewTextBoxColumn 班级名称;
        private DataGridViewTextBoxColumn 监考老师;
        private RadioButton radTeacherShortName;
        private RadioButton radTeacherFullName;
        private TreeViewEnhanced tvRoom;

        public ExamPlanRoomQueryFm()
        {
            InitializeComponent();
            helper = new ActRuleHelper();
        }

        private void ExamPlanRoomQueryFm_Load(object sender, EventArgs e)
        {
            // The binding must exist before InitSquadTree runs, because setting SelectedNode there
            // raises AfterSelect, and that handler calls LoadData, which binds rows.
            examGridViewBind = new GridViewBind<ExamRoomExport>(dgvRooms,
                VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel,
                 0);

            InitSquadTree();

            // With a room node already selected this loads the same room again; with none selected
            // LoadData returns and the grid stays empty.
            LoadData();

            new FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);

            // Sellers can view the plan but cannot export or print it.
            if (AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;
                btnPrint.Enabled = false;
            }
        }

        private void LoadData()
        {
            // Screenings are fetched before the node check, so they are queried even when nothing
            // is selected; their order sets the row order of the grid.
            var screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);
            var node = this.tvRoom.SelectedNode;
            // With no selected node, or a tag that is not an EntityIdf, the grid and title keep
            // their previous contents.
            if (node == null) return;
            if (node.Tag != null && node.Tag is EntityIdf)
            {
                label2.Text = (node.Tag as EntityIdf).Name + "(教室安排)";
                // The filter narrows the acts to the current solution, the current examination and
                // the room id held in the node tag, so subActs holds only this room's acts.
                var subActs = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QuerySubjectActs
                    (new WhereList {
                    new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId),
                    new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId),
                    new WhereNodeInt("RoomId", (node.Tag as EntityIdf).EntityId) });

                // Builds one row per screening, in screening order. A screening with no act for
                // this room gets a placeholder act that holds only the screening, so every
                // session still shows. If a screening has several acts, only the first is used.
                var subActList = new List<EnVCExamSubjectAct>();
                foreach (var screening in screenings)
                {
                    // Acts are matched to screenings by ScreeningId against the screening's
                    // AutoId; an act whose screening is not in the list produces no row.
                    var item = subActs.FirstOrDefault(i => i.ScreeningId == screening.AutoId);
                    if (item != null) subActList.Add(item);
                    else subActList.Add(new EnVCExamSubjectAct() { ScreeningId = screening.AutoId, Screening = screening });
                }

                // The name style is chosen when the rows are built, so switching it needs a
                // reload.
                examGridViewBind.Binding(subActList.Select(i => new ExamRoomExport(i, radTeacherFullName.Checked)).ToList().ReSequence());
            }
        }

        private void InitSquadTree()
        {
            // A null tree leaves tvRoom empty and nothing selected, so the later LoadData call
            // returns at its null-node check.
            var entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForExamRoomList();
            if (entityTreeNode == null) return;

            this.tvRoom.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(entityTreeNode.Nodes).ToArray());
            if (this.tvRoom.Nodes.Count > 0)
            {
                this.tvRoom.ExpandAll();
                var nodeList = Helper.TreeViewHepler.GetAllNodes(this.tvRoom.Nodes);
                // Selects the first class node. If there is none, SelectedNode becomes null and
                // LoadData shows nothing.
                var node = nodeList.FirstOrDefault(item => item.Tag is EntityIdf);
                this.tvRoom.SelectedNode = node;
                this.tvRoom.Focus();
            }
        }

        private void tvRoom_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Example: solution "Plan.2" and exam "Mid" give "Plan_2_Mid", and the dialog then
            // suggests "Plan_2_Mid_" followed by the title text, such as "Plan_2_Mid_Room1(教室安排)".
            var filename = VC4WinFmApp.SolutionEngine.Solution.Name + "_" + VC4WinFmApp.SolutionEngine.Examination.Name;

            // Dots in the solution and exam names become underscores. The class name appended
            // afterwards is not changed.
            if (!string.IsNullOrEmpty(filename))
                filename = filename.Replace('.', '_');

            var path = ExFileDialog.GetSaveFileName("保存临时文件", filename + "_" + label2.Text, VC4WinFmApp.Path_ScheduleOutput);

            // An empty or null path, as when no file is chosen, skips the whole export.
            if (!string.IsNullOrEmpty(path))
            {
                var list = examGridViewBind.DataSource;

                // Each row becomes six strings in the sheet's column order: sequence, screening
                // name, time, subject, invigilators, class. This matches the header list below,
                // while the grid shows the class before the invigilators.
                List<List<string>> rlist = new List<List<string>>();
                foreach (var item in list)
                    rlist.Add(new List<string>() { item.ReSequence.ToString(), item.ScreeningName, item.ScreeningTime, item.SubjectName, item.TeacherNames, item.SquadName });

                Aspose.Cells.Workbook book = new Aspose.Cells.Workbook();
                // The workbook's default sheets are removed so it holds only the one added next;
                // Add returns the new sheet's index, which is used to fetch it.
                book.Worksheets.Clear();
                Aspose.Cells.Worksheet sheet = book.Worksheets[book.Worksheets.Add()];
                sheet.Name = label2.Text;
                // The "(教室安排)" suffix is stripped and "教室安排表" appended, so a title of
                // "Room1(教室安排)" becomes "Room1教室安排表".
                sheet.Cells[0, 0].PutValue(label2.Text.Replace("(教室安排)","") + "教室安排表");

                sheet.Cells[0, 0].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.IsTextWrapped = true;
                sheet.Cells[0, 0].Style.Font.Name = "微软雅黑";
                sheet.Cells[0, 0].Style.Font.Size = 14;
                sheet.Cells[0, 0].Style.Font.IsBold = true;
                // Row 0 is the title, merged across all six columns. Row 1 holds the headers, and
                // data starts at row 2.
                sheet.Cells.Merge(0, 0, 1, 6);
                sheet.Cells.SetRowHeight(0, 35);

                // r and c are the row and column cursors; r stays 1 for the header row, and c is
                // reset to 0 before the header loop uses it.
                int c = 1; int r = 1;
                List<string> heads = new List<string>() { "序号", "场次名称", "考试时间", "考试科目", "监考老师", "考试班级" };
                c = 0;
                foreach (var head in heads)
                {
                    sheet.Cells[r, c].PutValue(head);
                    sheet.Cells[r, c].Style.IsTextWrapped = true;
                    sheet.Cells[r, c].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[r, c].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[r, c].Style.Font.Name = "微软雅黑";
                    sheet.Cells[r, c].Style.Font.Size = 11;
                    sheet.Cells[r, c].Style.Font.IsBold = true;
                    sheet.Cells.SetColumnWidth(c, 25);
                    sheet.Cells.SetRowHeight(r, 20);
                    c++;
                }
                r = 2;

                foreach (var rl in rlist)
                {
                    c = 0;
                    foreach (var l in rl)
                    {
                        sheet.Cells[r, c].PutValue(l);
                        sheet.Cells[r, c].Style.IsTextWrapped = true;
                        sheet.Cells[r, c].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        sheet.Cells[r, c].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        sheet.Cells.SetColumnWidth(c, 25);
                        c++;
                    }
                    // Data rows are 50 high with wrapped text, against 35 for the title row and 20
                    // for the header row; every used column gets width 25.
                    sheet.Cells.SetRowHeight(r, 50);
                    r++;
                }


                // A failed save, for example a locked file, is reported to the user and does not
                // propagate.
                try
                {
                    book.Save(path);

                    ExUI.ShowInfo("导出成功！文件路径为：" + path);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("导出失败！失败原因：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Handles the print button.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            PrintDataTable pdt = new PrintDataTable();
            var dt = new DataTable();
            dt.Columns.AddRange(new List<DataColumn>() {
                new DataColumn("序号"),
                new DataColumn("场次名称"),
                new DataColumn("考试时间"),
                new DataColumn("考试科目"),
                new DataColumn("考试班级"),
                new DataColumn("监考老师")
            }.ToArray());
            // Prints the bound rows, so the printout matches the grid: same columns in the same
            // order, with the class before the invigilators.
            foreach (var item in examGridViewBind.DataSource)
                dt.Rows.Add(item.ReSequence, item.ScreeningName, item.ScreeningTime, item.SubjectName, item.SquadName, item.TeacherNames);

            pdt.YUnit = 60;
            pdt.Print(dt, this.label2.Text, true);
        }

        private void dgvRooms_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // CurrentRow is used rather than e.RowIndex, so a double-click on a column header also
            // opens the dialog for the current row.
            if (dgvRooms.CurrentRow != null)
            {
                var vmModel = dgvRooms.CurrentRow.DataBoundItem as ExamRoomExport;
                if (vmModel != null)
                {
                    var form = new ExamTeacherSetting();
                    // The dialog edits a copy of the ids. The act changes only when the user
                    // presses OK.
                    form.Ids = vmModel.Act.TeacherIds.ToList();
                    form.Act = vmModel.Act;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        vmModel.Act.TeacherIds = form.Ids;
                        // The act is updated in place before the call, so the row object holds the
                        // new ids even when ret.Key reports failure, since no reload follows a
                        // failure.
                        var ret = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.UpdateSubjectActs(new List<EnVCExamSubjectAct>() { vmModel.Act });
                        if (ret.Key)
                        {
                            ExUI.ShowInfo("修改成功！");
                            // A fresh helper and a reload make the conflict colours be worked out
                            // again after the change.
                            helper = new ActRuleHelper();
                            LoadData();
                        }
                        else
                        {
                            ExUI.ShowInfo("修改失败！");
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Colours only the invigilator column. The rule result is computed once per act and cached
        /// on it through IsFirst and Rule, so repainting does not call GetError again. A result of
        /// 1 paints gold, 2 paints red, and any other value keeps the default colours.
        /// </summary>
        private void dgvRooms_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells, with index -1, are skipped. The column is found by its
            // DataPropertyName, so the colouring follows the bound property, not the column's name
            // or position.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvRooms.Columns[e.ColumnIndex].DataPropertyName == "TeacherNames")
            {
                var act = dgvRooms.Rows[e.RowIndex].DataBoundItem as ExamRoomExport;

                int ret = 0;
                // Once IsFirst is set, later repaints read the cached Rule, so the result stays
                // until LoadData supplies newly queried acts.
                if (!act.Act.IsFirst)
                {
                    ret = helper.GetError(act.Act);
                    act.Act.Rule = ret;
                    act.Act.IsFirst = true;
                } else
                    ret = act.Act.Rule;

                if (ret == 1) //黄
                {
                    e.CellStyle.ForeColor = Color.FromArgb(255, 255, 215, 0);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(255, 255, 215, 0);
                }
                else if (ret == 2)//红
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Only this radio button is hooked up. Toggling either button changes this one's Checked
        /// state, so one handler covers both.
        /// </summary>
        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            // LoadData passes radTeacherFullName.Checked to each ExamRoomExport, so rows are
            // rebuilt with the name style of whichever button is now checked.
            LoadData();
        }

        /// <summary>
        /// Designer components are disposed only on an explicit dispose, then the base form
        /// disposes its controls.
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
        /// Docking is laid out from the last-added control. In panel2, label2 takes the top, panel3
        /// sits below it and panel4 fills the rest; on the form, panel1 docks left, the splitter
        /// sits beside it and panel2 fills the remainder. Each grid column binds by
        /// DataPropertyName to an ExamRoomExport property, and the class column's Name is 考试班级
        /// though its field is 班级名称. radTeacherFullName is checked before its handler is attached,
        /// so no LoadData runs during setup.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tvRoom = new TreeViewEnhanced();
            this.splitter1 = new Splitter();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.dgvRooms = new ExDataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.场次名称 = new DataGridViewTextBoxColumn();
            this.考试时间 = new DataGridViewTextBoxColumn();
            this.考试科目 = new DataGridViewTextBoxColumn();
            this.班级名称 = new DataGridViewTextBoxColumn();
            this.监考老师 = new DataGridViewTextBoxColumn();
            this.panel3 = new Panel();
            this.btnPrint = new Button();
            this.btnExport = new Button();
            this.label2 = new Label();
            this.radTeacherShortName = new RadioButton();
            this.radTeacherFullName = new RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)(this.dgvRooms)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvRoom);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(136, 488);
            this.panel1.TabIndex = 0;
            // 
            // tvRoom
            // 
            this.tvRoom.BorderStyle = BorderStyle.None;
            this.tvRoom.Dock = DockStyle.Fill;
            this.tvRoom.Location = new Point(0, 0);
            this.tvRoom.Margin = new Padding(2);
            this.tvRoom.Name = "tvRoom";
            this.tvRoom.Size = new Size(136, 488);
            this.tvRoom.TabIndex = 1;
            this.tvRoom.AfterSelect += new TreeViewEventHandler(this.tvRoom_AfterSelect);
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
            this.panel4.Controls.Add(this.dgvRooms);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 81);
            this.panel4.Margin = new Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(25);
            this.panel4.Size = new Size(630, 407);
            this.panel4.TabIndex = 3;
            // 
            // dgvRooms
            // 
            this.dgvRooms.AllowUserToAddRows = false;
            this.dgvRooms.AllowUserToDeleteRows = false;
            this.dgvRooms.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRooms.BackgroundColor = Color.White;
            this.dgvRooms.BorderStyle = BorderStyle.Fixed3D;
            this.dgvRooms.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvRooms.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("微软雅黑", 12F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvRooms.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRooms.ColumnHeadersHeight = 40;
            this.dgvRooms.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.场次名称,
            this.考试时间,
            this.考试科目,
            this.班级名称,
            this.监考老师});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvRooms.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRooms.Dock = DockStyle.Fill;
            this.dgvRooms.GridColor = SystemColors.ControlDarkDark;
            this.dgvRooms.Location = new Point(25, 25);
            this.dgvRooms.Margin = new Padding(2);
            this.dgvRooms.Name = "dgvRooms";
            this.dgvRooms.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgvRooms.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRooms.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvRooms.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvRooms.RowTemplate.Height = 60;
            this.dgvRooms.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRooms.Size = new Size(580, 357);
            this.dgvRooms.TabIndex = 1;
            this.dgvRooms.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvRooms_CellDoubleClick);
            this.dgvRooms.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvRooms_CellPainting);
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
            this.考试时间.FillWeight = 15F;
            this.考试时间.HeaderText = "考试时间";
            this.考试时间.Name = "考试时间";
            this.考试时间.ReadOnly = true;
            // 
            // 考试科目
            // 
            this.考试科目.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.考试科目.DataPropertyName = "SubjectName";
            this.考试科目.FillWeight = 15F;
            this.考试科目.HeaderText = "考试科目";
            this.考试科目.Name = "考试科目";
            this.考试科目.ReadOnly = true;
            // 
            // 班级名称
            // 
            this.班级名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.班级名称.DataPropertyName = "SquadName";
            this.班级名称.FillWeight = 20F;
            this.班级名称.HeaderText = "考试班级";
            this.班级名称.Name = "考试班级";
            this.班级名称.ReadOnly = true;
            // 
            // 监考老师
            // 
            this.监考老师.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.监考老师.DataPropertyName = "TeacherNames";
            this.监考老师.FillWeight = 30F;
            this.监考老师.HeaderText = "监考老师";
            this.监考老师.Name = "监考老师";
            this.监考老师.ReadOnly = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radTeacherShortName);
            this.panel3.Controls.Add(this.radTeacherFullName);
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
            this.btnExport.Text = "导出";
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
            this.label2.Text = "(教室安排)";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new Point(286, 28);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new Size(71, 16);
            this.radTeacherShortName.TabIndex = 13;
            this.radTeacherShortName.Text = "教师简称";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new Point(286, 10);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new Size(71, 16);
            this.radTeacherFullName.TabIndex = 12;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "教师全名";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new EventHandler(this.radTeacherFullName_CheckedChanged);
            // 
            // ExamPlanRoomQueryFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(768, 488);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "ExamPlanRoomQueryFm";
            this.Text = "教室安排查询";
            this.Load += new EventHandler(this.ExamPlanRoomQueryFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvRooms)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
