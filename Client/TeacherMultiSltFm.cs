/*
 * A teacher picker dialog that offers two ways to choose: a grid tab, filled by a query panel and
 * bound through a check-box binder, and a tree tab of groups with check boxes. The caller sets the
 * selected teachers, the maximum count, the subject, the tree target and teacherType before
 * showing the dialog, because Load reads all of them. Each grid rebind puts checked teachers
 * first. A user check in the tree cascades to the children, rolls up to the parents and syncs
 * other nodes with the same AutoId. On an OK close, the result is read from whichever tab is
 * showing, checked against the maximum, and returned by GetChosenTeachers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using TorsaRen.Pub;
using TorsaRen.Extend.ControlEx;

internal class TeacherMultiSltFm : System.Windows.Forms.Form
{
	/// <summary>
	/// Static, so it is shared by every instance of the dialog; Load restores it and FormClosing
	/// saves it.
	/// </summary>
	private static int lastSelectedTabIndex;
	/// <summary>
	/// Created in Load. The query handler, grid double-click, Ctrl+A and FormClosing all use it, so
	/// they depend on Load having run first.
	/// </summary>
	private GridCheckBind<EnVCTeacher> mainGridCheckBind;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	protected Button CancelBtn;
	protected Button OkBtn;
	protected ExDataGridView MainGrid;
	private Label MaxCountLab;
	private NameQueryPanel_Tch QueryUc;
	private TabControl MainTc;
	private TabPage GridTp;
	private TabPage TreeTp;
	private TreeView MainTv;
	private ToolStrip TreeTs;
	private ToolStripButton TreeExpandTx;
	private ToolStripButton TreeCollapseTs;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripLabel toolStripLabel2;
	private ToolStripTextBox FindItemTb;
	private ToolStripButton FindItemNextTs;
	/// <summary>
	/// Input from the caller; the dialog reads it to pre-check grid rows and tree nodes but never
	/// replaces it.
	/// </summary>
	private IList<EnVCTeacher> selectedTeachers;
	/// <summary>
	/// Output; set only in FormClosing, and null after any close other than OK.
	/// </summary>
	private IList<EnVCTeacher> chosenTeachers;
	private int maxCount;
	private EnVCSubject subject;
	private EntityTreeTarget treeTarget;
	/// <summary>
	/// Created on the first OK close from the tree tab, then reused by every later instance.
	/// </summary>
	private static PKFunc<TreeNode, bool> checkedNodeFilter;
	private DataGridViewCheckBoxColumn 选中;
	private DataGridViewTextBoxColumn 序号;
	private DataGridViewTextBoxColumn 教师名称;
	private DataGridViewTextBoxColumn 主授科目;
	private DataGridViewTextBoxColumn 在职状态;
	private static PKFunc<TreeNode, EnVCTeacher> nodeTeacherSelector;
	private Data.Common.TeacherType teacherTypeValue;

	/// <summary>
	/// Passed to every QueryTeacher call and to BuileTeacherTree, so it must be set before the
	/// dialog is shown.
	/// </summary>
	public Data.Common.TeacherType teacherType
	{
		get { return teacherTypeValue; }
		set { teacherTypeValue = value; }
	}
	public TeacherMultiSltFm()
	{
		InitializeComponent();
		// Hooked after InitializeComponent so that MainGrid already exists.
		MainGrid.DataBindingComplete += DgvTemp_DataBindingComplete;
	}

	public IList<EnVCTeacher> GetSelectedTeachers()
	{
		return selectedTeachers;
	}

	public void SetSelectedTeachers(IList<EnVCTeacher> value)
	{
		selectedTeachers = value;
	}

	public IList<EnVCTeacher> GetChosenTeachers()
	{
		return chosenTeachers;
	}

	private void SetChosenTeachers(IList<EnVCTeacher> value)
	{
		chosenTeachers = value;
	}

	public int GetMaxCount()
	{
		return maxCount;
	}

	public void SetMaxCount(int value)
	{
		maxCount = value;
	}

	public EnVCSubject GetSubject()
	{
		return subject;
	}

	public void SetSubject(EnVCSubject value)
	{
		subject = value;
	}

	public EntityTreeTarget GetTreeTarget()
	{
		return treeTarget;
	}

	public void SetTreeTarget(EntityTreeTarget value)
	{
		treeTarget = value;
	}

	private void TeacherMultiSltFm_Load(object sender, System.EventArgs e)
	{
		// Registered first so that the RunQuery at the end of Load reaches QueryUc_Query, which
		// rebinds while keeping the selection set by BindInitialSelection.
		QueryUc.AddQueryHandler(QueryUc_Query);
		// Zero or less hides the label and, at close, turns off the limit.
		if (GetMaxCount() > 0)
		{
			// Appends the number to the designer text once per form instance, since Load runs
			// once; with a maximum of 3 the label ends in 3.
			MaxCountLab.Text += GetMaxCount();
		}
		else
		{
			MaxCountLab.Visible = false;
		}
		MainTc.SelectedIndex = lastSelectedTabIndex;
		// Must exist before BindInitialSelection and RunQuery, because both bind through it.
		mainGridCheckBind = new GridCheckBind<EnVCTeacher>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
		mainGridCheckBind.Comparison = MINEREXCommon.SlnEntityAutoIdComparison<EnVCTeacher>;
		TreeTs.Visible = true;
		LoadTeacherTree();
		if (MainTv.Nodes != null && MainTv.Nodes.Count > 0)
		{
			MainTv.SelectedNode = MainTv.Nodes[0];
		}
		QueryUc.ShowSubject(GetSubject());
		if (GetSelectedTeachers() != null && GetSelectedTeachers().Count > 0)
		{
			BindInitialSelection();
		}
		QueryUc.RunQuery();
		new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
	}

	private void DgvTemp_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
	{
		// A new header cell is made on each bind because each Binding call raises this event.
		DataGridviewCheckboxHeaderCell dataGridviewCheckboxHeaderCell = new DataGridviewCheckboxHeaderCell();
		dataGridviewCheckboxHeaderCell.OnCheckBoxClicked += Cell_OnCheckBoxClicked;
		// Column 0 is the 选中 column bound to IsSelected; this handler and Cell_OnCheckBoxClicked
		// both rely on it staying first.
		if (MainGrid.Columns[0] is DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn)
		{
			dataGridViewCheckBoxColumn.HeaderCell = dataGridviewCheckboxHeaderCell;
			dataGridViewCheckBoxColumn.HeaderCell.Value = string.Empty;
		}
	}

	private void Cell_OnCheckBoxClicked(object sender, DataGridviewCheckboxHeaderEventHander e)
	{
		// Clearing the current cell ends any pending edit, so every row, including the one being
		// edited, takes the header's state.
		MainGrid.CurrentCell = null;
		foreach (DataGridViewRow row in MainGrid.Rows)
		{
			// Writes the header's state into the check cell of every row, whether or not a filter
			// is applied.
			row.Cells[0].Value = e.CheckedState;
		}
	}

	private void BindInitialSelection()
	{
		IList<EnVCTeacher> _teacherList = GetSelectedTeachers();
		// The nulls mean no name or subject filter, so this returns every teacher of teacherType.
		IList<EnVCTeacher> allTeachers = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(null, null, teacherType);
		if (_teacherList != null)
		{
			// Narrows the passed selection to teachers present in the full list, matched by
			// AutoId, so the selection holds the list's own instances and entries without a match
			// are dropped.
			_teacherList = TelriRio2.ToList<EnVCTeacher>(TelriRio2.Where<EnVCTeacher>(allTeachers, (EnVCTeacher teacher) => TelriRio2.Any<EnVCTeacher>(_teacherList, (EnVCTeacher other) => other.AutoId == teacher.AutoId)));
		}
		// Example: the full list is A, B, C and the passed selection is B, X. The selection
		// narrows to B, the unselected teachers are A and C, and the grid shows B, A, C. X is
		// dropped.
		IEnumerable<EnVCTeacher> unselectedTeachers = TelriRio2.Where<EnVCTeacher>(allTeachers, (EnVCTeacher teacher) => _teacherList == null || !TelriRio2.Any<EnVCTeacher>(_teacherList, (EnVCTeacher other) => other.AutoId == teacher.AutoId));
		// Selected teachers go first and the rest follow, each teacher once, so checked rows lead
		// the grid.
		mainGridCheckBind.Binding(TelriRio2.ToList<EnVCTeacher>(TelriRio2.Union<EnVCTeacher>(_teacherList, unselectedTeachers)), CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name + "教师（未授权）");
		// Set after Binding because Binding replaces the rows and would clear checks made earlier.
		mainGridCheckBind.SelectedObjects = _teacherList;
	}

	private void QueryUc_Query(object sender, QueryEventArgs2 e)
	{
		// The current selection is read before rebinding, because Binding replaces the grid's rows
		// and the checks would otherwise be lost.
		IList<EnVCTeacher> currentSelection = mainGridCheckBind.SelectedObjects;
		// Example: the selection is {B} and the query returns A and B. A is left unselected, and
		// the grid shows B, A with B still checked.
		IList<EnVCTeacher> queriedTeachers = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, e.GetSubject(), teacherType);
		// Teachers already selected are left out here and added in front by the Union, so a new
		// search never drops a checked teacher even when the search no longer matches them.
		IEnumerable<EnVCTeacher> unselectedTeachers = TelriRio2.Where<EnVCTeacher>(queriedTeachers, (EnVCTeacher teacher) => currentSelection == null || !TelriRio2.Any<EnVCTeacher>(currentSelection, (EnVCTeacher other) => other.AutoId == teacher.AutoId));
		mainGridCheckBind.Binding(TelriRio2.ToList<EnVCTeacher>(TelriRio2.Union<EnVCTeacher>(currentSelection, unselectedTeachers)), CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name + "教师（未授权）");
		mainGridCheckBind.SelectedObjects = currentSelection;
	}

	private void LoadTeacherTree()
	{
		// Builds the entity tree for the tree target and teacherType; only its root title is
		// replaced here.
		EntityTreeNode rootNode = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(GetTreeTarget(), teacherType);
		// The count in the root title comes from ListTeacher with TeacherType.All, not from
		// teacherType, so it may differ from the number of teachers in the tree.
		rootNode.Name = "全校教师（共" + CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Count + "人)";
		MainTv.Nodes.Add(BuildTreeNode(rootNode));
		MainTv.ExpandAll();
	}

	/// <summary>
	/// Converts an entity node to a TreeNode recursively. Sub-groups are added before members, so
	/// group nodes come before teacher leaves. Only member leaves carry a teacher in Tag; group
	/// nodes have none, which the filters used at close rely on.
	/// </summary>
	private TreeNode BuildTreeNode(EntityTreeNode entityNode)
	{
		TreeNode treeNode = new TreeNode
		{
			Text = entityNode.Name
		};
		if (entityNode.Nodes != null && entityNode.Nodes.Count > 0)
		{
			foreach (EntityTreeNode childEntityNode in entityNode.Nodes)
			{
				treeNode.Nodes.Add(BuildTreeNode(childEntityNode));
			}
		}
		if (entityNode.MemberList != null && entityNode.MemberList.Count > 0)
		{
			foreach (EntityIdf member in entityNode.MemberList)
			{
				// Each leaf gets the teacher loaded by its EntityId, so node tags and the grid are
				// matched by AutoId rather than by instance.
				EnVCTeacher teacher = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(member.EntityId);
				TreeNode memberNode = new TreeNode
				{
					Text = member.Name,
					Tag = teacher
				};
				// Tree checks are set while nodes are built, before AfterCheck can fire for them,
				// so no cascade or parent roll-up runs for these initial checks.
				if (GetSelectedTeachers() != null && TelriRio2.Any<EnVCTeacher>(GetSelectedTeachers(), (EnVCTeacher other) => other.AutoId == teacher.AutoId))
				{
					memberNode.Checked = true;
				}
				treeNode.Nodes.Add(memberNode);
			}
		}
		return treeNode;
	}

	private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
	{
		// Checks set in code (child cascade, parent roll-up, same-teacher sync) raise AfterCheck
		// with Action Unknown; returning here keeps them from cascading again, so only the user's
		// own check drives the cascade.
		if (e.Action == TreeViewAction.Unknown)
		{
			return;
		}
		lock (this)
		{
			// Selects the node the user just checked.
			MainTv.SelectedNode = e.Node;
			if (e.Node.Nodes.Count > 0)
			{
				// Only nodes with children cascade; a leaf goes straight to the parent roll-up.
				CheckChildren(MainTv, e.Node);
			}
			// Runs after the cascade so the roll-up counts the children's new states.
			CheckParent(e.Node);
			// One teacher can sit under several groups; every other node with the same AutoId
			// takes this node's checked state so the tree never disagrees about one person.
			sameNameTeacher(MainTv, e.Node);
		}
	}

	private void sameNameTeacher(TreeView tree, TreeNode node)
	{
		EnVCTeacher teacher = node.Tag as EnVCTeacher;
		if (teacher != null)
		{
			// The node itself is excluded so only the other copies are updated.
			List<TreeNode> treeNodes = TelriRio2.ToList<TreeNode>(Helper.TreeViewHepler.GetNodes(tree, item => item != node && (item.Tag as EnVCTeacher)?.AutoId == teacher.AutoId));
			foreach (TreeNode treeNode in treeNodes)
			{
				treeNode.Checked = node.Checked;
			}
		}
	}

	/// <summary>
	/// Depth first. Each assignment raises AfterCheck with Action Unknown, which MainTv_AfterCheck
	/// ignores, so the recursion here is the only cascade.
	/// </summary>
	private void CheckChildren(TreeView tree, TreeNode parentNode)
	{
		foreach (TreeNode node in parentNode.Nodes)
		{
			node.Checked = parentNode.Checked;
			if (node.Nodes.Count > 0)
			{
				CheckChildren(tree, node);
			}
		}
	}

	/// <summary>
	/// Recurses up to the root. Each ancestor is recomputed from its own direct children, so
	/// checking the last unchecked leaf of a full group checks the group and then re-tests the
	/// group's parent.
	/// </summary>
	private void CheckParent(TreeNode childNode)
	{
		if (childNode.Parent != null)
		{
			int num = 0;
			foreach (TreeNode node in childNode.Parent.Nodes)
			{
				if (node.Checked)
				{
					num++;
				}
			}
			// A parent is checked only when all of its direct children are checked; unchecking any
			// child clears it. A parent with three children and two checked stays unchecked.
			childNode.Parent.Checked = childNode.Parent.Nodes.Count == num;
			CheckParent(childNode.Parent);
		}
	}

	private void MainGrid_DoubleClick(object sender, System.EventArgs e)
	{
		if (mainGridCheckBind.Current != null)
		{
			// Double-clicking a row toggles its check through the binder; it does nothing when
			// there is no current row.
			mainGridCheckBind.CurrentSelected = !mainGridCheckBind.CurrentSelected;
		}
	}

	private void MainTv_DoubleClick(object sender, System.EventArgs e)
	{
	}

	private void TreeExpandTx_Click(object sender, System.EventArgs e)
	{
		MainTv.ExpandAll();
	}

	private void TreeCollapseTs_Click(object sender, System.EventArgs e)
	{
		MainTv.CollapseAll();
	}

	/// <summary>
	/// Lazy pre-order walk (a node, then its descendants), the same order GetNextNode steps
	/// through.
	/// </summary>
	private IEnumerable<TreeNode> EnumerateNodes(TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			yield return node;
			if (node.Nodes != null && node.Nodes.Count > 0)
			{
				foreach (TreeNode descendant in EnumerateNodes(node.Nodes))
				{
					yield return descendant;
				}
			}
		}
	}

	private void TeacherMultiSltFm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
	{
		// Static, so the next dialog opens on the same tab.
		lastSelectedTabIndex = MainTc.SelectedIndex;
		// Any close other than OK returns null from GetChosenTeachers, so callers must tell a
		// cancel from an empty OK selection.
		if (base.DialogResult != System.Windows.Forms.DialogResult.OK)
		{
			SetChosenTeachers(null);
			return;
		}
		// The result comes only from the tab shown when OK is pressed; checks made on the other
		// tab are ignored.
		if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp)
		{
			IEnumerable<TreeNode> source = EnumerateNodes(MainTv.Nodes);
			if (checkedNodeFilter == null)
			{
				checkedNodeFilter = new PKFunc<TreeNode, bool>(IsCheckedTeacherNode);
			}
			PKFunc<TreeNode, bool> filter = checkedNodeFilter;
			if (nodeTeacherSelector == null)
			{
				nodeTeacherSelector = new PKFunc<TreeNode, EnVCTeacher>(NodeToTeacher);
			}
			// Group nodes have no Tag and are skipped; a teacher under two groups (both copies
			// checked) is taken once, by AutoId.
			SetChosenTeachers(TelriRio2.Distinct<EnVCTeacher, long>(TelriRio2.Select<TreeNode, EnVCTeacher>(source, filter, nodeTeacherSelector), item => item.AutoId));
		}
		else
		{
			// The grid result is the binder's selection, so checked rows hidden by the last query
			// are still included, because rebinding keeps them.
			SetChosenTeachers(mainGridCheckBind.SelectedObjects);
		}
		// A maximum of zero or less means no limit. Over the limit, the close is cancelled so the
		// user can uncheck and press OK again.
		if (GetMaxCount() > 0 && GetChosenTeachers().Count > GetMaxCount())
		{
			ExUI.ShowErrInfo("最多选择" + GetMaxCount());
			e.Cancel = true;
		}
	}

	private void FindItemTb_TextChanged(object sender, System.EventArgs e)
	{
		string s = this.FindItemTb.Text.Trim();
		if (string.IsNullOrEmpty(s))
		{
			// Empty or blank text leaves the selection where it is.
			return;
		}
		s = s.ToLower();
		// The search starts at the selected node itself, so typing more characters keeps the
		// current match while it still matches.
		TreeNode treeNode = this.MainTv.SelectedNode;
		if (treeNode == null)
		{
			treeNode = ((this.MainTv.Nodes.Count == 0) ? null : this.MainTv.Nodes[0]);
		}
		if (treeNode != null)
		{
			while (true)
			{
				string text = treeNode.Text;
				// Matches either a case-insensitive substring of the node text or pinyin initials,
				// so typing the initials can find a Chinese name.
				if (text.ToLower().Contains(s) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(text, s, 1)))
				{
					break;
				}
				// Walks the tree in pre-order from the selected node. With no match after it, the
				// selection goes back to the first root and the search does not wrap around.
				treeNode = GetNextNode(treeNode);
				if (treeNode == null)
				{
					TreeNode selectedNode = ((this.MainTv.Nodes.Count == 0) ? null : this.MainTv.Nodes[0]);
					this.MainTv.SelectedNode = selectedNode;
					return;
				}
			}
			this.MainTv.SelectedNode = treeNode;
		}
	}

	/// <summary>
	/// Pre-order successor: first child, else next sibling, else the next sibling of the nearest
	/// ancestor that has one; null after the last node.
	/// </summary>
	private TreeNode GetNextNode(TreeNode currentNode)
	{
		TreeNode treeNode;
		if (currentNode.Nodes != null && currentNode.Nodes.Count > 0)
		{
			treeNode = currentNode.Nodes[0];
		}
		else if (currentNode.NextNode != null)
		{
			treeNode = currentNode.NextNode;
		}
		else
		{
			for (currentNode = currentNode.Parent; currentNode != null; currentNode = currentNode.Parent)
			{
				if (currentNode.NextNode != null)
				{
					return currentNode.NextNode;
				}
			}
			treeNode = null;
		}
		return treeNode;
	}

	/// <summary>
	/// Unlike typing, this wraps: after the last node the search restarts from the first root.
	/// </summary>
	private void FindItemNextTs_Click(object sender, System.EventArgs e)
	{
		TreeNode treeNode = this.MainTv.SelectedNode;
		if (treeNode != null)
		{
			// Moves one step past the current match before searching again, or the search would
			// find the same node.
			treeNode = this.GetNextNode(treeNode);
		}
		if (treeNode == null)
		{
			treeNode = ((this.MainTv.Nodes.Count == 0) ? null : this.MainTv.Nodes[0]);
		}
		if (treeNode != null)
		{
			this.MainTv.SelectedNode = treeNode;
			// Calls the search with the current box text, starting from the node just chosen.
			this.FindItemTb_TextChanged(null, null);
		}
	}

	private void FindItemTb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// Enter acts the same as the Next button.
		if (e.KeyCode == System.Windows.Forms.Keys.Return)
		{
			this.FindItemNextTs_Click(null, null);
		}
	}

	private void TeacherMultiSltFm_KeyDown(object sender, KeyEventArgs e)
	{
		// KeyPreview is set in InitializeComponent, so F3 reaches the form from any control, but
		// only while the tree tab is showing.
		if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp && e.KeyCode == Keys.F3)
		{
			FindItemNextTs_Click(null, null);
		}
	}

	private void MainTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
	{
		// Only the selected node is painted by hand; the rest use default drawing.
		e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
		// An exact comparison, so a state that also has other flags, such as Focused, falls
		// through to default drawing.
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

	private void MainGrid_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.Control && e.KeyCode == Keys.A)
		{
			// Ctrl+A selects every row through the binder, not only the grid's visible selection.
			mainGridCheckBind.SelectedAll();
		}
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The OK and Cancel buttons set DialogResult, which FormClosing reads to decide whether to
	/// build a result. The grid column order puts the check column at index 0, and KeyPreview makes
	/// the form's F3 handler work.
	/// </summary>
	private void InitializeComponent()
	{
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
		this.panel1 = new System.Windows.Forms.Panel();
		this.MaxCountLab = new System.Windows.Forms.Label();
		this.CancelBtn = new System.Windows.Forms.Button();
		this.OkBtn = new System.Windows.Forms.Button();
		this.MainGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
		this.选中 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.教师名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.主授科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.在职状态 = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.MainGrid).BeginInit();
		this.MainTc.SuspendLayout();
		this.GridTp.SuspendLayout();
		this.TreeTp.SuspendLayout();
		this.TreeTs.SuspendLayout();
		base.SuspendLayout();
		this.panel1.Controls.Add(this.MaxCountLab);
		this.panel1.Controls.Add(this.CancelBtn);
		this.panel1.Controls.Add(this.OkBtn);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(0, 320);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(492, 53);
		this.panel1.TabIndex = 10;
		this.MaxCountLab.AutoSize = true;
		this.MaxCountLab.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
		this.MaxCountLab.ForeColor = System.Drawing.Color.Blue;
		this.MaxCountLab.Location = new System.Drawing.Point(35, 21);
		this.MaxCountLab.Name = "MaxCountLab";
		this.MaxCountLab.Size = new System.Drawing.Size(77, 14);
		this.MaxCountLab.TabIndex = 0;
		this.MaxCountLab.Text = "【可学教师：】";
		this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelBtn.Location = new System.Drawing.Point(394, 18);
		this.CancelBtn.Name = "CancelBtn";
		this.CancelBtn.Size = new System.Drawing.Size(66, 23);
		this.CancelBtn.TabIndex = 3;
		this.CancelBtn.Text = "取消(&C)";
		this.CancelBtn.UseVisualStyleBackColor = true;
		this.OkBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OkBtn.Location = new System.Drawing.Point(322, 18);
		this.OkBtn.Name = "OkBtn";
		this.OkBtn.Size = new System.Drawing.Size(66, 23);
		this.OkBtn.TabIndex = 2;
		this.OkBtn.Text = "确定(&O)";
		this.OkBtn.UseVisualStyleBackColor = true;
		this.MainGrid.AllowUserToAddRows = false;
		this.MainGrid.AllowUserToDeleteRows = false;
		this.MainGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		this.MainGrid.BackgroundColor = System.Drawing.Color.White;
		this.MainGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.MainGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
		this.MainGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
		dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle.Font = new System.Drawing.Font("微软雅黑", 12f);
		dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
		dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
		dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.MainGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
		this.MainGrid.ColumnHeadersHeight = 40;
		this.MainGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
		{
			this.选中,
			this.序号,
			this.教师名称,
			this.主授科目,
			this.在职状态
		});
		dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
		dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5f);
		dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
		dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
		dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		this.MainGrid.DefaultCellStyle = dataGridViewCellStyle2;
		this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.MainGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
		this.MainGrid.Location = new System.Drawing.Point(3, 57);
		this.MainGrid.Name = "MainGrid";
		dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5f);
		dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
		dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
		dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.MainGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
		this.MainGrid.RowHeadersVisible = false;
		dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5f);
		dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
		dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.MainGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
		this.MainGrid.RowTemplate.Height = 40;
		this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.MainGrid.ShowEditingIcon = false;
		this.MainGrid.Size = new System.Drawing.Size(478, 234);
		this.MainGrid.TabIndex = 1;
		this.MainGrid.DoubleClick += new System.EventHandler(MainGrid_DoubleClick);
		this.MainGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(MainGrid_KeyDown);
		this.选中.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.选中.DataPropertyName = "IsSelected";
		this.选中.FillWeight = 15f;
		this.选中.HeaderText = "选中";
		this.选中.Name = "选中";
		this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.序号.DataPropertyName = "OrderNO";
		this.序号.FillWeight = 20f;
		this.序号.HeaderText = "序号";
		this.序号.Name = "序号";
		this.序号.ReadOnly = true;
		this.教师名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.教师名称.DataPropertyName = "Name";
		this.教师名称.FillWeight = 25f;
		this.教师名称.HeaderText = "教师名称";
		this.教师名称.Name = "教师名称";
		this.教师名称.ReadOnly = true;
		this.主授科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.主授科目.DataPropertyName = "TchSubjects";
		this.主授科目.FillWeight = 25f;
		this.主授科目.HeaderText = "主授科目";
		this.主授科目.Name = "主授科目";
		this.主授科目.ReadOnly = true;
		this.在职状态.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
		this.在职状态.DataPropertyName = "TchDutyState";
		this.在职状态.HeaderText = "在职状态";
		this.在职状态.Name = "在职状态";
		this.在职状态.ReadOnly = true;
		this.在职状态.Width = 80;
		this.QueryUc.BackColor = System.Drawing.Color.Transparent;
		this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
		this.QueryUc.Location = new System.Drawing.Point(3, 3);
		this.QueryUc.Margin = new System.Windows.Forms.Padding(6);
		this.QueryUc.Name = "QueryUc";
		this.QueryUc.Size = new System.Drawing.Size(478, 54);
		this.QueryUc.TabIndex = 0;
		this.MainTc.Controls.Add(this.GridTp);
		this.MainTc.Controls.Add(this.TreeTp);
		this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
		this.MainTc.Location = new System.Drawing.Point(0, 0);
		this.MainTc.Name = "MainTc";
		this.MainTc.SelectedIndex = 0;
		this.MainTc.Size = new System.Drawing.Size(492, 320);
		this.MainTc.TabIndex = 11;
		this.GridTp.Controls.Add(this.MainGrid);
		this.GridTp.Controls.Add(this.QueryUc);
		this.GridTp.Location = new System.Drawing.Point(4, 22);
		this.GridTp.Name = "GridTp";
		this.GridTp.Padding = new System.Windows.Forms.Padding(3);
		this.GridTp.Size = new System.Drawing.Size(484, 294);
		this.GridTp.TabIndex = 0;
		this.GridTp.Text = "表格形式";
		this.GridTp.UseVisualStyleBackColor = true;
		this.TreeTp.Controls.Add(this.MainTv);
		this.TreeTp.Controls.Add(this.TreeTs);
		this.TreeTp.Location = new System.Drawing.Point(4, 22);
		this.TreeTp.Name = "TreeTp";
		this.TreeTp.Padding = new System.Windows.Forms.Padding(3);
		this.TreeTp.Size = new System.Drawing.Size(484, 294);
		this.TreeTp.TabIndex = 1;
		this.TreeTp.Text = "树形形式";
		this.TreeTp.UseVisualStyleBackColor = true;
		this.MainTv.CheckBoxes = true;
		this.MainTv.Dock = System.Windows.Forms.DockStyle.Fill;
		this.MainTv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
		this.MainTv.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
		this.MainTv.HideSelection = false;
		this.MainTv.ItemHeight = 20;
		this.MainTv.Location = new System.Drawing.Point(3, 28);
		this.MainTv.Name = "MainTv";
		this.MainTv.Size = new System.Drawing.Size(478, 263);
		this.MainTv.TabIndex = 6;
		this.MainTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(MainTv_AfterCheck);
		this.MainTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(MainTv_DrawNode);
		this.MainTv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(MainTv_AfterSelect);
		this.MainTv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(MainTv_NodeMouseClick);
		this.MainTv.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(MainTv_NodeMouseDoubleClick);
		this.MainTv.DoubleClick += new System.EventHandler(MainTv_DoubleClick);
		this.TreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
		this.TreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
		{
			this.TreeExpandTx,
			this.TreeCollapseTs,
			this.toolStripSeparator1,
			this.toolStripLabel2,
			this.FindItemTb,
			this.FindItemNextTs
		});
		this.TreeTs.Location = new System.Drawing.Point(3, 3);
		this.TreeTs.Name = "TreeTs";
		this.TreeTs.Size = new System.Drawing.Size(478, 25);
		this.TreeTs.TabIndex = 10;
		this.TreeTs.Text = "toolStrip1";
		this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.TreeExpandTx.Name = "TreeExpandTx";
		this.TreeExpandTx.Size = new System.Drawing.Size(36, 22);
		this.TreeExpandTx.Text = "展开";
		this.TreeExpandTx.Click += new System.EventHandler(TreeExpandTx_Click);
		this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.TreeCollapseTs.Name = "TreeCollapseTs";
		this.TreeCollapseTs.Size = new System.Drawing.Size(36, 22);
		this.TreeCollapseTs.Text = "收缩";
		this.TreeCollapseTs.Click += new System.EventHandler(TreeCollapseTs_Click);
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
		this.toolStripLabel2.Name = "toolStripLabel2";
		this.toolStripLabel2.Size = new System.Drawing.Size(44, 22);
		this.toolStripLabel2.Text = "未授权：";
		this.FindItemTb.Name = "FindItemTb";
		this.FindItemTb.Size = new System.Drawing.Size(100, 25);
		this.FindItemTb.ToolTipText = "输入文本，按回车进行查找。注意：拼音首字母、汉字均可。";
		this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(FindItemTb_KeyDown);
		this.FindItemTb.TextChanged += new System.EventHandler(FindItemTb_TextChanged);
		this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.FindItemNextTs.Name = "FindItemNextTs";
		this.FindItemNextTs.Size = new System.Drawing.Size(30, 22);
		this.FindItemNextTs.Text = "转到";
		this.FindItemNextTs.ToolTipText = "转到下一匹配项(按F3快捷键)";
		this.FindItemNextTs.Click += new System.EventHandler(FindItemNextTs_Click);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(492, 373);
		base.Controls.Add(this.MainTc);
		base.Controls.Add(this.panel1);
		this.KeyPreview = true;
		base.MinimizeBox = false;
		base.MinimumSize = new System.Drawing.Size(495, 384);
		base.Name = "TeacherMultiSltFm";
		this.Text = "教师选择";
		base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(TeacherMultiSltFm_FormClosing);
		base.Load += new System.EventHandler(TeacherMultiSltFm_Load);
		base.KeyDown += new System.Windows.Forms.KeyEventHandler(TeacherMultiSltFm_KeyDown);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.MainGrid).EndInit();
		this.MainTc.ResumeLayout(false);
		this.GridTp.ResumeLayout(false);
		this.TreeTp.ResumeLayout(false);
		this.TreeTp.PerformLayout();
		this.TreeTs.ResumeLayout(false);
		this.TreeTs.PerformLayout();
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Only checked nodes that have a Tag pass; group nodes have no Tag, so they are skipped even
	/// when rolled up to checked.
	/// </summary>
	private static bool IsCheckedTeacherNode(TreeNode node)
	{
		if (node.Checked)
		{
			return node.Tag != null;
		}
		return false;
	}

	private static EnVCTeacher NodeToTeacher(TreeNode node)
	{
		// Runs after IsCheckedTeacherNode, so it only ever sees nodes whose Tag was set from a
		// teacher lookup.
		return node.Tag as EnVCTeacher;
	}

	private void MainTv_AfterSelect(object sender, TreeViewEventArgs e)
	{

	}

	private void MainTv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{

	}

	private void MainTv_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
	{

	}
}
