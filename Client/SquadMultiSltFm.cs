using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX5.SolutionEngine;

internal class SquadMultiSltFm : Form
{
    #region 局部变量
    private GridCheckBind<EnVCSquad> gridCheckBind;

    /// <summary>
    /// 最大允许值
    /// </summary>
    int iMaxCount;
    /// <summary>
    /// 过滤条件
    /// </summary>
    EntityTreeTarget ettMember;
    /// <summary>
    /// 上次选中的Tab页
    /// </summary>
    static int selectIndex = 0;
    #endregion

    #region 构造函数、属性
    public SquadMultiSltFm()
    {
        InitializeComponent();
    }
    /// <summary>
    /// 其原始选中的值
    /// </summary>
    private IList<EnVCSquad> OrignalSelect;
    /// <summary>
    /// 选择的结果
    /// </summary>
    private IList<EnVCSquad> Results;

    public IList<EnVCSquad> GetSelectedSquads()
    {
        return OrignalSelect;
    }

    public void SetSelectedSquads(IList<EnVCSquad> enVcSquad)
    {
        OrignalSelect = enVcSquad;
    }

    public IList<EnVCSquad> GetOriginalSquads()
    {
        return Results;
    }

    private void SetResults(IList<EnVCSquad> enVcSquad)
    {
        Results = enVcSquad;
    }

    public int GetMaxCount()
    {
        return iMaxCount;
    }


    public void SetMaxCount(int val)
    {
        iMaxCount = val;
    }

    public EntityTreeTarget GetTreeTarget()
    {
        return ettMember;
    }

    public void SetTreeTarget(EntityTreeTarget val)
    {
        ettMember = val;
    }


    #endregion
    #region 加载
    private void SquadMultiSltFm_Load(object sender, EventArgs e)
    {
        // The limit number is appended to the label's fixed prefix. Without a limit the label is
        // hidden.
        if (GetMaxCount() > 0) MaxCountLab.Text += GetMaxCount();
        else MaxCountLab.Visible = false;
        MainTc.SelectedIndex = selectIndex;
        gridCheckBind = new GridCheckBind<EnVCSquad>(MainGrid,
            VCClientAppCommon.UserEnv.UserConfig,
            VCClientAppCommon.BindToExcel);
        // Grid rows are compared by AutoId.
        gridCheckBind.Comparison = MINEREXCommon.SlnEntityAutoIdComparison<EnVCSquad>;

        LoadTree();
        if (MainTv.Nodes != null && MainTv.Nodes.Count > 0) MainTv.SelectedNode = MainTv.Nodes[0];
        if (OrignalSelect != null && OrignalSelect.Count > 0) BindToGrid();
        ///初始化查询控件
        QueryUc.Query += QueryUc_OnQuerying;
        QueryUc.RunQuery();
        Query();
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }
    #endregion
    #region 部件功能
    #region 表格

    void BindToGrid()
    {
        var enVCSquads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(null);
        // These are the preselected squads, matched by AutoId against freshly queried objects
        // so that the grid holds the same instances as the rest of the list.
        var ilist = (OrignalSelect != null) ? enVCSquads.Where(p => OrignalSelect.Any(c => c.AutoId == p.AutoId)).ToList() : null;

        // This is every squad not preselected, so the union below contains no AutoId twice.
        var _list = enVCSquads.Where(p => ilist != null ? ilist.Any(c => c.AutoId == p.AutoId) == false : true);

        // Preselected rows come first, followed by the remaining squads.
        gridCheckBind.Binding(ilist.Union(_list).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "班级列表");
        gridCheckBind.SelectedObjects = ilist;
    }
    private void QueryUc_OnQuerying(object sender, QueryEventArgs e)
    {
        // The current ticks are read before rebinding so they survive a new search.
        var ilist = gridCheckBind.SelectedObjects;
        var dtQuery = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(e.Name);
        var where = dtQuery.Where(p => ilist != null ? ilist.Any(c => c.AutoId == p.AutoId) == false : true);
        // Already-ticked squads stay at the top even when they do not match the new name
        // filter.
        gridCheckBind.Binding(ilist.Union(where).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "班级列表");
        // The saved ticks are applied again after Binding has replaced the grid's list.
        gridCheckBind.SelectedObjects = ilist;
        Query();
    }
    #endregion
    #region 树
    /// <summary>
    /// 加载树
    /// </summary>
    private void LoadTree()
    {
        // 获取班级树并构造为树节点
        var root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSquadTree(GetTreeTarget(), null);
        foreach (var entityTreeNode in root.Nodes)
            MainTv.Nodes.Add(ToTreeNode(entityTreeNode));

        MainTv.ExpandAll();
    }

