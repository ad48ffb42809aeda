using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using MySqlConnector;
using Xunit;

/// <summary>
/// What the main-window tests (MainWindowTests, CloudTests) share: the client started as the program starts, a main
/// window of their own driven through its own handlers, and the dialogs those handlers open.
/// </summary>
public abstract class MainWindowTestBase : IDisposable
{
    protected readonly Dialogs dialogs = new Dialogs();
    protected VC3MainFm main;
    readonly string db;

    protected MainWindowTestBase(string db)
    {
        this.db = db;
    }

    public void Dispose()
    {
        dialogs.Dispose();
        if (main != null) main.Dispose();
    }

    /// <summary>
    /// The client started as the program starts (Program.Main, run with ExecuteAssembly, which also makes the client the
    /// entry assembly VC3MainFm_Load reads its version from), with no solution open. Its settings are the client's
    /// App.config copied beside the test, given that connection string and, when one is named, that cloud address.
    /// WinFmAppInit reads them through ConfigImpl_Configuration, which outside a WinForms start folder opens the web
    /// configuration; ".appVPath" gives that its root, and it then reads the entry assembly's config. Once the window
    /// shows, the steps run on it and it closes; returns the texts the dialogs (those given, or its own) showed.
    /// </summary>
    public static List<string> StartClient(string connString, string cloudUrl, Action<VC3MainFm> steps, Dialogs dialogs = null)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "CalnoVia.Client.exe");
        Environment.CurrentDirectory = dir;
        var cfg = new XmlDocument();
        cfg.Load(exe + ".config");
        ((XmlElement)cfg.SelectSingleNode("/configuration/Common/add[@key='key_DbConnString']")).SetAttribute("value", connString);
        if (cloudUrl != null)
            ((XmlElement)cfg.SelectSingleNode("/configuration/appSettings/add[@key='CloudServerUrl']")).SetAttribute("value", cloudUrl);
        cfg.Save(exe + ".config");
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        typeof(VC4WinFmApp).GetProperty("SolutionEngine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        VC3MainFm.Instance = null;
        Exception failed = null;
        using (var own = dialogs == null ? new Dialogs() : null)
        using (var hook = new Timer { Interval = 20 })
        {
            dialogs = dialogs ?? own;
            hook.Tick += (s, e) =>
            {
                VC3MainFm fm = VC3MainFm.Instance;
                if (fm == null || hook.Tag != null) return;
                hook.Tag = fm;
                fm.Shown += (s2, e2) => fm.BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        steps?.Invoke(fm);
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                    }
                    fm.Close();
                }));
            };
            hook.Start();
            Assert.Equal(0, AppDomain.CurrentDomain.ExecuteAssembly(exe));
            if (failed != null)
                throw new Exception("steps failed: " + string.Join("\n", dialogs.Shown), failed);
            return dialogs.Shown;
        }
    }

    /// <summary>A lesson of 1班 语文 (王) added to the open solution and placed at that time.</summary>
    protected static EnVCLesson PlaceALesson(VcTime time)
    {
        SolutionEngine engine = Engine();
        EnVCLesson lesson = AddALesson(engine, 1);
        Assert.NotNull(engine.ScheduleMngImpl.DragDropAct(null, engine.LessonMng.GetLessonAct(lesson.AutoId)[0], time).Key);
        return lesson;
    }

    /// <summary>A lesson of 1班 语文 (王), with its squad, subject and teacher, added to the solution and synchronised.</summary>
    internal static EnVCLesson AddALesson(SolutionEngine engine, int actCount, int dblActCount = 0)
    {
        long sid = engine.Solution.AutoId;
        EnVCLesson lesson = engine.LessonMng.AddLesson(new EnVCLesson
        {
            SolutionId = sid,
            CombinedKind = LessonCombinedKind.Standard,
            Squad1Id = engine.BaseDataMng.GradeAndSquadMng.AddSquad(new EnVCSquad { SolutionId = sid, Name = "1班", ShortName = "1" }).Key.AutoId,
            Subject1Id = engine.BaseDataMng.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文", ShortName = "语" }).Key.AutoId,
            Teacher1Id = engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "王", ShortName = "王" }).Key.AutoId,
            LessonActCount = actCount,
            DblLessonActCount = dblActCount
        }).Key;
        engine.TrySynchronizationClientModule();
        return lesson;
    }

    /// <summary>A main window of its own, loaded as the program loads it, with no solution open.</summary>
    protected void Open()
    {
        typeof(VC4WinFmApp).GetProperty("SolutionEngine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        bool loaded = false;
        main = new VC3MainFm();
        main.Load += (s, e) => loaded = true;
        main.Show();
        Pump(() => loaded);
        dialogs.Take();
    }

    protected void NewSolution(string name, Action<Form> edit = null)
    {
        dialogs.On("SolutionEditFmVC3", f =>
        {
            Field<TextBox>(f, "NameTb").Text = name;
            if (edit != null) edit(f);
            Field<Button>(f, "OkBtn").PerformClick();
        });
        Handler("btnNewSolution_Click");
        Assert.Equal(name, Engine().Solution.Name);
    }

    protected void Handler(string name, object sender = null, EventArgs e = null)
    {
        typeof(VC3MainFm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(main, new[] { sender, e ?? EventArgs.Empty });
        Pump(() => dialogs.Idle);
    }

    protected static SolutionEngine Engine()
    {
        return VC4WinFmAppField<SolutionEngine>("SolutionEngine");
    }

    protected static T VC4WinFmAppField<T>(string name)
    {
        MemberInfo m = typeof(VC4WinFmApp).GetMember(name, BindingFlags.NonPublic | BindingFlags.Static)[0];
        return (T)(m is PropertyInfo ? ((PropertyInfo)m).GetValue(null) : ((FieldInfo)m).GetValue(null));
    }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    protected object Scalar(string sql)
    {
        using (var conn = new MySqlConnection(TestDb.Server + "Database=" + db + ";"))
        {
            conn.Open();
            return new MySqlCommand(sql, conn).ExecuteScalar();
        }
    }

    protected static void Pump(Func<bool> until)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!until() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Works the dialogs the handlers open while they wait in ShowDialog: message boxes (Mono's MessageBoxForm) are
    /// answered OK and their texts kept; when none is up, each step runs once, posted to the first shown form of its
    /// type. An exception in a step or in the message loop is kept with the texts and ends the dialogs still open.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        readonly List<KeyValuePair<string, Action<Form>>> steps = new List<KeyValuePair<string, Action<Form>>>();
        readonly Timer timer = new Timer { Interval = 50 };
        bool failed;

        public Dialogs()
        {
            Application.ThreadException += Failed;
            timer.Tick += (s, e) =>
            {
                Form[] open = Application.OpenForms.OfType<Form>().Where(f => f.Visible).ToArray();
                Form[] boxes = open.Where(f => f.GetType().Name == "MessageBoxForm").ToArray();
                foreach (Form box in boxes)
                {
                    Shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = DialogResult.OK;
                }
                if (boxes.Length > 0) return;
                if (failed)
                {
                    foreach (Form f in open.Where(f => f.Modal))
                        f.Dispose();
                    return;
                }
                foreach (Form f in open)
                {
                    int i = steps.FindIndex(p => p.Key == f.GetType().Name);
                    if (i < 0) continue;
                    Action<Form> step = steps[i].Value;
                    steps.RemoveAt(i);
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        try
                        {
                            step(f);
                        }
                        catch (Exception ex)
                        {
                            Failed(null, new System.Threading.ThreadExceptionEventArgs(ex));
                        }
                    }));
                }
            };
            timer.Start();
        }

        void Failed(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Shown.Add(e.Exception.ToString());
            steps.Clear();
            failed = true;
        }

        public bool Idle
        {
            get { return steps.Count == 0; }
        }

        public void On(string formType, Action<Form> step)
        {
            steps.Add(new KeyValuePair<string, Action<Form>>(formType, step));
        }

        public string[] Take()
        {
            string[] texts = Shown.ToArray();
            Shown.Clear();
            return texts;
        }

        public void Dispose()
        {
            Application.ThreadException -= Failed;
            timer.Dispose();
        }
    }
}
