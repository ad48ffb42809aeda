using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using CalnoVia.MINEREX4.ScheduleMng;
using Data;
using Data.Rule;
using TorsaRen.Framework.Config;
using Xunit;

/// <summary>
/// The rule, pre-schedule, scheduling, timetable and temporary-adjustment screens of the main window's tree, each
/// opened by its tree node (ScreenHost) over a solution on MariaDB, driven through their handlers.
/// </summary>
public class RuleAndScheduleScreensTests : IDisposable
{
    public void Dispose()
    {
        Messages.End();
    }

    /// <summary>3330010: ticked cells are the double-lesson starts stored when the page closes; a cell before a closed period can't be ticked.</summary>
    [Fact]
    public void DoubleLessonStart_TickedCells_AreStoredWhenThePageCloses()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_dbl");
        var solution = new VcSolution(engine.Solution);
        using (var host = new ScreenHost())
        {
            Form page = host.Open("TimeCellSetupFm_DblLessonStart");
            List<Label> cells = ((System.Collections.IEnumerable)Call(F(page, "StartTimeEdit"), "EnumerateCells")).Cast<Label>().ToList();
            foreach (Label cell in cells.Where(c => (bool)Call(c, "IsSelect")))
                Mouse(cell, MouseButtons.Right);
            Label closedAfter = cells.First(c => !c.Enabled);
            Assert.False(solution.TimeIsEnabled(((VcTime)F(closedAfter, "Time")).GetNext(), false));
            Mouse(closedAfter, MouseButtons.Left);
            List<Label> open = cells.Where(c => c.Enabled).Take(2).ToList();
            open.ForEach(c => Mouse(c, MouseButtons.Left));
            host.ClosePage();
            Assert.Equal(open.Select(c => ((VcTime)F(c, "Time")).Value).OrderBy(v => v), Stored(engine).RlnAndRuleMng.GetDoubleLessonStartTime().Select(t => t.Value).OrderBy(v => v));
        }
    }

    /// <summary>规则定义: Enter in 查找 after "班" selects the next match, 1班, once.</summary>
    [Fact]
    public void RuleMng_EnterInTheSearchBox_SelectsTheNextMatch()
    {
        ScreenHost.OpenSolution("t_rs_find");
        using (var host = new ScreenHost())
        {
            object panel = F(host.Open(VC3Step.Step3_RuleMng), "ruleEditPanelBaseData");
            TextBox box = ((ToolStripTextBox)F(panel, "FindItemTb")).TextBox;
            box.Text = "班";
            // The Enter key as the system sends it: WM_KEYDOWN, then WM_CHAR.
            foreach (int msg in new[] { 0x100, 0x102 })
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { Message.Create(box.Handle, msg, (IntPtr)13, IntPtr.Zero) });
            Assert.Equal("1班", ((TreeView)F(panel, "EntityTree")).SelectedNode.Text);
        }
    }

    /// <summary>规则定义: Ctrl pressed and released over the tree, then 1班 dragged from 甲组 onto 乙组: it moves.</summary>
    [Fact]
    public void RuleMng_CtrlReleasedBeforeADrag_TheSquadMoves()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_ctrlup");
        AddSquadGroup(engine, "甲组", ScreenHost.Data.Squad1, ScreenHost.Data.Squad2);
        AddSquadGroup(engine, "乙组", ScreenHost.Data.Squad2);
        ClientKit.Reopen(engine);
        using (var host = new ScreenHost())
        {
            var tree = (TreeView)F(F(host.Open(VC3Step.Step3_RuleMng), "ruleEditPanelBaseData"), "EntityTree");
            Raise(tree, "KeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            Raise(tree, "KeyUp", new KeyEventArgs(Keys.ControlKey));
            DragInRuleTree(host, "甲组(2)", "1班", "乙组(1)");
        }
        Assert.Equal(new[] { ScreenHost.Data.Squad2.AutoId }, GroupMembers(Stored(engine), "甲组"));
    }

    /// <summary>规则定义: 1班 Ctrl-dragged from 甲组 onto 乙组 joins it, and 1班 in 甲组, clicked, is still 1班.</summary>
    [Fact]
    public void RuleMng_SquadCtrlDraggedOntoAnotherGroup_IsCopied_AndItsNodeStaysTheSquad()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_sqcopy");
        AddSquadGroup(engine, "甲组", ScreenHost.Data.Squad1, ScreenHost.Data.Squad2);
        AddSquadGroup(engine, "乙组", ScreenHost.Data.Squad2);
        ClientKit.Reopen(engine);
        using (var host = new ScreenHost())
        {
            object panel = F(host.Open(VC3Step.Step3_RuleMng), "ruleEditPanelBaseData");
            var tree = (TreeView)F(panel, "EntityTree");
            TreeNode source = AllNodes(tree.Nodes).Single(n => n.Text == "1班" && n.Parent.Text == "甲组(2)");
            TreeNode onto = AllNodes(tree.Nodes).Single(n => n.Text == "乙组(1)");
            tree.SelectedNode = source;
            Raise(tree, "KeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            Cursor.Position = tree.PointToScreen(new System.Drawing.Point(onto.Bounds.X + 5, onto.Bounds.Y + onto.Bounds.Height / 2));
            Raise(tree, "DragOver", new DragEventArgs(new DataObject(source), 8, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.None));
            Raise(tree, "DragDrop", new DragEventArgs(new DataObject(source), 8, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.Move));
            tree.SelectedNode = source;
            Assert.Equal(new EntityIdf(ScreenHost.Data.Squad1), ((Control)F(panel, "RulesEdit")).Tag);
        }
        Assert.Equal(new[] { ScreenHost.Data.Squad1.AutoId, ScreenHost.Data.Squad2.AutoId }, GroupMembers(Stored(engine), "乙组"));
    }

    /// <summary>3330020: a rule painted on a squad's cell with 禁止 is stored as that squad's time rule when the page closes.</summary>
    [Fact]
    public void SquadPreSchedule_PaintedRule_IsStoredAsTheSquadsTimeRule()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_rule");
        var time = new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 2 };
        using (var host = new ScreenHost())
        {
            object panel = F(host.Open("View.ClientUI.New.PreSchedule.SquadPreSchedule"), "preSchedulePanel");
            SelectEntity((TreeView)F(panel, "ScheduleListTreeView"), ScreenHost.Data.Squad1);
            Click((Button)F(panel, "EstopBtn"));
            // The grid lays its cells out on a pool thread after a short pause.
            ScreenHost.PumpUntil(() => ((Control)F(F(panel, "EditGrid"), "panel1")).Visible && Cell(panel, time).Width > 0);
            Mouse(Cell(panel, time), MouseButtons.Left);
            host.ClosePage();
        }
        var rules = Stored(engine).RlnAndRuleMng.GetEntityRule(ScreenHost.Data.Squad1);
        Assert.Equal(AbsRule.Estop, Assert.Single(rules).RuleValue);
        Assert.Equal(time.Value, rules[0].TimeValue);
        Assert.Null(Stored(engine).RlnAndRuleMng.GetEntityRule(ScreenHost.Data.Squad2));
    }

    /// <summary>3330020: a lesson dragged from the summary onto a cell is stored as its pre-schedule when the page closes.</summary>
    [Fact]
    public void SquadPreSchedule_LessonDroppedOnACell_IsStoredAsItsPreSchedule()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_pre");
        var time = new VcTime { Day = 2, Section = TimeDaysSection.Afternoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            object panel = F(host.Open("View.ClientUI.New.PreSchedule.SquadPreSchedule"), "preSchedulePanel");
            SelectEntity((TreeView)F(panel, "ScheduleListTreeView"), ScreenHost.Data.Squad2);
            var rows = (System.Collections.IList)((DataGridView)F(panel, "ActSumaryGrid")).DataSource;
            object maths = rows.Cast<object>().Single(r => (string)F(r, "SubjectName") == "数学");
            Assert.Equal(3, F(maths, "Count"));
            object act = ((System.Collections.IList)F(maths, "Values"))[0];
            Control cell = Cell(panel, time);
            Raise(cell, "DragDrop", new DragEventArgs(new DataObject(act), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Same(act, Call(F(cell, "Act"), "GetCurrentAct"));
            host.ClosePage();
        }
        EnVCPreSchedule stored = Stored(engine).LessonMng.GetPreScheduleByLesson(ScreenHost.Data.Maths2.AutoId);
        Assert.Equal(new[] { time.Value }, ActTimesString.BuildActList(stored.ActTimeList).Select(t => t.Time.Value));
    }

    /// <summary>3330060: 新增 with two teachers ticked and 全天 3 stores a 教师每天限制 rule the list then shows.</summary>
    [Fact]
    public void TeacherSpecialRule_AddedThroughTheDialog_IsStoredAndListed()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_tchrule");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("View.ClientUI.New.Rule.TeacherSpecialRuleFm");
            OnDialog("TeacherSpecialRuleDetailsFm", fm =>
            {
                var tree = (TreeView)F(fm, "tvTeacher1");
                foreach (TreeNode node in AllNodes(tree.Nodes).Where(n => n.Tag is EnVCTeacher))
                {
                    node.Checked = true;
                    Call(fm, "MainTv_AfterCheck", tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
                }
                Call(fm, "timer1_Tick", null, EventArgs.Empty);
                var allDay = (ComboBox)F(fm, "cbNumberAllDay");
                allDay.SelectedIndex = 2;
                Call(fm, "btnOk1_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, fm.DialogResult);
            });
            Call(page, "btnAdd_Click", null, EventArgs.Empty);
            var grid = (DataGridView)F(page, "dgvRules");
            Assert.Equal(1, grid.Rows.Count);
        }
        EnVCTeacherSpecialRule rule = Assert.Single(Stored(engine).RlnAndRuleMng.ListTeacherSpecialRule());
        Assert.Equal(TeacherSpecialRuleType.教师每天限制, rule.Type);
        Assert.Equal(3, rule.TimesAllDay);
        Assert.Equal(new[] { ScreenHost.Data.Wang.AutoId, ScreenHost.Data.Li.AutoId }.OrderBy(i => i), rule.ExTeacherIds.OrderBy(i => i));
    }

    /// <summary>3330070: 新增 with both subjects ticked on the 科目互斥 tab stores the rule; one subject alone is refused.</summary>
    [Fact]
    public void SubjectSpecialRule_AddedThroughTheDialog_IsStored_AndOneSubjectIsRefused()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_sbjrule");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("View.ClientUI.New.Rule.SubjectSpecialRuleFm");
            OnDialog("SubjectSpecialRuleDetailsFm", fm =>
            {
                var tree = (TreeView)F(fm, "tvSubject1");
                List<TreeNode> subjects = AllNodes(tree.Nodes).Where(n => n.Tag is EnVCSubject).ToList();
                subjects[0].Checked = true;
                Call(fm, "MainTv_AfterCheck", tree, new TreeViewEventArgs(subjects[0], TreeViewAction.ByMouse));
                Call(fm, "timer1_Tick", null, EventArgs.Empty);
                Messages.Expect("科目数量不足，请选择2个以上的科目", () => Call(fm, "btnOk1_Click", null, EventArgs.Empty));
                subjects[1].Checked = true;
                Call(fm, "MainTv_AfterCheck", tree, new TreeViewEventArgs(subjects[1], TreeViewAction.ByMouse));
                Call(fm, "timer1_Tick", null, EventArgs.Empty);
                Call(fm, "btnOk1_Click", null, EventArgs.Empty);
            });
            Call(page, "btnAdd_Click", null, EventArgs.Empty);
            Assert.Equal(1, ((DataGridView)F(page, "dgvRules")).Rows.Count);
        }
        EnVCSubjectSpecialRule rule = Assert.Single(Stored(engine).RlnAndRuleMng.ListSubjectSpecialRule());
        Assert.Equal(SubjectSpecialRuleType.科目互斥限制, rule.Type);
        Assert.Equal(new[] { ScreenHost.Data.Chinese.AutoId, ScreenHost.Data.Maths.AutoId }.OrderBy(i => i), rule.ExSubjectIds.OrderBy(i => i));
    }

    /// <summary>3330020 新建班级组: a group named and given both squads is stored with them and listed in the page's tree.</summary>
    [Fact]
    public void SquadPreSchedule_NewSquadGroup_IsStoredWithItsMembers_AndListed()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_group");
        using (var host = new ScreenHost())
        {
            object panel = F(host.Open("View.ClientUI.New.PreSchedule.SquadPreSchedule"), "preSchedulePanel");
            OnDialog("RuleGroupEditFm_BaseData", fm =>
            {
                ((TextBox)F(fm, "NameTb")).Text = "走班组";
                OnDialog("SquadMultiSltFm", sf =>
                {
                    ((TabControl)F(sf, "MainTc")).SelectedTab = (TabPage)F(sf, "TreeTp");
                    var tree = (TreeView)F(sf, "MainTv");
                    tree.Nodes[0].Checked = true;
                    Call(sf, "MainTv_AfterCheck", tree, new TreeViewEventArgs(tree.Nodes[0], TreeViewAction.ByMouse));
                    sf.DialogResult = DialogResult.OK;
                });
                Call(fm, "SelectMemberTs_Click", null, EventArgs.Empty);
                fm.DialogResult = DialogResult.OK;
            });
            Call(panel, "btnNewGroup_Click", null, EventArgs.Empty);
            Assert.Contains(AllNodes(((TreeView)F(panel, "ScheduleListTreeView")).Nodes), n => n.Text == "走班组(2)");
        }
        SolutionEngine reopened = Stored(engine);
        EnVCGroupOfRule group = Assert.Single(reopened.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCSquad)), g => g.Name == "走班组");
        EnVCGroupOfRuleEx stored = reopened.RlnAndRuleMng.GetGroupOfRuleEx(group.AutoId);
        Assert.Equal(new[] { ScreenHost.Data.Squad1.AutoId, ScreenHost.Data.Squad2.AutoId }, stored.Members.Select(m => m.EntityId).OrderBy(i => i));
    }

    /// <summary>规则定义: 1班 dragged from one class group onto another is stored in the second and leaves the first.</summary>
    [Fact]
    public void RuleMng_SquadDraggedOntoAnotherSquadGroup_MovesToIt()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_sqmove");
        AddSquadGroup(engine, "甲组", ScreenHost.Data.Squad1, ScreenHost.Data.Squad2);
        AddSquadGroup(engine, "乙组", ScreenHost.Data.Squad2);
        ClientKit.Reopen(engine);
        using (var host = new ScreenHost())
            DragInRuleTree(host, "甲组(2)", "1班", "乙组(1)");
        Assert.Equal(new[] { ScreenHost.Data.Squad2.AutoId }, GroupMembers(Stored(engine), "甲组"));
        Assert.Equal(new[] { ScreenHost.Data.Squad1.AutoId, ScreenHost.Data.Squad2.AutoId }, GroupMembers(Stored(engine), "乙组"));
    }

    /// <summary>规则定义: 1班 dragged from 高一 onto a class group joins it; the group that shares 高一's AutoId (a teacher group) keeps its members.</summary>
    [Fact]
    public void RuleMng_SquadDraggedFromItsGradeOntoASquadGroup_JoinsIt()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_sqjoin");
        AddSquadGroup(engine, "乙组", ScreenHost.Data.Squad2);
        EnVCGroupOfRuleEx sameId = engine.RlnAndRuleMng.GetGroupOfRuleEx(ScreenHost.Data.Squad1.GradeId);
        sameId.Members.Add(new EntityIdf(ScreenHost.Data.Wang));
        Assert.True(engine.RlnAndRuleMng.ModifyGroupOfRule(sameId).Key);
        ClientKit.Reopen(engine);
        using (var host = new ScreenHost())
            DragInRuleTree(host, "高一(2)", "1班", "乙组(1)");
        Assert.Equal(new[] { ScreenHost.Data.Squad1.AutoId, ScreenHost.Data.Squad2.AutoId }, GroupMembers(Stored(engine), "乙组"));
        Assert.Equal(new[] { ScreenHost.Data.Wang.AutoId }, Stored(engine).RlnAndRuleMng.GetGroupOfRuleEx(sameId.AutoId).Members.Select(m => m.EntityId));
    }

    static void AddSquadGroup(SolutionEngine engine, string name, params EnVCSquad[] squads)
    {
        Assert.NotNull(engine.RlnAndRuleMng.AddGroupOfRule(new EnVCGroupOfRuleEx { SolutionId = engine.Solution.AutoId, Name = name, MemberTypeName = "EnVCSquad", Members = squads.Select(q => new EntityIdf(q)).ToList() }).Key);
    }

    static IEnumerable<long> GroupMembers(SolutionEngine engine, string name)
    {
        return engine.RlnAndRuleMng.GetGroupOfRuleEx(engine.RlnAndRuleMng.GetGroupOfRule(name, typeof(EnVCSquad)).AutoId).Members.Select(m => m.EntityId).OrderBy(i => i);
    }

    /// <summary>On 规则定义's tree: the node clicked, then dragged over the target (the pointer there) and dropped on it.</summary>
    static void DragInRuleTree(ScreenHost host, string parent, string node, string target)
    {
        var tree = (TreeView)F(F(host.Open(VC3Step.Step3_RuleMng), "ruleEditPanelBaseData"), "EntityTree");
        TreeNode source = AllNodes(tree.Nodes).Single(n => n.Text == node && n.Parent.Text == parent);
        TreeNode onto = AllNodes(tree.Nodes).Single(n => n.Text == target);
        tree.SelectedNode = source;
        onto.EnsureVisible();
        Cursor.Position = tree.PointToScreen(new System.Drawing.Point(onto.Bounds.X + 5, onto.Bounds.Y + onto.Bounds.Height / 2));
        Raise(tree, "DragOver", new DragEventArgs(new DataObject(source), 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.None));
        Raise(tree, "DragDrop", new DragEventArgs(new DataObject(source), 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.Move));
        Assert.Same(onto, source.Parent);
    }

    /// <summary>
    /// 4440010: with 所有班级 ticked, 开始 (续排) places every act without a squad or teacher clash and turns to the
    /// 排课结果 tab with its score, 保存 stores the timetable, and 清除课表 takes the ticked squads' acts off it again; after
    /// a second run the class tree lists each squad once.
    /// </summary>
    [Fact]
    public void AutoSchedule_StartSaveAndClean()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_auto");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.VC3.Step4_Schedule2_Auto");
            var squads = (TreeView)F(page, "SquadTree");
            squads.Nodes[0].Checked = true;
            Call(page, "SquadTree_AfterCheck", squads, new TreeViewEventArgs(squads.Nodes[0], TreeViewAction.ByMouse));
            Assert.True(((Button)F(page, "StartBtn")).Enabled);
            Call(page, "StartBtn_Click", null, EventArgs.Empty);

            Assert.NotEmpty(((ListBox)F(page, "listBox1")).Items);
            Assert.Equal(1, ((TabControl)F(page, "tabControl1")).SelectedIndex);
            Assert.StartsWith("排课完成 ", ((Label)F(page, "labScore")).Text);
            List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.ToList();
            Assert.Equal(12, acts.Count);
            Assert.All(acts, a => Assert.True(a.IsInSchedule, a.LessonId + " not placed"));
            var lessons = engine.LessonMng.ListLesson().ToDictionary(l => l.AutoId);
            Assert.Empty(acts.GroupBy(a => lessons[a.LessonId].Squad1Id + "@" + a.TimeValue).Where(g => g.Count() > 1));
            Assert.Empty(acts.GroupBy(a => lessons[a.LessonId].Teacher1Id + "@" + a.TimeValue).Where(g => g.Count() > 1));
            Assert.True(((Button)F(page, "SaveBtn")).Enabled);

            Messages.Expect("保存排课完成。", () => Call(page, "SaveBtn_Click", null, EventArgs.Empty));
            Assert.Equal(12, Stored(engine).LessonMng.GetLessonActs().Count(a => a.TimeValue != 0));

            // The run rebuilt the trees, unticked.
            squads.Nodes[0].Checked = true;
            Call(page, "SquadTree_AfterCheck", squads, new TreeViewEventArgs(squads.Nodes[0], TreeViewAction.ByMouse));
            Messages.Agree = true;
            Messages.Expect("将清除所有排课科目的课表。" + "确认要退出程序?", () => Call(page, "CleanBtn_Click", null, EventArgs.Empty));
            Assert.DoesNotContain(engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values, a => a.IsInSchedule);

            Call(page, "StartBtn_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "1班", "2班" }, AllNodes(squads.Nodes).Where(n => n.Tag is EnVCSquad).Select(n => n.Text));
        }
    }

    /// <summary>4440010 时间规则分析 / 课程规则分析: each lists the ticked squads' entities or lessons with their capacity.</summary>
    [Fact]
    public void AutoSchedule_RuleAnalyses_ListTheTickedSquads()
    {
        ScreenHost.OpenSolution("t_rs_analysis");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.VC3.Step4_Schedule2_Auto");
            var squads = (TreeView)F(page, "SquadTree");
            TreeNode squad1 = AllNodes(squads.Nodes).Single(n => n.Text == "1班");
            squad1.Checked = true;
            Call(page, "SquadTree_AfterCheck", squads, new TreeViewEventArgs(squad1, TreeViewAction.ByMouse));
            DataTable entities = null, lessons = null;
            OnDialog("EntityAbsRuleAnalysisFm", fm => entities = (DataTable)((DataGridView)F(fm, "EntityAbsRuleGrid")).DataSource);
            Call(page, "EntityAbsRuleAnalysisTs_Click", null, EventArgs.Empty);
            OnDialog("LessonAbsRuleAnalysisFm", fm => lessons = (DataTable)((DataGridView)F(fm, "LessonAbsRuleGrid")).DataSource);
            Call(page, "LessonAbsRuleAnalysisTs_Click", null, EventArgs.Empty);
            Assert.Contains(entities.Rows.Cast<DataRow>(), r => (string)r["Name"] == "1班" && (int)r["LsnActCount"] == 6);
            Assert.DoesNotContain(entities.Rows.Cast<DataRow>(), r => (string)r["Name"] == "2班");
            Assert.Equal(new[] { "数学", "语文" }, lessons.Rows.Cast<DataRow>().Select(r => (string)r["学科"]).OrderBy(n => n));
        }
    }

    /// <summary>
    /// 5550010: 1班's timetable shows 语文 where it was placed; dragging it onto an empty cell moves it there, and
    /// the main window's save stores the new time.
    /// </summary>
    [Fact]
    public void SquadView_LessonDraggedToAnEmptyCell_MovesAndIsSaved()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_drag");
        var from = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        var to = new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 3 };
        long actId;
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Control source = CellHost(panel, from);
            EnVCLessonAct act = (EnVCLessonAct)Call(source, "GetLessonAct");
            Assert.Equal(ScreenHost.Data.Chinese1.AutoId, act.LessonId);
            actId = act.AutoId;
            Assert.Null(Call(CellHost(panel, to), "GetLessonAct"));

            Mouse(source, MouseButtons.Left);
            Raise(CellHost(panel, to), "DragDrop", new DragEventArgs(new DataObject(ScreenHost.Data.Squad1), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(act.AutoId, ((EnVCLessonAct)Call(CellHost(panel, to), "GetLessonAct")).AutoId);
            Assert.Null(Call(CellHost(panel, from), "GetLessonAct"));
            Assert.True(SaveSolution());
        }
        Assert.Equal(to.Value, Stored(engine).LessonMng.GetLessonActs().Single(a => a.AutoId == actId).TimeValue);
    }

    /// <summary>5550010 锁定 / 解锁: the placed lessons of the shown squad are locked, stored at once; 解锁 frees them again.</summary>
    [Fact]
    public void SquadView_LockAndUnlock_ThePlacedLessons()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_lock");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Call(panel, "LockTs_Click", null, EventArgs.Empty);
            Assert.True(((EnVCLessonAct)Call(CellHost(panel, time), "GetLessonAct")).IsLocked);
            Assert.True(Stored(engine).LessonMng.GetLessonActs().Single(a => a.TimeValue == time.Value).IsLocked);
            Call(panel, "UnLockTs_Click", null, EventArgs.Empty);
            Assert.True(((EnVCLessonAct)Call(CellHost(panel, time), "GetLessonAct")).IsFree);
            Assert.False(Stored(engine).LessonMng.GetLessonActs().Single(a => a.TimeValue == time.Value).IsLocked);
        }
    }

    /// <summary>5550010 清除: the shown squad's placed lessons go back to the task list.</summary>
    [Fact]
    public void SquadView_Clear_TakesTheSquadsLessonsOffTheTimetable()
    {
        ScreenHost.OpenSolution("t_rs_clear");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            int tasks = ((System.Collections.ICollection)((DataGridView)F(panel, "TaskGrid")).DataSource).Count;
            Messages.Agree = true;
            Messages.Expect("【清空】将会删除数据源为排课的活动实例!!!确认要退出程序?", () => Call(panel, "btnClear_Click", null, EventArgs.Empty));
            Assert.Null(Call(CellHost(panel, time), "GetLessonAct"));
            Assert.Equal(tasks + 1, ((System.Collections.ICollection)((DataGridView)F(panel, "TaskGrid")).DataSource).Count);
        }
    }

    /// <summary>5550010 重排: 1班 alone is scheduled again and every one of its lessons placed.</summary>
    [Fact]
    public void SquadView_ReSchedule_PlacesEveryLessonOfTheSquad()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_resch");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Messages.Agree = true;
            Messages.Expect("班级重排成功,点击【确定】加载课表界面！", () => Messages.Expect("是否重排此班级？", () => Call(panel, "btnReSchedule_Click", null, EventArgs.Empty)));
            var lessons = new[] { ScreenHost.Data.Chinese1.AutoId, ScreenHost.Data.Maths1.AutoId };
            List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => lessons.Contains(a.LessonId)).ToList();
            Assert.Equal(6, acts.Count);
            Assert.All(acts, a => Assert.True(a.IsInSchedule));
        }
    }

    /// <summary>
    /// 5550010 重排 of 1班 in a fresh start, with four forenoon and two afternoon periods, 李 全天最多 2 and 上午最多 1, 王
    /// 上午最多 2, on a stored timetable within them where 2班 fills 李's Friday and 王's Monday forenoon: the run ends by
    /// itself (the progress form's 停止排课 is pressed after four minutes), places 1班's one 数学 and two 语文 acts (one
    /// of each teacher's acts a batch can move, so the engine's parallel batches can't mislead it) and keeps both limits.
    /// </summary>
    [Fact]
    public void SquadView_ReScheduleUnderTeachersDailyLimits_EndsAndKeepsThem()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_limits");
        var solution = new VcSolution(engine.BizLogic.SolutionMng.GetSolution(engine.Solution.AutoId));
        foreach (TimeDaysSection section in new[] { TimeDaysSection.Morn, TimeDaysSection.Noon, TimeDaysSection.Evening })
            solution.SectionSizeArr[(int)section] = 0;
        solution.SectionSizeArr[(int)TimeDaysSection.Afternoon] = 2;
        Assert.True(engine.BizLogic.SolutionMng.ModifySolution(solution.GetSelutionClone()).Key);
        ScreenHost.Timetable t = ScreenHost.Data;
        Func<int, TimeDaysSection, int, int> at = (day, section, order) => new VcTime { Day = day, Section = section, SectionsOrder = order }.Value;
        const TimeDaysSection am = TimeDaysSection.Forenoon, pm = TimeDaysSection.Afternoon;
        var times = new Dictionary<EnVCLesson, int[]>
        {
            { t.Maths1, new[] { at(0, am, 1) } },
            { t.Chinese1, new[] { at(1, am, 2), at(2, am, 2) } },
            { t.Maths2, new[] { at(0, pm, 1), at(1, pm, 1), at(2, pm, 1), at(3, pm, 1), at(4, pm, 1), at(4, am, 4) } },
            { t.Chinese2, new[] { at(0, am, 3), at(0, am, 4), at(1, pm, 2), at(2, pm, 2), at(3, pm, 2) } },
        };
        foreach (var lesson in times)
        {
            lesson.Key.LessonActCount = lesson.Value.Length;
            Assert.True(engine.BizLogic.LessonMng.ModifyLesson(lesson.Key).Key);
        }
        engine = ClientKit.Reopen(engine);
        var acts = new List<EnVCLessonAct>();
        foreach (var lesson in times)
        {
            IList<EnVCLessonAct> lessonActs = engine.LessonMng.GetLessonAct(lesson.Key.AutoId);
            for (int i = 0; i < lessonActs.Count; i++)
                lessonActs[i].TimeValue = lesson.Value[i];
            acts.AddRange(lessonActs);
        }
        Assert.True(engine.BizLogic.SolutionMng.ModifySchedule(engine.Solution, DateTime.Now.ToString(), new DtScheduleTransient { ActList = acts }, false).Key);
        Assert.True(engine.RlnAndRuleMng.AddTeacherSpecialRule(new EnVCTeacherSpecialRule { SolutionId = engine.Solution.AutoId, Type = TeacherSpecialRuleType.教师每天限制, ExTeacherIds = new List<long> { t.Li.AutoId }, TimesAllDay = 2, Times = 1 }).Key);
        Assert.True(engine.RlnAndRuleMng.AddTeacherSpecialRule(new EnVCTeacherSpecialRule { SolutionId = engine.Solution.AutoId, Type = TeacherSpecialRuleType.教师每天限制, ExTeacherIds = new List<long> { t.Wang.AutoId }, Times = 2 }).Key);
        engine = ClientKit.Reopen(engine);
        Assert.Equal(14, engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Count(a => a.IsInSchedule));
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), t.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            // The lesson edits start SubjectGroupHelper's background pass a second later, which builds a new schedule
            // engine; 重排 waits for it, as a user is slower than that.
            object groupLock = View.ClientUI.New.SubjectGroupHelper._lock;
            ScreenHost.PumpUntil(() => LessonMngImpl.NoSyncSubjectGroupids.Count == 0 && System.Threading.Monitor.TryEnter(groupLock));
            System.Threading.Monitor.Exit(groupLock);
            Messages.Agree = true;
            using (var stop = new Timer { Interval = 240000 })
            {
                stop.Tick += (s, e) => Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "ReScheduleFm").ToList().ForEach(f => Call(f, "btnStop_Click", null, EventArgs.Empty));
                stop.Start();
                Messages.Expect("班级重排成功,点击【确定】加载课表界面！", () => Messages.Expect("是否重排此班级？", () => Call(panel, "btnReSchedule_Click", null, EventArgs.Empty)));
            }
        }
        List<EnVCLessonActEgn> placed = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.ToList();
        Assert.All(placed, a => Assert.True(a.IsInSchedule, a.LessonId + " not placed"));
        foreach (var day in placed.GroupBy(a => a.Lesson.Teacher1Id + "@" + a.Time.Day))
        {
            int forenoon = day.Count(a => a.Time.Section == am);
            Assert.True(day.First().Lesson.Teacher1Id == t.Li.AutoId ? day.Count() <= 2 && forenoon <= 1 : forenoon <= 2, day.Key + ": " + day.Count() + " acts, " + forenoon + " in the forenoon");
        }
    }

    /// <summary>
    /// 5550010 with 参考课表 ticked: clicking 1班's 语文 lists its rule sources (王's 优先 there) and shows the
    /// timetable of its teacher 王 beside, the lesson at the same time; a double click opens 王's in a window of its own.
    /// </summary>
    [Fact]
    public void SquadView_ClickOnALesson_ListsItsRulesAndShowsItsTeachersTimetable()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_ref");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        engine.RlnAndRuleMng.SetEntityRule(ScreenHost.Data.Wang, new List<VcTimeAbsRule> { new VcTimeAbsRule { TimeValue = time.Value, RuleValue = AbsRule.Fine } });
        ClientKit.Reopen(engine);
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            ((CheckBox)F(panel, "refSchedule")).Checked = true;
            Raise(CellHost(panel, time), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            var rules = ((System.Collections.IEnumerable)((DataGridView)F(panel, "RuleGrid")).DataSource).Cast<object>();
            Assert.Contains(rules, r => ((VcLsnActRuleSourceItem)F(r, "RuleItem"))?.Rule == AbsRule.Fine);

            Form reference = ((Panel)F(panel, "panelRef")).Controls.OfType<Panel>().Single().Controls.OfType<Form>().Single();
            Assert.Equal(ScreenHost.Data.Wang.AutoId, ((IRootEntity)F(reference, "Entity")).AutoId);
            ScreenHost.Pump(200);
            Assert.Equal(ScreenHost.Data.Chinese1.AutoId, ((EnVCLessonAct)Call(CellHost(F(reference, "scheduleEditPanel1"), time), "GetLessonAct")).LessonId);

            EnVCLessonAct shown = null;
            OnDialog("RefScheduleAllFm", fm => shown = (EnVCLessonAct)Call(CellHost(((Panel)F(fm, "mainPanle")).Controls.Cast<Control>().Single(c => c.GetType().Name == "ScheduleEditPanel"), time), "GetLessonAct"));
            Raise(CellHost(panel, time), "DoubleClick", EventArgs.Empty);
            Assert.Equal(ScreenHost.Data.Chinese1.AutoId, shown.LessonId);
        }
    }

    /// <summary>5550010 换课: 1班's 语文 given to 李 through 换课 is stored as a custom act, and 换课记录 lists it.</summary>
    [Fact]
    public void SquadView_ActChange_StoresTheNewTeacher_AndTheHistoryListsIt()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_change");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SquadScheduleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Mouse(CellHost(panel, time), MouseButtons.Left);
            OnDialog("ActChangeFm", fm =>
            {
                OnDialog("TeacherMultiSltFm", sf =>
                {
                    ((TabControl)F(sf, "MainTc")).SelectedTab = (TabPage)F(sf, "TreeTp");
                    var tree = (TreeView)F(sf, "MainTv");
                    foreach (TreeNode node in AllNodes(tree.Nodes).Where(n => n.Checked).ToList())
                        node.Checked = false;
                    TreeNode li = AllNodes(tree.Nodes).First(n => n.Text == "李");
                    li.Checked = true;
                    Call(sf, "MainTv_AfterCheck", tree, new TreeViewEventArgs(li, TreeViewAction.ByMouse));
                    sf.DialogResult = DialogResult.OK;
                });
                Call(fm, "TeacherSltBtn_Click", null, EventArgs.Empty);
                Assert.Equal("李", ((TextBox)F(fm, "TeacherTb")).Text);
                fm.DialogResult = DialogResult.OK;
            });
            Call(panel, "btnSet_Click", null, EventArgs.Empty);
            EnVCCustomAct custom = Assert.Single(engine.BizLogic.SolutionMng.GetCustomActs(engine.Solution.AutoId));
            Assert.Equal(new[] { ScreenHost.Data.Li.AutoId }, custom.ExTeacherIdList);
            Assert.Equal(ScreenHost.Data.Chinese.AutoId, custom.Subject1Id);

            DataTable history = null;
            OnDialog("ActChangeHistoryFm", fm => history = (DataTable)((DataGridView)F(fm, "MainGrid")).DataSource);
            Call(panel, "btnHistory_Click", null, EventArgs.Empty);
            Assert.Equal("李", (string)Assert.Single(history.Rows.Cast<DataRow>())["教师"]);
        }
    }

    /// <summary>5550020: 王's timetable shows his 语文; unticking 科目 hides subjects in teacher timetables and is kept with the solution.</summary>
    [Fact]
    public void TeacherView_ShowsHisLesson_AndTheSubjectOptionIsKept()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_tchview");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.TeacherScheuleView");
            SelectEntity((TreeView)F(page, "treeSquad"), ScreenHost.Data.Wang);
            object panel = F(F(page, "schedulePanelMain"), "EditPanel");
            Assert.Equal(ScreenHost.Data.Chinese1.AutoId, ((EnVCLessonAct)Call(CellHost(panel, time), "GetLessonAct")).LessonId);
            var subject = (CheckBox)F(panel, "cbSubject");
            Assert.True(subject.Checked);
            subject.Checked = false;
        }
        Assert.Equal(ViewPropertyKind.Invalid, Stored(engine).SolutionCfg.UICfg[typeof(EnVCTeacher)].Subject);
        Assert.Equal(ViewPropertyKind.Name, Stored(engine).SolutionCfg.UICfg[typeof(EnVCSquad)].Subject);
    }

    /// <summary>
    /// 7770010 then 7770020: a lesson moved in 调课设置 and saved is a temporary change for the dates chosen, the
    /// saved timetable keeps it where it was, and 变课记录 lists the change and deletes it.
    /// </summary>
    [Fact]
    public void TempAdjust_MovedLessonIsStoredForTheDates_ListedAndDeleted()
    {
        SolutionEngine engine = ScreenHost.OpenSolution("t_rs_temp");
        var from = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        var to = new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 3 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("View.ClientUI.New.TempAdjust.TempAdjustSettingFm");
            SelectEntity((TreeView)F(page, "tvSquad"), ScreenHost.Data.Squad1);
            object panel = F(F(page, "schedulePanel"), "EditPanel");
            Mouse(CellHost(panel, from), MouseButtons.Left);
            Raise(CellHost(panel, to), "DragDrop", new DragEventArgs(new DataObject(ScreenHost.Data.Squad1), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Messages.Expect("调课已保存", () => Call(page, "btnSave_Click", null, EventArgs.Empty));
            host.ClosePage();
            Assert.False(engine.IsAdjust);
            Assert.Equal(from.Value, Stored(engine).LessonMng.GetLessonActs().Single(a => a.TimeValue != 0).TimeValue);

            Form records = host.Open("View.ClientUI.New.TempAdjust.AdjustMsgFm");
            Call(records, "btnSearch_Click", null, EventArgs.Empty);
            var rows = (IList<EnVCTempChangeAct>)F(F(records, "tempGridViewBind"), "DataSource");
            EnVCTempChangeAct change = Assert.Single(rows);
            Assert.Equal(new long[] { from.Value, to.Value }, new long[] { change.TimeOldValue, change.TimeNewValue });
            Assert.Equal(DateTime.Now.Date, change.BeginTime.Date);
            change.Checked = true;
            Messages.Agree = true;
            Messages.Expect("删除后不可恢复，请谨慎操作！", () => Call(records, "btnDelete_Click", null, EventArgs.Empty));
            Assert.Empty((IList<EnVCTempChangeAct>)F(F(records, "tempGridViewBind"), "DataSource"));
        }
    }

    /// <summary>5550040: in every layout the whole-school class timetable is built; 班级竖排 has a row a class, 语文 in 1班's.</summary>
    [Fact]
    public void AllSquadView_EveryLayoutBuilds_AndTheClassRowsHoldTheirLessons()
    {
        ScreenHost.OpenSolution("t_rs_allsqd");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("View.ClientUI.New.ViewSchedule.AllSquadScheduleView");
            ((RadioButton)F(page, "rdbStyle2")).Checked = true;
            ((RadioButton)F(page, "rdbStyle3")).Checked = true;
            Messages.Expect("逐班小表开始加载数据需要较长时间", () => ((RadioButton)F(page, "rdbSquadsSmall")).Checked = true);
            Assert.Equal(2, ((Panel)F(page, "panelSmallSquad")).Controls.Count);
            ((RadioButton)F(page, "rdbStyle1")).Checked = true;
            var grid = (DataGridView)F(page, "dgvAllSquad");
            Assert.Equal(new[] { "1班", "2班" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            Assert.Contains("语文", RowText(grid.Rows[0]));
            Assert.DoesNotContain("语文", RowText(grid.Rows[1]));
        }
    }

    /// <summary>5550050: the whole-school teacher timetable has a row a teacher, 语文 in 王's; 筛选老师 narrows it to the teachers picked.</summary>
    [Fact]
    public void AllTeacherView_ShowsEachTeachersLessons_AndTheTeacherFilter()
    {
        ScreenHost.OpenSolution("t_rs_alltch");
        using (var host = new ScreenHost())
        {
            Form page = host.Open("View.ClientUI.New.ViewSchedule.AllTeacherScheduleView");
            var grid = (DataGridView)F(page, "dgvAllTeacher");
            DataGridViewRow wang = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "王");
            Assert.Contains("语文", RowText(wang));
            Assert.DoesNotContain("语文", RowText(grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "李")));

            OnDialog("TeacherMultiSltFm", fm =>
            {
                ((TabControl)F(fm, "MainTc")).SelectedTab = (TabPage)F(fm, "TreeTp");
                var tree = (TreeView)F(fm, "MainTv");
                TreeNode li = AllNodes(tree.Nodes).First(n => n.Text == "李");
                li.Checked = true;
                Call(fm, "MainTv_AfterCheck", tree, new TreeViewEventArgs(li, TreeViewAction.ByMouse));
                fm.DialogResult = DialogResult.OK;
            });
            Call(page, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "李" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        }
    }

    static string RowText(DataGridViewRow row)
    {
        return string.Join("|", row.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => Convert.ToString(c.Value)));
    }

    /// <summary>7770030: for 星期一上午第1节 王 is busy with 1班 语文 and 李 is free.</summary>
    [Fact]
    public void QueryTeacherByTime_SplitsBusyAndFreeTeachers()
    {
        ScreenHost.OpenSolution("t_rs_query");
        var time = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        using (var host = new ScreenHost())
        {
            Form page = host.Open("QueryTeacherByTimeFm");
            var times = (ComboBox)F(page, "cbTime");
            times.SelectedItem = times.Items.Cast<VcTime>().Single(t => t.Value == time.Value);
            Call(page, "btnQuery_Click", null, EventArgs.Empty);
            DataGridViewRow busy = Assert.Single(((DataGridView)F(page, "dgvBusy")).Rows.Cast<DataGridViewRow>());
            Assert.Equal(new[] { "王", "1班 语文" }, new[] { busy.Cells[0].Value, busy.Cells[1].Value });
            Assert.Equal("李", Assert.Single(((DataGridView)F(page, "dgvFree")).Rows.Cast<DataGridViewRow>()).Cells[0].Value);
        }
    }

    /// <summary>The main window's 保存 (ScheduleHelpers.SaveSolution).</summary>
    static bool SaveSolution()
    {
        return (bool)typeof(VC4WinFmApp).Assembly.GetType("ScheduleHelpers").GetMethod("SaveSolution").Invoke(null, new object[] { null });
    }

    /// <summary>The control that shows a schedule cell's (first) lesson in a ScheduleEditPanel.</summary>
    internal static Control CellHost(object editPanel, VcTime time)
    {
        object layout = Call(editPanel, "GetCellLayout");
        object cell = ((System.Collections.IEnumerable)Call(layout, "GetAllTimeControls")).Cast<object>().Single(c => ((VcTime)F(c, "Time")).Value == time.Value);
        return (Control)((System.Collections.IList)Call(cell, "GetCellControls"))[0];
    }

    /// <summary>What is stored: the solution read again by an engine of its own, the open one left in place.</summary>
    static SolutionEngine Stored(SolutionEngine engine)
    {
        return new SolutionEngine(null, engine.BizLogic, engine.Solution.AutoId, null);
    }

    static Control Cell(object preSchedulePanel, VcTime time)
    {
        object grid = F(preSchedulePanel, "EditGrid");
        return (Control)grid.GetType().GetProperty("Item", new[] { typeof(VcTime) }).GetValue(grid, new object[] { time });
    }

    static void SelectEntity(TreeView tree, IRootEntity entity)
    {
        tree.SelectedNode = AllNodes(tree.Nodes).First(n => n.Tag is EntityIdf && (EntityIdf)n.Tag == new EntityIdf(entity));
    }

    static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (TreeNode child in AllNodes(node.Nodes))
                yield return child;
        }
    }

    /// <summary>Runs the action on the first form of that type name the program opens (a modal dialog included).</summary>
    static void OnDialog(string typeName, System.Action<Form> action)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form fm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName);
            if (fm == null) return;
            timer.Dispose();
            try { action(fm); }
            finally { if (fm.Visible && fm.Modal) fm.Close(); }
        };
        timer.Start();
    }

    static void Click(Control c) => Raise(c, "Click", EventArgs.Empty);

    static void Mouse(Control c, MouseButtons button) => Raise(c, "MouseDown", new MouseEventArgs(button, 1, 2, 2, 0));

    internal static void Raise(Control c, string ev, EventArgs e)
    {
        c.GetType().GetMethod("On" + ev, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
    }

    internal static object F(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f.GetValue(o);
            PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (p != null) return p.GetValue(o);
        }
        throw new MissingMemberException(o.GetType().Name, name);
    }

    internal static object Call(object o, string name, params object[] args)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m != null)
            {
                try { return m.Invoke(o, args); }
                catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }
        throw new MissingMethodException(o.GetType().Name, name);
    }
}