    #region 构造班级树节点
    /// <summary>
    ///     构造班级树节点
    /// </summary>
    /// <param name="entityTreeNode"></param>
    /// <returns></returns>
    private TreeNode ToTreeNode(EntityTreeNode entityTreeNode)
    {
        // Grade nodes get no Tag. Only member nodes below carry an EnVCSquad.
        var node = new TreeNode { Text = entityTreeNode.Name };
        if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
        {
            foreach (var subNode in entityTreeNode.Nodes)
                node.Nodes.Add(ToTreeNode(subNode));
        }
        if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
        {
            foreach (var member in entityTreeNode.MemberList)
            {
                var enVCSquad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad(member.EntityId);
                var memberNode = new TreeNode { Text = enVCSquad.Name, Tag = enVCSquad };
                // Preselected squads are ticked while the tree is built. The node is not yet
                // in the view at that point, so AfterCheck does no cascading for it.
                if (OrignalSelect != null && OrignalSelect.Any(p => p.AutoId == enVCSquad.AutoId)) memberNode.Checked = true;
                node.Nodes.Add(memberNode);
            }
        }

        return node;
    }
    #endregion
    #region
    private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Only user clicks and keys are handled. The cascades below set Checked in code, which
        // raises AfterCheck again with Action Unknown, so this test stops them from recursing into
        // each other.
        if (e.Action != TreeViewAction.Unknown)
        {
            lock (this)
            {
                MainTv.SelectedNode = e.Node;
                if (e.Node.Nodes.Count > 0) SetChildChecked(e.Node);
                SetParentChecked(e.Node);
            }
        }
    }
    /// <summary>
    /// 设置子节点的状态
    /// </summary>
    /// <param name="treeNode"></param>
    private void SetChildChecked(TreeNode treeNode)
    {
        foreach (TreeNode node in treeNode.Nodes)
        {
            node.Checked = treeNode.Checked;
            if (node.Nodes.Count > 0)
            {
                SetChildChecked(node);
            }

        }
    }

    /// <summary>
    /// 设置父节点的状态
    /// </summary>
    /// <param name="treeNode"></param>
    private void SetParentChecked(TreeNode treeNode)
    {
        if (treeNode.Parent != null)
        {
            int iCount = 0;
            foreach (TreeNode node in treeNode.Parent.Nodes)
            {
                if (node.Checked) iCount++;
            }
            // A parent is checked only when every child is checked. With 2 of 3 children checked
            // the parent becomes unchecked. The walk then continues upward to the root.
            treeNode.Parent.Checked = (treeNode.Parent.Nodes.Count == iCount);
            SetParentChecked(treeNode.Parent);
        }
    }
    #endregion
    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        if (gridCheckBind.Current != null) gridCheckBind.CurrentSelected = !gridCheckBind.CurrentSelected;
    }
    private void MainTv_DoubleClick(object sender, EventArgs e)
    {
        // Only squad nodes toggle on double-click; grade nodes do not.
        if (MainTv.SelectedNode != null && MainTv.SelectedNode.Tag != null)
            MainTv.SelectedNode.Checked = !MainTv.SelectedNode.Checked;
    }
    #endregion
    #region 工具栏
    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        MainTv.ExpandAll();
    }

    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        MainTv.CollapseAll();
    }
    #endregion
    #endregion

    #region 查询
    private void Query()
    {
    }
    #endregion
    /// <summary>
    /// 关闭窗体时设置值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SquadMultiSltFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // This value is static, so it is shared by every instance of the dialog. It is saved even
        // when the dialog is cancelled, and the next Load reopens on this tab.
        selectIndex = MainTc.SelectedIndex;
        if (this.DialogResult != DialogResult.OK)
        {
            // On cancel the result is null rather than an empty list.
            SetResults(null);
            return;
        }
        // Results come only from the tab that is active when the dialog closes. Ticks made on the
        // other tab are ignored.
        if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp)
        {
            // Only squad nodes carry a Tag. Grade nodes are skipped even when they are checked.
            SetResults(TravelTreeNodes(MainTv.Nodes).Where
                (p => p.Checked && p.Tag != null)
                .Select(p => p.Tag as EnVCSquad).ToList());
        }
        else
        {
            SetResults(gridCheckBind.SelectedObjects);
        }

        // A limit of zero or less means no limit. When the limit is exceeded, closing is cancelled
        // so the dialog stays open. Results already hold the rejected picks at that point.
        if (GetMaxCount() > 0 && GetOriginalSquads().Count > GetMaxCount())
        {
            ExUI.ShowErrInfo("最多能选取" + GetMaxCount());
            e.Cancel = true;
        }
    }


    private void MainGrid_KeyDown(object sender, KeyEventArgs e)
    {
        // Ctrl+A ticks every row in the grid.
        if (e.Control && e.KeyCode == Keys.A)
            gridCheckBind.SelectedAll();
    }

    #region 树节点选择事件
    private void MainTv_AfterSelect(object sender, TreeViewEventArgs e)
    {

    }


    private void MainTv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
    }
    #endregion
    /// <summary>
    /// 遍历树控件
    /// </summary>
    /// <param name="treeNodeCollection"></param>
    /// <returns></returns>
    private IEnumerable<TreeNode> TravelTreeNodes(TreeNodeCollection treeNodeCollection)
    {
        // This is a depth-first, pre-order walk, so each parent is yielded before its children.
        foreach (TreeNode treeNode in treeNodeCollection)
        {
            yield return treeNode;

            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                foreach (var subNode in TravelTreeNodes(treeNode.Nodes))
                    yield return subNode;
        }
    }

    #region 窗体设计器生成的代码
    private System.ComponentModel.IContainer components = null;
    protected DataGridView MainGrid;
    private Panel panel1;
    protected Button CancelBtn;
    protected Button OkBtn;
    private Label MaxCountLab;
    private NameQueryPanel QueryUc;
    private TabControl MainTc;
    private TabPage GridTp;
    private TabPage TreeTp;
    private TreeView MainTv;
    private ToolStrip toolStrip3;
    private ToolStripButton TreeExpandTx;
    private ToolStripButton TreeCollapseTs;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.panel1 = new System.Windows.Forms.Panel();
        this.MaxCountLab = new System.Windows.Forms.Label();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.QueryUc = new NameQueryPanel();
        this.MainTc = new System.Windows.Forms.TabControl();
        this.GridTp = new System.Windows.Forms.TabPage();
        this.TreeTp = new System.Windows.Forms.TabPage();
        this.MainTv = new TorsaRen.Pub.TreeViewEnhanced();
        this.toolStrip3 = new System.Windows.Forms.ToolStrip();
        this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
        this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.panel1.SuspendLayout();
        this.MainTc.SuspendLayout();
        this.GridTp.SuspendLayout();
        this.TreeTp.SuspendLayout();
        this.toolStrip3.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Location = new System.Drawing.Point(3, 63);
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.ShowEditingIcon = false;
        this.MainGrid.Size = new System.Drawing.Size(478, 228);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        this.MainGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainGrid_KeyDown);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.MaxCountLab);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(492, 53);
        this.panel1.TabIndex = 0;
        // 
        // MaxCountLab
        // 
        this.MaxCountLab.AutoSize = true;
        this.MaxCountLab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MaxCountLab.ForeColor = System.Drawing.Color.Blue;
        this.MaxCountLab.Location = new System.Drawing.Point(35, 21);
        this.MaxCountLab.Name = "MaxCountLab";
        this.MaxCountLab.Size = new System.Drawing.Size(77, 14);
        this.MaxCountLab.TabIndex = 2;
        this.MaxCountLab.Text = "最多选取：";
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
        // QueryUc
        // 
        this.QueryUc.BackColor = System.Drawing.Color.Transparent;
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(3, 3);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new System.Drawing.Size(478, 60);
        this.QueryUc.TabIndex = 0;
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
        this.MainTc.TabIndex = 2;
        // 
        // GridTp
        // 
        this.GridTp.Controls.Add(this.MainGrid);
        this.GridTp.Controls.Add(this.QueryUc);
        this.GridTp.Location = new System.Drawing.Point(4, 22);
        this.GridTp.Name = "GridTp";
        this.GridTp.Padding = new System.Windows.Forms.Padding(3);
        this.GridTp.Size = new System.Drawing.Size(484, 294);
        this.GridTp.TabIndex = 0;
        this.GridTp.Text = "列表";
        this.GridTp.UseVisualStyleBackColor = true;
        // 
        // TreeTp
        // 
        this.TreeTp.Controls.Add(this.MainTv);
        this.TreeTp.Controls.Add(this.toolStrip3);
        this.TreeTp.Location = new System.Drawing.Point(4, 22);
        this.TreeTp.Name = "TreeTp";
        this.TreeTp.Padding = new System.Windows.Forms.Padding(3);
        this.TreeTp.Size = new System.Drawing.Size(484, 294);
        this.TreeTp.TabIndex = 1;
        this.TreeTp.Text = "树";
        this.TreeTp.UseVisualStyleBackColor = true;
        // 
        // MainTv
        // 
        this.MainTv.CheckBoxes = true;
        this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTv.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MainTv.HideSelection = false;
        this.MainTv.ItemHeight = 20;
        this.MainTv.Location = new System.Drawing.Point(3, 28);
        this.MainTv.Name = "MainTv";
        this.MainTv.Size = new System.Drawing.Size(478, 263);
        this.MainTv.TabIndex = 6;
        this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
        this.MainTv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterSelect);
        this.MainTv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.MainTv_NodeMouseClick);
        this.MainTv.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
        // 
        // toolStrip3
        // 
        this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs});
        this.toolStrip3.Location = new System.Drawing.Point(3, 3);
        this.toolStrip3.Name = "toolStrip3";
        this.toolStrip3.Size = new System.Drawing.Size(478, 25);
        this.toolStrip3.TabIndex = 5;
        this.toolStrip3.Text = "toolStrip3";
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
        this.TreeCollapseTs.Text = "折叠";
        this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
        // 
        // SquadMultiSltFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(492, 373);
        this.Controls.Add(this.MainTc);
        this.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(500, 400);
        this.Name = "SquadMultiSltFm";
        this.Text = "选择班级";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SquadMultiSltFm_FormClosing);
        this.Load += new System.EventHandler(this.SquadMultiSltFm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.MainTc.ResumeLayout(false);
        this.GridTp.ResumeLayout(false);
        this.TreeTp.ResumeLayout(false);
        this.TreeTp.PerformLayout();
        this.toolStrip3.ResumeLayout(false);
        this.toolStrip3.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
}
