/*
 * Shows the results of a schedule run. On the left is a tree of schedules and two grids that list
 * severe failures and warnings from the solution engine, with an overall score. On the right are a
 * main schedule panel, a reference panel and a detail panel. Load creates the two grid binders,
 * and Shown then builds the tree and fills the grids, so the binders exist before any reload.
 * Picking a tree node or opening a grid row routes an entity through OnEntityFocused, which either
 * retargets the main panel or only the detail panel. Outside UI events are fanned out to all three
 * panels and followed by a reload of the grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Framework;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX4.ClientUI.VC3;
using CalnoVia.MINEREX5.SolutionEngine;
using System.Drawing;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    public partial class Step4_Schedule3_Rep : Form, ISchedulePanel
    {
        #region 成员变量

        /// <summary>
        /// Binders for the failure grid and the warning grid, both created in Load and null before
        /// it. ReLoadDutyData dereferences them, so it must not run earlier; the designer sets the
        /// checkboxes' Checked before wiring their CheckedChanged, so no reload fires during
        /// InitializeComponent.
        /// </summary>
        IGridViewBind<ViewFailedAndWarnItem> dutyFailGridViewBind;
        IGridViewBind<ViewFailedAndWarnItem> dutyWarnGridViewBind;

        #endregion

        #region 构造函数及核心方法

        /// <summary>
        /// Delegates to the main schedule panel, so it reports whatever entity that panel currently
        /// shows.
        /// </summary>
        public IRootEntity Entity
        {
            get
            {
                return schedulePanelMain.Entity;
            }
        }

        public string EntityText
        {
            get
            {
                // Always null here; the main caption text comes from schedulePanelMain.EntityText
                // instead.
                return null;
            }
        }

        public Step4_Schedule3_Rep()
        {
            InitializeComponent();
        }

        private void Step4_Schedule3_Rep_Load(object sender, EventArgs e)
        {
            dutyFailGridViewBind = new GridViewBind<ViewFailedAndWarnItem>
                (DutyFailGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            dutyWarnGridViewBind = new GridViewBind<ViewFailedAndWarnItem>
                (DutyWarnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        }


        /// <summary>
        /// Shown follows Load, so both grid binders are already in place when the grids are filled
        /// here.
        /// </summary>
        private void Step4_Schedule3_Rep_Shown(object sender, EventArgs e)
        {
            LoadScheduleListTree();
            ReLoadDutyData();
        }

        /// <summary>
        /// Rebuilds both grids, the tab caption and the score label from the solution engine. With
        /// no engine, it binds empty lists and resets the captions, so stale rows never survive an
        /// engine going away.
        /// </summary>
        private void ReLoadDutyData()
        {
            if (VC4WinFmApp.SolutionEngine == null)
            {
                dutyFailGridViewBind.Binding(new List<ViewFailedAndWarnItem>());
                dutyWarnGridViewBind.Binding(new List<ViewFailedAndWarnItem>());
                DutyPage.Text = "执行环节";
                ScheduleValueLab.Text = "整体评分";
                return;
            }

            //----
            IList<DtFailedAndWarnItem> failList = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetFailedActList();
            List<ViewFailedAndWarnItem> results = new List<ViewFailedAndWarnItem>();
            foreach (var item in failList)
            {
                results.Add(new ViewFailedAndWarnItem(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(), item));
            }
            dutyFailGridViewBind.Binding(results);
            // The tab caption carries the count of severe failures, for example 3 failures gives
            // "执行环节[严重执行失败3处]".
            DutyPage.Text = "执行环节[严重执行失败" + results.Count + "处]";

            //---
            IList<DtFailedAndWarnItem> warnList = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetWarnActList();
            List<ViewFailedAndWarnItem> results2 = new List<ViewFailedAndWarnItem>();
            foreach (var item in warnList)
            {
                // A warning is kept only if its cause matches a checked box. Warnings with any
                // other cause are dropped even when all four boxes are checked.
                if ((WarnShowMarchFailCb.Checked && item.Cause == FailedAndWarnCause.Warn4MarchFail)
                    || (WarnShowBumpyCb.Checked && item.Cause == FailedAndWarnCause.Warn4Bumpy)
                    || (WarnShowTchTireCb.Checked && item.Cause == FailedAndWarnCause.Warn4TchTire)
                    || (WarnShowAbsRuleCb.Checked && item.Cause == FailedAndWarnCause.Warn4AbsRule))
                {
                    results2.Add(new ViewFailedAndWarnItem(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(), item));
                }
            }
            dutyWarnGridViewBind.Binding(results2);

            //----
            int actCount = VC4WinFmApp.SolutionEngine.scheduleMngImpl.ActCount;
            // No score is shown when there are no acts, which also avoids dividing by zero below,
            // or when any severe failure exists.
            if (actCount == 0 || results.Count > 0)
            {
                ScheduleValueLab.Text = "整体评分";
            }
            else
            {
                // Uses the unfiltered warning count, so unchecking boxes does not change the
                // score. Integer division truncates: 200 acts with 10 warnings gives 95 "(终审)",
                // while 199 acts with 10 warnings gives 18900/199 = 94 "(优秀)". Below 85 the suffix
                // is null and concatenates as empty.
                int score = ((actCount - warnList.Count) * 100 / actCount);
                ScheduleValueLab.Text = "整体评分[" + score +"]" + (score >= 95 ? "(终审)" : score >= 90 ? "(优秀)" : score >= 85 ? "(良)" : null);
            }
        }


        /// <summary>
        /// Shared by all four warning checkboxes; any toggle re-filters by rebuilding both grids.
        /// </summary>
        private void WarnShowMarchFailCb_CheckedChanged(object sender, EventArgs e)
        {
            ReLoadDutyData();
        }

        #endregion

        #region  核心方法

        /// <summary>
        /// The root returned by the builder is not shown; only its children become top-level nodes.
        /// Selecting the first node raises AfterSelect, which opens that node's schedule straight
        /// away.
        /// </summary>
        private void LoadScheduleListTree()
        {
            this.ScheduleListTreeView.Nodes.Clear();

            if (VC4WinFmApp.SolutionEngine != null)
            {
                EntityTreeNode entityNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForScheduleList();

                foreach (var item in entityNode.Nodes)
                {
                    this.ScheduleListTreeView.Nodes.Add(CreateTreeNode(item));
                }

                if (this.ScheduleListTreeView.Nodes.Count > 0)
                {
                    this.ScheduleListTreeView.ExpandAll();
                    this.ScheduleListTreeView.SelectedNode = this.ScheduleListTreeView.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Recursive copy in which child groups come before the group's own members. Only member
        /// nodes get an EntityIdf in Tag, and AfterSelect relies on that to tell members from
        /// groups.
        /// </summary>
        private TreeNode CreateTreeNode(EntityTreeNode entityTreeNode)
        {
            var result = new TreeNode() { Text = entityTreeNode.Name };

            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (var item in entityTreeNode.Nodes)
                {
                    result.Nodes.Add(CreateTreeNode(item));
                }
            }

            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf item in entityTreeNode.MemberList)
                {
                    TreeNode node = new TreeNode() { Text = item.Name, Tag = item };
                    result.Nodes.Add(node);
                }
            }

            return result;
        }

        #endregion

        #region 树视图

        /// <summary>
        /// The tree is owner-drawn for text. Only a state exactly equal to Selected is painted
        /// white-on-dark-blue by hand; every other state falls back to default drawing after the
        /// white background fill.
        /// </summary>
        private void ScheduleListTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, this.ScheduleListTreeView.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void TreeExpandTx_Click(object sender, EventArgs e)
        {
            this.ScheduleListTreeView.ExpandAll();
        }

        private void TreeCollapseTs_Click(object sender, EventArgs e)
        {
            this.ScheduleListTreeView.CollapseAll();
        }

        /// <summary>
        /// Returns the next node in depth-first pre-order: the first child, else the next sibling,
        /// else the next sibling of the nearest ancestor that has one. For a last leaf under a last
        /// group it climbs to the top and returns null, meaning the end of the tree.
        /// </summary>
        private TreeNode FindItemNextNode(TreeNode treeNode)
        {
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                return treeNode.Nodes[0];
            }
            else if (treeNode.NextNode != null)
            {
                return treeNode.NextNode;
            }
            else
            {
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

        #endregion

        #region 树现实快速查找

        private void Step4_Schedule3_Rep_KeyDown(object sender, KeyEventArgs e)
        {
            // Works while the tree or search box has focus because the form has KeyPreview set.
            if (e.KeyCode == Keys.F3 )
            {
                FindItemNextTs_Click(null, null);
            }
        }

        /// <summary>
        /// Steps one node past the selection and wraps to the first root at the end. It then reruns
        /// the text search from there, so repeated presses walk through successive matches.
        /// </summary>
        private void FindItemNextTs_Click(object sender, EventArgs e)
        {
            TreeNode node = this.ScheduleListTreeView.SelectedNode;

            if (node != null)
                node = FindItemNextNode(node);

            if (node == null)
                node = this.ScheduleListTreeView.Nodes.Count == 0 ? null : this.ScheduleListTreeView.Nodes[0];

            if (node != null)
            {
                this.ScheduleListTreeView.SelectedNode = node;
                FindItemTb_TextChanged(null, null);
            }
        }

        private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                FindItemNextTs_Click(null, null);
            }
        }

        /// <summary>
        /// Searches forward from the current selection, inclusive, so typing more characters keeps
        /// the current node if it still matches. Matching is a case-insensitive substring test or
        /// the HzPyConvert check. Empty or blank text does nothing.
        /// </summary>
        private void FindItemTb_TextChanged(object sender, EventArgs e)
        {
            string text = this.FindItemTb.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.ToLower();

                TreeNode node = this.ScheduleListTreeView.SelectedNode;
                if (node == null)
                    node = this.ScheduleListTreeView.Nodes.Count == 0 ? null : this.ScheduleListTreeView.Nodes[0];

                if (node != null)
                {
                    do
                    {
                        if (node.Text.ToLower().Contains(text) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(node.Text, text, 1)))
                        {
                            this.ScheduleListTreeView.SelectedNode = node;
                            return;
                        }
                        else
                        {
                            node = FindItemNextNode(node);
                        }

                    }
                    while (node != null);

                    // No match before the end of the tree resets the selection to the first root;
                    // the search does not wrap to scan nodes above the start.
                    TreeNode root = this.ScheduleListTreeView.Nodes.Count == 0 ? null : this.ScheduleListTreeView.Nodes[0];
                    this.ScheduleListTreeView.SelectedNode = root;
                }
            }
        }

        #endregion


        #region 事件处理核心

        /// <summary>
        /// Only the first entity of the list is used. Events from UIRoot retarget the main panel
        /// and forward any act or time focus to every panel; events from any other sender only
        /// update the detail panel.
        /// </summary>
        internal void OnEntityFocused(object sender, RefScheduleArgs e)
        {
            IRootEntity entity = e.Value != null && e.Value.Count > 0 ? e.Value[0] : null;
            if (sender == VC4WinFmApp.UIRoot)
            {
                schedulePanelMain.Entity = entity;
                MainSchedultText.Text = schedulePanelMain.EntityText;
                if (e.GetLessonAct() != null || e.GetVcTime() != default(VcTime))
                {
                    FocusedCellEventHandler(this, new FocusedCellEventArgs() { FocuseToAct = e.GetLessonAct(), FocuseToTime = e.GetVcTime() });
                }
                return;
            }

            scheduleDetailPanel1.SetEntity(entity);
            if (e.GetVcTime() != default(VcTime))
            {
                scheduleDetailPanel1.FocusedCellEventHandler(this, new FocusedCellEventArgs() { FocuseToTime = e.GetVcTime() });
            }
        }

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            // The default event kind also rebuilds the schedule tree before the panels are
            // notified.
            if (e.Kind == default(UIEventKind))
            {
                LoadScheduleListTree();
            }
            schedulePanelMain.UIEventHandler(sender, e);
            scheduleDetailPanel1.UIEventHandler(sender, e);
            refPanel1.UIEventHandler(sender, e);
            // Runs after the panels update, so the grids and score reflect the same engine state
            // they now show.
            ReLoadDutyData();
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            schedulePanelMain.FocusedCellEventHandler(sender, e);
            scheduleDetailPanel1.FocusedCellEventHandler(sender, e);
            refPanel1.FocusedCellEventHandler(sender, e);
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
            refPanel1.ReferenceActEventHandler(sender, e);
            // The reference caption is read after the panel handles the event, so it shows the new
            // reference entity.
            toolStripLabel2.Text = refPanel1.EntityText;
        }

        #endregion

        #region 操作相关的

        private void ScheduleListTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            EntityIdf id = e.Node.Tag as EntityIdf;
            // Group nodes have no EntityIdf, so the list passed on then holds a single null
            // entity.
            IRootEntity ent = id != null && id.HasValue ? id.GetEntity() as IRootEntity : null;
            RefScheduleArgs args = new RefScheduleArgs() { Value = new List<IRootEntity>() { ent } };
            VC4WinFmApp.OpenScheduleFm(VC4WinFmApp.UIRoot, args);
        }

        private void OpenWarnMMitem_Click(object sender, EventArgs e)
        {
            // The warn menu item and a double-click on the warn grid read the warning binder. The
            // fail menu item and the fail grid fall through to the failure binder.
            ViewFailedAndWarnItem item = sender == OpenWarnMMitem || sender == DutyWarnGrid ? dutyWarnGridViewBind.Current : dutyFailGridViewBind.Current;
            if (item != null)
            {
                EnVCLesson lesson = ((EnVCLessonAct)item.Value).Lesson;

                RefScheduleArgs args = new RefScheduleArgs() { Value = new List<IRootEntity>() };
                args.SetLessonAct(item.Value);
                // A time is passed only for acts already placed in the schedule; otherwise it
                // stays default and OnEntityFocused skips time focus.
                args.SetVcTime(item.Value.IsInSchedule ? ((EnVCLessonAct)item.Value).Time : default(VcTime));

                // Teacher-related warnings focus one teacher: the item's own entity if set, else
                // the lesson's first teacher. All other causes focus every squad of the lesson.
                if (item.FailedCause == FailedAndWarnCause.Warn4TchTire
                    || item.FailedCause == FailedAndWarnCause.Warn4MarchFail)
                {
                    IRootEntity enit = item.Entity != null ? VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().GetEntity(item.Entity)
                        : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id);
                    args.Value.Add(enit);
                }
                else
                {
                    foreach (var squadId in lesson.EachSquadId())
                        args.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(squadId));
                }

                // Passing UIRoot as sender makes OnEntityFocused take the main-panel branch.
                OnEntityFocused(VC4WinFmApp.UIRoot, args);
            }
        }

        private void DutyWarnGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click moves the current row to the clicked one first, so the context menu's
            // open action reads the row under the mouse.
            if (e.Button == MouseButtons.Right)
            {
                if (sender == DutyFailGrid)
                {
                    DataGridView.HitTestInfo hit = DutyFailGrid.HitTest(e.X, e.Y);
                    dutyFailGridViewBind.Position = hit.RowIndex;
                }
                else if (sender == DutyWarnGrid)
                {
                    DataGridView.HitTestInfo hit = DutyWarnGrid.HitTest(e.X, e.Y);
                    dutyWarnGridViewBind.Position = hit.RowIndex;
                }
            }

        }

        public void RebuildScheduleAndLoadData()
        {
        }

        public void ReLoadScheduleData()
        {
        }

        #endregion
    }
}
