using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using View.ClientUI.New;
using Xunit;

/// <summary>
/// Base data as a user meets it: the client's settings survive its saves, the lists show names, each
/// solution lists its own subjects and teachers and may reuse another's names, and a restart reopens the
/// last solution.
/// </summary>
public class BaseDataSettingsTests : IDisposable
{
    static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalnoVia.Client.exe");
    // One database for every start of the client in this class: Mono keeps the configuration a start opened, so a
    // later start in the same process reads the database its settings named then.
    static readonly Lazy<string> Client = new Lazy<string>(() => TestDb.Create("t_i20_client"));
    readonly MainWindowTests.Dialogs dialogs = new MainWindowTests.Dialogs();
    ScreenKit kit;

    public void Dispose()
    {
        dialogs.Dispose();
        if (kit != null)
            kit.Dispose();
    }

    [Fact]
    public void Settings_SurviveOpeningASolutionFromTheLibrary()
    {
        Start(main =>
        {
            NewSolution(main, "设置课表甲");
            NewSolution(main, "设置课表乙");
            dialogs.On("SolutionMngFm", f => { ScreenKit.PickRow(f, "MainGrid", "设置课表甲"); ScreenKit.Click(f, "OpenBtn"); });
            ScreenKit.Click(main, "btnOpenSolution");
            Assert.EndsWith("--  设置课表甲   ", main.Text);
        });
        var cfg = new XmlDocument();
        cfg.Load(Exe + ".config");
        XmlNode setting = cfg.SelectSingleNode("/configuration/Common/add[@key='key_DbConnString']/@value");
        Assert.True(setting != null, "the Common section is gone");
        Assert.Equal(Client.Value, setting.Value);
    }

    [Fact]
    public void GradeClassClassroomAndLibraryLists_ShowTheNames()
    {
        kit = ScreenKit.Open("t_i20_names");
        long sid = kit.Engine.Solution.AutoId;
        var bd = kit.Engine.BaseDataMng;
        bd.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" });
        bd.GradeAndSquadMng.AddSquad(new EnVCSquad { SolutionId = sid, Name = "1班" });
        bd.AreaAndClassroomMng.AddClassroom(new EnVCClassroom { SolutionId = sid, Name = "机房" });
        GradeBaseMsg page = kit.Show<GradeBaseMsg>();
        Assert.Contains("年级名称=高一", Cells((Form)ScreenKit.Field(page, "gradeMngFm"), "MainGrid"));
        Assert.Contains("班级名称=1班", Cells((Form)ScreenKit.Field(page, "squadMngFm"), "MainGrid"));
        Assert.Contains("名称=机房", Cells(kit.Show<ClassroomBaseMng>(), "ClassroomGrid"));
        kit.Dispose();
        kit = null;

        string[] library = null;
        Start(main =>
        {
            NewSolution(main, "名称课表");
            dialogs.On("SolutionMngFm", f => { library = Cells(f, "MainGrid"); ScreenKit.Click(f, "CancelBtn"); });
            ScreenKit.Click(main, "btnOpenSolution");
        });
        Assert.Contains("方案名称=名称课表", library);
    }

