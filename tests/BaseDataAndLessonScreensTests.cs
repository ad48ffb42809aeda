using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using CalnoVia.MINEREX4.ClientUI.VC3;
using Data.Common;
using NPOI.SS.UserModel;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Framework.Config;
using View.ClientUI.New;
using Xunit;

/// <summary>
/// The base-data, lesson and import screens of the tree (基礎數據: 1110002-1110005, 課務安排: 2220010, 2220030) opened on
/// a new solution through their tree nodes, each job done through the screen's own buttons and dialogs.
/// A squad can't be put in a grade here (its grade lessons are queried by hidden-string property names),
/// so the squads of these tests have none.
/// </summary>
public class BaseDataAndLessonScreensTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    ScreenKit kit;

    public BaseDataAndLessonScreensTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        if (kit != null)
            kit.Dispose();
    }

    [Fact]
    public void Grades_AddedRenamedAndDeleted_ThroughTheGradeListOfGradeBaseMsg()
    {
        kit = ScreenKit.Open("t_scr_grades");
        Form grades = (Form)ScreenKit.Field(kit.Show<GradeBaseMsg>(), "gradeMngFm");
        kit.When("GradeEditFm", fm =>
        {
            ScreenKit.SetText(fm, "NameTb", "高一");
            ScreenKit.Click(fm, "SaveAndNewBtn");
            ScreenKit.SetText(fm, "NameTb", "高二");
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(grades, "AddTs");
        Assert.Equal(new[] { "高一", "高二" }, ScreenKit.Rows<EnVCGrade>(grades, "MainGrid").Select(g => g.Name));

        ScreenKit.PickRow(grades, "MainGrid", "高一");
        kit.When("GradeEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "高一年"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(grades, "EditTs");
        ScreenKit.PickRow(grades, "MainGrid", "高二");
        ScreenKit.Click(grades, "DeleteTs");

        Assert.Equal(new[] { "您确定删除年段:高二及其相关的所有班级、任教班级、教学班级、专业课时课程等所有数据确认要退出程序?" }, kit.Messages);
        Assert.Equal(new[] { "高一年" }, ScreenKit.Rows<EnVCGrade>(grades, "MainGrid").Select(g => g.Name));
        Assert.Equal(new[] { "高一年" }, ClientKit.Reopen(kit.Engine).BaseDataMng.GradeAndSquadMng.ListGrade().Select(g => g.Name));
    }

    [Fact]
    public void Squads_WithoutGrade_AreSavedOnceConfirmed_RefusedWhenTaken_EditedAndDeleted_ThroughSquadMngFm()
    {
        kit = ScreenKit.Open("t_scr_squads");
        Form squads = (Form)ScreenKit.Field(kit.Show<GradeBaseMsg>(), "squadMngFm");
        kit.When("SquadEditForm", fm =>
        {
            ScreenKit.SetText(fm, "NameTb", "1班");
            ScreenKit.Click(fm, "SaveAndNewBtn");
            ScreenKit.Click(fm, "SaveAndNewBtn");
            ScreenKit.SetText(fm, "NameTb", "2班");
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(squads, "AddTs");
        Assert.Equal(new[] { "年级为空，是否保存？确认要退出程序?", "当前班级已经存在", "年级为空，是否保存？确认要退出程序?" }, kit.Messages);
        Assert.Equal(new[] { "1班", "2班" }, ScreenKit.Rows<EnVCSquad>(squads, "MainGrid").Select(q => q.Name));

        ScreenKit.PickRow(squads, "MainGrid", "2班");
        kit.When("SquadEditForm", fm => { ScreenKit.SetText(fm, "ShortNameTb", "二"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(squads, "EditTs");
        ScreenKit.PickRow(squads, "MainGrid", "1班");
        ScreenKit.Click(squads, "DeleteTs");

        EnVCSquad stored = Assert.Single(ClientKit.Reopen(kit.Engine).BaseDataMng.GradeAndSquadMng.ListSquad());
        Assert.Equal("2班/二/0", stored.Name + "/" + stored.ShortName + "/" + stored.GradeId);
    }

    [Fact]
    public void Subjects_AddedOneAndInBulk_MovedUp_ShortNamedByRule_EditedAndDeleted_ThroughSubjectBaseMng()
    {
        kit = ScreenKit.Open("t_scr_subjects");
        SubjectBaseMng page = kit.Show<SubjectBaseMng>();
        kit.When("SubjectEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "语文"); ScreenKit.SetText(fm, "ShortNameTb", "语"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "SubjectAddBtn");
        kit.When<SubjectAddSomeFm>(fm => { ScreenKit.SetText(fm, "textBox1", "数学\r\n英语\r\n数学"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "SubjectAddSome");
        Assert.Equal(new[] { "添加学科成功，批量添加成功的学科为：\n共提交了2项添加任务，成功完成了2" }, kit.Messages);

        ScreenKit.PickRow(page, "SubjectGrid", "英语");
        ScreenKit.ClickLink(page, "上  移");
        ((ComboBox)ScreenKit.Field(page, "comSubject")).SelectedIndex = 1;
        ScreenKit.PickRow(page, "SubjectGrid", "英语");
        kit.When("SubjectEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "外语"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "SubjectEditBtn");
        ScreenKit.PickRow(page, "SubjectGrid", "语文");
        ScreenKit.Click(page, "SubjectDeleteBtn");

        Assert.Equal("是否确定要删除：语文 等几个科目？", kit.Messages.Last());
        Assert.Equal(new[] { "外语/英", "数学/数" }, ScreenKit.Rows<EnVCSubject>(page, "SubjectGrid").Select(x => x.Name + "/" + x.ShortName));
        Assert.Equal(new[] { "外语/英", "数学/数" }, ClientKit.Reopen(kit.Engine).BaseDataMng.SubjectMng.ListSubject().Select(x => x.Name + "/" + x.ShortName));
    }

    [Fact]
    public void Teachers_AddedOneAndByTheWizard_EditedShortNamedByRuleAndDeleted_ThroughTeacherBaseMng()
    {
        kit = ScreenKit.Open("t_scr_teachers");
        TeacherBaseMng page = kit.Show<TeacherBaseMng>();
        kit.When("TeacherEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "张三丰"); ScreenKit.SetText(fm, "MainSubjectTb", "语文"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "TeacherAddBtn");
        kit.When("TeacherWizardFm", fm => { ScreenKit.SetText(fm, "textBox1", "李四,王五、李四"); ScreenKit.Click(fm, "FormatBtn"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "TeacherAddSome");
        Assert.Equal(new[] { "一键操作成功，老师已经添加成功\r\n实际添加老师数为：需要添加2，成功添加2" }, kit.Messages);

        ScreenKit.PickRow(page, "TeacherGrid", "王五");
        kit.When("TeacherEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "欧阳五"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "TeacherEditBtn");
        ((ComboBox)ScreenKit.Field(page, "comShortName")).SelectedIndex = 2;
        ScreenKit.PickRow(page, "TeacherGrid", "李四");
        ScreenKit.Click(page, "TeacherDeleteBtn");

        Assert.Equal("确认要删除教师:李四?", kit.Messages.Last());
        Assert.Equal(new[] { "张三丰/张/语文", "欧阳五/欧/" }, ScreenKit.Rows<EnVCTeacher>(page, "TeacherGrid").Select(t => t.Name + "/" + t.ShortName + "/" + t.MainSubject));
        Assert.Equal(new[] { "张三丰/张/语文", "欧阳五/欧/" }, ClientKit.Reopen(kit.Engine).BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Select(t => t.Name + "/" + t.ShortName + "/" + t.MainSubject));
    }

    /// <summary>Deleting a classroom clears its lessons by hidden-string property names, so it is left out.</summary>
    [Fact]
    public void Classrooms_AddedSharedOrNot_AndEdited_ThroughClassroomBaseMng()
    {
        kit = ScreenKit.Open("t_scr_rooms");
        ClassroomBaseMng page = kit.Show<ClassroomBaseMng>();
        kit.When("ClassroomEditFm", fm =>
        {
            ScreenKit.SetText(fm, "NameTb", "实验室");
            ((CheckBox)ScreenKit.Field(fm, "IsShareCb")).Checked = true;
            ((NumericUpDown)ScreenKit.Field(fm, "MaxShareSquadCountNud")).Value = 2;
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(page, "ClassroomAddBtn");
        kit.When("ClassroomEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "操场"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "ClassroomAddBtn");
        ScreenKit.PickRow(page, "ClassroomGrid", "实验室");
        kit.When("ClassroomEditFm", fm => { ScreenKit.SetText(fm, "NameTb", "化学实验室"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "ClassroomEditBtn");

        Assert.Empty(kit.Messages);
        Assert.Equal(new[] { "化学实验室", "操场" }, ScreenKit.Rows<EnVCClassroom>(page, "ClassroomGrid").Select(c => c.Name));
        Assert.Equal(new[] { "化学实验室/True/2", "操场/False/1" }, ClientKit.Reopen(kit.Engine).BaseDataMng.AreaAndClassroomMng.ListClassroom().Select(c => c.Name + "/" + c.IsShare + "/" + c.MaxShareSquadCount));
    }

    [Fact]
    public void SubjectList_ExportedBy导出数据_HasTheGridRowsUnderTheExcelTitles()
    {
        kit = ScreenKit.Open("t_scr_export");
        long sid = kit.Engine.Solution.AutoId;
        kit.Engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文", ShortName = "语" });
        kit.Engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "数学", ShortName = "数" });
        SubjectBaseMng page = kit.Show<SubjectBaseMng>();
        string file = Path.Combine(dir, "科目.xls");
        kit.WhenFile(file);
        ScreenKit.Click(page, "btnExport");

        Assert.Equal(new[] { "导出数据到文件成功！\n" + file }, kit.Messages);
        ISheet sheet = ScreenKit.Sheet(file);
        Assert.Equal("科目信息", sheet.SheetName);
        Assert.Equal(new[] { "序号", "科目全称", "科目简称", "学科类别" }, ScreenKit.Texts(sheet.GetRow(0)));
        Assert.Equal(new[] { "语文/语", "数学/数" }, new[] { 1, 2 }.Select(r => ScreenKit.Texts(sheet.GetRow(r))).Select(t => t[1] + "/" + t[2]));
        Assert.Null(sheet.GetRow(3));
    }

    [Fact]
    public void BaseDataImport_FilledTemplatesAddTheirRows_RefusedRowsAreShownAndCounted()
    {
        kit = ScreenKit.Open("t_scr_import");
        kit.Engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = kit.Engine.Solution.AutoId, Name = "张三" });
        TeacherBaseMng teachers = kit.Show<TeacherBaseMng>();
        string file = Path.Combine(dir, "教师导入模板.xls");
        kit.When("TeacherImpFm", fm =>
        {
            kit.WhenFile(file);
            ScreenKit.Click(fm, "TemplateBtn");
            ScreenKit.AddRows(file, new[] { "教师姓名", "主授科目" }, new[] { "李四", "数学" }, new[] { "张三", "" });
            ScreenKit.SetText(fm, "FileTb", file);
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(teachers, "btnImpExcel");
        Assert.Equal(new[] { "模板已生成：" + file, "张三:名称与其它数据重复。", "导入成功:1,失败:1" }, kit.Messages);
        Assert.Equal(new[] { "张三/", "李四/数学" }, ScreenKit.Rows<EnVCTeacher>(teachers, "TeacherGrid").Select(t => t.Name + "/" + t.MainSubject));

        ClassroomBaseMng rooms = kit.Show<ClassroomBaseMng>();
        file = Path.Combine(dir, "教室导入模板.xls");
        kit.When("ClassroomImpFm", fm =>
        {
            kit.WhenFile(file);
            ScreenKit.Click(fm, "TemplateBtn");
            ScreenKit.AddRows(file, new[] { "教学场所名称", "类型(填：专用教学场所 或 共享教学场所)" }, new[] { "机房", "共享教学场所" }, new[] { "101", "专用教学场所" });
            ScreenKit.SetText(fm, "FileTb", file);
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(rooms, "btnImpExcel");
        Assert.Equal(new[] { "机房/True", "101/False" }, ScreenKit.Rows<EnVCClassroom>(rooms, "ClassroomGrid").Select(c => c.Name + "/" + c.IsShare));
    }

    [Fact]
    public void Lesson_AddedWithPickedSubjectAndTeacher_RefusedWithTooManyDoubles_EditedAndDeleted_ThroughLessonCommonMng()
    {
        kit = ScreenKit.Open("t_scr_lesson");
        Seed();
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        kit.When("LessonEditFm_Standard", fm =>
        {
            ScreenKit.Select(fm, "SquadCb", "1班");
            kit.When<SubjectSingleSltFm>(s => { ScreenKit.PickRow(s, "MainGrid", "语文"); ScreenKit.Click(s, "OkBtn"); });
            ScreenKit.Click(fm, "SubjectSltBtn");
            kit.When("TeacherSingleSltFm", s => { ScreenKit.Tab(s, "MainTc", 0); ScreenKit.PickRow(s, "MainGrid", "王"); ScreenKit.Click(s, "OkBtn"); });
            ScreenKit.Click(fm, "TeacherSltBtn");
            ((NumericUpDown)ScreenKit.Field(fm, "LessonActCountNud")).Value = 5;
            ((NumericUpDown)ScreenKit.Field(fm, "DblLsnActCountNud")).Value = 3;
            ScreenKit.Click(fm, "OkBtn");
            ((NumericUpDown)ScreenKit.Field(fm, "DblLsnActCountNud")).Value = 1;
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(page, "AddGradeStandardBtn");
        Assert.Equal(new[] { "连堂次数不能大于课节数的一半！" }, kit.Messages);
        EnVCLesson lesson = Assert.Single(kit.Engine.LessonMng.ListLesson());
        Assert.Equal("1班/语文/王/5/1", Describe(lesson));
        Assert.Equal(4, kit.Engine.LessonMng.GetLessonAct(lesson.AutoId).Count);

        ScreenKit.PickRow(page, "GradeStandardGrid", "语文");
        kit.When("LessonEditFm_Standard", fm => { ((NumericUpDown)ScreenKit.Field(fm, "LessonActCountNud")).Value = 6; ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "EditGradeStandardBtn");
        Assert.Equal("1班/语文/王/6/1", Describe(ClientKit.Reopen(kit.Engine).LessonMng.GetLesson(lesson.AutoId)));
        Assert.Equal(5, kit.Engine.LessonMng.GetLessonAct(lesson.AutoId).Count);

        ScreenKit.PickRow(page, "GradeStandardGrid", "语文");
        ScreenKit.Click(page, "DeleteGradeStandardBtn");
        Assert.Equal("您确定要从1班删除语文这门课程吗？确认要退出程序?", kit.Messages.Last());
        Assert.Empty(ScreenKit.Rows<ViewLesson>(page, "GradeStandardGrid"));
        Assert.Empty(ClientKit.Reopen(kit.Engine).LessonMng.ListLesson());
    }

    [Fact]
    public void LessonTeachersAndClassroom_SetByTheGridButtonsOfLessonCommonMng()
    {
        kit = ScreenKit.Open("t_scr_lessonres");
        Seed();
        AddLesson("1班", "语文", 4);
        AddLesson("2班", "语文", 4);
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        ScreenKit.PickRow(page, "GradeStandardGrid", "2班");
        kit.When("TeacherMultiSltFm", fm => { ScreenKit.Tab(fm, "MainTc", 0); ScreenKit.Check(fm, "mainGridCheckBind", "王", "李"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "SltTeacherBtn");
        ScreenKit.PickRow(page, "GradeStandardGrid", "2班");
        kit.When("ClassroomSingleSltFm", fm => { ScreenKit.Tab(fm, "MainTc", 0); ScreenKit.PickRow(fm, "MainGrid", "101"); ScreenKit.Click(fm, "OkBtn"); });
        ScreenKit.Click(page, "SltClassroomBtn");

        Assert.Empty(kit.Messages);
        Assert.Equal(new[] { "1班/语文//4/0/", "2班/语文/王,李/4/0/101" }, ClientKit.Reopen(kit.Engine).LessonMng.ListLesson().Select(l => Describe(l) + "/" + Room(l)).OrderBy(d => d, StringComparer.Ordinal));
    }

    [Fact]
    public void GradeLessonSetResourceFm_ListsEveryLessonUnder全部_FiltersBySubject_AndSavesTeacherClassroomAndClassManager()
    {
        kit = ScreenKit.Open("t_scr_setres");
        Seed();
        AddLesson("1班", "语文", 4);
        AddLesson("1班", "数学", 4);
        AddLesson("2班", "数学", 4);
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        kit.When("GradeLessonSetResourceFm", fm =>
        {
            Assert.Equal(new[] { "1班/数学", "1班/无", "1班/语文", "2班/数学", "2班/无" }, Lines(fm));
            ScreenKit.Select(fm, "SubjectCb", "数学");
            Assert.Equal(new[] { "1班/数学", "2班/数学" }, Lines(fm));
            ScreenKit.Select(fm, "SubjectCb", "全部");
            ScreenKit.PickRow(fm, "LessonGrid", "语文");
            kit.When("TeacherSingleSltFm", s => { ScreenKit.Tab(s, "MainTc", 0); ScreenKit.PickRow(s, "MainGrid", "王"); ScreenKit.Click(s, "OkBtn"); });
            ScreenKit.Click(fm, "SltTeacherTs");
            kit.When("ClassroomSingleSltFm", s => { ScreenKit.Tab(s, "MainTc", 0); ScreenKit.PickRow(s, "MainGrid", "101"); ScreenKit.Click(s, "OkBtn"); });
            ScreenKit.Click(fm, "SltClassroomTs");
            ScreenKit.PickRow(fm, "LessonGrid", "2班", "无");
            kit.When("TeacherSingleSltFm", s => { ScreenKit.Tab(s, "MainTc", 0); ScreenKit.PickRow(s, "MainGrid", "李"); ScreenKit.Click(s, "OkBtn"); });
            ScreenKit.Click(fm, "SltTeacherTs");
            ScreenKit.Click(fm, "SaveBtn");
            fm.Close();
        });
        ScreenKit.Click(page, "GradeStandardSetResourceBtn");

        Assert.Empty(kit.Messages);
        SolutionEngine again = ClientKit.Reopen(kit.Engine);
        Assert.Equal(new[] { "1班/数学//4/0/", "1班/语文/王/4/0/101", "2班/数学//4/0/" }, again.LessonMng.ListLesson().Select(l => Describe(l) + "/" + Room(l)).OrderBy(d => d, StringComparer.Ordinal));
        Assert.Equal(new[] { "2班=李" }, again.LessonMng.ListSquadManager().Where(m => m.Value != null).Select(m => m.Key.Name + "=" + m.Value.Name));
    }

    [Fact]
    public void GradeLessonSetResourceFm_ShowsAClassInAGradeWithoutAManagerInTheTree_AndAnotherClassesManagerInTheGrid()
    {
        kit = ScreenKit.Open("t_scr_setresgrade");
        Seed();
        EnVCGrade grade = kit.Engine.BaseDataMng.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = kit.Engine.Solution.AutoId, Name = "高一" }).Key;
        kit.Engine.TrySynchronizationClientModule();
        // The screens can't put a class in a grade here (see above), so the row and the client's buffer take it directly.
        EnVCSquad squad = kit.Engine.BizLogic.DbHelper.Get<EnVCSquad>(kit.Engine.GetDataProviderBaseData().TryGetSquad("1班").AutoId);
        squad.GradeId = grade.AutoId;
        kit.Engine.BizLogic.DbHelper.Update(squad);
        kit.Engine.BaseDataMng.ReLoadClientDataBuf();
        kit.Engine.BaseDataMng.IsModified = true;
        kit.Engine.TrySynchronizationClientModule();
        AddLesson("1班", "语文", 4);
        DataProviderBaseData data = kit.Engine.GetDataProviderBaseData();
        kit.Engine.LessonMng.SetSquadManager(new List<TorsaRen.Extend.KeyValue<EnVCSquad, EnVCTeacher>> { new TorsaRen.Extend.KeyValue<EnVCSquad, EnVCTeacher> { Key = data.TryGetSquad("2班"), Value = data.TryGetTeacher("李") } });
        kit.Engine.TrySynchronizationClientModule();
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        string[] leaves = null, managers = null;
        kit.When("GradeLessonSetResourceFm", fm =>
        {
            TreeNode squadNode = ((TreeView)ScreenKit.Field(fm, "SquadSubjectTree")).Nodes[0].Nodes[0];
            leaves = squadNode.Nodes.Cast<TreeNode>().Select(n => squadNode.Text + "/" + n.Text.Trim('\u3000')).ToArray();
            managers = ((DataGridView)ScreenKit.Field(fm, "LessonGrid")).Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem)
                .Where(v => (string)ScreenKit.Property(v, "SubjectName") == "无").Select(v => ScreenKit.Property(v, "SquadName") + "=" + ScreenKit.Property(v, "TeacherName")).ToArray();
            fm.Close();
        });
        ScreenKit.Click(page, "GradeStandardSetResourceBtn");

        Assert.Equal(new[] { "1班/无", "1班/语文" }, leaves);
        Assert.Equal(new[] { "1班=", "2班=李" }, managers);
    }

    [Fact]
    public void GradeLessonSetResourceFm_ImportedRowWithAnUnknownTeacher_KeepsTheLessonsTeacher()
    {
        kit = ScreenKit.Open("t_scr_setresimp");
        Seed();
        AddLesson("1班", "语文", 4);
        EnVCLesson lesson = kit.Engine.LessonMng.ListLesson().Single().Clone();
        lesson.Teacher1Id = kit.Engine.GetDataProviderBaseData().TryGetTeacher("王").AutoId;
        kit.Engine.LessonMng.LessonSetResource(new List<EnVCLesson> { lesson });
        kit.Engine.TrySynchronizationClientModule();
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        string file = Path.Combine(dir, "调课单.xls");
        kit.When("GradeLessonSetResourceFm", fm =>
        {
            kit.WhenFile(file);
            ScreenKit.Click(fm, "ExportTs");
            ScreenKit.AddRows(file, new[] { "班级", "科目名称", "教师" }, new[] { "1班", "语文", "张" });
            kit.WhenFile(file);
            ScreenKit.Click(fm, "ImportTs");
            ScreenKit.Click(fm, "SaveBtn");
            fm.Close();
        });
        ScreenKit.Click(page, "GradeStandardSetResourceBtn");

        Assert.Equal(new[] { "1班/语文/王/4/0/" }, ClientKit.Reopen(kit.Engine).LessonMng.ListLesson().Select(l => Describe(l) + "/" + Room(l)));
        Assert.Equal(new[] { "导出成功！文件：" + file, "共更新 3" }, kit.Messages);
    }

    [Fact]
    public void LessonPlan_Exported_AndImportedFromItsTemplate_ThroughLessonCommonMng()
    {
        kit = ScreenKit.Open("t_scr_lessonxls");
        Seed();
        AddLesson("1班", "语文", 5);
        LessonCommonMng page = kit.Show<LessonCommonMng>();
        string file = Path.Combine(dir, "课程.xls");
        kit.WhenFile(file);
        ScreenKit.Click(page, "btnGradeStandardExport");
        ISheet sheet = ScreenKit.Sheet(file);
        Assert.Equal("课务安排", sheet.SheetName);
        string[] titles = ScreenKit.Texts(sheet.GetRow(0));
        string[] row = ScreenKit.Texts(sheet.GetRow(1));
        Assert.Equal(new[] { "1班", "语文", "5" }, new[] { "班级", "学科名称", "课节数" }.Select(t => row[Array.IndexOf(titles, t)]));
        Assert.Null(sheet.GetRow(2));

        string template = Path.Combine(dir, "课程导入模板.xls");
        kit.When("LessonImpFm", fm =>
        {
            kit.WhenFile(template);
            ScreenKit.Click(fm, "TemplateBtn");
            ScreenKit.AddRows(template, new[] { "班级全称", "科目", "课节数", "连堂次数", "教师", "教学场所" }, new[] { "2班", "数学", "4", "1", "李", "101" }, new[] { "3班", "数学", "4", "0", "", "" });
            ScreenKit.SetText(fm, "FileTb", template);
            ScreenKit.Click(fm, "OkBtn");
        });
        ScreenKit.Click(page, "btnImpExcel");

        Assert.Equal(new[] { "导出分班课程完成！文件保存为:" + file, "模板已生成：" + template, "3班:班级不存在", "导入成功:1,失败:1" }, kit.Messages);
        Assert.Equal(new[] { "1班/语文//5/0/", "2班/数学/李/4/1/101" }, ClientKit.Reopen(kit.Engine).LessonMng.ListLesson().Select(l => Describe(l) + "/" + Room(l)).OrderBy(d => d, StringComparer.Ordinal));
    }

    [Fact]
    public void CombinedLessons_EachTabOfLessonAssemblageMng_ListsWhatItsDialogCreates_AndDeleteFreesTheMembers()
    {
        kit = ScreenKit.Open("t_scr_assem");
        Seed();
        foreach (string squad in new[] { "1班", "2班" })
            foreach (string subject in new[] { "语文", "数学", "体育" })
                AddLesson(squad, subject, 2);
        LessonAssemblageMng page = kit.Show<LessonAssemblageMng>();
        kit.When("LessonAssemblageEdit", fm =>
        {
            ScreenKit.CheckNodes(fm, "tvSquad", "1班", "2班");
            ScreenKit.Select(fm, "cbSubject", "体育");
            ScreenKit.Click(fm, "btnOk");
        });
        ScreenKit.Click(page, "AddAssemblageLsnBtn");
        ScreenKit.Tab(page, "tabControl1", 1);
        kit.When("LessonAssemblageEdit2", fm =>
        {
            ScreenKit.CheckNodes(fm, "tvSquad", "1班", "2班");
            ScreenKit.CheckNodes(fm, "tvSubject", "语文", "数学");
            ScreenKit.Click(fm, "btnOk");
        });
        ScreenKit.Click(page, "btnAdd2");
        Assert.Empty(kit.Messages);
        Assert.Equal(new[] { "体育" }, ScreenKit.Rows<ViewLesson>(page, "AssemblageLsnGrid").Select(v => v.SubjectNames));
        ViewLesson picked = Assert.Single(ScreenKit.Rows<ViewLesson>(page, "AssemblageLsnGrid2"));
        Assert.Equal(new[] { "1班", "2班" }, picked.Value.ExSquadIdList.Select(Squad));
        Assert.Equal(4, picked.LessonActCount);
        long pickedId = picked.Value.AutoId;
        Assert.Equal(4, kit.Engine.LessonMng.ListLesson().Count(l => l.AssemblageId == pickedId));

        ScreenKit.PickRow(page, "AssemblageLsnGrid2", "1班, 2班");
        ScreenKit.Click(page, "btnDel2");
        Assert.Empty(ScreenKit.Rows<ViewLesson>(page, "AssemblageLsnGrid2"));
        IList<EnVCLesson> stored = ClientKit.Reopen(kit.Engine).LessonMng.ListLesson();
        Assert.Equal(new[] { "Assemblage" }, stored.Where(l => l.CombinedKind != LessonCombinedKind.Standard).Select(l => l.CombinedKind.ToString()));
        Assert.Equal(2, stored.Count(l => l.AssemblageId > 0));
    }

    [Fact]
    public void LessonImportFm_ASquadRowNamingANewHeadTeacher_AddsTheTeacherAndMakesHimHeadTeacher()
    {
        kit = ScreenKit.Open("t_scr_headimp");
        Seed();
        DataProviderBaseData data = kit.Engine.GetDataProviderBaseData();
        EnVCSquad squad = data.TryGetSquad("1班");
        kit.Engine.LessonMng.SetSquadManager(new List<TorsaRen.Extend.KeyValue<EnVCSquad, EnVCTeacher>> { new TorsaRen.Extend.KeyValue<EnVCSquad, EnVCTeacher>(squad, data.TryGetTeacher("王")) });
        kit.Engine.TrySynchronizationClientModule();
        string file = Path.Combine(dir, "课表数据导入模板.xls");
        kit.When("LessonImportFm", fm =>
        {
            kit.WhenFile(file);
            ScreenKit.Click(fm, "ExportTempletTs");
            ScreenKit.AddRows(file, new[] { "班级全称", "班级简称", "排序号", "班主任" }, new[] { "1班", squad.ShortName ?? "", squad.Sequence, "赵" });
            kit.WhenFile(file);
            ScreenKit.Click(fm, "LoadDataTs");
            ScreenKit.Click(fm, "ImportBtn");
        });
        typeof(VC4WinFmApp).Assembly.GetType("HandleBaseHelper").GetMethod("ExecuteOpenForm").Invoke(null, new object[] { 4101 });

        Assert.Equal(new[] { "导出数据模版成功：" + file, "数据导入成功！" }, kit.Messages);
        Assert.Equal(new[] { "1班=赵" }, ClientKit.Reopen(kit.Engine).LessonMng.ListSquadManager().Where(m => m.Value != null).Select(m => m.Key.Name + "=" + m.Value.Name));
    }

    /// <summary>
    /// The import step of the wizard (Step12_Import), shown as its panel is. Its squad is put in a grade and the
    /// grade lesson stored directly, as AddGradeLesson queries by hidden-string property names.
    /// </summary>
    [Fact]
    public void Step12Import_TheExportWithARepeatedClassSubjectRow_KeepsTheLessonsTeacherAndTheSquadsShortName()
    {
        kit = ScreenKit.Open("t_scr_step12res");
        Seed();
        long sid = kit.Engine.Solution.AutoId;
        EnVCGrade grade = kit.Engine.BaseDataMng.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" }).Key;
        Assert.True(kit.Engine.BizLogic.Business.Insert(new EnVCSquad { SolutionId = sid, GradeId = grade.AutoId, Name = "3班", ShortName = "3", Sequence = "03" }).Key);
        var gradeLesson = new EnVCGradeLesson { SolutionId = sid, GradeId = grade.AutoId, SubjectId = kit.Engine.GetDataProviderBaseData().TryGetSubject("语文").AutoId, LessonActCount = 4 };
        Assert.True(kit.Engine.BizLogic.Business.Insert(gradeLesson).Key);
        SolutionEngine engine = ClientKit.Reopen(kit.Engine);
        DataProviderBaseData data = engine.GetDataProviderBaseData();
        Assert.NotNull(engine.LessonMng.AddLesson(new EnVCLesson { SolutionId = sid, CombinedKind = LessonCombinedKind.Standard, GradeLessonId = gradeLesson.AutoId, Squad1Id = data.TryGetSquad("3班").AutoId, Subject1Id = gradeLesson.SubjectId, Teacher1Id = data.TryGetTeacher("王").AutoId, LessonActCount = 4 }).Key);
        engine.TrySynchronizationClientModule();
        string file = Path.Combine(dir, "数据.xls");
        using (Step12_Import page = new Step12_Import())
        {
            page.Show();
            kit.WhenFile(file);
            ScreenKit.Click(page, "ExportDataTs");
            ScreenKit.AddRows(file, "班级科目教师", new[] { "年级专业", "班级全称", "科目", "课节数", "连堂次数", "教师" }, new[] { "高一", "3班", "语文", "4", "0", "李" });
            kit.WhenFile(file);
            ScreenKit.Click(page, "LoadDataTs");
            ScreenKit.Click(page, "ImportBtn");
        }

        SolutionEngine again = ClientKit.Reopen(engine);
        Assert.Equal(new[] { "王" }, again.LessonMng.ListLesson().Where(l => l.GradeLessonId > 0).Select(l => again.GetDataProviderBaseData().TryGetTeacher(l.Teacher1Id).Name));
        Assert.Equal("3", again.GetDataProviderBaseData().TryGetSquad("3班").ShortName);
    }

    [Fact]
    public void Step12Import_ASubjectThatCannotBeAdded_IsNamedInTheQuestionWhetherToGoOn()
    {
        kit = ScreenKit.Open("t_scr_step12msg");
        kit.Engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = kit.Engine.Solution.AutoId, Name = "English" });
        kit.Engine.TrySynchronizationClientModule();
        string file = Path.Combine(dir, "模板.xls");
        using (Step12_Import page = new Step12_Import())
        {
            page.Show();
            kit.WhenFile(file);
            ScreenKit.Click(page, "ExportTempletTs");
            ScreenKit.AddRows(file, "科目", new[] { "科目全称" }, new[] { "english" });
            kit.WhenFile(file);
            ScreenKit.Click(page, "LoadDataTs");
            ScreenKit.Click(page, "ImportBtn");
        }

        Assert.Contains(kit.Messages, m => m.Contains("添加学科english时失败，失败原因：名称与其它数据重复。"));
    }

    [Fact]
    public void Step12Import_AProjectChangeAfterLoading_DropsTheLoadedWorkbookAndDisablesImport()
    {
        kit = ScreenKit.Open("t_scr_step12sln");
        string file = Path.Combine(dir, "模板.xls");
        using (Step12_Import page = new Step12_Import())
        {
            page.Show();
            kit.WhenFile(file);
            ScreenKit.Click(page, "ExportTempletTs");
            ScreenKit.AddRows(file, "科目", new[] { "科目全称" }, new[] { "物理" });
            kit.WhenFile(file);
            ScreenKit.Click(page, "LoadDataTs");
            page.UIEventHandler(null, new UIEventArgs { Kind = UIEventKind.NowSolutionChanged });

            Assert.False(((Button)ScreenKit.Field(page, "ImportBtn")).Enabled);
        }
    }

    /// <summary>The dialog of 批量添加 on the grade lesson screen (code 4901); its grade and subject are stored directly.</summary>
    [Fact]
    public void GradeLessonAddSomeForm_ARowWithTooManyDoubles_IsRefusedAndTheDialogStaysOpen()
    {
        kit = ScreenKit.Open("t_scr_gladdsome");
        long sid = kit.Engine.Solution.AutoId;
        kit.Engine.BaseDataMng.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" });
        kit.Engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文" });
        kit.Engine.TrySynchronizationClientModule();
        bool stayedOpen = false;
        kit.When("GradeLessonMngFm", fm =>
        {
            kit.When("GradeLessonAddSomeForm", add =>
            {
                ViewGradeLessonAtAddSome row = ScreenKit.Rows<ViewGradeLessonAtAddSome>(add, "GradeLessonGrid").Single();
                row.LessonActCount = 2;
                row.DblLessonActCount = 3;
                ScreenKit.Click(add, "OkBtn");
                stayedOpen = add.DialogResult == DialogResult.None;
                ScreenKit.Click(add, "CancelBtn");
            });
            ScreenKit.Click(fm, "AddSomeTs");
            fm.Close();
        });
        typeof(VC4WinFmApp).Assembly.GetType("HandleBaseHelper").GetMethod("ExecuteOpenForm").Invoke(null, new object[] { 4901 });

        Assert.Equal(new[] { "连堂次数超过了课节数的一半！" }, kit.Messages);
        Assert.True(stayedOpen);
    }

    /// <summary>The merge of the lesson import (LessonImportFm with 导入完成后删除解决方案其他课程 ticked) reconciled again, as after a failed import.</summary>
    [Fact]
    public void LessonImportMerge_ReconciledAgain_QueuesNoMatchedSquadLessonForDeletion()
    {
        kit = ScreenKit.Open("t_scr_rebind");
        Seed();
        AddLesson("1班", "语文", 4);
        Assembly client = typeof(VC4WinFmApp).Assembly;
        Func<object> build = () => client.GetType("LessonImportData").GetMethod("Build").Invoke(null, new object[] { false });
        Type plannerType = client.GetType("CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange.MergePlanner");
        object planner = Activator.CreateInstance(plannerType, build(), build(), true, false);
        plannerType.GetMethod("Rebind", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(planner, new[] { build(), false });

        var merges = (IEnumerable<CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange.EtpSpecialLesson_SquadMerge>)plannerType.GetMethod("GetSpecialLessonMerges").Invoke(planner, null);
        Assert.Equal(new[] { "IsSame" }, merges.Select(m => m.MergeResult.ToString()));
    }

    /// <summary>Base data the lesson screens pick from, entered as the base-data screens enter it.</summary>
    void Seed()
    {
        long sid = kit.Engine.Solution.AutoId;
        var bd = kit.Engine.BaseDataMng;
        foreach (string name in new[] { "语文", "数学", "体育" })
            bd.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = name });
        foreach (string name in new[] { "王", "李" })
            bd.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = name });
        foreach (string name in new[] { "1班", "2班" })
            bd.GradeAndSquadMng.AddSquad(new EnVCSquad { SolutionId = sid, Name = name });
        bd.AreaAndClassroomMng.AddClassroom(new EnVCClassroom { SolutionId = sid, Name = "101" });
        kit.Engine.TrySynchronizationClientModule();
    }

    void AddLesson(string squad, string subject, int count)
    {
        DataProviderBaseData data = kit.Engine.GetDataProviderBaseData();
        var added = kit.Engine.LessonMng.AddLesson(new EnVCLesson
        {
            SolutionId = kit.Engine.Solution.AutoId,
            CombinedKind = LessonCombinedKind.Standard,
            Squad1Id = data.TryGetSquad(squad).AutoId,
            Subject1Id = data.TryGetSubject(subject).AutoId,
            LessonActCount = count
        });
        Assert.True(added.Key != null, added.Text);
        kit.Engine.TrySynchronizationClientModule();
    }

    string Squad(long id)
    {
        return kit.Engine.GetDataProviderBaseData().TryGetSquad(id).Name;
    }

    string Describe(EnVCLesson l)
    {
        DataProviderBaseData data = kit.Engine.GetDataProviderBaseData();
        return Squad(l.Squad1Id) + "/" + data.TryGetSubject(l.Subject1Id).Name + "/" + string.Join(",", l.ExTeacherIdList.Select(t => data.TryGetTeacher(t).Name)) + "/" + l.LessonActCount + "/" + l.DblLessonActCount;
    }

    string Room(EnVCLesson l)
    {
        return l.Classroom1Id == 0 ? "" : kit.Engine.GetDataProviderBaseData().TryGetClassroom(l.Classroom1Id).Name;
    }

    static string[] Lines(Form setResource)
    {
        return ((DataGridView)ScreenKit.Field(setResource, "LessonGrid")).Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem)
            .Select(v => ScreenKit.Property(v, "SquadName") + "/" + ScreenKit.Property(v, "SubjectName")).OrderBy(x => x, StringComparer.Ordinal).ToArray();
    }
}

/// <summary>
/// A solution made as ClientKit makes it, with what VCClientAppCommon.WinFmAppInit gives the screens (user
/// environment, Excel binder, client config), opened in a main window (MainWindowTests.OpenInMainWindow) whose tree
/// opens the screens; and a watch that answers the dialogs and message boxes the screens open while their buttons run.
/// </summary>
internal sealed class ScreenKit : IDisposable
{
    public SolutionEngine Engine { get; private set; }
    public readonly List<string> Messages = new List<string>();
    readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
    // Mono does not fire a timer again while its tick runs, so a box shown inside an answer is met by another timer.
    readonly Timer[] timers = Enumerable.Range(0, 4).Select(i => new Timer { Interval = 50 }).ToArray();
    readonly VC3MainFm host = new VC3MainFm { Width = 1200, Height = 800 };
    Exception failure;
    readonly List<Form> answered = new List<Form>();
    readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

    public static ScreenKit Open(string db)
    {
        ClientKit.OpenNewSolution(db);
        ClientKit.EndDialogWatch();
        SetCommon("UserEnv", new UserEnvironmentImpl());
        SetCommon("BindToExcel", new BindToExcelImpl());
        SetCommon("ExcelImportExport", new ExcelImportExportImpl());
        SetCommon("ClientAppConfig", new ConfigImpl_XML(Path.GetTempFileName(), false));
        return new ScreenKit();
    }

    static void SetCommon(string property, object value)
    {
        typeof(VCClientAppCommon).GetProperty(property).SetValue(null, value);
    }

    ScreenKit()
    {
        foreach (Timer timer in timers)
        {
            timer.Tick += (s, e) => Answer();
            timer.Start();
        }
        Engine = MainWindowTests.OpenInMainWindow(host);
    }

    /// <summary>The screen the tree node of its code opens.</summary>
    public T Show<T>() where T : Form, new()
    {
        T fm = (T)MainWindowTests.OpenByTree(host, typeof(T));
        Rethrow();
        return fm;
    }

    /// <summary>The next dialog of that type that shows is handed to the action (once).</summary>
    public void When<T>(Action<T> action) where T : Form
    {
        answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => action((T)f)));
    }

    /// <summary>The same for the client's internal forms, named by their class name.</summary>
    public void When(string form, Action<Form> action)
    {
        answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == form, action));
    }

    /// <summary>The next file dialog (Mono's own form) is answered with that path, as a user types it and presses 保存/打开.</summary>
    public void WhenFile(string path)
    {
        answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "DialogForm", f =>
        {
            object dialog = Field(f, "owner");
            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
            ((Button)Field(dialog, "openSaveButton")).PerformClick();
        }));
    }

    void Answer()
    {
        foreach (Form box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToArray())
        {
            if (box.DialogResult != DialogResult.None)
                continue;
            Messages.Add(Text(box));
            var buttons = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
        }
        foreach (Form fm in Application.OpenForms.OfType<Form>().Where(f => f.Visible && f.Modal).ToArray())
        {
            int i = answers.FindIndex(a => a.Key(fm));
            if (i < 0)
            {
                // A dialog nobody answers would hold the test for ever.
                if (!seen.ContainsKey(fm))
                    seen[fm] = DateTime.Now;
                else if (DateTime.Now - seen[fm] > TimeSpan.FromSeconds(10) && fm.DialogResult == DialogResult.None)
                {
                    failure = failure ?? new Exception("dialog left open: " + fm.GetType().Name + " " + fm.Text);
                    fm.DialogResult = DialogResult.Cancel;
                }
                continue;
            }
            Action<Form> action = answers[i].Value;
            answers.RemoveAt(i);
            // The program never disposes its dialogs; Mono's finalizer would, off the UI thread, and fail.
            answered.Add(fm);
            try
            {
                action(fm);
            }
            catch (Exception ex)
            {
                failure = ex;
                fm.Close();
            }
        }
    }

    static string Text(Form box)
    {
        return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
    }

    void Rethrow()
    {
        if (failure != null)
        {
            Exception f = failure;
            failure = null;
            throw new Exception("dialog answer failed", f);
        }
    }

    public static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (f != null)
                return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    public static void SetText(Form fm, string control, string text)
    {
        ((Control)Field(fm, control)).Text = text;
    }

    public static void Select(Form fm, string combo, string text)
    {
        ComboBox cb = (ComboBox)Field(fm, combo);
        // Some combos name a display member their items lack and show ToString(); the item is then known by its Name.
        object item = cb.Items.Cast<object>().FirstOrDefault(i => cb.GetItemText(i) == text || (i.GetType().GetProperty("Name") != null && (string)Property(i, "Name") == text));
        Assert.True(item != null, "no item " + text + " in " + combo + ": " + string.Join(",", cb.Items.Cast<object>().Select(cb.GetItemText)));
        cb.SelectedItem = item;
        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { EventArgs.Empty });
    }

    /// <summary>A user's click on the row of a grid that shows all those texts.</summary>
    public static void PickRow(Form fm, string grid, params string[] texts)
    {
        DataGridView g = (DataGridView)Field(fm, grid);
        DataGridViewRow row = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => texts.All(t => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.FormattedValue) == t)));
        Assert.True(row != null, "no row " + string.Join(",", texts) + " in " + grid);
        g.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        g.ClearSelection();
        row.Selected = true;
        Application.DoEvents();
    }

    /// <summary>Ticks the rows of those names in a grid bound with check boxes (GridCheckBind).</summary>
    public static void Check(Form fm, string bind, params string[] names)
    {
        object b = Field(fm, bind);
        System.Collections.IList chosen = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(b.GetType().GetGenericArguments()[0]));
        foreach (object e in ((System.Collections.IEnumerable)Property(b, "DataSource")).Cast<object>().Where(e => names.Contains((string)Property(e, "Name"))))
            chosen.Add(e);
        b.GetType().GetProperty("SelectedObjects").SetValue(b, chosen);
    }

    public static IEnumerable<TreeNode> Nodes(TreeView tv)
    {
        var all = new List<TreeNode>();
        var stack = new Stack<TreeNode>(tv.Nodes.Cast<TreeNode>());
        while (stack.Count > 0)
        {
            TreeNode n = stack.Pop();
            all.Add(n);
            foreach (TreeNode c in n.Nodes)
                stack.Push(c);
        }
        return all;
    }

    public static void Tab(Form fm, string tabs, int index)
    {
        ((TabControl)Field(fm, tabs)).SelectedIndex = index;
    }

    /// <summary>A user's click on a button or tool-strip button of the form.</summary>
    public static void Click(Form fm, string button)
    {
        object b = Field(fm, button);
        if (b is ToolStripItem)
        {
            Assert.True(((ToolStripItem)b).Enabled, button + " is disabled");
            ((ToolStripItem)b).PerformClick();
        }
        else
        {
            Assert.True(((Control)b).Enabled, button + " is disabled");
            ((Button)b).PerformClick();
        }
        Application.DoEvents();
    }

    public static List<T> Rows<T>(Form fm, string grid)
    {
        return ((DataGridView)Field(fm, grid)).Rows.Cast<DataGridViewRow>().Select(r => (T)r.DataBoundItem).ToList();
    }

    public static object Property(object target, string name)
    {
        return target.GetType().GetProperty(name).GetValue(target);
    }

    /// <summary>A user's click on the link label showing that text.</summary>
    public static void ClickLink(Form fm, string text)
    {
        LinkLabel link = All(fm).OfType<LinkLabel>().Single(l => l.Text == text);
        Assert.True(link.Enabled, text + " is disabled");
        typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        Application.DoEvents();
    }

    static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control d in All(c))
                yield return d;
        }
    }

    /// <summary>Ticks the nodes of a tree showing those texts, as a user ticks them.</summary>
    public static void CheckNodes(Form fm, string tree, params string[] texts)
    {
        foreach (TreeNode n in Nodes((TreeView)Field(fm, tree)).Where(n => texts.Contains(n.Text)))
            n.Checked = true;
    }

    public static ISheet Sheet(string file)
    {
        using (var stream = File.OpenRead(file))
            return WorkbookFactory.Create(stream).GetSheetAt(0);
    }

    public static string[] Texts(IRow row)
    {
        return Enumerable.Range(0, row.LastCellNum).Select(i => row.GetCell(i) == null ? "" : row.GetCell(i).ToString()).ToArray();
    }

    /// <summary>Rows typed into the first sheet of a template under its title row; the first array names the columns.</summary>
    public static void AddRows(string file, string[] titles, params string[][] rows)
    {
        AddRows(file, (string)null, titles, rows);
    }

    /// <summary>The same on the sheet of that name.</summary>
    public static void AddRows(string file, string sheetName, string[] titles, params string[][] rows)
    {
        IWorkbook book;
        using (var stream = File.OpenRead(file))
            book = WorkbookFactory.Create(stream);
        ISheet sheet = sheetName == null ? book.GetSheetAt(0) : book.GetSheet(sheetName);
        IRow head = sheet.GetRow(0);
        int[] columns = titles.Select(t => Enumerable.Range(0, head.LastCellNum).First(i => head.GetCell(i) != null && head.GetCell(i).StringCellValue == t)).ToArray();
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
            for (int c = 0; c < columns.Length; c++)
                row.CreateCell(columns[c]).SetCellValue(rows[r][c]);
        }
        using (var stream = File.Create(file))
            book.Write(stream);
    }

    public void Dispose()
    {
        foreach (Timer timer in timers)
            timer.Dispose();
        foreach (Form fm in answered)
            fm.Dispose();
        host.Dispose();
        Rethrow();
        Assert.True(answers.Count == 0, answers.Count + " expected dialog(s) never shown");
    }
}
