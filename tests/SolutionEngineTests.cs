using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using TorsaRen.DB;
using Xunit;

/// <summary>
/// The program's SolutionEngine (008) over a new solution on MariaDB, joined as VC3MainFm and SolutionMng join it.
/// </summary>
public class SolutionEngineTests : IDisposable
{
    public void Dispose() => ClientKit.EndDialogWatch();

    [Fact]
    public void Teacher_AddedRenamedRemoved_ThroughBaseDataMng_ReachesTheDatabaseAndTheTeacherTree()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_teacher");
        BaseDataMngImpl_Teacher teachers = engine.BaseDataMng.TeacherMng;

        EnVCTeacher teacher = teachers.AddTeacher(new EnVCTeacher { SolutionId = engine.Solution.AutoId, Name = " 张明 " }).Key;
        Assert.True(teacher.AutoId > 0);
        engine.TrySynchronizationClientModule();
        Assert.Equal(new[] { "张明" }, ClientKit.TreeMembers(engine, "[所有]"));
        Assert.Equal("张明", ClientKit.Reopen(engine).BaseDataMng.TeacherMng.GetTeacher(teacher.AutoId).Name);

        teacher.Name = "张明远";
        Assert.True(teachers.ModifyTeacher(teacher).Key);
        engine.TrySynchronizationClientModule();
        Assert.Equal(new[] { "张明远" }, ClientKit.TreeMembers(engine, "[所有]"));
        Assert.Equal("张明远", ClientKit.Reopen(engine).BaseDataMng.TeacherMng.GetTeacher(teacher.AutoId).Name);

