/*
 * Lets the user pick teachers from a grouped tree and set limits, producing one
 * EnVCTeacherSpecialRule of four types, then adds or modifies it through the solution engine. On
 * Load, the teacher tree is built once and cloned into four tabs, and the limit combo boxes are
 * filled from the current solution. When editing, only the rule's own tab is kept and its stored
 * values are restored. A user check in a tree cascades to children, parents and other nodes for
 * the same teacher, and raises that tab's isChange flag. timer1 polls those flags and rebuilds the
 * tab's chosen-teacher buttons. OK and save-and-add read those buttons and the combos through
 * GetRule, check them, and pass the rule to Save, so the buttons, not the tree, are what gets
 * stored.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using Data.Rule;
using Helper;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Pub;
using View.ClientUI.NewControl;

#endregion

namespace View.ClientUI.New.Rule
{
    /// <summary>
    /// Dialog with one tab per TeacherSpecialRuleType. Each tab has its own teacher tree, chosen
    /// list, search box and buttons, and the numeric suffix 1 to 4 ties them together.
    /// </summary>
    public class TeacherSpecialRuleDetailsFm : Form
    {
        /// <summary>
        /// The list form refreshed after each save-and-add.
        /// </summary>
        public TeacherSpecialRuleFm form;

        /// <summary>
        /// Only builds the controls and starts polling. The four trees stay empty until Load calls
        /// LoadTeachers, so ticks before that find no flag set and do nothing.
        /// </summary>
        public TeacherSpecialRuleDetailsFm()
        {
            // Must run before timer1.Start, because timer1 is created inside InitializeComponent
            // and would still be null before it.
            InitializeComponent();
            // The timer drives the chosen-list refresh in timer1_Tick. No Interval is set in the
            // designer, so it ticks at the WinForms default.
            this.timer1.Start();
        }

        /// <summary>
        /// null means adding a new rule. Otherwise the form edits this rule and keeps only its tab.
        /// </summary>
        public EnVCTeacherSpecialRule OldRule;

        /// <summary>
        /// One flag per tab. It is set when that tab's tree checks change, and cleared by
        /// timer1_Tick once the chosen list has been rebuilt.
        /// </summary>
        bool isChange1 = false;
        /// <summary>
        /// Flag for tvTeacher2, the per-period limit tab.
        /// </summary>
        bool isChange2 = false;
        /// <summary>
        /// Flag for tvTeacher3, the tab that needs at least two teachers.
        /// </summary>
        bool isChange3 = false;
        /// <summary>
        /// Flag for tvTeacher4, the combination tab.
        /// </summary>
        bool isChange4 = false;

        /// <summary>
        /// OldRule has to be assigned before the form is shown, because every step here branches on
        /// it. The order matters: trees first, then tab removal, then combo filling, then restoring
        /// the old rule.
        /// </summary>
        private void TeacherSpecialRuleDetailsFm_Load(object sender, EventArgs e)
        {
            // Runs before any tab is removed, so all four trees are filled even when editing.
            // Removed pages keep their filled trees; they are just no longer shown.
            LoadTeachers();
            // Edit mode. The three save-and-add buttons are hidden here, and the later edit block
            // hides all four again.
            if (OldRule != null)
            {
                // With these hidden, an edit can end only through OK or Cancel, which close the
                // dialog instead of clearing it for another rule.
                btnSaveAdd.Visible = false;
                btnSaveAdd2.Visible = false;
                btnSaveAdd3.Visible = false;

                // Each case removes three of the four pages so that only the rule's own tab is
                // left. The indexes differ because each removal shifts the pages after it.
                switch (OldRule.Type)
                {
                    case TeacherSpecialRuleType.教师每天限制:
                        // Each removal shifts the later pages down one index, so the same index is
                        // reused. Pages [1,2,3,4] become [1,3,4], then [1,4], then [1], leaving
                        // only the first tab. The other cases work the same way. For
                        // TwoDistanceWeek: [2,3,4], then [2,4], then [2].
                        tabControl1.TabPages.RemoveAt(1);
                        tabControl1.TabPages.RemoveAt(1);
                        tabControl1.TabPages.RemoveAt(1);
                        break;

                    // Removing index 0 first takes out page 1. The two removals at index 1 then
                    // drop the pages after page 2.
                    case TeacherSpecialRuleType.教师时段限制:
                        tabControl1.TabPages.RemoveAt(0);
                        tabControl1.TabPages.RemoveAt(1);
                        tabControl1.TabPages.RemoveAt(1);
                        break;

                    // Trace: [1,2,3,4], remove 0 gives [2,3,4], remove 0 gives [3,4], remove 1
                    // gives [3]. Only the third tab stays.
                    case TeacherSpecialRuleType.教师互斥限制:
                        tabControl1.TabPages.RemoveAt(0);
                        tabControl1.TabPages.RemoveAt(0);
                        tabControl1.TabPages.RemoveAt(1);
                        break;

                    // Three removals at index 0 strip pages 1, 2 and 3 in turn, leaving [4].
                    case TeacherSpecialRuleType.教师特殊限制:
                        tabControl1.TabPages.RemoveAt(0);
                        tabControl1.TabPages.RemoveAt(0);
                        tabControl1.TabPages.RemoveAt(0);
                        break;

                    // A type outside the four shows an error and closes the dialog.
                    default:
                        ExUI.ShowErrInfo("type not exists!");
                        this.Close();
                        break;

                }
            }

            // ComboboxItem exposes Text and Value; the code reads Value back as long.
            cbNumberForenoon.DisplayMember = "Text";
            // These must be set before items are added, so each combo shows Text and SelectedItem
            // carries the numeric Value.
            cbNumberForenoon.ValueMember = "Value";
            cbNumberAllDay.DisplayMember = "Text";
            cbNumberAllDay.ValueMember = "Value";
            cbNumberAfternoon.DisplayMember = "Text";
            cbNumberAfternoon.ValueMember = "Value";
            cbNumberNight.DisplayMember = "Text";
            cbNumberNight.ValueMember = "Value";
            cbTimeValue.DisplayMember = "Text";
            cbTimeValue.ValueMember = "Value";
            cbNumberTime.DisplayMember = "Text";
            cbNumberTime.ValueMember = "Value";

            // Wraps the engine's current solution. It supplies SectionSizeArr, ActiveDayCount and
            // SectionSizeSum, which set the range of every combo filled below.
            var solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

            // When editing, only the combos of the tab left visible are filled. When adding, all
            // of them are.
            if (OldRule == null || OldRule.Type == TeacherSpecialRuleType.教师时段限制)
            {
                // There are five day sections, 0 to 4, cast to TimeDaysSection. SectionSizeArr
                // must hold at least five entries.
                for (long i = 0; i < 5; i++)
                {
                    // The section's description is the start of each entry's Text. The period
                    // number and a suffix follow, so every period reads as section plus period
                    // number.
                    var name = ((TimeDaysSection)i).GetDescription() + "第";
                    // The number of periods in section i. A section of size 0 adds no entries, so
                    // its periods can't be chosen.
                    int size = solution.SectionSizeArr[i];
                    // Each Value packs a section and a period as i * 10 + j. For example, section
                    // 2, period 3 gives 23. The values stay distinct only while no section has
                    // more than 9 periods. Otherwise section 0, period 11 would collide with
                    // section 1, period 1.
                    for (long j = 1; j <= size; j++)
                        cbTimeValue.Items.Add(
                            new ComboboxItem { Value = i * 10 + j, Text = name + (j) + "节" });
                }

                // Offers 1 to ActiveDayCount, one entry per active day in the week.
                for (long i = 1; i < solution.ActiveDayCount + 1; i++)
                    cbNumberTime.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
            }
            // The four part-of-day combos are filled only when adding, or when editing a per-day
            // rule. Otherwise they stay empty on hidden or removed pages.
            if (OldRule == null || OldRule.Type == TeacherSpecialRuleType.教师每天限制)
            {

                // Every part-of-day limit offers 1 to SectionSizeSum. There is no 0 entry; leaving
                // the box empty means no limit.
                for (long i = 1; i <= solution.SectionSizeSum; i++)
                {
                    // All four combos get the same range. For example, a SectionSizeSum of 8 gives
                    // each of them the entries 1 to 8.
                    cbNumberForenoon.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
                    cbNumberAfternoon.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
                    cbNumberAllDay.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
                    cbNumberNight.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
                }
            }

            //修改
            if (OldRule != null)
            {
                // This must run after the combo boxes are filled, because it selects items by
                // matching their Value against the stored rule. If it ran on empty lists, nothing
                // would be selected and the limits would read back as 0.
                InitOldData();

                // All four save-and-add buttons are hidden here, including btnSaveAdd4, which the
                // earlier block left alone. Edit mode therefore never reaches form.LoadData, and
                // form may stay unset.
                btnSaveAdd.Visible = false;
                btnSaveAdd2.Visible = false;
                btnSaveAdd3.Visible = false;
                btnSaveAdd4.Visible = false;
            }

            // Created only after the form's contents are set up. The instance is not kept in a
            // field of this class.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Restores OldRule into its tab. Every tree node whose teacher is in ExTeacherIds is
        /// checked, then the stored limits are selected in the combos.
        /// </summary>
        public void InitOldData()
        {

            // Only the branch for OldRule.Type runs, so only the tab left after Load's removals is
            // restored. A type outside the four leaves every tree and combo untouched.
            switch (OldRule.Type)
            {
                // Per-day rule: the teachers go into tvTeacher1, and the four stored limits go
                // into the part-of-day combos.
                case TeacherSpecialRuleType.教师每天限制:
                    // One teacher may match several nodes. Each is checked, and its parents are
                    // recomputed because AfterCheck won't do it for programmatic checks.
                    foreach (var node in TreeViewHepler.GetAllNodes(tvTeacher1.Nodes))
                        if (node.Tag != null && node.Tag is EnVCTeacher)
                        {
                            // Runs once per teacher node, so a teacher placed under two groups
                            // matches twice and both nodes are checked.
                            if (OldRule.ExTeacherIds.Contains((node.Tag as EnVCTeacher).AutoId))
                            {
                                // A programmatic check that AfterCheck skips. The list is built
                                // only when the flag set at the end of this case is seen by the
                                // timer.
                                node.Checked = true;

                                // Recomputes the ancestors, so a group whose teachers are all in
                                // the rule shows as checked too.
                                CheckParent(node);
                            }
                        }
                    // Combo Values start at 1. A stored limit of 0 matches no item, so the combo
                    // stays empty and GetRule reads it back as 0 again. For example, Times 2
                    // selects item "2" and Times2 0 leaves the afternoon combo blank.
                    foreach (ComboboxItem item in cbNumberForenoon.Items)
                        if (((long)item.Value) == OldRule.Times)
                            cbNumberForenoon.SelectedItem = item;
                    foreach (ComboboxItem item in cbNumberAfternoon.Items)
                        if (((long)item.Value) == OldRule.Times2)
                            cbNumberAfternoon.SelectedItem = item;
                    foreach (ComboboxItem item in cbNumberAllDay.Items)
                        if (((long)item.Value) == OldRule.TimesAllDay)
                            cbNumberAllDay.SelectedItem = item;
                    foreach (ComboboxItem item in cbNumberNight.Items)
                        if (((long)item.Value) == OldRule.TimesNight)
                            cbNumberNight.SelectedItem = item;

                    // Setting node.Checked above counts as a programmatic change and is skipped by
                    // MainTv_AfterCheck. Without this flag the timer would never build the chosen
                    // list, and GetRule would read an empty list on save.
                    isChange1 = true;
                    break;

                // Per-period rule: the teachers go into tvTeacher2. TimeValue and Times are
                // restored into cbTimeValue and cbNumberTime.
                case TeacherSpecialRuleType.教师时段限制:
                    foreach (var node in TreeViewHepler.GetAllNodes(tvTeacher2.Nodes))
                        if (node.Tag != null && node.Tag is EnVCTeacher)
                        {
                            if (OldRule.ExTeacherIds.Contains((node.Tag as EnVCTeacher).AutoId))
                            {
                                node.Checked = true;

                                CheckParent(node);
                            }
                        }

                    // TimeValue is matched against the packed section-and-period values. A stored
                    // 23 selects section 2, period 3 only if section 2 still has at least 3
                    // periods. Otherwise nothing is selected, GetRule returns -1, and OK rejects
                    // the rule.
                    foreach (ComboboxItem item in cbTimeValue.Items)
                        if (((long)item.Value) == OldRule.TimeValue)
                            cbTimeValue.SelectedItem = item;
                    // Times is matched against 1 to ActiveDayCount. A stored count above the
                    // current number of active days leaves the combo empty.
                    foreach (ComboboxItem item in cbNumberTime.Items)
                        if (((long)item.Value) == OldRule.Times)
                            cbNumberTime.SelectedItem = item;

                    // Without this flag, the timer would not build tvChooseList2 from the restored
                    // checks.
                    isChange2 = true;
                    break;

                // This type stores only teachers, so there are no combos to restore.
                case TeacherSpecialRuleType.教师互斥限制:
                    foreach (var node in TreeViewHepler.GetAllNodes(tvTeacher3.Nodes))
                        if (node.Tag != null && node.Tag is EnVCTeacher)
                        {
                            if (OldRule.ExTeacherIds.Contains((node.Tag as EnVCTeacher).AutoId))
                            {
                                node.Checked = true;

                                CheckParent(node);
                            }
                        }
                    // Lets the timer rebuild tvChooseList3 from the restored checks.
                    isChange3 = true;

                    break;

                // Teachers only, as in the case before.
                case TeacherSpecialRuleType.教师特殊限制:
                    foreach (var node in TreeViewHepler.GetAllNodes(tvTeacher4.Nodes))
                        if (node.Tag != null && node.Tag is EnVCTeacher)
                        {
                            if (OldRule.ExTeacherIds.Contains((node.Tag as EnVCTeacher).AutoId))
                            {
                                node.Checked = true;

                                CheckParent(node);
                            }
                        }

                    // Lets the timer rebuild tvChooseList4 from the restored checks.
                    isChange4 = true;
                    break;
            }
        }

        /// <summary>
        /// Fills the four trees with the same teacher grouping. Each tree gets separate node
        /// objects, so checks in one tab never show in another.
        /// </summary>
        public void LoadTeachers()
        {
            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            // The engine's tree builder. It groups teachers into EntityTreeNode trees that
            // BuildChildren then turns into WinForms nodes.
            var buider = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl();

            //以老师的类型创建树
            var treeOnTeacherType =
                buider.BuileTeacherTree(
                    EntityTreeTarget.AbsRuleMngSltMember, TeacherType.All);

            // Each top-level entity node is converted once. The result and three clones are then
            // spread over the four trees.
            foreach (var item in treeOnTeacherType.Nodes)
            {
                var node1 = BuildChildren(item);
                // tvTeacher1 receives the built node itself; the other trees receive copies of it.
                this.tvTeacher1.Nodes.Add(node1);
                // A TreeNode can belong to only one TreeView, so every extra tree gets its own
                // clone of the built subtree.
                this.tvTeacher2.Nodes.Add((TreeNode)node1.Clone());
                this.tvTeacher3.Nodes.Add((TreeNode)node1.Clone());
                this.tvTeacher4.Nodes.Add((TreeNode)node1.Clone());
            }
            // Expands every tree fully, so each teacher leaf is visible without clicking open its
            // groups.
            this.tvTeacher1.ExpandAll();
            this.tvTeacher2.ExpandAll();
            this.tvTeacher3.ExpandAll();
            this.tvTeacher4.ExpandAll();
            // Gives tab 1's search a starting node. Indexing Nodes[0] needs at least one root
            // node; with an empty tree this line throws.
            this.tvTeacher1.SelectedNode = this.tvTeacher1.Nodes[0];


        }

        /// <summary>
        /// Group nodes carry no Tag. Teacher leaves carry their EnVCTeacher in Tag, and the rest of
        /// the form uses that to tell teachers from groups.
        /// </summary>
        private TreeNode BuildChildren(EntityTreeNode entityTreeNode)
        {
            // Converts one EntityTreeNode into a TreeNode, recursing into its subgroups. Subgroups
            // are added before member teachers, so within a group the subgroup nodes come first.
            var node = new TreeNode();
            node.Text = entityTreeNode.Name;

            // Recursion depth follows the depth of the entity tree. A null or empty Nodes list
            // makes the node a leaf group.
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (var item in entityTreeNode.Nodes)
                    node.Nodes.Add(BuildChildren(item));
            }

            // Each member becomes a teacher leaf. A group with neither subgroups nor members stays
            // an empty node with no Tag.
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var item in entityTreeNode.MemberList)
                {
                    // The teacher is looked up by EntityId, and its Name is read right away, so
                    // each member id has to resolve to a teacher.
                    var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.EntityId);
                    var childNode = new TreeNode();
                    childNode.Text = teacher.Name;
                    // The tag stores the EnVCTeacher itself. Search, restore, button clicks and
                    // the timer all read it back to get AutoId and Name.
                    childNode.Tag = teacher;

                    node.Nodes.Add(childNode);
                }
            }

            // Returns the subtree, not yet attached to any TreeView, so the caller can add it and
            // clone it.
            return node;
        }

        /// <summary>
        /// The designer wires this handler to AfterCheck of all four trees, and sender tells which
        /// tree fired.
        /// </summary>
        private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The cast keeps the handler safe to call from anything that isn't a TreeView; such a
            // sender is ignored.
            var tree = sender as TreeView;
            if (tree == null) return;

            // AfterCheck also fires when code sets Checked. Those events come with
            // TreeViewAction.Unknown (0), so only checks made by mouse or keyboard get through
            // here. That is why the cascades in CheckChildren, CheckParent and sameNameTeacher
            // don't re-enter this handler.
            if (e.Action > 0)
            {
                // No other member of this class takes this lock. The cascade below runs inside it,
                // and the flag is set after it.
                lock (this)
                {
                    // Selecting the clicked node also moves the search start point in that tab to
                    // it.
                    tree.SelectedNode = e.Node;
                    // A group node pushes its new state down to every descendant before the
                    // ancestors are recomputed.
                    if (e.Node.Nodes.Count > 0)
                    {
                        this.CheckChildren(sender as TreeView, e.Node);
                    }
                    // Recomputes the ancestors of the clicked node. For a group, this runs after
                    // CheckChildren has already set all of its children.
                    this.CheckParent(e.Node);

                    //把所有不是子节点的节点改变状态，并且把不是选中节点的相同名称相同单位的节点加入
                    sameNameTeacher(sender as TreeView, e.Node);
                }

                // Dispatch is by the tree's Name. The flag tells the timer which tree's chosen
                // list to rebuild.
                if (tree.Name.Contains("tvTeacher1"))
                {
                    // Each branch returns at once, so only one flag is set per event.
                    this.isChange1 = true;
                    return;
                }
                if (tree.Name.Contains("tvTeacher2"))
                {
                    this.isChange2 = true;
                    return;
                }
                if (tree.Name.Contains("tvTeacher3"))
                {
                    this.isChange3 = true;
                    return;
                }
                // A tree whose name contains none of the four names sets no flag, and its check
                // never reaches a chosen list.
                if (tree.Name.Contains("tvTeacher4"))
                    this.isChange4 = true;
            }
        }


        /// <summary>
        /// Copies a teacher node's state to that teacher's other nodes in the same tree. Only the
        /// given tree is searched, so other tabs are never touched.
        /// </summary>
        private void sameNameTeacher(TreeView tree, TreeNode node)
        {
            // Group nodes have no teacher Tag, so for them the method does nothing.
            var teacher = node.Tag as EnVCTeacher;
            if (teacher != null)
            {
                // Mirrors the check state onto every other node for the same teacher (same AutoId)
                // in this tree. The node itself is excluded. These are programmatic changes, so
                // AfterCheck ignores them.
                var list = TreeViewHepler.GetNodes(tree, item => (item.Tag as EnVCTeacher)?.AutoId == teacher.AutoId && item != node).ToList();
                // The list is built in full before any node changes, so setting Checked can't
                // disturb the search.
                if (list != null)
                    foreach(var item in list)
                    {
                        // Only the nodes' own states change here. Their parents are not recomputed
                        // by this call.
                        item.Checked = node.Checked;
                    }
            }
         }


        /// <summary>
        /// Replaces all buttons in chooseControl with one per teacher. type (1 to 4) selects which
        /// tree a button's click unchecks; any other value leaves the button without a click
        /// handler.
        /// </summary>
        private void chooseComplete(IEnumerable<EnVCTeacher> teachers, NoticeControl chooseControl, int type)
        {
            // The old buttons are cleared first, so the list always shows exactly the set passed
            // in, never a mix of old and new.
            chooseControl.Clear();
            var controls = new List<Control>();
            foreach (var teacher in teachers)
            {
                // The button carries the teacher in Tag. GetRule reads that Tag when building the
                // rule, and the click handlers read it when unchecking.
                var btn = new Button();
                btn.Text = teacher.Name;
                btn.Tag = teacher;
                // Every button takes the name of its list control, so buttons can't be told apart
                // by Name.
                btn.Name = chooseControl.Name;
                // 35 matches the ItemHeight set on each NoticeControl in the designer.
                btn.Height = 35;

                // Each type picks the click handler that unchecks its own tree, so a button in tab
                // 2 unchecks nodes in tvTeacher2 only.
                if (type == 1)
                    btn.Click += chooseItemClick;
                else if (type == 2)
                    btn.Click += chooseItemClick2;
                else if (type == 3)
                    btn.Click += chooseItemClick3;
                else if (type == 4)
                    btn.Click += chooseItemClick4;

                controls.Add(btn);
            }
            // Assigning Items installs the new buttons in the control.
            chooseControl.Items = controls;
        }

        /// <summary>
        /// A teacher may appear under several groups, so every matching node is unchecked and its
        /// parents refreshed. These unchecks don't pass through AfterCheck, so the button is
        /// removed from the list here directly.
        /// </summary>
        private void chooseItemClick(object sender, EventArgs e)
        {
            // Handler for buttons in tvChooseList1. Clicking a teacher removes it from the
            // selection in both the list and tvTeacher1.
            var btn = sender as Button;
            // A button without an EnVCTeacher tag is ignored, and nothing in the tree or list
            // changes.
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;

            // Gathers every node of tvTeacher1, including those inside collapsed groups.
            var nodes = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
            // Matched by AutoId, not by reference, so every node that shows this teacher is found.
            var node = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();

            if (node != null && node.Count > 0)
            {
                foreach (var item in node)
                {
                    // This uncheck is programmatic, so AfterCheck doesn't react and no isChange1
                    // is set.
                    item.Checked = false;

                    // A group that had all its teachers checked becomes unchecked once this
                    // teacher is removed.
                    CheckParent(item);
                }
            }

            // Only this button is removed. The list stays in step with the tree without waiting
            // for a timer rebuild.
            tvChooseList1.RemoveItems(btn);

        }
        /// <summary>
        /// Same as chooseItemClick, for tvTeacher2 and tvChooseList2.
        /// </summary>
        private void chooseItemClick2(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;

            var nodes = TreeViewHepler.GetAllNodes(tvTeacher2.Nodes);
            var node = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();

            if (node != null && node.Count > 0)
            {
                foreach (var item in node)
                {
                    item.Checked = false;

                    CheckParent(item);
                }
            }

            tvChooseList2.RemoveItems(btn);

        }
        /// <summary>
        /// Same as chooseItemClick, for tvTeacher3 and tvChooseList3.
        /// </summary>
        private void chooseItemClick3(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;

            var nodes = TreeViewHepler.GetAllNodes(tvTeacher3.Nodes);
            var node = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();

            if (node != null && node.Count > 0)
            {
                foreach (var item in node)
                {
                    item.Checked = false;

                    CheckParent(item);
                }
            }

            tvChooseList3.RemoveItems(btn);
        }

        /// <summary>
        /// Same as chooseItemClick, for tvTeacher4 and tvChooseList4.
        /// </summary>
        private void chooseItemClick4(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;

            var nodes = TreeViewHepler.GetAllNodes(tvTeacher4.Nodes);
            var node = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();

            if (node != null && node.Count > 0)
            {
                foreach (var item in node)
                {
                    item.Checked = false;

                    CheckParent(item);
                }
            }

            tvChooseList4.RemoveItems(btn);
        }

        /// <summary>
        /// Pushes the root's state down recursively. Each visited node is also mirrored to that
        /// teacher's other occurrences. sameNameTeacher does nothing for group nodes, which have no
        /// teacher Tag.
        /// </summary>
        private void CheckChildren(TreeView tree, TreeNode rootNode)
        {
            // Depth-first: a child's whole subtree is set before that child is mirrored, and then
            // the loop moves on to the next sibling.
            foreach (TreeNode node in rootNode.Nodes)
            {
                // Programmatic, so AfterCheck doesn't react and this recursion is the only
                // cascade.
                node.Checked = rootNode.Checked;
                if (node.Nodes.Count > 0)
                {
                    // Recursion depth equals the group depth below rootNode.
                    this.CheckChildren(tree, node);
                }
                // Mirroring a teacher here can change nodes in other groups. Those nodes' parents
                // are not recomputed by this call.
                this.sameNameTeacher(tree, node);
            }
        }

        /// <summary>
        /// A parent is checked only when all of its children are checked. For example, 3 children
        /// with 2 checked leaves the parent unchecked. The check then walks upward so every
        /// ancestor is recomputed, up to the root.
        /// </summary>
        private void CheckParent(TreeNode childNode)
        {
            // The root has no parent, so the climb stops there.
            if (childNode.Parent != null)
            {
                // Counts only direct children, not deeper descendants. Each child's state is
                // trusted to be correct already.
                var count = 0;
                foreach (TreeNode item in childNode.Parent.Nodes)
                    if (item.Checked) count++;

                // For example, a group of 2 whose children are both checked becomes checked. If
                // either is unchecked, the group becomes unchecked.
                childNode.Parent.Checked = childNode.Parent.Nodes.Count == count;
                // Recurses one level up, so the change spreads to the root in one call.
                this.CheckParent(childNode.Parent);
            }
        }

        /// <summary>
        /// The designer wires all four Cancel buttons here.
        /// </summary>
        private void btnCancel1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Closes with OK only after a successful save. A failed validation or save leaves the
        /// dialog open.
        /// </summary>
        private void btnOk1_Click(object sender, EventArgs e)
        {
            // Builds the rule from tab 1's chosen list and part-of-day combos.
            var rule = this.GetRule(TeacherSpecialRuleType.教师每天限制);

            // An empty chosen list stops the save. The tree may still show checks that the timer
            // has not yet turned into buttons.
            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }

            // Each limit is 0 when not chosen, so a zero sum means no limit at all was picked.
            if (rule.Times + rule.Times2 + rule.TimesAllDay +rule.TimesNight == 0)
            {
                ExUI.ShowErrInfo("限制次数数值不能为空...");
                return;
            }

            // On failure, Save has already shown the engine's message. DialogResult is left
            // unchanged, so the dialog stays open.
            if (Save(rule))
                this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// OK for the per-period tab. It checks teachers, period and count in that order, and only
        /// the first failure is reported.
        /// </summary>
        private void btnOk2_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师时段限制);

            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }

            // -1 is GetRule's marker for an empty cbTimeValue.
            if (rule.TimeValue == -1)
            {
                ExUI.ShowErrInfo("时间节数不能为空...");
                return;
            }

            // 0 comes from an empty cbNumberTime, because its entries start at 1.
            if (rule.Times == 0)
            {
                ExUI.ShowErrInfo("限制次数数值不能为空...");
                return;
            }

            if (Save(rule))
                this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// OK for tab 3. It checks only the number of teachers, because this type has no limit
        /// combos.
        /// </summary>
        private void btnOk3_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师互斥限制);
            // Linked lessons need at least two teachers.
            if (rule.ExTeacherIds.Count() < 2)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }
            // As with the other OK buttons, a failed save keeps the dialog open.
            if (Save(rule))
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns true only when the engine accepted the rule. Only then is the solution marked
        /// modified, persisted and synchronised. On failure the engine's message is shown and false
        /// keeps the dialog open.
        /// </summary>
        private bool Save(EnVCTeacherSpecialRule rule)
        {
            // Add and modify both return KeyText<bool>: Key is the success flag and Text is the
            // message shown on failure.
            KeyText<bool> rslt;
            // Edit mode is decided only by OldRule, not by which button was used.
            if (this.OldRule != null)
            {
                // Reusing the old AutoId makes Modify replace the existing record instead of
                // adding a second rule.
                rule.AutoId = this.OldRule.AutoId;
                // The edited rule is passed whole, and the engine result decides what happens
                // next.
                rslt = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyTeacherSoecialRule(rule);
            }
            else
                rslt = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddTeacherSpecialRule(rule);

            // Nothing below changes unless the engine accepted the rule.
            if (rslt.Key)
            {
                // Marks the solution as changed before it is written back.
                VC4WinFmApp.SolutionEngine.Solution.SpecialModify = true;
                // Writes the engine's current solution, now holding the new or changed rule,
                // through SolutionMng.
                VC4WinFmApp.SolutionMng.UpdateSolution(VC4WinFmApp.SolutionEngine.Solution);
                // Runs last, after the solution has been updated.
                VC4WinFmApp.TrySynchronizationClientModule();

                return true;
            }
            else
            {
                // The engine's message goes to the user unchanged.
                ExUI.ShowErrInfo(rslt.Text);

                return false;
            }
        }

        /// <summary>
        /// Builds a new rule for the given type from the chosen-list buttons and the combos.
        /// Returns null for a type outside the four, and every caller passes one of the four.
        /// </summary>
        private EnVCTeacherSpecialRule GetRule(TeacherSpecialRuleType type)
        {
            switch (type)
            {
                case TeacherSpecialRuleType.教师每天限制:
                    // Teachers come from the chosen-list buttons, not the tree, so they match what
                    // the user sees on the right. Buttons without a teacher Tag are skipped.
                    var teachers1 = this.tvChooseList1.Items.Select(item => item.Tag as EnVCTeacher).ToList();
                    // Null tags are dropped, so a button without an EnVCTeacher adds no id.
                    // Duplicates don't arise, because the timer already made the list distinct.
                    var teacherIds1 = teachers1.Where(item => item != null).Select(item => item.AutoId).ToList();

                    // The casts return null when nothing is selected, and that null becomes a
                    // limit of 0 below.
                    ComboboxItem boboItem = this.cbNumberForenoon.SelectedItem as ComboboxItem;
                    ComboboxItem boboItem2 = this.cbNumberAfternoon.SelectedItem as ComboboxItem;

                    // An empty combo maps to 0, which means no limit for that part of the day. The
                    // callers reject the rule only when all four are 0.
                    var times1 = boboItem == null ? 0 : (long)boboItem.Value;
                    // The afternoon limit goes into Times2 and the forenoon limit into Times.
                    // InitOldData relies on the same pairing.
                    var times2 = boboItem2 == null ? 0 : (long)boboItem2.Value;

                    ComboboxItem boboItem3 = this.cbNumberAllDay.SelectedItem as ComboboxItem;
                    ComboboxItem boboItem4 = this.cbNumberNight.SelectedItem as ComboboxItem;

                    // All-day and night limits get their own fields: TimesAllDay and TimesNight.
                    var timesAllDay = boboItem3 == null ? 0 : (long)boboItem3.Value;
                    var timesNight = boboItem4 == null ? 0 : (long)boboItem4.Value;

                    // Description lists only the nonzero limits, in the order all-day, night,
                    // forenoon, afternoon. For example, all-day 3 and forenoon 2 give "全天 3次,上午
                    // 2次". If all-day is the only limit, "全天 3次," loses its trailing comma through
                    // Trim.
                    EnVCTeacherSpecialRule rule1 = new EnVCTeacherSpecialRule
                    {
                        Type = TeacherSpecialRuleType.教师每天限制,
                        ExTeacherIds = teacherIds1,
                        Times = times1,
                        Times2 = times2,
                        TimesAllDay = timesAllDay,
                        TimesNight= timesNight,
                        TimeValue = 0,
                        Description = $"{(timesAllDay>0 ? $"全天 {timesAllDay}次,":"")}{(timesNight>0 ? $"晚上 {timesNight}次":"")}{(times1>0 ? $"上午 {times1}次":"")}{(times2>0 ? $"下午 {times2}次":"")}".Trim(','),
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };

                    // TimeValue is 0 for this type, because a per-day rule doesn't refer to one
                    // period.
                    return rule1;

                case TeacherSpecialRuleType.教师时段限制:
                    // Tab 2 takes its teachers the same way, with null tags dropped.
                    var teachers2 = this.tvChooseList2.Items.Select(item => item.Tag as EnVCTeacher).ToList();
                    var teacherIds2 = teachers2.Where(item => item != null).Select(item => item.AutoId).ToList();

                    ComboboxItem boboItem5 = this.cbNumberTime.SelectedItem as ComboboxItem;
                    // An empty day-count combo gives 0, which the callers reject.
                    var times = boboItem5 == null ? 0L : boboItem5.Value;

                    ComboboxItem boboItem6 = this.cbTimeValue.SelectedItem as ComboboxItem;
                    // -1 marks "no period chosen". The callers test for it before saving. 0 can't
                    // serve here, because 0 is never a valid packed section and period value.
                    var timevalue = boboItem6 == null ? -1L : boboItem6.Value;

                    // The description is the period combo's displayed text plus the count. For
                    // example, a section-and-period label, a space, then "3次" for a count of 3.
                    EnVCTeacherSpecialRule rule2 = new EnVCTeacherSpecialRule
                    {
                        Type = TeacherSpecialRuleType.教师时段限制,
                        ExTeacherIds = teacherIds2,
                        Times = (long)times,
                        TimeValue = (long)timevalue,
                        Description = cbTimeValue.Text + " " + times + "次",
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };

                    return rule2;

                // Only teachers are stored for this type. The description is a fixed text, and
                // Times, Times2 and TimeValue are left unset.
                case TeacherSpecialRuleType.教师互斥限制:
                    EnVCTeacherSpecialRule rule3 = new EnVCTeacherSpecialRule
                    {
                        Description = "不支持排序",
                        ExTeacherIds = (from item in tvChooseList3.Items.Select(item => item.Tag as EnVCTeacher)
                                        select item.AutoId).ToList(),
                        Type = TeacherSpecialRuleType.教师互斥限制,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };

                    return rule3;
                // Also teachers only, with its own fixed description.
                case TeacherSpecialRuleType.教师特殊限制:
                    return new EnVCTeacherSpecialRule
                    {
                        Description = "包含一次，则认为包含全部.",
                        ExTeacherIds = (from item in tvChooseList4.Items.Select(item => item.Tag as EnVCTeacher)
                                        select item.AutoId).ToList(),
                        Type = TeacherSpecialRuleType.教师特殊限制,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };

                // Falls through to the null return below.
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Shared by all four clear links. The save-and-add handlers also call it directly, passing
        /// the matching link as sender.
        /// </summary>
        private void linkClear1_Click(object sender, EventArgs e)
        {
            // A sender that isn't a LinkLabel does nothing, so a null sender clears nothing.
            if (sender is LinkLabel)
            {
                var link = sender as LinkLabel;
                // Dispatches on the link's Name. The else branch serves linkClear4 and any other
                // name.
                if (link.Name.Contains("linkClear1"))
                {
                    // The list is emptied directly. The unchecks that follow are programmatic, set
                    // no flag, and so don't make the timer rebuild the list.
                    tvChooseList1.Clear();

                    var nodes = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
                    // Every node, groups included, is unchecked, so no group is left showing as
                    // checked.
                    foreach (var node in nodes)
                        node.Checked = false;
                }
                else if (link.Name.Contains("linkClear2"))
                {
                    // Same reset for tab 2.
                    tvChooseList2.Clear();
                    var nodes = TreeViewHepler.GetAllNodes(tvTeacher2.Nodes);
                    foreach (var node in nodes)
                        node.Checked = false;
                }
                else if (link.Name.Contains("linkClear3"))
                {
                    // Same reset for tab 3.
                    tvChooseList3.Clear();
                    var nodes = TreeViewHepler.GetAllNodes(tvTeacher3.Nodes);
                    foreach (var node in nodes)
                        node.Checked = false;
                }
                else
                {
                    // Same reset for tab 4.
                    tvChooseList4.Clear();

                    var nodes = TreeViewHepler.GetAllNodes(tvTeacher4.Nodes);
                    foreach (var node in nodes)
                        node.Checked = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the chosen-teacher list from the checked nodes of one tree, clearing that
        /// tree's flag. A single check cascades into many node changes, so polling a flag rebuilds
        /// the buttons once per tick instead of once per node.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Every set flag is cleared, but tree ends as the highest-numbered flagged tree, so
            // only that tree is rebuilt in this tick.
            TreeView tree = null;
            if (isChange1)
            {
                tree = this.tvTeacher1;
                isChange1 = false;
            }
            if (isChange2)
            {
                tree = this.tvTeacher2;
                isChange2 = false;
            }
            if (isChange3)
            {
                tree = this.tvTeacher3;
                isChange3 = false;
            }
            if (isChange4)
            {
                tree = this.tvTeacher4;
                isChange4 = false;
            }

            // With no flag set, the tick returns at once, so idle polling does no work.
            if (tree == null) return;

            // Collects every node of the tree, including those in collapsed groups.
            var nodes = TreeViewHepler.GetAllNodes(tree.Nodes);
            // A teacher can sit under several group nodes, so duplicates are dropped by AutoId.
            // Otherwise one teacher would show up as several buttons and several ids in the rule.
            var tuserList = (nodes.Where(item => item.Tag is EnVCTeacher && item.Checked)).Select(item => item.Tag as EnVCTeacher).Distinct(item => item.AutoId);

            // The tree's Name picks the matching list and the handler number passed to
            // chooseComplete.
            if (tree.Name.Contains("tvTeacher1"))
            {
                this.chooseComplete(tuserList, tvChooseList1, 1);
                return;
            }
            if (tree.Name.Contains("tvTeacher2"))
            {
                this.chooseComplete(tuserList, tvChooseList2, 2);
                return;
            }
            if (tree.Name.Contains("tvTeacher3"))
            {
                this.chooseComplete(tuserList, tvChooseList3, 3);
                return;
            }
            if (tree.Name.Contains("tvTeacher4"))
                this.chooseComplete(tuserList, tvChooseList4, 4);
        }

        /// <summary>
        /// Searches from the selected node, inclusive, in pre-order. A node matches on a
        /// case-insensitive substring or through HzPyConvert when it is set. There is no
        /// wrap-around; with no match the selection is cleared. Empty or blank text leaves the tree
        /// unchanged.
        /// </summary>
        private void txtName1_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, and also from btnSeach1_Click with null arguments, which it
            // never reads.
            var text = txtName1.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                // The typed text is lowercased here and each node's text is lowercased below, so
                // the Contains test ignores case.
                text = text.ToLower();
                // Starts at the current selection. A match that is already selected is found
                // again, which is why the search button steps forward first.
                TreeNode node = this.tvTeacher1.SelectedNode;
                // With nothing selected, the search starts at the first root. An empty tree leaves
                // node null and nothing happens.
                if (node == null)
                    node = this.tvTeacher1.Nodes.Count == 0 ? null : this.tvTeacher1.Nodes[0];
                if (node != null)
                {
                    do
                    {
                        var mtext = node.Text;
                        // When HzPyConvert is set, its IsKnowTheHz gives the node text a second
                        // chance to match the typed text.
                        if (mtext.ToLower().Contains(text) ||
                            VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(mtext, text, 1))
                        {
                            // Selecting the match moves the owner-drawn highlight to it.
                            this.tvTeacher1.SelectedNode = node;//激发search事件

                            return;
                        }
                        else
                            node = this.getNextNode(node);
                    } while (node != null);

                    // Clearing the selection means the next keystroke starts again from the first
                    // root.
                    this.tvTeacher1.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Same search as txtName1_TextChanged, for tvTeacher2.
        /// </summary>
        private void txtName2_TextChanged(object sender, EventArgs e)
        {
            var text = txtName2.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.ToLower();
                TreeNode node = this.tvTeacher2.SelectedNode;
                if (node == null)
                    node = this.tvTeacher2.Nodes.Count == 0 ? null : this.tvTeacher2.Nodes[0];
                if (node != null)
                {
                    do
                    {
                        var mtext = node.Text;
                        if (mtext.ToLower().Contains(text) ||
                            VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(mtext, text, 1))
                        {
                            this.tvTeacher2.SelectedNode = node;//激发search事件

                            return;
                        }
                        else
                            node = this.getNextNode(node);
                    } while (node != null);

                    this.tvTeacher2.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Same search as txtName1_TextChanged, for tvTeacher3.
        /// </summary>
        private void txtName3_TextChanged(object sender, EventArgs e)
        {
            var text = txtName3.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.ToLower();
                TreeNode node = this.tvTeacher3.SelectedNode;
                if (node == null)
                    node = this.tvTeacher3.Nodes.Count == 0 ? null : this.tvTeacher3.Nodes[0];
                if (node != null)
                {
                    do
                    {
                        var mtext = node.Text;
                        if (mtext.ToLower().Contains(text) ||
                            VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(mtext, text, 1))
                        {
                            this.tvTeacher3.SelectedNode = node;//激发search事件

                            return;
                        }
                        else
                            node = this.getNextNode(node);
                    } while (node != null);

                    this.tvTeacher3.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Steps past the current match first, so searching again finds the next match and not the
        /// same node. At the end of the tree it restarts from the first root. The text search then
        /// runs from that node forward.
        /// </summary>
        private void btnSeach1_Click(object sender, EventArgs e)
        {
            // Steps to the next node for tab 1's repeated search.
            TreeNode tnCur = this.tvTeacher1.SelectedNode;

            if (tnCur != null)
                tnCur = this.getNextNode(tnCur);

            if (tnCur == null)
                tnCur = this.tvTeacher1.Nodes.Count == 0 ? null : this.tvTeacher1.Nodes[0];

            if (tnCur != null)
            {
                // The node selected here is where the search starts. If it already matches, it
                // stays selected.
                this.tvTeacher1.SelectedNode = tnCur;
                // Reuses the typed-text search. The null sender and args are never read by it.
                txtName1_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Same as btnSeach1_Click, for tab 2.
        /// </summary>
        private void btnSeach2_Click(object sender, EventArgs e)
        {
            TreeNode tnCur = this.tvTeacher2.SelectedNode;

            if (tnCur != null)
                tnCur = this.getNextNode(tnCur);

            if (tnCur == null)
                tnCur = this.tvTeacher2.Nodes.Count == 0 ? null : this.tvTeacher2.Nodes[0];

            if (tnCur != null)
            {
                this.tvTeacher2.SelectedNode = tnCur;
                txtName2_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Same as btnSeach1_Click, for tab 3.
        /// </summary>
        private void btnSeach3_Click(object sender, EventArgs e)
        {
            TreeNode tnCur = this.tvTeacher3.SelectedNode;

            if (tnCur != null)
                tnCur = this.getNextNode(tnCur);

            if (tnCur == null)
                tnCur = this.tvTeacher3.Nodes.Count == 0 ? null : this.tvTeacher3.Nodes[0];

            if (tnCur != null)
            {
                this.tvTeacher3.SelectedNode = tnCur;
                txtName3_TextChanged(null, null);
            }
        }


        /// <summary>
        /// Walks the tree in pre-order: first child, else next sibling, else the next sibling of
        /// the nearest ancestor that has one. Returns null after the last node. Collapsed nodes are
        /// visited too, since it walks Nodes and not visibility.
        /// </summary>
        private TreeNode getNextNode(TreeNode treeNode)
        {
            // A node with children goes down to its first child before any sibling, so groups are
            // searched before the nodes after them.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                return treeNode.Nodes[0];
            else if (treeNode.NextNode != null)
                return treeNode.NextNode;
            else
            {
                // With no child and no next sibling, it climbs until an ancestor has a next
                // sibling. Reaching a root with none means the walk is over.
                treeNode = treeNode.Parent;

                while (treeNode != null)
                {
                    if (treeNode.NextNode != null)
                        return treeNode.NextNode;

                    treeNode = treeNode.Parent;
                }

                return null;
            }
        }

        /// <summary>
        /// Owner-draws only the selected node, as white on dark blue. All other nodes use default
        /// drawing. With HideSelection off, the search result stays highlighted while the text box
        /// has focus.
        /// </summary>
        private void tvTeacher1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Paints the node's area white first, so an earlier highlight doesn't stay behind when
            // the node is drawn again.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            // Selected nodes get the dark blue fill and white text drawn here. Every other state
            // falls back to default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                // Draws the text with the tree's font inside e.Bounds, over the blue background
                // filled just above.
                e.Graphics.DrawString(e.Node.Text, this.tvTeacher1.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        /// <summary>
        /// Same drawing as tvTeacher1_DrawNode, for tab 2.
        /// </summary>
        private void tvTeacher2_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, this.tvTeacher2.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        /// <summary>
        /// Same layout for tab 3: white clear, then a blue highlight for the selected node.
        /// </summary>
        private void tvTeacher3_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, this.tvTeacher2.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        /// <summary>
        /// Same layout for tab 4: white clear, then a blue highlight for the selected node.
        /// </summary>
        private void tvTeacher4_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, this.tvTeacher2.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Saves, then refreshes the parent list through form. The dialog stays open for the next
        /// rule, so form must be set before this button is used.
        /// </summary>
        private void btnSaveAdd_Click(object sender, EventArgs e)
        {
            // Uses the same checks as btnOk1_Click. The only difference is what happens after a
            // successful save.
            var rule = this.GetRule(TeacherSpecialRuleType.教师每天限制);

            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }

            if (rule.Times + rule.Times2 + rule.TimesAllDay + rule.TimesNight == 0)
            {
                ExUI.ShowErrInfo("限制次数数值不能为空...");
                return;
            }

            if (Save(rule))
            {
                // Clears tab 1's list and tree so the next rule starts empty. The link is passed
                // as sender because linkClear1_Click picks its tab by the sender's Name.
                linkClear1_Click(linkClear1, null);
                // Refreshes the list form that opened this dialog. Calling it needs form to be
                // non-null.
                form.LoadData();
            }
        }
        /// <summary>
        /// Save-and-add for tab 2, with btnOk2_Click's three checks in the same order.
        /// </summary>
        private void btnSaveAdd2_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师时段限制);

            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }

            if (rule.TimeValue == -1)
            {
                ExUI.ShowErrInfo("时间节数不能为空...");
                return;
            }

            if (rule.Times == 0)
            {
                ExUI.ShowErrInfo("限制次数数值不能为空...");
                return;
            }

            if (Save(rule))
            {
                // Passing linkClear2 makes the shared handler clear tab 2.
                linkClear1_Click(linkClear2, null);
                form.LoadData();
            }
        }
        /// <summary>
        /// Save-and-add for tab 3, which needs at least two teachers.
        /// </summary>
        private void btnSaveAdd3_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师互斥限制);
            if (rule.ExTeacherIds.Count() < 2)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }
            if (Save(rule))
            {
                // Passing linkClear3 clears tab 3 before the list form is refreshed.
                linkClear1_Click(linkClear3, null);
                form.LoadData();
            }
        }

        /// <summary>
        /// Same stepping as btnSeach1_Click, for tab 4. The search itself goes through
        /// txtName4_TextChanged to namechange.
        /// </summary>
        private void btnSeach4_Click(object sender, EventArgs e)
        {
            TreeNode tnCur = this.tvTeacher4.SelectedNode;

            if (tnCur != null)
                tnCur = this.getNextNode(tnCur);

            if (tnCur == null)
                tnCur = this.tvTeacher4.Nodes.Count == 0 ? null : this.tvTeacher4.Nodes[0];

            if (tnCur != null)
            {
                this.tvTeacher4.SelectedNode = tnCur;
                txtName4_TextChanged(null, null);
            }

        }

        /// <summary>
        /// Passes the trimmed text and tvTeacher4 to namechange, which does the search.
        /// </summary>
        private void txtName4_TextChanged(object sender, EventArgs e)
        {
            var text = txtName4.Text.Trim();
            // namechange trims its argument again, so spaces around the text don't change the
            // result.
            namechange(txtName4.Text.Trim(),tvTeacher4);
        }

        /// <summary>
        /// The same search as txtName1_TextChanged, taking the tree as a parameter; it serves the
        /// fourth tab.
        /// </summary>
        private void namechange(string txt,TreeView treeView)
        {
            // Empty or blank text returns without touching the selection.
            var text = txt.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.ToLower();
                TreeNode node = treeView.SelectedNode;
                if (node == null)
                    node = treeView.Nodes.Count == 0 ? null : treeView.Nodes[0];
                if (node != null)
                {
                    do
                    {
                        var mtext = node.Text;
                        if (mtext.ToLower().Contains(text) ||
                            VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(mtext, text, 1))
                        {
                            // Selecting the match moves the owner-drawn highlight in the given
                            // tree.
                            treeView.SelectedNode = node;//激发search事件

                            return;
                        }
                        else
                            node = this.getNextNode(node);
                    } while (node != null);

                    // With no match from the start node to the end, the selection is cleared. The
                    // next search then starts from the first root.
                    treeView.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Save-and-add for tab 4. It needs at least one teacher and has no limit combos to check.
        /// </summary>
        private void btnSaveAdd4_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师特殊限制);
            // A combination rule needs at least one teacher.
            if (rule.ExTeacherIds.Count() < 1)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }
            if (Save(rule))
            {
                // Passing linkClear4 clears tab 4, through the else branch of the shared handler.
                linkClear1_Click(linkClear4, null);
                form.LoadData();
            }
        }

        /// <summary>
        /// OK for tab 4, with the same teacher-count check as btnSaveAdd4_Click.
        /// </summary>
        private void btnOk4_Click(object sender, EventArgs e)
        {
            var rule = this.GetRule(TeacherSpecialRuleType.教师特殊限制);
            if (rule.ExTeacherIds.Count() < 1)
            {
                ExUI.ShowErrInfo("选择的教师为空...");
                return;
            }
            if (Save(rule))
                this.DialogResult = DialogResult.OK;
        }

        #region Designer

        /// <summary>
        /// Container for components that need disposal. timer1 is created with it, so disposing the
        /// form disposes the timer as well.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes the container, and with it timer1, only when called with disposing true. Then
        /// the base Form cleans up its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It also sets the wiring the rest of the class depends on: all
        /// four trees' AfterCheck go to MainTv_AfterCheck, all four links to linkClear1_Click, all
        /// four Cancel buttons to btnCancel1_Click, and timer1.Tick to timer1_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label19 = new System.Windows.Forms.Label();
            this.cbNumberNight = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnSeach1 = new System.Windows.Forms.Button();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear1 = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSaveAdd = new System.Windows.Forms.Button();
            this.btnCancel1 = new System.Windows.Forms.Button();
            this.btnOk1 = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbNumberAllDay = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbNumberAfternoon = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbNumberForenoon = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tvTeacher1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.label16 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnSeach2 = new System.Windows.Forms.Button();
            this.txtName2 = new System.Windows.Forms.TextBox();
            this.linkClear2 = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel2 = new System.Windows.Forms.Button();
            this.btnSaveAdd2 = new System.Windows.Forms.Button();
            this.btnOk2 = new System.Windows.Forms.Button();
            this.cbTimeValue = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbNumberTime = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tvTeacher2 = new TorsaRen.Pub.TreeViewEnhanced();
            this.tvChooseList2 = new View.ClientUI.NewControl.NoticeControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnSeach3 = new System.Windows.Forms.Button();
            this.txtName3 = new System.Windows.Forms.TextBox();
            this.linkClear3 = new System.Windows.Forms.LinkLabel();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tvTeacher3 = new TorsaRen.Pub.TreeViewEnhanced();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel3 = new System.Windows.Forms.Button();
            this.btnSaveAdd3 = new System.Windows.Forms.Button();
            this.btnOk3 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tvChooseList3 = new View.ClientUI.NewControl.NoticeControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btnSeach4 = new System.Windows.Forms.Button();
            this.txtName4 = new System.Windows.Forms.TextBox();
            this.linkClear4 = new System.Windows.Forms.LinkLabel();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tvTeacher4 = new TorsaRen.Pub.TreeViewEnhanced();
            this.label24 = new System.Windows.Forms.Label();
            this.tvChooseList4 = new View.ClientUI.NewControl.NoticeControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnCancel4 = new System.Windows.Forms.Button();
            this.btnOk4 = new System.Windows.Forms.Button();
            this.btnSaveAdd4 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.ItemSize = new System.Drawing.Size(200, 40);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(508, 478);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.cbNumberNight);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.btnSeach1);
            this.tabPage1.Controls.Add(this.txtName1);
            this.tabPage1.Controls.Add(this.tvChooseList1);
            this.tabPage1.Controls.Add(this.linkClear1);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.label18);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.cbNumberAllDay);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cbNumberAfternoon);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.cbNumberForenoon);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.tvTeacher1);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Location = new System.Drawing.Point(4, 44);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(500, 430);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "每天节数限制";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(407, 341);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(42, 21);
            this.label19.TabIndex = 17;
            this.label19.Text = "次";
            // 
            // cbNumberNight
            // 
            this.cbNumberNight.FormattingEnabled = true;
            this.cbNumberNight.Location = new System.Drawing.Point(362, 337);
            this.cbNumberNight.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberNight.Name = "cbNumberNight";
            this.cbNumberNight.Size = new System.Drawing.Size(44, 29);
            this.cbNumberNight.TabIndex = 16;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.label21.ForeColor = System.Drawing.Color.Red;
            this.label21.Location = new System.Drawing.Point(109, 344);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(116, 17);
            this.label21.TabIndex = 15;
            this.label21.Text = "不选择则不限制";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(234, 341);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(122, 21);
            this.label20.TabIndex = 15;
            this.label20.Text = "晚上最多上课：";
            // 
            // btnSeach1
            // 
            this.btnSeach1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach1.Location = new System.Drawing.Point(168, 8);
            this.btnSeach1.Name = "btnSeach1";
            this.btnSeach1.Size = new System.Drawing.Size(48, 24);
            this.btnSeach1.TabIndex = 13;
            this.btnSeach1.Text = "搜索";
            this.btnSeach1.UseVisualStyleBackColor = true;
            this.btnSeach1.Click += new System.EventHandler(this.btnSeach1_Click);
            // 
            // txtName1
            // 
            this.txtName1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName1.Location = new System.Drawing.Point(117, 8);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(49, 23);
            this.txtName1.TabIndex = 12;
            this.txtName1.TextChanged += new System.EventHandler(this.txtName1_TextChanged);
            // 
            // tvChooseList1
            // 
            this.tvChooseList1.AutoScroll = true;
            this.tvChooseList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList1.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList1.ItemHeight = 35;
            this.tvChooseList1.ItemPadding = 3;
            this.tvChooseList1.Items = null;
            this.tvChooseList1.Location = new System.Drawing.Point(252, 37);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(7, 9, 7, 9);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(197, 152);
            this.tvChooseList1.TabIndex = 11;
            // 
            // linkClear1
            // 
            this.linkClear1.AutoSize = true;
            this.linkClear1.Location = new System.Drawing.Point(407, 8);
            this.linkClear1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear1.Name = "linkClear1";
            this.linkClear1.Size = new System.Drawing.Size(42, 21);
            this.linkClear1.TabIndex = 10;
            this.linkClear1.TabStop = true;
            this.linkClear1.Text = "清空";
            this.linkClear1.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(251, 8);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 21);
            this.label10.TabIndex = 9;
            this.label10.Text = "已选教师：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 8);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 21);
            this.label9.TabIndex = 9;
            this.label9.Text = "选择教师：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnSaveAdd);
            this.panel3.Controls.Add(this.btnCancel1);
            this.panel3.Controls.Add(this.btnOk1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(2, 369);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(496, 59);
            this.panel3.TabIndex = 8;
            // 
            // btnSaveAdd
            // 
            this.btnSaveAdd.Location = new System.Drawing.Point(24, 11);
            this.btnSaveAdd.Margin = new System.Windows.Forms.Padding(2);
            this.btnSaveAdd.Name = "btnSaveAdd";
            this.btnSaveAdd.Size = new System.Drawing.Size(121, 38);
            this.btnSaveAdd.TabIndex = 8;
            this.btnSaveAdd.Text = "保存并新增";
            this.btnSaveAdd.UseVisualStyleBackColor = true;
            this.btnSaveAdd.Click += new System.EventHandler(this.btnSaveAdd_Click);
            // 
            // btnCancel1
            // 
            this.btnCancel1.Location = new System.Drawing.Point(331, 11);
            this.btnCancel1.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(89, 38);
            this.btnCancel1.TabIndex = 7;
            this.btnCancel1.Text = "取消";
            this.btnCancel1.UseVisualStyleBackColor = true;
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOk1
            // 
            this.btnOk1.Location = new System.Drawing.Point(192, 11);
            this.btnOk1.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk1.Name = "btnOk1";
            this.btnOk1.Size = new System.Drawing.Size(89, 38);
            this.btnOk1.TabIndex = 6;
            this.btnOk1.Text = "确定";
            this.btnOk1.UseVisualStyleBackColor = true;
            this.btnOk1.Click += new System.EventHandler(this.btnOk1_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(407, 307);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(42, 21);
            this.label18.TabIndex = 5;
            this.label18.Text = "次";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(407, 257);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(42, 21);
            this.label15.TabIndex = 5;
            this.label15.Text = "次";
            // 
            // cbNumberAllDay
            // 
            this.cbNumberAllDay.FormattingEnabled = true;
            this.cbNumberAllDay.Location = new System.Drawing.Point(362, 303);
            this.cbNumberAllDay.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberAllDay.Name = "cbNumberAllDay";
            this.cbNumberAllDay.Size = new System.Drawing.Size(44, 29);
            this.cbNumberAllDay.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(407, 220);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "次";
            // 
            // cbNumberAfternoon
            // 
            this.cbNumberAfternoon.FormattingEnabled = true;
            this.cbNumberAfternoon.Location = new System.Drawing.Point(362, 253);
            this.cbNumberAfternoon.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberAfternoon.Name = "cbNumberAfternoon";
            this.cbNumberAfternoon.Size = new System.Drawing.Size(44, 29);
            this.cbNumberAfternoon.TabIndex = 4;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(249, 307);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(106, 21);
            this.label17.TabIndex = 3;
            this.label17.Text = "全天最多：";
            // 
            // cbNumberForenoon
            // 
            this.cbNumberForenoon.FormattingEnabled = true;
            this.cbNumberForenoon.Location = new System.Drawing.Point(362, 216);
            this.cbNumberForenoon.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberForenoon.Name = "cbNumberForenoon";
            this.cbNumberForenoon.Size = new System.Drawing.Size(44, 29);
            this.cbNumberForenoon.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(249, 257);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 21);
            this.label7.TabIndex = 3;
            this.label7.Text = "下午最多：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(249, 220);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "上午最多：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(249, 193);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "限制条件：";
            // 
            // tvTeacher1
            // 
            this.tvTeacher1.CheckBoxes = true;
            this.tvTeacher1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher1.HideSelection = false;
            this.tvTeacher1.Location = new System.Drawing.Point(20, 37);
            this.tvTeacher1.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher1.Name = "tvTeacher1";
            this.tvTeacher1.Size = new System.Drawing.Size(195, 270);
            this.tvTeacher1.TabIndex = 2;
            this.tvTeacher1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label16.Location = new System.Drawing.Point(252, 280);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(197, 20);
            this.label16.TabIndex = 14;
            this.label16.Text = "或";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnSeach2);
            this.tabPage2.Controls.Add(this.txtName2);
            this.tabPage2.Controls.Add(this.linkClear2);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.cbTimeValue);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.cbNumberTime);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.tvTeacher2);
            this.tabPage2.Controls.Add(this.tvChooseList2);
            this.tabPage2.Location = new System.Drawing.Point(4, 44);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(500, 430);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "节次次数限制";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnSeach2
            // 
            this.btnSeach2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach2.Location = new System.Drawing.Point(174, 11);
            this.btnSeach2.Name = "btnSeach2";
            this.btnSeach2.Size = new System.Drawing.Size(48, 24);
            this.btnSeach2.TabIndex = 22;
            this.btnSeach2.Text = "搜索";
            this.btnSeach2.UseVisualStyleBackColor = true;
            this.btnSeach2.Click += new System.EventHandler(this.btnSeach2_Click);
            // 
            // txtName2
            // 
            this.txtName2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName2.Location = new System.Drawing.Point(123, 11);
            this.txtName2.Name = "txtName2";
            this.txtName2.Size = new System.Drawing.Size(49, 23);
            this.txtName2.TabIndex = 21;
            this.txtName2.TextChanged += new System.EventHandler(this.txtName2_TextChanged);
            // 
            // linkClear2
            // 
            this.linkClear2.AutoSize = true;
            this.linkClear2.Location = new System.Drawing.Point(408, 10);
            this.linkClear2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear2.Name = "linkClear2";
            this.linkClear2.Size = new System.Drawing.Size(42, 21);
            this.linkClear2.TabIndex = 20;
            this.linkClear2.TabStop = true;
            this.linkClear2.Text = "清空";
            this.linkClear2.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(253, 10);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 21);
            this.label11.TabIndex = 18;
            this.label11.Text = "已选教师：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(23, 10);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(106, 21);
            this.label12.TabIndex = 19;
            this.label12.Text = "选择教师：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel2);
            this.panel2.Controls.Add(this.btnSaveAdd2);
            this.panel2.Controls.Add(this.btnOk2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(2, 368);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(496, 60);
            this.panel2.TabIndex = 17;
            // 
            // btnCancel2
            // 
            this.btnCancel2.Location = new System.Drawing.Point(314, 17);
            this.btnCancel2.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.Size = new System.Drawing.Size(89, 38);
            this.btnCancel2.TabIndex = 15;
            this.btnCancel2.Text = "取消";
            this.btnCancel2.UseVisualStyleBackColor = true;
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnSaveAdd2
            // 
            this.btnSaveAdd2.Location = new System.Drawing.Point(25, 17);
            this.btnSaveAdd2.Margin = new System.Windows.Forms.Padding(2);
            this.btnSaveAdd2.Name = "btnSaveAdd2";
            this.btnSaveAdd2.Size = new System.Drawing.Size(121, 38);
            this.btnSaveAdd2.TabIndex = 14;
            this.btnSaveAdd2.Text = "保存并新增";
            this.btnSaveAdd2.UseVisualStyleBackColor = true;
            this.btnSaveAdd2.Click += new System.EventHandler(this.btnSaveAdd2_Click);
            // 
            // btnOk2
            // 
            this.btnOk2.Location = new System.Drawing.Point(181, 17);
            this.btnOk2.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk2.Name = "btnOk2";
            this.btnOk2.Size = new System.Drawing.Size(89, 38);
            this.btnOk2.TabIndex = 14;
            this.btnOk2.Text = "确定";
            this.btnOk2.UseVisualStyleBackColor = true;
            this.btnOk2.Click += new System.EventHandler(this.btnOk2_Click);
            // 
            // cbTimeValue
            // 
            this.cbTimeValue.FormattingEnabled = true;
            this.cbTimeValue.Location = new System.Drawing.Point(232, 247);
            this.cbTimeValue.Margin = new System.Windows.Forms.Padding(2);
            this.cbTimeValue.Name = "cbTimeValue";
            this.cbTimeValue.Size = new System.Drawing.Size(107, 29);
            this.cbTimeValue.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(459, 248);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 21);
            this.label4.TabIndex = 13;
            this.label4.Text = "天";
            // 
            // cbNumberTime
            // 
            this.cbNumberTime.FormattingEnabled = true;
            this.cbNumberTime.Location = new System.Drawing.Point(414, 246);
            this.cbNumberTime.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberTime.Name = "cbNumberTime";
            this.cbNumberTime.Size = new System.Drawing.Size(44, 29);
            this.cbNumberTime.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(340, 248);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = " ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(233, 213);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 21);
            this.label6.TabIndex = 11;
            this.label6.Text = "限制条件：";
            // 
            // tvTeacher2
            // 
            this.tvTeacher2.CheckBoxes = true;
            this.tvTeacher2.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher2.HideSelection = false;
            this.tvTeacher2.Location = new System.Drawing.Point(21, 42);
            this.tvTeacher2.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher2.Name = "tvTeacher2";
            this.tvTeacher2.Size = new System.Drawing.Size(195, 236);
            this.tvTeacher2.TabIndex = 9;
            this.tvTeacher2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher2.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher2_DrawNode);
            // 
            // tvChooseList2
            // 
            this.tvChooseList2.AutoScroll = true;
            this.tvChooseList2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList2.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList2.ItemHeight = 35;
            this.tvChooseList2.ItemPadding = 3;
            this.tvChooseList2.Items = null;
            this.tvChooseList2.Location = new System.Drawing.Point(253, 42);
            this.tvChooseList2.Margin = new System.Windows.Forms.Padding(4);
            this.tvChooseList2.Name = "tvChooseList2";
            this.tvChooseList2.Size = new System.Drawing.Size(197, 162);
            this.tvChooseList2.TabIndex = 8;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnSeach3);
            this.tabPage3.Controls.Add(this.txtName3);
            this.tabPage3.Controls.Add(this.linkClear3);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.tvTeacher3);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.tvChooseList3);
            this.tabPage3.Location = new System.Drawing.Point(4, 44);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage3.Size = new System.Drawing.Size(500, 430);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "教师联排";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnSeach3
            // 
            this.btnSeach3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach3.Location = new System.Drawing.Point(170, 9);
            this.btnSeach3.Name = "btnSeach3";
            this.btnSeach3.Size = new System.Drawing.Size(48, 24);
            this.btnSeach3.TabIndex = 27;
            this.btnSeach3.Text = "搜索";
            this.btnSeach3.UseVisualStyleBackColor = true;
            this.btnSeach3.Click += new System.EventHandler(this.btnSeach3_Click);
            // 
            // txtName3
            // 
            this.txtName3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName3.Location = new System.Drawing.Point(119, 9);
            this.txtName3.Name = "txtName3";
            this.txtName3.Size = new System.Drawing.Size(49, 23);
            this.txtName3.TabIndex = 26;
            this.txtName3.TextChanged += new System.EventHandler(this.txtName3_TextChanged);
            // 
            // linkClear3
            // 
            this.linkClear3.AutoSize = true;
            this.linkClear3.Location = new System.Drawing.Point(408, 8);
            this.linkClear3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear3.Name = "linkClear3";
            this.linkClear3.Size = new System.Drawing.Size(42, 21);
            this.linkClear3.TabIndex = 25;
            this.linkClear3.TabStop = true;
            this.linkClear3.Text = "清空";
            this.linkClear3.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(250, 8);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 21);
            this.label13.TabIndex = 23;
            this.label13.Text = "已选教师：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(22, 8);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(106, 21);
            this.label14.TabIndex = 24;
            this.label14.Text = "选择教师：";
            // 
            // tvTeacher3
            // 
            this.tvTeacher3.CheckBoxes = true;
            this.tvTeacher3.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher3.HideSelection = false;
            this.tvTeacher3.Location = new System.Drawing.Point(20, 40);
            this.tvTeacher3.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher3.Name = "tvTeacher3";
            this.tvTeacher3.Size = new System.Drawing.Size(195, 236);
            this.tvTeacher3.TabIndex = 22;
            this.tvTeacher3.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher3.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher3_DrawNode);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel3);
            this.panel1.Controls.Add(this.btnSaveAdd3);
            this.panel1.Controls.Add(this.btnOk3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(2, 365);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 63);
            this.panel1.TabIndex = 18;
            // 
            // btnCancel3
            // 
            this.btnCancel3.Location = new System.Drawing.Point(353, 20);
            this.btnCancel3.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel3.Name = "btnCancel3";
            this.btnCancel3.Size = new System.Drawing.Size(89, 38);
            this.btnCancel3.TabIndex = 17;
            this.btnCancel3.Text = "取消";
            this.btnCancel3.UseVisualStyleBackColor = true;
            this.btnCancel3.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnSaveAdd3
            // 
            this.btnSaveAdd3.Location = new System.Drawing.Point(18, 20);
            this.btnSaveAdd3.Margin = new System.Windows.Forms.Padding(2);
            this.btnSaveAdd3.Name = "btnSaveAdd3";
            this.btnSaveAdd3.Size = new System.Drawing.Size(129, 38);
            this.btnSaveAdd3.TabIndex = 16;
            this.btnSaveAdd3.Text = "保存并新增";
            this.btnSaveAdd3.UseVisualStyleBackColor = true;
            this.btnSaveAdd3.Click += new System.EventHandler(this.btnSaveAdd3_Click);
            // 
            // btnOk3
            // 
            this.btnOk3.Location = new System.Drawing.Point(206, 20);
            this.btnOk3.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk3.Name = "btnOk3";
            this.btnOk3.Size = new System.Drawing.Size(89, 38);
            this.btnOk3.TabIndex = 16;
            this.btnOk3.Text = "确定";
            this.btnOk3.UseVisualStyleBackColor = true;
            this.btnOk3.Click += new System.EventHandler(this.btnOk3_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(354, 254);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 21);
            this.label8.TabIndex = 3;
            this.label8.Text = "至少两位";
            // 
            // tvChooseList3
            // 
            this.tvChooseList3.AutoScroll = true;
            this.tvChooseList3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList3.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList3.ItemHeight = 35;
            this.tvChooseList3.ItemPadding = 3;
            this.tvChooseList3.Items = null;
            this.tvChooseList3.Location = new System.Drawing.Point(253, 40);
            this.tvChooseList3.Margin = new System.Windows.Forms.Padding(7);
            this.tvChooseList3.Name = "tvChooseList3";
            this.tvChooseList3.Size = new System.Drawing.Size(192, 209);
            this.tvChooseList3.TabIndex = 21;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.btnSeach4);
            this.tabPage4.Controls.Add(this.txtName4);
            this.tabPage4.Controls.Add(this.linkClear4);
            this.tabPage4.Controls.Add(this.label22);
            this.tabPage4.Controls.Add(this.label23);
            this.tabPage4.Controls.Add(this.tvTeacher4);
            this.tabPage4.Controls.Add(this.label24);
            this.tabPage4.Controls.Add(this.tvChooseList4);
            this.tabPage4.Controls.Add(this.panel4);
            this.tabPage4.Location = new System.Drawing.Point(4, 44);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(500, 430);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "教师组合";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // btnSeach4
            // 
            this.btnSeach4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach4.Location = new System.Drawing.Point(171, 10);
            this.btnSeach4.Name = "btnSeach4";
            this.btnSeach4.Size = new System.Drawing.Size(48, 24);
            this.btnSeach4.TabIndex = 48;
            this.btnSeach4.Text = "搜索";
            this.btnSeach4.UseVisualStyleBackColor = true;
            this.btnSeach4.Click += new System.EventHandler(this.btnSeach4_Click);
            // 
            // txtName4
            // 
            this.txtName4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName4.Location = new System.Drawing.Point(120, 10);
            this.txtName4.Name = "txtName4";
            this.txtName4.Size = new System.Drawing.Size(49, 23);
            this.txtName4.TabIndex = 47;
            this.txtName4.TextChanged += new System.EventHandler(this.txtName4_TextChanged);
            // 
            // linkClear4
            // 
            this.linkClear4.AutoSize = true;
            this.linkClear4.Location = new System.Drawing.Point(416, 4);
            this.linkClear4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear4.Name = "linkClear4";
            this.linkClear4.Size = new System.Drawing.Size(42, 21);
            this.linkClear4.TabIndex = 46;
            this.linkClear4.TabStop = true;
            this.linkClear4.Text = "清空";
            this.linkClear4.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(251, 9);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(90, 21);
            this.label22.TabIndex = 44;
            this.label22.Text = "已选教师：";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(23, 9);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(106, 21);
            this.label23.TabIndex = 45;
            this.label23.Text = "选择教师：";
            // 
            // tvTeacher4
            // 
            this.tvTeacher4.CheckBoxes = true;
            this.tvTeacher4.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher4.HideSelection = false;
            this.tvTeacher4.Location = new System.Drawing.Point(21, 41);
            this.tvTeacher4.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher4.Name = "tvTeacher4";
            this.tvTeacher4.Size = new System.Drawing.Size(195, 236);
            this.tvTeacher4.TabIndex = 43;
            this.tvTeacher4.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher4.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher4_DrawNode);
            // 
            // label24
            // 
            this.label24.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.label24.Location = new System.Drawing.Point(23, 289);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(428, 47);
            this.label24.TabIndex = 42;
            this.label24.Text = "说明：所选教师中任一教师被安排，则认为所选教师全部被安排。";
            // 
            // tvChooseList4
            // 
            this.tvChooseList4.AutoScroll = true;
            this.tvChooseList4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList4.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList4.ItemHeight = 35;
            this.tvChooseList4.ItemPadding = 3;
            this.tvChooseList4.Items = null;
            this.tvChooseList4.Location = new System.Drawing.Point(267, 41);
            this.tvChooseList4.Margin = new System.Windows.Forms.Padding(20, 21, 20, 21);
            this.tvChooseList4.Name = "tvChooseList4";
            this.tvChooseList4.Size = new System.Drawing.Size(191, 236);
            this.tvChooseList4.TabIndex = 41;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnSaveAdd4);
            this.panel4.Controls.Add(this.btnCancel4);
            this.panel4.Controls.Add(this.btnOk4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(3, 364);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(494, 63);
            this.panel4.TabIndex = 40;
            // 
            // btnCancel4
            // 
            this.btnCancel4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel4.Location = new System.Drawing.Point(352, 21);
            this.btnCancel4.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel4.Name = "btnCancel4";
            this.btnCancel4.Size = new System.Drawing.Size(89, 38);
            this.btnCancel4.TabIndex = 17;
            this.btnCancel4.Text = "取消";
            this.btnCancel4.UseVisualStyleBackColor = true;
            this.btnCancel4.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOk4
            // 
            this.btnOk4.Location = new System.Drawing.Point(205, 21);
            this.btnOk4.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk4.Name = "btnOk4";
            this.btnOk4.Size = new System.Drawing.Size(89, 38);
            this.btnOk4.TabIndex = 16;
            this.btnOk4.Text = "确定";
            this.btnOk4.UseVisualStyleBackColor = true;
            this.btnOk4.Click += new System.EventHandler(this.btnOk4_Click);
            // 
            // btnSaveAdd4
            // 
            this.btnSaveAdd4.Location = new System.Drawing.Point(17, 21);
            this.btnSaveAdd4.Margin = new System.Windows.Forms.Padding(2);
            this.btnSaveAdd4.Name = "btnSaveAdd4";
            this.btnSaveAdd4.Size = new System.Drawing.Size(129, 38);
            this.btnSaveAdd4.TabIndex = 18;
            this.btnSaveAdd4.Text = "保存并新增";
            this.btnSaveAdd4.UseVisualStyleBackColor = true;
            this.btnSaveAdd4.Click += new System.EventHandler(this.btnSaveAdd4_Click);
            // 
            // TeacherSpecialRuleDetailsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(508, 478);
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TeacherSpecialRuleDetailsFm";
            this.Text = "教师特殊规则";
            this.Load += new System.EventHandler(this.TeacherSpecialRuleDetailsFm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the four tabs in order. Load removes pages by index from this control when
        /// editing.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private Button btnCancel1;
        private Button btnOk1;
        private Button btnCancel2;
        private Button btnOk2;
        private Label label4;
        private ComboBox cbNumberTime;
        private Label label5;
        private Label label6;
        private NoticeControl tvChooseList2;
        /// <summary>
        /// Items carry the packed section-and-period numbers described in Load.
        /// </summary>
        private ComboBox cbTimeValue;
        private Label label8;
        private Button btnCancel3;
        private Button btnOk3;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private Label label9;
        private Label label10;
        private LinkLabel linkClear1;
        private LinkLabel linkClear2;
        private Label label11;
        private Label label12;
        private Label label3;
        private ComboBox cbNumberForenoon;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Tab 1's chosen-teacher buttons. GetRule reads their Tags to get the rule's teacher ids.
        /// </summary>
        private NoticeControl tvChooseList1;
        private LinkLabel linkClear3;
        private Label label13;
        private NoticeControl tvChooseList3;
        /// <summary>
        /// Polls the isChange flags. Its Tick handler is the only place the chosen lists are
        /// rebuilt from the trees.
        /// </summary>
        private Timer timer1;
        private Button btnSeach1;
        private TextBox txtName1;
        private Button btnSeach2;
        private TextBox txtName2;
        private Button btnSeach3;
        private TextBox txtName3;
        private Label label14;
        private Label label15;
        private ComboBox cbNumberAfternoon;
        private Label label7;
        private Label label16;
        private Label label18;
        private ComboBox cbNumberAllDay;
        private Label label17;
        private Button btnSaveAdd;
        private Button btnSaveAdd2;
        private Button btnSaveAdd3;
        private Label label19;
        private ComboBox cbNumberNight;
        private Label label21;
        private Label label20;
        private TabPage tabPage4;
        /// <summary>
        /// Tab 1's checkbox tree, owner-drawn, with HideSelection off so the search result stays
        /// visible.
        /// </summary>
        private TreeViewEnhanced tvTeacher1;
        private TreeViewEnhanced tvTeacher2;
        private TreeViewEnhanced tvTeacher3;
        private Button btnSeach4;
        private TextBox txtName4;
        private LinkLabel linkClear4;
        private Label label22;
        private Label label23;
        private TreeViewEnhanced tvTeacher4;
        private Label label24;
        private NoticeControl tvChooseList4;
        private Panel panel4;
        private Button btnCancel4;
        private Button btnOk4;
        private Button btnSaveAdd4;

        #endregion
    }
}
