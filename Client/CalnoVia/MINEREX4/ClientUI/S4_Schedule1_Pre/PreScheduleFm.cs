/*
 * Runs a form for placing pre-schedule acts on a timetable by drag and drop. Selecting a node in
 * the left tree loads that entity's acts from preScheduleMng into EditGrid, one act per time cell.
 * Acts that cannot be placed, because their time is disabled or the cell is taken, are grouped as
 * rows in ActSumaryGrid. Dragging from a summary row or a cell and dropping on a cell sets the
 * act's Time; dropping on the summary grid resets it to default; either way the view is rebuilt.
 * Load must run first because it creates Solution, ActSumaryBind and the cell event hooks that
 * every handler relies on. preScheduleMng is saved by the save button or when the form closes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind.WinForm;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
    public class PreScheduleFm : Form
    {
        /// <summary>
        /// Supplies the acts for DispalySchedule and tracks unsaved changes through IsChanged and
        /// Save, which the save button and FormClosing both read.
        /// </summary>
        private PreScheduleMng preScheduleMng;
        /// <summary>
        /// Where the left button was last pressed, in the sender's coordinates; MouseMove hit-tests
        /// the summary row at this point, not at the current pointer.
        /// </summary>
        private Point orginMouseDownPoint;
        /// <summary>
        /// The point the drag threshold is measured from; reset on each left press and each time a
        /// move crosses the threshold.
        /// </summary>
        private Point curMouseMovePoint;

        /// <summary>
        /// Created in Load; DispalySchedule and DragEnter use it to ask whether a time slot is
        /// enabled.
        /// </summary>
        private VcSolution Solution { get; set; }

        /// <summary>
        /// Created in Load and rebound with a new list on every DispalySchedule call; MouseMove
        /// reads its Position and Current to find the dragged row.
        /// </summary>
        private IGridViewBind<ViewPreScheduleActSumary> ActSumaryBind { get; set; }

        public PreScheduleFm()
        {
            preScheduleMng = new PreScheduleMng();

            InitializeComponent();
        }

        private void PreScheduleFm_Load(object sender, System.EventArgs e)
        {
            // Cells are drawn before InitDragDrop runs because that method hooks events on each
            // cell that EachCell returns at that moment.
            Solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // ActSumaryBind must exist before LoadScheduleList, since selecting the first node
            // raises AfterSelect and DispalySchedule binds the summary list.
            EditGrid.DrawGridCells(VC4WinFmApp.SolutionEngine.Solution, VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);

            //拖动
            InitDragDrop();

            //详情表格传 CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel
            ActSumaryBind = new GridViewBind<ViewPreScheduleActSumary>(ActSumaryGrid,
                VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            //加载列表
            LoadScheduleList();

            //记录窗体状态
            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        //=================================================================================================   树操作

        private void ScheduleTreeExpandTs_Click(object sender, System.EventArgs e)
        {
            ScheduleListTreeView.ExpandAll();
        }

        private void ScheduleTreeCollapseTs_Click(object sender, System.EventArgs e)
        {
            ScheduleListTreeView.CollapseAll();
        }

        private void FindItemNextTs_Click(object sender, System.EventArgs e)
        {
            // Starts at the pre-order successor of the selection, or at the first root when
            // nothing is selected or the end is reached, then reruns the search from there. For
            // example, if the selected node matches, Enter moves on to the next match instead of
            // staying.
            var backNode = ScheduleListTreeView.SelectedNode;
            var curNode = (backNode == null) ? null : GetNextTreeNode(backNode);
            if (curNode == null) curNode = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];
            if (curNode != null)
            {
                ScheduleListTreeView.SelectedNode = curNode;
                //更新结果
                FindItemTb_TextChanged(null, null);
            }
        }

        private void FindItemTb_TextChanged(object sender, System.EventArgs e)
        {
            // The search is case-insensitive and an empty or blank box leaves the selection
            // unchanged.
            var find = FindItemTb.Text.Trim();
            if (string.IsNullOrEmpty(find)) return;
            find = find.ToLower();
            var curNode = ScheduleListTreeView.SelectedNode;
            if (curNode == null) curNode = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];
            if (curNode == null) return;
            // Walks forward in pre-order from the current node to the end of the tree without
            // wrapping; if nothing matches, the first root is selected.
            while (true)
            {
                var nodeText = curNode.Text;
                // A node matches when its text contains the search, or when the converter reports
                // a match; a null converter counts as no match.
                if (nodeText.ToLower().Contains(find) || (VCClientAppCommon.HzPyConvert?.IsKnowTheHz(nodeText, find, 1) ?? false))
                {
                    ScheduleListTreeView.SelectedNode = curNode;
                    return;
                }
                curNode = GetNextTreeNode(curNode);
                if (curNode == null) break;
            }
            var firstNode = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];
            ScheduleListTreeView.SelectedNode = firstNode;
        }

        private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                FindItemNextTs_Click(null, null);
        }

        //获取下一个TreeNode
        private TreeNode GetNextTreeNode(TreeNode treeNode)
        {
            // Returns the pre-order successor: first child, else next sibling, else the next
            // sibling of the nearest ancestor that has one, else null. With roots A (children A1,
            // A2) and B, A2 yields B. Collapsed children are visited too.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0) return treeNode.Nodes[0];
            if (treeNode.NextNode != null) return treeNode.NextNode;
            treeNode = treeNode.Parent;
            while (treeNode != null)
            {
                if (treeNode.NextNode != null) return treeNode.NextNode;
                treeNode = treeNode.Parent;
            }
            return null;
        }

        //===================================================================================================  数据操作

        private void ScheduleListTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            var point = new Point(e.X, e.Y);
            // GetNodeAt hit-tests the whole row, so a click anywhere on a tall row selects it.
            var temNode = ScheduleListTreeView.GetNodeAt(point);
            //由于有可能行高较大,点击行内,可能会没有选择其任何行,所以加入人性化处理,如果点击当前行的任意处,均可以选择
            if (temNode != null)
                ScheduleListTreeView.SelectedNode = temNode;
        }

        private void ScheduleListTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The node area is painted white first so that a previously selected background is
            // erased when the node is redrawn.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            // This is an exact comparison, so the custom colors apply only when Selected is the
            // sole state flag; other states use default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, ScheduleListTreeView.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void LoadScheduleList()
        {
            // The engine's root node is not shown; its children become the top-level nodes.
            ScheduleListTreeView.Nodes.Clear();
            var treeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForProSchedule();
            foreach (var childTreeNode in treeNode.Nodes)
            {
                ScheduleListTreeView.Nodes.Add(BuiderNode(childTreeNode));
            }
            // Selecting the first node raises AfterSelect, which displays that entity's schedule.
            if (ScheduleListTreeView.Nodes.Count > 0)
            {
                ScheduleListTreeView.ExpandAll();
                ScheduleListTreeView.SelectedNode = ScheduleListTreeView.Nodes[0];
            }
        }

        private TreeNode BuiderNode(CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityTreeNode)
        {
            // Group nodes carry entityTreeNode.Value in Tag, while member leaves carry the
            // EntityIdf itself; child groups are added before members.
            var treeNode = new TreeNode() { Text = entityTreeNode.Name, Tag = entityTreeNode.Value };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (var childTreeNode in entityTreeNode.Nodes)
                    treeNode.Nodes.Add(BuiderNode(childTreeNode));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var entityIdf in entityTreeNode.MemberList)
                {
                    var childTreeNode = new TreeNode() { Text = entityIdf.Name, Tag = entityIdf };
                    treeNode.Nodes.Add(childTreeNode);
                }
            }
            return treeNode;
        }

        private void ScheduleListTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // For a node whose Tag is not an EntityIdf, this passes null to DispalySchedule.
            var entityIdf = e.Node.Tag as EntityIdf;
            DispalySchedule(entityIdf);
        }

        private void DispalySchedule(EntityIdf entityIdf)
        {
            // Every cell is cleared before placement, so acts from the previous entity do not
            // remain.
            EditGrid.Entity = entityIdf;
            foreach (var gridCell in EditGrid.EachCell())
                gridCell.Act = null;
            var preScheduleActs = preScheduleMng.GetPreScheduleActs(entityIdf);
            var viewPreScheduleActs = new List<ViewPreScheduleActSumary>();
            if (preScheduleActs != null)
            {
                foreach (var preScheduleAct in preScheduleActs)
                {
                    // An act goes into the grid only when its time is enabled and its cell is
                    // empty; a double act also needs the following slot empty. For example, a
                    // double act at section 3 needs sections 3 and 4 free, and both cells then
                    // share one label object. Any act that cannot be placed is grouped into the
                    // summary list.
                    if (Solution.TimeIsEnabled(preScheduleAct.Time, preScheduleAct.IsDblAct))
                    {
                        if (EditGrid[preScheduleAct.Time].Act == null && (!preScheduleAct.IsDblAct || EditGrid[preScheduleAct.Time.GetNext()].Act == null))
                        {
                            EditGrid[preScheduleAct.Time].Act = BuilderViewPreScheduleAct(preScheduleAct);
                            if (preScheduleAct.IsDblAct)
                                EditGrid[preScheduleAct.Time.GetNext()].Act = EditGrid[preScheduleAct.Time].Act;
                        }
                        else
                            InitViewPreScheduleActSumary(viewPreScheduleActs, preScheduleAct);
                    }
                    else
                        InitViewPreScheduleActSumary(viewPreScheduleActs, preScheduleAct);
                }
            }
            // Binds even an empty list, which clears the summary grid when every act was placed.
            ActSumaryBind.Binding(viewPreScheduleActs);
        }

        private void InitViewPreScheduleActSumary(List<ViewPreScheduleActSumary> list, PreScheduleAct4UI preScheduleAct4UI)
        {
            // Rows are keyed on the first act's GradeLessonId, LessonId and IsDblAct; a matching
            // act joins that row's Values instead of creating a new row.
            var viewPreScheduleActSumary = list.FirstOrDefault((ViewPreScheduleActSumary v) => v.Values[0].GradeLessonId == preScheduleAct4UI.GradeLessonId
                && v.Values[0].LessonId == preScheduleAct4UI.LessonId && v.Values[0].IsDblAct == preScheduleAct4UI.IsDblAct);

            if (viewPreScheduleActSumary != null) { viewPreScheduleActSumary.Values.Add(preScheduleAct4UI); return; }

            var viewPreScheduleAct = BuilderViewPreScheduleAct(preScheduleAct4UI);

            // The row columns are copied from the label slots: footer to classroom, title to
            // grade, subtitle to squad, note to subject and remark to teacher. Length is 2 for a
            // double act and 1 otherwise.
            list.Add(viewPreScheduleActSumary = new ViewPreScheduleActSumary()
            {
                ClassroomName = viewPreScheduleAct.GetFooter(),
                GradeName = viewPreScheduleAct.GetTitle(),
                Length = preScheduleAct4UI.IsDblAct ? 2 : 1,
                SquadName = viewPreScheduleAct.GetSubtitle(),
                SubjectName = viewPreScheduleAct.GetNote(),
                TeacherName = viewPreScheduleAct.GetRemark(),
                Values = new List<PreScheduleAct4UI> { preScheduleAct4UI }
            });
        }

        private ScheduleActLabels BuilderViewPreScheduleAct(PreScheduleAct4UI preScheduleAct4UI)
        {
            // Without a Lesson, only grade and subject come from GradeLesson, so footer, subtitle
            // and remark stay unset.
            if (preScheduleAct4UI.Lesson == null)
            {
                var viewGradeLesson = new ViewGradeLesson(preScheduleAct4UI.GradeLesson);
                var labels = new ScheduleActLabels();
                labels.SetCurrentAct(preScheduleAct4UI);
                labels.SetTitle(viewGradeLesson.GradeName);
                labels.SetNote(viewGradeLesson.SubjectName);
                return labels;
            }
            else
            {
                var viewLesson = ViewBuilder.BuilderViewLesson(preScheduleAct4UI.Lesson, null);
                var labels = new ScheduleActLabels();
                labels.SetCurrentAct(preScheduleAct4UI);
                labels.SetTitle(viewLesson.GradeName);
                labels.SetNote(viewLesson.SubjectNames);
                labels.SetFooter(viewLesson.ClassroomNames);
                labels.SetSubtitle(viewLesson.SquadNames);
                labels.SetRemark(viewLesson.TeacherNames);
                return labels;
            }
        }

        //================================================================================================== 拖动

        private void InitDragDrop()
        {
            // The summary grid and every edit cell share the same five handlers, so each handler
            // branches on sender.
            ActSumaryGrid.AllowDrop = true;

            ActSumaryGrid.DragDrop += ActSumaryGrid_DragDrop;
            ActSumaryGrid.DragEnter += ActSumaryGrid_DragEnter;
            ActSumaryGrid.QueryContinueDrag += ActSumaryGrid_QueryContinueDrag;
            ActSumaryGrid.MouseDown += ActSumaryGrid_MouseDown;
            ActSumaryGrid.MouseMove += ActSumaryGrid_MouseMove;

            foreach (var item in EditGrid.EachCell())
            {
                item.AllowDrop = true;

                item.DragDrop += ActSumaryGrid_DragDrop;
                item.DragEnter += ActSumaryGrid_DragEnter;
                item.QueryContinueDrag += ActSumaryGrid_QueryContinueDrag;
                item.MouseDown += ActSumaryGrid_MouseDown;
                item.MouseMove += ActSumaryGrid_MouseMove;
            }
        }

        private void PreScheduleFm_MouseMove(object sender, MouseEventArgs e)
        {
            // Here sender is the form, so neither drag branch fires; the call only advances
            // curMouseMovePoint while the left button is held.
            ActSumaryGrid_MouseMove(sender, e);
        }

        private void ActSumaryGrid_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Focus highlighting is removed from all focused cells once the drop happens.
            if (e.Action == DragAction.Drop)
            {
                foreach (var item in EditGrid.EachFocusedCell())
                {
                    item.IsFocused = false;
                }
            }
        }

        //把该被拖动的值获取以备Drag_Drop事件
        private void ActSumaryGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point is recorded only for the left button, but focus is cleared and
            // reassigned for any button.
            if (e.Button == MouseButtons.Left)
            {
                orginMouseDownPoint = e.Location;
                curMouseMovePoint = e.Location;
            }
            foreach (var item in EditGrid.EachCell())
            {
                if(item.IsFocused)
                item.IsFocused = false;
            }
            // Focuses the pressed cell and, for a double act, the next section's cell as well, so
            // both halves show as one selection.
            if (sender is PreScheduleEditCell)
            {
                var cell = sender as PreScheduleEditCell;
                cell.IsFocused = true;
                if (cell.Act != null && cell.Act.GetCurrentAct().IsDblAct)
                    EditGrid[cell.Time.GetNext()].IsFocused = true;
            }
        }

        //鼠标移动时,开始拖动, 但设置刚开始拖动的阀值,防止误差情况
        private void ActSumaryGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag step needs a move of 5 pixels or more on either axis from the last counted
            // point. A press at (10,10) then a move to (13,14) does nothing, while a move to
            // (15,10) counts.
            if (e.Button == MouseButtons.Left && (System.Math.Abs(e.X - curMouseMovePoint.X) >= 5 || System.Math.Abs(e.Y - curMouseMovePoint.Y) >= 5))
            {
                curMouseMovePoint = e.Location;
                if (sender == ActSumaryGrid && ActSumaryBind.Count > 0)
                {
                    // Positions the binding on the row under the original press, then drags the
                    // first act stored in that row.
                    var hitTest = ActSumaryGrid.HitTest(orginMouseDownPoint.X, orginMouseDownPoint.Y);
                    ActSumaryBind.Position = hitTest.RowIndex;
                    if (ActSumaryBind.Current.Count > 0)
                    {
                        (sender as Control).DoDragDrop(ActSumaryBind.Current.Values[0], DragDropEffects.Move);
                    }
                }
                else if (sender is PreScheduleEditCell)
                {
                    var cell = sender as PreScheduleEditCell;
                    var shopAct = cell.Act == null ? null : cell.Act.GetCurrentAct();
                    if (shopAct != null)
                    {
                        if (shopAct.IsDblAct)
                        {
                            // A double act can be dragged only from its first cell, where the
                            // act's Time equals the cell's Time.
                            if (shopAct.Time != cell.Time) return;
                            EditGrid[cell.Time.GetNext()].IsFocused = true;
                        }
                        // Acts flagged IsParentAct are never dragged from a cell.
                        if (!shopAct.IsParentAct)
                        {
                            cell.IsFocused = true;
                            (sender as Control).DoDragDrop(shopAct, DragDropEffects.Move);
                        }
                    }
                }
            }
        }

        private void ActSumaryGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Starts from None so that any unmatched case refuses the drop.
            e.Effect = DragDropEffects.None;

            var act = e.Data.GetData(typeof(PreScheduleAct4UI)) as PreScheduleAct4UI;

            if (act != null)
            {
                // The summary grid accepts any act. A cell accepts an act when it is empty or
                // already holds that same act, which allows a drop back onto its own slot.
                if (sender == ActSumaryGrid)
                    e.Effect = DragDropEffects.Move;
                else if (sender is PreScheduleEditCell)
                {
                    var tarCell = (sender as PreScheduleEditCell).Act;
                    if (tarCell == null || tarCell.GetCurrentAct() == act)
                    {
                        if (!act.IsDblAct)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            // For a double act, the slot one section later must also be enabled
                            // and either empty or holding the same act; a drop on section 3 checks
                            // section 4.
                            var time = (sender as PreScheduleEditCell).Time;
                            time.SectionsOrder++;
                            if (Solution.TimeIsEnabled(time, false) && (EditGrid[time].Act == null || EditGrid[time].Act.GetCurrentAct() == act))
                                e.Effect = DragDropEffects.Move;
                        }
                    }
                }
            }
        }

        private void ActSumaryGrid_DragDrop(object sender, DragEventArgs e)
        {
            var act = e.Data.GetData(typeof(PreScheduleAct4UI)) as PreScheduleAct4UI;

            // Any drag data other than PreScheduleAct4UI raises an exception instead of being
            // ignored.
            if (act == null) throw new System.Exception("已更改拖动的格式2");

            if (sender == ActSumaryGrid || sender is PreScheduleEditCell)
            {
                // After Time is set, the whole view is rebuilt for the selected node, so the act's
                // new place goes through DispalySchedule's placement rules again.
                if (sender == ActSumaryGrid) { act.Time = default(VcTime); DispalySchedule(ScheduleListTreeView.SelectedNode.Tag as EntityIdf); }
                else { var cell = sender as PreScheduleEditCell; act.Time = cell.Time; DispalySchedule(ScheduleListTreeView.SelectedNode.Tag as EntityIdf); }
            }
        }

        //============================================================================================== 控制面板

        private void SaveBtn_Click(object sender, System.EventArgs e)
        {
            // Does nothing when there are no changes. After a successful save the current entity
            // is shown again; on failure the returned text is shown.
            if (preScheduleMng.IsChanged)
            {
                var keyText = preScheduleMng.Save();
                if (keyText.Key)
                {
                    ExUI.ShowInfo("保存成功");
                    DispalySchedule(ScheduleListTreeView.SelectedNode.Tag as EntityIdf);
                }
                else
                {
                    ExUI.ShowErrInfo("保存失败:" + keyText.Text);
                }
            }
        }

        private void PreScheduleFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ExWinFm.ResetCloseReason(this);
            // Closing only prompts when there are unsaved changes. In the Cancel-and-None case,
            // confirming closes without saving.
            if (preScheduleMng.IsChanged)
            {
                if (DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.None)
                {
                    if (ExUI.Confirm("界面已修改,未保存,确认放弃修改?"))
                    {
                        return;
                    }
                    e.Cancel = true;
                }
                else if (DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                {
                    //无问题显示 是否保存再退出?      如果是 保存
                    var confirm = ExUI.ConfirmYesNoCancel("界面已修改,未保存,\r\n是 保存后退出\r\n否 直接退出\r\n取消 留下");
                    if (confirm != DialogResult.Yes)
                    {
                        e.Cancel = (confirm == DialogResult.Cancel);
                        return;
                    }
                }
                // Other closes, such as through the OK button, save directly; a failed save keeps
                // the form open.
                var keyText = preScheduleMng.Save();
                if (!keyText.Key)
                {
                    ExUI.ShowErrInfo("保存失败:" + keyText.Text);
                    e.Cancel = true;   //阻止关闭
                }
            }
        }

        //============================================================================================== 界面

        private IContainer components;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        protected Button SaveBtn;
        private Panel LeftPanel;
        private TreeView ScheduleListTreeView;
        private ToolStrip toolStrip2;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox FindItemTb;
        private ToolStripButton FindItemNextTs;
        private ToolStrip ScheduleListTs;
        private ToolStripButton ScheduleTreeExpandTs;
        private ToolStripButton ScheduleTreeCollapseTs;
        private Splitter splitter1;
        private SplitContainer MainSplit;
        /// <summary>
        /// The top panel of MainSplit; it is both a drag source and a drop target that sends acts
        /// back to the unplaced list.
        /// </summary>
        private DataGridView ActSumaryGrid;
        /// <summary>
        /// The timetable below the summary; its cells are drawn in Load and each one is wired for
        /// drag and drop.
        /// </summary>
        private PreScheduleEditGrid EditGrid;
        private TextBox InfoTb;
        public ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: buttons docked at the bottom, the tree panel on the left, a splitter,
        /// and a horizontal MainSplit with the summary grid fixed at 120 pixels above the edit
        /// grid. CancelBtn sets DialogResult to Cancel, which FormClosing checks. The tree uses
        /// owner-drawn text so that DrawNode runs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            InfoTb = new TextBox();
            CancelBtn = new Button();
            OkBtn = new Button();
            SaveBtn = new Button();
            LeftPanel = new Panel();
            ScheduleListTreeView = new TreeView();
            toolStrip2 = new ToolStrip();
            toolStripLabel2 = new ToolStripLabel();
            FindItemTb = new ToolStripTextBox();
            FindItemNextTs = new ToolStripButton();
            ScheduleListTs = new ToolStrip();
            ScheduleTreeExpandTs = new ToolStripButton();
            ScheduleTreeCollapseTs = new ToolStripButton();
            splitter1 = new Splitter();
            MainSplit = new SplitContainer();
            ActSumaryGrid = new DataGridView();
            toolTip1 = new ToolTip(components);
            EditGrid = new PreScheduleEditGrid();
            panel1.SuspendLayout();
            LeftPanel.SuspendLayout();
            toolStrip2.SuspendLayout();
            ScheduleListTs.SuspendLayout();
            MainSplit.Panel1.SuspendLayout();
            MainSplit.Panel2.SuspendLayout();
            MainSplit.SuspendLayout();
            ((ISupportInitialize)ActSumaryGrid).BeginInit();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(InfoTb);
            panel1.Controls.Add(CancelBtn);
            panel1.Controls.Add(OkBtn);
            panel1.Controls.Add(SaveBtn);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 400);
            panel1.Name = "panel1";
            panel1.Size = new Size(650, 53);
            panel1.TabIndex = 34;
            //
            // InfoTb
            //
            InfoTb.BackColor = SystemColors.Control;
            InfoTb.BorderStyle = BorderStyle.None;
            InfoTb.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            InfoTb.ForeColor = Color.Blue;
            InfoTb.Location = new Point(111, 18);
            InfoTb.Multiline = true;
            InfoTb.Name = "InfoTb";
            InfoTb.ReadOnly = true;
            InfoTb.Size = new Size(358, 23);
            InfoTb.TabIndex = 7;
            InfoTb.TabStop = false;
            InfoTb.Text = "拖动课程到课表中进行预排";
            //
            // CancelBtn
            //
            CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(547, 18);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(66, 23);
            CancelBtn.TabIndex = 6;
            CancelBtn.Text = "取消";
            CancelBtn.UseVisualStyleBackColor = true;
            //
            // OkBtn
            //
            OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(475, 18);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(66, 23);
            OkBtn.TabIndex = 5;
            OkBtn.Text = "确定";
            OkBtn.UseVisualStyleBackColor = true;
            //
            // SaveBtn
            //
            SaveBtn.Location = new Point(30, 18);
            SaveBtn.Name = "SaveBtn";
            SaveBtn.Size = new Size(75, 23);
            SaveBtn.TabIndex = 3;
            SaveBtn.Text = "保存";
            SaveBtn.UseVisualStyleBackColor = true;
            SaveBtn.Click += SaveBtn_Click;
            //
            // LeftPanel
            //
            LeftPanel.Controls.Add(ScheduleListTreeView);
            LeftPanel.Controls.Add(toolStrip2);
            LeftPanel.Controls.Add(ScheduleListTs);
            LeftPanel.Dock = DockStyle.Left;
            LeftPanel.Location = new Point(0, 0);
            LeftPanel.MinimumSize = new Size(190, 0);
            LeftPanel.Name = "LeftPanel";
            LeftPanel.Size = new Size(193, 400);
            LeftPanel.TabIndex = 35;
            //
            // ScheduleListTreeView
            //
            ScheduleListTreeView.Dock = DockStyle.Fill;
            ScheduleListTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            ScheduleListTreeView.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            ScheduleListTreeView.HideSelection = false;
            ScheduleListTreeView.ItemHeight = 20;
            ScheduleListTreeView.Location = new Point(0, 50);
            ScheduleListTreeView.Name = "ScheduleListTreeView";
            ScheduleListTreeView.Size = new Size(193, 350);
            ScheduleListTreeView.TabIndex = 6;
            ScheduleListTreeView.DrawNode += ScheduleListTreeView_DrawNode;
            ScheduleListTreeView.AfterSelect += ScheduleListTreeView_AfterSelect;
            ScheduleListTreeView.MouseDown += ScheduleListTreeView_MouseDown;
            //
            // toolStrip2
            //
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripLabel2, FindItemTb, FindItemNextTs });
            toolStrip2.Location = new Point(0, 25);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new Size(193, 25);
            toolStrip2.TabIndex = 7;
            toolStrip2.Text = "toolStrip2";
            //
            // toolStripLabel2
            //
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Size = new Size(41, 22);
            toolStripLabel2.Text = "查找:";
            //
            // FindItemTb
            //
            FindItemTb.Name = "FindItemTb";
            FindItemTb.Size = new Size(100, 25);
            FindItemTb.ToolTipText = "输入名称或拼音首字母查找";
            FindItemTb.KeyDown += FindItemTb_KeyDown;
            FindItemTb.TextChanged += FindItemTb_TextChanged;
            //
            // FindItemNextTs
            //
            FindItemNextTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            FindItemNextTs.ImageTransparentColor = Color.Magenta;
            FindItemNextTs.Name = "FindItemNextTs";
            FindItemNextTs.Size = new Size(23, 22);
            FindItemNextTs.Text = "↓";
            FindItemNextTs.ToolTipText = "查找下一个";
            FindItemNextTs.Click += FindItemNextTs_Click;
            //
            // ScheduleListTs
            //
            ScheduleListTs.Items.AddRange(new ToolStripItem[] { ScheduleTreeExpandTs, ScheduleTreeCollapseTs });
            ScheduleListTs.Location = new Point(0, 0);
            ScheduleListTs.Name = "ScheduleListTs";
            ScheduleListTs.Size = new Size(193, 25);
            ScheduleListTs.TabIndex = 5;
            ScheduleListTs.Text = "toolStrip1";
            //
            // ScheduleTreeExpandTs
            //
            ScheduleTreeExpandTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ScheduleTreeExpandTs.ImageTransparentColor = Color.Magenta;
            ScheduleTreeExpandTs.Name = "ScheduleTreeExpandTs";
            ScheduleTreeExpandTs.Size = new Size(33, 22);
            ScheduleTreeExpandTs.Text = "展开";
            ScheduleTreeExpandTs.Click += ScheduleTreeExpandTs_Click;
            //
            // ScheduleTreeCollapseTs
            //
            ScheduleTreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ScheduleTreeCollapseTs.ImageTransparentColor = Color.Magenta;
            ScheduleTreeCollapseTs.Name = "ScheduleTreeCollapseTs";
            ScheduleTreeCollapseTs.Size = new Size(33, 22);
            ScheduleTreeCollapseTs.Text = "折叠";
            ScheduleTreeCollapseTs.Click += ScheduleTreeCollapseTs_Click;
            //
            // splitter1
            //
            splitter1.Location = new Point(193, 0);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(3, 400);
            splitter1.TabIndex = 36;
            splitter1.TabStop = false;
            //
            // MainSplit
            //
            MainSplit.BorderStyle = BorderStyle.Fixed3D;
            MainSplit.Dock = DockStyle.Fill;
            MainSplit.FixedPanel = FixedPanel.Panel1;
            MainSplit.Location = new Point(196, 0);
            MainSplit.Name = "MainSplit";
            MainSplit.Orientation = Orientation.Horizontal;
            MainSplit.Panel1.Controls.Add(ActSumaryGrid);
            MainSplit.Panel2.AllowDrop = true;
            MainSplit.Panel2.Controls.Add(EditGrid);
            MainSplit.Size = new Size(454, 400);
            MainSplit.SplitterDistance = 120;
            MainSplit.TabIndex = 37;
            //
            // ActSumaryGrid
            //
            ActSumaryGrid.AllowUserToAddRows = false;
            ActSumaryGrid.AllowUserToDeleteRows = false;
            ActSumaryGrid.Dock = DockStyle.Fill;
            ActSumaryGrid.Location = new Point(0, 0);
            ActSumaryGrid.MultiSelect = false;
            ActSumaryGrid.Name = "ActSumaryGrid";
            ActSumaryGrid.ReadOnly = true;
            ActSumaryGrid.RowTemplate.Height = 23;
            ActSumaryGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ActSumaryGrid.Size = new Size(450, 116);
            ActSumaryGrid.TabIndex = 1;
            //
            // EditGrid
            //
            EditGrid.AllowDrop = true;
            EditGrid.BackColor = SystemColors.Control;
            EditGrid.BorderStyle = BorderStyle.Fixed3D;
            EditGrid.Dock = DockStyle.Fill;
            EditGrid.Entity = null;
            EditGrid.Location = new Point(0, 0);
            EditGrid.Name = "EditGrid";
            EditGrid.Size = new Size(450, 272);
            EditGrid.TabIndex = 2;
            //
            // PreScheduleFm
            //
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(650, 453);
            Controls.Add(MainSplit);
            Controls.Add(splitter1);
            Controls.Add(LeftPanel);
            Controls.Add(panel1);
            MinimizeBox = false;
            MinimumSize = new Size(640, 480);
            Name = "PreScheduleFm";
            Text = "预排课";
            FormClosing += PreScheduleFm_FormClosing;
            Load += PreScheduleFm_Load;
            MouseMove += PreScheduleFm_MouseMove;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            LeftPanel.ResumeLayout(false);
            LeftPanel.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            ScheduleListTs.ResumeLayout(false);
            ScheduleListTs.PerformLayout();
            MainSplit.Panel1.ResumeLayout(false);
            MainSplit.Panel2.ResumeLayout(false);
            MainSplit.ResumeLayout(false);
            ((ISupportInitialize)ActSumaryGrid).EndInit();
            ResumeLayout(false);
        }
    }
}
