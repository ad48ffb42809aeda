/*
 * Presents a checkbox tree of entities, and their members, built by the solution engine, so the
 * user can pick members to export to an Excel sheet. Loading walks the engine's export tree into
 * TreeView nodes, and only member nodes carry an EntityIdf in their Tag. Checking a node pushes
 * its state down to every descendant and recomputes ancestors. A text search walks nodes in
 * pre-order from the current selection. Exporting walks the same pre-order, collects checked
 * members into runs grouped by parent text, optionally dropping repeated entity ids, then asks for
 * a save file name.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen.Action;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.ClientUI.Export
{
	public class ExportToExcelFm : Form
	{
		private IContainer icontainer;

		private Button ExportBtn;

		private TreeView MainTv;

		private Panel panel2;

		private ToolStrip TreeTs;

		private ToolStripButton TreeExpandTx;

		private ToolStripButton TreeCollapseTs;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripLabel toolStripLabel2;

		private ToolStripTextBox FindItemTb;

		private ToolStripButton FindItemNextTs;

		/// <summary>
		/// When checked, the export keeps repeated entity ids instead of dropping them.
		/// </summary>
		private CheckBox checkBox1;

		public ExportToExcelFm()
		{
			InitializeComponent();
		}

		private void ExportToExcelFm_Load(object sender, EventArgs e)
		{
			MainTv.Nodes.Clear();
			// Without a solution engine the tree stays empty.
			if (VC4WinFmApp.SolutionEngine == null)
			{
				InitializeView();
				new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
				return;
			}
			LoadEntityTree();
			InitializeView();
			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
		}

		private void LoadEntityTree()
		{
			EntityTreeNode entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForExport();
			foreach (EntityTreeNode node in entityTreeNode.Nodes)
			{
				MainTv.Nodes.Add(CreateTreeNode(node));
			}
			MainTv.CollapseAll();
			if (MainTv.Nodes != null && MainTv.Nodes.Count > 0)
			{
				MainTv.SelectedNode = MainTv.Nodes[0];
			}
		}

		/// <summary>
		/// Builds child entity nodes first, then member nodes after them. Only member nodes get a
		/// Tag, which is what the export uses to tell members from grouping nodes.
		/// </summary>
		private System.Windows.Forms.TreeNode CreateTreeNode(EntityTreeNode entityNode)
		{
			System.Windows.Forms.TreeNode treeNode = new System.Windows.Forms.TreeNode
			{
				Text = entityNode.Name
			};
			if (entityNode.Nodes != null && entityNode.Nodes.Count > 0)
			{
				foreach (EntityTreeNode node in entityNode.Nodes)
				{
					treeNode.Nodes.Add(CreateTreeNode(node));
				}
			}
			if (entityNode.MemberList != null && entityNode.MemberList.Count > 0)
			{
				foreach (EntityIdf member in entityNode.MemberList)
				{
					System.Windows.Forms.TreeNode memberNode = new System.Windows.Forms.TreeNode
					{
						Text = member.Name,
						Tag = member
					};
					treeNode.Nodes.Add(memberNode);
				}
			}
			return treeNode;
		}

		private void ExportToExcelFm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3)
			{
				FindItemNextTs_Click(null, null);
			}
		}

		private void InitializeView()
		{
		}

		/// <summary>
		/// The tree uses OwnerDrawText. A state equal to exactly Selected is painted as white text
		/// on dark blue. Any other state, including Selected combined with other flags, falls back
		/// to default drawing.
		/// </summary>
		private void MainTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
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

		private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Setting Checked from code raises AfterCheck with action Unknown. Returning here
			// keeps the cascades below from re-entering this handler for every node they change.
			if (e.Action <= TreeViewAction.Unknown)
			{
				return;
			}
			lock (this)
			{
				MainTv.SelectedNode = e.Node;
				if (e.Node.Nodes.Count > 0)
				{
					CheckChildNodes(e.Node);
				}
				UpdateParentCheck(e.Node);
			}
		}

		private void CheckChildNodes(System.Windows.Forms.TreeNode parentNode)
		{
			foreach (System.Windows.Forms.TreeNode childNode in parentNode.Nodes)
			{
				childNode.Checked = parentNode.Checked;
				if (childNode.Nodes.Count > 0)
				{
					CheckChildNodes(childNode);
				}
			}
		}

		/// <summary>
		/// A parent becomes checked only when all of its children are checked. For example, with 2
		/// of 3 children checked the parent is unchecked. The result then propagates up to the
		/// root.
		/// </summary>
		private void UpdateParentCheck(System.Windows.Forms.TreeNode node)
		{
			if (node.Parent == null)
			{
				return;
			}
			int checkedCount = 0;
			foreach (System.Windows.Forms.TreeNode sibling in node.Parent.Nodes)
			{
				if (sibling.Checked)
				{
					checkedCount++;
				}
			}
			node.Parent.Checked = node.Parent.Nodes.Count == checkedCount;
			UpdateParentCheck(node.Parent);
		}

		private void TreeExpandTx_Click(object sender, EventArgs e)
		{
			MainTv.ExpandAll();
		}

		private void TreeCollapseTs_Click(object sender, EventArgs e)
		{
			MainTv.CollapseAll();
		}

		/// <summary>
		/// Matching starts at the selected node itself, so typing more characters keeps a node that
		/// still matches. A match is a case-insensitive substring or a hit from HzPyConvert when it
		/// is present.
		/// </summary>
		private void FindItemTb_TextChanged(object sender, EventArgs e)
		{
			string text = FindItemTb.Text.Trim();
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			text = text.ToLower();
			System.Windows.Forms.TreeNode treeNode = MainTv.SelectedNode;
			if (treeNode == null)
			{
				treeNode = ((MainTv.Nodes.Count == 0) ? null : MainTv.Nodes[0]);
			}
			if (treeNode == null)
			{
				return;
			}
			while (true)
			{
				string nodeText = treeNode.Text;
				if (nodeText.ToLower().Contains(text) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(nodeText, text, 1)))
				{
					break;
				}
				// On reaching the end of the tree with no match, the first root is selected and
				// the search stops without wrapping.
				treeNode = GetNextNode(treeNode);
				if (treeNode == null)
				{
					treeNode = ((MainTv.Nodes.Count == 0) ? null : MainTv.Nodes[0]);
					MainTv.SelectedNode = treeNode;
					return;
				}
			}
			MainTv.SelectedNode = treeNode;
		}

		/// <summary>
		/// Returns the pre-order successor: first child, else next sibling, else the nearest
		/// ancestor's next sibling. Returns null after the last node.
		/// </summary>
		private System.Windows.Forms.TreeNode GetNextNode(System.Windows.Forms.TreeNode node)
		{
			if (node.Nodes != null && node.Nodes.Count > 0)
			{
				return node.Nodes[0];
			}
			if (node.NextNode != null)
			{
				return node.NextNode;
			}
			node = node.Parent;
			while (node != null)
			{
				if (node.NextNode != null)
				{
					return node.NextNode;
				}
				node = node.Parent;
			}
			return null;
		}

		/// <summary>
		/// Steps one node past the selection before searching, so the current match is skipped. At
		/// the end of the tree it restarts from the first root.
		/// </summary>
		private void FindItemNextTs_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode treeNode = MainTv.SelectedNode;
			if (treeNode != null)
			{
				treeNode = GetNextNode(treeNode);
			}
			if (treeNode == null)
			{
				treeNode = ((MainTv.Nodes.Count == 0) ? null : MainTv.Nodes[0]);
			}
			if (treeNode != null)
			{
				MainTv.SelectedNode = treeNode;
				FindItemTb_TextChanged(null, null);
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
		/// Yields nodes in the same pre-order that GetNextNode walks, parents before their
		/// children.
		/// </summary>
		private IEnumerable<System.Windows.Forms.TreeNode> EnumerateNodes(TreeNodeCollection nodes)
		{
			foreach (System.Windows.Forms.TreeNode item in nodes)
			{
				yield return item;
				if (item.Nodes == null || item.Nodes.Count <= 0)
				{
					continue;
				}
				foreach (System.Windows.Forms.TreeNode child in EnumerateNodes(item.Nodes))
				{
					yield return child;
				}
			}
		}


		private void ExportBtn_Click(object sender, EventArgs e)
		{
            // A null set means no duplicate filtering. Otherwise the first checked occurrence of
            // each EntityId wins.
            TorsaRen.Extend.RBTreeSet20<long> exportedIds = checkBox1.Checked ? null : new TorsaRen.Extend.RBTreeSet20<long>();

            List<TorsaRen.Extend.Values<string, IList<EntityIdf>>> groups = new List<TorsaRen.Extend.Values<string, IList<EntityIdf>>>();
            TorsaRen.Extend.Values<string, IList<EntityIdf>> group = null;
            System.Windows.Forms.TreeNode parentNode;
            string groupName;
            foreach (System.Windows.Forms.TreeNode item in EnumerateNodes(MainTv.Nodes))
            {
                if (item.Tag == null || !item.Checked || !(item.Tag is EntityIdf) || (exportedIds != null && exportedIds.Contains((item.Tag as EntityIdf).EntityId)))
                {
                    continue;
                }
                if (exportedIds != null)
                {
                    exportedIds.Add((item.Tag as EntityIdf).EntityId);
                }
                parentNode = item.Parent;
                groupName = ((parentNode != null) ? parentNode.Text : null);
                // Groups are runs of consecutive members that share parent text. If parents A, B,
                // A appear in that order, three groups are made, not two.
                if (group == null || group.V0 != groupName)
                {
                    group = new TorsaRen.Extend.Values<string, IList<EntityIdf>>
                    {
                        V0 = groupName,
                        V1 = new List<EntityIdf>()
                    };
                    groups.Add(group);
                }
                group.V1.Add(item.Tag as EntityIdf);
            }
            if (groups.Count == 0)
            {
                // Shown when no checked member survives the filters.
                TorsaRen.Extend.ExUI.ShowInfo("错误，无可导出项");
                return;
            }
            string fileName = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(fileName))
            {
                // A null or empty name is left as is. Concatenating null below yields just the
                // suffix.
                fileName = fileName.Replace('.', '_');
            }
            string saveFileName = TorsaRen.Extend.ExFileDialog.GetSaveFileName("Excel工作表文件|*.xls", fileName + "导出表", VC4WinFmApp.Path_ScheduleOutput);
		}

        /// <summary>
        /// Disposes the components container only when called from Dispose rather than from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && icontainer != null)
            {
                icontainer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel2 is docked Top and MainTv fills the rest. Controls are added Fill first, so
        /// docking lays out panel2 and TreeTs above the tree.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalnoVia.MINEREX4.ClientUI.Export.ExportToExcelFm));
            this.ExportBtn = new System.Windows.Forms.Button();
            this.MainTv = new System.Windows.Forms.TreeView();
            this.TreeTs = new System.Windows.Forms.ToolStrip();
            this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
            this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.TreeTs.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExportBtn
            // 
            this.ExportBtn.Location = new System.Drawing.Point(340, 12);
            this.ExportBtn.Name = "ExportBtn";
            this.ExportBtn.Size = new System.Drawing.Size(113, 23);
            this.ExportBtn.TabIndex = 86;
            this.ExportBtn.Text = "导出Excel表格";
            this.ExportBtn.UseVisualStyleBackColor = true;
            this.ExportBtn.Click += new System.EventHandler(this.ExportBtn_Click);
            // 
            // MainTv
            // 
            this.MainTv.CheckBoxes = true;
            this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MainTv.Font = new System.Drawing.Font("新宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainTv.HideSelection = false;
            this.MainTv.ItemHeight = 20;
            this.MainTv.Location = new System.Drawing.Point(0, 75);
            this.MainTv.Name = "MainTv";
            this.MainTv.Size = new System.Drawing.Size(592, 298);
            this.MainTv.TabIndex = 74;
            this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.MainTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.MainTv_DrawNode);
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
            this.TreeTs.Location = new System.Drawing.Point(0, 50);
            this.TreeTs.Name = "TreeTs";
            this.TreeTs.Size = new System.Drawing.Size(592, 25);
            this.TreeTs.TabIndex = 87;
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
            this.TreeCollapseTs.Text = "收起";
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
            this.toolStripLabel2.Text = "查找:";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new System.Drawing.Size(100, 25);
            this.FindItemTb.ToolTipText = "查找";
            this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new System.Drawing.Size(23, 22);
            this.FindItemNextTs.Text = "▼";
            this.FindItemNextTs.ToolTipText = "下一个";
            this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBox1);
            this.panel2.Controls.Add(this.ExportBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(592, 50);
            this.panel2.TabIndex = 81;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(67, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(96, 16);
            this.checkBox1.TabIndex = 87;
            this.checkBox1.Text = "不导出数字区";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ExportToExcelFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this.MainTv);
            this.Controls.Add(this.TreeTs);
            this.Controls.Add(this.panel2);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "ExportToExcelFm";
            this.Text = "导出Excel表格工具";
            this.Load += new System.EventHandler(this.ExportToExcelFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportToExcelFm_KeyDown);
            this.TreeTs.ResumeLayout(false);
            this.TreeTs.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
