/*
 * Lets the user pick classrooms in a modal dialog, either by ticking rows in a searchable grid or
 * by ticking leaves in a tree of areas and classrooms. Load restores the last tab, creates the
 * grid-check binder, builds the tree and then runs the first query. Building the tree also fills
 * the area-id set that each search uses as a filter, and each search rebinds the grid while
 * keeping earlier picks. Tree ticks spread down to children and up to parents. On an OK close, the
 * picks from the active tab become the result returned by GetResultClassrooms.
 */
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 教室
/// </summary>
class ExportSltFm_Classroom : Form
{
    /// <summary>
    /// Adds check-box selection to MainGrid; it is created in Load, so the query, double-click,
    /// Ctrl+A and closing handlers all need Load to have run first.
    /// </summary>
    GridCheckBind<EnVCClassroom> _gridCheckBind;
    /// <summary>
    /// Holds the AreaId of every classroom placed in the tree; __buileNode fills it and the search
    /// filter reads it.
    /// </summary>
    ISet20<long> _validAreaIdSet;

    public ExportSltFm_Classroom()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Set only in FormClosing, so it stays null until the dialog closes.
    /// </summary>
    IList<EnVCClassroom> _selectedList;
    /// <summary>
    /// Read by the caller after the dialog returns; it holds the picks from whichever tab was
    /// active at close.
    /// </summary>
    public IList<EnVCClassroom> GetResultClassrooms()
    {
        return this._selectedList;
    }

    /// <summary>
    /// 上次打开的标签页索引，记住设置方便下次打开
    /// </summary>
    static int _lastOpenTabIndex;

    /// <summary>
    /// The binder and the area-id set must exist before initTree and RunQuery, because the tree
    /// fills the set and the query handler both filters on it and rebinds through the binder.
    /// </summary>
    private void ExportSltFm_Classroom_Load(object sender, EventArgs e)
    {
        // The index is static, so on the first open it is 0, the grid tab.
        this.MainTc.SelectedIndex = _lastOpenTabIndex;//记录上次打开的index设置过来

        _gridCheckBind = new GridCheckBind<EnVCClassroom>(
            this.MainGrid
            , VCClientAppCommon.UserEnv.UserConfig
            , VCClientAppCommon.BindToExcel
            );
        _gridCheckBind.Comparison = MINEREXCommon.SlnEntityAutoIdComparison;

        _validAreaIdSet = new RBTreeSet20<long>();
        this.initTree();

        // Highlights the first root node; this is skipped when the tree is empty.
        if (this.MainTv.Nodes != null && this.MainTv.Nodes.Count > 0) { this.MainTv.SelectedNode = this.MainTv.Nodes[0]; }

        this.QueryUc.RunQuery();
        this.setChecked();
        // 记住窗口状态
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    void QueryUc_QueryEvent(object sender, QueryEventArgs e)
    {
        // Snapshot the picks before rebinding, so classrooms chosen in earlier searches stay in
        // the list and stay ticked even when the new search would not return them.
        var oldSelList = this._gridCheckBind.SelectedObjects;  // <-- 当前已选对象集合缓存，当刷新时这些集合应该放回列表中。

        // Searches classrooms by the name typed into the query panel.
        var tbllist = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.QueryClassroom(e.Name);
        // Keep only rows whose AreaId is in the set filled while building the tree; until initTree
        // has run the set is empty and every row is dropped.
        tbllist = tbllist.Where(tblroom => this._validAreaIdSet.Contains(tblroom.AreaId)).ToList();

        // New rows are matched to kept picks by AutoId, not by reference, so a classroom returned
        // again is not listed twice. Example: picks {3,7} and a search result {5,7} bind as 3,7,5.
        var diff = from a in tbllist
                   where oldSelList == null || !oldSelList.Any(b => b.AutoId == a.AutoId)
                   select a;

        // Kept picks come first, then the new rows in search order; the grid title joins the
        // solution name with a fixed label.
        this._gridCheckBind.Binding((oldSelList as IEnumerable<EnVCClassroom>).Union(diff).ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + @"(" + @"教室表" + @")");
        // Binding resets the check state, so the snapshot is restored after it.
        this._gridCheckBind.SelectedObjects = oldSelList;

        this.setChecked();
    }


    /// <summary>
    /// Only the children of the returned top node become roots; the top node itself is not shown.
    /// </summary>
    private void initTree()
    {
        EntityTreeNode etn_top = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileClassroomTree(CalnoVia.MINEREX.Model.EntityTreeTarget.Export);
        foreach (var nd in etn_top.Nodes)
        {
            this.MainTv.Nodes.Add(this.__buileNode(nd));
        }
        this.MainTv.ExpandAll();
    }

    /// <summary>
    /// Copies an entity node recursively, placing child entity nodes first and then one leaf per
    /// member, with the loaded classroom in the leaf's Tag. Example: an area with one sub-area and
    /// two members becomes a node with three children, the sub-area first.
    /// </summary>
    private TreeNode __buileNode(EntityTreeNode entityTreeNode)
    {
        TreeNode nd = new TreeNode();
        nd.Text = entityTreeNode.Name;

        if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
        {
            foreach (var cnd in entityTreeNode.Nodes)
            {
                nd.Nodes.Add(this.__buileNode(cnd));
            }
        }

        if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
        {
            foreach (var member in entityTreeNode.MemberList)
            {
                EnVCClassroom ar = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(member.EntityId);
                TreeNode nd1 = new TreeNode();
                nd1.Text = ar.Name;
                nd1.Tag = ar;

                // The id added here is the classroom's AreaId, and the grid filter compares it
                // against a classroom's AreaId.
                this._validAreaIdSet.Add(ar.AreaId);

                nd.Nodes.Add(nd1);
            }
        }
        return nd;
    }

    private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Unknown means the check came from code, including the cascade below; returning here
        // stops the cascade from re-entering itself through AfterCheck.
        if (e.Action == TreeViewAction.Unknown) { return; }

        lock (this)
        {
            this.MainTv.SelectedNode = e.Node;
            // Descendants are updated before ancestors, so the parent count sees the children's
            // final state.
            if (e.Node.Nodes.Count > 0) this.__checkKids(e.Node);
            this.__checkParent(e.Node);
        }
    }