        Assert.True(teachers.DeleteTeacher(teacher).Key);
        engine.TrySynchronizationClientModule();
        Assert.Empty(ClientKit.TreeMembers(engine, "[所有]"));
        Assert.Empty(ClientKit.Reopen(engine).BaseDataMng.TeacherMng.ListTeacher(TeacherType.All));
    }

    [Fact]
    public void TeacherName_TakenByAnother_IsRefusedOnAddAndOnRename_IgnoringCaseAndSpaces()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_dupname");
        BaseDataMngImpl_Teacher teachers = engine.BaseDataMng.TeacherMng;
        long sid = engine.Solution.AutoId;
        Assert.NotNull(teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "Wang" }).Key);
        EnVCTeacher li = teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "Li" }).Key;

        var again = teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = " wANG " });
        Assert.Null(again.Key);
        Assert.Equal("名称与其它数据重复。", again.Text);

        li.Name = "WANG";
        Assert.False(teachers.ModifyTeacher(li).Key);

        Assert.Equal(new[] { "Li", "Wang" }, ClientKit.Reopen(engine).BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Select(t => t.Name).OrderBy(n => n));
    }

    [Fact]
    public void TeacherList_WithANameTakenByAStoredTeacher_IsRefusedWhole()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_duplist");
        BaseDataMngImpl_Teacher teachers = engine.BaseDataMng.TeacherMng;
        long sid = engine.Solution.AutoId;
        Assert.NotNull(teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "Wang" }).Key);

        var batch = teachers.AddTeacherList(new List<EnVCTeacher> { new EnVCTeacher { SolutionId = sid, Name = "Zhao" }, new EnVCTeacher { SolutionId = sid, Name = " wANG " } });
        Assert.False(batch.Key);
        Assert.Equal("名称与其它数据重复：wANG", batch.Text);
        Assert.Equal(new[] { "Wang" }, ClientKit.Reopen(engine).BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Select(t => t.Name));
    }

    [Fact]
    public void TeacherGroupNames_PutTheTeacherInTheirGroupNodes_AndARenamedListTakesHimOutOfTheDroppedGroup()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_groups");
        BaseDataMngImpl_Teacher teachers = engine.BaseDataMng.TeacherMng;
        long sid = engine.Solution.AutoId;
        EnVCTeacher zhao = teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "赵", GroupNames = "语文组, 数学组" }).Key;
        teachers.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "钱" });
        engine.TrySynchronizationClientModule();
        Assert.Equal(new[] { "赵" }, ClientKit.TreeMembers(engine, "语文组"));
        Assert.Equal(new[] { "赵" }, ClientKit.TreeMembers(engine, "数学组"));
        Assert.Equal(new[] { "钱" }, ClientKit.TreeMembers(engine, "[所有]"));

        zhao.GroupNames = "语文组";
        Assert.True(teachers.ModifyTeacher(zhao).Key);
        engine.TrySynchronizationClientModule();
        Assert.Equal(new[] { "赵" }, ClientKit.TreeMembers(engine, "语文组"));
        Assert.Empty(ClientKit.TreeMembers(engine, "数学组"));
    }

    /// <summary>
    /// 1班: 语文 (王) 5 a week, one of them double; 1班+2班: 数学 (李, 王) 4 a week; 2班: 语文 (王) 3 in odd weeks.
    /// Placed: the 语文 double on 星期一上午1, a 语文 single on 星期一早读1 and one on 星期二晚自习1, 数学 on 星期一中午1
    /// and 星期三下午1, the odd-week 语文 on 星期四上午2.
    /// </summary>
    [Fact]
    public void SolutionCounter_CountsWeeklyAndPlacedLessonActs_PerSquadAndPerTeacher()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_counter");
        ClientKit.Timetable t = ClientKit.BuildTimetable(engine);
        SolutionEngine reopened = ClientKit.Reopen(engine);
        SolutionCounter counter = new SolutionCounter(reopened);

        IList<VcSqdLsnCountItem> squads = counter.ListSqdLsnCountItem();
        Assert.Equal(new[] { "1班", "2班" }, squads.Select(x => x.SquadName).OrderBy(n => n));
        AssertCounts(squads.Single(x => x.SquadName == "1班"), lessons: 9, common: 3, morning: 1, noon: 1, night: 1);
        AssertCounts(squads.Single(x => x.SquadName == "2班"), lessons: 5.5f, common: 1.5f, morning: 0, noon: 1, night: 0);

        IList<VcTchLsnCountItem> teachers = counter.ListTchLsnCountItem();
        Assert.Equal(new[] { t.Li.AutoId, t.Wang.AutoId }.OrderBy(id => id), teachers.Select(x => x.Teacher.AutoId).OrderBy(id => id));
        AssertCounts(teachers.Single(x => x.Teacher.AutoId == t.Wang.AutoId), lessons: 10.5f, common: 3.5f, morning: 1, noon: 1, night: 1);
        AssertCounts(teachers.Single(x => x.Teacher.AutoId == t.Li.AutoId), lessons: 4, common: 1, morning: 0, noon: 1, night: 0);
    }

    /// <summary>
    /// 1班 语文 (王) 6 a week, two of them double, one double placed on 星期一上午1, locked and saved; 编辑 in
    /// LessonCommonMng takes it to one double: the free double becomes a single, the locked one stays where it is.
    /// </summary>
    [Fact]
    public void LessonEdit_FewerDoubles_ConvertsAFreeDouble_AndKeepsTheLockedOne()
    {
        using (ScreenKit kit = ScreenKit.Open("t_engine_dblsync"))
        {
            SolutionEngine engine = kit.Engine;
            EnVCLesson lesson = MainWindowTestBase.AddALesson(engine, 6, 2);
            VcTime time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
            EnVCLessonAct locked = engine.LessonMng.GetLessonAct(lesson.AutoId).First(a => a.IsDblAct);
            Assert.NotNull(engine.ScheduleMngImpl.DragDropAct(null, locked, time).Key);
            Assert.True(engine.ScheduleMngImpl.LockActs(new[] { locked }).Key);
            Assert.True(engine.SaveSolutionChange().Key);

            LessonCommonMng page = kit.Show<LessonCommonMng>();
            ScreenKit.PickRow(page, "GradeStandardGrid", "语文");
            kit.When("LessonEditFm_Standard", fm => { ((NumericUpDown)ScreenKit.Field(fm, "DblLsnActCountNud")).Value = 1; ScreenKit.Click(fm, "OkBtn"); });
            ScreenKit.Click(page, "EditGradeStandardBtn");

            IList<EnVCLessonAct> acts = ClientKit.Reopen(engine).LessonMng.GetLessonAct(lesson.AutoId);
            Assert.Equal(new[] { false, false, false, false, true }, acts.Select(a => a.IsDblAct).OrderBy(d => d));
            EnVCLessonAct kept = acts.Single(a => a.AutoId == locked.AutoId);
            Assert.Equal(new object[] { true, true, time.Value }, new object[] { kept.IsDblAct, kept.IsLocked, kept.TimeValue });
            Assert.Empty(kit.Messages);
        }
    }

    /// <summary>批量导出 with 教师 chosen lists the teachers who have lessons (王: 1班 语文), under their subject and [所有]; 李 has none.</summary>
    [Fact]
    public void BatchExport_TeacherTree_ListsOnlyTeachersWithLessons()
    {
        using (ScreenKit kit = ScreenKit.Open("t_engine_exporttree"))
        {
            SolutionEngine engine = kit.Engine;
            engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = engine.Solution.AutoId, Name = "李", ShortName = "李" });
            Assert.NotNull(MainWindowTestBase.AddALesson(engine, 4));

            Form fm = kit.Show<View.ClientUI.New.ViewSchedule.ScheduleBatchExportFm>();
            ((RadioButton)ScreenKit.Field(fm, "radTeacher")).Checked = true;
            TreeView tree = (TreeView)ScreenKit.Field(fm, "tvEntity");
            Assert.Equal(new[] { "语文(1)/王", "[所有](1)/王" }, tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Select(m => n.Text + "/" + m.Text)));
            Assert.Empty(kit.Messages);
        }
    }

    /// <summary>A teacher named 王{1}: the backup's XML of the teacher list (XmlHelper.ObjListToXml) carries the name as it is.</summary>
    [Fact]
    public void BackupXml_OfATeacherWithABraceInTheName_CarriesTheName()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_xmlbrace");
        engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = engine.Solution.AutoId, Name = "王{1}" });
        Assert.Contains("<Name>王{1}</Name>", Action.XmlHelper.ObjListToXml(engine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All), "Item"));
    }

    /// <summary>A lesson with a resource: the schedule list's resource tree (EntityTreeBulderImpl.BuileResourceTree) lists it.</summary>
    [Fact]
    public void ResourceTree_OfTheScheduleList_ListsTheResourceALessonUses()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_engine_restree");
        EnVCResource resource = engine.BaseDataMng.ResourceMng.AddResource(new EnVCResource { SolutionId = engine.Solution.AutoId, Name = "实验室" }).Key;
        EnVCLesson lesson = MainWindowTestBase.AddALesson(engine, 1);
        lesson.Resource1Id = resource.AutoId;
        Assert.True(engine.LessonMng.ModifyLesson(lesson).Key);
        var trees = (EntityTreeBulderImpl)typeof(SolutionEngine).GetMethod("GetEntityTreeBulderImpl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, null);
        Assert.Equal(new[] { resource.AutoId }, trees.BuileResourceTree(EntityTreeTarget.ScheduleList).MemberList.Select(m => m.EntityId));
    }

    /// <summary>An act's 双周 written as ObjListToXml writes an enum, as its number, is read back by XmlHelper.XmlToObjList.</summary>
    [Fact]
    public void XmlToObjList_ReadsAnEnumWrittenAsItsNumber()
    {
        EnVCLessonAct act = Assert.Single(Action.XmlHelper.XmlToObjList<EnVCLessonAct>("<Items><Item><LessonId>5</LessonId><OddEvenWeek>2</OddEvenWeek></Item></Items>", "Item"));
        Assert.Equal(new object[] { 5L, TimeOddEven.EvenWeek }, new object[] { act.LessonId, act.OddEvenWeek });
    }

    static void AssertCounts(VcSqdLsnCountItem item, float lessons, float common, float morning, float noon, float night)
    {
        Assert.Equal(new[] { lessons, common, morning, noon, night, common + morning + noon + night },
            new[] { item.LessonCount, item.CommonCount, item.MorningCount, item.NoonCount, item.NightCount, item.ActCount });
    }

    static void AssertCounts(VcTchLsnCountItem item, float lessons, float common, float morning, float noon, float night)
    {
        Assert.Equal(new[] { lessons, common, morning, noon, night, common + morning + noon + night },
            new[] { item.LessonCount, item.CommonCount, item.MorningCount, item.NoonCount, item.NightCount, item.ActCount });
    }
}

