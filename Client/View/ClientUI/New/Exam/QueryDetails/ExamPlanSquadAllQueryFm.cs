/*
 * Shows each class's exam timetable as a grid with one column per exam session, grouped under one
 * spanning header per exam day, and one row per class that has at least one subject arrangement.
 * LoadData rebuilds the grid and fills the Headers, Screenings and Rows fields, and print and
 * export read those fields rather than the grid. The Load handler therefore runs LoadData before
 * the buttons are used. The subject, room and teacher check boxes and the full-name radio choose
 * what each cell shows, and every change to them triggers another LoadData. Print passes the rows
 * to PrintDataTable as a DataTable, and export writes an Aspose.Cells workbook with a title row, a
 * day row, session name and time rows, and then the class rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using Data.Exam;
using View.ClientUI.New.ViewSchedule;

namespace View.ClientUI.New.Exam.QueryDetails
{
    /// <summary>
    /// 班级考程
    /// </summary>
    public class ExamPlanSquadAllQueryFm : Form
    {
        /// <summary>
        /// Headers, Screenings and Rows keep what LoadData last put in the grid, so print and
        /// export output the same columns and cells as the screen. Headers leaves out the class
        /// column, and each Rows entry starts with the class name.
        /// </summary>
        IList<string> Headers;
        /// <summary>
        /// The full session list from the last load. Export uses its count to size the title merge
        /// and groups it again for the day row.
        /// </summary>
        IList<EnVCExamScreening> Screenings;
        /// <summary>
        /// One entry per class shown, each holding Headers.Count + 1 strings.
        /// </summary>
        IList<List<string>> Rows;

        public ExamPlanSquadAllQueryFm()
        {
            InitializeComponent();
        }

        #region 事件 ExamPlanSquadAllQueryFm_Load(object sender, EventArgs e)
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExamPlanSquadAllQueryFm_Load(object sender, EventArgs e)
        {
            // For a seller agency only print and export are disabled. The grid still loads.
            if (AgencyInfo.IsSeller)
            {
                this.btnExport.Enabled = false;
                this.btnPrint.Enabled = false;
            }
            // Print and export read the fields this fills.
            LoadData();
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            //表头
            for (int i = 1; i < dgvAllSquad.Columns.Count; ) dgvAllSquad.Columns.RemoveAt(1);

            // The loop above keeps removing index 1 while more than one column remains, so only
            // the designer's 班级 column at index 0 survives. For example, 6 columns go down to 1
            // after five removals.
            dgvAllSquad.Rows.Clear();

            // New lists replace the old ones, so nothing from an earlier load is carried over.
            Rows = new List<List<string>>();
            Headers = new List<string>();

            Screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);

            //表头
            IEnumerable<KeyValuePair<string, IList<Data.Exam.EnVCExamScreening>>> ByDay = Screenings.GroupBy(item => item.ExamTimeStr).OrderBy(item => item.Key).ToList();
            // Column 0 is the fixed 班级 column, so the day spans start at 1. For example, days with
            // 3 and 2 sessions get spans at column 1 (3 wide) and column 4 (2 wide).
            int index = 1;
            // Days are ordered by the ExamTimeStr text as a string, not as a parsed date.
            foreach (var item in ByDay)
            {
                foreach (var screening in item.Value)
                {
                    // AutoId is added to the column name so two sessions with the same name still
                    // get different column names.
                    dgvAllSquad.Columns.Add(screening.Name + screening.AutoId, screening.Name + Environment.NewLine + screening.ScreeningTime);
                    // Headers index i matches grid column i + 1, because the grid has the extra 班级
                    // column in front.
                    Headers.Add(screening.Name + Environment.NewLine + screening.ScreeningTime);
                }
                // The arguments are the day's first column and its session count. For the first
                // day, index is 1.
                dgvAllSquad.AddSpanHeader(index, item.Value.Count, item.Key);
                index += item.Value.Count;
            }
            // This loop also covers column 0, overriding whatever width setting it had before.
            foreach (DataGridViewColumn column in dgvAllSquad.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Every column, including the class column, gets the same weight, so they all
                // share the width equally.
                column.FillWeight = 10;
            }

            var squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
            var subjectacts = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs();
            // An id can appear once per arrangement. Contains below still matches it, and each
            // class still gets only one row.
            var squadid = subjectacts.Select(item => item.SquadId).ToList();
            //班级列
            squads = squads.Where(item => squadid.Contains(item.AutoId)).ToList();
            // Rows follow the order ListSquad returns. A class with no arrangement gets no row at
            // all, not an empty one.
            foreach (var squad in squads)
            {
                List<string> RowValues = new List<string>(); ;
                RowValues.Add(squad.Name);

                // The cells must walk ByDay in the same order as the header loop, or they would
                // sit under the wrong session.
                foreach (var item in ByDay)
                {
                    foreach (var screening in item.Value)
                    {
                        // Matches on both class and session, so one cell gathers every arrangement
                        // of this class in this session.
                        var subjectactsA = subjectacts.Where(a => a.SquadId == squad.AutoId && a.ScreeningId == screening.AutoId);
                        // The subject comes from the first match only. Rooms and teachers are
                        // joined from every match for this class and session.
                        var subjectact = subjectactsA.FirstOrDefault();
                        if (subjectact != null)
                        {
                            List<string> values = new List<string>();
                            if (cbSubject.Checked) values.Add(subjectact.SubjectName);
                            // Two matches in rooms A and B give "A、B". A room shared by both
                            // matches is listed twice.
                            if (cbRoom.Checked) values.Add(string.Join("、", subjectactsA.Select(a => a.RoomName).ToArray()));
                            // With the full-name radio checked this uses TeacherNames, and
                            // otherwise TeacherShortNames.
                            if (cbTeacher.Checked) values.Add(string.Join("、", subjectactsA.Select(a => radTeacherFullName.Checked ? a.TeacherNames : a.TeacherShortNames).ToArray()));
                            // The parts appear in the order subject, room, teacher. If all three
                            // boxes are unchecked the cell is an empty string.
                            RowValues.Add(string.Join(Environment.NewLine, values.ToArray()));
                        }
                        else RowValues.Add(string.Empty);
                    }
                }
                // The same values go to Rows and to the grid, which is why export and print match
                // the screen.
                Rows.Add(RowValues);
                dgvAllSquad.Rows.Add(RowValues.ToArray());
            }
        }
        #endregion

        #region 事件 btnPrint_Click(object sender, EventArgs e)
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintDataTable printExcel = new PrintDataTable();
            DataTable dataTable = new DataTable();

            // The class column is added first so that each row array, which begins with the class
            // name, lines up.
            dataTable.Columns.AddRange(new List<DataColumn>() { new DataColumn("班级") }.ToArray());
            foreach (string item in Headers)
            {
                string name = item;
                while (dataTable.Columns.Contains(name)) name += " ";
                // DataTable column names must be unique, but two sessions with the same name and
                // time give equal header text, because AutoId is not in Headers. The loop pads
                // with spaces, so "A\nT" twice becomes "A\nT" and "A\nT ".
                dataTable.Columns.Add(name);
            }

            foreach (var item in Rows)
            {
                // Each entry has one value for 班级 plus one per header, matching the columns just
                // built.
                dataTable.Rows.Add(item.ToArray());
            }
            printExcel.YUnit = 60;
            printExcel.Print(dataTable, "班级考程", true);
        }
        #endregion

        #region 事件 btnExport_Click(object sender, EventArgs e)
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The file name is the solution name and the exam name joined by "-".
            string fileName = VC4WinFmApp.SolutionEngine.Solution.Name + "-" + VC4WinFmApp.SolutionEngine.Examination.Name;
            // Dots become underscores so the name holds no dot before the .xlsx extension.
            if (!string.IsNullOrEmpty(fileName)) fileName = fileName.Replace('.', '_');
            string filePath = ExFileDialog.GetSaveFileName("导出文件", fileName + ".xlsx", VC4WinFmApp.Path_ScheduleOutput);
            // If no path comes back, nothing is written.
            if (!string.IsNullOrEmpty(filePath))
            {
                string filename = "班级考程";
                string fileurl = filePath;

                Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook();
                wk.Worksheets.Clear();
                // Clearing the default sheets first leaves exactly one sheet, the one added here.
                Aspose.Cells.Worksheet sheet = wk.Worksheets[wk.Worksheets.Add()];
                sheet.Name = filename;

                // The title is the exam name followed by 班级考程.
                sheet.Cells[0, 0].PutValue(VC4WinFmApp.SolutionEngine.Examination.Name + "班级考程");
                sheet.Cells[0, 0].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.IsTextWrapped = true; sheet.Cells[0, 0].Style.Font.Name = "微软雅黑"; sheet.Cells[0, 0].Style.Font.Size = 14; sheet.Cells[0, 0].Style.Font.IsBold = true;
                // The title spans the class column plus one column per session.
                sheet.Cells.Merge(0, 0, 1, Screenings.Count + 1);
                sheet.Cells.SetRowHeight(0, 35);

                sheet.Cells[1, 0].PutValue("班级");
                sheet.Cells[1, 0].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[1, 0].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                sheet.Cells[1, 0].Style.IsTextWrapped = true; sheet.Cells[1, 0].Style.Font.Name = "微软雅黑"; sheet.Cells[1, 0].Style.Font.Size = 11; sheet.Cells[1, 0].Style.Font.IsBold = true;
                // The 班级 cell covers rows 1 to 3, so it sits beside the day row and both session
                // header rows.
                sheet.Cells.Merge(1, 0, 3, 1);

                // Row 1 is the day row, and rows 2 and 3 are the session name and time rows.
                sheet.Cells.SetRowHeight(1, 25);
                sheet.Cells.SetRowHeight(2, 20);
                sheet.Cells.SetRowHeight(3, 20);
                sheet.Cells.SetColumnWidth(0, 25);

                // x is the zero-based column and y the zero-based row.
                int x = 1, y = 1;

                #region 表头
                x = 1;
                // This is grouped and sorted the same way as in LoadData, so the day spans line up
                // with the order of Headers.
                IEnumerable<KeyValuePair<string, IList<Data.Exam.EnVCExamScreening>>> ByDay = Screenings.GroupBy(item => item.ExamTimeStr).OrderBy(item => item.Key).ToList();
                foreach (var item in ByDay)
                {
                    // y is still 1 here, so every day label goes on the day row.
                    sheet.Cells[y, x].PutValue(item.Key);
                    sheet.Cells[y, x].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y, x].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y, x].Style.IsTextWrapped = true; sheet.Cells[y, x].Style.Font.Name = "微软雅黑"; sheet.Cells[y, x].Style.Font.Size = 11; sheet.Cells[y, x].Style.Font.IsBold = true;
                    // A day with 3 sessions at x = 1 merges columns 1 to 3 of row 1, and the next
                    // day starts at x = 4.
                    sheet.Cells.Merge(y, x, 1, item.Value.Count());
                    x += item.Value.Count();
                }
                // Row 2 takes the session names and row 3 the session times.
                y = 2; x = 1;
                foreach (string head in Headers)
                {
                    // Each header was built as name, NewLine, time, so splits[0] is the name and
                    // splits[1] is the time.
                    string[] splits = head.Replace(Environment.NewLine, "*").Split('*');
                    // The split is on '*', so a '*' inside a session name or time would also cut
                    // the text there.
                    sheet.Cells[y, x].PutValue(splits[0]);
                    sheet.Cells[y, x].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y, x].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y, x].Style.IsTextWrapped = true; sheet.Cells[y, x].Style.Font.Name = "微软雅黑"; sheet.Cells[y, x].Style.Font.Size = 11; sheet.Cells[y, x].Style.Font.IsBold = true;

                    // The time goes one row below the name, in the same column.
                    sheet.Cells[y + 1, x].PutValue(splits[1]);
                    sheet.Cells[y + 1, x].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y + 1, x].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    sheet.Cells[y + 1, x].Style.IsTextWrapped = true; sheet.Cells[y + 1, x].Style.Font.Name = "微软雅黑"; sheet.Cells[y + 1, x].Style.Font.Size = 11; sheet.Cells[y + 1, x].Style.Font.IsBold = true;
                    x++;
                }
                #endregion

                #region 内容
                // Data starts at row 4, below the title (0), day (1), name (2) and time (3) rows.
                y = 4;
                // Each class takes one sheet row, starting at row 4.
                foreach (List<string> RowValues in Rows)
                {
                    x = 0;
                    // Column 0 is the class name, and the rest follow the order of Headers.
                    foreach (var value in RowValues)
                    {
                        sheet.Cells[y, x].PutValue(value);
                        sheet.Cells[y, x].Style.IsTextWrapped = true;
                        sheet.Cells[y, x].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        sheet.Cells[y, x].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        // The width is set again for every cell, always to the same value, so the
                        // last row leaves it unchanged.
                        sheet.Cells.SetColumnWidth(x, 25);
                        x++;
                    }
                    // Taller rows leave room for the subject, room and teacher lines of a cell.
                    sheet.Cells.SetRowHeight(y, 50);
                    y++;
                }
                #endregion

                // A failed save is reported to the user, not thrown.
                try
                {
                    wk.Save(fileurl);
                    // Only reached when Save returns without throwing.
                    ExUI.ShowInfo("保存位置：" + filePath);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("导出Excel出错：" + ex.Message);
                }
            }
        }
        #endregion

        #region 事件 cbSubject_CheckedChanged(object sender, EventArgs e)
        /// <summary>
        /// 科目、考场、老师
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbSubject_CheckedChanged(object sender, EventArgs e)
        {
            // The subject, room and teacher check boxes all use this handler, so any change
            // rebuilds the grid.
            LoadData();
        }
        #endregion

        #region 事件 radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        /// <summary>
        /// 老师-姓名、511
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            // Only the full-name radio is wired. Picking the short name unchecks it, which raises
            // this event as well.
            LoadData();
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        private IContainer components;
        private Label label1;
        private Panel panel1;
        private Button btnPrint;
        private Button btnExport;
        /// <summary>
        /// A RowMergeView, whose AddSpanHeader LoadData uses for the day headers.
        /// </summary>
        private RowMergeView dgvAllSquad;
        /// <summary>
        /// The fixed first column. LoadData keeps it and rebuilds every column after it.
        /// </summary>
        private DataGridViewTextBoxColumn 班级;
        private Panel panel2;
        private CheckBox cbRoom;
        private CheckBox cbSubject;
        private CheckBox cbTeacher;
        private RadioButton radTeacherShortName;
        private RadioButton radTeacherFullName;

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, and only if any were
            // created.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each check box and the full-name radio has Checked set before its CheckedChanged handler
        /// is attached, so no rebuild runs during construction. The first load shows subject, room
        /// and full teacher names. All three check boxes share cbSubject_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExamPlanSquadAllQueryFm));
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.cbTeacher = new CheckBox();
            this.cbRoom = new CheckBox();
            this.cbSubject = new CheckBox();
            this.btnPrint = new Button();
            this.btnExport = new Button();
            this.dgvAllSquad = new RowMergeView();
            this.班级 = new DataGridViewTextBoxColumn();
            this.panel2 = new Panel();
            this.radTeacherShortName = new RadioButton();
            this.radTeacherFullName = new RadioButton();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.dgvAllSquad).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = SystemColors.Control;
            this.label1.Dock = DockStyle.Top;
            this.label1.Location = new Point(0, 0);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(840, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "班级考程";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radTeacherShortName);
            this.panel1.Controls.Add(this.radTeacherFullName);
            this.panel1.Controls.Add(this.cbTeacher);
            this.panel1.Controls.Add(this.cbRoom);
            this.panel1.Controls.Add(this.cbSubject);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 31);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(840, 51);
            this.panel1.TabIndex = 1;
            // 
            // cbTeacher
            // 
            this.cbTeacher.AutoSize = true;
            this.cbTeacher.Checked = true;
            this.cbTeacher.CheckState = CheckState.Checked;
            this.cbTeacher.Location = new Point(414, 18);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new Size(48, 16);
            this.cbTeacher.TabIndex = 2;
            this.cbTeacher.Text = "老师";
            this.cbTeacher.UseVisualStyleBackColor = true;
            this.cbTeacher.CheckedChanged += new EventHandler(this.cbSubject_CheckedChanged);
            // 
            // cbRoom
            // 
            this.cbRoom.AutoSize = true;
            this.cbRoom.Checked = true;
            this.cbRoom.CheckState = CheckState.Checked;
            this.cbRoom.Location = new Point(353, 18);
            this.cbRoom.Name = "cbRoom";
            this.cbRoom.Size = new Size(48, 16);
            this.cbRoom.TabIndex = 2;
            this.cbRoom.Text = "考场";
            this.cbRoom.UseVisualStyleBackColor = true;
            this.cbRoom.CheckedChanged += new EventHandler(this.cbSubject_CheckedChanged);
            // 
            // cbSubject
            // 
            this.cbSubject.AutoSize = true;
            this.cbSubject.Checked = true;
            this.cbSubject.CheckState = CheckState.Checked;
            this.cbSubject.Location = new Point(287, 18);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new Size(48, 16);
            this.cbSubject.TabIndex = 1;
            this.cbSubject.Text = "科目";
            this.cbSubject.UseVisualStyleBackColor = true;
            this.cbSubject.CheckedChanged += new EventHandler(this.cbSubject_CheckedChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(165, 8);
            this.btnPrint.Margin = new Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(101, 34);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(39, 8);
            this.btnExport.Margin = new Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(101, 34);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // dgvAllSquad
            // 
            this.dgvAllSquad.AllowUserToAddRows = false;
            this.dgvAllSquad.AllowUserToDeleteRows = false;
            this.dgvAllSquad.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllSquad.BackgroundColor = Color.White;
            this.dgvAllSquad.BorderStyle = BorderStyle.Fixed3D;
            this.dgvAllSquad.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvAllSquad.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvAllSquad.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAllSquad.ColumnHeadersHeight = 80;
            this.dgvAllSquad.Columns.AddRange(new DataGridViewColumn[] {
            this.班级});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvAllSquad.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAllSquad.Dock = DockStyle.Fill;
            this.dgvAllSquad.GridColor = SystemColors.ControlDarkDark;
            this.dgvAllSquad.Location = new Point(25, 25);
            this.dgvAllSquad.MergeColumnHeaderBackColor = Color.White;
            this.dgvAllSquad.MergeColumnNames = ((List<string>)(resources.GetObject("dgvAllSquad.MergeColumnNames")));
            this.dgvAllSquad.Name = "dgvAllSquad";
            this.dgvAllSquad.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgvAllSquad.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAllSquad.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvAllSquad.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.BackColor = Color.White;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvAllSquad.RowTemplate.Height = 80;
            this.dgvAllSquad.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllSquad.Size = new Size(790, 326);
            this.dgvAllSquad.TabIndex = 2;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvAllSquad);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(25);
            this.panel2.Size = new Size(840, 376);
            this.panel2.TabIndex = 3;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new Point(468, 26);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new Size(71, 16);
            this.radTeacherShortName.TabIndex = 9;
            this.radTeacherShortName.Text = "简称";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new Point(468, 8);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new Size(71, 16);
            this.radTeacherFullName.TabIndex = 8;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "姓名";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new EventHandler(this.radTeacherFullName_CheckedChanged);
            // 
            // ExamPlanSquadAllQueryFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(840, 458);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Margin = new Padding(2);
            this.Name = "ExamPlanSquadAllQueryFm";
            this.Text = "班级考程";
            this.Load += new EventHandler(this.ExamPlanSquadAllQueryFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.dgvAllSquad).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