    /// <summary>
    /// Copies the given node's state to every descendant, depth first; each of these sets raises
    /// AfterCheck with an Unknown action, which the handler ignores.
    /// </summary>
    private void __checkKids(TreeNode treeNode)
    {
        foreach (TreeNode nd in treeNode.Nodes)
        {
            nd.Checked = treeNode.Checked;
            if (nd.Nodes.Count > 0) this.__checkKids(nd);
        }
    }

    /// <summary>
    /// Walks up one level at a time to the root, working out each parent from its own children.
    /// </summary>
    private void __checkParent(TreeNode treeNode)
    {
        if (treeNode.Parent != null)
        {
            Int32 checkCount = 0;
            foreach (TreeNode nd in treeNode.Parent.Nodes) if (nd.Checked) checkCount++;
            // A parent is ticked only when every child is ticked, and unticking one child unticks
            // all its ancestors. With 3 children and 2 ticked, the parent ends up unticked.
            treeNode.Parent.Checked = treeNode.Parent.Nodes.Count == checkCount;

            this.__checkParent(treeNode.Parent);
        }
    }

    /// <summary>
    /// Double-clicking toggles the current row's tick; nothing happens when no row is current.
    /// </summary>
    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        if (this._gridCheckBind.Current != null)
        {
            this._gridCheckBind.CurrentSelected = !this._gridCheckBind.CurrentSelected;
        }
    }

    private void MainTv_DoubleClick(object sender, EventArgs e)
    {
        // Only leaf nodes have a Tag, so double-clicking an area node does nothing.
        if (MainTv.SelectedNode != null && MainTv.SelectedNode.Tag != null)
        {
            this.MainTv.SelectedNode.Checked = !this.MainTv.SelectedNode.Checked;
        }

    }
    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        this.MainTv.ExpandAll();
    }

    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        this.MainTv.CollapseAll();
    }

    private void setChecked()
    {
    }

    // 执行全部子节点枚举
    private IEnumerable<TreeNode> __getAllTv_Kids(TreeNodeCollection nodeColl)
    {
        // Yields nodes in pre-order, each node before its descendants and siblings in order.
        // Example: root A with children B and C, where B has child D, yields A, B, D, C.
        foreach (TreeNode nd in nodeColl)
        {
            yield return nd;

            if (nd.Nodes != null && nd.Nodes.Count > 0)
            {
                foreach (TreeNode cnd in this.__getAllTv_Kids(nd.Nodes))
                {
                    yield return cnd;
                }
            }
        }
    }

    /// <summary>
    /// 窗口关闭之前
    /// </summary>
    private void ExportSltFm_Classroom_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Saved before the Cancel check, so the tab is remembered however the dialog closes; being
        // static, it lasts only while the process runs.
        _lastOpenTabIndex = this.MainTc.SelectedIndex;

        // Any close other than OK, including the window's close box, leaves the result null, not
        // an empty list.
        if (this.DialogResult != DialogResult.OK)
        {
            this._selectedList = null;
            return; // 如果打开是取消就直接关闭
        }

        // Only the active tab counts; picks made on the other tab are ignored.
        if (this.MainTc.TabPages[this.MainTc.SelectedIndex] == this.TreeTp)
        {
            // Only nodes with a Tag are classrooms; checked area nodes are skipped.
            this._selectedList = __getAllTv_Kids(this.MainTv.Nodes).Where(nd => nd.Checked && nd.Tag != null).Select(nd => nd.Tag as EnVCClassroom).ToList();
        }
        else
        {
            // This list can include picks kept from earlier searches that the latest search did
            // not return.
            this._selectedList = this._gridCheckBind.SelectedObjects;
        }
    }

    private void ExportSltFm_Classroom_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            // Ctrl+A selects everything only on the grid tab; KeyPreview lets the form see the key
            // before the focused control does.
            if (this.MainTc.SelectedTab == this.GridTp)
            {
                this._gridCheckBind.SelectedAll();
            }
        }

    }

    /// <summary>
    /// Designer component container, disposed together with the form.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Releases components only when called with disposing true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a tab control with a grid tab (query panel above the grid) and a tree tab (toolbar
    /// above a checkable tree), plus a bottom panel with OK and Cancel. The buttons set
    /// DialogResult, which FormClosing reads, and KeyPreview lets Ctrl+A reach the form.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSltFm_Classroom));
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.panel1 = new System.Windows.Forms.Panel();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.QueryUc = new NameQueryPanel();
        this.MainTc = new System.Windows.Forms.TabControl();
        this.GridTp = new System.Windows.Forms.TabPage();
        this.TreeTp = new System.Windows.Forms.TabPage();
        this.MainTv = new System.Windows.Forms.TreeView();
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
        this.MainGrid.Name = StringTable.StringTable.x18ZyIKtY(6700);
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.ShowEditingIcon = false;
        this.MainGrid.Size = new System.Drawing.Size(478, 229);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 320);
        this.panel1.Name = StringTable.StringTable.x18ZyIKtY(296);
        this.panel1.Size = new System.Drawing.Size(492, 53);
        this.panel1.TabIndex = 0;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(394, 18);
        this.CancelBtn.Name = StringTable.StringTable.x18ZyIKtY(1730);
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 3;
        this.CancelBtn.Text = StringTable.StringTable.x18ZyIKtY(1752);
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(322, 18);
        this.OkBtn.Name = StringTable.StringTable.x18ZyIKtY(3088);
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 2;
        this.OkBtn.Text = StringTable.StringTable.x18ZyIKtY(3102);
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // QueryUc
        // 
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(3, 3);
        this.QueryUc.Name = StringTable.StringTable.x18ZyIKtY(11760);
        this.QueryUc.Size = new System.Drawing.Size(478, 60);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.Query += new System.EventHandler<QueryEventArgs>(this.QueryUc_QueryEvent);
        // 
        // MainTc
        // 
        this.MainTc.Controls.Add(this.GridTp);
        this.MainTc.Controls.Add(this.TreeTp);
        this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTc.Location = new System.Drawing.Point(0, 0);
        this.MainTc.Name = StringTable.StringTable.x18ZyIKtY(11854);
        this.MainTc.SelectedIndex = 0;
        this.MainTc.Size = new System.Drawing.Size(492, 320);
        this.MainTc.TabIndex = 2;
        // 
        // GridTp
        // 
        this.GridTp.Controls.Add(this.MainGrid);
        this.GridTp.Controls.Add(this.QueryUc);
        this.GridTp.Location = new System.Drawing.Point(4, 21);
        this.GridTp.Name = StringTable.StringTable.x18ZyIKtY(11870);
        this.GridTp.Padding = new System.Windows.Forms.Padding(3);
        this.GridTp.Size = new System.Drawing.Size(484, 295);
        this.GridTp.TabIndex = 0;
        this.GridTp.Text = StringTable.StringTable.x18ZyIKtY(11886);
        this.GridTp.UseVisualStyleBackColor = true;
        // 
        // TreeTp
        // 
        this.TreeTp.Controls.Add(this.MainTv);
        this.TreeTp.Controls.Add(this.toolStrip3);
        this.TreeTp.Location = new System.Drawing.Point(4, 21);
        this.TreeTp.Name = StringTable.StringTable.x18ZyIKtY(11894);
        this.TreeTp.Padding = new System.Windows.Forms.Padding(3);
        this.TreeTp.Size = new System.Drawing.Size(484, 295);
        this.TreeTp.TabIndex = 1;
        this.TreeTp.Text = StringTable.StringTable.x18ZyIKtY(11910);
        this.TreeTp.UseVisualStyleBackColor = true;
        // 
        // MainTv
        // 
        this.MainTv.CheckBoxes = true;
        this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainTv.Font = new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(1776), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MainTv.HideSelection = false;
        this.MainTv.ItemHeight = 20;
        this.MainTv.Location = new System.Drawing.Point(3, 28);
        this.MainTv.Name = StringTable.StringTable.x18ZyIKtY(11916);
        this.MainTv.Size = new System.Drawing.Size(478, 264);
        this.MainTv.TabIndex = 6;
        this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
        this.MainTv.DoubleClick += new System.EventHandler(this.MainTv_DoubleClick);
        // 
        // toolStrip3
        // 
        this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.TreeExpandTx,
        this.TreeCollapseTs});
        this.toolStrip3.Location = new System.Drawing.Point(3, 3);
        this.toolStrip3.Name = StringTable.StringTable.x18ZyIKtY(11932);
        this.toolStrip3.Size = new System.Drawing.Size(478, 25);
        this.toolStrip3.TabIndex = 5;
        this.toolStrip3.Text = StringTable.StringTable.x18ZyIKtY(312);
        // 
        // TreeExpandTx
        // 
        this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeExpandTx.Name = StringTable.StringTable.x18ZyIKtY(11956);
        this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
        this.TreeExpandTx.Text = StringTable.StringTable.x18ZyIKtY(7060);
        this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
        // 
        // TreeCollapseTs
        // 
        this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.TreeCollapseTs.Name = StringTable.StringTable.x18ZyIKtY(11984);
        this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
        this.TreeCollapseTs.Text = StringTable.StringTable.x18ZyIKtY(7080);
        this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
        // 
        // ExportSltFm_Classroom
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(492, 373);
        this.Controls.Add(this.MainTc);
        this.Controls.Add(this.panel1);
        this.KeyPreview = true;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(500, 400);
        this.Name = "ExportSltFm_Classroom";
        this.Text = StringTable.StringTable.x18ZyIKtY(12016);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportSltFm_Classroom_FormClosing);
        this.Load += new System.EventHandler(this.ExportSltFm_Classroom_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportSltFm_Classroom_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.panel1.ResumeLayout(false);
        this.MainTc.ResumeLayout(false);
        this.GridTp.ResumeLayout(false);
        this.TreeTp.ResumeLayout(false);
        this.TreeTp.PerformLayout();
        this.toolStrip3.ResumeLayout(false);
        this.toolStrip3.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Created in InitializeComponent. FormClosing chooses where the result comes from by comparing
    /// the selected page with TreeTp.
    /// </summary>
    protected System.Windows.Forms.DataGridView MainGrid;
    private System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Button CancelBtn;
    protected System.Windows.Forms.Button OkBtn;
    private NameQueryPanel QueryUc;
    private System.Windows.Forms.TabControl MainTc;
    private System.Windows.Forms.TabPage GridTp;
    private System.Windows.Forms.TabPage TreeTp;
    private System.Windows.Forms.TreeView MainTv;
    private System.Windows.Forms.ToolStrip toolStrip3;
    private System.Windows.Forms.ToolStripButton TreeExpandTx;
    private System.Windows.Forms.ToolStripButton TreeCollapseTs;
}
