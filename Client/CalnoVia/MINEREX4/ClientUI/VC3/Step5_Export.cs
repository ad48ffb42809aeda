/*
 * Shows the current solution's entity tree as a checkable tree so the user can pick entities for
 * export or printing, and lets them jump to other forms through two button groups. Load builds the
 * tree from the solution engine, and a schedule-change event rebuilds it, which drops every check
 * mark. Checking a node pushes its state down to all descendants and recomputes each ancestor.
 * Both the search box and F3/Enter walk the tree in the same pre-order as GetSelectedGroup.
 * GetSelectedGroup turns the checked member nodes into groups keyed by parent text, and the export
 * and print handlers consume those groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using TorsaRen.Pub;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX4.ClientUI.VC3;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    public partial class Step5_Export : Form, ISchedulePanel
    {
        /// <summary>
        /// Filled by Load with the result of QuerySolution(null).
        /// </summary>
        IList<EnVCSolution> lstSoution;

        public Step5_Export()
        {
            InitializeComponent();
        }

        private void Step5_Export_Load(object sender, EventArgs e)
        {
            lstSoution = VC4WinFmApp.SolutionMng.QuerySolution(null);
            BuildTree();
            SetReferenceButtons();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Clears the view first, so calling it again replaces the tree rather than appending to
        /// it. With no solution engine the tree stays empty. The builder's returned root is not
        /// shown; its direct children become the top-level nodes.
        /// </summary>
        private void BuildTree()
        {
            MainTv.Nodes.Clear();
            if (VC4WinFmApp.SolutionEngine != null)
            {
                EntityTreeNode rst = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForExport();
                foreach (EntityTreeNode row in rst.Nodes)
                    MainTv.Nodes.Add(Conv2TreeNode(row));
                MainTv.CollapseAll();
                if (MainTv.Nodes != null && MainTv.Nodes.Count > 0)
                    MainTv.SelectedNode = MainTv.Nodes[0];
            }
        }
        /// <summary>
        /// Recursive conversion: sub-groups are added first, then the group's members. Only member
        /// nodes get a Tag, and that Tag is what GetSelectedGroup later picks up. Group nodes stay
        /// untagged, so they are never exported themselves.
        /// </summary>
        private TreeNode Conv2TreeNode(EntityTreeNode entityTreeNode)
        {
            TreeNode group = new TreeNode { Text = entityTreeNode.Name };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
                foreach (var item in entityTreeNode.Nodes)
                    group.Nodes.Add(Conv2TreeNode(item));
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var item in entityTreeNode.MemberList)
                {
                    TreeNode node = new TreeNode { Text = item.Name, Tag = item };
                    group.Nodes.Add(node);
                }
            }
            return group;
        }

        /// <summary>
        /// The form has KeyPreview set, so F3 reaches this handler even when the tree or search box
        /// has focus.
        /// </summary>
        private void Step5_Export_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                FindItemNextTs_Click(null, null);
        }

        private void SetReferenceButtons()
        {
        }

        #region = = = = = Tree = = = = =

        /// <summary>
        /// The tree uses OwnerDrawText. Custom colours apply only when the state equals Selected
        /// with no other flag set. Any other combination, including Selected together with Focused,
        /// falls back to default drawing.
        /// </summary>
        private void MainTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, MainTv.Font, Brushes.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }
        /// <summary>
        /// Action is Unknown (0) when Checked is set from code, as CheckAllChild and CheckAllParent
        /// do. Filtering on Action &gt; 0 therefore handles only user clicks and keeps the cascade
        /// from re-entering itself for every node it touches.
        /// </summary>
        private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action > 0)
            {
                lock (this)
                {
                    MainTv.SelectedNode = e.Node;
                    if (e.Node.Nodes.Count > 0)
                        CheckAllChild(e.Node);
                    CheckAllParent(e.Node);
                }
            }
        }
        /// <summary>
        /// Copies the parent's state onto every descendant, depth first.
        /// </summary>
        private void CheckAllChild(TreeNode treeNode)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                tn.Checked = treeNode.Checked;
                if (tn.Nodes.Count > 0)
                    CheckAllChild(tn);
            }
        }
        /// <summary>
        /// A parent becomes checked only when all its direct children are checked; for example,
        /// with 2 of 3 children checked the parent is unchecked. The same test then runs on the
        /// grandparent, and so on up to the root.
        /// </summary>
        private void CheckAllParent(TreeNode treeNode)
        {
            if (treeNode.Parent != null)
            {
                int checkCount = 0;
                foreach (TreeNode tn in treeNode.Parent.Nodes)
                    if (tn.Checked)
                        checkCount++;
                treeNode.Parent.Checked = (treeNode.Parent.Nodes.Count == checkCount);
                CheckAllParent(treeNode.Parent);
            }
        }
        private void TreeExpandTx_Click(object sender, EventArgs e)
        {
            MainTv.ExpandAll();
        }
        private void TreeCollapseTs_Click(object sender, EventArgs e)
        {
            MainTv.CollapseAll();
        }
        /// <summary>
        /// Searches in pre-order starting at the selected node itself, so a selection that already
        /// matches stays put. A node matches if its lower-cased text contains the lower-cased
        /// query, or if the pinyin helper accepts it. If nothing matches before the end of the
        /// tree, the first root is selected. A blank query changes nothing.
        /// </summary>
        private void FindItemTb_TextChanged(object sender, EventArgs e)
        {
            string hz = FindItemTb.Text.Trim();
            if (!string.IsNullOrEmpty(hz))
            {
                hz = hz.ToLower();
                TreeNode t = MainTv.SelectedNode;
                if (t == null) t = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
                if (t != null)
                {
                    while (t != null)
                    {
                        string txtTistr = t.Text;
                        if (txtTistr.ToLower().Contains(hz) ||
                                (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(txtTistr, hz, 1)))
                            break;
                        t = FindNextNode(t);
                    }
                    if (t != null)
                    {
                        MainTv.SelectedNode = t;
                        return;
                    }
                    TreeNode firstNode = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
                    MainTv.SelectedNode = firstNode;
                }
            }
        }
        /// <summary>
        /// Pre-order successor: the first child if there is one, else the next sibling, else the
        /// next sibling of the nearest ancestor that has one. It returns null after the last node,
        /// and callers treat that as wrap to the first root.
        /// </summary>
        private TreeNode FindNextNode(TreeNode treeNode)
        {
            TreeNode nextNodeToFind;
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                nextNodeToFind = treeNode.Nodes[0];
            else if (treeNode.NextNode != null)
                nextNodeToFind = treeNode.NextNode;
            else
            {
                while ((treeNode = treeNode.Parent) != null)
                    if (treeNode.NextNode != null)
                    {
                        nextNodeToFind = treeNode.NextNode;
                        return nextNodeToFind;
                    }
                nextNodeToFind = null;
            }
            return nextNodeToFind;
        }

        /// <summary>
        /// Steps one node past the current selection, wrapping to the first root, and then reruns
        /// the inclusive search from there. The result is the next match after the current one
        /// rather than the same node again. F3 and Enter both route here.
        /// </summary>
        private void FindItemNextTs_Click(object sender, EventArgs e)
        {
            TreeNode t = MainTv.SelectedNode;
            if (t != null)
                t = FindNextNode(t);
            if (t == null)
                t = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
            if (t != null)
            {
                MainTv.SelectedNode = t;
                FindItemTb_TextChanged(null, null);
            }
        }
        private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                FindItemNextTs_Click(null, null);
        }

        /// <summary>
        /// Lazy pre-order enumeration over the whole tree, in the same order FindNextNode follows.
        /// </summary>
        private IEnumerable<TreeNode> AllNodesUseLoop(TreeNodeCollection treeNodeCollection)
        {
            foreach (TreeNode t in treeNodeCollection)
            {
                yield return t;
                if (t.Nodes != null && t.Nodes.Count > 0)
                    foreach (var item in AllNodesUseLoop(t.Nodes))
                        yield return item;
            }
        }
        #endregion = = = = = Tree = = = = =

        #region = = = = = Backage = = = = =

        /// <summary>
        /// The dialog edits the page settings of the shared print document returned by
        /// SchedulePrintDocument.Instance().
        /// </summary>
        private void PrintSetupBtn_Click(object sender, EventArgs e)
        {
            PageSetupDialog ps = new PageSetupDialog
            {
                Document = SchedulePrintDocument.Instance()
            };
            ps.ShowDialog();
        }

        #endregion = = = = = Backage = = = = =

        #region = = = = = Export = = = = =

        private void ExportToExcelBtn_Click(object sender, EventArgs e)
        {
            // An empty list means no checked member node was found, so the user is told and
            // nothing else happens.
            List<Values<string, IList<EntityIdf>>> selListGroup = GetSelectedGroup();
            if (selListGroup.Count == 0)
            {
                ExUI.ShowInfo("没有可导出的内容!");
                return;
            }
            // Dots in the solution name become underscores for the suggested file name, e.g.
            // "Term.A" becomes "Term_A". A null or empty name is passed on unchanged.
            string filename = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(filename))
                filename = filename.Replace('.', '_');
            string excelFilename = ExFileDialog.GetSaveFileName("保存表格文件", filename, VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(excelFilename))
            {
            }
        }
        /// <summary>
        /// Collects checked, EntityIdf-tagged nodes in tree order. A new group starts whenever the
        /// parent text differs from the previous group's, so members of A (x, y) then B (z) give
        /// [("A",[x,y]), ("B",[z])]. Root-level members get a null key.
        /// </summary>
        private List<Values<string, IList<EntityIdf>>> GetSelectedGroup()
        {
            // When checkBox1 is checked the set is null and an entity appearing under several
            // parents is collected each time. Otherwise only its first occurrence, by EntityId, is
            // kept.
            RBTreeSet20<long> setItems = checkBox1.Checked ? null : new RBTreeSet20<long>();
            List<Values<string, IList<EntityIdf>>> list = new List<Values<string, IList<EntityIdf>>>();
            Values<string, IList<EntityIdf>> g = null;
            foreach (TreeNode r in AllNodesUseLoop(MainTv.Nodes))
            {
                if (r.Tag != null && r.Checked && r.Tag is EntityIdf && (setItems == null || !setItems.Contains((r.Tag as EntityIdf).EntityId)))
                {
                    if (setItems != null)
                        setItems.Add((r.Tag as EntityIdf).EntityId);
                    string ss = r.Parent == null ? null : r.Parent.Text;
                    if (g == null || g.V0 != ss)
                    {
                        g = new Values<string, IList<EntityIdf>>
                        {
                            V0 = ss,
                            V1 = new List<EntityIdf>()
                        };
                        list.Add(g);
                    }
                    g.V1.Add(r.Tag as EntityIdf);
                }
            }
            return list;
        }

        #endregion = = = = = Export = = = = =

        #region = = = = = Print = = = = =
        
        private void PrintBtn_Click(object sender, EventArgs e)
        {
            List<Values<string, IList<EntityIdf>>> selListGroup = GetSelectedGroup();
            if (selListGroup.Count == 0)
            {
                ExUI.ShowInfo("没有可打印的内容!");
                return;
            }
            // Sorts the selected entities by runtime type into squads, teachers and classrooms.
            // Entities of any other type are left out of all three lists.
            List<EnVCSquad> AllSquad = new List<EnVCSquad>();
            List<EnVCTeacher> AllTeather = new List<EnVCTeacher>();
            List<EnVCClassroom> AllClassroom = new List<EnVCClassroom>();
            foreach (var g in selListGroup)
            {
                foreach (var r in g.V1)
                {
                    ISlnEntity entity = r.GetEntity();
                    if (entity is EnVCSquad)
                        AllSquad.Add(entity as EnVCSquad);
                    else if (entity is EnVCTeacher)
                        AllTeather.Add(entity as EnVCTeacher);
                    else if (entity is EnVCClassroom)
                        AllClassroom.Add(entity as EnVCClassroom);
                }
            }
        }

        #endregion = = = = = Print = = = = =

        #region = = = = = ISchedulePanel = = = = =

        public IRootEntity Entity => null;
        public string EntityText => null;
        /// <summary>
        /// Rebuilding on a schedule change recreates every node, so previous check marks and
        /// selection are lost.
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            if (e.Kind == UIEventKind.NowSolutionScheduleChanged)
                BuildTree();
        }
        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
        }
        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }
        public void RebuildScheduleAndLoadData()
        {
        }
        public void ReLoadScheduleData()
        {
        }

        #endregion = = = = = ISchedulePanel = = = = =

        /// <summary>
        /// Both button groups share this handler, so each case string must match an item text added
        /// in the designer exactly. Text with no matching case does nothing.
        /// </summary>
        private void buttonGroup1_ItemClick(object sender, ButtonGroupEventArgs e)
        {
            string ss = e.Value;
            switch (ss)
            {
                case "向导-行政班":
                    HandleBaseHelper.ExecuteOpenForm(MenuItemId.WzXzb);
                    break;
                case "组织行政班":
                    HandleBaseHelper.ExecuteOpenForm(MenuItemId.XzbZz);
                    break;
                case "向导-会考班":
                    HandleBaseHelper.ExecuteOpenForm(MenuItemId.WzHkb);
                    break;
                case "组织会考班":
                    HandleBaseHelper.ExecuteOpenForm(MenuItemId.HkbZz);
                    break;
                case "会考班搬迁":
                    HandleBaseHelper.ExecuteOpenForm(MenuItemId.HkbBq);
                    break;
            }
        }
    }
}
