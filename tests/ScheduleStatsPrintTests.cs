using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using Data.Rule;
using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI.Class;
using View.ClientUI.New.Print;
using View.ClientUI.New.Statistics;
using View.ClientUI.New.ViewSchedule;
using Xunit;
using static RuleAndScheduleScreensTests;

/// <summary>
/// Subject rules honoured by the automatic run, the feasibility prompt of 自动排课, the lock marks of a
/// timetable cell, teacher hours with a temporary change, and 打印 from the print preview.
/// </summary>
public class ScheduleStatsPrintTests : IDisposable
{
    public void Dispose()
    {
        Messages.End();
        Screens.Stop();
    }

    /// <summary>
    /// 科目前后限制 with 英语 before and 语文, 数学, 物理 after: 续排 of the other subjects, 保存, then 续排 of 英语 (as 自动排课
    /// runs with those subjects ticked), and no 英语 directly follows another subject in a squad.
    /// </summary>
    [Fact]
    public void AutoSchedule_SubjectOrderRule_KeepsEnglishFromFollowingTheOtherSubjects()
    {
        var fx = new ScheduleFixture("t_i21_rule", times => times.Take(0));
        List<long> subjects = fx.Teachers.Select(t => fx.Lessons.Values.First(l => l.Teacher1Id == t.AutoId).Subject1Id).ToList();
        long english = subjects[2];
        List<long> others = subjects.Where(s => s != english).ToList();
        var rule = new EnVCSubjectSpecialRule { SolutionId = fx.SolutionId, Type = SubjectSpecialRuleType.科目前后限制, SubjectIds = english + "," + string.Join(",", others.Select(s => -s)) };
        Assert.True(fx.Biz.RlnAndRuleMng.AddSubjectSpecialRule(rule).Key);

        Assert.True(ContinueSchedule(fx, others).SaveSolutionChange().Key);
        SolutionEngine engine = ContinueSchedule(fx, new List<long> { english });

        List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => a.IsInSchedule).ToList();
        Assert.Equal(48, acts.Count);
        var at = acts.ToDictionary(a => fx.Lessons[a.LessonId].Squad1Id + "@" + a.TimeValue, a => fx.Lessons[a.LessonId].Subject1Id);
        Assert.DoesNotContain(acts, a => fx.Lessons[a.LessonId].Subject1Id == english
            && at.TryGetValue(fx.Lessons[a.LessonId].Squad1Id + "@" + a.Time.GetPrevious().Value, out long before) && before != english);
    }

    /// <summary>
    /// 教师每天限制 上午 1次 for 语文老师 (as TeacherSpecialRuleDetailsFm saves it) in a solution of one day of four morning
    /// periods, where he has a one-act 音乐 lesson in two squads: 续排 of 音乐 squad by squad (one act of his a run, so the
    /// engine's parallel batches can't place two at once) places the first and leaves the second out.
    /// </summary>
    [Fact]
    public void AutoSchedule_TeacherDailyLimit_KeepsOneMorningActADay()
    {
        var fx = new ScheduleFixture("t_i24_limit", times => times.Take(0));
        var solution = new VcSolution(fx.Biz.SolutionMng.GetSolution(fx.SolutionId)) { ActiveDayCount = 1 };
        solution.SectionSizeArr[(int)TimeDaysSection.Afternoon] = 0;
        Assert.True(fx.Biz.SolutionMng.ModifySolution(solution.GetSelutionClone()).Key);
        EnVCTeacher teacher = fx.Teachers[0];
        var rule = new EnVCTeacherSpecialRule { SolutionId = fx.SolutionId, Type = TeacherSpecialRuleType.教师每天限制, ExTeacherIds = new List<long> { teacher.AutoId }, Times = 1, Description = "上午 1次" };
        Assert.True(fx.Biz.RlnAndRuleMng.AddTeacherSpecialRule(rule).Key);
        long music = fx.Biz.BaseData.AddSubject(new EnVCSubject { SolutionId = fx.SolutionId, Name = "音乐", ShortName = "音" }).Key.AutoId;
        List<long> squads = fx.Lessons.Values.Select(l => l.Squad1Id).Distinct().Take(2).ToList();
        foreach (long squad in squads)
        {
            var lesson = new EnVCLesson { SolutionId = fx.SolutionId, CombinedKind = LessonCombinedKind.Standard, Squad1Id = squad, Subject1Id = music, Teacher1Id = teacher.AutoId, LessonActCount = 1 };
            lesson.InitDefaultGroupBalance();
            Assert.True(fx.Biz.LessonMng.AddLesson(lesson).Key != null);
        }

        SolutionEngine engine = null;
        foreach (long squad in squads)
            Assert.True((engine = ContinueSchedule(fx, new List<long> { music }, squad)).SaveSolutionChange().Key);

        Assert.Single(engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values, a => a.IsInSchedule && a.Lesson.Teacher1Id == teacher.AutoId);
    }

    /// <summary>The solution opened, and 续排 of those subjects in every squad (or in the one given) as Step4_Schedule2_Auto's 开始 runs it, stopped after ten rounds.</summary>
    static SolutionEngine ContinueSchedule(ScheduleFixture fx, List<long> subjects, long squad = 0)
    {
        var engine = new SolutionEngine(null, fx.Biz, fx.SolutionId, null);
        engine.ReLoadScheduleMngImpl(false);
        engine.BaseDataMng.IsModified = true;
        engine.LessonMng.IsModified = true;
        engine.TrySynchronizationClientModule();
        var para = new DtSchedulePara { SquadList = engine.BaseDataMng.GradeAndSquadMng.ListSquad().Where(s => squad == 0 || s.AutoId == squad).ToList(), SubjectIdSet = new TorsaRen.Extend.HashSet20<long>(), Kind = ScheduleKind.ContinueSchedule };
        subjects.ForEach(s => para.SubjectIdSet.Add(s));
        int rounds = 0;
        para.ScheduleEvent = (sender, e) =>
        {
            if (e.Info != null && !e.IsDetailInfo && ++rounds > 10)
                para.EndSchedule = para.HandEndSchedule = true;
        };
        para.TeacherSpecialRules = engine.RlnAndRuleMng.ListTeacherSpecialRule().ToList();
        para.ShareClassrooms = new List<EnVCClassroom>();
        para.SubjectSpecialRules = engine.RlnAndRuleMng.ListSubjectSpecialRule().ToList();
        para.Lessons = engine.LessonMng.ListLesson().ToList();
        engine.ScheduleMngImpl.Schedule(para);
        return engine;
    }

    /// <summary>开始 with a squad whose time rules leave too few cells: the prompt's 是 opens 时间规则分析 instead of the run.</summary>
    [Fact]
    public void AutoSchedule_FeasibilityPromptYes_OpensTheTimeRuleAnalysis()
    {
        Screens.Timetable t = Screens.Setup("t_i21_prompt");
        var solution = new VcSolution(Screens.Engine.Solution);
        Screens.Engine.RlnAndRuleMng.SetEntityRule(t.Squad1, solution.EachTime().Skip(2).Select(v => new VcTimeAbsRule { TimeValue = v.Value, RuleValue = AbsRule.Estop }).ToList());
        ClientKit.Reopen(Screens.Engine);
        Form fm = Screens.Open(Screens.ClientType("CalnoVia.MINEREX4.ClientUI.VC3.Step4_Schedule2_Auto"));
        foreach (TreeNode n in Screens.Nodes(Screens.Get<TreeView>(fm, "SquadTree").Nodes))
            n.Checked = true;

        Screens.Call(fm, "StartBtn_Click");
        ScreenHost.PumpUntil(() => Screens.Shown.Count > 1);

        Assert.Equal(new[] { "msg: 时间规则数据不够，会导致无法相应班级进行排课，是否立即进行修改【共有1条时间规则需修改】？", "modal: CalnoVia.MINEREX4.ClientUI.EntityAbsRuleAnalysisFm" }, Screens.Shown);
    }

    /// <summary>锁定 in 1班's timetable, then the locked cell paints (the lock mark is loaded on the first paint, drawn on the next).</summary>
    [Fact]
    public void SquadView_LockedCell_Paints()
    {
        ScreenHost.OpenSolution("t_i21_lock");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            ((TreeView)F(page, "treeSquad")).SelectedNode = Screens.Nodes(((TreeView)F(page, "treeSquad")).Nodes).First(n => n.Tag is EntityIdf && (EntityIdf)n.Tag == new EntityIdf(ScreenHost.Data.Squad1));
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Call(panel, "LockTs_Click", null, EventArgs.Empty);
            Control cell = CellHost(panel, new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 });
            Assert.True(((EnVCLessonAct)Call(cell, "GetLessonAct")).IsLocked);
            using (var bmp = new Bitmap(cell.Width, cell.Height))
            {
                cell.DrawToBitmap(bmp, new Rectangle(0, 0, cell.Width, cell.Height));
                cell.DrawToBitmap(bmp, new Rectangle(0, 0, cell.Width, cell.Height));
            }
        }
    }

    /// <summary>
    /// 调课设置 moves 1班 数学 (李) from 星期一上午2 to 星期三上午3 for the week; 教师课时统计 over that Wednesday counts it for
    /// 李, and 空闲教师查询 for 星期一上午2 still lists 李 busy after it, as before.
    /// </summary>
    [Fact]
    public void TeacherHours_CountTheTemporarilyMovedLesson_AndLeaveTheFreeTeacherQuery()
    {
        Screens.Timetable t = Screens.Setup("t_i21_hours");
        var from = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 2 };
        var to = new VcTime { Day = 2, Section = TimeDaysSection.Forenoon, SectionsOrder = 3 };
        Form page = Screens.Open(Screens.ClientType("View.ClientUI.New.TempAdjust.TempAdjustSettingFm"));
        TreeView squads = Screens.Get<TreeView>(page, "tvSquad");
        squads.SelectedNode = Screens.Nodes(squads.Nodes).First(n => n.Text == "1班");
        object panel = F(F(page, "schedulePanel"), "EditPanel");
        Raise(CellHost(panel, from), "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        Raise(CellHost(panel, to), "DragDrop", new DragEventArgs(new DataObject(t.Squad1), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
        Screens.Call(page, "btnSave_Click");
        Assert.Equal(new[] { "msg: 调课已保存" }, Screens.Shown);
        string busyBefore = BusyAt(from);

        Form hours = Screens.Open(typeof(TeacherLsnCountFm));
        DateTime wednesday = Enumerable.Range(0, 7).Select(i => DateTime.Today.AddDays(i)).First(d => d.DayOfWeek == DayOfWeek.Wednesday);
        Screens.Get<DateTimePicker>(hours, "dtpBegin").Value = wednesday;
        Screens.Get<DateTimePicker>(hours, "dtpEnd").Value = wednesday;
        Screens.Call(hours, "btnStatistics_Click");
        var rows = Screens.Get<IGridViewBind<VcTeacherLsnCountItem>>(hours, "dataTeacherLessonCount").DataSource;
        Assert.Equal(1, rows.Single(r => r.TeacherName == "李").CommonCount);

        Assert.Equal("李 1班 数学", busyBefore);
        Assert.Equal(busyBefore, BusyAt(from));
    }

    /// <summary>空闲教师查询's busy teachers at a time, as "teacher lesson" lines.</summary>
    static string BusyAt(VcTime time)
    {
        Form query = Screens.Open(Screens.ClientType("QueryTeacherByTimeFm"));
        var times = Screens.Get<ComboBox>(query, "cbTime");
        times.SelectedItem = times.Items.Cast<VcTime>().Single(t => t.Value == time.Value);
        Screens.Call(query, "btnQuery_Click");
        return string.Join("; ", Screens.Get<DataGridView>(query, "dgvBusy").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
    }

    /// <summary>批量导出课表 → 打印 opens the preview; its 打印, answered 确定 in the print dialog, sends a job to the PDF queue.</summary>
    [Fact]
    public void PrintPreview_Print_SendsAJobToThePrinter()
    {
        using (ScreenKit kit = ScreenKit.Open("t_i21_print"))
        {
            long sid = kit.Engine.Solution.AutoId;
            EnVCGrade grade = kit.Engine.BaseDataMng.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" }).Key;
            Assert.True(kit.Engine.BizLogic.Business.Insert(new EnVCSquad { SolutionId = sid, GradeId = grade.AutoId, Name = "1班", ShortName = "1" }).Key);
            ClientKit.Reopen(kit.Engine);
            ClientKit.SetApp("ColorCfg", new VcViewColorConfig(VCClientAppCommon.UserEnv.UserConfig));
            int jobs = Jobs();
            Form fm = kit.Show<ScheduleBatchExportFm>();
            ((CheckBox)ScreenKit.Field(fm, "chkAll")).Checked = true;
            kit.When<PrintPreviewFm>(d => d.BeginInvoke(new MethodInvoker(() =>
            {
                try { ScreenKit.Click(d, "btnPrint"); }
                finally { d.DialogResult = DialogResult.Cancel; }
            })));
            kit.When("DialogForm", d => ((Button)d.AcceptButton).PerformClick());

            ScreenKit.Click(fm, "btnPrint");

            ScreenHost.PumpUntil(() => Jobs() > jobs);
            Assert.Equal(jobs + 1, Jobs());
        }
    }

    /// <summary>The jobs of the PDF queue, done or not.</summary>
    static int Jobs()
    {
        var p = Process.Start(new ProcessStartInfo("lpstat", "-W all -o PDF") { UseShellExecute = false, RedirectStandardOutput = true });
        string text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return text.Split('\n').Count(l => l.StartsWith("PDF-"));
    }
}
