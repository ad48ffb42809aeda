/*
 * Builds a per-teacher list of lesson assignments for the current solution, shows it in a
 * read-only grid, and lets the user export it to Excel or print it. On load, standard lessons
 * become view rows, custom acts add extra rows under their parent lesson, and the rows are then
 * gathered under each teacher between a header row and a blank separator. The list bound through
 * TeacherSubjectPlanGridViewBind is what both export and print read back, so neither has data
 * until the load handler has run. When binding completes, the header rows are restyled in bold.
 */
using CalnoVia.MINEREX.BizLogic;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;

namespace View.ClientUI.New.Statistics
{
    public class TeacherSubjectPlanFm : Form
    {

        /// <summary>
        ///  拆分或合并的班次
        /// </summary>
        List<CalnoVia.MINEREX.Model.EnVCCustomAct> CustomActs;

        /// <summary>
        /// 教师
        /// </summary>
        List<CalnoVia.MINEREX.Model.EnVCTeacher> Teachers;

        /// <summary>
        /// Created in the load handler; its DataSource is the row list that the export and print
        /// handlers read, so the load handler must run before either handler.
        /// </summary>
        IGridViewBind<TeacherSubjectPlan> TeacherSubjectPlanGridViewBind;

        private System.ComponentModel.IContainer components = null;
        private ExDataGridView TeacherSubjectPlanGrid;
        private Panel panel1;
        private Button btnPrint;
        private Button btnExport;
        private Label labeltop;
        /// <summary>
        /// The eight columns bind by DataPropertyName to TeacherSubjectPlan properties, and their
        /// order matches the column order of the printed table.
        /// </summary>
        private DataGridViewTextBoxColumn 任课教师;
        private DataGridViewTextBoxColumn 年级;
        private DataGridViewTextBoxColumn 班级;
        private DataGridViewTextBoxColumn 课程名称;
        private DataGridViewTextBoxColumn 每周节数;
        private DataGridViewTextBoxColumn 连堂次数;
        private DataGridViewTextBoxColumn 单双周;
        private DataGridViewTextBoxColumn 场地要求;