/// <summary>
/// The main window with the settings VC3MainFm_Load makes and a solution opened in it (OpenSolution): its tree opens
/// one page at a time in its panel, and it passes the engine's UI events to the page.
/// </summary>
internal sealed class ScreenHost : IDisposable
{
    static VC3MainFm main;

    public void Dispose()
    {
        main.Dispose();
    }

    /// <summary>A new solution (ClientKit) with the timetable below and the settings VC3MainFm_Load makes, opened in the main window.</summary>
    public static SolutionEngine OpenSolution(string db)
    {
        SolutionEngine engine = ClientKit.OpenNewSolution(db);
        ClientKit.EndDialogWatch();
        Messages.Start();
        Data = BuildTimetable(engine);
        typeof(VCClientAppCommon).GetProperty("ClientAppConfig").SetValue(null, new ConfigImpl_XML(Path.Combine(Path.GetTempPath(), db + ".Config.XML"), false));
        typeof(VCClientAppCommon).GetProperty("UserEnv").SetValue(null, new UserEnvironmentImpl());
        typeof(VCClientAppCommon).GetProperty("BindToExcel").SetValue(null, new TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl());
        ClientKit.SetApp("ColorCfg", new VcViewColorConfig(VCClientAppCommon.UserEnv.UserConfig));
        ClientKit.SetApp("OpenScheduleFm", (EventHandler<RefScheduleArgs>)((sender, e) =>
        {
            Form page = Hosted();
            string name = page == null ? null : page.GetType().Name == "Step4_Schedule3_Rep" ? "OnEntityFocused" : page.GetType().BaseType.Name == "ScheduleView" ? "LoadPanleData" : null;
            if (name != null) page.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(page, new[] { sender, e });
        }));
        main = new VC3MainFm { Width = 1200, Height = 800 };
        return MainWindowTests.OpenInMainWindow(main);
    }

