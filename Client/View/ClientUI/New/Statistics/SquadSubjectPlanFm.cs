/*
 * Builds two read-only views of the current solution's teaching plan and lets the user switch
 * between them, export them to Excel and print them. On load it fetches the solution's custom acts
 * once and builds the per-class list (style 1), where each class/grade group opens with a bold
 * label row and ends with a blank row, and a lesson's custom acts become extra rows placed below
 * it. The class-by-subject matrix (style 2) is built only when its radio button is chosen, and
 * each cell lists teachers with their period counts. Both results are cached in fields, so
 * switching back only toggles grid visibility, and export and print read those cached results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.ExcelImportExport.ByAspose;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;

using CalnoVia.MINEREX4.ClientUI;
using View.ClientUI.Class;

namespace View.ClientUI.New.Statistics
{
    public partial class SquadSubjectPlanFm : Form
    {
        /// <summary>
        /// Loaded once in SquadSubjectPlan_Load and read by both LoadStyle1 and LoadStyle2, so it
        /// must be set before either of them runs.
        /// </summary>
        private  List<EnVCCustomAct> CustomActs;//自定义课次
        /// <summary>
        /// Binds SquadSubjectPlanStyle1; its DataSource is the row list that exportStyle1 and
        /// printStyle1 read back.
        /// </summary>
        private IGridViewBind<SquadSubjectPlan> SquadSubjectPlanGridViewBind = null;
        /// <summary>
        /// Null until LoadStyle1 has built and bound the rows; after that, LoadStyle1 only changes
        /// which grid is visible.
        /// </summary>
        private List<SquadSubjectPlan> style1Data = null;
        /// <summary>
        /// Null until LoadStyle2 runs; exportStyle2 and printStyle2 use this table directly.
        /// </summary>
        private DataTable style2Data = null;
        public SquadSubjectPlanFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The binder and CustomActs must be ready before LoadStyle1, which uses both. The style 2
        /// grid needs AutoGenerateColumns because its columns come from a DataTable built at run
        /// time.
        /// </summary>
        private void SquadSubjectPlan_Load(object sender, EventArgs e)
        {
            SquadSubjectPlanStyle2.AutoGenerateColumns = true;
            SquadSubjectPlanGridViewBind = new GridViewBind<SquadSubjectPlan>(SquadSubjectPlanStyle1, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            //自定义课次
            CustomActs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(VC4WinFmApp.SolutionEngine.Solution.SolutionId);
            LoadStyle1();
            // For sellers, both output buttons are disabled while the grids still display.
            if (CalnoVia.MINEREX.BizLogic.AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;
                btnPrint.Enabled = false;
            }
        }

        private void LoadStyle1()
        {
            SquadSubjectPlanStyle1.Visible = true;
            SquadSubjectPlanStyle2.Visible = false;
            if (style1Data == null)
            {
              
                // Only standard lessons with AssemblageId 0 are listed.
                IEnumerable<EnVCLesson> lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(i => i.CombinedKind == LessonCombinedKind.Standard  && i.AssemblageId == 0);
                List<ViewLesson> viesLessonLst = new List<ViewLesson>();
                foreach (EnVCLesson lessonItem in lessons)
                {
                    ViewLesson viewLesson = ViewBuilder.BuilderViewLesson(lessonItem);
                    viesLessonLst.Add(viewLesson);
                }
                List<long> lessonids = viesLessonLst.Select(i => i.Value.AutoId).ToList();
                #region 自定义课次
                // The custom-act pass runs only when at least one custom act points at a listed
                // lesson.
                if (CustomActs.Any(ii => lessonids.Contains(ii.LessionId)))
                {
                    //自定义日程安排
                    Dictionary<long, IList<EnVCCustomAct>> lessongroups = CustomActs.GroupBy(i => i.LessionId);
                    foreach (KeyValuePair<long, IList<EnVCCustomAct>> group in lessongroups)
                    {
                        // Custom acts whose lesson is not in the list are ignored.
                        var item = viesLessonLst.FirstOrDefault(i => i.Value.AutoId == group.Key);
                        if (item == null)
                            continue;
                        // Every custom row is inserted at this same index, so each later group
                        // lands above the earlier ones, and all of them stay directly below the
                        // parent row.
                        var index = viesLessonLst.IndexOf(item) + 1;

                        // A double act counts as two periods. Example: a lesson with 6 periods and
                        // 2 double acts, plus custom acts of one double and one single, keeps 6 −
                        // 3 = 3 periods and 2 − 1 = 1 double act on its own row.
                        item.LessonActCount = item.LessonActCount - group.Value.Sum(i => i.IsDblAct ? 2 : 1);
                        item.DblLessonActCount = item.DblLessonActCount - group.Value.Count(i => i.IsDblAct);
                        item.HasCustom = true;

                        // Acts with the same classroom id and the same teacher id sequence (order
                        // included) merge into one row.
                        var customs = group.Value.GroupBy(i => i.Classroom1Id + "|" + string.Join(",", i.ExTeacherIdList.Select(ii => ii.ToString()).ToArray()));
                        foreach (var cx in customs)
                        {
                            // The clone keeps the lesson's other fields. Counts, teachers and
                            // classroom are replaced, and every act in the group shares the same
                            // teachers and classroom, so the first act stands for all of them.
                            EnVCLesson lx = item.Value.Clone();
                            lx.LessonActCount = cx.Value.Sum(i => i.IsDblAct ? 2 : 1);
                            lx.DblLessonActCount = cx.Value.Count(i => i.IsDblAct);
                            lx.ExTeacherIdList = cx.Value.First().ExTeacherIdList;
                            lx.Classroom1Id = cx.Value.First().Classroom1Id;

                            ViewLesson vlx = ViewBuilder.BuilderViewLesson(lx);
                            vlx.CustomIds = cx.Value.Select(i => i.AutoId).ToList();
                            vlx.IsCustom = true;

                            viesLessonLst.Insert(index, vlx);
                        }
                    }
                }


                #endregion
                List<SquadSubjectPlan> views = new List<SquadSubjectPlan>();
                // The label row's texts take the place of column headers, which the designer hides
                // on this grid. Data rows leave grade and class empty, and an empty
                // SquadSubjectPlan closes each group as a blank separator row.
                foreach (var group in viesLessonLst.GroupBy(i => new { squad = i.SquadNames, grade = i.GradeName }))
                {
                    views.Add(new SquadSubjectPlan
                    {
                        SquadName = group.Key.squad,
                        GradeName = group.Key.grade,
                        Classroom = "教室",
                        DblLessonActCount = "连堂次数",
                        IsHead = true,
                        LessonActCount = "节数",
                        SubjectName = "课程名称",
                        Teacher = "任课教师",
                        OddEvenWeek = "单双周"
                    });
                    foreach (ViewLesson item in group.Value)
                    {

                        views.Add(new SquadSubjectPlan
                        {
                            Classroom = item.ClassroomNames,
                            DblLessonActCount = item.DblLessonActCount.ToString(),
                            LessonActCount = item.LessonActCount.ToString(),
                            SubjectName = item.SubjectNames,
                            Teacher = item.TeacherNames,
                            OddEvenWeek = item.OddEvenWeek.GetDescription()
                        });
                    }
                    views.Add(new SquadSubjectPlan());
                }
                // Binding raises DataBindingComplete, which makes the label rows bold.
                SquadSubjectPlanGridViewBind.Binding(views);
                style1Data = views;
            }
        }

        /// <summary>
        /// One row per class and one column per subject after the class and head-teacher columns.
        /// </summary>
        private void LoadStyle2()
        {
            SquadSubjectPlanStyle2.Visible = true;
            SquadSubjectPlanStyle1.Visible = false;
            if (style2Data == null)
            {
                DataTable dt = new DataTable();
                var squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
                var subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
                var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All);
                var lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
                var managers = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager();
                dt.TableName = "方案统计";
                // DataTable column names must be unique, so no subject may share a name with
                // another subject or with the two fixed columns.
                dt.Columns.Add("班级", typeof(string));
                dt.Columns.Add("班主任", typeof(string));
                foreach (var item in subjects)
                {
                    dt.Columns.Add(item.Name, typeof(string));
                }

                foreach (var squad in squads)
                {
                    // Takes the first manager pair whose key is this class and whose value is set.
                    // Its name is written into squad.HeadTeacher on the listed class object
                    // itself.
                    var manager = managers.FirstOrDefault(i => i.Key.AutoId == squad.AutoId && i.Value != null);
                    if (manager != null)
                    {
                        squad.HeadTeacher = manager.Value.Name;
                    }
                    // Cells follow the column order: class name, head teacher, then the subjects
                    // in the same order as the loop that created their columns.
                    object[] row = new object[subjects.Count + 2];
                    row[0] = squad.Name;
                    row[1] = squad.HeadTeacher;
                    var index = 2;
                    foreach (var subject in subjects)
                    {

                        // A class can have several lessons for one subject, and each one adds
                        // entries to the cell.
                        var mylesson = lessons.Where(item => item.ExSubjectIdList.Contains(subject.AutoId) && item.ExSquadIdList.Contains(squad.AutoId));


                        #region 用于显示任课教师
                        var lesteachers = new List<ddtemp>();
                        foreach (var lesson in mylesson)
                        {
                            // If a lesson has custom acts, those acts are grouped by their joined
                            // teacher names, and the periods not covered by custom acts go to the
                            // lesson's own teachers.
                            var cts = CustomActs.Where(item => item.LessionId == lesson.AutoId);
                            if (cts.Count() > 0)
                            {
                                //自定义课次
                                var teacherGroup = cts.GroupBy(item => string.Join(",", teachers.Where(t => item.ExTeacherIdList.Contains(t.AutoId)).Select(t => t.Name).ToArray()));
                                var templst = new List<ddtemp>();
                                foreach (var tg in teacherGroup)
                                {
                                    templst.Add(new ddtemp()
                                    {
                                        teacher = tg.Key,
                                        actCount = tg.Value.Sum(item => item.IsDblAct ? 2 : 1)
                                    });
                                }
                                // Example: a lesson of 6 periods whose custom acts are one double
                                // and one single for the same teacher yields that teacher (3) plus
                                // the lesson teachers (3). If the custom acts cover all 6 periods,
                                // no remainder entry is added.
                                if (templst.Sum(item => item.actCount) < lesson.LessonActCount)
                                {
                                    lesteachers.Add(new ddtemp()
                                    {
                                        teacher = string.Join(",", teachers.Where(item => lesson.ExTeacherIdList.Contains(item.AutoId)).Select(item => item.Name).ToArray()),
                                        actCount = lesson.LessonActCount - templst.Sum(item => item.actCount)
                                    });
                                }
                                lesteachers.AddRange(templst);
                            }
                            else
                            {
                                lesteachers.Add(new ddtemp()
                                {
                                    teacher = string.Join(",", teachers.Where(item => lesson.ExTeacherIdList.Contains(item.AutoId)).Select(item => item.Name).ToArray()),
                                    actCount = lesson.LessonActCount
                                });
                            }
                        }

                        // A cell stays blank when the total period count is zero, including when
                        // no lesson matches.
                        var pp = lesteachers.Sum(item => item.actCount);
                        if (pp > 0)
                        {
                            // One line per entry in the form name(count).
                            string newteacher = string.Join(Environment.NewLine, lesteachers.Select(item => item.teacher + "(" + item.actCount + ")").ToArray());
                            row[index++] = newteacher;
                        }
                        else
                        {
                            row[index++] = "";
                        }
                        #endregion
                    }
                    dt.Rows.Add(row);
                }
                SquadSubjectPlanStyle2.DataSource = dt;
                style2Data = dt;
            }
        }

        /// <summary>
        /// Pairs a teacher-name string with its period count for one cell of the matrix.
        /// </summary>
        private class ddtemp
        {
            string _teacher;
            int _actCount;
            public string teacher { get { return _teacher; } set { _teacher = value; } }
            public int actCount { get { return _actCount; } set { _actCount = value; } }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The default file name comes from the solution name with dots replaced by
            // underscores.
            string moduleId = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!String.IsNullOrEmpty(moduleId))
            {
                moduleId = moduleId.Replace('.', '_');
            }
           
            string saveFileName = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", moduleId + "_方案统计", VC4WinFmApp.Path_ScheduleOutput);
            // An empty name means the dialog returned no file, so nothing is exported.
            if (!string.IsNullOrEmpty(saveFileName))
            {
                KeyText<bool> rs = null;
                // The export follows the view that is currently selected.
                if (radioStyle1.Checked)
                    rs = exportStyle1(saveFileName);
                else
                    rs = exportStyle2(saveFileName);

                // Key reports success, and Text carries the error message on failure.
                if (rs.Key)
                {
                    ExUI.ShowInfo("导出成功！" + saveFileName);
                }
                else
                {
                    ExUI.ShowErrInfo("导出异常！\r\n" + rs.Text);
                }
            }

        }

        /// <summary>
        /// Exports the bound list as it stands, label rows and blank rows included.
        /// </summary>
        private KeyText<bool> exportStyle1(string saveFileName)
        {
            IList<SquadSubjectPlan> listview = SquadSubjectPlanGridViewBind.DataSource; ;
            ExcelImportExportImpl excelImpl = new ExcelImportExportImpl();
            return excelImpl.ExportPlane<SquadSubjectPlan>(saveFileName, listview,false);
        }

        /// <summary>
        /// style2Data is set because checking radioStyle2 runs LoadStyle2 first.
        /// </summary>
        private KeyText<bool> exportStyle2(string saveFileName)
        {
            ExcelImportExportImpl excelImpl = new ExcelImportExportImpl();
            return excelImpl.ExportDateTable(style2Data, saveFileName);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (radioStyle1.Checked)
                printStyle1();
            else
                printStyle2();
        }

        /// <summary>
        /// Copies the bound rows into a table with the grid's column names. The label rows inside
        /// the data act as titles, which is why the column-title setting differs from printStyle2.
        /// </summary>
        private void printStyle1()
        {
            PrintDataTable printhelper = new PrintDataTable();
            printhelper.ColumnTitle = PrintColumnTitle.不打印;

            DataTable dt = new DataTable();
            dt.Columns.AddRange(new List<DataColumn>
            {
                new DataColumn("年级"),
                new DataColumn("班级"),
                new DataColumn("课程名称"),
                new DataColumn("任课教师"),
                new DataColumn("节数"),
                new DataColumn("连堂次数"),
                new DataColumn("单双周"),
                new DataColumn("教室"),
            }.ToArray());
            foreach (var item in SquadSubjectPlanGridViewBind.DataSource)
            {
                dt.Rows.Add(new object[] { item.GradeName, item.SquadName, item.SubjectName, item.Teacher, item.LessonActCount, item.DblLessonActCount, item.OddEvenWeek, item.Classroom });
            }

            printhelper.Print(dt, "方案统计", true);
        }

        private void printStyle2()
        {
            PrintDataTable printhelper = new PrintDataTable();
            printhelper.ColumnTitle = PrintColumnTitle.每页;
            printhelper.Print(style2Data, "方案统计", true);
        }

        /// <summary>
        /// Clears the automatic selection of the first row, then gives each label row (IsHead) a
        /// bold copy of its first cell's font.
        /// </summary>
        private void SquadSubjectPlanGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {

            if (SquadSubjectPlanStyle1.Rows.Count > 0)
                SquadSubjectPlanStyle1.Rows[0].Selected = false;

            foreach (DataGridViewRow row in SquadSubjectPlanStyle1.Rows)
            {
                if (row.DataBoundItem is SquadSubjectPlan &&
                    (row.DataBoundItem as SquadSubjectPlan).IsHead)
                    row.DefaultCellStyle = new DataGridViewCellStyle(row.InheritedStyle)
                    {
                        // A cell's inherited style holds the grid's font; under Mono the row's does not.
                        Font = new System.Drawing.Font(
                              row.Cells[0].InheritedStyle.Font,
                              System.Drawing.FontStyle.Bold)
                    };
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so it can run for the button being cleared as
        /// well as the one being checked. Thanks to the caches, repeat calls only change
        /// visibility.
        /// </summary>
        private void radioStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (radioStyle1.Checked)
                LoadStyle1();
            else
                LoadStyle2();
        }
    }
}
