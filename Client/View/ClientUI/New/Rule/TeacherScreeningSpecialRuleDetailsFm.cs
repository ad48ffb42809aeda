/*
 * Edits or creates one teacher invigilation special rule in a dialog with two tabs. The first tab
 * builds a rule of type 教师监考场数 from checked teachers plus a count chosen in a combo box. The
 * second tab builds either 相同考场限制 or 相同场次限制, as picked by a radio button. On load, two identical
 * teacher trees are built from the entity tree, and the tab that does not fit OldRule's type is
 * removed. Any previous choices are then restored. User check changes set a per-tree flag, and a
 * running timer polls those flags to rebuild the chosen-teacher button list that the OK buttons
 * later read. Save calls modify when OldRule is set and add otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using Data.Rule;
using Helper;
using Data.Exam;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using Data.Common;
using View.ClientUI.NewControl;

namespace View.ClientUI.New.Rule
{
    public partial class TeacherScreeningSpecialRuleDetailsFm : Form
    {
        /// <summary>
        /// Set by the caller before the form loads; null means a new rule is added. Otherwise it
        /// decides which tab stays, is restored into the controls, and lends its AutoId to the
        /// saved rule.
        /// </summary>
        public EnVCTeacherScreeningSpecialRule OldRule;

        public TeacherScreeningSpecialRuleDetailsFm()
        {
            InitializeComponent();
            // The timer runs for the form's whole life; each tick checks the isChange flags and
            // refreshes the chosen lists.
            timer1.Start();
        }

        private void TeacherSpecialRuleDetailsFm_Load(object sender, EventArgs e)
        {
            // Without exam data the method stops here, leaving both trees and the combo box empty.
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                ExUI.ShowErrInfo("缺少统考数据！");
                return;
            }

            LoadTeachers();

            if (OldRule != null)
            {
                // Removing page 1 leaves only the first tab; removing page 0 leaves only the
                // second tab, which serves both of the other types.
                switch (OldRule.Type)
                {
                    case TeacherScreeningSpecialRuleType.教师监考场数:
                        tabControl1.TabPages.RemoveAt(1);
                        break;
                    case TeacherScreeningSpecialRuleType.相同考场限制:
                        tabControl1.TabPages.RemoveAt(0);
                        break;
                    case TeacherScreeningSpecialRuleType.相同场次限制:
                        tabControl1.TabPages.RemoveAt(0);
                        break;
                    default:
                        // Any other rule type is rejected and the form is closed.
                        ExUI.ShowErrInfo("该规则不属于教师监考规则！！！");
                        Close();
                        break;

                }
            }

            // Items are ComboboxItem objects; their Value is a long, which InitOldData and GetRule
            // cast back to.
            cbNumberForenoon.DisplayMember = "Text";
            cbNumberForenoon.ValueMember = "Value";

            IList<EnVCExamScreening> eyss = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);
            VcSolution solutionTemp = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

            if (OldRule == null || OldRule.Type == TeacherScreeningSpecialRuleType.教师监考场数)
            {
                // One entry per screening: with 3 screenings the choices are 1, 2 and 3.
                for (long i = 1; i <= eyss.Count; i++)
                    cbNumberForenoon.Items.Add(new ComboboxItem { Value = i, Text = i.ToString() });
            }

            // Runs after the trees and the combo box are filled, because it matches the old rule
            // against existing nodes and items.
            if (OldRule != null)
                InitOldData();

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        #region 初始化老规则
        /// <summary>
        /// Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, which
        /// MainTv_AfterCheck ignores. So parents are updated here by hand and the isChange flag is
        /// set at the end, so that the next timer tick fills the chosen list.
        /// </summary>
        public void InitOldData()
        {
            switch (OldRule.Type)
            {
                case TeacherScreeningSpecialRuleType.教师监考场数:

                    //选中已存在老师
                    foreach (TreeNode tn in TreeViewHepler.GetAllNodes(tvTeacher1.Nodes))
                    {
                        if (tn.Tag != null && tn.Tag is EnVCTeacher)
                        {
                            if (OldRule.ExTeacherIds.Contains((tn.Tag as EnVCTeacher).AutoId))
                            {
                                tn.Checked = true;
                                CheckParent(tn);
                            }
                        }
                    }

                    //时间间隔
                    foreach (ComboboxItem cmbItem in cbNumberForenoon.Items)
                    {
                        // If no item equals the stored Times, the combo box is left with no
                        // selection.
                        if ((long)cmbItem.Value == OldRule.Times)
                            cbNumberForenoon.SelectedItem = cmbItem;
                    }
                    isChange1 = true; 
                    break;
                case TeacherScreeningSpecialRuleType.相同考场限制:
                case TeacherScreeningSpecialRuleType.相同场次限制:

                    //选中已存在老师
                    foreach (TreeNode tn in TreeViewHepler.GetAllNodes(tvTeacher2.Nodes))
                    {
                        if (tn.Tag != null && tn.Tag is EnVCTeacher)
                        {
                            if (OldRule.ExTeacherIds.Contains((tn.Tag as EnVCTeacher).AutoId))
                            {
                                tn.Checked = true;
                                CheckParent(tn);
                            }
                        }
                    }
                    // For 相同考场限制 this sets false, so radioSameClass keeps its designer default of
                    // checked.
                    radioSameTime.Checked = OldRule.Type == TeacherScreeningSpecialRuleType.相同场次限制;
                    isChange2 = true;
                    break;
            }
        }
        #endregion

        #region 初始化老师树
        public void LoadTeachers()
        {
            //tvTeacher1
            var allTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            // Only this entity tree feeds both TreeViews; its root nodes become the tree roots.
            var odd = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.AbsRuleMngSltMember, TeacherType.All);
            foreach (var entityTreeNode in odd.Nodes)
            {
                TreeNode treeNode = BuildChildren(entityTreeNode);
                tvTeacher1.Nodes.Add(treeNode);
                // A TreeNode can sit in one TreeView only, so the second tree gets a clone,
                // subtree included.
                tvTeacher2.Nodes.Add(treeNode.Clone() as TreeNode);
            }

            tvTeacher1.ExpandAll();
            tvTeacher2.ExpandAll();
        }

        /// <summary>
        /// 递归构造树
        /// </summary>
        /// <param name="entityTreeNode"></param>
        /// <returns></returns>
        private TreeNode BuildChildren(EntityTreeNode entityTreeNode)
        {
            // Group nodes carry only text and no Tag. Only member leaves get Tag set to an
            // EnVCTeacher, which is how later code tells teachers from groups. Child groups are
            // added before the member leaves.
            var tn = new TreeNode { Text = entityTreeNode.Name };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (EntityTreeNode node in entityTreeNode.Nodes)
                    tn.Nodes.Add(BuildChildren(node));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var item in entityTreeNode.MemberList)
                {
                    // One teacher may be listed under several group nodes; sameNameTeacher and the
                    // AutoId checks below keep such copies consistent.
                    var dn = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.EntityId);
                    var stn = new TreeNode() { Text = dn.Name, Tag = dn };
                    tn.Nodes.Add(stn);
                }
            }
            return tn;
        }
        #endregion

        #region 老师树事件
        /// <summary>
        /// 老师树 选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeView tv = sender as TreeView;
            if (tv == null) return;
            // Unknown marks a change made from code, such as in CheckChildren, CheckParent or
            // sameNameTeacher. Returning here stops those cascades from re-entering this handler.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            tv.SelectedNode = e.Node;
            if (e.Node.Nodes.Count > 0)
                CheckChildren(sender as TreeView, e.Node);
            CheckParent(e.Node);

            sameNameTeacher(tv, e.Node);

            // The tree's Name ("tvTeacher1" or "tvTeacher2") picks which flag the timer will act
            // on.
            if (tv.Name.Contains("1"))
            {
                isChange1 = true;
                return;
            }
            if (tv.Name.Contains("2"))
                isChange2 = true;

        }
        /// <summary>
        /// 选中同名老师
        /// </summary>
        /// <param name="node"></param>
        void sameNameTeacher(TreeView tree, TreeNode node)
        {
            // Group nodes have no teacher Tag, so only teacher leaves spread their state to
            // duplicates.
            var teacher = node.Tag as EnVCTeacher;
            if (teacher != null)
            {
                // item.Tag may be null or not a teacher; the null-conditional then yields null,
                // which never equals a long AutoId, so group nodes are skipped.
                var tns = TreeViewHepler.GetNodes(tree, item => (item.Tag as EnVCTeacher)?.AutoId == teacher.AutoId && item != node).ToList();
                foreach (var item in tns)
                    item.Checked = node.Checked;
            }
        }

        /// <summary>
        /// 筛选已选老师
        /// </summary>
        /// <param name="teachers"></param>
        void chooseComplete(IEnumerable<EnVCTeacher> teachers, NoticeControl chooseControl, int type)
        {
            // The list is rebuilt from scratch each time. Button Height 35 matches the ItemHeight
            // set for both lists in the designer. Type 1 or 2 picks the click handler that
            // unchecks the teacher in the matching tree.
            chooseControl.Clear();
            List<Control> controls = new List<Control>();
            foreach (var teacher in teachers)
            {
                var btn = new System.Windows.Forms.Button();
                btn.Text = teacher.Name;
                btn.Tag = teacher;
                btn.Name = chooseControl.Name;
                btn.Height = 35;
                if (type == 1)
                    btn.Click += chooseItemClick;
                else if (type == 2)
                    btn.Click += chooseItemClick2;
                controls.Add(btn);
            }
            chooseControl.Items = controls;
        }

        private void chooseItemClick(object sender, EventArgs e)
        {
            var btn = sender as System.Windows.Forms.Button;
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;
            // Every node of the clicked teacher is unchecked, since it may appear under several
            // groups. These changes come from code, so no isChange flag is set, and the button is
            // removed from the list directly instead.
            var teachers = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
            var stus = teachers.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();
            if (stus != null && stus.Count > 0)
            {
                foreach (var item in stus)
                {
                    item.Checked = false;
                    CheckParent(item);
                }
            }
            tvChooseList1.RemoveItems(btn);
        }
        private void chooseItemClick2(object sender, EventArgs e)
        {
            var btn = sender as System.Windows.Forms.Button;
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher)) return;
            var teachers = TreeViewHepler.GetAllNodes(tvTeacher2.Nodes);
            var stus = teachers.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();
            if (stus != null && stus.Count > 0)
            {
                foreach (var item in stus)
                {
                    item.Checked = false;
                    CheckParent(item);
                }
            }
            tvChooseList2.RemoveItems(btn);
        }

        /// <summary>
        /// 递归选择当前子节点
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="rootNode"></param>
        private void CheckChildren(TreeView tree, TreeNode rootNode)
        {
            foreach (TreeNode tn in rootNode.Nodes)
            {
                // Each child takes the parent's state. Because the event is ignored for code
                // changes, this loop performs the whole cascade, including syncing duplicate
                // teachers.
                tn.Checked = rootNode.Checked;
                if (tn.Nodes.Count > 0)
                    CheckChildren(tree, tn);
                sameNameTeacher(tree, tn);
            }
        }

        /// <summary>
        /// 递归选中父节点
        /// </summary>
        /// <param name="childNode"></param>
        private void CheckParent(TreeNode childNode)
        {
            if (childNode.Parent != null)
            {
                // A parent is checked only when all its children are. For example, with 2 of 3
                // children checked the parent is unchecked. The check repeats upward to the root.
                int i = 0;
                foreach (TreeNode tn in childNode.Parent.Nodes)
                    if (tn.Checked) i++;
                childNode.Parent.Checked = childNode.Parent.Nodes.Count == i;
                CheckParent(childNode.Parent);
            }
        }

        #endregion

        #region 按钮事件
        private void btnCancel1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk1_Click(object sender, EventArgs e)
        {
            var rule = GetRule(TeacherScreeningSpecialRuleType.教师监考场数);
            // GetRule reads teachers from the chosen-button list, not from the tree, so that list
            // must already reflect the checks.
            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("请选择教师！");
                return;
            }
            // Times is 0 when nothing is selected in the combo box, since the items start at 1.
            if (rule.Times == 0)
            {
                ExUI.ShowErrInfo("请选择班级之间相隔不能超过次数！");
                return;
            }
            Save(rule);
        }
        private void btnOk2_Click(object sender, EventArgs e)
        {
            // The type passed here only picks the branch; GetRule sets the actual type from the
            // radio buttons.
            var rule = GetRule(TeacherScreeningSpecialRuleType.相同场次限制);
            if (rule.ExTeacherIds.Count == 0)
            {
                ExUI.ShowErrInfo("请选择教师！");
                return;
            }
            Save(rule);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="rule"></param>
        void Save(EnVCTeacherScreeningSpecialRule rule)
        {
            KeyText<bool> msg;
            if (OldRule != null)
            {
                // Reusing the old AutoId makes the modify call target the existing record.
                rule.AutoId = OldRule.AutoId;
                msg = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyScreeningTeacherSoecialRule(rule);
            }
            else
                msg = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddScreeningTeacherSpecialRule(rule);

            // On success, setting DialogResult closes a modal form. On failure the message is
            // shown and the form stays open for correction.
            if (msg.Key)
                DialogResult = DialogResult.OK;
            else
                ExUI.ShowErrInfo(msg.Text);
        }

        /// <summary>
        /// 获取规则信息
        /// </summary>
        /// <returns></returns>
        EnVCTeacherScreeningSpecialRule GetRule(TeacherScreeningSpecialRuleType type )
        {
            switch (type)
            {
                case TeacherScreeningSpecialRuleType.教师监考场数:
                    // Buttons whose Tag is not a teacher give null, which the query drops.
                    IEnumerable<EnVCTeacher> en1 = tvChooseList1.Items.Select(item => item.Tag as EnVCTeacher);
                    IEnumerable<long> aex1 = from item in en1
                                             where item != null
                                             select item.AutoId;
                    ComboboxItem cmbiSame = cbNumberForenoon.SelectedItem as ComboboxItem;
                    // Example: choosing item "2" gives Times 2 and a Description ending in "间隔2次".
                    long SameNumber = cmbiSame == null ? 0 : (long)cmbiSame.Value;
                    return new EnVCTeacherScreeningSpecialRule
                    {
                        Type = TeacherScreeningSpecialRuleType.教师监考场数,
                        ExTeacherIds = aex1.ToList(),
                        Times = SameNumber,
                        Description = "教师监考同一班级最大次数间隔" + SameNumber + "次",
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    }; ;
                case TeacherScreeningSpecialRuleType.相同考场限制:
                case TeacherScreeningSpecialRuleType.相同场次限制:
                    IEnumerable<EnVCTeacher> en2 = tvChooseList2.Items.Select(item => item.Tag as EnVCTeacher);
                    IEnumerable<long> aex2 = (from item in en2
                                              select item.AutoId);
                    // radioSameClass checked yields 相同考场限制; otherwise 相同场次限制, each with the text
                    // of its radio button as Description.
                    return new EnVCTeacherScreeningSpecialRule
                    {
                        Description = radioSameClass.Checked ? "非改卷老师不能在同一时间监考多场考试" : "非改卷老师与本次考试单校外校考试时间不能冲突",
                        ExTeacherIds = aex2.ToList(),
                        Type = radioSameClass.Checked ? TeacherScreeningSpecialRuleType.相同考场限制 : TeacherScreeningSpecialRuleType.相同场次限制,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Both clear links share this handler; the sender's Name ending picks the tab. Unchecking
        /// from code sets no flag, so the chosen list is cleared here directly.
        /// </summary>
        private void linkClear1_Click(object sender, EventArgs e)
        {
            if (sender is LinkLabel)
            {
                var ll = sender as LinkLabel;
                if (ll.Name.Contains("1"))
                {
                    tvChooseList1.Clear();
                    var allTeacher = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
                    foreach (TreeNode item in allTeacher)
                        item.Checked = false;
                }
                else if (ll.Name.Contains("2"))
                {
                    tvChooseList2.Clear();
                    var allTeacher = TreeViewHepler.GetAllNodes(tvTeacher2.Nodes);
                    foreach (TreeNode item in allTeacher)
                        item.Checked = false;
                }
            }
        }

        #endregion

        #region 搜索
        /// <summary>
        /// Set by user checks and by InitOldData, and cleared by the timer tick that consumes them.
        /// </summary>
        private bool isChange1;
        private bool isChange2;
        private void timer1_Tick(object sender, EventArgs e)
        {
            TreeView tree = null;
            if (isChange1)
            {
                tree = tvTeacher1;
                isChange1 = false;
            }
            if (isChange2)
            {
                tree = tvTeacher2;
                isChange2 = false;
            }
            if (tree == null) return;

            // Only checked teacher leaves count; checked group nodes add nothing themselves.
            IEnumerable<TreeNode> ctns = TreeViewHepler.GetAllNodes(tree.Nodes);
            IEnumerable<EnVCTeacher> teachers = from ctn in ctns where ctn.Tag is EnVCTeacher && ctn.Checked select ctn.Tag as EnVCTeacher;
            // Duplicates are removed by AutoId, so a teacher checked under two groups gets one
            // button.
            var group = teachers.Distinct(item => item.AutoId).ToList();
            if (tree.Name.Contains("1"))
            {
                chooseComplete(group, tvChooseList1, 1);
                return;
            }
            if (tree.Name.Contains("2"))
                chooseComplete(group, tvChooseList2, 2);
        }
        /// <summary>
        /// Searches forward in pre-order, starting at the selected node itself or at the first
        /// root. The first node whose text contains the input case-insensitively, or passes
        /// HzPyConvert.IsKnowTheHz, becomes selected. With no match before the end, the selection
        /// stays unchanged.
        /// </summary>
        private void txtName1_TextChanged(object sender, EventArgs e)
        {
            var txt = txtName1.Text.Trim();
            if (string.IsNullOrEmpty(txt)) return;
            txt = txt.ToLower();
            var node1 = tvTeacher1.SelectedNode;
            if (node1 == null)
                node1 = tvTeacher1.Nodes.Count == 0 ? null : tvTeacher1.Nodes[0];
            while (node1 != null)
            {
                var text = node1.Text;
                if (text.ToLower().Contains(txt) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(text, txt, 1)))
                {
                    tvTeacher1.SelectedNode = node1;
                    return;
                }
                node1 = GetNextTn(node1);
            }
        }

        private void txtName2_TextChanged(object sender, EventArgs e)
        {
            var txt = txtName2.Text.Trim();
            if (string.IsNullOrEmpty(txt)) return;
            txt = txt.ToLower();
            var node2 = tvTeacher2.SelectedNode;
            if (node2 == null)
                node2 = tvTeacher2.Nodes.Count == 0 ? null : tvTeacher2.Nodes[0];
            while (node2 != null)
            {
                var text = node2.Text;
                if (text.ToLower().Contains(txt) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(text, txt, 1)))
                {
                    tvTeacher2.SelectedNode = node2;
                    return;
                }
                node2 = GetNextTn(node2);
            }
        }

        private void btnSeach1_Click(object sender, EventArgs e)
        {
            // Moves one node past the current selection, or back to the first root at the end,
            // then reruns the text search. Repeated clicks therefore reach later matches. With
            // empty text, the selection simply advances by one node.
            var node1 = tvTeacher1.SelectedNode;
            if (node1 != null)
                node1 = GetNextTn(node1);
            if (node1 == null)
                node1 = tvTeacher1.Nodes.Count == 0 ? null : tvTeacher1.Nodes[0];
            if (node1 != null)
            {
                tvTeacher1.SelectedNode = node1;
                txtName1_TextChanged(null, null);
            }
        }
        private void btnSeach2_Click(object sender, EventArgs e)
        {
            var node2 = tvTeacher2.SelectedNode;
            if (node2 != null)
                node2 = GetNextTn(node2);
            if (node2 == null)
                node2 = tvTeacher2.Nodes.Count == 0 ? null : tvTeacher2.Nodes[0];
            if (node2 != null)
            {
                tvTeacher2.SelectedNode = node2;
                txtName2_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Gives the next node in pre-order: first child, else next sibling, else the next sibling
        /// of the nearest ancestor that has one. For example, after the last leaf of group A comes
        /// group B. It returns null after the last node of the tree.
        /// </summary>
        TreeNode GetNextTn(TreeNode treeNode)
        {
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                return treeNode.Nodes[0];
            if (treeNode.NextNode != null)
                return treeNode.NextNode;
            var node = treeNode.Parent;
            while (node != null)
            {
                if (node.NextNode != null)
                    return node.NextNode;
                node = node.Parent;
            }
            return null;
        }
        #endregion

        #region 绘制
        /// <summary>
        /// The tree uses OwnerDrawText. Only when the state is exactly Selected is the text painted
        /// white on dark blue; every other state falls back to default drawing.
        /// </summary>
        private void tvTeacher1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, tvTeacher1.Font, Brushes.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }
        private void tvTeacher2_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, tvTeacher2.Font, Brushes.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }
        private void tvTeacher3_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, tvTeacher2.Font, Brushes.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }
        #endregion

    }
}