    [Fact]
    public void ASecondSolution_AddsTheFirstOnesSubjectAndTeacherNamesOnce_AndListsOnlyItsOwn()
    {
        kit = ScreenKit.Open("t_i20_persolution");
        kit.Engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = kit.Engine.Solution.AutoId, Name = "语文" });
        kit.Engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = kit.Engine.Solution.AutoId, Name = "王" });
        OpenSecondSolution("第二方案");
        // 新增 twice with the name, through the list's add button and its edit dialog (cancelled when the save fails).
        Action<Form, string, string, string> addTwice = (list, button, dialog, name) =>
        {
            for (int i = 0; i < 2; i++)
            {
                kit.When(dialog, fm => { ScreenKit.SetText(fm, "NameTb", name); ScreenKit.Click(fm, "OkBtn"); if (fm.DialogResult == DialogResult.None) ScreenKit.Click(fm, "CancelBtn"); });
                ScreenKit.Click(list, button);
            }
        };
        SubjectBaseMng subjects = kit.Show<SubjectBaseMng>();
        addTwice(subjects, "SubjectAddBtn", "SubjectEditFm", "语文");
        Assert.Equal(new[] { "语文" }, ScreenKit.Rows<EnVCSubject>(subjects, "SubjectGrid").Select(x => x.Name));
        TeacherBaseMng teachers = kit.Show<TeacherBaseMng>();
        addTwice(teachers, "TeacherAddBtn", "TeacherEditFm", "王");
        Assert.Equal(new[] { "王" }, ScreenKit.Rows<EnVCTeacher>(teachers, "TeacherGrid").Select(x => x.Name));
        // The class's own dialog watch answers some of the boxes.
        Assert.Equal(new[] { "保存失败：名称与其它数据重复。", "保存失败：名称与其它数据重复。" }, kit.Messages.Concat(dialogs.Shown));
    }

    /// <summary>方案基础信息's 修改, closed with 确定, keeps the solution's stored rest-day count (假期数).</summary>
    [Fact]
    public void SolutionEdit_KeepsTheStoredRestDayCount()
    {
        kit = ScreenKit.Open("t_i20_holidays");
        EnVCSolution stored = VCClientAppCommon.BizLogic.SolutionMng.GetSolution(kit.Engine.Solution.AutoId);
        stored.Holidays = 1;
        Assert.True(VCClientAppCommon.BizLogic.SolutionMng.ModifySolution(stored).Key);
        kit.Engine.ReloadSolution();
        SolutionBaseMng page = kit.Show<SolutionBaseMng>();
        kit.When("SolutionEditFmVC3", fm => ScreenKit.Click(fm, "OkBtn"));
        ScreenKit.Click(page, "btnEdit");
        Assert.Equal(1, VCClientAppCommon.BizLogic.SolutionMng.GetSolution(kit.Engine.Solution.AutoId).Holidays);
    }

    [Fact]
    public void ARestart_ReopensTheSolutionOpenAtClose()
    {
        Start(main => NewSolution(main, "重开课表"));
        string title = null;
        bool tree = false;
        Start(main =>
        {
            title = main.Text;
            tree = ((Panel)ScreenKit.Field(main, "paneltree")).Visible;
        });
        Assert.EndsWith("--  重开课表   ", title);
        Assert.True(tree);
    }

    /// <summary>What a grid shows: each cell of its visible columns as "title=text".</summary>
    static string[] Cells(Form fm, string grid)
    {
        DataGridView g = (DataGridView)ScreenKit.Field(fm, grid);
        return g.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible)
            .Select(c => c.OwningColumn.HeaderText + "=" + c.FormattedValue)).ToArray();
    }

    /// <summary>A second solution made and opened as ClientKit makes and opens the first.</summary>
    static SolutionEngine OpenSecondSolution(string name)
    {
        VcSolution solution = VcSolution.GetDefaultSolution(null);
        solution.Name = name;
        var added = VCClientAppCommon.BizLogic.SolutionMng.AddSolution(solution.GetSelutionClone());
        Assert.True(added.Key != null, added.Text);
        SolutionEngine engine = new SolutionEngine(null, VCClientAppCommon.BizLogic, added.Key.AutoId, null);
        Assert.True(engine.IsInitSucceeded());
        ClientKit.SetApp("SolutionEngine", engine);
        return engine;
    }

    void NewSolution(VC3MainFm main, string name)
    {
        dialogs.On("SolutionEditFmVC3", f => { ScreenKit.SetText(f, "NameTb", name); ScreenKit.Click(f, "OkBtn"); });
        ScreenKit.Click(main, "btnNewSolution");
    }

    /// <summary>
    /// The client started as the program starts (MainWindowTestBase.StartClient) on this class's database: once its
    /// window shows, the steps run and the window closes. ".appPath" lets the web configuration the start reads write
    /// the settings back, as a save does.
    /// </summary>
    void Start(Action<VC3MainFm> steps)
    {
        AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        MainWindowTestBase.StartClient(Client.Value, null, steps, dialogs);
    }
}
