/*
 * Shows a tree of base-data entities and rule groups beside an editor for each entity's time
 * rules. Unsaved edits are held per entity in EntityToRulesDict until Save writes them through the
 * solution engine's rule manager. Selecting a node loads rules into RulesEdit, from the dictionary
 * when present and otherwise from the rule manager, and RulesEdit.Tag records which entity the
 * editor holds. Leaving the editor compares its rules with the stored ones and records any
 * difference. A search box walks the tree node by node, and toolbar buttons create, edit or delete
 * groups, then rebuild the tree. Drag-and-drop, plain or with Ctrl, moves or copies members
 * between groups through three Modify…GroupOfRule helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Data.Common;

using TorsaRen.Extend;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX.UserControls.UI;

namespace CalnoVia.MINEREX4.ClientUI.S3_RuleMng
{
    /// <summary>
    /// 基础数据规则编辑面板
    /// </summary>
    public class RuleEditPanel_BaseData : UserControl
    {
        #region 私有字段、属性

        /// <summary>
        /// 修改的实体到规则的映射词典
        /// </summary>
        private IDictionary<EntityIdf, IList<VcTimeAbsRule>> EntityToRulesDict { get; set; }

        /// <summary>
        /// 是否发生修改
        /// </summary>
        public bool IsChanged
        {
            // RulesEdit_Leave runs first so that edits still open in the editor are compared and
            // recorded before the count is read. An entry stays even if the user later edits back
            // to the stored rules, so true means a difference was recorded at some point, not that
            // one still remains.
            get
            {
                this.RulesEdit_Leave(null, null);//强制刷新
                return EntityToRulesDict.Count > 0;
            }
        }

        #endregion 私有字段、属性

        /// <summary>
        /// The dictionary is not created here but in Load, so IsChanged, Save and node selection
        /// must not be used before Load has run.
        /// </summary>
        public RuleEditPanel_BaseData()
        {
            InitializeComponent();

            // Both design-mode checks must be false before the editor is wired to VC4WinFmApp's
            // colour settings, UI view config and a VcSolution wrapping the current solution, so
            // the designer never reaches VC4WinFmApp.
            if (!DesignMode && !ExComponentModel.DesignMode)
            {
                RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
                RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
                RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
            }
        }

        private void RuleEditPanel_BaseData_Load(object sender, EventArgs e)
        {
            // Created before InitTreeData, because selecting the first node raises
            // EntityTree_AfterSelect, which reads this dictionary.
            EntityToRulesDict = new Dictionary<EntityIdf, IList<VcTimeAbsRule>>();
            InitTreeData(null);
            InitControlStatus();
        }

        /// <summary>
        /// 给得到的控件赋予当前选择树实体对应的活动状态
        /// </summary>
        void InitControlStatus()
        {
            EntityIdf tagEntityIdf = RulesEdit.Tag as EntityIdf;

            // The editor is enabled only while RulesEdit.Tag holds an EntityIdf, which
            // EntityTree_AfterSelect sets only for nodes whose tag has a value.
            this.RulesEdit.Enabled = tagEntityIdf != null;

            // Edit and delete are enabled only for rule groups, so EditGroupTs_Click and
            // DeleteGroupTs_Click can treat the tag as an EnVCGroupOfRule.
            EditGroupTs.Enabled = DeleteGroupTs.Enabled = (tagEntityIdf != null && tagEntityIdf.EntityType == typeof(EnVCGroupOfRule));
        }
    
        #region 树实体

        /// <summary>
        /// 初始化实体树的数据
        /// </summary>
        /// <param name="entityIdf">要选择的实体</param>
        private void InitTreeData(EntityIdf entityIdf)
        {
            // Rebuilding throws away every TreeNode, so any drag state or highlight held on old
            // nodes no longer points into the tree.
            EntityTree.Nodes.Clear();

            // Without a solution engine the tree stays empty and nothing is selected, so the
            // editor keeps whatever it last showed.
            if (VC4WinFmApp.SolutionEngine != null)
            {
                //标识实体树
                EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForAbsRuleList();
                //得到树节点
                TreeNode parentNode = null;//要选择的节点
                // parentNode is passed by ref through the whole recursion, so the first node in
                // tree order whose tag matches entityIdf is the one kept.
                foreach (var node in root.Nodes)
                    EntityTree.Nodes.Add(CreateNode(node, entityIdf, ref parentNode));

                // With no requested entity or no match, the tree is expanded through ExpandTo with
                // 1 and the first root is selected. Setting SelectedNode raises
                // EntityTree_AfterSelect, which loads that node's rules into the editor.
                if (parentNode == null)
                {
                    Action.ExTreeView.ExpandTo(EntityTree, 1);

                    if (EntityTree.Nodes.Count > 0)
                    {
                        this.EntityTree.SelectedNode = EntityTree.Nodes[0];
                    }
                }
                else
                    this.EntityTree.SelectedNode = parentNode;
            }
        }

        /// <summary>
        /// 创建树节点
        /// </summary>
        TreeNode CreateNode(EntityTreeNode entityTreeNode, EntityIdf entityIdf, ref TreeNode parentNode)
        {
            // Tree nodes carry the builder's Value as their Tag. Only tags that are EntityIdf can
            // match the requested entity, and they are compared with ==.
            TreeNode node = new TreeNode() { Text = entityTreeNode.Name, Tag = entityTreeNode.Value };

            // Once parentNode is set, later matches are ignored, so a duplicate entity deeper in
            // the tree never replaces the first hit.
            if (entityIdf != null && parentNode == null)
            {
                EntityIdf tag = node.Tag as EntityIdf;
                if (tag == entityIdf)
                    parentNode = node;
            }

            // Sub-branches are added before the plain members, so under one node the nested groups
            // appear above the leaf entities.
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (var child in entityTreeNode.Nodes)
                    node.Nodes.Add(CreateNode(child, entityIdf, ref parentNode));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf v in entityTreeNode.MemberList)
                {
                    // Members become leaf nodes whose Tag is the member's EntityIdf itself.
                    TreeNode n = new TreeNode() { Text = v.Name, Tag = v };

                    if (entityIdf != null && parentNode == null)
                    {
                        EntityIdf tag = n.Tag as EntityIdf;
                        if (tag == entityIdf)
                            parentNode = n;
                    }

                    node.Nodes.Add(n);
                }
            }

            return node;
        }

        #endregion 树实体

        #region 查找树实体

        private void FindItemTb_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text does nothing, and the selection stays where it is.
            string findText = FindItemTb.Text.Trim();

            if (!string.IsNullOrEmpty(findText))
            {
                // Both the query and each node's text are lowercased, so the match ignores case.
                // Each node may also match through VCClientAppCommon.HzPyConvert when that is set.
                findText = findText.ToLower();

                // The search starts at the selected node itself, not after it. Typing another
                // character therefore keeps the current match when it still fits, and only moves
                // on when it does not.
                TreeNode sourceNode = this.EntityTree.SelectedNode;

                if (sourceNode == null)
                    sourceNode = EntityTree.Nodes.Count == 0 ? null : EntityTree.Nodes[0];
                if (sourceNode != null)
                {
                    do
                    {
                        string nodeText = sourceNode.Text;
                        if (nodeText.ToLower().Contains(findText) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(nodeText, findText, 1)))
                        {
                            //匹配
                            this.EntityTree.SelectedNode = sourceNode;
                            break;
                        }

                        //向下找
                        sourceNode = GetNextNode(sourceNode);
                    }
                    while (sourceNode != null);

                    // Reaching the end of the tree without a match selects the first root instead
                    // of leaving the old selection. The search does not wrap around to nodes
                    // before the starting point.
                    if (sourceNode == null)
                    {
                        //选择树的顶级节点
                        TreeNode n = EntityTree.Nodes.Count == 0 ? null : EntityTree.Nodes[0];

                        this.EntityTree.SelectedNode = n;
                    }
                }
            }
        }

        /// <summary>
        /// 获取指定节点在树中的下一个节点
        /// </summary>
        TreeNode GetNextNode(TreeNode sourceNode)
        {
            // Returns the next node in pre-order: first child, else next sibling, else the next
            // sibling of the nearest ancestor that has one, or null after the last node. For
            // example, with roots A(a1, a2) and B, a2 has no children or sibling, so the walk
            // climbs to A and returns B. Children of collapsed nodes are visited too.
            TreeNode eNode = null;

            //下一个子节点
            if (sourceNode.Nodes != null && sourceNode.Nodes.Count > 0)
            {
                eNode = sourceNode.Nodes[0];
            }
            //下一个兄弟节点
            else if (sourceNode.NextNode != null)
            {
                eNode = sourceNode.NextNode;
            }
            else
            {
                //朝上一直遍历
                sourceNode = sourceNode.Parent;
                if (sourceNode == null)
                {
                    return null;
                }

                while (sourceNode != null)
                {
                    if (sourceNode.NextNode != null)
                    {
                        eNode = sourceNode.NextNode;
                        break;
                    }

                    sourceNode = sourceNode.Parent;
                }
            }

            return eNode;
        }

        #endregion 查找树实体

        #region 展开、收拢

        /// <summary>
        /// Both act on every node, including those added by group edits or drag-and-drop since the
        /// last rebuild.
        /// </summary>
        private void TreeExpandTx_Click(object sender, EventArgs e) => EntityTree.ExpandAll();
        private void TreeCollapseTs_Click(object sender, EventArgs e) => EntityTree.CollapseAll();

        #endregion 展开、收拢

        #region EntityTree_DrawNode(绘制高亮树节点，注意树控件的HideSelection属性设置为false)

        private void EntityTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree draws node text itself, so each node's text area is cleared to white first
            // and the selected node is then filled dark blue with white text. HideSelection is
            // false, so this highlight remains when the tree loses focus.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);

            // The state is compared for exact equality, so a node whose state combines Selected
            // with other flags goes to default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, EntityTree.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        #endregion EntityTree_DrawNode(绘制高亮树节点，注意树控件的HideSelection属性设置为false)

        #region 快捷键处理

        private void RuleEditPanel_BaseData_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 runs the same step as the next button.
            if (e.KeyCode == Keys.F3)
                this.FindItemNextTs_Click(null, null);
        }
        private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.FindItemNextTs_Click(null, null);
                e.SuppressKeyPress = true;
            }
        }

        #endregion 快捷键处理

        #region 查找下一个

        private void FindItemNextTs_Click(object sender, EventArgs e)
        {
            // Steps one node past the selection, or back to the first root at the end of the tree
            // or when nothing is selected. It then reruns the text search from there, so the next
            // match at or after that node is selected. With an empty search box the search does
            // nothing, so this only moves to the next node.
            TreeNode sourceNode = EntityTree.SelectedNode;
            if (sourceNode != null)
                sourceNode = GetNextNode(sourceNode);
            if (sourceNode == null)
                sourceNode = EntityTree.Nodes.Count == 0 ? null : EntityTree.Nodes[0];
            if (sourceNode != null)
            {
                EntityTree.SelectedNode = sourceNode;
                FindItemTb_TextChanged(null, null);
            }
        }

        #endregion 查找下一个

        #region EntityTree_AfterSelect(切换当前选择树实体)

        private void EntityTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Category nodes with no EntityIdf, or with one that has no value, clear the editor
            // and its Tag, which also disables it through InitControlStatus.
            EntityIdf entityIdf = e.Node.Tag as EntityIdf;
            if (entityIdf == null || !entityIdf.HasValue)
            {
                this.RulesEdit.SetVcTimeAbsRule(null);
                this.RulesEdit.Tag = null;
                InitControlStatus();
                return;
            }

            IList<VcTimeAbsRule> rules;
            // A pending edit for this entity wins over the stored rules, so unsaved changes
            // survive switching to another node and back.
            if (EntityToRulesDict.ContainsKey(entityIdf))
                rules = EntityToRulesDict[entityIdf];
            else
                rules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(entityIdf.GetEntity());
            RulesEdit.SetVcTimeAbsRule(rules);
            // Tag must be set after the rules are loaded, because RulesEdit_Leave and the group
            // buttons read it as the entity whose rules the editor now holds.
            RulesEdit.Tag = entityIdf;

            InitControlStatus();
        }

        #endregion EntityTree_AfterSelect(切换当前选择树实体)

        #region Leave：更新修改状态

        private void RulesEdit_Leave(object sender, EventArgs e)
        {
            // Does nothing while no entity is shown. It is also called with null arguments from
            // IsChanged and Save to pull in edits that have not yet left the editor.
            if (RulesEdit.Tag != null)
            {
                EntityIdf entityIdf = RulesEdit.Tag as EntityIdf;

                IList<VcTimeAbsRule> rules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(entityIdf.GetEntity());

                IList<VcTimeAbsRule> list = RulesEdit.GetAllTimeAbsRule();

                // Only a list that differs from the rule manager's stored rules is recorded,
                // replacing any earlier entry for the same entity. A list equal to the stored one
                // leaves an existing entry untouched.
                if (!VcAbsRuleLogic.TimeAbsRuleListEquals(rules, list, VC4WinFmApp.SolutionEngine.Solution))
                {
                    if (EntityToRulesDict.ContainsKey(entityIdf))
                        EntityToRulesDict[entityIdf] = list;
                    else
                        EntityToRulesDict.Add(entityIdf, list);
                }
            }
        }

        #endregion Leave：更新修改状态

        #region Save

        /// <summary>
        /// 保存更改
        /// </summary>
        public void Save()
        {
            // Each entry is compared again with the rule manager before writing, so an entity
            // whose stored rules already equal the pending list is not written. Entries remain in
            // the dictionary after writing.
            this.RulesEdit_Leave(null, null);//强制刷新

            foreach (KeyValuePair<EntityIdf, IList<VcTimeAbsRule>> kvp in this.EntityToRulesDict)
            {
                IList<VcTimeAbsRule> cur = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(kvp.Key.GetEntity());
                if (!VcAbsRuleLogic.TimeAbsRuleListEquals(cur, kvp.Value, VC4WinFmApp.SolutionEngine.Solution))
                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetEntityRule(kvp.Key.GetEntity(), kvp.Value);
            }
        }

        #endregion Save

        #region Cancel

        /// <summary>
        /// 取消更改
        /// </summary>
        public void Cancel()
        {
            // Replacing the dictionary drops every pending edit. Re-running AfterSelect for the
            // current node then reloads the editor from the rule manager, since no entry remains.
            this.EntityToRulesDict = new Dictionary<EntityIdf, IList<VcTimeAbsRule>>();
            //刷新
            this.EntityTree_AfterSelect(null, new TreeViewEventArgs(this.EntityTree.SelectedNode));
        }

        #endregion Cancel

        #region UIEventHandler处理

        /// <summary>
        /// UI事件处理(注：这里不处理教学环境更改的事件(因作为方案参数配置的主界面关闭时会弹出删除提示的),而是用FormRefreshForTchingContextChg处理)
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            // A solution change keeps pending edits and only rebinds and redraws the editor. A
            // base-data change discards all pending edits and rebuilds the tree, selecting the
            // first root.
            if (e.Kind == UIEventKind.NowSolutionChanged)
            {
                this.RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
                this.RulesEdit.RefreshGrid();
            }
            else if (e.Kind == UIEventKind.BaseDataChanged)
            {
                this.EntityToRulesDict = new Dictionary<EntityIdf, IList<VcTimeAbsRule>>();
                InitTreeData(null);
            }
        }

        #endregion UIEventHandler处理

        #region 功能菜单处理

        private void AddGroupTs_Squad_Click(object sender, EventArgs e)
        {
            // Of the three add handlers, only this one saves pending edits before the dialog
            // opens.
            this.Save();

            var frm = new RuleGroupEditFm_BaseData();
            frm.SetMemberType(typeof(EnVCSquad));
            frm.ShowDialog();

            // A null saved group means the dialog stored nothing. The tree is then rebuilt with
            // the first root selected; otherwise the new group is selected.
            EntityIdf newSel = frm.GetSavedGroup() == null ? null : new EntityIdf(frm.GetSavedGroup());

            InitTreeData(newSel);
            InitControlStatus();
        }
        private void AddGroupTs_Teacher_Click(object sender, EventArgs e)
        {
            // Same flow as the class-group variant but for teacher members, and without saving
            // pending edits first.
            var frm = new RuleGroupEditFm_BaseData();
            frm.SetMemberType(typeof(EnVCTeacher));
            frm.ShowDialog();

            EntityIdf newSel = frm.GetSavedGroup() == null ? null : new EntityIdf(frm.GetSavedGroup());

            InitTreeData(newSel);
            InitControlStatus();
        }
        private void AddGroupTs_Subject_Click(object sender, EventArgs e)
        {
            // Same flow for subject members, also without saving pending edits first.
            var frm = new RuleGroupEditFm_BaseData();
            frm.SetMemberType(typeof(EnVCSubject));
            frm.ShowDialog();

            EntityIdf newSel = frm.GetSavedGroup() == null ? null : new EntityIdf(frm.GetSavedGroup());

            InitTreeData(newSel);
            InitControlStatus();
        }
        private void EditGroupTs_Click(object sender, EventArgs e)
        {
            // The button is enabled only when the tag is a rule group, so the cast to
            // EnVCGroupOfRule below relies on InitControlStatus.
            EntityIdf entityIdf = RulesEdit.Tag as EntityIdf;
            var frm = new RuleGroupEditFm_BaseData();
            frm.SetSourceGroup(entityIdf.GetEntity() as EnVCGroupOfRule);
            frm.ShowDialog();

            // When nothing was saved, the same group is reselected after the rebuild, rather than
            // the first root.
            EntityIdf newSel = frm.GetSavedGroup() == null ? entityIdf : new EntityIdf(frm.GetSavedGroup());

            InitTreeData(newSel);
            InitControlStatus();
        }
        private void DeleteGroupTs_Click(object sender, EventArgs e)
        {
            EnVCGroupOfRule data = (RulesEdit.Tag as EntityIdf).GetEntity() as EnVCGroupOfRule;
            // Key reports success. Text carries the reason shown on failure, and on failure the
            // tree is left as it is.
            KeyText<bool> ret = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteGroupOfRule(data);
            if (ret.Key)
            {
                InitTreeData(null);
                InitControlStatus();
            }
            else
                ExUI.ShowErrInfo("删除失败！" + ret.Text);
        }

        #endregion
        #region left
        /// <summary>
        /// 清除使用过的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，则为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is set only by designer code that adds components. When it is null, only
            // the base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.EntityTree = new TorsaRen.Pub.TreeViewEnhanced();
            this.TreeTs = new System.Windows.Forms.ToolStrip();
            this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
            this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddGroupTs = new System.Windows.Forms.ToolStripDropDownButton();
            this.AddGroupTs_Squad = new System.Windows.Forms.ToolStripMenuItem();
            this.AddGroupTs_Teacher = new System.Windows.Forms.ToolStripMenuItem();
            this.AddGroupTs_Subject = new System.Windows.Forms.ToolStripMenuItem();
            this.EditGroupTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteGroupTs = new System.Windows.Forms.ToolStripButton();
            this.RulesEdit = new AbsRuleEditPanel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TreeTs.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.EntityTree);
            this.splitContainer1.Panel1.Controls.Add(this.TreeTs);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.RulesEdit);
            this.splitContainer1.Size = new System.Drawing.Size(567, 342);
            this.splitContainer1.SplitterDistance = 275;
            this.splitContainer1.TabIndex = 1;
            // 
            // EntityTree
            // 
            this.EntityTree.AllowDrop = true;
            this.EntityTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EntityTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.EntityTree.Font = new System.Drawing.Font("宋体", 12F);
            this.EntityTree.HideSelection = false;
            this.EntityTree.ItemHeight = 20;
            this.EntityTree.Location = new System.Drawing.Point(0, 50);
            this.EntityTree.Name = "EntityTree";
            this.EntityTree.Size = new System.Drawing.Size(275, 292);
            this.EntityTree.TabIndex = 0;
            this.EntityTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.EntityTree_DrawNode);
            this.EntityTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.EntityTree_ItemDrag);
            this.EntityTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.EntityTree_AfterSelect);
            this.EntityTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.EntityTree_DragDrop);
            this.EntityTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.EntityTree_DragEnter);
            this.EntityTree.DragOver += new System.Windows.Forms.DragEventHandler(this.EntityTree_DragOver);
            this.EntityTree.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.EntityTree_GiveFeedback);
            this.EntityTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EntityTree_KeyDown);
            this.EntityTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EntityTree_KeyUp);
            // 
            // TreeTs
            // 
            this.TreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.TreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.FindItemTb,
            this.FindItemNextTs});
            this.TreeTs.Location = new System.Drawing.Point(0, 25);
            this.TreeTs.Name = "TreeTs";
            this.TreeTs.Size = new System.Drawing.Size(275, 25);
            this.TreeTs.TabIndex = 88;
            this.TreeTs.Text = "toolStrip1";
            // 
            // TreeExpandTx
            // 
            this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeExpandTx.Name = "TreeExpandTx";
            this.TreeExpandTx.Size = new System.Drawing.Size(36, 22);
            this.TreeExpandTx.Text = "展开";
            this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
            // 
            // TreeCollapseTs
            // 
            this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeCollapseTs.Name = "TreeCollapseTs";
            this.TreeCollapseTs.Size = new System.Drawing.Size(36, 22);
            this.TreeCollapseTs.Text = "收拢";
            this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabel2.Text = "查找：";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new System.Drawing.Size(52, 25);
            this.FindItemTb.ToolTipText = "输入关键词后按回车键查找";
            this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FindItemTb_KeyPress);
            this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new System.Drawing.Size(30, 22);
            this.FindItemNextTs.Text = "下个";
            this.FindItemNextTs.ToolTipText = "查找下一个[F3]";
            this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddGroupTs,
            this.EditGroupTs,
            this.DeleteGroupTs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(275, 25);
            this.toolStrip1.TabIndex = 89;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddGroupTs
            // 
            this.AddGroupTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddGroupTs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddGroupTs_Squad,
            this.AddGroupTs_Teacher,
            this.AddGroupTs_Subject});
            this.AddGroupTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddGroupTs.Name = "AddGroupTs";
            this.AddGroupTs.Size = new System.Drawing.Size(57, 22);
            this.AddGroupTs.Text = "创建组";
            // 
            // AddGroupTs_Squad
            // 
            this.AddGroupTs_Squad.Name = "AddGroupTs_Squad";
            this.AddGroupTs_Squad.Size = new System.Drawing.Size(136, 22);
            this.AddGroupTs_Squad.Text = "班级组(行政班)";
            this.AddGroupTs_Squad.Click += new System.EventHandler(this.AddGroupTs_Squad_Click);
            // 
            // AddGroupTs_Teacher
            // 
            this.AddGroupTs_Teacher.Name = "AddGroupTs_Teacher";
            this.AddGroupTs_Teacher.Size = new System.Drawing.Size(136, 22);
            this.AddGroupTs_Teacher.Text = "教师组(行政班)";
            this.AddGroupTs_Teacher.Click += new System.EventHandler(this.AddGroupTs_Teacher_Click);
            // 
            // AddGroupTs_Subject
            // 
            this.AddGroupTs_Subject.Name = "AddGroupTs_Subject";
            this.AddGroupTs_Subject.Size = new System.Drawing.Size(136, 22);
            this.AddGroupTs_Subject.Text = "学科教师组";
            this.AddGroupTs_Subject.Click += new System.EventHandler(this.AddGroupTs_Subject_Click);
            // 
            // EditGroupTs
            // 
            this.EditGroupTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditGroupTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditGroupTs.Name = "EditGroupTs";
            this.EditGroupTs.Size = new System.Drawing.Size(108, 22);
            this.EditGroupTs.Text = "修改组名称或成员";
            this.EditGroupTs.Click += new System.EventHandler(this.EditGroupTs_Click);
            // 
            // DeleteGroupTs
            // 
            this.DeleteGroupTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteGroupTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteGroupTs.Name = "DeleteGroupTs";
            this.DeleteGroupTs.Size = new System.Drawing.Size(48, 22);
            this.DeleteGroupTs.Text = "删除";
            this.DeleteGroupTs.Click += new System.EventHandler(this.DeleteGroupTs_Click);
            // 
            // RulesEdit
            // 
            this.RulesEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RulesEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RulesEdit.Location = new System.Drawing.Point(0, 0);
            this.RulesEdit.Margin = new System.Windows.Forms.Padding(6);
            this.RulesEdit.Name = "RulesEdit";
            this.RulesEdit.Size = new System.Drawing.Size(288, 342);
            this.RulesEdit.TabIndex = 1;
            this.RulesEdit.Leave += new System.EventHandler(this.RulesEdit_Leave);
            // 
            // RuleEditPanel_BaseData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "RuleEditPanel_BaseData";
            this.Size = new System.Drawing.Size(567, 342);
            this.Load += new System.EventHandler(this.RuleEditPanel_BaseData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RuleEditPanel_BaseData_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.TreeTs.ResumeLayout(false);
            this.TreeTs.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

         private System.ComponentModel.IContainer components;
         private SplitContainer splitContainer1;
         /// <summary>
         /// Created as a TreeViewEnhanced in InitializeComponent, but used here only through the
         /// TreeView members.
         /// </summary>
         private System.Windows.Forms.TreeView EntityTree;
         /// <summary>
         /// Created in InitializeComponent and read in the constructor, so InitializeComponent must
         /// run first.
         /// </summary>
         internal AbsRuleEditPanel RulesEdit = null;
         private ToolStrip TreeTs;
         private ToolStripButton TreeExpandTx;
         private ToolStripButton TreeCollapseTs;
         private ToolStripSeparator toolStripSeparator1;
         private ToolStripLabel toolStripLabel2;
         private ToolStripTextBox FindItemTb;
         private ToolStripButton FindItemNextTs;
         private ToolStrip toolStrip1;
         private ToolStripDropDownButton AddGroupTs;
         private ToolStripMenuItem AddGroupTs_Squad;
         private ToolStripMenuItem AddGroupTs_Teacher;
         private ToolStripMenuItem AddGroupTs_Subject;
         private ToolStripButton EditGroupTs;
         private ToolStripButton DeleteGroupTs;
         /// <summary>
         /// Set and cleared by the tree's KeyDown and KeyUp handlers and after a copy drop.
         /// EntityTree_DragDrop reads it to choose between copy and move.
         /// </summary>
         private bool IsControlKey;
        /// <summary>
        /// The entity of the node being dragged. It is set on drag start and again from the dropped
        /// node.
        /// </summary>
        private EntityIdf MoveEntityIdf;
        /// <summary>
        /// Tag of the dragged node's parent, taken as the group the member is moved out of. Only
        /// drags from a node with a parent assign it.
        /// </summary>
        private EntityIdf cureentGroupNode;
        /// <summary>
        /// Current drop target, highlighted during EntityTree_DragOver and cleared when the effect
        /// becomes None or a drop completes.
        /// </summary>
        private TreeNode dragDropTreeNode;

        #endregion
        /// <summary>
        /// 拖拽
        /// </summary>
        private void EntityTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode Node = e.Item as TreeNode;
            // The dragged node's parent tag is recorded before any check. Root nodes and
            // rule-group-list entities never start a drag.
            MoveEntityIdf =(EntityIdf) Node.Tag;
            if (Node.Parent!=null)
            {
                cureentGroupNode = (EntityIdf)Node.Parent.Tag;//记录当前根节点
            }
            // Both branches start the same Move drag. Copy versus move is decided later in
            // EntityTree_DragDrop from IsControlKey, not from the drag effect.
            if (((e.Button == MouseButtons.Left)&&(this.IsControlKey)) && Node != null && Node.Parent != null && !MoveEntityIdf.EntityTypeName.Equals("EnVCRuleGroups"))
            {
                this.EntityTree.DoDragDrop(e.Item, DragDropEffects.Move);
            }
            else if (e.Button == MouseButtons.Left && Node != null && Node.Parent != null && !MoveEntityIdf.EntityTypeName.Equals("EnVCRuleGroups"))
            {
                this.EntityTree.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void EntityTree_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void EntityTree_DragDrop(object sender, DragEventArgs e)
        {
            // Marks a source whose untagged parent has one of the two category titles checked
            // below. Such a source is never copied, and when moved it is not removed from any
            // group.
            bool isSorted=false;  //源节点是否属于班级排序类
            if (this.dragDropTreeNode != null)
            {
                //预备移动（targetNode）到 sourceNode中，或在它的平级位置
                if (cureentGroupNode == null)
                {
                    // The fallback is used only when no group was recorded at drag start. It takes
                    // the dropped node's parent, and drops from other untagged parents stop here.
                    TreeNode tag = ((TreeNode)e.Data.GetData(typeof(TreeNode))).Parent;
                    if (tag.Tag == null&&(tag.Text.Equals("班级等级排序")|| tag.Text.Equals("班级分数绝对值")))
                    {
                        isSorted = true;
                    }
                    else
                    {
                        cureentGroupNode = (EntityIdf)((TreeNode)e.Data.GetData(typeof(TreeNode))).Parent.Tag;//记录当前根节点
                        if (cureentGroupNode == null) return;
                    } 
                }

                // The target comes from the node highlighted during DragOver, not from the drop
                // point.
                EntityIdf targetIdf = (EntityIdf)this.dragDropTreeNode.Tag;

                //先判断是否可移动到
                if (targetIdf == null)
                    return;
                string name = string.Empty;
                if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                    MoveEntityIdf = (EntityIdf)sourceNode.Tag;
                    EntityIdf sourceIf = (EntityIdf)sourceNode.Parent.Tag;
                    // Leaf members and VcNone cannot take members, so the drop is refused and the
                    // source's colour is reset.
                    if (targetIdf.EntityTypeName == "EnVCSquad" || targetIdf.EntityTypeName == "EnVCSubject" || targetIdf.EntityTypeName == "EnVCTeacher" || targetIdf.EntityTypeName == "VcNone")
                    {
                        sourceNode.BackColor = Color.White;
                        return;//不能拖动到班级或教师项中
                    }
                    //有兴趣班/成绩等
                    name = targetIdf.Name;
                    // Class members are kept out of one named branch and subject members out of
                    // the other, found through the target's full path text.
                    if (this.dragDropTreeNode.FullPath.IndexOf("兴趣班/成绩等") > -1 && this.MoveEntityIdf.EntityTypeName == "EnVCSquad")
                        return;
                    if (this.dragDropTreeNode.FullPath.IndexOf("兴趣班/教师等") > -1 && this.MoveEntityIdf.EntityTypeName == "EnVCSubject")
                        return;
                    // Dropping onto a node with the same name as the current parent, or one that
                    // already has a child with the member's name, changes nothing.
                    if (this.MoveEntityIdf != null&&sourceIf!=null&& sourceIf.Name.Equals(name))
                        return;//父节点相同
                    if (this.dragDropTreeNode != null)
                    {
                        foreach (var item in this.dragDropTreeNode.Nodes)
                        {
                            if (((TreeNode)item).Text.Equals(this.MoveEntityIdf.Name))//子节点相同
                                return;
                            Console.WriteLine( item.ToString());
                        }
                    }
                    // Ctrl with a category-sourced member only clears the target highlight. The
                    // next branch handles Ctrl copies.
                    if (this.IsControlKey&&isSorted)
                    {
                        this.dragDropTreeNode.BackColor = Color.White;
                        this.dragDropTreeNode.ForeColor = Color.Black;
                        this.dragDropTreeNode = null;
                        return;
                    }else if (this.IsControlKey && !isSorted)
                    {
                        //拷贝
                        TreeNode copyNode = (TreeNode)sourceNode.Clone();
                        EntityIdf copyIdf = ((EntityIdf)copyNode.Tag).Clone();

                        // The clone shares the source node's Tag, so the Tag is copied before its
                        // EntityId is overwritten with the target group id. The copy path then
                        // looks the member up by Name and Sequence, not by id, so the overwritten
                        // id does not pick the member.
                        copyIdf.EntityId = targetIdf.EntityId;
                        // One clone goes to the tree's root level and a second under the target.
                        // The group itself gains the member through the Modify helper below,
                        // called with 0.
                        this.EntityTree.Nodes.Add(copyNode);
                        this.EntityTree.Update();

                        TreeNode cTmp = (TreeNode)sourceNode.Clone();
                        this.dragDropTreeNode.Nodes.Add(cTmp);
                        // The Ctrl flag is cleared here after a copy. A plain move leaves it as
                        // the tree's key handlers last set it.
                        IsControlKey = false;

                        // The helper is chosen by the dragged entity's type name: subjects and
                        // classes have their own helpers, and every other type goes to the teacher
                        // version.
                        EnVCGroupOfRule rule = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(targetIdf.EntityId);
                        if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSubject"))
                            ModifySubjectGroupOfRule(rule, copyIdf, 0);
                        else if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSquad"))
                            ModifySquadGroupOfRule(rule, copyIdf, 0);
                        else
                            ModifyGroupOfRule(rule, copyIdf, 0);
                        sourceNode.BackColor = Color.White;
                    }
                    else
                    {
                        #region 班级
                        //班级从被拖动的父节点中移除
                        sourceNode.Remove();
                        // The source is detached, briefly added at root level and redrawn, then
                        // detached again and placed under the target, so it ends up only under the
                        // target.
                        this.EntityTree.Nodes.Add(sourceNode);
                        this.EntityTree.Update();//刷新
                        //班级从被拖动的父节点中移除
                        sourceNode.Remove();
                        //班级添加到目标节点的子节点中
                        this.dragDropTreeNode.Nodes.Add(sourceNode);

                        TreeNode cTmp = (TreeNode)sourceNode.Clone();
                        // cTmp's Tag is the source node's Tag, the same object as MoveEntityIdf,
                        // so the teacher call below passes the same entity as the other two.
                        EntityIdf cIdf = (EntityIdf)cTmp.Tag;
                        //添加到目标组
                        EnVCGroupOfRule rule2 = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(targetIdf.EntityId);
                        if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSubject"))
                            ModifySubjectGroupOfRule(rule2, cIdf, 0);
                        else if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSquad"))
                            ModifySquadGroupOfRule(rule2, cIdf, 0);
                        else
                            ModifyGroupOfRule(rule2, MoveEntityIdf, 0);
                        //从原组中移除
                        // A class dragged out of its grade node leaves no group: the grade's id
                        // is not a group's.
                        if (!isSorted && cureentGroupNode.EntityType == typeof(EnVCGroupOfRule))
                        {
                            // The old group loses the member through the same helpers called with
                            // 1 after the target group has gained it.
                            EnVCGroupOfRule rule = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(cureentGroupNode.EntityId);
                            if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSubject"))
                                ModifySubjectGroupOfRule(rule, cIdf, 1);
                            else if (this.MoveEntityIdf.EntityTypeName.Equals("EnVCSquad"))
                                ModifySquadGroupOfRule(rule, cIdf, 1);
                            else
                                ModifyGroupOfRule(rule, cIdf, 1);
                        }
                        #endregion
                        sourceNode.BackColor = Color.White;
                    }

                    // The target is expanded so the moved or copied member is visible.
                    if (!this.dragDropTreeNode.IsExpanded)
                        this.dragDropTreeNode.Expand();//expand targetNode node
                }
            }
            //最后设置targetNode 为null
            this.dragDropTreeNode = null;
        }

        private void EntityTree_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // 使用自定义的鼠标指针  
            e.UseDefaultCursors = false;

            // 如果目标节点可以被放置
            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                Cursor.Current = Cursors.Cross; // 设置鼠标指针
            else
                Cursor.Current = Cursors.Default;// 设置为标准箭头指针
        }

        private void EntityTree_DragOver(object sender, DragEventArgs e)
        {
            // The drop target is found from the current mouse position turned into tree client
            // coordinates.
            Point point = this.EntityTree.PointToClient(Control.MousePosition);

            // Mouse position in client co-ordinates

            // 返回鼠标当前位置下的TreeNode
            TreeNode targetNode = this.EntityTree.GetNodeAt(point);

            ///过滤树节点和被拖动的列表项
            if (targetNode != null)
            {
                // 如果拖动项关联是移动，进行设置
                if ((DragDropEffects.Move & e.AllowedEffect) != 0)
                    e.Effect = DragDropEffects.Move;

                // 如果拖动项关联是复制，进行设置
                if ((DragDropEffects.Copy & e.AllowedEffect) != 0 && ((e.KeyState & 8) != 0))
                    e.Effect = DragDropEffects.Copy;

                // 如果拖动项关联是连接，进行设置
                if ((DragDropEffects.Link & e.AllowedEffect) != 0 && ((e.KeyState & 8) != 0) && ((e.KeyState & 4) != 0))
                    e.Effect = DragDropEffects.Link;

                // The walk compares each ancestor of the target with the tree's SelectedNode, and
                // finding it there turns the effect to None.
                if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    // 防止被拖动的TreeNode被拖动到被拖动节点的自身或者子节点上
                    TreeNode tmpNode = targetNode;
                    bool found = false;
                    while (tmpNode.Parent != null)
                    {
                        tmpNode = tmpNode.Parent;
                        if (tmpNode == this.EntityTree.SelectedNode)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                        e.Effect = DragDropEffects.None;
                }
                else if (e.Data.GetDataPresent(typeof(ListViewItem)))
                {
                    // List-view items may only be dropped on non-root nodes.
                    if (targetNode.Parent == null)
                        e.Effect = DragDropEffects.None;
                }
            }
            else
                e.Effect = DragDropEffects.None;
            // An effect of None clears any highlighted target, so EntityTree_DragDrop sees no
            // target and does nothing.
            if (e.Effect == DragDropEffects.None)
            {
                if (this.dragDropTreeNode != null)
                {
                    this.dragDropTreeNode.BackColor = Color.White;
                    this.dragDropTreeNode.ForeColor = Color.Black;
                    this.dragDropTreeNode = null;
                }
                    return;
            }
            if (targetNode != null)
            {

                if (this.dragDropTreeNode != null)
                {
                    // Staying on the same node changes nothing. Moving to another node restores
                    // the old node's colours and highlights the new one in gold.
                    if (this.dragDropTreeNode == targetNode)
                    {
                        return;
                    }
                    else
                    {
                        this.dragDropTreeNode.BackColor = Color.White;
                        this.dragDropTreeNode.ForeColor = Color.Black;
                        dragDropTreeNode = targetNode;
                        dragDropTreeNode.BackColor = Color.Gold;
                        dragDropTreeNode.ForeColor = Color.LightGreen;
                    }
                }
                else
                {
                    // The first target is highlighted only when it is not a root. Once a target
                    // exists, later moves onto a root are highlighted as well.
                    if (targetNode.Parent != null)
                    {
                        dragDropTreeNode = targetNode;
                        dragDropTreeNode.BackColor = Color.GreenYellow;
                        dragDropTreeNode.ForeColor = Color.Green;
                    }
                }
            }
        }
        private void EntityTree_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag tracks only the last key pressed while the tree has focus. Any other key,
            // or no key at all, clears it, and releasing Ctrl clears it in EntityTree_KeyUp.
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)
            {
                IsControlKey = true;
            }
            else
            {
                IsControlKey = false;
            }
        }
        private void EntityTree_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)
                IsControlKey = false;
        }
        #region 班级处理
        /// <summary>
        /// 学科组
        /// </summary>
        /// <param name="groupOfRule">规则辅助实体(含组id)</param>
        /// <param name="copyTatget">学科</param>
        /// <param name="type">0添加，1移除</param>
        internal void ModifySubjectGroupOfRule(EnVCGroupOfRule groupOfRule, EntityIdf copyTatget, int type)
        {
            // No group means nothing to change, so the method returns without querying or writing.
            if (groupOfRule == null)
                return;
            //查询
            EnVCGroupOfRuleEx data = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(groupOfRule.AutoId);
            //现有成员
            List<EnVCSubject> terList = new List<EnVCSubject>();
            // Current members become subjects carrying only their ids, enough for the id
            // comparisons below.
            foreach (var item in data.Members)
            {
                terList.Add(new EnVCSubject { AutoId = item.EntityId });
            }
            EnVCSubject tempteacher = null;
            List<EnVCSubject> selection = null;
            var SubjectList = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(null);
            if (copyTatget != null)
            {
                foreach (var item in SubjectList)
                {
                    // The dropped entity is found among all subjects by name and sequence, and the
                    // first match is taken. Without a match nothing is added.
                    if (item.Name == copyTatget.Name && item.Sequence == copyTatget.Sequence)
                    {
                        tempteacher= new EnVCSubject { AutoId = item.AutoId };
                        terList.Add(tempteacher);
                        break;
                    }
                }
            }
            // Removal drops every entry with the matched id, including the one just added. For
            // example, with members 5 and 7 and a match on 7, the list 5, 7, 7 becomes 5.
            if(type == 1)
                terList.RemoveAll(ter => { if (ter.AutoId == tempteacher.AutoId) return true; return false; });
            selection = terList;
            if (selection != null)
                selection = TelriRio2.ToList(TelriRio2.Where(SubjectList, s => selection.Exists(o => o.AutoId == s.AutoId)));
            data.Members = TelriRio2.ToList(TelriRio2.Select(selection, o => new EntityIdf(o)));
            // The rebuilt member list replaces the group's members in one write.
            VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(data);
        }
        /// <summary>
        /// 班级组
        /// </summary>
        /// <param name="groupOfRule">规则辅助实体(含组id)</param>
        /// <param name="copyTatget">班级</param>
        /// <param name="type">0添加，1移除</param>
        internal void ModifySquadGroupOfRule(EnVCGroupOfRule groupOfRule, EntityIdf copyTatget, int type)
        {
            if (groupOfRule == null)
                return;
            // The group is read again by its AutoId, so the members used are the stored ones, not
            // those on the passed entity.
            EnVCGroupOfRuleEx data = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(groupOfRule.AutoId);
            List<EnVCSquad> memberList = new List<EnVCSquad>();
            foreach (var item in data.Members)
                memberList.Add(new EnVCSquad { AutoId = item.EntityId });
            var squadList = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(null);
            // Found by name and sequence as in the subject and teacher versions, as the copy path
            // has overwritten the EntityId.
            EnVCSquad tempsquad = TelriRio2.FirstOrDefault(squadList, item => item.Name == copyTatget.Name && item.Sequence == copyTatget.Sequence);
            if (tempsquad != null)
                memberList.Add(tempsquad);
            if (type == 1)
                memberList.RemoveAll(m => m.AutoId == tempsquad.AutoId);
            // Only queried classes whose AutoId appears in memberList stay, so a class added twice
            // is written once.
            var selection = TelriRio2.Where(squadList, s => memberList.Exists(o => o.AutoId == s.AutoId));
            data.Members = TelriRio2.ToList(TelriRio2.Select(selection, o => new EntityIdf(o)));
            VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(data);
        }
        /// <summary>
        /// 教师组
        /// </summary>
        /// <param name="groupOfRule">规则辅助实体(含组id)</param>
        /// <param name="copyTatget">教师</param>
        /// <param name="type">0添加，1移除</param>
        internal void ModifyGroupOfRule(EnVCGroupOfRule groupOfRule,EntityIdf copyTatget, int type)
        {
            // Same steps as the subject version, but over the teachers from QueryTeacher.
            if (groupOfRule==null)
                return;
            //查询
            EnVCGroupOfRuleEx data= VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(groupOfRule.AutoId);
            //现有成员
            List<EnVCTeacher> terList = new List<EnVCTeacher>();
            foreach (var item in data.Members)
            {
                terList.Add(new EnVCTeacher { AutoId = item.EntityId });
            }
            EnVCTeacher tempteacher = null;
            List<EnVCTeacher> selection = null;
           var teacherList = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(null, null);
            if (copyTatget != null)
            {
                foreach (var item in teacherList)
                {
                    // Teachers are matched by name and sequence. The copy path has replaced the
                    // entity's id, so the id cannot be used.
                    if (item.Name == copyTatget.Name && item.Sequence == copyTatget.Sequence)
                    {
                        tempteacher = new EnVCTeacher { AutoId = item.AutoId };
                        terList.Add(tempteacher);
                        break;
                    }
                }
            }
            // With 1, every entry with the matched teacher's id is removed, including any that
            // were already members.
            if (type == 1)
                terList.RemoveAll(ter => { if (ter.AutoId == tempteacher.AutoId) return true; return false; });
            selection = terList;
            // Always true after the assignment above. The final members are the queried teachers
            // that that are in the selection, in query order.
            if (selection != null)
                selection = TelriRio2.ToList(TelriRio2.Where(teacherList, s => selection.Exists(o => o.AutoId == s.AutoId)));
            data.Members = TelriRio2.ToList(TelriRio2.Select(selection, o => new EntityIdf(o)));
            VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(data);
        }
        #endregion
        private void FindItemTb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyDown handles Enter and suppresses its KeyPress, so a single Return advances the
            // search once.
            if (!DesignMode && !Ex.DesignMode)
                if (e.KeyChar == '\r')
                    FindItemNextTs_Click(null, null);
        }
    }
}
