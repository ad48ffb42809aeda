using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using DocumentFormat.OpenXml.Packaging;
using NPOI.SS.UserModel;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI.Class;
using View.ClientUI.Class.ExamExport;
using View.ClientUI.New.Exam;
using View.ClientUI.New.Exam.QueryDetails;
using View.ClientUI.New.Print;
using View.ClientUI.New.Statistics;
using View.ClientUI.New.ViewSchedule;
using Xunit;

/// <summary>
/// The statistics, exam, export/print, cloud and settings screens of the main window, opened by its tree nodes
/// over a solution on MariaDB, each driven through its own handlers; the dialogs they show are answered by Screens.
/// Printing is checked as the preview runs it (PreviewPrintController), which needs a printer queue.
/// </summary>
public class ExportStatsExamScreensTests : IDisposable
{
    public void Dispose() => Screens.Stop();

    static string Saved(string name) => Screens.SaveAs = Path.Combine(Screens.Dir, name);

    // ---- K. statistics ----

    [Fact]
    public void SquadStatistics_ShowsWeeklyAndPlacedActs_ExportsAndPrints()
    {
        Screens.Setup("t_scr_sqdcount");
        Form fm = Screens.Open(Screens.ClientType("LsnActCountFm_Squad"));
        var rows = Screens.Get<IGridViewBind<VcSqdLsnCountItem>>(fm, "gridViewBind").DataSource;
        Assert.Equal(new[] { "1班 9 3", "2班 3 1" }, rows.Select(r => r.SquadName + " " + r.LessonCount + " " + r.ActCount));

        string file = Saved("班级统计.xls");
        Screens.Call(fm, "ExportTs_Click");
        Assert.Contains("1班", Screens.CellTexts(file));
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { 1 }, Screens.PrintedPages);
    }

    [Fact]
    public void TeacherWeeklyStatistics_CountsTheWeeksActsPerTeacher_ExportsAndPrints()
    {
        Screens.Setup("t_scr_tchcount");
        Form fm = Screens.Open(typeof(TeacherLsnCountFm));
        var rows = Screens.Get<IGridViewBind<VcTeacherLsnCountItem>>(fm, "dataTeacherLessonCount").DataSource;
        Assert.Equal(new[] { "李 数学 1 4", "王 语文 3 8" }, rows.Select(r => r.TeacherName + " " + r.SubjectName + " " + r.CommonCount + " " + r.LessonCount).OrderBy(x => x));

        string file = Saved("教师统计.xls");
        Screens.Call(fm, "btnExcel_Click");
        Assert.Contains("王", Screens.CellTexts(file));
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { 1 }, Screens.PrintedPages);
    }

    /// <summary>
    /// A week of 5 school days and 2 holidays, Tuesday to the next Tuesday with the Wednesday (no lessons) excluded:
    /// Tuesday counts twice, Monday once.
    /// </summary>
    [Fact]
    public void TeacherWeeklyStatistics_OverARangeFromATuesday_ExcludesTheDateChosen()
    {
        Screens.Setup("t_scr_tchrange");
        Screens.Engine.Solution.Holidays = 2;
        Form fm = Screens.Open(typeof(TeacherLsnCountFm));
        Screens.Get<DateTimePicker>(fm, "dtpBegin").Value = new DateTime(2026, 3, 3);
        Screens.Get<DateTimePicker>(fm, "dtpEnd").Value = new DateTime(2026, 3, 10);
        Screens.Get<DateTimePicker>(fm, "dtpExclude").Value = new DateTime(2026, 3, 4);
        Screens.Call(fm, "btnAdd_Click");
        var rows = Screens.Get<IGridViewBind<VcTeacherLsnCountItem>>(fm, "dataTeacherLessonCount").DataSource;
        Assert.Equal(new[] { "李 数学 1", "王 语文 4" }, rows.Select(r => r.TeacherName + " " + r.SubjectName + " " + r.CommonCount).OrderBy(x => x));
    }

    /// <summary>
    /// Monday and Tuesday excluded, Tuesday deleted again (the rows are rebuilt), then Monday's 上午1 unticked: only
    /// Monday's other periods stay excluded, so 王's two Monday 上午1 lessons count again and 李's 上午2 does not. Then
    /// 2班 alone is set as Monday's class: only 2班's ticked periods are excluded, where it has no lesson, so 李's 上午2
    /// counts again and 2班's 上午1 still counts.
    /// </summary>
    [Fact]
    public void TeacherWeeklyStatistics_AfterDeletingAnExcludedDate_UntickingAPeriodCountsItAgain()
    {
        Screens.Setup("t_scr_tchdelete");
        Form fm = Screens.Open(typeof(TeacherLsnCountFm));
        Screens.Get<DateTimePicker>(fm, "dtpBegin").Value = new DateTime(2026, 3, 2);
        Screens.Get<DateTimePicker>(fm, "dtpEnd").Value = new DateTime(2026, 3, 6);
        foreach (var day in new[] { 2, 3 })
        {
            Screens.Get<DateTimePicker>(fm, "dtpExclude").Value = new DateTime(2026, 3, day);
            Screens.Call(fm, "btnAdd_Click");
        }
        var table = Screens.Get<TableLayoutPanel>(fm, "tableExclude");
        var delete = table.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<LinkLabel>()).Single(l => l.Text == "删除" && (DateTime)l.Tag == new DateTime(2026, 3, 3));
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(delete, new object[] { EventArgs.Empty });
        table.Controls.OfType<CheckBox>().Single(cb => (int)cb.Tag == 11).Checked = false;
        var rows = Screens.Get<IGridViewBind<VcTeacherLsnCountItem>>(fm, "dataTeacherLessonCount").DataSource;
        Assert.Equal(new[] { "李 数学 0", "王 语文 3" }, rows.Select(r => r.TeacherName + " " + r.SubjectName + " " + r.CommonCount).OrderBy(x => x));

        Screens.OnDialog = d =>
        {
            if (d.GetType().Name != "SquadMultiSltFm")
                return false;
            d.BeginInvoke(new MethodInvoker(() =>
            {
                Screens.Get<TabControl>(d, "MainTc").SelectedTab = Screens.Get<TabPage>(d, "TreeTp");
                Screens.Nodes(Screens.Get<TreeView>(d, "MainTv").Nodes).Single(n => n.Tag != null && n.Text == "1班").Checked = false;
                d.DialogResult = DialogResult.OK;
            }));
            return true;
        };
        var setting = table.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<LinkLabel>()).Single(l => l.Text == "设置班级");
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(setting, new object[] { EventArgs.Empty });
        rows = Screens.Get<IGridViewBind<VcTeacherLsnCountItem>>(fm, "dataTeacherLessonCount").DataSource;
        Assert.Equal(new[] { "李 数学 1", "王 语文 3" }, rows.Select(r => r.TeacherName + " " + r.SubjectName + " " + r.CommonCount).OrderBy(x => x));
    }

    [Fact]
    public void SubjectStatistics_ExportsAndPrints()
    {
        Screens.Setup("t_scr_subcount");
        Form fm = Screens.Open(Screens.ClientType("LsnActCountFm_Subject"));
        string file = Saved("学科统计.xls");
        Screens.Call(fm, "btnExport_Click");
        Assert.Contains("语文", Screens.CellTexts(file));
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { 1 }, Screens.PrintedPages);
    }

    [Fact]
    public void SquadCoursePlan_OpensWithItsBoldHeaderRows_ExportsAndPrints()
    {
        Screens.Setup("t_scr_sqdplan");
        Form fm = Screens.Open(typeof(SquadSubjectPlanFm));
        Assert.Empty(Screens.Shown);
        string file = Saved("方案统计.xls");
        Screens.Call(fm, "btnExport_Click");
        Assert.Contains("1班", Screens.CellTexts(file));
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { 1 }, Screens.PrintedPages);
    }

    [Fact]
    public void TeacherCoursePlan_ListsEachTeachersLessons_ExportsAndPrints()
    {
        Screens.Setup("t_scr_tchplan");
        Form fm = Screens.Open(typeof(TeacherSubjectPlanFm));
        Assert.Empty(Screens.Shown);
        var rows = Screens.Get<IGridViewBind<TeacherSubjectPlan>>(fm, "TeacherSubjectPlanGridViewBind").DataSource;
        Assert.Equal(new[] { "数学 1班 4", "语文 1班 5", "语文 2班 3" }, rows.Where(r => !r.IsHead && r.SubjectName != null).Select(r => r.SubjectName + " " + r.SquadName + " " + r.LessonActCount).OrderBy(x => x));

        string file = Saved("任课计划.xls");
        Screens.Call(fm, "btnExport_Click");
        Assert.Contains("语文", Screens.CellTexts(file));
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { 1 }, Screens.PrintedPages);
    }

    [Fact]
    public void SubjectDistribution_CountsPlacedActsPerSubjectAndDay()
    {
        Screens.Setup("t_scr_distribute");
        Form fm = Screens.Open(typeof(SubjectDistribute));
        DataGridView grid = Screens.Get<DataGridView>(fm, "dgvDistribute");
        var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value))));
        Assert.Equal(new[] { "语文 2 1 3", "数学 1  1" }, rows);
    }

    // ---- L. exams ----

    [Fact]
    public void ExamScreens_DefineTheExamSessionSubjectsAndRooms_AndTheAutoPlanGivesEachSubjectItsRoomAndAnInvigilator()
    {
        Screens.Timetable t = Screens.Setup("t_scr_exam");
        SolutionEngine engine = Screens.ArrangeExam();

        Assert.Equal("期中考试", engine.Examination.Name);
        Assert.True(engine.Examination.AutoId > 0);
        EnVCExamScreening screening = Assert.Single(engine.BaseDataMng.ExaminationMng.Screenings(false));
        Assert.Equal(new[] { "1班", "2班", "301", "302" }, engine.BaseDataMng.ExaminationMng.ExamRooms(false).Select(r => r.Name));
        var acts = ClientKit.Reopen(engine).BaseDataMng.ExaminationMng.SubjectActs().OrderBy(a => a.SquadId).ToList();
        Assert.Equal(new[] { "1班 语文 1班", "2班 语文 2班" }, acts.Select(a => a.SquadName + " " + a.SubjectName + " " + a.RoomName));
        Assert.All(acts, a => Assert.Equal(screening.AutoId, a.ScreeningId));
        Assert.Equal(new[] { t.Li.AutoId, t.Wang.AutoId }.OrderBy(x => x), acts.Select(a => Assert.Single(a.TeacherIds)).OrderBy(x => x));
    }

    [Fact]
    public void ExamPlanQueries_EachTabExportsAndPrints_AndTheRoomTableSplitsEachSessionHeader()
    {
        Screens.Setup("t_scr_examquery");
        Screens.ArrangeExam();
        Form fm = Screens.Open(typeof(ExamPlanQueryMainFm));
        TabControl tabs = Screens.Get<TabControl>(fm, "tabControl1");
        var exported = new List<string>();
        for (int i = 0; i < tabs.TabPages.Count; i++)
        {
            tabs.SelectedIndex = i;
            Application.DoEvents();
            Form query = tabs.TabPages[i].Controls.OfType<Form>().Single();
            string file = Saved(query.GetType().Name + ".xlsx");
            Screens.Call(query, "btnExport_Click");
            exported.Add(File.Exists(file) ? query.GetType().Name : null);
            Screens.Call(query, query.GetType().GetMethod("btnPrint_Click", BindingFlags.NonPublic | BindingFlags.Instance) != null ? "btnPrint_Click" : "button2_Click");
        }
        Assert.Equal(new[] { "ExamPlanRoomQueryFm", "ExamPlanTeacherQueryFm", "ExamPlanSquadAllQueryFm", "ExamPlanTeacherAllQueryFm", "ExamPlanRoomAllQueryFm" }, exported);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Screens.PrintedPages);
        ISheet sheet = Screens.Sheet(Path.Combine(Screens.Dir, "ExamPlanRoomAllQueryFm.xlsx"));
        Assert.Equal("第一场", sheet.GetRow(2).GetCell(1).StringCellValue);
        Assert.Equal("08:00~10:00", sheet.GetRow(3).GetCell(1).StringCellValue);
    }

    /// <summary>
    /// 班级考场安排 shows each session's invigilators; a double-clicked row opens ExamTeacherSetting, where the other
    /// teacher is ticked (shown once 当前科目下未排监考老师优先 is unticked) and taken into the chosen list by the form's timer.
    /// </summary>
    [Fact]
    public void ExamRoomQuery_ShowsTheInvigilators_AndStoresTheTeacherTickedOnADoubleClickedRow()
    {
        Screens.Timetable t = Screens.Setup("t_scr_examroom");
        SolutionEngine engine = Screens.ArrangeExam();
        Form query = Screens.Get<TabControl>(Screens.Open(typeof(ExamPlanQueryMainFm)), "tabControl1").TabPages[0].Controls.OfType<Form>().Single();
        Assert.StartsWith("考场(", Screens.Get<TreeView>(query, "tvRoom").Nodes[0].Text);
        DataGridView grid = Screens.Get<DataGridView>(query, "dgvRooms");
        EnVCExamSubjectAct act = ((ExamRoomExport)grid.Rows[0].DataBoundItem).Act;
        EnVCTeacher first = act.TeacherIds.Single() == t.Wang.AutoId ? t.Wang : t.Li, other = first == t.Wang ? t.Li : t.Wang;
        Assert.Equal(first.Name, grid.Rows[0].Cells["监考老师"].FormattedValue);
        Screens.OnDialog = d =>
        {
            if (!(d is ExamTeacherSetting)) return false;
            d.BeginInvoke(new MethodInvoker(() =>
            {
                TickSecondInvigilator(d, other);
                Screens.Call(d, "btnOk_Click");
            }));
            return true;
        };
        grid.CurrentCell = grid.Rows[0].Cells[0];
        RuleAndScheduleScreensTests.Raise(grid, "CellDoubleClick", new DataGridViewCellEventArgs(0, 0));

        Assert.Equal(new[] { "msg: 修改成功！" }, Screens.Shown);
        Assert.Equal(new[] { first.AutoId, other.AutoId }, ClientKit.Reopen(engine).BaseDataMng.ExaminationMng.SubjectActs().Single(a => a.AutoId == act.AutoId).TeacherIds);
        Assert.Equal(new[] { first.Name, other.Name }.OrderBy(x => x), ((string)grid.Rows[0].Cells["监考老师"].FormattedValue).Split(',').OrderBy(x => x));
    }

    /// <summary>In ExamTeacherSetting, ticks the teacher in the first tree and waits until the chosen list holds two.</summary>
    static View.ClientUI.NewControl.NoticeControl TickSecondInvigilator(Form d, EnVCTeacher teacher)
    {
        Screens.Get<CheckBox>(d, "cbCurrentNoSchedule").Checked = false;
        TreeView tree = Screens.Get<TreeView>(d, "tvTeacher1");
        TreeNode node = Screens.Nodes(tree.Nodes).First(n => n.Text == teacher.Name);
        node.Checked = true;
        RuleAndScheduleScreensTests.Raise(tree, "AfterCheck", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        var chosen = Screens.Get<View.ClientUI.NewControl.NoticeControl>(d, "tvChooseList1");
        for (DateTime end = DateTime.Now.AddSeconds(5); (chosen.Items == null || chosen.Items.Count < 2) && DateTime.Now < end; System.Threading.Thread.Sleep(20))
            Application.DoEvents();
        return chosen;
    }

    /// <summary>
    /// In ExamTeacherSetting a teacher ticked, picked in the chosen list and taken out (移除) stays out when
    /// 设为主监考 is clicked next: the session keeps its one invigilator.
    /// </summary>
    [Fact]
    public void ExamRoomQuery_ATeacherRemovedFromTheChosenList_IsNotPutBackBySetMain()
    {
        Screens.Timetable t = Screens.Setup("t_scr_examremove");
        SolutionEngine engine = Screens.ArrangeExam();
        Form query = Screens.Get<TabControl>(Screens.Open(typeof(ExamPlanQueryMainFm)), "tabControl1").TabPages[0].Controls.OfType<Form>().Single();
        DataGridView grid = Screens.Get<DataGridView>(query, "dgvRooms");
        EnVCExamSubjectAct act = ((ExamRoomExport)grid.Rows[0].DataBoundItem).Act;
        EnVCTeacher first = act.TeacherIds.Single() == t.Wang.AutoId ? t.Wang : t.Li, other = first == t.Wang ? t.Li : t.Wang;
        Screens.OnDialog = d =>
        {
            if (!(d is ExamTeacherSetting)) return false;
            d.BeginInvoke(new MethodInvoker(() =>
            {
                var chosen = TickSecondInvigilator(d, other);
                RuleAndScheduleScreensTests.Raise(chosen.Items.Single(b => ((EnVCTeacher)b.Tag).AutoId == other.AutoId), "Click", EventArgs.Empty);
                Screens.Call(d, "btnRemove_Click");
                Screens.Call(d, "button1_Click");
                Screens.Call(d, "btnOk_Click");
            }));
            return true;
        };
        grid.CurrentCell = grid.Rows[0].Cells[0];
        RuleAndScheduleScreensTests.Raise(grid, "CellDoubleClick", new DataGridViewCellEventArgs(0, 0));

        Assert.Equal(new[] { "msg: 修改成功！" }, Screens.Shown);
        Assert.Equal(new[] { first.AutoId }, ClientKit.Reopen(engine).BaseDataMng.ExaminationMng.SubjectActs().Single(a => a.AutoId == act.AutoId).TeacherIds);
    }

    /// <summary>
    /// 班级考程, 全校教师监考 and 全校考场安排 (the exam plan query's tabs 2, 3 and 4) print with a second session of the
    /// same name and hours on the next day (班级考程's column title is the first one's).
    /// </summary>
    [Theory]
    [InlineData(2, typeof(ExamPlanSquadAllQueryFm))]
    [InlineData(3, typeof(ExamPlanTeacherAllQueryFm))]
    [InlineData(4, typeof(ExamPlanRoomAllQueryFm))]
    public void ExamTables_PrintWithTwoSessionsOfOneNameAndTime(int index, Type queryType)
    {
        Screens.Setup("t_scr_examsame" + index);
        Screens.ArrangeExam();
        Form fm = Screens.Open(typeof(ScreeningListFm));
        Screens.Get<TextBox>(fm, "txtName").Text = "第一场";
        Screens.Get<DateTimePicker>(fm, "dtpDate").Value = DateTime.Today.AddDays(1);
        Screens.Get<DateTimePicker>(fm, "dtpBegin").Value = DateTime.Today.AddHours(8);
        Screens.Get<DateTimePicker>(fm, "dtpEnd").Value = DateTime.Today.AddHours(10);
        Screens.Call(fm, "btnAdd_Click");
        TabControl tabs = Screens.Get<TabControl>(Screens.Open(typeof(ExamPlanQueryMainFm)), "tabControl1");
        tabs.SelectedIndex = index;
        Application.DoEvents();
        Form query = tabs.TabPages[index].Controls.OfType<Form>().Single();
        Assert.IsType(queryType, query);

        Screens.Call(query, "btnPrint_Click");

        Assert.Empty(Screens.Shown);
        Assert.Single(Screens.PrintedPages);
    }

    [Fact]
    public void TeacherInvigilationStatistics_CountsEachTeachersDuties_AndExports()
    {
        Screens.Setup("t_scr_examstat");
        Screens.ArrangeExam();
        Form fm = Screens.Open(typeof(TeacherExamStatisticsFm));
        string file = Saved("监考统计.xls");
        Screens.Call(fm, "btnExport_Click");
        var texts = Screens.CellTexts(file);
        Assert.Contains("王", texts);
        Assert.Contains("李", texts);
    }

    // ---- J. export and print ----

    /// <summary>After an upload to the school cloud (see PrintPreview_IsRefusedWhileTheSolutionIsNotInStepWithTheCloud).</summary>
    [Fact]
    public void BatchExport_WritesOneSheetPerCheckedSquad()
    {
        CloudTests.StartClient();
        Screens.Setup("t_scr_batch");
        Screens.OnDialog = CloudTests.TickAllAndConfirm;
        Screens.Call(CalnoVia.MINEREX4.ClientUI.VC3.VC3MainFm.Instance, "btnUpload_Click");
        Form fm = Screens.Open(typeof(ScheduleBatchExportFm));
        Screens.Get<CheckBox>(fm, "chkAll").Checked = true;
        string file = Saved("课表.xlsx");
        Screens.Call(fm, "btnExcel_Click");
        using (var stream = File.OpenRead(file))
        {
            IWorkbook book = WorkbookFactory.Create(stream);
            Assert.Equal(new[] { "1班", "2班" }, Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
        }
    }

    /// <summary>
    /// Print and export go on only when the solution is in step with the school cloud (SolutionEngine.IsActChange
    /// counts IsOutSync, which every save sets); a successful upload, as here, leaves it so.
    /// </summary>
    [Fact]
    public void PrintPreview_OfTheCheckedSquads_PreviewsEachPage_ExportsExcel_AndWordThroughTheShippedTemplate()
    {
        CloudTests.StartClient();
        Screens.Setup("t_scr_preview");
        Screens.OnDialog = CloudTests.TickAllAndConfirm;
        Screens.Call(CalnoVia.MINEREX4.ClientUI.VC3.VC3MainFm.Instance, "btnUpload_Click");
        string template = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "Client", "Template", "班级课表模板.docx"));
        string word = Path.Combine(Screens.Dir, "课表.docx");
        int previewPages = 0;
        Form fm = Screens.Open(typeof(ScheduleBatchExportFm));
        Screens.Get<CheckBox>(fm, "chkAll").Checked = true;
        Screens.OnDialog = d =>
        {
            if (d is ExportWordFm)
                d.BeginInvoke(new MethodInvoker(() =>
                {
                    Screens.Get<TextBox>(d, "TemplateFileNameTb").Text = template;
                    Screens.Get<TextBox>(d, "ExportFileNameTb").Text = word;
                    Screens.Call(d, "BuildBtn_Click");
                    d.Close();
                }));
            else if (d is PrintPreviewFm)
                d.BeginInvoke(new MethodInvoker(() =>
                {
                    previewPages = Screens.Render(Screens.Get<PrintDocument>(d, "document"));
                    Screens.Call(d, "btnExcel_Click");
                    Screens.Call(d, "btnExpWord_Click");
                    d.Close();
                }));
            else
                return false;
            return true;
        };
        string excel = Saved("预览.xlsx");

        Screens.Call(fm, "btnPrint_Click");

        Assert.Equal(1, previewPages);
        List<string> cells = Screens.CellTexts(excel);
        Assert.Contains(cells, c => c.Contains("1班 课程表"));
        Assert.Contains(cells, c => c.Contains("2班 课程表"));
        using (var doc = WordprocessingDocument.Open(word, false))
        {
            string text = doc.MainDocumentPart.Document.Body.InnerText;
            Assert.Contains("1班 课程表", text);
            Assert.Contains("2班 课程表", text);
            Assert.DoesNotContain("MERGEFIELD", doc.MainDocumentPart.Document.Body.OuterXml);
        }
    }

    [Fact]
    public void PrintPreview_IsRefusedWhileTheSolutionIsNotInStepWithTheCloud()
    {
        Screens.Setup("t_scr_outsync");
        Form fm = Screens.Open(typeof(ScheduleBatchExportFm));
        Screens.Get<CheckBox>(fm, "chkAll").Checked = true;
        Screens.Call(fm, "btnPrint_Click");
        Assert.Equal(new[] { "msg: 请先保存数据!" }, Screens.Shown);
    }

    /// <summary>The 导出空模板 template, filled in as a school would, reads back through the 云校 import's reader.</summary>
    [Fact]
    public void YunXiaoTemplate_FilledIn_ReadsBackThroughLessonImportHelper()
    {
        Screens.Setup("t_scr_yunxiao");
        string file = Path.Combine(Screens.Dir, "云校.xlsx");
        using (var stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "Client", "云校课表导入模板.xlsx")))
        {
            IWorkbook book = WorkbookFactory.Create(stream);
            IRow row = book.GetSheetAt(0).CreateRow(1);
            string[] values = { "高一", "1班", "5", "王", "4", "李、赵" };
            for (int i = 0; i < values.Length; i++)
                row.CreateCell(i).SetCellValue(values[i]);
            using (var output = File.Create(file))
                book.Write(output);
        }
        MethodInfo read = Screens.ClientType("LessonImportHelper").GetMethod("ReadSheetItems", BindingFlags.NonPublic | BindingFlags.Static);
        object result = read.Invoke(null, new object[] { file });
        var items = ((System.Collections.IEnumerable)result.GetType().GetProperty("Key").GetValue(result)).Cast<object>()
            .Select(i => string.Join(" ", new[] { "GradeName", "SquadName", "SubjectName", "ActCount" }.Select(n => Convert.ToString(i.GetType().GetProperty(n).GetValue(i))))
                + " " + string.Join("、", (IEnumerable<string>)i.GetType().GetProperty("TeacherNameList").GetValue(i)));
        Assert.Equal(new[] { "高一 1班 语文 5 王", "高一 1班 数学 4 李、赵" }, items);
    }

    // ---- O. settings ----

    [Fact]
    public void ViewConfig_ConfigFmSchedule_SavesTheSolutionsDisplaySettings()
    {
        Screens.Setup("t_scr_viewcfg");
        bool byOrder = Screens.Engine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;
        Screens.OnDialog = d =>
        {
            if (d.GetType().Name != "ConfigFm_Schedule") return false;
            d.BeginInvoke(new MethodInvoker(() =>
            {
                Screens.Get<NumericUpDown>(d, "UI_FontSizeCfg").Value = 3;
                Screens.Get<CheckBox>(d, "UI_IsColumnAtSectionsOrder").Checked = !byOrder;
                d.DialogResult = DialogResult.OK;
            }));
            return true;
        };

        Screens.ClientType("HandleBaseHelper").GetMethod("ExecuteOpenForm").Invoke(null, new object[] { 1010 });

        VcViewConfig saved = ClientKit.Reopen(Screens.Engine).SolutionCfg.UICfg;
        Assert.Equal(3, saved.FontSizeCfg);
        Assert.Equal(!byOrder, saved.IsColumnAtSectionsOrder);
    }

    [Fact]
    public void DefaultPaths_ConfigFmDefaultPath_KeepsThePathsInTheClientConfig()
    {
        Screens.Setup("t_scr_paths");
        string output = Path.Combine(Screens.Dir, "输出");
        Screens.OnDialog = d =>
        {
            if (d.GetType().Name != "ConfigFm_DefaultPath") return false;
            d.BeginInvoke(new MethodInvoker(() =>
            {
                Screens.Get<TextBox>(d, "ScheduleOutputTb").Text = output;
                d.DialogResult = DialogResult.OK;
            }));
            return true;
        };

        Screens.ClientType("HandleBaseHelper").GetMethod("ExecuteOpenForm").Invoke(null, new object[] { 9006 });

        Assert.Equal(output, Screens.App("Path_ScheduleOutput"));
        Assert.Equal(output, VCClientAppCommon.ClientAppConfig.ReadString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_ScheduleOutput, null));
    }
}

