/*
 * A WinForms user control for editing time rules per entity and for pre-placing lesson acts on a
 * weekly grid. The tree on the left lists classes, teachers, rooms or subjects, chosen by
 * TreeType. Selecting a node loads that entity's acts from PreScheduleMng onto EditGrid, and any
 * act that cannot be placed goes to the summary grid above it. The same selection loads the
 * entity's rules, from the EntityToRulesDict cache if present, otherwise from the solution engine.
 * Dragging between summary rows and grid cells changes an act's Time, then rebuilds both views.
 * Rule edits are cached when the grid loses focus and written back by Save; IsChanged, Save and
 * Cancel are the host's entry points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Pub;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Framework.GridBind.WinForm;
using Data.Common;
using CalnoVia.MINEREX5.SolutionEngine;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
    public class PreSchedulePanel : UserControl
    {
        #region 变量
        /// <summary>
        /// Load, InitTreeData and btnNewGroup_Click all read this, so it must be set before Load
        /// runs. It picks the tree builder, the new-group button text and the member type for new
        /// groups; no case matches any other value, so the tree stays empty.
        /// </summary>
        public TreeTypeEnum TreeType;
        /// <summary>
        /// Created in Load and null until then. It supplies the acts for each entity, tracks
        /// whether placements changed, and does the saving and discarding of them.
        /// </summary>
        private PreScheduleMng Manager;
        /// <summary>
        /// Built in Load from the engine's solution, separate from the VcSolution instances given
        /// to EditGrid. InitActSumary and ActSumaryGrid_DragEnter use it to check whether a time is
        /// open before an act may go there.
        /// </summary>
        private VcSolution Solution;
        /// <summary>
        /// Binds the summary rows to ActSumaryGrid. ActSumaryGrid_MouseMove moves its Position to
        /// the pressed row and reads Current to find the act to drag.
        /// </summary>
        private IGridViewBind<ViewPreScheduleActSumary> ActSumaryBind;

        /// <summary>
        /// Shown only on right-click of a rule-group node. Its Tag carries that node's EntityIdf to
        /// Edit_Click and Del_Click.
        /// </summary>
        ContextMenuStrip cmsFolderMenu = new ContextMenuStrip();
        //行政班的拖拽支持变量
        private Point DownPos = new Point();
        /// <summary>
        /// The drag threshold is measured from this point. It is set on a left press in the summary
        /// grid and moved again each time a drag starts, while DownPos changes only on a left
        /// press.
        /// </summary>
        private Point point = new Point();
        // 方案对下面绑定数据，关系的团体与规则的映射关系
        IDictionary<EntityIdf, IList<VcTimeAbsRule>> _EntityToRulesDict;
        /// <summary>
        /// Holds rule lists that were edited and not yet saved, keyed by EntityIdf. EditGrid_Leave
        /// fills it only when the grid's rules differ from the engine's, and InitRuleSumary reads
        /// it before asking the engine. Save writes it back, Cancel clears it and BaseDataChanged
        /// replaces it. Any entry makes IsChanged true. Correct keying depends on how EntityIdf
        /// compares for equality.
        /// </summary>
        IDictionary<EntityIdf, IList<VcTimeAbsRule>> EntityToRulesDict
        {
            get
            {
                return this._EntityToRulesDict;
            }
            set
            {
                this._EntityToRulesDict = value;
            }
        }

        #endregion

        #region Ctor,Initialize,Load

        /// <summary>
        /// InitializeComponent runs first so that EditGrid exists before the config setters forward
        /// to it. The context-menu items are added in every mode, including the designer.
        /// </summary>
        public PreSchedulePanel()
        {
            InitializeComponent();
            // Component.DesignMode is still false inside a constructor because the control has no
            // site yet, so ExComponentModel.DesignMode is the check that keeps design-time
            // construction away from the engine.
            if (!this.DesignMode && !ExComponentModel.DesignMode)
            {
                //给对象赋初值
                EntityToRulesDict = new Dictionary<EntityIdf, IList<VcTimeAbsRule>>();
                //初始化配置
                SetColorConfig(VC4WinFmApp.ColorCfg);
                // Load later reads these values back through GetColorConfig, GetViewConfig and
                // GetSolution, and throws if any of them is null.
                SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
                //初始化方案
                SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
            }

            //添加修改删除规则的菜单
            ToolStripButton tsb = new ToolStripButton() { Text = "修改规则" };
            // Both items belong to cmsFolderMenu, so their handlers find the target group in the
            // menu's Tag and not in the tree's selection.
            tsb.Click += new EventHandler(Edit_Click);
            ToolStripButton tsb1 = new ToolStripButton() { Text = "删除规则" };
            tsb1.Click += new EventHandler(Del_Click);
            this.cmsFolderMenu.Items.Add(tsb);
            this.cmsFolderMenu.Items.Add(tsb1);
        }

        /// <summary>
        /// Deletes a rule group after the user confirms. The group entity comes from the EntityIdf
        /// stored on the menu, and the KeyText result tells success in Key and carries a message in
        /// Text.
        /// </summary>
        private void Del_Click(object sender, EventArgs e)
        {
            if (ExUI.Confirm("确定要删除所选的规则吗?","提示"))
            {
                // Relies on the Tag set when the menu was opened on a group node.
                EnVCGroupOfRule rule = (cmsFolderMenu.Tag as EntityIdf).GetEntity() as EnVCGroupOfRule;
                var res = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteGroupOfRule(rule);
                if (res.Key)
                {
                    // The tree is rebuilt only on success, so a failed delete leaves the node in
                    // place.
                    InitTreeData();
                }
                else
                {
                    // The Text from the rule manager is appended so the user sees why the delete
                    // failed.
                    ExUI.ShowErrInfo("规则删除失败！" + res.Text);
                }
            }
        }

        /// <summary>
        /// Opens the group editor as a modal dialog for the group stored in the menu's Tag, so the
        /// tree rebuild below runs only after the dialog closes.
        /// </summary>
        private void Edit_Click(object sender, EventArgs e)
        {
            EntityIdf node = (cmsFolderMenu.Tag as EntityIdf);
            RuleGroupEditFm_BaseData Fm = new RuleGroupEditFm_BaseData();
            Fm.SetSourceGroup(node.GetEntity() as EnVCGroupOfRule);
            Fm.ShowDialog();

            // Rebuilt whatever the dialog result is, so any change to the group is shown.
            InitTreeData();
        }

        /// <summary>
        /// Returns false when no grid exists. FineBtn_Click uses this to ignore the rule buttons
        /// while the grid is locked.
        /// </summary>
        public bool GridIsLock()
        {
            if (this.EditGrid != null)
            {
                return this.EditGrid.IsLock();
            }
            return false;
        }

        /// <summary>
        /// Besides locking the grid, this disables it so it takes no mouse input while locked.
        /// </summary>
        public void SetGridLock(bool isLock)
        {
            if (this.EditGrid != null)
            {
                this.EditGrid.Lock(isLock);
            }
            this.EditGrid.Enabled = !isLock;
        }

        /// <summary>
        /// This getter and the other ones below it forward to EditGrid and return null when there
        /// is no grid. Load treats a null result as a setup error.
        /// </summary>
        public VcViewColorConfig GetColorConfig()
        {
            if (null != this.EditGrid)
            {
                return this.EditGrid.GetColorConfig();
            }
            return null;
        }

        public void SetColorConfig(VcViewColorConfig vcViewColorConfig)
        {
            if (null != this.EditGrid)
            {
                this.EditGrid.SetColorConfig(vcViewColorConfig);
            }
        }

        public VcViewConfig GetViewConfig()
        {
            if (null != this.EditGrid)
            {
                return this.EditGrid.GetViewConfig();
            }
            return null;
        }

        /// <summary>
        /// Passes the view config on to the grid, which redraws with it; nothing happens without a
        /// grid.
        /// </summary>
        public void SetViewConfig(VcViewConfig vcViewConfig)
        {
            // 重画页面
            if (null != this.EditGrid)
            {
                this.EditGrid.SetViewConfig(vcViewConfig);
            }
        }

        /// <summary>
        /// Returns the grid's own solution, not the Solution field of this panel.
        /// </summary>
        public VcSolution GetSolution()
        {
            if (null != this.EditGrid)
            {
                return this.EditGrid.GetSolution();
            }
            return null;
        }

        /// <summary>
        /// Only the grid keeps this solution. The panel's Solution field is built on its own in
        /// Load.
        /// </summary>
        public void SetSolution(VcSolution vcSolution)
        {
            if (null != this.EditGrid)
            {
                this.EditGrid.SetSolution(vcSolution);
            }
        }
        //本窗体与预排用，进入时取消所有选中
        public void InitDefaultStatus()
        {
            // Resets the grid to its default state. ClearBtn_Click uses the same call to wipe all
            // rules on the grid.
            this.EditGrid.InitDefaultStatus();
        }

        /// <summary>
        /// The order below matters. Manager, Solution and ActSumaryBind must exist before
        /// InitTreeData, because selecting the first node runs AfterSelect, which uses all three.
        /// The cells must be drawn before _regDragDown so that there are cells to attach the drag
        /// handlers to.
        /// </summary>
        private void PreSchedulePanel_Load(object sender, EventArgs e)
        {
            //解决跨界访问问题
            Control.CheckForIllegalCrossThreadCalls = false;
            // In the designer no solution exists, so everything below is skipped.
            if (this.DesignMode || ExComponentModel.DesignMode)
            {
                return;
            }
            // The constructor must have given the grid a solution and both configs; without them
            // the colours and cells below cannot be built.
            if (null == this.GetSolution() || null == this.GetColorConfig() || null == this.GetViewConfig())
            {
                // The message includes the DesignMode flag to show which mode the failed setup ran
                // in.
                throw new Exception(this.GetType().Name + "配置项设置有误！Desigern=" + this.DesignMode);
            }
            // Manager and Solution are created here, after the config check, so a failed check
            // leaves both null.
            this.Manager = new PreScheduleMng();
            this.Solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            //绘出相应的班级表格
            this.EditGrid.DrawGridCells(VC4WinFmApp.SolutionEngine.Solution, VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
            //注册节点拖拽事件处理函数
            this._regDragDown();
            // 绑定到右侧树形结构上(getEntityTreeUtil方法获取树形结构对象)
            this.ActSumaryBind = new GridViewBind<ViewPreScheduleActSumary>(this.ActSumaryGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            // This comes after the binding above because the first node it selects rebuilds the
            // summary through ActSumaryBind.
            this.InitTreeData();

            // 设置工具栏的按钮信息
            this.EstopBtn.Tag = AbsRule.Estop;
            // EstopBtn gets only its Tag and colour, so its text stays as set in the layout. The
            // other three take their text from their rule's description.
            this.EstopBtn.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Estop);
            this.IllBtn.Tag = AbsRule.Ill;
            this.IllBtn.Text = AbsRule.Ill.GetDescription();
            this.IllBtn.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Ill);
            this.CommonBtn.Tag = AbsRule.Common;
            this.CommonBtn.Text = AbsRule.Common.GetDescription();
            this.CommonBtn.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Common);
            this.FineBtn.Tag = AbsRule.Fine;
            this.FineBtn.Text = AbsRule.Fine.GetDescription();
            this.FineBtn.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Fine);

            // Common is the rule painted at first, until one of the rule buttons picks another.
            this.EditGrid.SetCellColor(AbsRule.Common);
            // Only the new-group button text depends on the tree kind here. The tree itself is
            // built by InitTreeData.
            switch (TreeType)
            {
                case TreeTypeEnum.班级:
                    btnNewGroup.Text = "新建班级组";
                    break;
                case TreeTypeEnum.教师:
                    btnNewGroup.Text = "新建教师组";
                    break;
                case TreeTypeEnum.教学场所:
                    btnNewGroup.Text = "新建场所组";
                    // Room groups are not offered, so the new-group panel is hidden.
                    this.panel1.Visible = false;//教学场所就不需要建组了
                    break;
                case TreeTypeEnum.科目:
                    btnNewGroup.Text = "新建科目组";
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 本类方法
        /// <summary>
        /// Clears and rebuilds the tree from the builder that matches TreeType. The builder's root
        /// node is not shown; only its children become top-level nodes. After any rebuild, the
        /// first root is selected again, which reloads the grid for that node.
        /// </summary>
        private void InitTreeData()
        {
            this.ScheduleListTreeView.Nodes.Clear();
            EntityTreeNode node1 = null;
            switch (TreeType)
            {
                case TreeTypeEnum.班级:
                    node1 = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList();
                    break;
                case TreeTypeEnum.教师:
                    node1 = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.Schedule, TeacherType.All);
                    break;
                case TreeTypeEnum.教学场所:
                    node1 = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForClassroomList();
                    break;
                case TreeTypeEnum.科目:
                    node1 = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSubjectList();
                    // The subject view has no act summary, so the top split panel is collapsed.
                    ActSumaryGrid.Visible = false;
                    MainSplit.Panel1Collapsed = true;
                    break;
                default:
                    break;
            }
            // With no root there are no nodes to add and no selection is made, so the grid keeps
            // whatever it showed before.
            if (null == node1)
            {
                return;
            }
            foreach (EntityTreeNode grade in node1.Nodes)
            {
                // Each child of the root is turned into a full subtree by CreateNode.
                TreeNode node = CreateNode(grade);
                this.ScheduleListTreeView.Nodes.Add(node);
            }
            // Selecting the first root fires AfterSelect, which loads the acts and rules for that
            // node.
            if (ScheduleListTreeView.Nodes.Count > 0)
            {
                ScheduleListTreeView.ExpandAll();
                ScheduleListTreeView.SelectedNode = ScheduleListTreeView.Nodes[0];
            }
        }

        /// <summary>
        /// 创建树结点
        /// </summary>
        /// <param name="entityTreeNode">需要创建的节点</param>
        /// <returns>返回创建的节点</returns>
        private TreeNode CreateNode(EntityTreeNode entityTreeNode)
        {
            // Tag holds the builder node's Value. AfterSelect reads it with "as EntityIdf", so any
            // other kind of value gives null there, and the rule grid is then cleared.
            var treeNode = new TreeNode()
            {
                Text = entityTreeNode.Name,
                Tag = entityTreeNode.Value
            };
            // Child group nodes are added before member leaves, so leaves always come after
            // subgroups under the same parent.
            if (null != entityTreeNode.Nodes && entityTreeNode.Nodes.Count > 0)
            {
                for (var i = 0; i < entityTreeNode.Nodes.Count; i++)
                {
                    // Recursion goes as deep as the builder's tree does.
                    treeNode.Nodes.Add(this.CreateNode(entityTreeNode.Nodes[i]));
                }
            }
            if (null != entityTreeNode.MemberList && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf item in entityTreeNode.MemberList)
                {
                    // A member leaf is tagged with the member's EntityIdf, so selecting it loads
                    // that single entity's acts and rules.
                    TreeNode leafNode = new TreeNode() { Text = item.Name, Tag = item };
                    treeNode.Nodes.Add(leafNode);
                }
            }
            return treeNode;
        }

        //节点选中的蓝色样式
        private void ScheduleListTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Every button, right-click included, selects the node under the pointer before
            // NodeMouseClick shows the menu. Clicking empty space gives a null node and clears the
            // selection.
            Point point = new Point(e.X, e.Y);
            TreeNode node = this.ScheduleListTreeView.GetNodeAt(point);
            this.ScheduleListTreeView.SelectedNode = node;
        }

        private void ScheduleListTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree is drawn in OwnerDrawText mode, so this handler runs for each visible node.
            // It paints that node's bounds white first to wipe the old highlight.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds); //非选定节点的背景设为白色
            // Only the selected node is painted by hand, in white text on dark blue; the other
            // nodes use default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                // The text is drawn in e.Bounds, the area the control hands over for the text.
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds); //选定节点的背景设为深蓝色
                e.Graphics.DrawString(e.Node.Text, this.ScheduleListTreeView.Font //设定当前字体
                , Brushes.White, e.Bounds); //设置选定节点的前景（文本）颜色
            }
            else
            { e.DrawDefault = true; } //未选定的节点执行默认动作
        }

        #region 右侧显示规则各方法
        /// <summary>
        /// Acts are loaded before rules. InitActSumary sets the grid's Entity and its cells, then
        /// InitRuleSumary sets the rules and the grid's Tag for the same entity.
        /// </summary>
        private void ScheduleListTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //绘制树形结构节点对应的课表数据
            EntityIdf entityIdf = e.Node.Tag as EntityIdf;
            //绑定汇总摘要数据到表格上(在汇总表上按节点年级和班级显示该班级已经拥有的排课)
            this.InitActSumary(entityIdf);
            //右侧显示一个表格（规则）
            this.InitRuleSumary(entityIdf);

        }
        //右侧显示一个表格（规则）
        private void InitRuleSumary(EntityIdf entityIdf)
        {
            // A node without an entity, such as a grade folder, detaches the grid, so
            // EditGrid_Leave caches nothing for it.
            if (entityIdf == null || !entityIdf.HasValue)
            {
                EditGrid.SetAbsRule(null);
                EditGrid.Tag = null;
            }
            else
            {
                // Edits for the entity shown before are kept only if EditGrid_Leave ran while the
                // old entity was still in the Tag. This method replaces that Tag.
                IList<VcTimeAbsRule> list;

                //读用户保留在缓存上的数据
                if (EntityToRulesDict.ContainsKey(entityIdf))
                {
                    // Cached lists win over the engine's, so unsaved edits come back when the user
                    // selects the entity again.
                    list = EntityToRulesDict[entityIdf];
                }
                else //如果没有用户保留数据再读取服务端的数据
                {
                    // Without cached edits, the rules come from the engine's rule manager for this
                    // entity.
                    list = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(entityIdf.GetEntity());
                }

                // The Tag tells EditGrid_Leave which entity the rules on the grid belong to when
                // it caches them.
                EditGrid.SetAbsRule(list);
                EditGrid.Tag = entityIdf;
            }
        }

        //汇总摘要里显示的数据
        private void InitActSumary(EntityIdf entityIdf)
        {

            // The grid is cleared of all acts first so that acts from the previously selected
            // entity never remain visible.
            this.EditGrid.Entity = entityIdf;

            //清空已经有的摘要数据
            foreach (PreScheduleEditCell cell in this.EditGrid.EachCell())
            {
                // Both slots are cleared because a cell may also hold an alternate-week partner in
                // Act2.
                cell.Act = null;
                cell.Act2 = null;
            }
            //对于显示的班级拆分后的数据（数据已经从manager里读取出来）
            IList<PreScheduleAct4UI> list = this.Manager.GetPreScheduleActs(entityIdf);

            // Collects the summary rows for acts that find no place on the grid.
            List<ViewPreScheduleActSumary> list2 = new List<ViewPreScheduleActSumary>();
            // With no acts, binding an empty list still clears the rows left from the previous
            // entity.
            if (null == list || list.Count == 0)
            {
                this.ActSumaryBind.Binding(list2);
                return;
            }
            // Each act is tried in order: an empty slot takes it as the first act, a matching
            // odd/even partner takes it as the second act, and anything else goes to the summary
            // list above the grid as still unplaced.
            foreach (var act in list)
            {
                //如果时间开放，且指定时间上没有时间，那么可以直接放入
                if (Solution.TimeIsEnabled(act.Time, act.IsDblAct)
                    && this.EditGrid[act.Time].Act == null
                    && (!act.IsDblAct || this.EditGrid[act.Time.GetNext()].Act == null))
                {
                    // For a double act the same labels object goes into both cells, which means
                    // the next cell also counts as taken for later acts.
                    if (this.EditGrid[act.Time].Act == null)
                    {
                        // Example: a single act at Tuesday section 3, with that time open and the
                        // cell empty, becomes the cell's Act and is not listed in the summary.
                        this.EditGrid[act.Time].Act = BuilderPreScheduleExAct(act);
                        if (act.IsDblAct)
                        {
                            // Both halves of a double lesson share one ScheduleActLabels instance,
                            // so a change through either cell shows in both.
                            this.EditGrid[act.Time.GetNext()].Act = this.EditGrid[act.Time].Act;
                        }
                    }
                    // Placed on the grid, so it is not added to the summary list.
                    continue;
                }
                //如果指定时间被enable
                if (Solution.TimeIsEnabled(act.Time, act.IsDblAct) && this.EditGrid[act.Time].Act != null)
                {
                    // 判断一个课是否已经被放置了两次,按单双周规则放置
                    if (this.EditGrid[act.Time].Act.GetCurrentAct().Lesson != null && act.Lesson != null)
                    {
                        // Example: the cell holds an odd-week lesson and the act is an even-week
                        // lesson at the same start time, both single, and Act2 is empty, so the
                        // act becomes Act2. If the act were every-week or also odd-week, it would
                        // go to the summary.
                        var leson1 = this.EditGrid[act.Time].Act.GetCurrentAct().Lesson;
                        var leson2 = act.Lesson;
                        // Pairing is refused when either lesson runs every week, both fall on the
                        // same week type, Act2 is already used, the start times differ, or one act
                        // is a double lesson and the other is not. A refused act goes to the
                        // summary instead.
                        if (leson1 == null || leson2 == null || leson2.OddEvenWeek == TimeOddEven.EveryWeek || leson1.OddEvenWeek == TimeOddEven.EveryWeek || leson2.OddEvenWeek == leson1.OddEvenWeek || this.EditGrid[act.Time].Act2 != null || act.Time.Value != this.EditGrid[act.Time].Act.GetCurrentAct().Time.Value || this.EditGrid[act.Time].Act.GetCurrentAct().IsDblAct != act.IsDblAct)
                        {
                            // The start-time test also refuses an act whose time falls on the
                            // second half of a double. If a double starts at section 3, cell 4
                            // holds it with Time section 3, so an act at section 4 does not match.
                            this.BuilderViewPreScheduleActSumary(list2, act);
                            continue;
                        }
                        // Act2 holds the alternate-week partner. A slot can hold at most two acts.
                        this.EditGrid[act.Time].Act2 = this.BuilderPreScheduleExAct(act);
                        if (act.IsDblAct)
                        {
                            // As with the first slot, the two halves of a double partner share one
                            // labels object in Act2.
                            this.EditGrid[act.Time.GetNext()].Act2 = this.EditGrid[act.Time].Act2;
                        }
                        continue;
                    }
                    else if (this.EditGrid[act.Time].Act.GetCurrentAct().GradeLesson != null && act.GradeLesson != null)
                    {
                        ///教年级跟课判断
                        var leson1 = this.EditGrid[act.Time].Act.GetCurrentAct().GradeLesson;
                        // Grade-level pairing checks the same odd/even, empty-Act2, start-time and
                        // double-flag conditions as class lessons.
                        var leson2 = act.GradeLesson;
                        // Same pairing rules as for class lessons, written as nested conditions;
                        // if any one fails, the code falls through to the summary below.
                        if (leson1 != null && leson2 != null && leson2.OddEvenWeek != TimeOddEven.EveryWeek && leson1.OddEvenWeek != TimeOddEven.EveryWeek && leson2.OddEvenWeek != leson1.OddEvenWeek && this.EditGrid[act.Time].Act2 == null)
                            if (act.Time.Value == this.EditGrid[act.Time].Act.GetCurrentAct().Time.Value && this.EditGrid[act.Time].Act.GetCurrentAct().IsDblAct == act.IsDblAct)
                            {

                                this.EditGrid[act.Time].Act2 = this.BuilderPreScheduleExAct(act);
                                if (act.IsDblAct)
                                {
                                    this.EditGrid[act.Time.GetNext()].Act2 = this.EditGrid[act.Time].Act2;
                                }
                                continue;
                            }
                    }

                }

                //构造汇总摘要
                this.BuilderViewPreScheduleActSumary(list2, act);

            }

            //绑定到表格
            this.ActSumaryBind.Binding(list2);
        }
        /// <summary>
        /// Merges acts that share GradeLessonId, LessonId and the double-lesson flag into one
        /// summary row, so repeated occurrences of a lesson appear as one row holding several
        /// values instead of several rows.
        /// </summary>
        private void BuilderViewPreScheduleActSumary(List<ViewPreScheduleActSumary> list, PreScheduleAct4UI act)
        {
            //先到list里找是否存在可以合并的（合并 一课要合并的都是同一实体）
            ViewPreScheduleActSumary viewPreScheduleActSumary = TelriRio2.FirstOrDefault(list, (ViewPreScheduleActSumary item) => item.Values[0].GradeLessonId == act.GradeLessonId && (item.Values[0].LessonId == act.LessonId && item.Values[0].IsDblAct == act.IsDblAct));
            // Only the first value of each row is compared. Example: two odd-week occurrences of
            // one single lesson, both unplaced, become one row with two values, while a double
            // occurrence of it gets its own row.
            if (viewPreScheduleActSumary != null)
            {
                viewPreScheduleActSumary.Values.Add(act);
                return;
            }
            //无法合并，则创建一个新的汇总摘要
            ScheduleActLabels labels = this.BuilderPreScheduleExAct(act);
            // The row texts come from the same labels builder as the grid cells: title for grade,
            // subtitle for class, note for subject, remark for teacher and footer for room.
            // Grade-level acts fill only title and note.
            var viewPreScheduleActSum = new ViewPreScheduleActSumary()
            {
                ClassroomName = labels.GetFooter(),
                GradeName = labels.GetTitle(),
                Length = act.IsDblAct ? 2 : 1,
                SquadName = labels.GetSubtitle(),
                SubjectName = labels.GetNote(),
                TeacherName = labels.GetRemark(),
                OddWeekStr = labels.OddWeekStr,
                Values = new List<PreScheduleAct4UI>() { act }
            };
            list.Add(viewPreScheduleActSum);
        }

        /// <summary>
        /// Builds a new ScheduleActLabels on each call, linked to the act through SetCurrentAct.
        /// Cells and summary rows read the act back with GetCurrentAct.
        /// </summary>
        private ScheduleActLabels BuilderPreScheduleExAct(PreScheduleAct4UI preScheduleAct)
        {
            // Grade-level acts have no Lesson. They get only a title and a note, so the subtitle,
            // footer and remark stay unset for them.
            if (preScheduleAct.Lesson == null)
            {
                ViewGradeLesson viewGradeLesson = new ViewGradeLesson(preScheduleAct.GradeLesson);
                ScheduleActLabels gradeLabels = new ScheduleActLabels();
                gradeLabels.SetCurrentAct(preScheduleAct);
                gradeLabels.SetTitle(viewGradeLesson.GradeName);
                gradeLabels.SetNote(viewGradeLesson.SubjectName);
                return gradeLabels;
            }
            ViewLesson viewLesson = null;
            ScheduleActLabels lessonLabels = null;
            {
                // For a class lesson all five label texts are filled from the lesson's view.
                viewLesson = ViewBuilder.BuilderViewLesson(preScheduleAct.Lesson, null, 0);
                lessonLabels = new ScheduleActLabels();
                lessonLabels.SetCurrentAct(preScheduleAct);
                lessonLabels.SetTitle(viewLesson.GradeName);
                lessonLabels.SetNote(viewLesson.SubjectNames);
                lessonLabels.SetFooter(viewLesson.ClassroomNames);
                lessonLabels.SetSubtitle(viewLesson.SquadNames);
                lessonLabels.SetRemark(viewLesson.TeacherNames);
            }
            return lessonLabels;
        }

        #endregion
        #endregion

        #region ActSumaryGrid拖拽排课相关方法
        //汇总摘要的拖拽的事件绑定
        private void _regDragDown()
        {
            // Called from Load and again after a redraw, and each call adds handlers to the
            // summary grid and to every cell the grid has at that moment.
            ActSumaryGrid.AllowDrop = true;
            ActSumaryGrid.DragDrop += new DragEventHandler(this.ActSumaryGrid_DragDrop);
            ActSumaryGrid.DragEnter += new DragEventHandler(this.ActSumaryGrid_DragEnter);
            ActSumaryGrid.QueryContinueDrag += new QueryContinueDragEventHandler(this.ActSumaryGrid_QueryContinueDrag);
            ActSumaryGrid.MouseDown += new MouseEventHandler(this.ActSumaryGrid_MouseDown);
            ActSumaryGrid.MouseMove += new MouseEventHandler(this.ActSumaryGrid_MouseMove);
            // The grid cells get the same drag handlers as the summary grid. The handlers check
            // the sender to tell the two sources apart.
            foreach (PreScheduleEditCell cell in EditGrid.EachCell())
            {
                // Cells accept drops so that acts can move from cell to cell, as well as from the
                // summary to a cell.
                cell.AllowDrop = true;
                cell.DragDrop += new DragEventHandler(this.ActSumaryGrid_DragDrop);
                cell.DragEnter += new DragEventHandler(this.ActSumaryGrid_DragEnter);
                cell.QueryContinueDrag += new QueryContinueDragEventHandler(this.ActSumaryGrid_QueryContinueDrag);
                cell.MouseMove += new MouseEventHandler(ActSumaryGrid_MouseMove);
                // Mouse moves over a cell also go to the grid's own CellMouseMove handler, and so
                // do presses.
                cell.MouseMove += new MouseEventHandler(EditGrid.CellMouseMove);
                cell.MouseDown += new MouseEventHandler(EditGrid.CellMouseMove);
            }
        }

        // 开始拖动 sender只能是gridsumary，
        private void ActSumaryGrid_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Focus marks are cleared when the drop happens, whether the drop is accepted or not.
            if (e.Action == DragAction.Drop)
            {
                // Only cells that are still focused are touched, which also removes the
                // partner-cell focus of a double lesson.
                foreach (PreScheduleEditCell cell1 in EditGrid.EachFocusedCell())
                {
                    cell1.IsFocused = false;
                }
            }
        }

        /// <summary>
        /// Stores the press position only for the left button, but every press of any button clears
        /// all focused cells first.
        /// </summary>
        private void ActSumaryGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DownPos = e.Location;
                point = e.Location;
            }
            //全部设置非焦点状态
            foreach (PreScheduleEditCell cell in EditGrid.EachCell())
            {
                if (cell.IsFocused)
                    cell.IsFocused = false;
            }
            //界面处理（单双周已经选中的焦点背景色变灰，只变一双周的格子，另一双周格子也变灰）
            if (sender is PreScheduleEditCell)
            {
                PreScheduleEditCell cell1 = sender as PreScheduleEditCell;
                cell1.IsFocused = true;
                // For a double lesson the partner cell is focused too. It is the next cell when
                // the clicked cell holds the start time, otherwise the previous cell.
                if (cell1.Act != null && cell1.Act.GetCurrentAct().IsDblAct)
                {
                    // Example: for a double lesson starting at section 3, pressing cell 3 also
                    // focuses cell 4, and pressing cell 4 also focuses cell 3.
                    if (cell1.Act.GetCurrentAct().Time.Value == cell1.Time.Value)
                    {
                        this.EditGrid[cell1.Time.GetNext()].IsFocused = true;
                    }
                    else
                    {
                        this.EditGrid[cell1.Time.GetPrevious()].IsFocused = true;
                    }
                }
            }
        }

        /// <summary>
        /// Example: press at (10,10). A move to (14,13) is below 5 pixels on both axes and does
        /// nothing, while a move to (15,10) reaches 5 on X and starts a drag.
        /// </summary>
        private void ActSumaryGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only after the left button has moved at least 5 pixels on some axis
            // from the last recorded point. A small move is treated as a click.
            if (e.Button == MouseButtons.Left && !(Math.Abs(e.X - point.X) < 5 && Math.Abs(e.Y - point.Y) < 5))
            {
                this.point = e.Location;
                PreScheduleAct4UI preScheduleAct4UI = null;
                if (sender == this.ActSumaryGrid)
                {
                    if (this.ActSumaryBind.Count > 0)
                    {
                        // The row is found from the press position, not from the current position,
                        // so the row that was clicked is dragged even if the pointer has already
                        // moved off it.
                        DataGridView.HitTestInfo hitInfo = this.ActSumaryGrid.HitTest(this.DownPos.X, this.DownPos.Y);
                        // The binding's Position follows the pressed row, so Current below is the
                        // row the drag started on.
                        this.ActSumaryBind.Position = hitInfo.RowIndex;
                        // A row with no values has nothing to drag.
                        if (this.ActSumaryBind.Current.Count == 0)
                        {
                            return;
                        }
                        // Only the first act of a merged row is dragged. The rest of the row's
                        // acts stay unplaced until the summary is rebuilt.
                        preScheduleAct4UI = this.ActSumaryBind.Current.Values[0];
                        (sender as Control).DoDragDrop(preScheduleAct4UI, DragDropEffects.Move);
                        // DoDragDrop blocks until the drop ends, so the drop handler has already
                        // rebuilt both views when this line runs.
                        return;
                    }
                }
                if (sender is PreScheduleEditCell)
                {
                    PreScheduleEditCell cell = sender as PreScheduleEditCell;
                    preScheduleAct4UI = ((cell.Act == null) ? null : cell.Act.GetCurrentAct());
                    if (preScheduleAct4UI != null)
                    {
                        // A double lesson is dragged only from the cell at its start time.
                        // Example: for a double at sections 3 and 4, a move starting in cell 4
                        // finds Time section 3 and returns.
                        if (preScheduleAct4UI.IsDblAct)
                        {
                            // A double lesson can only be dragged from its first cell. Its second
                            // cell is then marked as focused as well.
                            if (preScheduleAct4UI.Time != cell.Time)
                            {
                                return;
                            }
                            this.EditGrid[cell.Time.GetNext()].IsFocused = true;
                        }
                        // Acts marked IsParentAct are never dragged from the grid.
                        if (!preScheduleAct4UI.IsParentAct)
                        {
                            // Focus on the source cell marks where the act came from during the
                            // drag. QueryContinueDrag clears it when the drop happens.
                            cell.IsFocused = true;
                            (sender as Control).DoDragDrop(preScheduleAct4UI, DragDropEffects.Move);
                        }
                    }
                }
            }
        }
        //拖动时鼠标的效果
        private void ActSumaryGrid_DragEnter(object sender, DragEventArgs e)
        {
            // The effect starts at None, so any path below that does not set Move refuses the drop
            // and shows the no-drop cursor.
            e.Effect = DragDropEffects.None;
            PreScheduleAct4UI preScheduleAct4UI = e.Data.GetData(typeof(PreScheduleAct4UI)) as PreScheduleAct4UI;
            if (preScheduleAct4UI != null)
            {
                if (sender == this.ActSumaryGrid)
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
                if (sender is PreScheduleEditCell)
                {
                    (sender as PreScheduleEditCell).IsDrop = true;
                    // Each cell the drag enters is marked and added to the grid's DropList,
                    // whether or not the drop is allowed.
                    this.EditGrid.DropList.Add(sender as PreScheduleEditCell);
                    ScheduleActLabels firstAct = (sender as PreScheduleEditCell).Act;
                    ScheduleActLabels secondAct = (sender as PreScheduleEditCell).Act2;
                    // Move is allowed when the cell is empty or already holds the same act, which
                    // covers dragging an act back onto its own cell.
                    if (firstAct == null || firstAct.GetCurrentAct() == preScheduleAct4UI)
                    {
                        if (!preScheduleAct4UI.IsDblAct)
                        {
                            e.Effect = DragDropEffects.Move;
                            return;
                        }
                        // A double lesson also needs the following period. Here the time moves one
                        // section forward, for example from section 3 to section 4, and that
                        // period must be open and either empty or held by the same act.
                        VcTime time = (sender as PreScheduleEditCell).Time;
                        int sectionsOrder = time.SectionsOrder;
                        time.SectionsOrder = sectionsOrder + 1;
                        // Only the single following period is checked here, with the double flag
                        // false.
                        if (!this.Solution.TimeIsEnabled(time, false) || (this.EditGrid[time].Act != null && this.EditGrid[time].Act.GetCurrentAct() != preScheduleAct4UI))
                        {
                            return;
                        }
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                    else if(secondAct == null)
                    {
                        if(firstAct.GetCurrentAct().Lesson != null && preScheduleAct4UI.Lesson != null && firstAct.GetCurrentAct().Lesson.OddEvenWeek != TimeOddEven.EveryWeek && preScheduleAct4UI.Lesson.OddEvenWeek != TimeOddEven.EveryWeek && firstAct.GetCurrentAct().Lesson.OddEvenWeek != preScheduleAct4UI.Lesson.OddEvenWeek)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else if (firstAct.GetCurrentAct().GradeLesson != null && preScheduleAct4UI.GradeLesson != null && firstAct.GetCurrentAct().GradeLesson.OddEvenWeek != TimeOddEven.EveryWeek && preScheduleAct4UI.GradeLesson.OddEvenWeek != TimeOddEven.EveryWeek && firstAct.GetCurrentAct().GradeLesson.OddEvenWeek != preScheduleAct4UI.GradeLesson.OddEvenWeek)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// //拖完放下时的事件（从代课区域的格式 拖到 一个班级格子里）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActSumaryGrid_DragDrop(object sender, DragEventArgs e)
        {
            // Any drop whose data is not a PreScheduleAct4UI raises an exception instead of being
            // ignored.
            PreScheduleAct4UI preScheduleAct4UI = e.Data.GetData(typeof(PreScheduleAct4UI)) as PreScheduleAct4UI;
            if (preScheduleAct4UI == null)
            {
                throw new Exception("拖动的时候数据对象不正确！");
            }
            // Drops on other controls change nothing.
            if (sender == this.ActSumaryGrid || sender is PreScheduleEditCell)
            {
                if (sender == this.ActSumaryGrid)
                {
                    // Dropping on the summary grid resets the time to the default value, which
                    // takes the act off the grid. Dropping on a cell moves it to that cell's time.
                    preScheduleAct4UI.Time = default(VcTime);
                }
                else
                {
                    PreScheduleEditCell PreScheduleEditCell = sender as PreScheduleEditCell;
                    // The act's Time is changed in place, and nothing here checks whether the cell
                    // can take it. On the rebuild, an act that conflicts with the cell's content
                    // ends up in the summary, still carrying its new time.
                    preScheduleAct4UI.Time = PreScheduleEditCell.Time;
                }
                // The grid and the summary are rebuilt from the manager's acts, so placement
                // depends only on the new time. The rules are reloaded afterwards so the grid
                // keeps showing the current entity's rule colours.
                EntityIdf eId = this.ScheduleListTreeView.SelectedNode.Tag as EntityIdf;
                this.InitActSumary(eId);
                this.InitRuleSumary(eId);
            }
        }
        #endregion

        #region 方案切换时的对应方法
        /// <summary>
        /// Only two event kinds get a response here; any other kind leaves the panel as it is.
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            switch (e.Kind)
            {
                case UIEventKind.ViewStyleChanged:       //颜色换了的话重新绘制表格
                    // Redrawing creates the cells anew, so the drag handlers have to be registered
                    // again on the new cells.
                    this.EditGrid.DrawGridCells(VC4WinFmApp.SolutionEngine.Solution, VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
                    this._regDragDown();
                    // After a redraw the grid gets a new solution from the engine and then
                    // reapplies its rules to the new cells.
                    this.EditGrid.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
                    this.EditGrid.ReloadAbsRules();
                    break;
                case UIEventKind.BaseDataChanged:        //失去焦点时重新保存时间的规则到；content里去，这里就直接保存了
                    // The cache is replaced after Save, so every cached rule edit is written
                    // before it is dropped.
                    Save();
                    // The tree is rebuilt after the save because changed base data may add, remove
                    // or rename entities.
                    EntityToRulesDict = new Dictionary<EntityIdf, IList<VcTimeAbsRule>>();
                    InitTreeData();
                    break;
            }

        }

        //保存时“时间规定编辑/预排”
        public KeyText<bool> Save()
        {
            KeyText<bool> res;
            // Reading IsChanged already moves the grid's current rules into the cache through
            // EditGrid_Leave.
            if (IsChanged)
            {
                // The manager saves the pre-placed acts first. The rule cache is then flushed and
                // the grid is detached, so a later Leave cannot add an entry again.
                res = Manager.Save();
                EditGrid_Leave(null, null);//先把最新的规则放到EntityToRulesDict里
                // Passing null clears the grid and its Tag, which turns EditGrid_Leave into a
                // no-op afterwards.
                InitRuleSumary(null);

                //保存页面上编辑的规则(配置在内存上的规则->配置到SolutionEngine随解决方案传递到服务端)。是不在预排里
                foreach (var KV in EntityToRulesDict)
                {
                    IList<VcTimeAbsRule> oldList;
                    // Each cached list is compared with the engine's current list, and only lists
                    // that differ are written with SetEntityRule. Example: a cached entry the user
                    // edited back to match the engine is skipped.
                    oldList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(KV.Key.GetEntity());//从seln里取
                    //内存上有，且跟服务器上的一样，就不保存
                    if (!VcAbsRuleLogic.TimeAbsRuleListEquals(oldList, KV.Value, VC4WinFmApp.SolutionEngine.Solution))
                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetEntityRule(KV.Key.GetEntity(), KV.Value);
                }
            }
            else
                res = new KeyText<bool>(true);  //不需要保存则返回true
            return res;
        }

        /// <summary>
        /// Reading this property has a side effect: it first moves the rules currently on the grid
        /// into EntityToRulesDict. Any cached entry counts as a change.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                EditGrid_Leave(null, null);
                if (EntityToRulesDict.Count > 0)
                    return true;
                else
                    return Manager.IsChanged;
            }
        }

        //焦点丢失时更新规则缓存，保存规则到EntityToRulesDict里去
        public void EditGrid_Leave(object sender, EventArgs e)
        {
            if (EditGrid.Tag != null)
            {
                EntityIdf KV = EditGrid.Tag as EntityIdf;
                IList<VcTimeAbsRule> oldList;
                IList<VcTimeAbsRule> newList;
                oldList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(KV.GetEntity());
                newList = EditGrid.GetAllTimeAbsRule();
                Console.Write(newList.Count);
                if (!VcAbsRuleLogic.TimeAbsRuleListEquals(oldList, newList, VC4WinFmApp.SolutionEngine.Solution))
                {
                    // Keyed by EntityIdf, so editing the same entity again replaces its cached
                    // list instead of adding a duplicate.
                    if (this.EntityToRulesDict.ContainsKey(KV))
                        this.EntityToRulesDict[KV] = newList;
                    else
                        this.EntityToRulesDict.Add(KV, newList);
                }
            }
        }

        /// <summary>
        /// Moving the mouse over the grid gives it focus, so a later click elsewhere fires Leave
        /// and caches the rule edits.
        /// </summary>
        private void EditGrid_MouseMove(object sender, MouseEventArgs e)
        {
            EditGrid.Focus();
        }

        #endregion

        #region  (不是保存)
        // 取消（对事件进行处理前会取消选中的支持）
        public void Cancel()
        {
            //服务端的规则重新向服务端申请
            if (IsChanged)
            {
                Manager.Cancel();
                EntityToRulesDict.Clear();
                // Re-running the selection handler reloads the acts and rules for the current node
                // after the manager has discarded its changes.
                ScheduleListTreeView_AfterSelect(null, new TreeViewEventArgs(ScheduleListTreeView.SelectedNode));
            }

        }

        /// <summary>
        /// Frees the components container, which holds toolTip1, before the base class disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 编辑区下方设置规则按钮相关方法
        //编辑区下方设置规则按钮
        private void FineBtn_Click(object sender, EventArgs e)
        {
            if (this.GridIsLock())
                return;
            // The four rule buttons share this handler. The rule to paint is read from each
            // button's Tag, which is set in Load.
            AbsRule ruleName = (AbsRule)((Button)sender).Tag;
            this.EditGrid.SetCellColor(ruleName);
        }

        #endregion


        #region 清空规则按钮
        // 清空按钮
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            if (ExUI.Confirm("你确定清空所有规则？", "提示") == true)
            {
                EditGrid.InitDefaultStatus();
                // Focus stays on the grid so that clearing does not fire Leave and cache the
                // emptied rules at once.
                EditGrid.Focus();//防止该表格失去焦点时调用EditGrid_Leave方法，引起对规则的重新保存
                EntityIdf entityIdf = this.ScheduleListTreeView.SelectedNode.Tag as EntityIdf;
                if (entityIdf != null)
                {
                    InitActSumary(entityIdf);
                }
            }
        }
        #endregion
        #region 重新加载编辑表格
        internal void ReloadEditGrid()
        {
            // The rules are read out before ResetCells and put back afterwards, so resetting the
            // cells keeps the current rules. The resize call then lays the cells out again.
            IList<VcTimeAbsRule> allTimeAbsRule = this.EditGrid.GetAllTimeAbsRule();
            this.EditGrid.ResetCells();
            this.EditGrid.SetAbsRule(allTimeAbsRule);
            this.EditGrid.PreScheduleEditGrid_Resize(null, null);
        }

        #endregion
        #region 新建班级组
        private void ScheduleListTreeView_MouseClick(object sender, MouseEventArgs e)
        {
        }

        // 右键 显示菜单
        private void ScheduleListTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                EntityIdf Eid = e.Node.Tag as EntityIdf;
                bool isGroup = Eid != null && Eid.EntityType == typeof(EnVCGroupOfRule);//是班级组
                // Only rule groups get the edit/delete menu. The node is stored in the menu's Tag
                // for Edit_Click and Del_Click to read.
                if (isGroup == true && Eid.Name != "新增班级组")
                {
                    // The menu opens at the node's right edge, halfway down. Example: bounds X=20,
                    // Width=60, Y=40, Height=20 give the point (80,50).
                    Point pp = new Point(e.Node.Bounds.X + e.Node.Bounds.Width, e.Node.Bounds.Y + e.Node.Bounds.Height / 2);
                    cmsFolderMenu.Show(this.ScheduleListTreeView, pp);
                    // ContextMenuStrip.Show does not block, and the Tag is set before the user can
                    // click an item.
                    cmsFolderMenu.Tag = Eid;
                }
            }
        }

        /// <summary>
        /// Opens the group editor for a new group whose member type matches the tree kind. The
        /// dialog is modal, and the tree is rebuilt after it closes whatever the result.
        /// </summary>
        private void btnNewGroup_Click(object sender, EventArgs e)
        {
            RuleGroupEditFm_BaseData Fm = new RuleGroupEditFm_BaseData();
            switch (TreeType)
            {
                case TreeTypeEnum.班级:
                    Fm.SetMemberType(typeof(EnVCSquad));
                    break;
                case TreeTypeEnum.教师:
                    Fm.SetMemberType(typeof(EnVCTeacher));
                    break;
                case TreeTypeEnum.教学场所:
                    Fm.SetMemberType(typeof(EnVCClassroom));
                    break;
                case TreeTypeEnum.科目:
                    Fm.SetMemberType(typeof(EnVCSubject));
                    break;
                default:
                    break;
            }
            Fm.ShowDialog();
            InitTreeData();
        }
        #endregion

        /// <summary>
        /// Searches as the user types. The text is trimmed and lower-cased, and a node matches if
        /// its lower-cased text contains it or if the HzPyConvert check accepts it. Selecting the
        /// match fires AfterSelect, so the grid shows that entity at once. Text that is empty after
        /// trimming does nothing.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
                return;
           name = name.ToLower();
           TreeNode node = ScheduleListTreeView.SelectedNode ;
           if (node == null)
               node = ScheduleListTreeView.Nodes.Count == 0 ? null : ScheduleListTreeView.Nodes[0];
           if (node != null)
           {
               // The search starts at the current node, so a match on the selected node itself
               // stops the search at once.
               while(node != null)
               {
                   string txt = node.Text;
                   if (txt.ToLower().Contains(name) 
                       || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(txt, name, 1)))
                   {
                       ScheduleListTreeView.SelectedNode = node;
                       return;
                   }
                   // The walk goes forward in pre-order only, so nodes before the starting node
                   // are never reached in this pass.
                   node = FindNext(node);
               }
               //走到这表示找不到了，要返回到最顶层）
               TreeNode treenode = ScheduleListTreeView.Nodes.Count == 0 ? null : ScheduleListTreeView.Nodes[0];
               // Example: typing text that no node contains selects the first root again, which
               // reloads the grid for it.
               ScheduleListTreeView.SelectedNode = treenode;
           }
        }

        /// <summary>
        /// Returns the next node in depth-first pre-order: the first child, otherwise the next
        /// sibling, otherwise the next sibling of the nearest ancestor that has one. Returns null
        /// after the last node.
        /// </summary>
        private TreeNode FindNext(TreeNode treeNode)
        {
            TreeNode result;
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                result = treeNode.Nodes[0];
            else
            {
                if (treeNode.NextNode != null)
                    result = treeNode.NextNode;
                else
                {
                    treeNode = treeNode.Parent;
                    while (treeNode != null)
                    {
                        if (treeNode.NextNode != null)
                        {
                            result =  treeNode.NextNode;
                            return result;
                        }
                        treeNode = treeNode.Parent;
                    }
                    result =  null;               
                }
            }
            return result;
        }

        /// <summary>
        /// Example: if the last node in pre-order is selected, FindNext gives null and the search
        /// starts again from the first root.
        /// </summary>
        private void btnSeach_Click(object sender, EventArgs e)
        {
            // Steps past the current match before searching again, so repeated searches cycle
            // through the matches and wrap to the top.
            TreeNode node = ScheduleListTreeView.SelectedNode;
            if (node != null)
                node = FindNext(node);
            if (node == null)
                node = ScheduleListTreeView.Nodes.Count == 0 ? null : ScheduleListTreeView.Nodes[0];
            if(node != null)
            {
                ScheduleListTreeView.SelectedNode = node;
                txtName_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Setting SuppressKeyPress stops the KeyPress event for this Enter, so txtName_KeyPress
        /// does not run the search a second time.
        /// </summary>
        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                btnSeach_Click(null, null);
            }
        }
        #region 展开与折叠

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Expands every level of the tree, as InitTreeData does after a rebuild.
        /// </summary>
        private void ts展开_Click(object sender, EventArgs e)
        {
            ScheduleListTreeView.ExpandAll();
        }

        private void ts折叠_Click(object sender, EventArgs e)
        {
            ScheduleListTreeView.CollapseAll();
        }

        /// <summary>
        /// KeyChar 13 is the carriage return that Enter produces. It reaches this handler only when
        /// KeyDown has not suppressed that key press.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(!this.DesignMode && !Ex.DesignMode)
                    if (e.KeyChar == 13)
                        btnSeach_Click(null, null);
        }
        #endregion

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SplitContainer MainSplit;
        private ExDataGridView ActSumaryGrid;
        /// <summary>
        /// The weekly grid of cells. It shows the selected entity's rules as cell colours and its
        /// placed acts in each cell's Act and Act2 slots.
        /// </summary>
        private PreScheduleEditGrid EditGrid;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Its DrawNode, AfterSelect, NodeMouseClick and MouseDown handlers are wired in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TreeView ScheduleListTreeView;
        private System.Windows.Forms.Panel LeftPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnNewGroup;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button FineBtn;
        private System.Windows.Forms.Button CommonBtn;
        private System.Windows.Forms.Button IllBtn;
        private System.Windows.Forms.Button EstopBtn;
        /// <summary>
        /// Each summary column is bound by DataPropertyName to a property of
        /// ViewPreScheduleActSumary. The count column binds to Count, which
        /// BuilderViewPreScheduleActSumary never sets directly.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn 年级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 科目;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 场地;
        private System.Windows.Forms.DataGridViewTextBoxColumn 连堂;
        private System.Windows.Forms.DataGridViewTextBoxColumn 单双周;
        private System.Windows.Forms.DataGridViewTextBoxColumn 次数;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnSeach;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel ts展开;
        private System.Windows.Forms.ToolStripLabel ts折叠;
        private System.Windows.Forms.Button ClearBtn;

        /// <summary>
        /// Builds the layout: the left panel holds the new-group panel, the search bar with expand
        /// and collapse labels, and the tree. A 3-pixel splitter sits next to it, and MainSplit
        /// fills the rest. MainSplit's top panel, 192 pixels high and kept fixed on resize, holds
        /// the read-only summary grid. Its bottom panel holds the rule buttons and clear button
        /// above the scrollable edit grid. The rule buttons get their click handler and the grid
        /// gets its Leave and MouseMove handlers here; the drag handlers are added later in
        /// _regDragDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MainSplit = new System.Windows.Forms.SplitContainer();
            this.ActSumaryGrid = new ExDataGridView();
            this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.场地 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.连堂 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.单双周 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.次数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.EditGrid = new PreScheduleEditGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.FineBtn = new System.Windows.Forms.Button();
            this.CommonBtn = new System.Windows.Forms.Button();
            this.IllBtn = new System.Windows.Forms.Button();
            this.EstopBtn = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ScheduleListTreeView = new TreeViewEnhanced();
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ts展开 = new System.Windows.Forms.ToolStripLabel();
            this.ts折叠 = new System.Windows.Forms.ToolStripLabel();
            this.btnSeach = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNewGroup = new System.Windows.Forms.Button();
            this.MainSplit.Panel1.SuspendLayout();
            this.MainSplit.Panel2.SuspendLayout();
            this.MainSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActSumaryGrid)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.LeftPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainSplit
            // 
            this.MainSplit.BackColor = System.Drawing.SystemColors.Control;
            this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplit.Location = new System.Drawing.Point(196, 0);
            this.MainSplit.Name = "MainSplit";
            this.MainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainSplit.Panel1
            // 
            this.MainSplit.Panel1.BackColor = System.Drawing.Color.White;
            this.MainSplit.Panel1.Controls.Add(this.ActSumaryGrid);
            // 
            // MainSplit.Panel2
            // 
            this.MainSplit.Panel2.AllowDrop = true;
            this.MainSplit.Panel2.BackColor = System.Drawing.Color.White;
            this.MainSplit.Panel2.Controls.Add(this.panel4);
            this.MainSplit.Panel2.Controls.Add(this.panel2);
            this.MainSplit.Size = new System.Drawing.Size(646, 502);
            this.MainSplit.SplitterDistance = 192;
            this.MainSplit.TabIndex = 41;
            // 
            // ActSumaryGrid
            // 
            this.ActSumaryGrid.AllowUserToAddRows = false;
            this.ActSumaryGrid.AllowUserToDeleteRows = false;
            this.ActSumaryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ActSumaryGrid.BackgroundColor = System.Drawing.Color.White;
            this.ActSumaryGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ActSumaryGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.ActSumaryGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ActSumaryGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ActSumaryGrid.ColumnHeadersHeight = 40;
            this.ActSumaryGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.年级,
            this.班级,
            this.科目,
            this.教师,
            this.场地,
            this.连堂,
            this.单双周,
            this.次数});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ActSumaryGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ActSumaryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActSumaryGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ActSumaryGrid.Location = new System.Drawing.Point(0, 0);
            this.ActSumaryGrid.MultiSelect = false;
            this.ActSumaryGrid.Name = "ActSumaryGrid";
            this.ActSumaryGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ActSumaryGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ActSumaryGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ActSumaryGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.ActSumaryGrid.RowTemplate.Height = 40;
            this.ActSumaryGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ActSumaryGrid.Size = new System.Drawing.Size(646, 192);
            this.ActSumaryGrid.TabIndex = 1;
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "GradeName";
            this.年级.FillWeight = 15F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "SquadName";
            this.班级.FillWeight = 15F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 科目
            // 
            this.科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目.DataPropertyName = "SubjectName";
            this.科目.FillWeight = 15F;
            this.科目.HeaderText = "科目";
            this.科目.Name = "科目";
            this.科目.ReadOnly = true;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师.DataPropertyName = "TeacherName";
            this.教师.FillWeight = 15F;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 场地
            // 
            this.场地.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.场地.DataPropertyName = "ClassroomName";
            this.场地.FillWeight = 15F;
            this.场地.HeaderText = "场地";
            this.场地.Name = "场地";
            this.场地.ReadOnly = true;
            // 
            // 连堂
            // 
            this.连堂.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.连堂.DataPropertyName = "Length";
            this.连堂.FillWeight = 15F;
            this.连堂.HeaderText = "连堂";
            this.连堂.Name = "连堂";
            this.连堂.ReadOnly = true;
            // 
            // 单双周
            // 
            this.单双周.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.单双周.DataPropertyName = "OddWeekStr";
            this.单双周.FillWeight = 15F;
            this.单双周.HeaderText = "单双周";
            this.单双周.Name = "单双周";
            this.单双周.ReadOnly = true;
            // 
            // 次数
            // 
            this.次数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.次数.DataPropertyName = "Count";
            this.次数.FillWeight = 15F;
            this.次数.HeaderText = "次数";
            this.次数.Name = "次数";
            this.次数.ReadOnly = true;
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Controls.Add(this.EditGrid);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 42);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(646, 264);
            this.panel4.TabIndex = 32;
            // 
            // EditGrid
            // 
            this.EditGrid.AllowDrop = true;
            this.EditGrid.AutoScroll = true;
            this.EditGrid.AutoSize = true;
            this.EditGrid.BackColor = System.Drawing.Color.Transparent;
            this.EditGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditGrid.Entity = null;
            this.EditGrid.Location = new System.Drawing.Point(0, 0);
            this.EditGrid.Margin = new System.Windows.Forms.Padding(6);
            this.EditGrid.Name = "EditGrid";
            this.EditGrid.Size = new System.Drawing.Size(646, 264);
            this.EditGrid.TabIndex = 2;
            this.EditGrid.Leave += new System.EventHandler(this.EditGrid_Leave);
            this.EditGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditGrid_MouseMove);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ClearBtn);
            this.panel2.Controls.Add(this.FineBtn);
            this.panel2.Controls.Add(this.CommonBtn);
            this.panel2.Controls.Add(this.IllBtn);
            this.panel2.Controls.Add(this.EstopBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(646, 42);
            this.panel2.TabIndex = 31;
            // 
            // ClearBtn
            // 
            this.ClearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearBtn.Location = new System.Drawing.Point(547, 6);
            this.ClearBtn.Margin = new System.Windows.Forms.Padding(2);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(74, 29);
            this.ClearBtn.TabIndex = 3;
            this.ClearBtn.Text = "清空";
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // FineBtn
            // 
            this.FineBtn.Location = new System.Drawing.Point(298, 6);
            this.FineBtn.Margin = new System.Windows.Forms.Padding(2);
            this.FineBtn.Name = "FineBtn";
            this.FineBtn.Size = new System.Drawing.Size(74, 29);
            this.FineBtn.TabIndex = 3;
            this.FineBtn.Text = "优先";
            this.FineBtn.UseVisualStyleBackColor = true;
            this.FineBtn.Click += new System.EventHandler(this.FineBtn_Click);
            // 
            // CommonBtn
            // 
            this.CommonBtn.Location = new System.Drawing.Point(198, 6);
            this.CommonBtn.Margin = new System.Windows.Forms.Padding(2);
            this.CommonBtn.Name = "CommonBtn";
            this.CommonBtn.Size = new System.Drawing.Size(74, 29);
            this.CommonBtn.TabIndex = 2;
            this.CommonBtn.Text = "一般";
            this.CommonBtn.UseVisualStyleBackColor = true;
            this.CommonBtn.Click += new System.EventHandler(this.FineBtn_Click);
            // 
            // IllBtn
            // 
            this.IllBtn.Location = new System.Drawing.Point(105, 6);
            this.IllBtn.Margin = new System.Windows.Forms.Padding(2);
            this.IllBtn.Name = "IllBtn";
            this.IllBtn.Size = new System.Drawing.Size(74, 29);
            this.IllBtn.TabIndex = 1;
            this.IllBtn.Text = "不宜";
            this.IllBtn.UseVisualStyleBackColor = true;
            this.IllBtn.Click += new System.EventHandler(this.FineBtn_Click);
            // 
            // EstopBtn
            // 
            this.EstopBtn.Location = new System.Drawing.Point(18, 6);
            this.EstopBtn.Margin = new System.Windows.Forms.Padding(2);
            this.EstopBtn.Name = "EstopBtn";
            this.EstopBtn.Size = new System.Drawing.Size(74, 29);
            this.EstopBtn.TabIndex = 0;
            this.EstopBtn.Text = "禁止";
            this.EstopBtn.UseVisualStyleBackColor = true;
            this.EstopBtn.Click += new System.EventHandler(this.FineBtn_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(193, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 502);
            this.splitter1.TabIndex = 40;
            this.splitter1.TabStop = false;
            // 
            // ScheduleListTreeView
            // 
            this.ScheduleListTreeView.BackColor = System.Drawing.Color.White;
            this.ScheduleListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleListTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.ScheduleListTreeView.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ScheduleListTreeView.HideSelection = false;
            this.ScheduleListTreeView.ItemHeight = 20;
            this.ScheduleListTreeView.Location = new System.Drawing.Point(0, 74);
            this.ScheduleListTreeView.Name = "ScheduleListTreeView";
            this.ScheduleListTreeView.Size = new System.Drawing.Size(193, 428);
            this.ScheduleListTreeView.TabIndex = 6;
            this.ScheduleListTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.ScheduleListTreeView_DrawNode);
            this.ScheduleListTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ScheduleListTreeView_AfterSelect);
            this.ScheduleListTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ScheduleListTreeView_NodeMouseClick);
            this.ScheduleListTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ScheduleListTreeView_MouseClick);
            this.ScheduleListTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScheduleListTreeView_MouseDown);
            // 
            // LeftPanel
            // 
            this.LeftPanel.BackColor = System.Drawing.Color.Transparent;
            this.LeftPanel.Controls.Add(this.ScheduleListTreeView);
            this.LeftPanel.Controls.Add(this.panel3);
            this.LeftPanel.Controls.Add(this.panel1);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftPanel.MinimumSize = new System.Drawing.Size(190, 0);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(193, 502);
            this.LeftPanel.TabIndex = 39;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Controls.Add(this.btnSeach);
            this.panel3.Controls.Add(this.txtName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 45);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(193, 29);
            this.panel3.TabIndex = 24;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts展开,
            this.ts折叠});
            this.toolStrip1.Location = new System.Drawing.Point(0, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(76, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // ts展开
            // 
            this.ts展开.Name = "ts展开";
            this.ts展开.Size = new System.Drawing.Size(32, 22);
            this.ts展开.Text = "展开";
            this.ts展开.Click += new System.EventHandler(this.ts展开_Click);
            // 
            // ts折叠
            // 
            this.ts折叠.Name = "ts折叠";
            this.ts折叠.Size = new System.Drawing.Size(32, 22);
            this.ts折叠.Text = "折叠";
            this.ts折叠.Click += new System.EventHandler(this.ts折叠_Click);
            // 
            // btnSeach
            // 
            this.btnSeach.Location = new System.Drawing.Point(144, 3);
            this.btnSeach.Name = "btnSeach";
            this.btnSeach.Size = new System.Drawing.Size(39, 22);
            this.btnSeach.TabIndex = 1;
            this.btnSeach.Text = "查找";
            this.btnSeach.UseVisualStyleBackColor = true;
            this.btnSeach.Click += new System.EventHandler(this.btnSeach_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(79, 4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(59, 21);
            this.txtName.TabIndex = 0;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName_KeyDown);
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnNewGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(193, 45);
            this.panel1.TabIndex = 7;
            // 
            // btnNewGroup
            // 
            this.btnNewGroup.Location = new System.Drawing.Point(26, 10);
            this.btnNewGroup.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewGroup.Name = "btnNewGroup";
            this.btnNewGroup.Size = new System.Drawing.Size(122, 25);
            this.btnNewGroup.TabIndex = 0;
            this.btnNewGroup.Text = "新建组";
            this.btnNewGroup.UseVisualStyleBackColor = true;
            this.btnNewGroup.Click += new System.EventHandler(this.btnNewGroup_Click);
            // 
            // PreSchedulePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.MainSplit);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.LeftPanel);
            this.Name = "PreSchedulePanel";
            this.Size = new System.Drawing.Size(842, 502);
            this.Load += new System.EventHandler(this.PreSchedulePanel_Load);
            this.MainSplit.Panel1.ResumeLayout(false);
            this.MainSplit.Panel2.ResumeLayout(false);
            this.MainSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActSumaryGrid)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.LeftPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
