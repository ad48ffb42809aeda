/*
 * Shows a dialog where the user picks a template file, an output file and a set of teachers from a
 * checkable tree, then runs an export over the checked teachers. On load the tree is built as one
 * root, one node per group and one leaf per teacher, and the leaves are kept in a list so the
 * enable check can count checked teachers without walking the tree. Checking a node pushes its
 * state down to its descendants and recomputes each ancestor. Every path or check change re-runs
 * SetActionEnable, which gates both build buttons. A toolbar search walks the tree in pre-order
 * from the selected node, and the last chosen file paths persist in static fields while the
 * process runs.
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
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

internal class ExportToWordTchFm : Form
{
	private IContainer components;

	private TreeView TeacherTree;

	private Button ExportFileNameBtn;

	private Button TemplateFileNameBtn;

	private TextBox ExportFileNameTb;

	private Label label1;

	private TextBox TemplateFileNameTb;

	private Button CloseBtn;

	private Label label2;

	private Panel panel1;

	private Button BuildAndOpenBtn;

	private Button BuildBtn;

	private Panel panel2;

	private Panel panel3;

	private GroupBox groupBox1;

	private Button SetDefaultPathBtn;

	private ToolStrip TreeTs;

	private ToolStripButton TreeExpandTx;

	private ToolStripButton TreeCollapseTs;

	private ToolStripSeparator toolStripSeparator1;

	private ToolStripLabel toolStripLabel2;

	private ToolStripTextBox FindItemTb;

	private ToolStripButton FindItemNextTs;

	private TextBox InfoTb;

	/// <summary>
	/// Despite the name, BuildTree adds only the teacher leaves here, not the root or group nodes,
	/// so GetSelectedTch sees teachers only.
	/// </summary>
	private IList<TreeNode> allNodes; //treeview所有节点的集合，便于操作

	public ExportToWordTchFm()
	{
		InitializeComponent();
	}

	private void ExportToWordTchFm_Load(object sender, EventArgs e)
	{
		BuildTree();

		if (TeacherTree.Nodes != null && TeacherTree.Nodes.Count > 0) { TeacherTree.SelectedNode = TeacherTree.Nodes[0]; } //选中第一个节点，便于查找

		// A cached path is restored only if that file still exists on disk, so a deleted or moved
		// file leaves the box empty and the buttons stay disabled.
		if (!string.IsNullOrEmpty(TemplateFileNameCache) && ExIO.FileExist(TemplateFileNameCache)) { TemplateFileNameTb.Text = TemplateFileNameCache; }
		if (!string.IsNullOrEmpty(ExportFileNameCache) && ExIO.FileExist(ExportFileNameCache)) { ExportFileNameTb.Text = ExportFileNameCache; }

		new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig); //必须在treeview中包含需要保持窗体尺寸的控件之后再创建，否则会有异常

		SetActionEnable();
	}

	private IList<TreeNode> TreeAllNodes { get { return allNodes; } set { allNodes = value; } }

	private void BuildTree()
	{
		// The tree has three levels: this root, one node per group tagged with its EntityTreeNode,
		// and one leaf per member tagged with the teacher looked up by EntityId. Only the leaves
		// carry an EnVCTeacher tag, which is what Export filters on.
		TreeNode treeNodeTeacher = new TreeNode { Text = VCApp.Language.GetString("ExportToWord01") }; //"老师";
		TeacherTree.Nodes.Add(treeNodeTeacher);
		TreeAllNodes = new List<TreeNode>();
		EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.Schedule, TeacherType.HasLesson);
		foreach (EntityTreeNode node in root.Nodes)
		{
			TreeNode treeNodeGrp = new TreeNode { Text = node.Name, Tag = node };
			treeNodeTeacher.Nodes.Add(treeNodeGrp);
			foreach (EntityIdf item in node.MemberList)
			{
				TreeNode treeNodeIdf = new TreeNode { Text = item.Name, Tag = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(item.EntityId) };
				treeNodeGrp.Nodes.Add(treeNodeIdf);
				TreeAllNodes.Add(treeNodeIdf);
			}
		}
		TeacherTree.ExpandAll();
	}

	/// <summary>
	/// Static, so the values outlive this form instance: reopening the dialog in the same process
	/// starts from the previous choices.
	/// </summary>
	private static string TemplateFileNameCache = null;  //记录上次选择的文件
	private static string ExportFileNameCache = null; //记录上次选择的文件

	private void BuildBtn_Click(object sender, EventArgs e)
	{
		string tempPath = TemplateFileNameTb.Text.Trim();
		string exportPath = ExportFileNameTb.Text.Trim();
		KeyText<bool> rt = Export(tempPath, exportPath);
		if (rt.Key) {
			ExUI.ShowInfo(VCApp.Language.GetString("CommonOption08") + exportPath); //"已导出到文件："
		}
		else {
			ExUI.ShowErrInfo(VCApp.Language.GetString("ExportToWord02") + rt.Text);
		}
	}

	private KeyText<bool> Export(string tempPath, string exportPath)
	{
		HashSet20<long> hasExported = new HashSet20<long>();
		List<Values<string, IList<EntityIdf>>> selectedTchList = new List<Values<string, IList<EntityIdf>>>();
		Values<string, IList<EntityIdf>> grp = null;
		// The walk visits every node depth-first, whatever its check state. The root and group
		// nodes are dropped by the EnVCTeacher tag test, and a teacher listed under two groups is
		// taken once, under the first group reached.
		foreach (TreeNode node in GetCheckedNodesInTree(TeacherTree.Nodes))
		{
			if (node.Tag != null && node.Checked && (node.Tag is EnVCTeacher) && !hasExported.Contains((node.Tag as EnVCTeacher).AutoId))
			{
				hasExported.Add((node.Tag as EnVCTeacher).AutoId);
				string grpName = node.Parent == null ? null : node.Parent.Text;
				// A new group entry starts whenever the parent text changes. Because the walk is
				// depth-first, leaves of one group arrive together: checked A and B under G1 and
				// then C under G2 give two entries, [G1: A, B] and [G2: C].
				if (grp == null || grp.V0 != grpName) //按分组调
				{
					grp = new Values<string, IList<EntityIdf>>() { V0 = grpName, V1 = new List<EntityIdf>() };
					selectedTchList.Add(grp);
				}
				grp.V1.Add(new EntityIdf(node.Tag as EnVCTeacher));
			}
		}
		if (selectedTchList.Count == 0) { return new KeyText<bool>(false, VCApp.Language.GetString("ExportToWord04")); } //未选任何老师

		return null;
	}

	private IEnumerable<TreeNode> GetCheckedNodesInTree(TreeNodeCollection nodes)
	{
		// Each node is yielded before its children (pre-order), the same order GetNextNode steps
		// through.
		foreach (TreeNode treeNode in nodes)
		{
			yield return treeNode;
			if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
			{
				foreach (TreeNode childNode in GetCheckedNodesInTree(treeNode.Nodes))
				{
					yield return childNode;
				}
			}
		}
	}

	private IList<EnVCTeacher> GetSelectedTch() //全部老师
	{
		List<EnVCTeacher> selected = new List<EnVCTeacher>();
		foreach (TreeNode node in TreeAllNodes)
		{
			// The tag is cast with as, so a leaf whose teacher lookup gave no EnVCTeacher still
			// adds an entry, a null one, and still counts toward the enable check.
			if (node.Checked) { selected.Add(node.Tag as EnVCTeacher); }
		}
		return selected;
	}

	private void ExportFileNameBtn_Click(object sender, EventArgs e)
	{
		// An empty or null name is passed through unchanged; otherwise every dot becomes an
		// underscore, so "A.B" gives "A_B" as the start of the suggested file name.
		string soluName = (string.IsNullOrEmpty(VC4WinFmApp.SolutionEngine.Solution.Name) ? VC4WinFmApp.SolutionEngine.Solution.Name : VC4WinFmApp.SolutionEngine.Solution.Name.Replace('.', '_')); //【可能方案名有“.”，教研版会转XML出错】
		string exportFileName = ExFileDialog.GetSaveFileName(VCApp.Language.GetString("CommonOption01"), soluName + VCApp.Language.GetString("LocalAppInfo009"), VC4WinFmApp.Path_ScheduleOutput);
		// Cancelling the dialog returns an empty name, which leaves both the text box and the
		// cache unchanged.
		if (!string.IsNullOrEmpty(exportFileName))
		{
			ExportFileNameTb.Text = exportFileName;
			ExportFileNameCache = exportFileName;
		}
		SetActionEnable();
	}

	private void TemplateFileNameBtn_Click(object sender, EventArgs e)
	{
		string templateFileName = ExFileDialog.GetOpenFileName(VCApp.Language.GetString("CommonOption01"), TemplateFileNameCache, VC4WinFmApp.Path_SchedulePrintTemplate);
		if (!string.IsNullOrEmpty(templateFileName))
		{
			TemplateFileNameTb.Text = templateFileName;
			TemplateFileNameCache = templateFileName;
		}
		SetActionEnable();
	}

	private void BuildAndOpenBtn_Click(object sender, EventArgs e)
	{
		string tempPath = TemplateFileNameTb.Text.Trim();
		string exportPath = ExportFileNameTb.Text.Trim();
		KeyText<bool> rt = Export(tempPath, exportPath);
		if (rt.Key) {
			// On success the exported file is handed to the shell, which opens it with the
			// application associated with its extension.
			System.Diagnostics.Process.Start(exportPath);
		}
		else {
			ExUI.ShowErrInfo(VCApp.Language.GetString("ExportToWord02") + rt.Text);
		}
	}

	private void SetActionEnable()
	{
		// Both buttons need a non-blank template path, a non-blank export path and at least one
		// checked teacher leaf; the export text box is also wired to this handler.
		bool hasFileName = !string.IsNullOrEmpty(TemplateFileNameTb.Text.Trim())
			&& !string.IsNullOrEmpty(ExportFileNameTb.Text.Trim()) && GetSelectedTch().Count > 0;
		BuildBtn.Enabled = hasFileName;
		BuildAndOpenBtn.Enabled = hasFileName;
	}

	private void TemplateFileNameTb_TextChanged(object sender, EventArgs e)
	{
		SetActionEnable();
	}

	private void SetNodeCheck(TreeNode parentNode)
	{
		foreach (TreeNode treeNode in parentNode.Nodes)
		{
			// Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, which
			// TeacherTree_AfterCheck ignores, so this cascade does not re-enter the handler.
			treeNode.Checked = parentNode.Checked;
			if (treeNode.Nodes.Count > 0) { SetNodeCheck(treeNode); }
		}
	}

	private void SetParentNodeCheck(TreeNode node)
	{
		if (node.Parent != null)
		{
			int count = 0;
			foreach (TreeNode treeNode in node.Parent.Nodes)
			{
				if (treeNode.Checked) { count++; }
			}
			// A parent is checked only when all its children are. With two of three teachers
			// checked, count is 2 against 3, so the group is unchecked, and the recursion then
			// re-evaluates the root the same way.
			node.Parent.Checked = node.Parent.Nodes.Count == count;
			SetParentNodeCheck(node.Parent);
		}
	}

	private void TeacherTree_AfterCheck(object sender, TreeViewEventArgs e)
	{
		if (e.Action != TreeViewAction.Unknown) //表示非代码 点击操作才会触发
		{
			lock (this)
			{
				// Selecting the clicked node makes the next search start from it.
				TeacherTree.SelectedNode = e.Node;
				if (e.Node.Nodes.Count > 0) { this.SetNodeCheck(e.Node); }
				this.SetParentNodeCheck(e.Node);

				SetActionEnable();
			}
		}
	}

	private void SetDefaultPathBtn_Click(object sender, EventArgs e)
	{
		HandleBaseHelper.ExecuteOpenForm(9006);
	}

	private void TreeExpandTx_Click(object sender, EventArgs e)
	{
		TeacherTree.ExpandAll();
	}

	private void TreeCollapseTs_Click(object sender, EventArgs e)
	{
		TeacherTree.CollapseAll();
	}

	private void FindItemTb_TextChanged(object sender, EventArgs e)
	{
		string key = FindItemTb.Text.Trim();
		if (!string.IsNullOrEmpty(key))
		{
			key = key.ToLower();
			// The search includes the selected node itself. It tries a case-insensitive substring
			// match first, then the HzPyConvert check if that converter exists. If no node from
			// here to the end of the tree matches, the first root node is selected; the search
			// does not wrap to look at earlier nodes.
			TreeNode node = TeacherTree.SelectedNode; //从当前选中开始查
			if (node == null) { node = TeacherTree.Nodes.Count == 0 ? null : TeacherTree.Nodes[0]; }
			if (node != null)
			{
				do
				{
					string text = node.Text;
					bool chkResult = text.ToLower().Contains(key);
					if (!chkResult && VCClientAppCommon.HzPyConvert != null)
					{
						chkResult = VCClientAppCommon.HzPyConvert.IsKnowTheHz(text, key, 1);
					}
					if (chkResult)
					{
						TeacherTree.SelectedNode = node;
						return;
					}
					node = GetNextNode(node);
				}
				while (node != null);
				TreeNode firstNode = TeacherTree.Nodes.Count == 0 ? null : TeacherTree.Nodes[0];
				TeacherTree.SelectedNode = firstNode;
			}
		}
	}

	private TreeNode GetNextNode(TreeNode node) //深度优先查找下一个节点
	{
		TreeNode result;
		// This gives the pre-order successor: first child, else next sibling, else the next
		// sibling of the nearest ancestor that has one. Collapsed nodes are still descended into.
		// After the last teacher of the last group, neither the group nor the root has a NextNode,
		// so null is returned.
		if (node.Nodes != null && node.Nodes.Count > 0) { result = node.Nodes[0]; }
		else if (node.NextNode != null) { result = node.NextNode; }
		else
		{
			node = node.Parent;
			while (node != null)
			{
				if (node.NextNode != null)
				{
					result = node.NextNode;
					return result;
				}
				node = node.Parent;
			}
			result = null;
		}
		return result;
	}

	private void FindItemNextTs_Click(object sender, EventArgs e)
	{
		// The search steps one node past the current selection before re-running it, so repeated
		// clicks move on to the next match. With an empty search box, each click simply moves the
		// selection forward one node.
		TreeNode node = TeacherTree.SelectedNode; //从当前选中开始查
		if (node != null) { node = GetNextNode(node); }
		if (node == null) { node = TeacherTree.Nodes.Count == 0 ? null : TeacherTree.Nodes[0]; }
		if (node != null)
		{
			TeacherTree.SelectedNode = node;
			FindItemTb_TextChanged(null, null);
		}
	}

	private void ExportToWordTchFm_KeyDown(object sender, KeyEventArgs e)
	{
		// KeyPreview is set on the form, so F3 reaches this handler even while a child control has
		// focus.
		if (e.KeyCode == Keys.F3) { this.FindItemNextTs_Click(null, null); }
	}

	private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return) { this.FindItemNextTs_Click(null, null); }
	}

	private void TeacherTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
	{
		e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
		// The node is drawn dark blue only when its state equals Selected exactly; any other
		// combination of state flags falls back to default drawing over the white background
		// already filled.
		if (e.State == TreeNodeStates.Selected)
		{
			e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
			e.Graphics.DrawString(e.Node.Text, TeacherTree.Font, Brushes.White, e.Bounds);
		}
		else
		{
			e.DrawDefault = true;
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
	/// Docked controls are laid out in reverse order of addition, so groupBox1, added first with
	/// Fill, takes whatever space the bottom, top and right panels leave.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToWordTchFm));
		this.TeacherTree = new System.Windows.Forms.TreeView();
		this.ExportFileNameBtn = new System.Windows.Forms.Button();
		this.TemplateFileNameBtn = new System.Windows.Forms.Button();
		this.ExportFileNameTb = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.TemplateFileNameTb = new System.Windows.Forms.TextBox();
		this.CloseBtn = new System.Windows.Forms.Button();
		this.label2 = new System.Windows.Forms.Label();
		this.panel1 = new System.Windows.Forms.Panel();
		this.BuildAndOpenBtn = new System.Windows.Forms.Button();
		this.BuildBtn = new System.Windows.Forms.Button();
		this.panel2 = new System.Windows.Forms.Panel();
		this.SetDefaultPathBtn = new System.Windows.Forms.Button();
		this.panel3 = new System.Windows.Forms.Panel();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.TreeTs = new System.Windows.Forms.ToolStrip();
		this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
		this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
		this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
		this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
		this.InfoTb = new System.Windows.Forms.TextBox();
		this.panel1.SuspendLayout();
		this.panel2.SuspendLayout();
		this.panel3.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.TreeTs.SuspendLayout();
		this.SuspendLayout();
		// 
		// TeacherTree
		// 
		this.TeacherTree.CheckBoxes = true;
		this.TeacherTree.Dock = System.Windows.Forms.DockStyle.Fill;
		this.TeacherTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
		this.TeacherTree.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
		this.TeacherTree.HideSelection = false;
		this.TeacherTree.ItemHeight = 20;
		this.TeacherTree.Location = new System.Drawing.Point(3, 42);
		this.TeacherTree.Name = "TeacherTree";
		this.TeacherTree.Size = new System.Drawing.Size(438, 140);
		this.TeacherTree.TabIndex = 85;
		this.TeacherTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TeacherTree_AfterCheck);
		this.TeacherTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.TeacherTree_DrawNode);
		// 
		// ExportFileNameBtn
		// 
		this.ExportFileNameBtn.Location = new System.Drawing.Point(510, 46);
		this.ExportFileNameBtn.Name = "ExportFileNameBtn";
		this.ExportFileNameBtn.Size = new System.Drawing.Size(32, 23);
		this.ExportFileNameBtn.TabIndex = 84;
		this.ExportFileNameBtn.Text = "...";
		this.ExportFileNameBtn.UseVisualStyleBackColor = true;
		this.ExportFileNameBtn.Click += new System.EventHandler(this.ExportFileNameBtn_Click);
		// 
		// TemplateFileNameBtn
		// 
		this.TemplateFileNameBtn.Location = new System.Drawing.Point(510, 11);
		this.TemplateFileNameBtn.Name = "TemplateFileNameBtn";
		this.TemplateFileNameBtn.Size = new System.Drawing.Size(32, 23);
		this.TemplateFileNameBtn.TabIndex = 83;
		this.TemplateFileNameBtn.Text = "...";
		this.TemplateFileNameBtn.UseVisualStyleBackColor = true;
		this.TemplateFileNameBtn.Click += new System.EventHandler(this.TemplateFileNameBtn_Click);
		// 
		// ExportFileNameTb
		// 
		this.ExportFileNameTb.Location = new System.Drawing.Point(87, 47);
		this.ExportFileNameTb.Name = "ExportFileNameTb";
		this.ExportFileNameTb.Size = new System.Drawing.Size(415, 21);
		this.ExportFileNameTb.TabIndex = 81;
		this.ExportFileNameTb.TextChanged += new System.EventHandler(this.TemplateFileNameTb_TextChanged);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(16, 51);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(65, 12);
		this.label1.TabIndex = 82;
		this.label1.Text = "导出到文件";
		// 
		// TemplateFileNameTb
		// 
		this.TemplateFileNameTb.Location = new System.Drawing.Point(87, 12);
		this.TemplateFileNameTb.Name = "TemplateFileNameTb";
		this.TemplateFileNameTb.Size = new System.Drawing.Size(415, 21);
		this.TemplateFileNameTb.TabIndex = 78;
		this.TemplateFileNameTb.TextChanged += new System.EventHandler(this.TemplateFileNameTb_TextChanged);
		// 
		// CloseBtn
		// 
		this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CloseBtn.Location = new System.Drawing.Point(496, 25);
		this.CloseBtn.Name = "CloseBtn";
		this.CloseBtn.Size = new System.Drawing.Size(75, 23);
		this.CloseBtn.TabIndex = 2;
		this.CloseBtn.Text = "关闭";
		this.CloseBtn.UseVisualStyleBackColor = true;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(16, 16);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(65, 12);
		this.label2.TabIndex = 80;
		this.label2.Text = "模板文件名";
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.InfoTb);
		this.panel1.Controls.Add(this.CloseBtn);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(0, 303);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(594, 72);
		this.panel1.TabIndex = 79;
		// 
		// BuildAndOpenBtn
		// 
		this.BuildAndOpenBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.BuildAndOpenBtn.Location = new System.Drawing.Point(24, 114);
		this.BuildAndOpenBtn.Name = "BuildAndOpenBtn";
		this.BuildAndOpenBtn.Size = new System.Drawing.Size(103, 54);
		this.BuildAndOpenBtn.TabIndex = 88;
		this.BuildAndOpenBtn.Text = "打印并\r\r查看服务报表";
		this.BuildAndOpenBtn.UseVisualStyleBackColor = true;
		this.BuildAndOpenBtn.Click += new System.EventHandler(this.BuildAndOpenBtn_Click);
		// 
		// BuildBtn
		// 
		this.BuildBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.BuildBtn.Location = new System.Drawing.Point(24, 43);
		this.BuildBtn.Name = "BuildBtn";
		this.BuildBtn.Size = new System.Drawing.Size(103, 54);
		this.BuildBtn.TabIndex = 87;
		this.BuildBtn.Text = "生成报表";
		this.BuildBtn.UseVisualStyleBackColor = true;
		this.BuildBtn.Click += new System.EventHandler(this.BuildBtn_Click);
		// 
		// panel2
		// 
		this.panel2.Controls.Add(this.SetDefaultPathBtn);
		this.panel2.Controls.Add(this.TemplateFileNameTb);
		this.panel2.Controls.Add(this.label2);
		this.panel2.Controls.Add(this.label1);
		this.panel2.Controls.Add(this.ExportFileNameTb);
		this.panel2.Controls.Add(this.TemplateFileNameBtn);
		this.panel2.Controls.Add(this.ExportFileNameBtn);
		this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel2.Location = new System.Drawing.Point(0, 0);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(594, 118);
		this.panel2.TabIndex = 89;
		// 
		// SetDefaultPathBtn
		// 
		this.SetDefaultPathBtn.Location = new System.Drawing.Point(87, 82);
		this.SetDefaultPathBtn.Name = "SetDefaultPathBtn";
		this.SetDefaultPathBtn.Size = new System.Drawing.Size(113, 23);
		this.SetDefaultPathBtn.TabIndex = 85;
		this.SetDefaultPathBtn.Text = "设置默认路径";
		this.SetDefaultPathBtn.UseVisualStyleBackColor = true;
		this.SetDefaultPathBtn.Click += new System.EventHandler(this.SetDefaultPathBtn_Click);
		// 
		// panel3
		// 
		this.panel3.Controls.Add(this.BuildBtn);
		this.panel3.Controls.Add(this.BuildAndOpenBtn);
		this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
		this.panel3.Location = new System.Drawing.Point(444, 118);
		this.panel3.Name = "panel3";
		this.panel3.Size = new System.Drawing.Size(150, 185);
		this.panel3.TabIndex = 90;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.TeacherTree);
		this.groupBox1.Controls.Add(this.TreeTs);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox1.Location = new System.Drawing.Point(0, 118);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(444, 185);
		this.groupBox1.TabIndex = 91;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "老师";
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
		this.TreeTs.Location = new System.Drawing.Point(3, 17);
		this.TreeTs.Name = "TreeTs";
		this.TreeTs.Size = new System.Drawing.Size(438, 25);
		this.TreeTs.TabIndex = 87;
		this.TreeTs.Text = "toolStrip1";
		// 
		// TreeExpandTx
		// 
		this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.TreeExpandTx.Name = "TreeExpandTx";
		this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
		this.TreeExpandTx.Text = "全展";
		this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
		// 
		// TreeCollapseTs
		// 
		this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.TreeCollapseTs.Name = "TreeCollapseTs";
		this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
		this.TreeCollapseTs.Text = "全折";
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
		this.toolStripLabel2.Text = "搜索：";
		// 
		// FindItemTb
		// 
		this.FindItemTb.Name = "FindItemTb";
		this.FindItemTb.Size = new System.Drawing.Size(100, 25);
		this.FindItemTb.ToolTipText = "搜索关键词（支持拼音）(F3)";
		this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
		this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
		// 
		// FindItemNextTs
		// 
		this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.FindItemNextTs.Name = "FindItemNextTs";
		this.FindItemNextTs.Size = new System.Drawing.Size(23, 22);
		this.FindItemNextTs.Text = "＞";
		this.FindItemNextTs.ToolTipText = "查找下一条(F3)";
		this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
		// 
		// InfoTb
		// 
		this.InfoTb.BackColor = System.Drawing.SystemColors.Control;
		this.InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.InfoTb.Dock = System.Windows.Forms.DockStyle.Left;
		this.InfoTb.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
		this.InfoTb.ForeColor = System.Drawing.Color.Blue;
		this.InfoTb.Location = new System.Drawing.Point(0, 0);
		this.InfoTb.Multiline = true;
		this.InfoTb.Name = "InfoTb";
		this.InfoTb.ReadOnly = true;
		this.InfoTb.Size = new System.Drawing.Size(427, 72);
		this.InfoTb.TabIndex = 79;
		this.InfoTb.TabStop = false;
		this.InfoTb.Text = "说明：\r{0}-最手动窗口顶部 表示本方案中试的班级-科目\r{1}-最手动窗口顶部 表示本方案中试的时间\r{2}-最手动窗口" +
    "顶部 表示本方案中试的老师\r如果位置不对明显，则忽略前后空格\r";
		// 
		// ExportToWordTchFm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(594, 375);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.panel3);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.KeyPreview = true;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(600, 400);
		this.Name = "ExportToWordTchFm";
		this.Text = "老师 导出到Word报表";
		this.Load += new System.EventHandler(this.ExportToWordTchFm_Load);
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportToWordTchFm_KeyDown);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.panel2.ResumeLayout(false);
		this.panel2.PerformLayout();
		this.panel3.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.TreeTs.ResumeLayout(false);
		this.TreeTs.PerformLayout();
		this.ResumeLayout(false);

	}
}
