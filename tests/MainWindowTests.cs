using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using MySqlConnector;
using TorsaRen.Framework.GridBind.WinForm;
using Xunit;

/// <summary>
/// The main window (VC3MainFm) through its own handlers on a database of its own: the start, 新課表, 保存,
/// 課程表庫 (open, delete), 另存為, and the left tree and the toolbar items that lead into it.
/// </summary>
public class MainWindowTests : MainWindowTestBase, IClassFixture<MainWindowTests.ClientStart>
{
    public MainWindowTests(ClientStart start) : base(start.Db)
    {
        this.start = start;
    }

    readonly ClientStart start;

    /// <summary>
    /// The client started once as the program starts (MainWindowTestBase.StartClient), its cloud address a port where
    /// nothing answers, so the start takes the offline path.
    /// </summary>
    public class ClientStart
    {
        public readonly string Db = "t_mainwindow";
        public readonly List<string> Shown;
        public bool LoadedOnItsDatabase;

        public ClientStart()
        {
            Shown = StartClient(TestDb.Create(Db), "http://127.0.0.1:9/", fm => LoadedOnItsDatabase = VC4WinFmAppField<object>("UIRoot") == fm);
        }
    }

    [Fact]
    public void Start_ShowsTheMainWindow_OnTheDatabaseItsSettingsName_AfterTheOfflineStatusCheck()
    {
        Assert.True(start.LoadedOnItsDatabase);
        Assert.Contains("未获取到服务器时间", start.Shown);
        Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = 'TVCSolution'"));
    }

    [Fact]
    public void NewSolution_IsSaved_FoundInTheLibrary_AndOpenedAgain()
    {
        Open();
        NewSolution("课表一", f =>
        {
            Field<ComboBox>(f, "cbActityDays").SelectedIndex = 5;
            Field<ComboBox>(f, "cbForenoon").SelectedIndex = 5;
        });
        Assert.True(Field<Panel>(main, "paneltree").Visible);
        Assert.EndsWith("--  课表一   ", main.Text);
        SolutionEngine engine = Engine();
        Assert.Equal(6, engine.Solution.ActiveDays);
        Assert.Equal("0,5,0,3,0", engine.Solution.SectionSizeArrRv);

        long sid = engine.Solution.AutoId;
        VcTime time = new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 5 };
        EnVCLesson lesson = PlaceALesson(time);
        Assert.True(Field<Button>(main, "btnSave").Enabled);
        Handler("btnSave_Click");
        Assert.Equal(new[] { "保存成功" }, dialogs.Take());
        Assert.False(Field<Button>(main, "btnSave").Enabled);