/// <summary>
/// The main window's set-up (VC3MainFm_Load) with a new solution opened in it, whose tree opens the screens, and
/// a watch on the modal dialogs they show: message boxes are answered yes/OK and recorded in Shown, file dialogs are
/// given SaveAs, print dialogs have their document run as the preview runs it (pages in PrintedPages) and are
/// cancelled, and other dialogs go to OnDialog.
/// </summary>
internal static class Screens
{
    public static string Dir;
    public static string SaveAs;
    public static List<string> Shown = new List<string>();
    public static List<int> PrintedPages = new List<int>();
    public static Func<Form, bool> OnDialog;
    static Timer timer;
    static HashSet<Form> handled = new HashSet<Form>();
    static CalnoVia.MINEREX4.ClientUI.VC3.VC3MainFm main;

    static Screens()
    {
        Application.ThreadException += (s, e) => Shown.Add("thread exception: " + e.Exception);
    }

    public static object App(string property) => typeof(VC4WinFmApp).GetProperty(property, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    public static SolutionEngine Engine => (SolutionEngine)App("SolutionEngine");

    public static Type ClientType(string name) => typeof(VC4WinFmApp).Assembly.GetType(name, true);

    public class Timetable
    {
        public EnVCGrade Grade;
        public EnVCSquad Squad1, Squad2;
        public EnVCSubject Chinese, Maths;
        public EnVCTeacher Wang, Li;
    }

    /// <summary>A new solution with BuildTimetable's data, opened in the main window as after a restart.</summary>
    public static Timetable Setup(string db)
    {
        SolutionEngine engine = ClientKit.OpenNewSolution(db);
        ClientKit.EndDialogWatch();
        Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Dir);
        SetCommon("UserEnv", new UserEnvironmentImpl());
        SetCommon("BindToExcel", new TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl());
        SetCommon("ExcelImportExport", new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl());
        SetCommon("ClientAppConfig", new ConfigImpl_XML(Path.Combine(Dir, "client.config.xml"), false));
        main = new CalnoVia.MINEREX4.ClientUI.VC3.VC3MainFm { Width = 1200, Height = 800 };
        ClientKit.SetApp("UIRoot", main);
        VCClientAppCommon.UIRoot = main;
        ClientKit.SetApp("Path_ScheduleOutput", Dir);
        ClientKit.SetApp("ColorCfg", new VcViewColorConfig(VCClientAppCommon.UserEnv.UserConfig));
        Timetable t = BuildTimetable(engine);
        Shown.Clear();
        PrintedPages.Clear();
        handled.Clear();
        OnDialog = null;
        SaveAs = null;
        timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) => Watch();
        timer.Start();
        MainWindowTests.OpenInMainWindow(main);
        return t;
    }

    static void SetCommon(string property, object value)
    {
        typeof(VCClientAppCommon).GetProperty(property).SetValue(null, value);
    }

    public static void Stop()
    {
        if (timer != null) timer.Dispose();
        timer = null;
        if (main != null) main.Dispose();
        main = null;
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary>
    /// 高一 with 1班 and 2班 (stored straight, as a squad added to a grade copies the grade's lessons through a query
    /// whose property names are hidden strings), 语文 and 数学, 王 and 李; 1班 语文 (王) 5 a week, 1班 数学 (李) 4, 2班 语文
    /// (王) 3; placed and saved: 1班 语文 星期一上午1 and 星期二上午2, 1班 数学 星期一上午2, 2班 语文 星期一上午1.
    /// </summary>
    static Timetable BuildTimetable(SolutionEngine engine)
    {
        long sid = engine.Solution.AutoId;
        var baseData = engine.BaseDataMng;
        var t = new Timetable();
        t.Grade = baseData.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" }).Key;
        t.Squad1 = new EnVCSquad { SolutionId = sid, GradeId = t.Grade.AutoId, Name = "1班", ShortName = "1", Sequence = "01" };
        t.Squad2 = new EnVCSquad { SolutionId = sid, GradeId = t.Grade.AutoId, Name = "2班", ShortName = "2", Sequence = "02" };
        Assert.True(engine.BizLogic.Business.Insert(t.Squad1).Key);
        Assert.True(engine.BizLogic.Business.Insert(t.Squad2).Key);
        t.Chinese = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文", ShortName = "语" }).Key;
        t.Maths = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "数学", ShortName = "数" }).Key;
        t.Wang = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "王", ShortName = "王" }).Key;
        t.Li = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "李", ShortName = "李" }).Key;
        engine = ClientKit.Reopen(engine);

        EnVCLesson chinese1 = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad1.AutoId, Subject1Id = t.Chinese.AutoId, Teacher1Id = t.Wang.AutoId, LessonActCount = 5 });
        EnVCLesson maths = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad1.AutoId, Subject1Id = t.Maths.AutoId, Teacher1Id = t.Li.AutoId, LessonActCount = 4 });
        EnVCLesson chinese2 = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad2.AutoId, Subject1Id = t.Chinese.AutoId, Teacher1Id = t.Wang.AutoId, LessonActCount = 3 });
        engine.TrySynchronizationClientModule();

        var placed = new List<EnVCLessonAct>();
        IList<EnVCLessonAct> acts = engine.LessonMng.GetLessonAct(chinese1.AutoId);
        Place(placed, acts[0], 0, TimeDaysSection.Forenoon, 1);
        Place(placed, acts[1], 1, TimeDaysSection.Forenoon, 2);
        Place(placed, engine.LessonMng.GetLessonAct(maths.AutoId)[0], 0, TimeDaysSection.Forenoon, 2);
        Place(placed, engine.LessonMng.GetLessonAct(chinese2.AutoId)[0], 0, TimeDaysSection.Forenoon, 1);
        var saved = engine.BizLogic.SolutionMng.ModifySchedule(engine.Solution, DateTime.Now.ToString(), new DtScheduleTransient { ActList = placed }, false);
        Assert.True(saved.Key, saved.Text);
        return t;
    }

    static EnVCLesson AddLesson(SolutionEngine engine, EnVCLesson lesson)
    {
        lesson.SolutionId = engine.Solution.AutoId;
        lesson.CombinedKind = LessonCombinedKind.Standard;
        var added = engine.LessonMng.AddLesson(lesson);
        Assert.True(added.Key != null, added.Text);
        return added.Key;
    }

    static void Place(List<EnVCLessonAct> placed, EnVCLessonAct act, int day, TimeDaysSection section, int order)
    {
        act.TimeValue = new VcTime { Day = day, Section = section, SectionsOrder = order }.Value;
        placed.Add(act);
    }

    /// <summary>
    /// 期中考试 through the exam screens in their tree order: 安排考试 adds it (active), 考试限制 its session 第一场
    /// (08:00-10:00), 考试科目计划 语文 for 1班 and 2班 (which gives each squad its own room), 考试场室计划 rooms 301 and 302,
    /// and 生成考试安排 over every squad.
    /// </summary>
    public static SolutionEngine ArrangeExam()
    {
        OnDialog = d =>
        {
            if (d is ExamEditFm)
                Get<TextBox>(d, "txtName").Text = "期中考试";
            else if (d is ExamRoomsAddFm)
                Get<TextBox>(d, "txtNames").Text = "301\r\n302";
            else
                return false;
            d.BeginInvoke(new MethodInvoker(() => Call(d, "btnOk_Click")));
            return true;
        };
        Call(Open(typeof(ExamListFm)), "btnAdd_Click");

        Form fm = Open(typeof(ScreeningListFm));
        Get<TextBox>(fm, "txtName").Text = "第一场";
        Get<DateTimePicker>(fm, "dtpBegin").Value = DateTime.Today.AddHours(8);
        Get<DateTimePicker>(fm, "dtpEnd").Value = DateTime.Today.AddHours(10);
        Call(fm, "btnAdd_Click");

        fm = Open(typeof(ExamSubjectListFm));
        TreeView squads = Get<TreeView>(fm, "tvSquad");
        foreach (TreeNode node in Nodes(squads.Nodes).Where(n => n.Tag is EntityIdf).ToList())
        {
            squads.SelectedNode = node;
            Get<DataGridView>(fm, "dgvSubjects").Rows[0].Cells[2].Value = "语文";
            Call(fm, "btnSave_Click");
        }

        Call(Open(typeof(ExamRoomListFm)), "btnAdd_Click");

        fm = Open(typeof(ExamScheduleAutoFm));
        foreach (TreeNode node in Nodes(Get<TreeView>(fm, "tvSquad").Nodes))
            node.Checked = true;
        Call(fm, "btnStart_Click");
        object para = Get<object>(fm, "schedulePara");
        DateTime end = DateTime.Now.AddSeconds(60);
        while ((bool)para.GetType().GetProperty("AtSchedule").GetValue(para) && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Application.DoEvents();
        OnDialog = null;
        Assert.DoesNotContain(Shown, x => !x.StartsWith("msg: 保存成功") && !x.StartsWith("msg: 重新生成"));
        Shown.Clear();
        return Screens.Engine;
    }

    /// <summary>The screen the tree node of its code opens.</summary>
    public static Form Open(Type type)
    {
        return MainWindowTests.OpenByTree(main, type);
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
    }

    public static void Call(object owner, string handler)
    {
        try
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, new object[] { null, EventArgs.Empty });
        }
        catch (TargetInvocationException ex)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        }
    }

    public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode n in nodes)
        {
            yield return n;
            foreach (TreeNode c in Nodes(n.Nodes))
                yield return c;
        }
    }

    public static ISheet Sheet(string file)
    {
        using (var stream = File.OpenRead(file))
            return WorkbookFactory.Create(stream).GetSheetAt(0);
    }

    /// <summary>The texts of every cell of a workbook's first sheet.</summary>
    public static List<string> CellTexts(string file)
    {
        var texts = new List<string>();
        foreach (IRow row in Sheet(file))
            foreach (ICell cell in row.Cells)
                texts.Add(cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString() : cell.ToString());
        return texts;
    }

    /// <summary>Runs a document's pages as the print preview does (PrintPreviewControl); returns the page count.</summary>
    public static int Render(PrintDocument doc)
    {
        var controller = new PreviewPrintController();
        doc.PrintController = controller;
        doc.Print();
        return controller.GetPreviewPageInfo().Length;
    }

    static void Watch()
    {
        foreach (Form box in Application.OpenForms.OfType<Form>().ToArray())
        {
            if (handled.Contains(box))
                continue;
            if (box.GetType().Name == "MessageBoxForm")
            {
                handled.Add(box);
                Shown.Add("msg: " + (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                var buttons = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
            }
            else if (box.GetType().Name == "DialogForm")
            {
                handled.Add(box);
                object owner = box.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                if (owner is FileDialog && SaveAs == null)
                {
                    Shown.Add("file dialog");
                    box.DialogResult = DialogResult.Cancel;
                }
                else if (owner is FileDialog)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).Text = SaveAs;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
                    SaveAs = null;
                }
                else if (owner is PrintDialog)
                {
                    box.DialogResult = DialogResult.Cancel;
                    PrintedPages.Add(Render(((PrintDialog)owner).Document));
                }
                else
                {
                    Shown.Add("dialog: " + owner);
                    box.Close();
                }
            }
            else if (box.Modal)
            {
                handled.Add(box);
                if (OnDialog == null || !OnDialog(box))
                {
                    Shown.Add("modal: " + box.GetType().FullName);
                    box.Close();
                }
            }
        }
    }
}
