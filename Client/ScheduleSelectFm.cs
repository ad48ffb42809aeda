/*
 * Shows the schedule list as a tree in a modal picker and hands back the chosen root entity. On
 * Load the tree is built from the solution engine's schedule-list tree: group nodes carry no Tag,
 * member leaves carry an EntityIdf in Tag, and only a leaf selection enables OK. When the dialog
 * closes with OK, the selected EntityIdf is resolved through the data provider and stored for
 * GetRootEntity. The search box, its Enter key and F3 walk the tree in pre-order through
 * GetNextNode, matching case-insensitively or through HzPyConvert.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

internal class ScheduleSelectFm : Form
{

  public ScheduleSelectFm()
  {
    InitializeComponent();
  }
  /// <summary>
  /// Returns null unless the dialog closed with OK on a leaf node, so read it after ShowDialog
  /// returns.
  /// </summary>
  public IRootEntity GetRootEntity()
  {
    return selectedEntity;
  }
  private void SetRootEntity(IRootEntity entity)
  {
    selectedEntity = entity;
  }
  private void ScheduleSelectFm_Load(object sender, EventArgs e)
  {
    // At load the first selected node is a group node without Tag, or there is none, so
    // UpdateOkButton leaves OK disabled.
    LoadScheduleTree();
    UpdateOkButton();
    new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
  }
  private void LoadScheduleTree()
  {
    ScheduleListTreeView.Nodes.Clear();
    // With no solution engine the tree stays empty and OK can never be enabled.
    if (CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine != null)
    {
      // Only the children of the returned root are shown; the root node itself is not added.
      CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityTreeNode = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForScheduleList();
      foreach (CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode eNode in entityTreeNode.Nodes)
      {
        ScheduleListTreeView.Nodes.Add(BuildTreeNode(eNode));
      }
      if (ScheduleListTreeView.Nodes.Count > 0)
      {
        ScheduleListTreeView.ExpandAll();
        ScheduleListTreeView.SelectedNode = ScheduleListTreeView.Nodes[0];
      }
    }
  }
  /// <summary>
  /// Recursive: child groups are added before the member leaves, so within a group sub-groups come
  /// first. Only member leaves get a Tag.
  /// </summary>
  private TreeNode BuildTreeNode(CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode entityNode)
  {
    TreeNode treeNode = new TreeNode();
    treeNode.Text = entityNode.Name;
    if (entityNode.Nodes != null && entityNode.Nodes.Count > 0)
    {
      foreach (CalnoVia.MINEREX5.SolutionEngine.EntityTreeNode cNode in entityNode.Nodes)
      {
        treeNode.Nodes.Add(BuildTreeNode(cNode));
      }
    }
    if (entityNode.MemberList != null && entityNode.MemberList.Count > 0)
    {
      foreach (CalnoVia.MINEREX.Model.EntityIdf eIdf in entityNode.MemberList)
      {
        TreeNode sNode = new TreeNode();
        sNode.Text = eIdf.Name;
        sNode.Tag = eIdf;
        treeNode.Nodes.Add(sNode);
      }
    }
    return treeNode;
  }
  private void UpdateOkButton()
  {
    CalnoVia.MINEREX.Model.EntityIdf eedf = null;

    if (ScheduleListTreeView.SelectedNode != null)
    {
      eedf = ScheduleListTreeView.SelectedNode.Tag as CalnoVia.MINEREX.Model.EntityIdf;
    }

    // A Tag that is missing or not an EntityIdf (any group node) keeps OK disabled.
    OkBtn.Enabled = (eedf != null);
  }
  private void ScheduleListTreeView_AfterSelect(object sender, TreeViewEventArgs e)
  {
    UpdateOkButton();
  }
  private void ScheduleListTreeView_DoubleClick(object sender, EventArgs e)
  {
    TorsaRen.Extend.ExControl.ControlClick(OkBtn);
  }
  private void TreeExpandTx_Click(object sender, EventArgs e)
  {
    ScheduleListTreeView.ExpandAll();
  }
  private void TreeCollapseTs_Click(object sender, EventArgs e)
  {
    ScheduleListTreeView.CollapseAll();
  }
  private void ScheduleSelectFm_FormClosing(object sender, FormClosingEventArgs e)
  {
    // Only the OK path sets the result. Cancel or the close box leaves selectedEntity unchanged.
    if (DialogResult == DialogResult.OK)
    {
      CalnoVia.MINEREX.Model.EntityIdf eedf = null;

      if (ScheduleListTreeView.SelectedNode != null)
      {
        eedf = ScheduleListTreeView.SelectedNode.Tag as CalnoVia.MINEREX.Model.EntityIdf;
      }

      if (eedf != null)
        SetRootEntity(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().GetEntity(eedf));
    }
  }
  /// <summary>
  /// The search starts at the selected node itself, so typing further letters keeps the selection
  /// while it still matches. For example, with "Alpha" selected, "al" stays on Alpha and "alx"
  /// walks forward. Group nodes can match as well as leaves. Empty or blank text does nothing.
  /// </summary>
  private void FindItemTb_TextChanged(object sender, EventArgs e)
  {
    string text = FindItemTb.Text.Trim();
    if (!string.IsNullOrEmpty(text))
    {
      text = text.ToLower();
      TreeNode startNode = ScheduleListTreeView.SelectedNode;
      if (startNode == null)
        startNode = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];

      if (startNode != null)
      {
        while (startNode != null)
        {
          string str2 = startNode.Text;
          if (str2.ToLower().Contains(text) || (CalnoVia.MINEREX.BizLogic.VCClientAppCommon.HzPyConvert != null && CalnoVia.MINEREX.BizLogic.VCClientAppCommon.HzPyConvert.IsKnowTheHz(str2, text, 1)))
          {
            ScheduleListTreeView.SelectedNode = startNode;
            return;
          }
          startNode = GetNextNode(startNode);
        }
        // With no match from the start node to the end, the first root node is selected. Nodes
        // before the start node are not searched.
        TreeNode node = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];
        ScheduleListTreeView.SelectedNode = node;
      }
    }
  }
  /// <summary>
  /// Pre-order successor: the first child, else the next sibling, else the next sibling of the
  /// nearest ancestor that has one. Returns null after the last node. For the tree A{A1,A2},B the
  /// order is A, A1, A2, B, null. Collapsed children are still visited.
  /// </summary>
  private TreeNode GetNextNode(TreeNode current)
  {
    TreeNode node;
    if ((current.Nodes != null) && (current.Nodes.Count > 0))
    {
      node = current.Nodes[0];
    }
    else if (current.NextNode != null)
    {
      node = current.NextNode;
    }
    else
    {
      for (current = current.Parent; current != null; current = current.Parent)
      {
        if (current.NextNode != null)
        {
          return current.NextNode;
        }
      }
      node = null;
    }
    return node;
  }
  /// <summary>
  /// Moves one node forward, wrapping to the first root after the last node, then reruns the search
  /// from there so the current match is skipped.
  /// </summary>
  private void FindItemNextTs_Click(object sender, EventArgs e)
  {
    TreeNode selectedNode = ScheduleListTreeView.SelectedNode;
    if (selectedNode != null)
    {
      selectedNode = GetNextNode(selectedNode);
    }
    if (selectedNode == null)
    {
      selectedNode = (ScheduleListTreeView.Nodes.Count == 0) ? null : ScheduleListTreeView.Nodes[0];
    }
    if (selectedNode != null)
    {
      ScheduleListTreeView.SelectedNode = selectedNode;
      // Null arguments are fine because the text handler reads only FindItemTb.
      FindItemTb_TextChanged(null, null);
    }
  }
  /// <summary>
  /// KeyPreview is set in InitializeComponent, so F3 reaches the form even while the tree or the
  /// search box has focus.
  /// </summary>
  private void ScheduleSelectFm_KeyDown(object sender, KeyEventArgs e)
  {
    if (e.KeyCode == Keys.F3)
    {
      FindItemNextTs_Click(null, null);
    }
  }
  private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
  {
    if (e.KeyCode == Keys.Return)
    {
      FindItemNextTs_Click(null, null);
    }
  }
  /// <summary>
  /// With OwnerDrawText, only a node in the Selected state is painted by hand (white on dark blue).
  /// All other nodes fall back to default drawing.
  /// </summary>
  private void ScheduleListTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
  {
    e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Node.Bounds);
    if (e.State == TreeNodeStates.Selected)
    {
      e.Graphics.FillRectangle(System.Drawing.Brushes.DarkBlue, e.Node.Bounds);
      e.Graphics.DrawString(e.Node.Text, ScheduleListTreeView.Font, System.Drawing.Brushes.White, e.Bounds);
    }
    else
    {
      e.DrawDefault = true;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region 代码

  private System.ComponentModel.IContainer components;

  private TreeView ScheduleListTreeView;

  private System.Windows.Forms.Panel panel1;

  protected System.Windows.Forms.Button CancelBtn;

  protected System.Windows.Forms.Button OkBtn;

  private System.Windows.Forms.ToolStrip TreeTs;

  private System.Windows.Forms.ToolStripButton TreeExpandTx;

  private System.Windows.Forms.ToolStripButton TreeCollapseTs;

  private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

  private System.Windows.Forms.ToolStripLabel toolStripLabel2;

  private System.Windows.Forms.ToolStripTextBox FindItemTb;

  private System.Windows.Forms.ToolStripButton FindItemNextTs;

  /// <summary>
  /// Written only by SetRootEntity from the OK close path.
  /// </summary>
  private IRootEntity selectedEntity;
  /// <summary>
  /// The tree fills the space between the toolstrip at the top and the button panel at the bottom.
  /// OK and Cancel carry a DialogResult, which closes the form when shown modally.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleSelectFm));
    this.ScheduleListTreeView = new System.Windows.Forms.TreeView();
    this.panel1 = new System.Windows.Forms.Panel();
    this.CancelBtn = new System.Windows.Forms.Button();
    this.OkBtn = new System.Windows.Forms.Button();
    this.TreeTs = new System.Windows.Forms.ToolStrip();
    this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
    this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
    this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
    this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
    this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
    this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
    this.panel1.SuspendLayout();
    this.TreeTs.SuspendLayout();
    this.SuspendLayout();
    // 
    // ScheduleListTreeView
    // 
    this.ScheduleListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ScheduleListTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
    this.ScheduleListTreeView.Font = new System.Drawing.Font(StringTable.StringTable.Get(1776), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
    this.ScheduleListTreeView.HideSelection = false;
    this.ScheduleListTreeView.ItemHeight = 20;
    this.ScheduleListTreeView.Location = new System.Drawing.Point(0, 25);
    this.ScheduleListTreeView.Name = StringTable.StringTable.Get(28388);
    this.ScheduleListTreeView.Size = new System.Drawing.Size(362, 262);
    this.ScheduleListTreeView.TabIndex = 6;
    this.ScheduleListTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.ScheduleListTreeView_DrawNode);
    this.ScheduleListTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ScheduleListTreeView_AfterSelect);
    this.ScheduleListTreeView.DoubleClick += new System.EventHandler(this.ScheduleListTreeView_DoubleClick);
    // 
    // panel1
    // 
    this.panel1.Controls.Add(this.CancelBtn);
    this.panel1.Controls.Add(this.OkBtn);
    this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel1.Location = new System.Drawing.Point(0, 287);
    this.panel1.Name = StringTable.StringTable.Get(296);
    this.panel1.Size = new System.Drawing.Size(362, 53);
    this.panel1.TabIndex = 11;
    // 
    // CancelBtn
    // 
    this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.CancelBtn.Location = new System.Drawing.Point(264, 18);
    this.CancelBtn.Name = StringTable.StringTable.Get(1730);
    this.CancelBtn.Size = new System.Drawing.Size(66, 23);
    this.CancelBtn.TabIndex = 4;
    this.CancelBtn.Text = StringTable.StringTable.Get(1752);
    this.CancelBtn.UseVisualStyleBackColor = true;
    // 
    // OkBtn
    // 
    this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.OkBtn.Location = new System.Drawing.Point(192, 18);
    this.OkBtn.Name = StringTable.StringTable.Get(3088);
    this.OkBtn.Size = new System.Drawing.Size(66, 23);
    this.OkBtn.TabIndex = 3;
    this.OkBtn.Text = StringTable.StringTable.Get(3102);
    this.OkBtn.UseVisualStyleBackColor = true;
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
    this.TreeTs.Location = new System.Drawing.Point(0, 0);
    this.TreeTs.Name = StringTable.StringTable.Get(17048);
    this.TreeTs.Size = new System.Drawing.Size(362, 25);
    this.TreeTs.TabIndex = 87;
    this.TreeTs.Text = StringTable.StringTable.Get(1288);
    // 
    // TreeExpandTx
    // 
    this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.TreeExpandTx.Name = StringTable.StringTable.Get(11956);
    this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
    this.TreeExpandTx.Text = StringTable.StringTable.Get(7060);
    this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
    // 
    // TreeCollapseTs
    // 
    this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.TreeCollapseTs.Name = StringTable.StringTable.Get(11984);
    this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
    this.TreeCollapseTs.Text = StringTable.StringTable.Get(7080);
    this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
    // 
    // toolStripSeparator1
    // 
    this.toolStripSeparator1.Name = StringTable.StringTable.Get(464);
    this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
    // 
    // toolStripLabel2
    // 
    this.toolStripLabel2.Name = StringTable.StringTable.Get(17064);
    this.toolStripLabel2.Size = new System.Drawing.Size(41, 22);
    this.toolStripLabel2.Text = StringTable.StringTable.Get(17098);
    // 
    // FindItemTb
    // 
    this.FindItemTb.Name = StringTable.StringTable.Get(17108);
    this.FindItemTb.Size = new System.Drawing.Size(100, 25);
    this.FindItemTb.ToolTipText = StringTable.StringTable.Get(17132);
    this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
    this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
    // 
    // FindItemNextTs
    // 
    this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
    this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
    this.FindItemNextTs.Name = StringTable.StringTable.Get(17160);
    this.FindItemNextTs.Size = new System.Drawing.Size(23, 22);
    this.FindItemNextTs.Text = StringTable.StringTable.Get(17192);
    this.FindItemNextTs.ToolTipText = StringTable.StringTable.Get(17200);
    this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
    // 
    // ScheduleSelectFm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(362, 340);
    this.Controls.Add(this.ScheduleListTreeView);
    this.Controls.Add(this.TreeTs);
    this.Controls.Add(this.panel1);
    this.KeyPreview = true;
    this.MinimizeBox = false;
    this.MinimumSize = new System.Drawing.Size(274, 320);
    this.Name = "ScheduleSelectFm";
    this.Text = StringTable.StringTable.Get(28432);
    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScheduleSelectFm_FormClosing);
    this.Load += new System.EventHandler(this.ScheduleSelectFm_Load);
    this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScheduleSelectFm_KeyDown);
    this.panel1.ResumeLayout(false);
    this.TreeTs.ResumeLayout(false);
    this.TreeTs.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();

  }
  #endregion
}