        NewSolution("课表二", null);
        List<string> listed = null;
        dialogs.On("SolutionMngFm", f =>
        {
            var bind = Field<IGridViewBind<EnVCSolution>>(f, "bindHelper");
            listed = bind.DataSource.Select(s => s.Name).ToList();
            bind.Current = bind.DataSource.Single(s => s.AutoId == sid);
            Field<Button>(f, "OpenBtn").PerformClick();
        });
        Handler("btnOpenSolution_Click");
        Assert.Contains("课表一", listed);
        Assert.Contains("课表二", listed);
        Assert.EndsWith("--  课表一   ", main.Text);
        engine = Engine();
        Assert.Equal(sid, engine.Solution.AutoId);
        Assert.Equal(6, engine.Solution.ActiveDays);
        Assert.Equal(time.Value, engine.LessonMng.GetLessonAct(lesson.AutoId)[0].TimeValue);
        Assert.Empty(dialogs.Take());
    }

    [Fact]
    public void SaveAs_RefusesAnEmptyName_WithTheFormsOwnMessage_AndKeepsTheDialogOpen()
    {
        Open();
        NewSolution("空名另存", null);
        bool okEnabled = true, stillOpen = false;
        dialogs.On("SolutionNameInputFm", f =>
        {
            Field<TextBox>(f, "NameTb").Text = "  ";
            okEnabled = Field<Button>(f, "OkBtn").Enabled;
            f.DialogResult = DialogResult.OK;
        });
        dialogs.On("SolutionNameInputFm", f =>
        {
            stillOpen = true;
            f.DialogResult = DialogResult.Cancel;
        });
        Handler("SaveAsTs_Click");
        Assert.False(okEnabled);
        Assert.True(stillOpen);
        Assert.Equal(new[] { StringTable.StringTable.x18ZyIKtY(31400) }, dialogs.Take());
        Assert.Equal("空名另存", Engine().Solution.Name);
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM TVCSolution WHERE TRIM(FName) = ''"));
    }

    [Fact]
    public void UploadAndRecover_WithNoServer_TakeTheOfflinePath_AndLeaveTheDataAsItWas()
    {
        Open();
        NewSolution("离线课表", null);
        Handler("btnUpload_Click");
        Assert.Equal("未获取到服务器时间", dialogs.Take().Last());
        Assert.Null(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BizLogic.DbHelper.Get<Data.Restore.DbConfig>("pushhash"));

        Handler("btnRecover_Click");
        Assert.Equal("暫未下載上傳記錄，請通過登陸學校雲端上傳數據後，再進行本操作", dialogs.Take().Last());
        Assert.Equal("离线课表", Engine().Solution.Name);
    }

    [Fact]
    public void Library_DeletingTheOpenSolution_ClosesItInTheWindow()
    {
        Open();
        NewSolution("删除的课表", null);
        long sid = Engine().Solution.AutoId;
        dialogs.On("SolutionMngFm", f =>
        {
            Assert.Equal(sid, Field<IGridViewBind<EnVCSolution>>(f, "bindHelper").Current.AutoId);
            Field<ToolStripButton>(f, "DeleteTs").PerformClick();
            Field<Button>(f, "CancelBtn").PerformClick();
        });
        Handler("btnOpenSolution_Click");
        Assert.Equal(new[] { "您是否需要删除当前方案" + VC4WinFmAppField<string>("ProgrameConfirmStr"), "方案:删除的课表已移到回收站!" }, dialogs.Take());
        Assert.Null(Engine());
        Assert.False(Field<Panel>(main, "paneltree").Visible);
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM TVCSolution WHERE FAutoId = " + sid));
    }

    /// <summary>
    /// The screen each child node of the left tree opens (its code in VC3MainFm.treeView1_NodeMouseClick), in tree order:
    /// 基礎數據, 課務安排, 規則設置, 自動排課, 共用課表, 考試安排, 統計分析.
    /// </summary>
    public static readonly string[] TreeScreens =
    {
        "SolutionBaseMng", "GradeBaseMsg", "SubjectBaseMng", "TeacherBaseMng", "ClassroomBaseMng",
        "LessonCommonMng", "LessonAssemblageMng",
        "TimeCellSetupFm_DblLessonStart", "SquadPreSchedule", "TeacherPreSchedule", "SubjectPreSchedule", "ClassroomPreSchedule", "TeacherSpecialRuleFm", "SubjectSpecialRuleFm",
        "Step4_Schedule2_Auto",
        "SquadScheduleView", "TeacherScheuleView", "ClassroomScheuleView", "AllSquadScheduleView", "AllTeacherScheduleView", "ScheduleBatchExportFm",
        "ExamListFm", "ScreeningListFm", "ExamSubjectListFm", "ExamRoomListFm", "ExamTeacherSpecialSettingFm", "ExamScheduleAutoFm", "ExamPlanQueryMainFm", "TeacherExamStatisticsFm",
        "TempAdjustSettingFm", "AdjustMsgFm", "QueryTeacherByTimeFm", "LsnActCountFm_Squad", "TeacherLsnCountFm", "LsnActCountFm_Subject", "SquadSubjectPlanFm", "TeacherSubjectPlanFm", "SubjectDistribute"
    };

    [Fact]
    public void TreeNodesAndMenuItems_OpenTheScreensOfTheirPlaceAndText()
    {
        Open();
        NewSolution("导航课表", null);
        Panel client = Field<Panel>(main, "ClientPnl");
        TreeView tree = Field<TreeView>(main, "treeView1");
        Assert.Equal("方案基礎信息", tree.SelectedNode.Text);
        Assert.Equal("SolutionBaseMng", client.Tag.GetType().Name);

        var opened = new List<string>();
        foreach (TreeNode node in tree.Nodes.Cast<TreeNode>().SelectMany(r => r.Nodes.Cast<TreeNode>()))
        {
            Handler("treeView1_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            opened.Add(client.Tag.GetType().Name);
        }
        Assert.Equal(TreeScreens, opened);
        Assert.DoesNotContain("該功能正在努力制作中", dialogs.Take());

        var items = new[] { "全校班级总课表打印:AllSquadScheduleView", "全校教师总课表打印:AllTeacherScheduleView", "班级课时统计:LsnActCountFm_Squad", "教师课时统计:TeacherLsnCountFm",
            "学科课时统计:LsnActCountFm_Subject", "班级课程计划表:SquadSubjectPlanFm", "教师课程计划表:TeacherSubjectPlanFm" };
        foreach (string item in items)
        {
            Handler("菜单ToolStripMenuItem_Click", Field<ToolStripMenuItem>(main, item.Split(':')[0] + "ToolStripMenuItem"), EventArgs.Empty);
            Assert.Equal(item, item.Split(':')[0] + ":" + client.Tag.GetType().Name);
        }
    }

    /// <summary>
    /// Shows a main window over the solution the client engine holds and opens that solution in it as 新課表 and 課程表庫
    /// open one (VC3MainFm.OpenSolution, which shows its first node). The window's start (VC3MainFm_Load: the client's
    /// settings and database) is left out; the screen kits give what it sets. Returns the engine it opened.
    /// </summary>
    public static SolutionEngine OpenInMainWindow(VC3MainFm main)
    {
        EnVCSolution solution = Engine().Solution;
        typeof(Form).GetEvent("Load").RemoveEventHandler(main, Delegate.CreateDelegate(typeof(EventHandler), main, typeof(VC3MainFm).GetMethod("VC3MainFm_Load", BindingFlags.NonPublic | BindingFlags.Instance)));
        typeof(VC4WinFmApp).GetProperty("UIRoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
        VCClientAppCommon.UIRoot = main;
        main.Show();
        typeof(VC4WinFmApp).GetProperty("SolutionEngine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        main.OpenSolution(solution);
        Application.DoEvents();
        return Engine();
    }

    /// <summary>A user's click on the node of the left tree whose code opens that screen; the screen it opened.</summary>
    public static Form OpenByTree(VC3MainFm main, Type screen)
    {
        TreeView tree = Field<TreeView>(main, "treeView1");
        int i = Array.IndexOf(TreeScreens, screen.Name);
        Assert.True(i >= 0, "no node of the tree opens " + screen.Name);
        TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(r => r.Nodes.Cast<TreeNode>()).ElementAt(i);
        tree.SelectedNode = node;
        typeof(VC3MainFm).GetMethod("treeView1_NodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        Application.DoEvents();
        Form page = Field<Panel>(main, "ClientPnl").Tag as Form;
        Assert.IsType(screen, page);
        return page;
    }
}