    public static Timetable Data;

    public class Timetable
    {
        public EnVCSquad Squad1, Squad2;
        public EnVCSubject Chinese, Maths;
        public EnVCTeacher Wang, Li;
        public EnVCLesson Chinese1, Maths1, Chinese2, Maths2;
    }

    /// <summary>
    /// 高一 1班 and 2班 (stored straight: a squad added to a grade copies the grade's lessons through a query whose
    /// property names are hidden strings), 语文 (王) and 数学 (李) 3 a week in each squad; 1班 语文 placed on 星期一上午1.
    /// </summary>
    static Timetable BuildTimetable(SolutionEngine engine)
    {
        long sid = engine.Solution.AutoId;
        var baseData = engine.BaseDataMng;
        var t = new Timetable();
        EnVCGrade grade = baseData.GradeAndSquadMng.AddGrade(new EnVCGrade { SolutionId = sid, Name = "高一" }).Key;
        t.Squad1 = new EnVCSquad { SolutionId = sid, GradeId = grade.AutoId, Name = "1班", ShortName = "1", Sequence = "01" };
        t.Squad2 = new EnVCSquad { SolutionId = sid, GradeId = grade.AutoId, Name = "2班", ShortName = "2", Sequence = "02" };
        Assert.True(engine.BizLogic.Business.Insert(t.Squad1).Key);
        Assert.True(engine.BizLogic.Business.Insert(t.Squad2).Key);
        t.Chinese = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "语文", ShortName = "语" }).Key;
        t.Maths = baseData.SubjectMng.AddSubject(new EnVCSubject { SolutionId = sid, Name = "数学", ShortName = "数" }).Key;
        t.Wang = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "王", ShortName = "王" }).Key;
        t.Li = baseData.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "李", ShortName = "李" }).Key;
        engine = ClientKit.Reopen(engine);
        t.Chinese1 = AddLesson(engine, t.Squad1, t.Chinese, t.Wang);
        t.Maths1 = AddLesson(engine, t.Squad1, t.Maths, t.Li);
        t.Chinese2 = AddLesson(engine, t.Squad2, t.Chinese, t.Wang);
        t.Maths2 = AddLesson(engine, t.Squad2, t.Maths, t.Li);
        engine.TrySynchronizationClientModule();
        EnVCLessonAct act = engine.LessonMng.GetLessonAct(t.Chinese1.AutoId)[0];
        act.TimeValue = new VcTime { Day = 0, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 }.Value;
        var saved = engine.BizLogic.SolutionMng.ModifySchedule(engine.Solution, DateTime.Now.ToString(), new DtScheduleTransient { ActList = new List<EnVCLessonAct> { act } }, false);
        Assert.True(saved.Key, saved.Text);
        return t;
    }

    static EnVCLesson AddLesson(SolutionEngine engine, EnVCSquad squad, EnVCSubject subject, EnVCTeacher teacher)
    {
        var lesson = new EnVCLesson { SolutionId = engine.Solution.AutoId, CombinedKind = LessonCombinedKind.Standard, Squad1Id = squad.AutoId, Subject1Id = subject.AutoId, Teacher1Id = teacher.AutoId, LessonActCount = 3 };
        var added = engine.LessonMng.AddLesson(lesson);
        Assert.True(added.Key != null, added.Text);
        return added.Key;
    }

    static Form Hosted()
    {
        return ((Panel)RuleAndScheduleScreensTests.F(main, "ClientPnl")).Tag as Form;
    }

    public Form Page { get { return Hosted(); } }

    public Form Open(string typeName)
    {
        return Open(typeof(VC4WinFmApp).Assembly.GetType(typeName, true));
    }

    /// <summary>The main window going home (VC3MainFm.SetUIStatus), which closes the page.</summary>
    public void ClosePage()
    {
        main.SetUIStatus(VC3Step.HomeState);
    }

    /// <summary>The page of a step the main window turns to (VC3MainFm.SetUIStatus).</summary>
    public Form Open(VC3Step step)
    {
        main.SetUIStatus(step);
        Pump(600);
        return Hosted();
    }

    /// <summary>The page the tree node of its code opens.</summary>
    public Form Open(Type t)
    {
        Form fm = MainWindowTests.OpenByTree(main, t);
        Pump(600);
        return fm;
    }

    public static void PumpUntil(Func<bool> done)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
            Pump(50);
    }

    /// <summary>Lets the page's timers and posted layout run, as the message loop would while the user looks.</summary>
    public static void Pump(int ms)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }
}

