/*
 * A dialog for picking teachers, either from a checkbox grid driven by a query panel or from a
 * checkbox tree built from the solution's teacher tree. On Load the tree is built first, and
 * building it fills _TeacherSet with every teacher id the tree holds. The grid's query handler
 * then keeps only teachers in that set. When the form closes with OK, the result comes from
 * whichever tab is active: the checked teacher nodes of the tree, or the grid's selected objects.
 * Otherwise the result is null, and GetTeachers returns it after closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;

/// <summary>
/// 选择老师窗体
/// </summary>
class ExportSltFm_Teacher : Form
{
    /// <summary>
    /// Static, so the tab last used carries over to the next instance in the same process. It is
    /// saved in FormClosing and restored on Load.
    /// </summary>
    private static int _MainTabPageIndex = 0;
    private GridCheckBind<EnVCTeacher> _GridCheckBind;
    /// <summary>
    /// Stays null until FormClosing sets it, and is reset to null when the dialog is not closed
    /// with OK.
    /// </summary>
    private IList<EnVCTeacher> _SelectedItemSrc;

    /// <summary>
    /// 选中的目标数据源
    /// </summary>
    public IList<EnVCTeacher> GetTeachers()
    {
        return _SelectedItemSrc;
    }
    /// <summary>
    /// Holds the ids of the teachers that Convert placed in the tree. A query result is shown in
    /// the grid only if its AutoId is in this set.
    /// </summary>
    private ISet20<long> _TeacherSet;

    public ExportSltFm_Teacher()
    {
        InitializeComponent();
    }

    private void ExportSltFm_Teacher_Load(object sender, EventArgs e)
    {
        MainTc.SelectedIndex = _MainTabPageIndex;
        // 表格绑定器
        _GridCheckBind = new GridCheckBind<EnVCTeacher>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        _GridCheckBind.Comparison = MINEREXCommon.SlnEntityAutoIdComparison<EnVCTeacher>;
        // Must exist before BulidTree, because Convert adds every teacher id to it.
        _TeacherSet = new RBTreeSet20<long>();

        TreeTs.Visible = true;
        // Runs before RunQuery, so the set is complete when query results are filtered against it.
        BulidTree();
        if (MainTv.Nodes != null && MainTv.Nodes.Count > 0)
            MainTv.SelectedNode = MainTv.Nodes[0];

        QueryUc.RunQuery();
        RefreshMainGrid();
        // 窗体记忆
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// 查询
    /// </summary>
    private void QueryUc_OnQueryBegin(object sender, QueryEventArgs2 e)
    {
        // The current selection is taken before rebinding, so checked teachers stay listed and
        // checked even if the new query would not return them.
        var selectedItemSrc = _GridCheckBind.SelectedObjects;
        var gridItemSrc0 = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, e.GetSubject(), Data.Common.TeacherType.HasLesson);
        // Example: the query returns ids 1, 2 and 3 while the tree holds only 2 and 3, so 2 and 3
        // remain.
        gridItemSrc0 = gridItemSrc0.Where(o => _TeacherSet.Contains(o.AutoId)).ToList();
        // Leaves out teachers already in the selection, so the union with selectedItemSrc does not
        // list them a second time.
        IEnumerable<EnVCTeacher> gridItemSrc = gridItemSrc0.Where(item =>
        {
            //判断是否item是否被选中，如果没有则返回true
            return (selectedItemSrc == null || !selectedItemSrc.Any(o => o.AutoId == item.AutoId));
        });
        // 重新绑定表格
        _GridCheckBind.Binding(selectedItemSrc.Union(gridItemSrc).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "的师资");
        // Reapplies the captured selection to the rows just bound.
        _GridCheckBind.SelectedObjects = selectedItemSrc;
        // 状态设置
        RefreshMainGrid();
    }

    /// <summary>
    /// 绑定树
    /// </summary>
    private void BulidTree()
    {
        // The returned root is not shown. Its children become the top-level nodes of MainTv.
        EntityTreeNode rootEntityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(
            EntityTreeTarget.Export, Data.Common.TeacherType.HasLesson);
        foreach (var en in rootEntityTreeNode.Nodes)
            MainTv.Nodes.Add(Convert(en));
        MainTv.ExpandAll();
    }

    /// <summary>
    /// Copies an entity node recursively: child groups first, then member teachers. Only teacher
    /// nodes get a Tag, the EnVCTeacher itself. Group nodes keep a null Tag, which later code uses
    /// to tell the two kinds apart.
    /// </summary>
    private TreeNode Convert(EntityTreeNode entityTreeNode)
    {
        TreeNode treeNode = new TreeNode() { Text = entityTreeNode.Name };
        if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
        {
            foreach (var en in entityTreeNode.Nodes)
                treeNode.Nodes.Add(Convert(en));
        }
        if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
        {
            foreach (EntityIdf en in entityTreeNode.MemberList)
            {
                EnVCTeacher T = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(en.EntityId);
                TreeNode node = new TreeNode() { Text = T.Name, Tag = T };
                // A teacher listed under several groups is kept once in the set.
                _TeacherSet.Add(en.EntityId);
                treeNode.Nodes.Add(node);
            }
        }
        return treeNode;
    }

    #region 树的处理方法
    /// <summary>
    /// 联动树子节点的选中状态
    /// </summary>
    private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Setting Checked from code raises AfterCheck with Action Unknown. This test stops the
        // cascades below from re-entering this handler for every node they change.
        if (e.Action != TreeViewAction.Unknown)//判断是否人为点击
        {
            lock (this)
            {
                MainTv.SelectedNode = e.Node;
                if (e.Node.Nodes.Count > 0)
                    RelativeChildCheck(e.Node);
                RelativeParentCheck(e.Node);
            }
        }
    }

    /// <summary>
    /// 联动子节点
    /// </summary>
    /// <param name="treeNode"></param>
    private void RelativeChildCheck(TreeNode treeNode)
    {
        foreach (TreeNode tn in treeNode.Nodes)
        {
            // The clicked node's state is pushed down through its whole subtree.
            tn.Checked = treeNode.Checked;
            if (tn.Nodes.Count > 0)
                RelativeChildCheck(tn);
        }
    }

    /// <summary>
    /// 联动父节点
    /// </summary>
    /// <param name="treeNode"></param>
    private void RelativeParentCheck(TreeNode treeNode)
    {
        if (treeNode.Parent != null)
        {
            int count = 0;
            foreach (TreeNode tn in treeNode.Parent.Nodes)
                if (tn.Checked)
                    count++;
            // A parent is checked only when all of its children are. Example: with 3 children and
            // 2 checked, the parent is unchecked. The rule is then applied to each ancestor up to
            // the root.
            treeNode.Parent.Checked = treeNode.Parent.Nodes.Count == count;
            RelativeParentCheck(treeNode.Parent);
        }
    }

    /// <summary>
    /// 表格点击事件
    /// </summary>
    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // Toggles the check mark of the current row, but only when a row is current.
        if (_GridCheckBind.Current != null)
            _GridCheckBind.CurrentSelected = !_GridCheckBind.CurrentSelected;
    }

    /// <summary>
    /// 树双击事件
    /// </summary>
    private void MainTv_DoubleClick(object sender, EventArgs e)
    {
        // Only teacher nodes, which carry a Tag, toggle on double-click. Group nodes are ignored.
        if (MainTv.SelectedNode != null && MainTv.SelectedNode.Tag != null)
            MainTv.SelectedNode.Checked = !MainTv.SelectedNode.Checked;
    }

    /// <summary>
    /// 树展开
    /// </summary>
    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        MainTv.ExpandAll();
    }

    /// <summary>
    /// 树收拢
    /// </summary>
    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        MainTv.CollapseAll();
    }
    #endregion

    /// <summary>
    /// 更新监控
    /// </summary>
    private void RefreshMainGrid()
    {
    }

    /// <summary>
    /// 先序遍历（深度优先遍历）
    /// </summary>
    private IEnumerable<TreeNode> BfTraveler(TreeNodeCollection treeNodeCollection)
    {
        // Pre-order: each node is yielded before its descendants. Example: roots A(B(C)) and D
        // yield A, B, C, D.
        foreach (TreeNode treeNode in treeNodeCollection)
        {
            yield return treeNode;
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode tn in BfTraveler(treeNode.Nodes))
                    yield return tn;
            }
        }
    }

    /// <summary>
    /// 窗体关闭事件
    /// </summary>
    private void ExportSltFm_Teacher_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Saved before the result check, so the tab is remembered even on Cancel.
        _MainTabPageIndex = MainTc.SelectedIndex;
        if (DialogResult != DialogResult.OK)
        {
            _SelectedItemSrc = null;
            return;
        }
        // 存下选中的数据
        if (ReferenceEquals(MainTc.TabPages[MainTc.SelectedIndex], TreeTp))
        {
            // Group nodes are skipped even when checked, because their Tag is null.
            _SelectedItemSrc = BfTraveler(MainTv.Nodes)
                .Where(x => x.Checked && (x.Tag != null))
                .Select(x => x.Tag as EnVCTeacher).ToList();
        }
        else
        {
            // Grid tab: the result is whatever the grid binder reports as selected.
            _SelectedItemSrc = _GridCheckBind.SelectedObjects;
        }
    }

    /// <summary>
    /// 树查找内容改变
    /// </summary>
    private void FindItemTb_TextChanged(object sender, EventArgs e)
    {
        // The search starts at the selected node itself, or at the first root when nothing is
        // selected. It walks forward in pre-order and stops at the first name that contains the
        // text, ignoring case. When HzPyConvert is available, it also accepts what IsKnowTheHz
        // matches.
        string text = FindItemTb.Text.Trim();
        if (!string.IsNullOrEmpty(text))
        {
            text = text.ToLower();
            TreeNode tn = MainTv.SelectedNode;
            if (tn == null)
                tn = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
            if (tn != null)
            {
                TreeNode tn0;
                do
                {
                    string name = tn.Text;
                    if (name.ToLower().Contains(text)
                        || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(name, text, 1)))
                    {
                        MainTv.SelectedNode = tn;
                        return;
                    }
                    else
                    {
                        // NextNode returns null after the last node in pre-order, which ends the
                        // loop.
                        tn = NextNode(tn);
                    }
                } while (tn != null);
                // When no node matches before the end of the tree, selection falls back to the
                // first root node.
                tn0 = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
                MainTv.SelectedNode = tn0;
            }
        }
    }

    /// <summary>
    /// 下一个节点
    /// </summary>
    private TreeNode NextNode(TreeNode treeNode)
    {
        // Pre-order successor: the first child if there is one, else the next sibling, else the
        // next sibling of the nearest ancestor that has one. Example: in A(B, C), D, the node
        // after C is D, and after D comes null.
        if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            return treeNode.Nodes[0];
        if (treeNode.NextNode != null)
            return treeNode.NextNode;
        while ((treeNode = treeNode.Parent) != null)
            if (treeNode.NextNode != null)
                return treeNode.NextNode;
        return null;
    }

    /// <summary>
    /// 下一个节点
    /// </summary>
    private void FindItemNextTs_Click(object sender, EventArgs e)
    {
        // Moving one node past the current selection before searching is what makes repeated
        // presses reach the next match. Past the end it wraps to the first root.
        TreeNode tn = MainTv.SelectedNode;
        if (tn != null)
            tn = NextNode(tn);
        if (tn == null)
            tn = MainTv.Nodes.Count == 0 ? null : MainTv.Nodes[0];
        if (tn != null)
        {
            MainTv.SelectedNode = tn;
            // The search is inclusive of the node just selected.
            FindItemTb_TextChanged(null, null);
        }
    }

    /// <summary>
    /// 树查找框 KeyDown
    /// </summary>
    private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
    {
        // Enter acts like the next-match button.
        if (e.KeyCode == Keys.Return)
            FindItemNextTs_Click(null, null);
    }

    /// <summary>
    /// 窗体按键
    /// </summary>
    private void ExportSltFm_Teacher_KeyDown(object sender, KeyEventArgs e)
    {
        // Because KeyPreview is true, the form sees these keys before the focused control does.
        if (e.Control && e.KeyCode == Keys.A && ReferenceEquals(MainTc.SelectedTab, GridTp))// Ctrl+A：全选
        {
            _GridCheckBind.SelectedAll();
        }
        else if (ReferenceEquals(MainTc.TabPages[MainTc.SelectedIndex], TreeTp) && e.KeyCode == Keys.F3)// F3：下一个查找项
        {
            // F3 repeats the tree search from the node after the current one.
            FindItemNextTs_Click(null, null);
        }
    }

    /// <summary>
    /// 树重绘（包括高亮显示选中节点）
    /// </summary>
    private void MainTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
        // With OwnerDrawText, the text area is cleared first. A selected node is painted as white
        // text on dark blue, and any other node is left to default drawing.
        e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
        if (e.State == TreeNodeStates.Selected)
        {
            e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
            e.Graphics.DrawString(e.Node.Text, MainTv.Font, Brushes.White, e.Bounds);
        }
        else
        {
            e.DrawDefault = true;
        }
    }

    #region 自动生成的代码
    /// <summary> 清理所有正在使用的资源。</summary>
    protected override void Dispose(bool disposing)
    {
        // components holds designer-created components that need disposing along with the form.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private System.Windows.Forms.Panel panel1;
    protected Button CancelBtn;
    /// <summary>
    /// Its DialogResult is OK, which is the value FormClosing checks before keeping a selection.
    /// </summary>
    protected Button OkBtn;
    protected DataGridView MainGrid;
    /// <summary>
    /// Its Query event is handled by QueryUc_OnQueryBegin, which rebinds the grid.
    /// </summary>
    private NameQueryPanel_Tch QueryUc;
    private TabControl MainTc;
    private TabPage GridTp;
    private TabPage TreeTp;
    /// <summary>
    /// Shows checkboxes and uses owner-drawn text through MainTv_DrawNode.
    /// </summary>
    private TreeView MainTv;
    private ToolStrip TreeTs;
    private ToolStripButton TreeExpandTx;
    private ToolStripButton TreeCollapseTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripLabel toolStripLabel2;
    private ToolStripTextBox FindItemTb;
    private ToolStripButton FindItemNextTs;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 设计器所需的初始化代码，不要复制或修改
    /// 内容使用代码编辑器修改此方法
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSltFm_Teacher));
        this.panel1 = new System.Windows.Forms.Panel();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.QueryUc = new NameQueryPanel_Tch();
        this.MainTc = new System.Windows.Forms.TabControl();
        this.GridTp = new System.Windows.Forms.TabPage();
        this.TreeTp = new System.Windows.Forms.TabPage();
        this.MainTv = new System.Windows.Forms.TreeView();
        this.TreeTs = new System.Windows.Forms.ToolStrip();
        this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
        this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
        this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
        this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.MainTc.SuspendLayout();
        this.GridTp.SuspendLayout();
        this.TreeTp.SuspendLayout();
        this.TreeTs.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(492, 53);
        this.panel1.TabIndex = 10;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(394, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 3;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(322, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 2;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Location = new System.Drawing.Point(3, 83);
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.ShowEditingIcon = false;
        this.MainGrid.Size = new System.Drawing.Size(478, 209);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // QueryUc
        // 
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(3, 3);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new System.Drawing.Size(478, 80);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.Query += new System.EventHandler<QueryEventArgs2>(this.QueryUc_OnQueryBegin);
        // 
        // MainTc
        // 
        this.MainTc.Controls.Add(this.GridTp);
        this.MainTc.Controls.Add(this.TreeTp);
        this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTc.Location = new System.Drawing.Point(0, 0);
        this.MainTc.Name = "MainTc";
        this.MainTc.SelectedIndex = 0;
        this.MainTc.Size = new System.Drawing.Size(492, 320);
        this.MainTc.TabIndex = 11;
        // 
        // GridTp
        // 
        this.GridTp.Controls.Add(this.MainGrid);
        this.GridTp.Controls.Add(this.QueryUc);
        this.GridTp.Location = new System.Drawing.Point(4, 21);
        this.GridTp.Name = "GridTp";
        this.GridTp.Padding = new System.Windows.Forms.Padding(3);
        this.GridTp.Size = new System.Drawing.Size(484, 295);
        this.GridTp.TabIndex = 0;
        this.GridTp.Text = "列表";
        this.GridTp.UseVisualStyleBackColor = true;
        // 
        // TreeTp
        // 
        this.TreeTp.Controls.Add(this.MainTv);
        this.TreeTp.Controls.Add(this.TreeTs);
        this.TreeTp.Location = new System.Drawing.Point(4, 21);
        this.TreeTp.Name = "TreeTp";
        this.TreeTp.Padding = new System.Windows.Forms.Padding(3);
        this.TreeTp.Size = new System.Drawing.Size(484, 295);
        this.TreeTp.TabIndex = 1;
        this.TreeTp.Text = "树";
        this.TreeTp.UseVisualStyleBackColor = true;
        // 
        // MainTv
        // 
        this.MainTv.CheckBoxes = true;
        this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
        this.MainTv.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MainTv.HideSelection = false;
        this.MainTv.ItemHeight = 20;
        this.MainTv.Location = new System.Drawing.Point(3, 28);
        this.MainTv.Name = "MainTv";
        this.MainTv.Size = new System.Drawing.Size(478, 264);
        this.MainTv.TabIndex = 6;
        this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
        this.MainTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.MainTv_DrawNode);
        this.MainTv.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
        // 
        // TreeTs
        // 
        this.TreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.TreeExpandTx,
        this.TreeCollapseTs,
        this.toolStripSeparator1,
        this.toolStripLabel2,
        this.FindItemTb,
        this.FindItemNextTs});
        this.TreeTs.Location = new System.Drawing.Point(3, 3);
        this.TreeTs.Name = "TreeTs";
        this.TreeTs.Size = new System.Drawing.Size(478, 25);
        this.TreeTs.TabIndex = 10;
        this.TreeTs.Text = "toolStrip1";
        // 
        // TreeExpandTx
        // 
        this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeExpandTx.Name = "TreeExpandTx";
        this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
        this.TreeExpandTx.Text = "展开";
        this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
        // 
        // TreeCollapseTs
        // 
        this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeCollapseTs.Name = "TreeCollapseTs";
        this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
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
        this.toolStripLabel2.Size = new System.Drawing.Size(41, 22);
        this.toolStripLabel2.Text = "查找：";
        // 
        // FindItemTb
        // 
        this.FindItemTb.Name = "FindItemTb";
        this.FindItemTb.Size = new System.Drawing.Size(100, 25);
        this.FindItemTb.ToolTipText = "查找内容";
        this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
        this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
        // 
        // FindItemNextTs
        // 
        this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.FindItemNextTs.Name = "FindItemNextTs";
        this.FindItemNextTs.Size = new System.Drawing.Size(23, 22);
        this.FindItemNextTs.Text = "》";
        this.FindItemNextTs.ToolTipText = "下一个查找项（F3）";
        this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
        // 
        // ExportSltFm_Teacher
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(492, 373);
        this.Controls.Add(this.MainTc);
        this.Controls.Add(this.panel1);
        this.KeyPreview = true;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(500, 400);
        this.Name = "ExportSltFm_Teacher";
        this.Text = "选择师资";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportSltFm_Teacher_FormClosing);
        this.Load += new System.EventHandler(this.ExportSltFm_Teacher_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportSltFm_Teacher_KeyDown);
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.MainTc.ResumeLayout(false);
        this.GridTp.ResumeLayout(false);
        this.TreeTp.ResumeLayout(false);
        this.TreeTp.PerformLayout();
        this.TreeTs.ResumeLayout(false);
        this.TreeTs.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
