/*
 * A modal dialog that lets the user pick one EnVCSquad, either from a grid filled by a name query
 * or from a tree of squad groups. Before showing it, the caller sets the preselected squad,
 * whether the clear button shows, and the tree target. Load builds the grid binding and the tree,
 * runs the query, and then restores the preselection in both views. Every tab switch and every
 * selection change on either view recomputes whether OK is enabled. FormClosing stores the active
 * tab's choice as the result, or null if the dialog was not confirmed, and the caller reads it
 * with GetResultSquad.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class SquadSingleSltFm : Form
{
    /// <summary>
    /// Created in Load, not in the constructor, so it is null until Load reaches that point; the
    /// grid branch of UpdateOkEnabled dereferences it.
    /// </summary>
    private IGridViewBind<EnVCSquad> squadGridBind;
    private IContainer components;
    protected DataGridView MainGrid;
    private Panel panel1;
    protected Button CancelBtn;
    protected Button OkBtn;
    protected Button ClearBtn;
    private NameQueryPanel QueryUc;
    private TabControl MainTc;
    private TabPage GridTp;
    private TabPage TreeTp;
    private TreeView MainTv;
    private ToolStrip toolStrip3;
    private ToolStripButton TreeExpandTx;
    private ToolStripButton TreeCollapseTs;
    /// <summary>
    /// Input only: Load reads it once to preselect, matching rows and nodes by AutoId, and the
    /// dialog never changes it.
    /// </summary>
    private EnVCSquad selectedSquad;
    /// <summary>
    /// Output, written only in FormClosing; it stays null until the dialog closes.
    /// </summary>
    private EnVCSquad resultSquad;
    /// <summary>
    /// Controls two things: whether ClearBtn is visible, and whether OK is enabled regardless of
    /// the current selection.
    /// </summary>
    private bool clearVisible;
    /// <summary>
    /// Passed to BuileSquadTree when the tree is built, so it must be set before the form loads.
    /// </summary>
    private EntityTreeTarget treeTarget;
    /// <summary>
    /// Static, so every instance in the process shares it and the next dialog opens on the tab last
    /// used, even if that dialog was cancelled.
    /// </summary>
    private static int lastTabIndex;

    public SquadSingleSltFm()
    {
        InitializeComponent();
    }

    public EnVCSquad GetSelectedSquad()
    {
        return this.selectedSquad;
    }

    /// <summary>
    /// Takes effect only if called before the form loads, because Load reads the value a single
    /// time.
    /// </summary>
    public void SetSelectedSquad(EnVCSquad squad)
    {
        this.selectedSquad = squad;
    }

    public EnVCSquad GetResultSquad()
    {
        return this.resultSquad;
    }

    private void SetResultSquad(EnVCSquad squad)
    {
        this.resultSquad = squad;
    }

    public bool IsClearVisible()
    {
        return this.clearVisible;
    }

    public void SetClearVisible(bool visible)
    {
        this.clearVisible = visible;
    }

    public EntityTreeTarget GetTreeTarget()
    {
        return this.treeTarget;
    }

    public void SetTreeTarget(EntityTreeTarget target)
    {
        this.treeTarget = target;
    }

    private static int GetLastTabIndex()
    {
        return SquadSingleSltFm.lastTabIndex;
    }

    private static void SetLastTabIndex(int index)
    {
        SquadSingleSltFm.lastTabIndex = index;
    }

    private void SquadSingleSltFm_Load(object sender, EventArgs e)
    {
        this.ClearBtn.Visible = this.IsClearVisible();
        // Switching to the tree tab here raises SelectedIndexChanged before squadGridBind exists.
        // This works only because the tree branch of UpdateOkEnabled never touches the grid
        // binding.
        this.MainTc.SelectedIndex = SquadSingleSltFm.GetLastTabIndex();
        // The binding must exist before RunQuery below, because QueryUc_Reload calls Binding on
        // it.
        this.squadGridBind = new GridViewBind<EnVCSquad>(this.MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
        this.squadGridBind.Comparison = new Comparison<EnVCSquad>(CalnoVia.MINEREX.Model.MINEREXCommon.SlnEntityAutoIdComparison<EnVCSquad>);
        // The tree is filled here so that the preselection lookup further down can walk its nodes.
        this.LoadSquadTree();
        // The first node is a default selection. The preselection below replaces it when a squad
        // was given.
        if (this.MainTv.Nodes != null && this.MainTv.Nodes.Count > 0)
        {
            this.MainTv.SelectedNode = this.MainTv.Nodes[0];
        }
        // The grid is bound only in QueryUc_Reload, the handler registered on QueryUc, and the
        // lookup below searches the bound DataSource, so the query has to run first.
        this.QueryUc.RunQuery();
        // Matching is by AutoId, not by reference. If nothing matches, FirstOrDefault returns null
        // and the grid or tree ends up with no selection.
        if (this.GetSelectedSquad() != null)
        {
            this.squadGridBind.Current = TelriRio2.FirstOrDefault<EnVCSquad>(this.squadGridBind.DataSource, new PKFunc<EnVCSquad, bool>(this.IsSelectedSquad));
            this.MainTv.SelectedNode = TelriRio2.FirstOrDefault<TreeNode>(this.EnumerateNodes(this.MainTv.Nodes), new PKFunc<TreeNode, bool>(this.IsSelectedSquadNode));
        }
        // Setting Current and SelectedNode in code may leave OK stale, so it is recomputed once
        // the preselection is in place.
        this.UpdateOkEnabled();
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private void QueryUc_Reload(object sender, QueryEventArgs e)
    {
        // The name typed in the query panel filters the squads; the returned list replaces
        // whatever the grid held before.
        IList<EnVCSquad> source = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(e.Name);
        // The caption passed with the list is the solution name followed by a fixed suffix.
        this.squadGridBind.Binding(source, VC4WinFmApp.SolutionEngine.Solution.Name + "的所有班级");
        this.UpdateOkEnabled();
    }

    private void LoadSquadTree()
    {
        // The returned root node is not shown itself; only its children become top-level nodes in
        // MainTv.
        CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSquadTree(this.GetTreeTarget(), null);
        foreach (CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode current in entityTreeNode.Nodes)
        {
            this.MainTv.Nodes.Add(this.CreateTreeNode(current));
        }
        // Expanding everything makes every squad leaf visible right after loading.
        this.MainTv.ExpandAll();
    }

    /// <summary>
    /// Builds the subtree recursively. Group nodes get no Tag, and only member leaves carry an
    /// EnVCSquad in Tag. UpdateOkEnabled and IsSelectedSquadNode rely on that to tell a squad from
    /// a group.
    /// </summary>
    private TreeNode CreateTreeNode(CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityNode)
    {
        TreeNode treeNode = new TreeNode();
        treeNode.Text = entityNode.Name;
        // Child groups are added before member squads, so under a node the subgroups come first
        // and its squads follow.
        if (entityNode.Nodes != null && entityNode.Nodes.Count > 0)
        {
            foreach (CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode current in entityNode.Nodes)
            {
                treeNode.Nodes.Add(this.CreateTreeNode(current));
            }
        }
        if (entityNode.MemberList != null && entityNode.MemberList.Count > 0)
        {
            foreach (EntityIdf current2 in entityNode.MemberList)
            {
                // The squad is looked up by EntityId and its Name is used immediately, so each
                // member id must resolve to a squad.
                EnVCSquad squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad(current2.EntityId);
                TreeNode treeNode2 = new TreeNode
                {
                    Text = squad.Name,
                    Tag = squad
                };
                treeNode.Nodes.Add(treeNode2);
            }
        }
        return treeNode;
    }

    /// <summary>
    /// Lazy, depth-first, pre-order walk: each node comes before its children.
    /// </summary>
    private IEnumerable<TreeNode> EnumerateNodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode treeNode in nodes)
        {
            yield return treeNode;
            // Recursion depth follows the tree depth, with one nested iterator per level.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode current in this.EnumerateNodes(treeNode.Nodes))
                {
                    yield return current;
                }
            }
        }
        yield break;
    }

    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        this.MainTv.ExpandAll();
    }

    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        this.MainTv.CollapseAll();
    }

    private void MainTc_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateOkEnabled();
    }

    /// <summary>
    /// The grid's DoubleClick is wired here as well, so double-clicking either view confirms
    /// through the OK button.
    /// </summary>
    private void MainTv_DoubleClick(object sender, EventArgs e)
    {
        ExControl.ControlClick(this.OkBtn);
    }

    private void MainTv_AfterSelect(object sender, TreeViewEventArgs e)
    {
        this.UpdateOkEnabled();
    }

    private void UpdateOkEnabled()
    {
        // The OK rule depends on the active tab, so this runs again on tab, grid and tree
        // selection changes.
        if (this.MainTc.TabPages[this.MainTc.SelectedIndex] == this.TreeTp)
        {
            // With the clear option shown, OK stays enabled even with nothing chosen, and closing
            // then yields a null result.
            this.OkBtn.Enabled = (this.IsClearVisible() || (this.MainTv.SelectedNode != null && this.MainTv.SelectedNode.Tag != null));
            return;
        }
        // IsOnlyOneSelect is the grid's rule; MultiSelect is off in the designer setup, so a
        // single row is the normal case.
        this.OkBtn.Enabled = (this.IsClearVisible() || this.squadGridBind.IsOnlyOneSelect);
    }

    /// <summary>
    /// Both selections are cleared before OK is clicked, so FormClosing reads null from whichever
    /// tab is active.
    /// </summary>
    private void ClearBtn_Click(object sender, EventArgs e)
    {
        this.squadGridBind.ClearSelection();
        this.MainTv.SelectedNode = null;
        ExWinFm.ControlClick(this.OkBtn);
    }

    private void SquadSingleSltFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The tab index is saved before the result check, so it is stored for cancelled closes
        // too.
        SquadSingleSltFm.SetLastTabIndex(this.MainTc.SelectedIndex);
        // OkBtn and CancelBtn set DialogResult through their DialogResult properties, so any close
        // other than OK, such as Cancel or the window's close box, gives a null result.
        if (base.DialogResult != DialogResult.OK)
        {
            this.SetResultSquad(null);
            return;
        }
        // Only the active tab decides the result. A selection left on the other tab is ignored.
        if (this.MainTc.TabPages[this.MainTc.SelectedIndex] == this.TreeTp)
        {
            // A group node has a null Tag, so choosing a group gives a null result.
            this.SetResultSquad((this.MainTv.SelectedNode == null) ? null : (this.MainTv.SelectedNode.Tag as EnVCSquad));
            return;
        }
        // CurrentSelect is null after ClearBtn has cleared the grid selection, which is how the
        // clear path yields null on the grid tab.
        this.SetResultSquad(this.squadGridBind.CurrentSelect);
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        this.UpdateOkEnabled();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style setup that creates the controls, lays them out and wires every event handler
    /// in this class. Until it has run, none of the handlers can fire.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SquadSingleSltFm));
        this.MainGrid = new DataGridView();
        this.panel1 = new Panel();
        this.ClearBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.QueryUc = new NameQueryPanel();
        this.MainTc = new TabControl();
        this.GridTp = new TabPage();
        this.TreeTp = new TabPage();
        this.MainTv = new TreeView();
        this.toolStrip3 = new ToolStrip();
        this.TreeExpandTx = new ToolStripButton();
        this.TreeCollapseTs = new ToolStripButton();
        ((ISupportInitialize)this.MainGrid).BeginInit();
        this.panel1.SuspendLayout();
        this.MainTc.SuspendLayout();
        this.GridTp.SuspendLayout();
        this.TreeTp.SuspendLayout();
        this.toolStrip3.SuspendLayout();
        base.SuspendLayout();
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = DockStyle.Fill;
        this.MainGrid.Location = new Point(3, 56);
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.Size = new Size(478, 236);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += this.MainGrid_SelectionChanged;
        this.MainGrid.DoubleClick += this.MainTv_DoubleClick;
        this.panel1.Controls.Add(this.ClearBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(492, 53);
        this.panel1.TabIndex = 10;
        this.ClearBtn.Location = new Point(40, 18);
        this.ClearBtn.Name = "ClearBtn";
        this.ClearBtn.Size = new Size(66, 23);
        this.ClearBtn.TabIndex = 2;
        this.ClearBtn.Text = "不选任何班级";
        this.ClearBtn.UseVisualStyleBackColor = true;
        this.ClearBtn.Click += this.ClearBtn_Click;
        this.CancelBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(394, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        this.OkBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(322, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        this.QueryUc.Dock = DockStyle.Top;
        this.QueryUc.Location = new Point(3, 3);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new Size(478, 53);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.AddQueryHandler(new EventHandler<QueryEventArgs>(this.QueryUc_Reload));
        this.MainTc.Controls.Add(this.GridTp);
        this.MainTc.Controls.Add(this.TreeTp);
        this.MainTc.Dock = DockStyle.Fill;
        this.MainTc.Location = new Point(0, 0);
        this.MainTc.Name = "MainTc";
        this.MainTc.SelectedIndex = 0;
        this.MainTc.Size = new Size(492, 320);
        this.MainTc.TabIndex = 11;
        this.MainTc.SelectedIndexChanged += this.MainTc_SelectedIndexChanged;
        this.GridTp.Controls.Add(this.MainGrid);
        this.GridTp.Controls.Add(this.QueryUc);
        this.GridTp.Location = new Point(4, 21);
        this.GridTp.Name = "GridTp";
        this.GridTp.Padding = new Padding(3);
        this.GridTp.Size = new Size(484, 295);
        this.GridTp.TabIndex = 0;
        this.GridTp.Text = "班级列表";
        this.GridTp.UseVisualStyleBackColor = true;
        this.TreeTp.Controls.Add(this.MainTv);
        this.TreeTp.Controls.Add(this.toolStrip3);
        this.TreeTp.Location = new Point(4, 21);
        this.TreeTp.Name = "TreeTp";
        this.TreeTp.Padding = new Padding(3);
        this.TreeTp.Size = new Size(484, 295);
        this.TreeTp.TabIndex = 1;
        this.TreeTp.Text = "班级节点树";
        this.TreeTp.UseVisualStyleBackColor = true;
        this.MainTv.Dock = DockStyle.Fill;
        this.MainTv.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
        this.MainTv.HideSelection = false;
        this.MainTv.ItemHeight = 20;
        this.MainTv.Location = new Point(3, 28);
        this.MainTv.Name = "MainTv";
        this.MainTv.Size = new Size(478, 264);
        this.MainTv.TabIndex = 6;
        this.MainTv.AfterSelect += this.MainTv_AfterSelect;
        this.MainTv.DoubleClick += this.MainTv_DoubleClick;
        this.toolStrip3.Items.AddRange(new ToolStripItem[]
        {
            this.TreeExpandTx,
            this.TreeCollapseTs
        });
        this.toolStrip3.Location = new Point(3, 3);
        this.toolStrip3.Name = "toolStrip3";
        this.toolStrip3.Size = new Size(478, 25);
        this.toolStrip3.TabIndex = 5;
        this.toolStrip3.Text = "toolStrip3";
        this.TreeExpandTx.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.TreeExpandTx.ImageTransparentColor = Color.Magenta;
        this.TreeExpandTx.Name = "TreeExpandTx";
        this.TreeExpandTx.Size = new Size(35, 22);
        this.TreeExpandTx.Text = "展开";
        this.TreeExpandTx.Click += this.TreeExpandTx_Click;
        this.TreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.TreeCollapseTs.ImageTransparentColor = Color.Magenta;
        this.TreeCollapseTs.Name = "TreeCollapseTs";
        this.TreeCollapseTs.Size = new Size(35, 22);
        this.TreeCollapseTs.Text = "折叠";
        this.TreeCollapseTs.Click += this.TreeCollapseTs_Click;
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(492, 373);
        base.Controls.Add(this.MainTc);
        base.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(500, 400);
        base.Name = "SquadSingleSltFm";
        this.Text = "选择班级";
        base.FormClosing += this.SquadSingleSltFm_FormClosing;
        base.Load += this.SquadSingleSltFm_Load;
        ((ISupportInitialize)this.MainGrid).EndInit();
        this.panel1.ResumeLayout(false);
        this.MainTc.ResumeLayout(false);
        this.GridTp.ResumeLayout(false);
        this.TreeTp.ResumeLayout(false);
        this.TreeTp.PerformLayout();
        this.toolStrip3.ResumeLayout(false);
        this.toolStrip3.PerformLayout();
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Used only as a FirstOrDefault predicate in Load, under the check that the preselected squad
    /// is not null, so GetSelectedSquad is never null here.
    /// </summary>
    private bool IsSelectedSquad(EnVCSquad squad)
    {
        return squad.AutoId == this.GetSelectedSquad().AutoId;
    }

    private bool IsSelectedSquadNode(TreeNode node)
    {
        // Group nodes have no Tag and never match.
        if (node.Tag != null)
        {
            // CreateTreeNode stores only EnVCSquad objects in Tag, so the as-cast yields a squad
            // for every node that has a Tag.
            return (node.Tag as EnVCSquad).AutoId == this.GetSelectedSquad().AutoId;
        }
        return false;
    }
}