        /// <summary>
        /// Only builds the controls and wires their events; the data is loaded later by the Load
        /// handler.
        /// </summary>
        public TeacherSubjectPlanFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks for a save path in the schedule output folder, then writes the rows currently bound
        /// to the grid and reports success or the returned error text.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Dots in the solution name become underscores before the name is used as the default
            // file name.
            string protyp = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(protyp))
                protyp = protyp.Replace('.', '_');
            string savefile = ExFileDialog.GetSaveFileName("Excel files (*.xls)|*.xls", protyp + "任课计划名单", CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.Path_ScheduleOutput);
            // A null or empty path skips the export, so nothing is written.
            if (!string.IsNullOrEmpty(savefile))
            {
                var data = TeacherSubjectPlanGridViewBind.DataSource;
                TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl excelImportExport = new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl();
                // The export writes the bound rows, including header and separator rows, just as
                // they appear in the grid.
                var re = excelImportExport.ExportPlane(savefile, data, false);
                // re.Key is the success flag, and re.Text carries the message shown on failure.
                if (re.Key)
                {
                    ExUI.ShowInfo("成功导出到文件+" + savefile);
                }
                else
                {
                    ExUI.ShowErrInfo("导出失败。 错误信息：" + re.Text);
                }
            }
        }

        /// <summary>
        /// Builds a plain table with the same eight columns and prints it. Column titles are not
        /// printed, because the header rows already carry them.
        /// </summary>
        void btnPrint_Click(object sender, EventArgs e)
        {
            PrintDataTable printObj = new PrintDataTable();
            printObj.ColumnTitle = PrintColumnTitle.不打印;

            DataTable printTable = new DataTable();
            printTable.Columns.AddRange(new List<DataColumn>()
            {
                new DataColumn("任课教师"),
                new DataColumn("年级"),
                new DataColumn("班级"),
                new DataColumn("课程名称"),
                new DataColumn("每周节数"),
                new DataColumn("连堂次数"),
                new DataColumn("单双周"),
                new DataColumn("场地要求")
            }.ToArray());
            var data = TeacherSubjectPlanGridViewBind.DataSource;
            // Every bound row is copied, header and blank separator rows included, so the printout
            // keeps the same per-teacher blocks as the grid.
            foreach (var row in data)
            {
                printTable.Rows.Add(new object[] { row.Teacher, row.GradeName, row.SquadName, row.SubjectName, row.LessonActCount, row.DblLessonActCount, row.OddEvenWeek, row.Classroom });
            }
            printObj.Print(printTable, "任课计划名单", true);
        }

        /// <summary>
        /// Runs the whole pipeline in a fixed order: fetch lessons, custom acts and teachers, build
        /// view rows, split out custom acts, drop rows without teachers, group the rows under each
        /// teacher, then bind.
        /// </summary>
        private void TeacherSubjectPlanFm_Load(object sender, EventArgs e)
        {
            TeacherSubjectPlanGridViewBind = new GridViewBind<TeacherSubjectPlan>(this.TeacherSubjectPlanGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // Only ordinary lessons with AssemblageId 0 are listed.
            var lessons = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(item => item.CombinedKind == CalnoVia.MINEREX.Model.LessonCombinedKind.Standard).Where(item => item.AssemblageId == 0);

            // Custom acts are fetched by the current solution id, and each act points to its
            // lesson through LessionId.
            CustomActs = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.SolutionId);

            Teachers = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All).ToList<CalnoVia.MINEREX.Model.EnVCTeacher>();

            // The view list keeps lesson order, and the inserts below depend on positions in this
            // list.
            List<CalnoVia.MINEREX4.ClientUI.ViewLesson> viewLessons = new List<CalnoVia.MINEREX4.ClientUI.ViewLesson>();
            foreach (var lesson in lessons)
            {
                var viewLesson = CalnoVia.MINEREX4.ClientUI.ViewBuilder.BuilderViewLesson(lesson);
                viewLessons.Add(viewLesson);
            }
            // Ids of the listed lessons; custom acts whose lesson was filtered out above are
            // ignored by checking against this list.
            List<long> lessonids = viewLessons.Select(item => item.Value.AutoId).ToList();
            // The split step only runs when at least one custom act belongs to a listed lesson.
            // Groups for lessons that are not listed are skipped below.
            if (CustomActs.Any(i => lessonids.Contains(i.LessionId)))
            {
                var customact = CustomActs.GroupBy(item => item.LessionId);
                foreach (var group in customact)
                {
                    if (!lessonids.Contains(group.Key))
                        continue;
                    // Because lessonids came from these view rows, a row with this id exists and
                    // First finds it.
                    var viewlson = viewLessons.First(item => item.Value.AutoId == group.Key);
                    //插入班次并重新计算节次
                    var index = viewLessons.IndexOf(viewlson) + 1;
                    // Split-off acts leave the parent row, so each one comes off its weekly count
                    // (a double act counts as 2 periods). For example, 6 periods with one double
                    // act and one single act split off leaves 3.
                    viewlson.LessonActCount = viewlson.LessonActCount - group.Value.Sum(item => item.IsDblAct ? 2 : 1);
                    viewlson.DblLessonActCount = viewlson.DblLessonActCount - group.Value.Count(item => item.IsDblAct);
                    viewlson.HasCustom = true;
                    // Split acts that share a room and the same teacher list are merged into one
                    // inserted row, keyed as room id plus teacher ids joined by "-".
                    var ads = group.Value.GroupBy(item => item.Classroom1Id + "-" + string.Join("-", item.ExTeacherIdList.Select(ii => ii.ToString()).ToArray()));
                    foreach (var l in ads)
                    {
                        // Each inserted row starts from the parent lesson's Clone() and then takes
                        // the group's counts, teachers and room. For example, a group of two
                        // single acts and one double act gives LessonActCount 4 and
                        // DblLessonActCount 1.
                        var lessontemp = viewlson.Value.Clone();
                        lessontemp.LessonActCount = l.Value.Sum(item => item.IsDblAct ? 2 : 1);
                        lessontemp.DblLessonActCount = l.Value.Count(item => item.IsDblAct);
                        // The grouping key includes the room and the teacher list, so every act in
                        // the group has the same teachers and room and the first act can stand for
                        // all of them.
                        lessontemp.ExTeacherIdList = l.Value.First().ExTeacherIdList;
                        lessontemp.Classroom1Id = l.Value.First().Classroom1Id;
                        var vw = CalnoVia.MINEREX4.ClientUI.ViewBuilder.BuilderViewLesson(lessontemp);
                        // CustomIds records which custom acts this row stands for.
                        vw.CustomIds = l.Value.Select(item => item.AutoId).ToList();
                        vw.IsCustom = true;
                        // Each group is inserted right after its parent row, so the split rows
                        // stay next to the lesson they came from.
                        viewLessons.Insert(index, vw);
                    }
                }
            }
            // Rows with no teacher names are dropped after splitting, so a split row can still be
            // dropped if it ends up with no teacher.
            viewLessons = viewLessons.Where(item => !string.IsNullOrEmpty(item.TeacherNames)).ToList();

            List<TeacherSubjectPlan> listsourec = new List<TeacherSubjectPlan>();
            // Teachers are visited in the order the teacher manager returned them, and that order
            // sets the order of the blocks in the grid.
            foreach (var teacher in Teachers)
            {
                // A lesson with several teachers appears under each of those teachers.
                var lesson = viewLessons.Where(item => item.Value.ExTeacherIdList.Contains(teacher.AutoId));
                if (lesson.Count() > 0)
                {
                    // Each teacher's block starts with a header row that repeats the column
                    // titles. The grid hides its own column headers, and this row is drawn in bold
                    // when binding completes.
                    listsourec.Add(new TeacherSubjectPlan()
                    {
                        Classroom = "场地要求",
                        DblLessonActCount = "连堂次数",
                        IsHead = true,
                        LessonActCount = "每周节数",
                        SubjectName = "课程名称",
                        Teacher = teacher.Name,
                        GradeName = "年级",
                        SquadName = "班级",
                        OddEvenWeek = "单双周"
                    });
                    // Rows are grouped by class ids, lesson id and room id, and the weekly and
                    // double counts are summed per group. The other columns are taken from the
                    // first row of each group.
                    var teams = lesson.GroupBy(item => string.Join("-", item.Value.ExSquadIdList.Select((s) => s.ToString()).ToArray()) + "-" + item.Value.AutoId + "-" + item.Value.Classroom1Id);
                    foreach (var team in teams)
                    {
                        var item = team.Value.First();
                        // Counts are stored as strings because the header rows put column titles
                        // in the same properties. For example, two rows in one group with 4 and 2
                        // weekly periods show 6.
                        listsourec.Add(new TeacherSubjectPlan()
                        {
                            Classroom = item.ClassroomNames,
                            DblLessonActCount = team.Value.Sum(i => i.DblLessonActCount).ToString(),
                            LessonActCount = team.Value.Sum(i => i.LessonActCount).ToString(),
                            SubjectName = item.SubjectNames,
                            GradeName = item.GradeName,
                            SquadName = item.SquadNames,
                            OddEvenWeek = ExEnum.GetDescription<CalnoVia.MINEREX.Model.TimeOddEven>(item.OddEvenWeek)
                        });
                    }
                    // An empty row separates one teacher's block from the next. Teachers with no
                    // matching lesson get no block at all.
                    listsourec.Add(new TeacherSubjectPlan());
                }
            }
            // The list now holds, for each teacher with lessons, one header row, the grouped
            // lesson rows and one empty row; export and print read this same list back through
            // DataSource.
            TeacherSubjectPlanGridViewBind.Binding(listsourec);
            // Reseller builds can view the list but cannot export or print it.
            if (AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;
                btnPrint.Enabled = false;
            }
        }

        /// <summary>
        /// Header rows are found through IsHead and drawn in bold. The first row is deselected, so
        /// no row shows as selected right after binding.
        /// </summary>
        private void TeacherSubjectPlanGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The count check avoids indexing row 0 of an empty grid, which happens when no
            // teacher has any lesson.
            if (TeacherSubjectPlanGrid.Rows.Count > 0)
                this.TeacherSubjectPlanGrid.Rows[0].Selected = false;
            foreach (DataGridViewRow d in this.TeacherSubjectPlanGrid.Rows)
            {
                // The type check skips rows whose bound item is not a TeacherSubjectPlan, so the
                // cast that follows does not yield null.
                if (d.DataBoundItem is TeacherSubjectPlan && (d.DataBoundItem as TeacherSubjectPlan).IsHead)
                    d.DefaultCellStyle = new DataGridViewCellStyle(d.InheritedStyle)
                    {
                        // A cell's inherited style holds the grid's font; under Mono the row's does not.
                        Font = new Font(d.Cells[0].InheritedStyle.Font, FontStyle.Bold)
                    };
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// its own resources.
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
        /// Docks the title label and the button panel at the top and lets the grid fill the
        /// remaining space. Column headers and row headers are hidden, cells are read-only, and a
        /// click selects the whole row. The DataBindingComplete, button Click and form Load
        /// handlers are attached here, so none of them run before this method finishes.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.TeacherSubjectPlanGrid = new ExDataGridView();
            this.任课教师 = new DataGridViewTextBoxColumn();
            this.年级 = new DataGridViewTextBoxColumn();
            this.班级 = new DataGridViewTextBoxColumn();
            this.课程名称 = new DataGridViewTextBoxColumn();
            this.每周节数 = new DataGridViewTextBoxColumn();
            this.连堂次数 = new DataGridViewTextBoxColumn();
            this.单双周 = new DataGridViewTextBoxColumn();
            this.场地要求 = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.btnPrint = new Button();
            this.btnExport = new Button();
            this.labeltop = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.TeacherSubjectPlanGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TeacherSubjectPlanGrid
            // 
            this.TeacherSubjectPlanGrid.AllowUserToAddRows = false;
            this.TeacherSubjectPlanGrid.AllowUserToDeleteRows = false;
            this.TeacherSubjectPlanGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.TeacherSubjectPlanGrid.BackgroundColor = Color.White;
            this.TeacherSubjectPlanGrid.BorderStyle = BorderStyle.Fixed3D;
            this.TeacherSubjectPlanGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.TeacherSubjectPlanGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.TeacherSubjectPlanGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            this.TeacherSubjectPlanGrid.ColumnHeadersHeight = 40;
            this.TeacherSubjectPlanGrid.ColumnHeadersVisible = false;
            this.TeacherSubjectPlanGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.任课教师,
            this.年级,
            this.班级,
            this.课程名称,
            this.每周节数,
            this.连堂次数,
            this.单双周,
            this.场地要求});
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("宋体", 10.5F);
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            defaultStyle.SelectionForeColor = SystemColors.Desktop;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.TeacherSubjectPlanGrid.DefaultCellStyle = defaultStyle;
            this.TeacherSubjectPlanGrid.Dock = DockStyle.Fill;
            this.TeacherSubjectPlanGrid.GridColor = SystemColors.ControlDarkDark;
            this.TeacherSubjectPlanGrid.Location = new Point(0, 80);
            this.TeacherSubjectPlanGrid.Margin = new Padding(2);
            this.TeacherSubjectPlanGrid.Name = "TeacherSubjectPlanGrid";
            this.TeacherSubjectPlanGrid.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("宋体", 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.TeacherSubjectPlanGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.TeacherSubjectPlanGrid.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font("宋体", 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.TeacherSubjectPlanGrid.RowsDefaultCellStyle = rowsStyle;
            this.TeacherSubjectPlanGrid.RowTemplate.Height = 40;
            this.TeacherSubjectPlanGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.TeacherSubjectPlanGrid.Size = new Size(872, 389);
            this.TeacherSubjectPlanGrid.TabIndex = 1;
            this.TeacherSubjectPlanGrid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.TeacherSubjectPlanGrid_DataBindingComplete);
            // 
            // 任课教师
            // 
            this.任课教师.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.任课教师.DataPropertyName = "Teacher";
            this.任课教师.FillWeight = 10F;
            this.任课教师.HeaderText = "任课教师";
            this.任课教师.Name = "任课教师";
            this.任课教师.ReadOnly = true;
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "GradeName";
            this.年级.FillWeight = 10F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "SquadName";
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 课程名称
            // 
            this.课程名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.课程名称.DataPropertyName = "SubjectName";
            this.课程名称.FillWeight = 15F;
            this.课程名称.HeaderText = "课程名称";
            this.课程名称.Name = "课程名称";
            this.课程名称.ReadOnly = true;
            // 
            // 每周节数
            // 
            this.每周节数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.每周节数.DataPropertyName = "LessonActCount";
            this.每周节数.FillWeight = 10F;
            this.每周节数.HeaderText = "每周节数";
            this.每周节数.Name = "每周节数";
            this.每周节数.ReadOnly = true;
            // 
            // 连堂次数
            // 
            this.连堂次数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.连堂次数.DataPropertyName = "DblLessonActCount";
            this.连堂次数.FillWeight = 10F;
            this.连堂次数.HeaderText = "连堂次数";
            this.连堂次数.Name = "连堂次数";
            this.连堂次数.ReadOnly = true;
            // 
            // 单双周
            // 
            this.单双周.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.单双周.DataPropertyName = "OddEvenWeek";
            this.单双周.FillWeight = 10F;
            this.单双周.HeaderText = "单双周";
            this.单双周.Name = "单双周";
            this.单双周.ReadOnly = true;
            // 
            // 场地要求
            // 
            this.场地要求.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.场地要求.DataPropertyName = "Classroom";
            this.场地要求.FillWeight = 15F;
            this.场地要求.HeaderText = "场地要求";
            this.场地要求.Name = "场地要求";
            this.场地要求.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 30);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(872, 50);
            this.panel1.TabIndex = 2;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(148, 10);
            this.btnPrint.Margin = new Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(77, 28);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(28, 10);
            this.btnExport.Margin = new Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(82, 28);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出Excel";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // labeltop
            // 
            this.labeltop.BackColor = SystemColors.Control;
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new Size(872, 30);
            this.labeltop.TabIndex = 18;
            this.labeltop.Text = "教师任课计划";
            this.labeltop.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TeacherSubjectPlanFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(872, 469);
            this.Controls.Add(this.TeacherSubjectPlanGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Margin = new Padding(2);
            this.Name = "TeacherSubjectPlanFm";
            this.Text = "教师任课计划";
            this.Load += new EventHandler(this.TeacherSubjectPlanFm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TeacherSubjectPlanGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
