/*
 * A form that shows a tree of entities on the left and a SchedulePanel on the right. TreeType
 * picks which tree is built when the form loads. Selecting a node passes its entity to
 * VC4WinFmApp.OpenScheduleFm. LoadPanleData then takes the same kind of RefScheduleArgs and pushes
 * the entity, plus any lesson or time to focus, into the panel. The text box, the search button
 * and the Enter key search the tree in pre-order. The solution engine's WriteHistory flag is
 * switched on when the form loads and off when it closes; on close the client module is also
 * synchronised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.Panel;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using Newtonsoft.Json.Linq;
using TorsaRen.Extend;
using TorsaRen.Pub;
using Timer = System.Windows.Forms.Timer;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	/// <summary>
	/// Focus and UI events that arrive through ISchedulePanel are passed straight on to
	/// schedulePanelMain.
	/// </summary>
	public class ScheduleView : System.Windows.Forms.Form, ISchedulePanel
	{
		// (get) Token: 0x0600038E RID: 910 RVA: 0x0000C768 File Offset: 0x0000A968
		public IRootEntity Entity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.schedulePanelMain.Entity;
			}
		}

		// (get) Token: 0x0600038F RID: 911 RVA: 0x000033AB File Offset: 0x000015AB
		public string EntityText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// InitializeComponent has already subscribed ScheduleView_Load, so on Load WriteHistory is
		/// set before the tree is built. TreeType is read only at Load, after subclass constructors
		/// have set it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScheduleView()
		{
			this.InitializeComponent();
			base.Load += new EventHandler(this.SquadScheduleView_Load);
			this.myTip = this.toolTip1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SquadScheduleView_Load(object sender, EventArgs e)
		{
			this.InitTreeSquad();
			// The null check guards only the history-button call; InitTreeSquad has already used
			// EditPanel.
			bool flag = this.schedulePanelMain.EditPanel != null;
			if (flag)
			{
				this.schedulePanelMain.EditPanel.SetShowHistoryBtn(true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitTreeSquad()
		{
			// The edit panel receives the tree type before any node exists or is selected.
			this.schedulePanelMain.EditPanel.TreeTypeEnum = this.TreeType;
			this.treeSquad.Nodes.Clear();
			// With no solution engine the tree stays empty and labeltype keeps its designer text.
			bool flag = VC4WinFmApp.SolutionEngine == null;
			if (!flag)
			{
				EntityTreeNode entityTreeNode = null;
				TreeTypeEnum treeType = this.TreeType;
				TreeTypeEnum treeTypeEnum = treeType;
				switch (treeTypeEnum)
				{
				case TreeTypeEnum.班级:
					this.labeltype.Text = "班级列表";
					entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
					break;
				case TreeTypeEnum.教师:
					this.labeltype.Text = "讲师列表";
					entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.Schedule, TeacherType.All);
					break;
				case TreeTypeEnum.教学场所:
					this.labeltype.Text = "教学场所列表";
					entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForClassroomList();
					break;
				// For 科目 no builder is called, entityTreeNode stays null, and the tree stays
				// empty.
				case TreeTypeEnum.科目:
					break;
				}
				bool flag2 = entityTreeNode == null;
				if (!flag2)
				{
					// The builder's root node itself is not shown; its children become the
					// top-level nodes.
					foreach (EntityTreeNode entityTreeNode2 in entityTreeNode.Nodes)
					{
						this.treeSquad.Nodes.Add(this.CreateNodesAndChildNodes(entityTreeNode2));
					}
					// For teachers, the members found directly under each top-level group are
					// gathered into one extra top-level node. Deeper levels are not scanned.
					bool flag3 = this.TreeType == TreeTypeEnum.教师;
					if (flag3)
					{
						TreeNodeCollection nodes = this.treeSquad.Nodes;
						List<EntityIdf> list = new List<EntityIdf>();
						foreach (object obj in nodes)
						{
							TreeNode treeNode = (TreeNode)obj;
							foreach (object obj2 in treeNode.Nodes)
							{
								TreeNode treeNode2 = (TreeNode)obj2;
								ScheduleView.EntityMatcher v = new ScheduleView.EntityMatcher();
								v.TargetEntity = treeNode2.Tag as EntityIdf;
								// A child is skipped when it has no EntityIdf tag, or when
								// TelriRio2.Any with MatchesEntityId reports a match in the list
								// collected so far. A teacher listed under two groups is therefore
								// expected to be added once.
								bool flag4 = v.TargetEntity != null && !TelriRio2.Any<EntityIdf>(list, new PKFunc<EntityIdf, bool>(v.MatchesEntityId));
								if (flag4)
								{
									list.Add(v.TargetEntity);
								}
							}
						}
						TreeNode treeNode3 = new TreeNode
						{
							Text = "用户列表"
						};
						List<EntityIdf> list2 = list;
						foreach (EntityIdf entityIdf2 in list2)
						{
							TreeNode treeNode4 = new TreeNode();
							treeNode4.Text = entityIdf2.Name;
							treeNode4.Tag = entityIdf2;
							treeNode3.Nodes.Add(treeNode4);
						}
						// Inserting at index 0 makes this list the first node, so it becomes the
						// initial selection.
						nodes.Insert(0, treeNode3);
					}
					bool flag5 = this.treeSquad.Nodes.Count > 0;
					if (flag5)
					{
						this.treeSquad.ExpandAll();
						// Setting SelectedNode raises AfterSelect, so the schedule for the first
						// node is opened as soon as the tree loads.
						this.treeSquad.SelectedNode = this.treeSquad.Nodes[0];
					}
				}
			}
		}

		/// <summary>
		/// Builds the node recursively. Child groups are added first, then one leaf per member.
		/// Only leaves carry an EntityIdf tag; group nodes have no tag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNode CreateNodesAndChildNodes(EntityTreeNode entityTreeNode)
		{
			TreeNode treeNode = new TreeNode();
			treeNode.Text = entityTreeNode.Name;
			bool flag = entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0;
			if (flag)
			{
				foreach (EntityTreeNode entityTreeNode2 in entityTreeNode.Nodes)
				{
					treeNode.Nodes.Add(this.CreateNodesAndChildNodes(entityTreeNode2));
				}
			}
			bool flag2 = entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0;
			if (flag2)
			{
				foreach (EntityIdf entityIdf in entityTreeNode.MemberList)
				{
					TreeNode treeNode2 = new TreeNode();
					treeNode2.Text = entityIdf.Name;
					treeNode2.Tag = entityIdf;
					treeNode.Nodes.Add(treeNode2);
				}
			}
			return treeNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TreeSquad_AfterSelect(object sender, TreeViewEventArgs e)
		{
			EntityIdf myTag = e.Node.Tag as EntityIdf;
			// Group nodes, and members whose EntityIdf has no value, yield a list holding a single
			// null entity.
			IRootEntity rootEntity = ((myTag != null) && myTag.HasValue) ? (myTag.GetEntity() as IRootEntity) : null;
			VC4WinFmApp.OpenScheduleFm(VC4WinFmApp.UIRoot, new RefScheduleArgs
			{
				Value = new List<IRootEntity>
				{
					rootEntity
				}
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LoadPanleData(object sender, RefScheduleArgs e)
		{
			// Only the first entity is used; a null or empty list clears the panel's entity.
			IRootEntity rootEntity = (e.Value != null && e.Value.Count != 0) ? e.Value.FirstOrDefault<IRootEntity>() : null;
			this.schedulePanelMain.Entity = rootEntity;
			EnVCLessonAct lessonAct = e.GetLessonAct();
			// default(VcTime) counts as "no time", so focusing happens only if an act or a real
			// time was supplied.
			bool flag = lessonAct != null || e.GetVcTime() != default(VcTime);
			if (flag)
			{
				this.FocusedCellEventHandler(this, new FocusedCellEventArgs
				{
					FocuseToAct = e.GetLessonAct(),
					FocuseToTime = e.GetVcTime()
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
		{
			this.schedulePanelMain.FocusedCellEventHandler(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UIEventHandler(object sender, UIEventArgs e)
		{
			bool Value = e.Kind == UIEventKind.ScheduleIsModifiedChanged;
			this.schedulePanelMain.UIEventHandler(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RebuildScheduleAndLoadData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReLoadScheduleData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScheduleView_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Paired with ScheduleView_Load, this keeps history writing on only while this form is
			// open.
			VC4WinFmApp.SolutionEngine.scheduleMngImpl.WriteHistory = false;
			VC4WinFmApp.TrySynchronizationClientModule();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void treeSquad_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			Rectangle bounds = e.Node.Bounds;
			// Widening by 2 px makes the white fill cover the edge left by a previous highlight.
			bounds.Width += 2;
			e.Graphics.FillRectangle(Brushes.White, bounds);
			// TreeNodeStates is a flags value compared with ==. A state that combines Selected
			// with another flag, such as Focused, takes the default-drawing branch.
			bool flag = e.State == TreeNodeStates.Selected;
			if (flag)
			{
				e.Graphics.FillRectangle(Brushes.DarkBlue, bounds);
				e.Graphics.DrawString(e.Node.Text, this.treeSquad.Font, Brushes.White, e.Bounds);
			}
			else
			{
				e.DrawDefault = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScheduleView_Load(object sender, EventArgs e)
		{
			VC4WinFmApp.SolutionEngine.scheduleMngImpl.WriteHistory = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtName_TextChanged(object sender, EventArgs e)
		{
			// Blank or whitespace-only text does nothing. Otherwise the search starts at the
			// selected node (or the first root) and includes that node itself.
			string searchText = this.txtName.Text.Trim();
			bool flag = !string.IsNullOrEmpty(searchText);
			if (flag)
			{
				searchText = searchText.ToLower();
				TreeNode selectedNode = this.treeSquad.SelectedNode;
				if (selectedNode == null)
				{
					TreeNodeCollection firstNodes = this.treeSquad.Nodes;
					selectedNode = ((firstNodes.Count != 0) ? firstNodes[0] : null);
				}
				bool flag2 = selectedNode != null;
				if (flag2)
				{
					TreeNode treeNode;
					while (selectedNode != null)
					{
						string nodeText = selectedNode.Text;
						// A node matches if its text contains the search text, ignoring case, or
						// if HzPyConvert.IsKnowTheHz accepts it when a converter is present.
						bool flag3 = nodeText.ToLower().Contains(searchText) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(nodeText, searchText, 1));
						if (flag3)
						{
							this.treeSquad.SelectedNode = selectedNode;
							return;
						}
						selectedNode = this.NextNode(selectedNode);
					}
					// The search does not wrap back to nodes before the starting point. With no
					// match up to the end of the tree, the first root is selected.
					TreeNodeCollection nodes = this.treeSquad.Nodes;
					treeNode = ((nodes.Count != 0) ? nodes[0] : null);
					this.treeSquad.SelectedNode = treeNode;
				}
			}
		}

		/// <summary>
		/// Returns the pre-order successor: the first child, else the next sibling, else the next
		/// sibling of the nearest ancestor that has one, else null. In a tree A{A1,A2}, B: A gives
		/// A1, A1 gives A2, A2 gives B, and B gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNode NextNode(TreeNode treeNode)
		{
			TreeNode next;
			bool flag = treeNode.Nodes != null && treeNode.Nodes.Count > 0;
			if (flag)
			{
				next = treeNode.Nodes[0];
			}
			else
			{
				bool flag2 = treeNode.NextNode != null;
				if (flag2)
				{
					next = treeNode.NextNode;
				}
				else
				{
					treeNode = treeNode.Parent;
					while (treeNode != null)
					{
						bool flag3 = treeNode.NextNode != null;
						if (flag3)
						{
							return treeNode.NextNode;
						}
						treeNode = treeNode.Parent;
					}
					next = null;
				}
			}
			return next;
		}

		/// <summary>
		/// Moves one step past the current selection, wrapping to the first root at the end, then
		/// reruns the search from there. Repeated clicks therefore find the next match. With an
		/// empty search box the click only advances the selection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnSeach_Click(object sender, EventArgs e)
		{
			TreeNode treeNode = this.treeSquad.SelectedNode;
			bool flag = treeNode != null;
			if (flag)
			{
				treeNode = this.NextNode(treeNode);
			}
			bool flag2 = treeNode == null;
			if (flag2)
			{
				TreeNodeCollection nodes = this.treeSquad.Nodes;
				treeNode = ((nodes.Count != 0) ? nodes[0] : null);
			}
			bool flag3 = treeNode != null;
			if (flag3)
			{
				this.treeSquad.SelectedNode = treeNode;
				// The handler ignores its arguments, so passing nulls is enough.
				this.txtName_TextChanged(null, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtName_KeyDown(object sender, KeyEventArgs e)
		{
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				this.btnSeach_Click(null, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ts展开_Click(object sender, EventArgs e)
		{
			this.treeSquad.ExpandAll();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ts折叠_Click(object sender, EventArgs e)
		{
			this.treeSquad.CollapseAll();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				// components owns toolTip1, so disposing it also releases the tooltip.
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the left panel (type label, search bar with expand and collapse labels, tree) and
		/// the right panel (top label, schedule panel). It also wires all the event handlers except
		/// SquadScheduleView_Load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.treeSquad = new TreeViewEnhanced();
			this.toolTip1 = new ToolTip(this.components);
			this.labeltop = new Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new ToolStrip();
			this.ts展开 = new ToolStripLabel();
			this.ts折叠 = new ToolStripLabel();
			this.btnSeach = new Button();
			this.txtName = new TextBox();
			this.labeltype = new Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.schedulePanelMain = new SchedulePanel();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.treeSquad.Dock = DockStyle.Fill;
			this.treeSquad.DrawMode = TreeViewDrawMode.OwnerDrawText;
			this.treeSquad.Font = new Font("", 12f);
			this.treeSquad.HideSelection = false;
			this.treeSquad.Location = new Point(0, 57);
			this.treeSquad.Margin = new Padding(2);
			this.treeSquad.Name = "treeSquad";
			this.treeSquad.Size = new Size(174, 399);
			this.treeSquad.TabIndex = 0;
			this.treeSquad.DrawNode += new DrawTreeNodeEventHandler(this.treeSquad_DrawNode);
			this.treeSquad.AfterSelect += new TreeViewEventHandler(this.TreeSquad_AfterSelect);
			this.labeltop.BackColor = SystemColors.Control;
			this.labeltop.Dock = DockStyle.Top;
			this.labeltop.Font = new Font("", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labeltop.Location = new Point(0, 0);
			this.labeltop.Name = "labeltop";
			this.labeltop.Size = new Size(700, 30);
			this.labeltop.TabIndex = 21;
			this.labeltop.Text = "";
			this.labeltop.TextAlign = ContentAlignment.MiddleCenter;
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.treeSquad);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.labeltype);
			this.panel1.Dock = DockStyle.Left;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(176, 458);
			this.panel1.TabIndex = 22;
			this.panel3.Controls.Add(this.toolStrip1);
			this.panel3.Controls.Add(this.btnSeach);
			this.panel3.Controls.Add(this.txtName);
			this.panel3.Dock = DockStyle.Top;
			this.panel3.Location = new Point(0, 30);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(174, 27);
			this.panel3.TabIndex = 23;
			this.toolStrip1.Dock = DockStyle.None;
			this.toolStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.ts展开,
				this.ts折叠
			});
			this.toolStrip1.Location = new Point(0, 3);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(76, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			this.ts展开.Name = "ts展开";
			this.ts展开.Size = new Size(32, 22);
			this.ts展开.Text = "";
			this.ts展开.Click += new EventHandler(this.ts展开_Click);
			this.ts折叠.Name = "ts折叠";
			this.ts折叠.Size = new Size(32, 22);
			this.ts折叠.Text = "";
			this.ts折叠.Click += new EventHandler(this.ts折叠_Click);
			this.btnSeach.Location = new Point(134, 2);
			this.btnSeach.Name = "btnSeach";
			this.btnSeach.Size = new Size(39, 22);
			this.btnSeach.TabIndex = 1;
			this.btnSeach.Text = "";
			this.btnSeach.UseVisualStyleBackColor = true;
			this.btnSeach.Click += new EventHandler(this.btnSeach_Click);
			this.txtName.Location = new Point(79, 3);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(52, 21);
			this.txtName.TabIndex = 0;
			this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
			this.txtName.KeyDown += new KeyEventHandler(this.txtName_KeyDown);
			this.labeltype.BackColor = SystemColors.Control;
			this.labeltype.Dock = DockStyle.Top;
			this.labeltype.Font = new Font("", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labeltype.Location = new Point(0, 0);
			this.labeltype.Name = "labeltype";
			this.labeltype.Size = new Size(174, 30);
			this.labeltype.TabIndex = 22;
			this.labeltype.Text = "班级列表";
			this.labeltype.TextAlign = ContentAlignment.MiddleCenter;
			this.panel2.BorderStyle = BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.schedulePanelMain);
			this.panel2.Controls.Add(this.labeltop);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(176, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(702, 458);
			this.panel2.TabIndex = 23;
			this.schedulePanelMain.BorderStyle = BorderStyle.FixedSingle;
			this.schedulePanelMain.Dock = DockStyle.Fill;
			this.schedulePanelMain.IsTodoListView = false;
			this.schedulePanelMain.Location = new Point(0, 30);
			this.schedulePanelMain.Name = "schedulePanelMain";
			this.schedulePanelMain.Size = new Size(700, 426);
			this.schedulePanelMain.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(878, 458);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.Margin = new Padding(2);
			base.Name = "ScheduleView";
			this.Text = "";
			base.FormClosing += new FormClosingEventHandler(this.ScheduleView_FormClosing);
			base.Load += new EventHandler(this.ScheduleView_Load);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Set in the constructor to the same ToolTip instance as toolTip1.
		/// </summary>
		public ToolTip myTip;

		/// <summary>
		/// Chooses the tree InitTreeSquad builds. It must be set before the form's Load event.
		/// </summary>
		public TreeTypeEnum TreeType;

		private IContainer components;

		/// <summary>
		/// Declared as TreeView but created as TreeViewEnhanced, and drawn in OwnerDrawText mode by
		/// treeSquad_DrawNode.
		/// </summary>
		private TreeView treeSquad;

		private SchedulePanel schedulePanelMain;

		private ToolTip toolTip1;

		private Label labeltop;

		private System.Windows.Forms.Panel panel1;

		private Label labeltype;

		private System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.Panel panel3;

		private TextBox txtName;

		private Button btnSeach;

		private ToolStrip toolStrip1;

		private ToolStripLabel ts展开;

		private ToolStripLabel ts折叠;

		/// <summary>
		/// Carries the target entity for the predicate passed to TelriRio2.Any when the teacher
		/// list is de-duplicated.
		/// </summary>
		private sealed class EntityMatcher
		{
			public EntityIdf TargetEntity;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesEntityId(EntityIdf i)
			{
				// Entities are treated as the same when their EntityId values are equal, whatever
				// their names.
				return i.EntityId == this.TargetEntity.EntityId;
			}
		}
	}
}
