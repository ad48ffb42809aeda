/*
 * A modal teacher picker that offers two ways to choose: a list tab, where the query panel fills a
 * grid through the grid binder, and a tree tab built from the solution engine's teacher tree. The
 * caller presets the previous teacher, a subject, a tree target and whether clearing is allowed,
 * then shows the form. Load builds the tree, runs the first query and reselects the preset teacher
 * on both tabs. Grid selection changes, tree selection changes and tab switches all go through
 * Button_Resize to decide whether OK is enabled. FormClosing copies the visible tab's selection
 * into the confirmed value, which the caller reads back with GetConfirmedTeacher.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Common;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// 单个角色选择用的窗口.
/// </summary>
class TeacherSingleSltFm : Form
{
    /// <summary>
    /// Static, so every instance of this dialog shares it: the tab that was showing when any
    /// instance last closed is reopened on the next Load.
    /// </summary>
    private static int TabIndex1 = 0; //记住上次关闭时选中的标签页
    /// <summary>
    /// 绑定对象.
    /// </summary>
    IGridViewBind<EnVCTeacher> slnEntities;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// 主窗体GridView.
    /// </summary>
    protected ExDataGridView MainGrid;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// 取消按钮.
    /// </summary>
    protected System.Windows.Forms.Button CancelBtn;
    /// <summary>
    /// 确认按钮.
    /// </summary>
    protected System.Windows.Forms.Button OkBtn;
    /// <summary>
    /// 清空按钮.
    /// </summary>
    protected System.Windows.Forms.Button ClearBtn;
    private NameQueryPanel_Tch QueryUc;
    private System.Windows.Forms.TabControl MainTc;
    private System.Windows.Forms.TabPage GridTp;
    private System.Windows.Forms.TabPage TreeTp;
    private System.Windows.Forms.TreeView MainTv;
    private System.Windows.Forms.ToolStrip TreeTs;
    private System.Windows.Forms.ToolStripButton TreeExpandTx;
    private System.Windows.Forms.ToolStripButton TreeCollapseTs;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    private System.Windows.Forms.ToolStripTextBox FindItemTb;
    private System.Windows.Forms.ToolStripButton FindItemNextTs;
    /// <summary>
    /// The preset teacher from the caller. It is read only in Load, to reselect a matching row and
    /// tree node, and the form never changes it.
    /// </summary>
    EnVCTeacher _CurrentRole = null;
    EnVCTeacher _UserValue = null;
    /// <summary>
    /// When true, ClearBtn is shown and OK stays enabled even with nothing selected, so the caller
    /// can get a confirmed null teacher.
    /// </summary>
    bool _CanCancle = false;
    /// <summary>
    /// Passed to the query panel during Load. The panel's later searches take their subject from
    /// the query event instead.
    /// </summary>
    EnVCSubject _ConditionSubject;
    private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
    private System.Windows.Forms.DataGridViewTextBoxColumn 教师姓名;
    private System.Windows.Forms.DataGridViewTextBoxColumn 主授科目;
    /// <summary>
    /// Handed to the tree builder in BulidTree, so it must be set before the form loads.
    /// </summary>
    private EntityTreeTarget _ConditionTree;

    public TeacherSingleSltFm()
    {
        // All event wiring happens here, but Load reads the preset values only once, so every
        // setter must be called before the form is shown.
        InitializeComponent();
    }

    ///<summary>
    ///获取初始的进入时，原本的值
    ///</summary>
    public EnVCTeacher GetSelectedTeacher()
    {
        return _CurrentRole;
    }

    ///<summary>
    ///设置初始的进入时，原本的值
    ///</summary>
    public void SetSelectedTeacher(EnVCTeacher headteacher)
    {
        _CurrentRole = headteacher;
    }

    /// <summary>
    /// 这个值是 点击 打开窗口之后 点击了 确认按钮 之后的值 ,如果不是点击 确认按钮 那么 为 null
    /// </summary>
    public EnVCTeacher GetConfirmedTeacher()
    {
        return _UserValue;
    }

    /// <summary>
    /// Private: the confirmed value is written only by FormClosing.
    /// </summary>
    void SetConfirmedTeacher(EnVCTeacher teacher)
    {
        _UserValue = teacher;
    }

    public bool GetClearAllowed()
    {
        return _CanCancle;
    }

    /// <summary>
    /// Read in Load to show or hide ClearBtn, and again on every OK-enablement check, so it has to
    /// be set before the form is shown.
    /// </summary>
    public void SetClearAllowed(bool value)
    {
        _CanCancle = value;
    }

    public EnVCSubject GetSelectedSubject()
    {
        return _ConditionSubject;
    }

    public void SetSelectedSubject(EnVCSubject subject)
    {
        _ConditionSubject = subject;
    }

    public EntityTreeTarget GetTreeTarget()
    {
        return _ConditionTree;
    }

    public void SetTreeTarget(EntityTreeTarget treeTarget)
    {
        _ConditionTree = treeTarget;
    }

    private void TeacherSingleSltFm_Load(object sender, EventArgs e)
    {
        QueryUc.Query += new EventHandler<QueryEventArgs2>(QueryUc_OnSearch);
        ClearBtn.Visible = GetClearAllowed();

        MainTc.SelectedIndex = TabIndex1;
        // The binder must exist before RunQuery below raises the query event, because
        // QueryUc_OnSearch binds its results into it.
        slnEntities = new GridViewBind<EnVCTeacher>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        slnEntities.Comparison = MINEREXCommon.SlnEntityAutoIdComparison;

        TreeTs.Visible = true;

        // The tree is built before the preselection below, which searches its nodes.
        BulidTree();
        // The first root node is selected as a default. The preselection below may replace it.
        if (MainTv.Nodes != null && MainTv.Nodes.Count > 0) MainTv.SelectedNode = MainTv.Nodes[0];
        // The preset subject is given to the query panel before the first query runs.
        QueryUc.ShowSubject(GetSelectedSubject());
        QueryUc.RunQuery();

        if (GetSelectedTeacher() != null)
        {
            // The previous teacher is matched by AutoId, not by reference. If no match is found,
            // FirstOrDefault yields null and both selections end up empty.
            slnEntities.Current = slnEntities.DataSource.FirstOrDefault(bl => bl.AutoId == GetSelectedTeacher().AutoId);
            // The tree is walked in pre-order, and only nodes whose Tag holds a teacher can match,
            // so group nodes are never picked.
            MainTv.SelectedNode = TreeNodesEntities(MainTv.Nodes).FirstOrDefault(bl => (bl.Tag as EnVCTeacher) != null && (bl.Tag as EnVCTeacher).AutoId == GetSelectedTeacher().AutoId);
        }

        QueryUc.ShowSubject(GetSelectedSubject());
        // OK enablement is recomputed after the preselection, so a preset teacher can leave OK
        // enabled from the start.
        Button_Resize();

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private void QueryUc_OnSearch(object sender, QueryEventArgs2 e)
    {
        // Searches return only teachers of type InJob, the same filter used to build the tree.
        var slns = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, e.GetSubject(), TeacherType.InJob);
        // Each search replaces the grid's rows, with the solution name plus a fixed suffix as the
        // second argument.
        slnEntities.Binding(slns, VC4WinFmApp.SolutionEngine.Solution.Name + "教师单选树");
        // Rebinding changes the rows and the selection, so OK enablement is checked again.
        Button_Resize();
    }

    void BulidTree()
    {
        // The tree uses the caller's tree target and only in-job teachers.
        var r_Tree = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(this.GetTreeTarget(), TeacherType.InJob);
        foreach (var item in r_Tree.Nodes)
            MainTv.Nodes.Add(TreeNodeTree(item));
        // Everything starts expanded, so a preselected teacher deep in the tree is visible.
        MainTv.ExpandAll();
    }

    /// <summary>
    /// Converts one engine node recursively. Child groups are added before member teachers. Only
    /// member nodes carry the teacher entity in Tag, and OK enablement and the confirmed result
    /// both rely on that.
    /// </summary>
    System.Windows.Forms.TreeNode TreeNodeTree(CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityTreeNode)
    {
        // Group nodes get only a name and no Tag. This null Tag is how other methods tell groups
        // from teachers.
        var RootSJTreeNode = new System.Windows.Forms.TreeNode
        {
            Text = entityTreeNode.Name
        };
        if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
        {
            foreach (var item in entityTreeNode.Nodes)
                RootSJTreeNode.Nodes.Add(TreeNodeTree(item));
        }
        if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
        {
            foreach (var item in entityTreeNode.MemberList)
            {
                // Each member is looked up by its entity id to get the full teacher object, which
                // is stored in Tag.
                var entity = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.EntityId);
                var view = new System.Windows.Forms.TreeNode
                {
                    Text = entity.Name,
                    Tag = entity
                };
                RootSJTreeNode.Nodes.Add(view);
            }
        }
        return RootSJTreeNode;
    }

    /// <summary>
    /// Lazy pre-order walk over every node, at any depth.
    /// </summary>
    IEnumerable<TreeNode> TreeNodesEntities(TreeNodeCollection treeNodeCollection)
    {
        // Example: for roots A (with child group G holding teacher t) and B, the walk yields A, G,
        // t, B.
        foreach (TreeNode treeNode in treeNodeCollection)
        {
            yield return treeNode;
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                foreach (var Node in TreeNodesEntities(treeNode.Nodes))
                    yield return Node;
        }
    }

    private void MainTv_DoubleClick(object sender, EventArgs e)
    {
        // The grid's double-click is also wired to this handler, so double-clicking on either tab
        // acts as pressing OK.
        ExWinFm.ControlClick(OkBtn);
    }

    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        MainTv.ExpandAll();
    }

    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        MainTv.CollapseAll();
    }

    private void MainTc_SelectedIndexChanged(object sender, EventArgs e)
    {
        Button_Resize();
    }

    private void MainTv_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        Button_Resize();
    }

    void Button_Resize()
    {
        // The tab that is showing decides which control's selection governs OK, matching the way
        // FormClosing chooses its result.
        if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp)
        {
            // Confirming is allowed with no teacher only when clearing is allowed. Group nodes
            // have a null Tag, so on the tree tab only a teacher node enables OK.
            this.OkBtn.Enabled = GetClearAllowed() || (MainTv.SelectedNode != null && MainTv.SelectedNode.Tag != null);
            return;
        }
        // On the list tab, exactly one selected row is required unless clearing is allowed.
        this.OkBtn.Enabled = GetClearAllowed() || slnEntities.IsOnlyOneSelect;
    }

    private void ClearBtn_Click(object sender, EventArgs e)
    {
        slnEntities.ClearSelection();
        MainTv.SelectedNode = null;
        // Both selections are emptied before OK is clicked, so FormClosing records a null teacher
        // and the caller sees a confirmed clear.
        ExWinFm.ControlClick(OkBtn);
    }

    private void TeacherSingleSltFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Saved whatever the dialog result, so even cancelling changes which tab opens next time.
        TabIndex1 = MainTc.SelectedIndex;

        // Any close other than OK, such as Cancel or the close box, reports null as the confirmed
        // teacher.
        if (DialogResult != System.Windows.Forms.DialogResult.OK)
            this.SetConfirmedTeacher(null);
        else
        {
            // The result comes only from the tab visible at close. A selection made on the other
            // tab is ignored.
            if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp)//选中的是树节点
                this.SetConfirmedTeacher(MainTv.SelectedNode == null ? null : MainTv.SelectedNode.Tag as EnVCTeacher);
            else
                this.SetConfirmedTeacher(slnEntities.CurrentSelect);
        }
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        Button_Resize();
    }

    #region 查找
    private void FindItemTb_TextChanged(object sender, EventArgs e)
    {
        var SearchKey = FindItemTb.Text.Trim();
        // A blank or whitespace-only search leaves the current selection unchanged.
        if (!string.IsNullOrEmpty(SearchKey))
        {
            // The key and each node's text are both lower-cased, so the direct match ignores case.
            // The pinyin converter is consulted only when it is not null.
            SearchKey = SearchKey.ToLower();
            var Node = MainTv.SelectedNode;
            // The search starts at the selected node and includes it, so typing more letters keeps
            // the current match while it still fits.
            if (Node == null) Node = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
            if (Node != null)
            {
                do
                {
                    // Group names are matched as well as teacher names, so the search can land on
                    // a group node, which leaves OK disabled unless clearing is allowed.
                    var item = Node.Text;
                    //汉字转拼音获取段落的首字母 来匹配
                    if (item.ToLower().Contains(SearchKey) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(item, SearchKey, 1)))
                    {
                        MainTv.SelectedNode = Node;
                        return;
                    }
                    // Example: with "li" typed and "Zhang" selected, the walk moves forward in
                    // pre-order and stops at the first node whose text contains "li" or matches by
                    // pinyin initials.
                    Node = TreeNodeNextNode(Node);
                } while (Node != null);
                // No node from the start point to the end of the tree matched, so selection falls
                // back to the first root node.
                Node = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
                MainTv.SelectedNode = Node;
            }
        }
    }

    /// <summary>
    /// Returns the next node in pre-order (depth first, parent before children), whether or not it
    /// is expanded. From a last child it climbs until an ancestor has a next sibling. Returns null
    /// after the final node.
    /// </summary>
    TreeNode TreeNodeNextNode(TreeNode treeNode)
    {
        if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            return treeNode.Nodes[0];
        if (treeNode.NextNode != null)
            return treeNode.NextNode;

        // Example: for A (child G holding only t) followed by B, the next node after t is B. t has
        // no children or sibling, G has no next sibling, and A's next sibling is B.
        treeNode = treeNode.Parent;
        while (treeNode != null)
        {
            if (treeNode.NextNode != null)
                return treeNode.NextNode;
            treeNode = treeNode.Parent;
        }
        return null;
    }

    private void FindItemNextTs_Click(object sender, EventArgs e)
    {
        // Stepping one node ahead first and then rerunning the text search makes this find the
        // next match rather than the current one. Past the end it wraps to the first root.
        var item = MainTv.SelectedNode;
        if (item != null)
            item = TreeNodeNextNode(item);
        if (item == null)
            item = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];

        if (item != null)
        {
            MainTv.SelectedNode = item;
            // The text-changed handler ignores its arguments, so null is passed. If the search box
            // is empty, the net effect is simply moving one node ahead.
            this.FindItemTb_TextChanged(null, null);
        }
    }
    private void TeacherSingleSltFm_KeyDown(object sender, KeyEventArgs e)
    {
        // F3 reaches here because the form has KeyPreview set. It only acts while the tree tab is
        // showing.
        if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp && e.KeyCode == Keys.F3)
            FindItemNextTs_Click(null, null);
    }

    private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
    {
        // Enter in the search box does the same as the find button and as F3 on the tree tab.
        if (e.KeyCode == Keys.Enter)
        { FindItemNextTs_Click(null, null); }
    }
    #endregion

    private void MainTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
        // The white fill clears the node area before the selected look is painted.
        e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Node.Bounds);
        // Custom drawing applies only when State equals exactly Selected. Any combined state falls
        // back to default drawing.
        if (e.State == TreeNodeStates.Selected)
        {
            e.Graphics.FillRectangle(System.Drawing.Brushes.DarkBlue, e.Node.Bounds);
            // Text is drawn in white inside the event's text bounds, using the tree's own font,
            // over the dark blue fill.
            e.Graphics.DrawString(e.Node.Text,MainTv.Font,System.Drawing.Brushes.White, e.Bounds);
        }
        else
            e.DrawDefault = true;
    }
    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // The base call runs whether or not components exist, so the form's own resources are
        // released in both cases.
        base.Dispose(disposing);
    }
    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        this.MainGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
        this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.教师姓名 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.主授科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.panel1 = new System.Windows.Forms.Panel();
        this.ClearBtn = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.QueryUc = new NameQueryPanel_Tch();
        this.MainTc = new System.Windows.Forms.TabControl();
        this.GridTp = new System.Windows.Forms.TabPage();
        this.TreeTp = new System.Windows.Forms.TabPage();
        this.MainTv = new TorsaRen.Pub.TreeViewEnhanced();
        this.TreeTs = new System.Windows.Forms.ToolStrip();
        this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
        this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
        this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
        this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.panel1.SuspendLayout();
        this.MainTc.SuspendLayout();
        this.GridTp.SuspendLayout();
        this.TreeTp.SuspendLayout();
        this.TreeTs.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.MainGrid.BackgroundColor = System.Drawing.Color.White;
        this.MainGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.MainGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
        this.MainGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F);
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.MainGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.MainGrid.ColumnHeadersHeight = 40;
        this.MainGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.序号,
        this.教师姓名,
        this.主授科目});
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F);
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.MainGrid.DefaultCellStyle = dataGridViewCellStyle2;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
        this.MainGrid.Location = new System.Drawing.Point(6, 100);
        this.MainGrid.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F);
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.MainGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.MainGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.MainGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        this.MainGrid.RowTemplate.Height = 40;
        this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.Size = new System.Drawing.Size(1140, 855);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = "AutoIdString";
        this.序号.FillWeight = 20F;
        this.序号.HeaderText = "序号";
        this.序号.Name = "序号";
        this.序号.ReadOnly = true;
        // 
        // 教师姓名
        // 
        this.教师姓名.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.教师姓名.DataPropertyName = "Name";
        this.教师姓名.FillWeight = 40F;
        this.教师姓名.HeaderText = "教师姓名";
        this.教师姓名.Name = "教师姓名";
        this.教师姓名.ReadOnly = true;
        // 
        // 主授科目
        // 
        this.主授科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.主授科目.DataPropertyName = "Subjects.NameList";
        this.主授科目.FillWeight = 40F;
        this.主授科目.HeaderText = "主授科目";
        this.主授科目.Name = "主授科目";
        this.主授科目.ReadOnly = true;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.ClearBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 1008);
        this.panel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(1168, 152);
        this.panel1.TabIndex = 10;
        // 
        // ClearBtn
        // 
        this.ClearBtn.Location = new System.Drawing.Point(49, 36);
        this.ClearBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.ClearBtn.Name = "ClearBtn";
        this.ClearBtn.Size = new System.Drawing.Size(149, 70);
        this.ClearBtn.TabIndex = 2;
        this.ClearBtn.Text = "清空";
        this.ClearBtn.UseVisualStyleBackColor = true;
        this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(586, 36);
        this.CancelBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(177, 70);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(390, 36);
        this.OkBtn.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(184, 70);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // QueryUc
        // 
        this.QueryUc.BackColor = System.Drawing.Color.Transparent;
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(6, 6);
        this.QueryUc.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new System.Drawing.Size(1140, 94);
        this.QueryUc.TabIndex = 0;
        // 
        // MainTc
        // 
        this.MainTc.Controls.Add(this.GridTp);
        this.MainTc.Controls.Add(this.TreeTp);
        this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTc.Location = new System.Drawing.Point(0, 0);
        this.MainTc.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.MainTc.Name = "MainTc";
        this.MainTc.SelectedIndex = 0;
        this.MainTc.Size = new System.Drawing.Size(1168, 1008);
        this.MainTc.TabIndex = 11;
        this.MainTc.SelectedIndexChanged += new System.EventHandler(this.MainTc_SelectedIndexChanged);
        // 
        // GridTp
        // 
        this.GridTp.Controls.Add(this.MainGrid);
        this.GridTp.Controls.Add(this.QueryUc);
        this.GridTp.Location = new System.Drawing.Point(8, 39);
        this.GridTp.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.GridTp.Name = "GridTp";
        this.GridTp.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.GridTp.Size = new System.Drawing.Size(1152, 961);
        this.GridTp.TabIndex = 0;
        this.GridTp.Text = "列表";
        this.GridTp.UseVisualStyleBackColor = true;
        // 
        // TreeTp
        // 
        this.TreeTp.Controls.Add(this.MainTv);
        this.TreeTp.Controls.Add(this.TreeTs);
        this.TreeTp.Location = new System.Drawing.Point(8, 39);
        this.TreeTp.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.TreeTp.Name = "TreeTp";
        this.TreeTp.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.TreeTp.Size = new System.Drawing.Size(1152, 961);
        this.TreeTp.TabIndex = 1;
        this.TreeTp.Text = "树形";
        this.TreeTp.UseVisualStyleBackColor = true;
        // 
        // MainTv
        // 
        this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTv.DrawMode = TreeViewDrawMode.OwnerDrawText;
        this.MainTv.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MainTv.HideSelection = false;
        this.MainTv.ItemHeight = 20;
        this.MainTv.Location = new System.Drawing.Point(6, 44);
        this.MainTv.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.MainTv.Name = "MainTv";
        this.MainTv.Size = new System.Drawing.Size(1140, 911);
        this.MainTv.TabIndex = 4;
        this.MainTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.MainTv_DrawNode);
        this.MainTv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterSelect);
        this.MainTv.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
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
        this.TreeTs.Location = new System.Drawing.Point(6, 6);
        this.TreeTs.Name = "TreeTs";
        this.TreeTs.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
        this.TreeTs.Size = new System.Drawing.Size(1140, 38);
        this.TreeTs.TabIndex = 9;
        this.TreeTs.Text = "toolStrip1";
        // 
        // TreeExpandTx
        // 
        this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeExpandTx.Name = "TreeExpandTx";
        this.TreeExpandTx.Size = new System.Drawing.Size(66, 35);
        this.TreeExpandTx.Text = "展开";
        this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
        // 
        // TreeCollapseTs
        // 
        this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeCollapseTs.Name = "TreeCollapseTs";
        this.TreeCollapseTs.Size = new System.Drawing.Size(66, 35);
        this.TreeCollapseTs.Text = "收起";
        this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
        // 
        // toolStripLabel2
        // 
        this.toolStripLabel2.Name = "toolStripLabel2";
        this.toolStripLabel2.Size = new System.Drawing.Size(86, 35);
        this.toolStripLabel2.Text = "输入查找：";
        // 
        // FindItemTb
        // 
        this.FindItemTb.Name = "FindItemTb";
        this.FindItemTb.Size = new System.Drawing.Size(196, 38);
        this.FindItemTb.ToolTipText = "输入要查找的名称";
        this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
        this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
        // 
        // FindItemNextTs
        // 
        this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.FindItemNextTs.Name = "FindItemNextTs";
        this.FindItemNextTs.Size = new System.Drawing.Size(54, 35);
        this.FindItemNextTs.Text = "查找";
        this.FindItemNextTs.ToolTipText = "单击查找下一个";
        this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
        // 
        // TeacherSingleSltFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(1168, 1160);
        this.Controls.Add(this.MainTc);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.KeyPreview = true;
        this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(974, 729);
        this.Name = "TeacherSingleSltFm";
        this.Text = "教师选择";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TeacherSingleSltFm_FormClosing);
        this.Load += new System.EventHandler(this.TeacherSingleSltFm_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TeacherSingleSltFm_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.MainTc.ResumeLayout(false);
        this.GridTp.ResumeLayout(false);
        this.TreeTp.ResumeLayout(false);
        this.TreeTp.PerformLayout();
        this.TreeTs.ResumeLayout(false);
        this.TreeTs.PerformLayout();
        this.ResumeLayout(false);

    }
}