/// <summary>
/// Joins the client as VC3MainFm does (VCClientAppCommon.BizLogic, VC4WinFmApp.SolutionMng) and makes solutions
/// the way SolutionEditFmVC3 and SolutionMng.AddSolution make them. VC4WinFmApp's members are internal to the client.
/// </summary>
internal static class ClientKit
{
    static Dialogs dialogs;

    /// <summary>Also starts, on the test's thread, the watch on message boxes that EndDialogWatch ends.</summary>
    public static SolutionEngine OpenNewSolution(string db)
    {
        EndDialogWatch();
        dialogs = new Dialogs();
        VCClientAppCommon.IsApplicationTesting = false;
        VCClientAppCommon.BizLogic = new BizLogicImpl("CalnoVia", TestDb.Create(db), DbKind.MySQL, null, null);
        object solutionMng = Activator.CreateInstance(typeof(VC4WinFmApp).Assembly.GetType("SolutionMng"), true);
        SetApp("SolutionMng", solutionMng);
        VcSolution solution = VcSolution.GetDefaultSolution(null);
        solution.Name = db;
        solution.SectionSizeArr[(int)TimeDaysSection.Morn] = 1;
        solution.SectionSizeArr[(int)TimeDaysSection.Noon] = 1;
        solution.SectionSizeArr[(int)TimeDaysSection.Evening] = 1;
        var added = (TorsaRen.Extend.KeyText<EnVCSolution>)solutionMng.GetType().GetMethod("AddSolution").Invoke(solutionMng, new object[] { solution.GetSelutionClone() });
        Assert.True(added.Key != null, added.Text);
        SolutionEngine engine = new SolutionEngine(null, VCClientAppCommon.BizLogic, added.Key.AutoId, null);
        Assert.True(engine.IsInitSucceeded());
        SetApp("SolutionEngine", engine);
        return engine;
    }