/// <summary>
/// Closes every message box the program shows (Mono's MessageBoxForm) so none blocks a test, answering with the
/// OK or Yes while Agree is set; a text not taken by Expect fails the test when it ends.
/// </summary>
internal static class Messages
{
    static readonly List<string> shown = new List<string>();
    static Timer timer;
    /// <summary>Answers OK or Yes instead of closing the box.</summary>
    public static bool Agree;

    public static void Start()
    {
        End(false);
        timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                var buttons = (MessageBoxButtons)box.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                if (Agree) box.DialogResult = buttons == MessageBoxButtons.OK || buttons == MessageBoxButtons.OKCancel ? DialogResult.OK : DialogResult.Yes;
                else box.Close();
            }
        };
        timer.Start();
    }

    /// <summary>Runs the action, which must show that message (and may show others before it).</summary>
    public static void Expect(string text, System.Action action)
    {
        action();
        Assert.True(shown.Remove(text), "expected message " + text + "; shown: " + string.Join(" | ", shown));
    }

    public static void End(bool check = true)
    {
        if (timer != null) timer.Dispose();
        timer = null;
        Agree = false;
        string[] left = shown.ToArray();
        shown.Clear();
        if (check) Assert.True(left.Length == 0, "message boxes shown: " + string.Join(" | ", left));
    }
}
