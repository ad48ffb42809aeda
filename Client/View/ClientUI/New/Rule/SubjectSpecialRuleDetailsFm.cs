/*
 * Edits one subject special rule, of type 科目互斥限制, 科目前后限制 or 科目时段限制, each on its own tab. On Load,
 * the tabs that do not apply are removed, the subject group tree is copied into four checkbox
 * trees, and an existing rule in OldRule has its subjects pre-checked. Checking nodes by hand
 * spreads the state to children, parents and duplicate subject nodes, then sets isChange1 or
 * isChange2; the timer reads those flags and rebuilds the matching list of chosen-subject buttons.
 * The OK buttons build a rule from those lists, or from the two before/after trees, check it and
 * pass it to Save, which adds or modifies it through RlnAndRuleMng.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Rule;
using Helper;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace View.ClientUI.New.Rule
{
    public partial class SubjectSpecialRuleDetailsFm : Form
    {
        /// <summary>
        /// Rule being edited; null means a new rule is created. It must be assigned before the form
        /// loads, because Load reads it to decide which tabs stay.
        /// </summary>
        public EnVCSubjectSpecialRule OldRule;

        public SubjectSpecialRuleDetailsFm()
        {
            InitializeComponent();
            // The timer runs for the whole life of the form at its default interval and polls the
            // isChange flags; nothing in this class stops it.
            timer1.Start();
        }

        private void TeacherSpecialRuleDetailsFm_Load(object sender, EventArgs e)
        {
            // Index 2 is the 科目时段限制 page, so that tab only exists when an existing rule of that
            // type is edited; a new rule offers only the first two tabs.
            if (OldRule == null || OldRule.Type != SubjectSpecialRuleType.科目时段限制)
                tabMain.TabPages.RemoveAt(2);
            LoadSubjects();
            VcSolution solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            if (OldRule != null)
            {
                // Indexes shift after each removal: for 科目时段限制 two RemoveAt(0) calls drop the
                // first two pages and leave the time-period page; for 科目前后限制 the time-period page
                // is already gone, so RemoveAt(0) leaves only the before/after page.
                switch (OldRule.Type)
                {
                    case SubjectSpecialRuleType.科目互斥限制:
                        tabMain.TabPages.RemoveAt(1);
                        break;
                    case SubjectSpecialRuleType.科目时段限制:
                        tabMain.TabPages.RemoveAt(0);
                        tabMain.TabPages.RemoveAt(0);
                        break;
                    case SubjectSpecialRuleType.科目前后限制:
                        tabMain.TabPages.RemoveAt(0);
                        break;
                    // An unrecognised type closes the form, but the code after the switch still
                    // runs.
                    default:
                        TorsaRen.Extend.ExUI.ShowErrInfo("未知的类型");
                        Close();
                        break;
                }
            }


            // Runs after LoadSubjects, because InitOldData checks nodes that must already exist in
            // the trees.
            if (OldRule != null)
            {
                InitOldData();
            }



            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this,VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Set by user checks and by InitOldData, read and cleared by timer1_Tick. They tell the
        /// timer which chosen-subject list to rebuild on its next tick.
        /// </summary>
        bool isChange1 = false;
        bool isChange2 = false;
        /// <summary>
        /// Checks every node whose subject id belongs to OldRule. Setting Checked in code does not
        /// run the AfterCheck propagation, so CheckParent is called explicitly and every duplicate
        /// node of a subject is matched by the loop itself.
        /// </summary>
        public void InitOldData()
        {
            switch (OldRule.Type)
            {
                case SubjectSpecialRuleType.科目互斥限制:

                    foreach (TreeNode node in Helper.TreeViewHepler.GetAllNodes(tvSubject1.Nodes))
                    {
                        if (node.Tag != null
                            && node.Tag is EnVCSubject
                            && OldRule.ExSubjectIds.Contains((node.Tag as EnVCSubject).AutoId))
                        {
                            node.Checked = true;
                            CheckParent(node);
                        }
                    }
                    // Makes the next timer tick fill tvChooseList1 from the checked nodes; GetRule
                    // later reads that list, not the tree.
                    isChange1 = true;

                    break;
                case SubjectSpecialRuleType.科目时段限制:
                    foreach (TreeNode node in Helper.TreeViewHepler.GetAllNodes(tvSubject2.Nodes))
                    {
                        if (node.Tag != null
                            && node.Tag is EnVCSubject
                            && OldRule.ExSubjectIds.Contains((node.Tag as EnVCSubject).AutoId))
                        {
                            node.Checked = true;
                            CheckParent(node);
                        }
                    }
                    isChange2 = true;
                    break;
                case SubjectSpecialRuleType.科目前后限制:

                    // The 科目前后限制 encoding stores before-tree subjects as positive ids and
                    // after-tree subjects as negated ids, e.g. "3,-5,-7" gives before {3} and
                    // after {5,7}.
                    var oldExSubjectIds1 = OldRule.AllExSubjectIds.Where(e => e > 0).ToList();
                    var oldExSubjectIds2 = OldRule.AllExSubjectIds.Where(e => e < 0).Select(e => -e).ToList();
                    foreach (var node in Helper.TreeViewHepler.GetAllNodes(treeSubjectAfter.Nodes))
                    {
                        if (node.Tag != null
                          && node.Tag is EnVCSubject
                          && oldExSubjectIds2.Contains((node.Tag as EnVCSubject).AutoId))
                        {
                            node.Checked = true;
                            CheckParent(node);
                        }
                    }

                    foreach (TreeNode node in Helper.TreeViewHepler.GetAllNodes(treeSubjectBefore.Nodes))
                    {
                        if (node.Tag != null
                            && node.Tag is EnVCSubject
                            && oldExSubjectIds1.Contains((node.Tag as EnVCSubject).AutoId))
                        {
                            node.Checked = true;
                            CheckParent(node);
                        }
                    }
                    break;

            }
        }


        /// <summary>
        /// Builds the subject group tree once per root group and adds a separate clone to each of
        /// the four trees. A TreeNode can belong to only one TreeView at a time, so cloning is
        /// required.
        /// </summary>
        public void LoadSubjects()
        {
            IList<EnVCSubject> subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();  //快速取出所有科目

            EntityTreeNode subjectRoot = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSubjectTree(EntityTreeTarget.AbsRuleMngSltMember);  //科目树

            foreach (EntityTreeNode item in subjectRoot.Nodes)
            {
                var node = BuildChildren(item);
                tvSubject1.Nodes.Add(node.Clone() as TreeNode);
                tvSubject2.Nodes.Add(node.Clone() as TreeNode);

                treeSubjectAfter.Nodes.Add(node.Clone() as TreeNode);
                treeSubjectBefore.Nodes.Add(node.Clone() as TreeNode);
            }

            tvSubject1.ExpandAll();
            tvSubject2.ExpandAll();
            treeSubjectAfter.ExpandAll();
            treeSubjectBefore.ExpandAll();

            // Gives the name search in txtName1_TextChanged a starting node.
            tvSubject1.SelectedNode = tvSubject1.Nodes.Count == 0 ? null : tvSubject1.Nodes[0];

        }

        /// <summary>
        /// Converts one group into a TreeNode with no Tag. Child groups are added first, then each
        /// member subject is added as a leaf whose Tag is the EnVCSubject. Tag is null on group
        /// nodes and set on subject nodes, which is what every "Tag is EnVCSubject" test in this
        /// class relies on.
        /// </summary>
        private TreeNode BuildChildren(EntityTreeNode entityTreeNode)
        {
            TreeNode root = new TreeNode()
            {
                Text = entityTreeNode.Name
            };

            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (EntityTreeNode child in entityTreeNode.Nodes)
                    root.Nodes.Add(BuildChildren(child));
            }

            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf entityIdf in entityTreeNode.MemberList)
                {
                    // The same subject can be a member of several groups, which produces several
                    // leaf nodes with one AutoId; sameNameTeacher keeps such nodes in step.
                    EnVCSubject item = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(entityIdf.EntityId);
                    TreeNode node = new TreeNode()
                    {
                        Text = item.Name,
                        Tag = item
                    };

                    root.Nodes.Add(node);

                }
            }

            return root;

        }




        /// <summary>
        /// 树节点改变
        /// </summary>
        private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
        {

            TreeView tv = sender as TreeView;
            if (tv == null) return;
            // Only user clicks and key presses propagate. Checked values set in code raise
            // AfterCheck with TreeViewAction.Unknown, so the changes made by CheckChildren,
            // CheckParent and sameNameTeacher do not recurse back into this handler.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                lock (this)
                {
                    tv.SelectedNode = e.Node;
                    if (e.Node.Nodes.Count > 0)
                        CheckChildren((sender as TreeView), e.Node);
                    CheckParent(e.Node);

                    sameNameTeacher(sender as TreeView, e.Node);

                    // tvSubject1 and tvSubject2 match on the digit in their names.
                    // treeSubjectAfter and treeSubjectBefore contain neither digit, so they set no
                    // flag and have no chosen list.
                    if (tv.Name.Contains("1"))
                    {
                        isChange1 = true;
                    }
                    else if (tv.Name.Contains("2"))
                    {
                        isChange2 = true;
                    }
                }
            }
        }

        /// <summary>
        /// 重名科目
        /// </summary>
        private void sameNameTeacher(TreeView tree, TreeNode node)
        {
            EnVCSubject teacher = node.Tag as EnVCSubject;
            if (teacher != null)
            {
                // Gives every other node carrying a subject with the same AutoId the check state
                // of this node; group nodes, whose Tag is null, never match.
                List<TreeNode> sameNodes = Helper.TreeViewHepler.GetNodes(tree, e => (e.Tag as EnVCSubject)?.AutoId == teacher.AutoId && e != node).ToList<TreeNode>();
                foreach (TreeNode item in sameNodes)
                    item.Checked = node.Checked;
            }
        }

        /// <summary>
        /// 显示选择完的科目
        /// </summary>
        private void chooseComplete(IEnumerable<EnVCSubject> teachers, NewControl.NoticeControl chooseControl, int type)
        {
            // Replaces the whole list on every call, so the buttons always mirror the checked
            // subjects passed in.
            chooseControl.Clear();

            List<Control> controls = new List<Control>();
            foreach (EnVCSubject teacher in teachers)
            {
                Button btn = new Button();
                btn.Text = teacher.Name;
                btn.Tag = teacher;
                // The button takes the list control's name so chooseItemClick1 can tell from its
                // "1" or "2" which tree and list it belongs to.
                btn.Name = chooseControl.Name;
                btn.Height = 35;
                btn.Click += chooseItemClick1;
                btn.Width = 150;

                controls.Add(btn);
            }

            chooseControl.Items = controls;
        }

        /// <summary>
            /// 取消选择
            /// </summary>
        private void chooseItemClick1(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            // Removes one subject from a chosen list: every node for that subject in the matching
            // tree is unchecked and its parents updated, then the button itself is removed. No
            // isChange flag is set, so the list is edited directly rather than rebuilt by the
            // timer.
            if (btn.Tag == null || !(btn.Tag is EnVCSubject)) return;
            List<TreeNode> tempNodes = null;
            if (btn.Name.Contains("1"))
            {
                tempNodes = Helper.TreeViewHepler.GetAllNodes(tvSubject1.Nodes);
            }
            else if (btn.Name.Contains("2"))
            {
                tempNodes = Helper.TreeViewHepler.GetAllNodes(tvSubject2.Nodes);
            }
            else
            {
                return;
            }

            List<TreeNode> cancels = tempNodes.Where(item => item.Tag != null && item.Tag is EnVCSubject && (item.Tag as EnVCSubject).AutoId == (btn.Tag as EnVCSubject).AutoId).ToList();
            if (cancels != null && cancels.Count > 0)
            {
                foreach (TreeNode item in cancels)
                {
                    item.Checked = false;
                    CheckParent(item);
                }
            }

            if (btn.Name.Contains("1"))
            {
                tvChooseList1.RemoveItems(btn);

            }
            else if (btn.Name.Contains("2"))
            {
                tvChooseList2.RemoveItems(btn);
            }
        }

        /// <summary>
        /// 选中所有的子节点
        /// </summary>
        private void CheckChildren(TreeView tree, TreeNode rootNode)
        {
            // Depth-first, each child takes the root's state before its own children are visited,
            // and duplicates elsewhere in the tree follow each child.
            foreach (TreeNode node in rootNode.Nodes)
            {
                node.Checked = rootNode.Checked;
                if (node.Nodes.Count > 0)
                    CheckChildren(tree, node); //把所有孩子结点都选中 
                sameNameTeacher(tree, node);
            }
        }

        /// <summary>
        /// 判断父节点是否要选中
        /// </summary>
        private void CheckParent(TreeNode childNode)
        {
            if (childNode.Parent != null)
            {
                // A parent is checked only when all of its direct children are checked: with 3
                // children of which 2 are checked, num is 2, which is not 3, so the parent is
                // unchecked. The rule is then applied again one level up, up to the root.
                int num = 0;
                foreach (TreeNode node in childNode.Parent.Nodes)
                    if (node.Checked)
                        num = num + 1;

                childNode.Parent.Checked = childNode.Parent.Nodes.Count == num;
                CheckParent(childNode.Parent);
            }
        }


        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel1_Click(object sender, EventArgs e)
        {
            // Shared by btnCancel1 and btnCancel2; the time-period tab's cancel button closes
            // through its DialogResult property.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void btnOk1_Click(object sender, EventArgs e)
        {
            EnVCSubjectSpecialRule rule = GetRule(SubjectSpecialRuleType.科目互斥限制);

            if (rule == null) return;

            // A 科目互斥限制 rule needs at least two subjects.
            if (rule.ExSubjectIds.Count < 2)
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("科目数量不足，请选择2个以上的科目");
                return;
            }
            Save(rule);


        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Save(EnVCSubjectSpecialRule rule)
        {
            KeyText<bool> result;

            // Editing keeps the old AutoId so the stored rule is modified in place rather than
            // added as a new one.
            if (OldRule != null)
            {
                rule.AutoId = OldRule.AutoId;
                result = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifySubjectSoecialRule(rule);
            }
            else
            {
                result = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddSubjectSpecialRule(rule);
            }

            if (result.Key)
            {
                VC4WinFmApp.SolutionEngine.Solution.SpecialModify = true;
                VC4WinFmApp.SolutionMng.UpdateSolution(VC4WinFmApp.SolutionEngine.Solution);
                VC4WinFmApp.TrySynchronizationClientModule();
                // Setting DialogResult on a form shown with ShowDialog closes it; on failure the
                // form stays open with the error shown.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                TorsaRen.Extend.ExUI.ShowErrInfo(result.Text);
            }

        }

        /// <summary>
        /// 获取规则
        /// </summary>
        private EnVCSubjectSpecialRule GetRule(SubjectSpecialRuleType type)
        {
            // Returns null, after showing the error, when validation fails, and the OK handlers
            // stop on null. The 互斥 and 时段 rules take their ids from the buttons in the chosen
            // lists, so they reflect the last timer refresh.
            switch (type)
            {

                case SubjectSpecialRuleType.科目互斥限制:
                    var items1 = tvChooseList1.Items.Select(e => e.Tag as EnVCSubject);
                    var ids1 = items1.Where(e => e != null).Select(e => e.AutoId);

                    return new EnVCSubjectSpecialRule()
                    {
                        Type = SubjectSpecialRuleType.科目互斥限制,
                        SubjectIds = string.Join(",", ids1.Select(e => e.ToString()).ToArray()),//科目
                        Description = "这些科目都不排在同一场考试",
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };
                case SubjectSpecialRuleType.科目时段限制:
                    var items3 = tvChooseList2.Items.Select(e => e.Tag as EnVCSubject);
                    var ids3 = items3.Where(e => e != null).Select(e => e.AutoId);

                    return new EnVCSubjectSpecialRule()
                    {
                        Type = SubjectSpecialRuleType.科目时段限制,
                        SubjectIds = string.Join(",", ids3.Select(e => e.ToString()).ToArray()),//科目
                        Description = "当天考试科目只允许是：",
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };
                case SubjectSpecialRuleType.科目前后限制:
                    var allSubjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();

                    // For 科目前后限制 the trees are read directly; subjects are deduplicated by AutoId
                    // because one subject may be checked under several groups.
                    var treeAfterCheck1 = TreeViewHepler.GetAllCheckNodes(treeSubjectAfter);
                    var checkedAfterSubjects = treeAfterCheck1.Where(e => e.Tag is EnVCSubject && e.Checked)
                        .Select(e => e.Tag as EnVCSubject).Distinct(e => e.AutoId).ToList();

                    var treeBeforeCheck1 = TreeViewHepler.GetAllCheckNodes(treeSubjectBefore);
                    var checkedBeforeSubjects = treeBeforeCheck1.Where(e => e.Tag is EnVCSubject && e.Checked)
                       .Select(e => e.Tag as EnVCSubject).Distinct(e => e.AutoId).ToList();

                    // Both sides need at least one subject, and no subject may be on both sides.
                    if (checkedAfterSubjects.Count == 0 || checkedBeforeSubjects.Count == 0)
                    {
                        TorsaRen.Extend.ExUI.ShowErrInfo("科目数量不足，请选择2个以上的科目");
                        return null;
                    }
                    else if (checkedAfterSubjects.Select(e => e.AutoId).ToList().
                        Intersect(checkedBeforeSubjects.Select(e => e.AutoId).ToList()).Count > 0)
                    {
                        TorsaRen.Extend.ExUI.ShowErrInfo("前后无相同科目");
                        return null;
                    }

                    // Before ids are written as they are and after ids negated, the encoding that
                    // InitOldData decodes.
                    List<long> aaid = new List<long>();
                    aaid.AddRange(checkedBeforeSubjects.Select(e => e.AutoId).ToList());
                    aaid.AddRange(checkedAfterSubjects.Select(e => -e.AutoId).ToList());
                    // The description lists the after-tree names, then the fixed text, then the
                    // before-tree names, matching the labels placed between the two trees.
                    string aD = string.Join(",", checkedAfterSubjects.Select(e => e.Name).ToArray());
                    string bD = string.Join(",", checkedBeforeSubjects.Select(e => e.Name).ToArray());

                    return new EnVCSubjectSpecialRule()
                    {
                        Type = SubjectSpecialRuleType.科目前后限制,
                        Description = aD + "允许在" + bD + "之后",
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        SubjectIds = string.Join(",", aaid.Select(e => e.ToString()).ToArray()),//科目

                    };
            }

            return null;

        }

        /// <summary>
        /// Empties the chosen list and unchecks every node of tvSubject1, groups included. These
        /// are code-set checks, so no flag is raised.
        /// </summary>
        private void linkClear1_Click(object sender, EventArgs e)
        {
            if (sender is LinkLabel)
            {
                tvChooseList1.Clear();
                List<TreeNode> allNodes = Helper.TreeViewHepler.GetAllNodes(tvSubject1.Nodes);
                foreach (TreeNode node in allNodes)
                    node.Checked = false;
            }
        }

        private void linkClear2_Click(object sender, EventArgs e)
        {
            if (sender is LinkLabel)
            {
                tvChooseList2.Clear();
                List<TreeNode> allNodes = Helper.TreeViewHepler.GetAllNodes(tvSubject2.Nodes);
                foreach (TreeNode node in allNodes)
                    node.Checked = false;
            }
        }



        /// <summary>
        /// Rebuilds at most one chosen list per tick and clears the flags it reads; with no flag
        /// set, the tick does nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            TreeView tree = null;
            if (isChange1)
            {
                tree = tvSubject1;
                isChange1 = false;
            }
            if (isChange2)
            {
                tree = tvSubject2;
                isChange2 = false;
            }
            if (tree == null) return;
            List<TreeNode> nodes = Helper.TreeViewHepler.GetAllNodes(tree.Nodes);



            // Only checked subject nodes count, deduplicated by AutoId, so a subject under two
            // groups gives one button.
            List<EnVCSubject> subjects = nodes.Where(e => e.Tag != null && ((e.Tag as EnVCSubject) != null) && e.Checked)
                .Select(e => e.Tag as EnVCSubject).Distinct(e => e.AutoId).ToList();




            if (tree.Name.Contains("1"))
            {
                chooseComplete(subjects, tvChooseList1, 1);
            }
            else if (tree.Name.Contains("2"))
            {
                chooseComplete(subjects, tvChooseList2, 2);
            }
        }

        /// <summary>
        /// Searches as the user types. Starting at the selected node, or the first root, and
        /// including it, nodes are visited in tree order through getnext, and the first whose text
        /// contains the lower-cased input, or that passes the HzPyConvert test, is selected. Blank
        /// input does nothing; no match clears the selection.
        /// </summary>
        private void txtName1_TextChanged(object sender, EventArgs e)
        {
            string name = txtName1.Text.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                TreeNode msnode = tvSubject1.SelectedNode;
                if (msnode == null) msnode = tvSubject1.Nodes.Count == 0 ? null : tvSubject1.Nodes[0];
                if (msnode != null)
                {
                    // Starting at the current node keeps the selection when more typed characters
                    // still match it.
                    do
                    {
                        string itemName = msnode.Text;
                        if (itemName.ToLower().Contains(name) ||
                            (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(itemName, name, 1))
                            )
                        {
                            tvSubject1.SelectedNode = msnode;
                            return;
                        }
                    } while ((msnode = getnext(msnode)) != null);
                    tvSubject1.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Same search as txtName1_TextChanged, applied to tvSubject2.
        /// </summary>
        private void txtName2_TextChanged(object sender, EventArgs e)
        {
            string name = txtName2.Text.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                TreeNode msnode = tvSubject2.SelectedNode;
                if (msnode == null) msnode = tvSubject2.Nodes.Count == 0 ? null : tvSubject2.Nodes[0];
                if (msnode != null)
                {
                    do
                    {
                        string itemName = msnode.Text;
                        if (itemName.ToLower().Contains(name) ||
                            (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(itemName, name, 1))
                            )
                        {
                            tvSubject2.SelectedNode = msnode;
                            return;
                        }
                    } while ((msnode = getnext(msnode)) != null);
                    tvSubject2.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Find next: moves one node past the selection, or back to the first root after the last
        /// node, then runs the text search from there. With an empty search box it only moves the
        /// selection one node forward.
        /// </summary>
        private void btnSeach1_Click(object sender, EventArgs e)
        {
            TreeNode msnode = tvSubject1.SelectedNode;
            if (msnode != null)
                msnode = getnext(msnode);
            if (msnode == null) msnode = tvSubject1.Nodes.Count == 0 ? null : tvSubject1.Nodes[0];
            if (msnode != null) { tvSubject1.SelectedNode = msnode; txtName1_TextChanged(null, null); }
        }

        private void btnSeach2_Click(object sender, EventArgs e)
        {
            TreeNode msnode = tvSubject2.SelectedNode;
            if (msnode != null)
                msnode = getnext(msnode);
            if (msnode == null) msnode = tvSubject2.Nodes.Count == 0 ? null : tvSubject2.Nodes[0];
            if (msnode != null) { tvSubject2.SelectedNode = msnode; txtName2_TextChanged(null, null); }
        }

        /// <summary>
        /// Returns the next node in pre-order: the first child, else the next sibling, else the
        /// next sibling of the nearest ancestor that has one. It returns null after the last node
        /// of the tree.
        /// </summary>
        private TreeNode getnext(TreeNode treeNode1)
        {
            TreeNode newnode = null;
            if (treeNode1.Nodes != null && treeNode1.Nodes.Count > 0)
                newnode = treeNode1.Nodes[0];
            else if (treeNode1.NextNode != null)
                newnode = treeNode1.NextNode;
            else
            {
                treeNode1 = treeNode1.Parent;
                while (treeNode1 != null)
                {
                    if (treeNode1.NextNode != null)
                    {
                        newnode = treeNode1.NextNode;
                        break;
                    }
                    treeNode1 = treeNode1.Parent;
                } ;
            }

            return newnode;
        }

        /// <summary>
        /// The trees use OwnerDrawText: every node's bounds are first painted white.
        /// </summary>
        private void tvTeacher1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {

            TreeView tree = sender as TreeView;
            if (tree == null) return;
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);

            // State is compared for equality, so only a node whose state is exactly Selected is
            // drawn in dark blue with white text; every other state uses default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, tree.Font, Brushes.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            EnVCSubjectSpecialRule rule = GetRule(SubjectSpecialRuleType.科目前后限制);

            if (rule == null) return;

            Save(rule);
        }

        private void btnOk3_Click(object sender, EventArgs e)
        {
            EnVCSubjectSpecialRule rule = GetRule(SubjectSpecialRuleType.科目时段限制);

            if (rule == null) return;

            // A 科目时段限制 rule needs at least one subject.
            if (rule.ExSubjectIds.Count < 1)
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("科目数量不足，请选择2个以上的科目");
                return;
            }
            Save(rule);
        }
    }
}