    /// <summary>A second engine over the same solution, as after reopening it: it reads only what was stored.</summary>
    public static SolutionEngine Reopen(SolutionEngine engine)
    {
        SolutionEngine again = new SolutionEngine(null, engine.BizLogic, engine.Solution.AutoId, null);
        Assert.True(again.IsInitSucceeded());
        SetApp("SolutionEngine", again);
        return again;
    }

    public static void EndDialogWatch()
    {
        Dialogs open = dialogs;
        dialogs = null;
        if (open != null)
            open.Dispose();
    }

    public static void SetApp(string property, object value)
    {
        typeof(VC4WinFmApp).GetProperty(property, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>The names under the node of that name in the teacher tree the selection screens show.</summary>
    public static string[] TreeMembers(SolutionEngine engine, string node)
    {
        EntityTreeNode root = new EntityTreeBulderImpl(engine).BuileTreeForTeacherList();
        return root.Nodes.Where(n => n.SimpleName == node).SelectMany(n => n.MemberList).Select(m => m.Name).ToArray();
    }

    public class Timetable
    {
        public EnVCSquad Squad1, Squad2;
        public EnVCSubject Chinese, Maths;
        public EnVCTeacher Wang, Li;
    }

    /// <summary>
    /// The data of SolutionCounter_CountsWeeklyAndPlacedLessonActs_PerSquadAndPerTeacher, entered through the
    /// engine's managers and placed and saved as SolutionEngine.SaveSolutionChange saves a schedule.
    /// </summary>
    public static Timetable BuildTimetable(SolutionEngine engine)
    {
        long sid = engine.Solution.AutoId;
        var baseData = engine.BaseDataMng;
        var t = new Timetable();
        // Squads without a grade: adding one to a grade reads grade lessons through hidden ORM names.
        t.Squad1 = baseData.GradeAndSquadMng.AddSquad(new EnVCSquad { SolutionId = sid, Name = "1班", ShortName = "1" }).Key;
        t.Squad2 = baseData.GradeAndSquadMng.AddSquad(new EnVCSquad { SolutionId = sid, Name = "2班", ShortName = "2" }).Key;
        t.Chinese = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文", ShortName = "语" }).Key;
        t.Maths = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "数学", ShortName = "数" }).Key;
        t.Wang = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "王", ShortName = "王" }).Key;
        t.Li = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "李", ShortName = "李" }).Key;
        engine.TrySynchronizationClientModule();

        EnVCLesson chinese1 = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad1.AutoId, Subject1Id = t.Chinese.AutoId, Teacher1Id = t.Wang.AutoId, LessonActCount = 5, DblLessonActCount = 1 });
        EnVCLesson maths = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad1.AutoId, Squad2Id = t.Squad2.AutoId, Subject1Id = t.Maths.AutoId, Teacher1Id = t.Li.AutoId, Teacher2Id = t.Wang.AutoId, LessonActCount = 4 });
        EnVCLesson chinese2 = AddLesson(engine, new EnVCLesson { Squad1Id = t.Squad2.AutoId, Subject1Id = t.Chinese.AutoId, Teacher1Id = t.Wang.AutoId, LessonActCount = 3, OddEvenWeek = TimeOddEven.OddWeek });
        engine.TrySynchronizationClientModule();

        var placed = new List<EnVCLessonAct>();
        IList<EnVCLessonAct> acts = engine.LessonMng.GetLessonAct(chinese1.AutoId);
        Assert.Equal(new[] { false, false, false, true }, acts.Select(a => a.IsDblAct).OrderBy(d => d));
        Place(placed, acts.First(a => a.IsDblAct), 0, TimeDaysSection.Forenoon, 1);
        Place(placed, acts.Where(a => !a.IsDblAct).ElementAt(0), 0, TimeDaysSection.Morn, 1);
        Place(placed, acts.Where(a => !a.IsDblAct).ElementAt(1), 1, TimeDaysSection.Evening, 1);
        acts = engine.LessonMng.GetLessonAct(maths.AutoId);
        Assert.Equal(4, acts.Count);
        Place(placed, acts[0], 0, TimeDaysSection.Noon, 1);
        Place(placed, acts[1], 2, TimeDaysSection.Afternoon, 1);
        acts = engine.LessonMng.GetLessonAct(chinese2.AutoId);
        Assert.Equal(3, acts.Count);
        Place(placed, acts[0], 3, TimeDaysSection.Forenoon, 2);

        var transient = new DtScheduleTransient { ActList = placed };
        var saved = engine.BizLogic.SolutionMng.ModifySchedule(engine.Solution, DateTime.Now.ToString(), transient, false);
        Assert.True(saved.Key, saved.Text);
        engine.LessonMng.SetScheduleTransient(transient);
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
    /// Closes every message box the program shows (Mono's MessageBoxForm) so that none blocks a test, and fails the
    /// test with their texts when it ends.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly List<string> shown = new List<string>();
        readonly Timer timer = new Timer { Interval = 50 };

        public Dialogs()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            Assert.True(shown.Count == 0, "message boxes shown: " + string.Join(" | ", shown));
        }
    }
}
