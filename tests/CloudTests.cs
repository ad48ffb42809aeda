using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using MySqlConnector;
using View.ClientUI.New.BaseMsg;
using Xunit;

/// <summary>
/// 上傳方案 and 恢復備份 of the main window (VC3MainFm's own handlers) against the school-cloud stand-in
/// (stubs/CloudServer), on a client started with its settings pointed at it and at a database of its own.
/// </summary>
public class CloudTests : MainWindowTestBase, IClassFixture<CloudTests.CloudStart>
{
    readonly CloudStart start;

    public CloudTests(CloudStart start) : base(start.Db)
    {
        this.start = start;
    }

    public class CloudStart
    {
        public readonly string Db = "t_i19_cloud";
        public readonly List<string> Shown;

        public CloudStart()
        {
            Shown = StartClient(Db);
        }
    }

    static List<string> started;

    /// <summary>
    /// The client started once in this process (MainWindowTestBase.StartClient) on that database, at the CloudServerUrl
    /// of Client/App.config, where scripts/cloud-start.sh starts the stand-in when none answers; returns the texts its
    /// start showed.
    /// </summary>
    public static List<string> StartClient(string db = "t_i19_start")
    {
        if (started != null) return started;
        string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
        Process.Start(new ProcessStartInfo("bash", "scripts/cloud-start.sh") { WorkingDirectory = root, UseShellExecute = false }).WaitForExit();
        var source = new XmlDocument();
        source.Load(Path.Combine(root, "Client", "App.config"));
        string url = ((XmlElement)source.SelectSingleNode("/configuration/appSettings/add[@key='CloudServerUrl']")).GetAttribute("value");
        return started = MainWindowTestBase.StartClient(TestDb.Create(db), url, null);
    }

    /// <summary>
    /// The upload's solution chooser (MainSolutionChooseFm, shown modal): ticks every row in its visible check box
    /// column and confirms, as a user does; closed when that is not possible. False for any other form.
    /// </summary>
    public static bool TickAllAndConfirm(Form fm)
    {
        if (!(fm is MainSolutionChooseFm)) return false;
        fm.BeginInvoke(new MethodInvoker(() =>
        {
            var grid = (DataGridView)typeof(MainSolutionChooseFm).GetField("MainGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
            DataGridViewColumn tick = grid.Columns.Cast<DataGridViewColumn>().SingleOrDefault(c => c.Visible && c is DataGridViewCheckBoxColumn);
            if (tick != null)
            {
                foreach (DataGridViewRow row in grid.Rows)
                    row.Cells[tick.Index].Value = true;
                ((Button)typeof(MainSolutionChooseFm).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm)).PerformClick();
            }
            if (fm.DialogResult != DialogResult.OK)
                fm.Close(); // nothing could be ticked: the upload stops as after 取消
        }));
        return true;
    }

    [Fact]
    public void Start_TakesTheServerClock_SoNoOfflineNotice()
    {
        Assert.DoesNotContain("未获取到服务器时间", start.Shown);
        Assert.NotEqual(DateTime.MinValue, Data.TimeHelper.StartTime);
    }

    [Fact]
    public void Upload_OfTwoSolutions_StoresTheCloudsHash_AndPutsThemInStep()
    {
        Open();
        NewSolution("上传一");
        NewSolution("上传二");
        PlaceALessonAndSave();
        Assert.True(Engine().Solution.IsOutSync);
        Assert.True(Engine().IsActChange());
        Upload();
        Assert.Equal("上傳並恢復數據成功!", dialogs.Take().Last());
        string hash = View.ClientUI.Class.ServerResult.ServerBackResult.GetBackLog().pushhash;
        Assert.Matches("^[0-9a-f]{32}$", hash);
        Assert.Equal(hash, Scalar("SELECT FValue FROM TDbConfig WHERE FKey = 'pushhash'"));
        Assert.False(Engine().IsActChange());
        Assert.Equal(0L, (long)Scalar("SELECT COUNT(*) FROM TVCSolution WHERE FIsOutSync <> 0"));
    }

    [Fact]
    public void Restore_AfterAChange_BringsTheUploadedDataBack()
    {
        Open();
        NewSolution("备份的课表");
        Upload();
        Assert.Equal("上傳並恢復數據成功!", dialogs.Take().Last());
        NewSolution("之后的课表");
        Assert.Equal(1L, (long)Scalar("SELECT COUNT(*) FROM TVCSolution WHERE FName = '之后的课表'"));

        Handler("btnRecover_Click");
        Pump(() => dialogs.Shown.Any(t => t.StartsWith("下载並恢复數據成功") || t.StartsWith("數據恢復失敗")));
        Assert.Equal(new[] { "確認要下載重置您本地的數據，此操作不可逆，是否繼續", "下载並恢复數據成功，稍候請重啟程序!" }, dialogs.Take());
        Assert.Equal(1L, (long)Scalar("SELECT COUNT(*) FROM TVCSolution WHERE FName = '备份的课表'"));
        Assert.Equal(0L, (long)Scalar("SELECT COUNT(*) FROM TVCSolution WHERE FName = '之后的课表'"));
    }

    /// <summary>A lesson placed on 星期二上午1 and 保存 (MainWindowTests.NewSolution_IsSaved...).</summary>
    void PlaceALessonAndSave()
    {
        PlaceALesson(new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 });
        Handler("btnSave_Click");
        Assert.Equal(new[] { "保存成功" }, dialogs.Take());
    }

    void Upload()
    {
        dialogs.On("MainSolutionChooseFm", f => TickAllAndConfirm(f));
        Handler("btnUpload_Click");
    }
}
