/*
 * Lets the user copy the Squad's screening-subject settings for the current examination to other
 * classes. On load, the left tree lists the grouped classes with the Squad itself removed. Add and
 * Remove rebuild the right tree from whatever is checked on the left, so the left tree's check
 * state is the one shared record of the chosen targets. OK clones the Squad's subjects for each
 * target, replaces the targets' settings in one delete-and-add call, then adds an exam room for
 * each cloned record.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using TorsaRen.Pub;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;

namespace View.ClientUI.New.Exam
{
	public partial class CopyToOtherSquadFm : Form
	{
		private void CopyToOtherSquadFm_Load(object sender, EventArgs e)
		{
			// Squad is read here and in IsSourceSquad, so it has to be assigned before the form is
			// shown.
			this.labSourceName.Text = this.Squad.Name;
			this.InitSourceSquadTree();
			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
		}

		private void InitSourceSquadTree()
		{
			// Unlike initRight, which passes the chosen ids, this builds the tree with a null id
			// list; the groups' member lists are then pruned before TreeView nodes are made.
			EntityTreeNode entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
			if (entityTreeNode == null)
			{
				// Without a tree, the source tree stays empty and Add has nothing to pick.
				return;
			}
			foreach (EntityTreeNode entityTreeNode2 in entityTreeNode.Nodes)
			{
				// Matches are copied into a list before removal, because removing from MemberList
				// while the Where query still enumerates it would change the collection
				// mid-iteration. This drops the source class from every group, so it can never be
				// picked as its own target.
				List<EntityIdf> list = entityTreeNode2.MemberList.Where(new PKFunc<EntityIdf, bool>(this.IsSourceSquad)).ToList<EntityIdf>();
				foreach (EntityIdf item in list)
				{
					entityTreeNode2.MemberList.Remove(item);
				}
			}
			// Nodes are created only after the pruning, so the source class never gets a checkbox.
			this.tvSourceSquad.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(entityTreeNode.Nodes).ToArray<TreeNode>());
			if (this.tvSourceSquad.Nodes.Count > 0)
			{
				this.tvSourceSquad.SelectedNode = this.tvSourceSquad.Nodes[0];
			}
			this.tvSourceSquad.ExpandAll();
		}

		/// <summary>
		/// Add does not append. It rebuilds the target tree from every class now checked in the
		/// source tree, so pressing it twice with the same checks gives the same result.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Only nodes tagged with an EntityIdf are classes; group nodes are skipped.
			IEnumerable<TreeNode> source = from item in Helper.TreeViewHepler.GetAllCheckNodes(this.tvSourceSquad)
			where item.Tag is EntityIdf
			select item;
			// With nothing checked, the target tree is left as it was.
			if (source.Count<TreeNode>() == 0)
			{
				return;
			}
			List<long> ids = (from item in source
			select (item.Tag as EntityIdf).EntityId).ToList<long>();
			this.initRight(ids);
		}

		/// <summary>
		/// Works from the checks in the target tree. With targets A, B and C, checking B here
		/// leaves A and C checked in the source tree and rebuilds the target tree with them.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			IEnumerable<TreeNode> source = from item in Helper.TreeViewHepler.GetAllCheckNodes(this.tvCopyerSquad)
			where item.Tag is EntityIdf
			select item;
			List<long> removeNodeIds = (from item in source
			select (item.Tag as EntityIdf).EntityId).ToList<long>();
			if (removeNodeIds.Count<long>() == 0)
			{
				return;
			}
			// The source tree's check state is the only record of the chosen targets. Removing
			// unchecks the matching source nodes, re-syncs their parents and children, and
			// rebuilds the target tree from what stays checked.
			IEnumerable<TreeNode> source2 = from item in Helper.TreeViewHepler.GetAllNodes(this.tvSourceSquad)
			where item.Tag is EntityIdf
			select item;
			foreach (TreeNode treeNode in from item in source2
			where removeNodeIds.Contains((item.Tag as EntityIdf).EntityId)
			select item)
			{
				treeNode.Checked = false;
				// CheckChildren and CheckParent are called here directly because setting Checked
				// from code raises AfterCheck with TreeViewAction.Unknown, which the handler
				// ignores.
				Helper.TreeViewHepler.CheckChildren(treeNode);
				Helper.TreeViewHepler.CheckParent(treeNode);
			}
			IEnumerable<TreeNode> source3 = from item in Helper.TreeViewHepler.GetAllCheckNodes(this.tvSourceSquad)
			where item.Tag is EntityIdf
			select item;
			List<long> ids = (from item in source3
			select (item.Tag as EntityIdf).EntityId).ToList<long>();
			this.initRight(ids);
		}

		/// <summary>
		/// Clears the target tree and refills it from the given class ids; a null list is not
		/// treated as empty and is passed on to the tree builder.
		/// </summary>
		private void initRight(List<long> ids)
		{
			this.tvCopyerSquad.Nodes.Clear();
			// An empty id list leaves the target tree empty, since it was already cleared.
			if (ids != null && ids.Count <= 0)
			{
				return;
			}
			EntityTreeNode entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(ids);
			if (entityTreeNode == null)
			{
				return;
			}
			this.tvCopyerSquad.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(entityTreeNode.Nodes).ToArray<TreeNode>());
			this.tvCopyerSquad.ExpandAll();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The target tree holds the destinations; with none, an error is shown and nothing is
			// written.
			if (this.tvCopyerSquad.Nodes.Count == 0)
			{
				ExUI.ShowErrInfo("请设置进入班级");
				return;
			}
			if (!ExUI.Confirm("确定这样分班吗？", "提示"))
			{
				return;
			}
			WhereList whereList = new WhereList();
			whereList.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
			whereList.Add(new WhereNodeInt("SquadId", this.Squad.EntityId));
			WhereList whatList = whereList;
			// The source subjects are the screening subjects stored for the current examination
			// under the Squad.
			IList<EnVCExamSubject> list = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QueryScreeningSubject(whatList);
			List<EnVCExamSubject> list2 = new List<EnVCExamSubject>();
			List<long> list3 = new List<long>();
			// The target ids and the count in the success message both come from every target-tree
			// node that has a Tag.
			List<TreeNode> list4 = (from item in Helper.TreeViewHepler.GetAllNodes(this.tvCopyerSquad)
			where item.Tag != null
			select item).ToList<TreeNode>();
			using (List<TreeNode>.Enumerator enumerator = list4.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					EntityIdf entityIdf = enumerator.Current.Tag as EntityIdf;
					list3.Add(entityIdf.EntityId);
					foreach (EnVCExamSubject enVCExamSubject in list)
					{
						// Each source subject is cloned once per target class, so 3 subjects and 4
						// classes give 12 records. AutoId is reset to 0 so each clone is stored as
						// a new row.
						EnVCExamSubject enVCExamSubject2 = enVCExamSubject.Clone();
						enVCExamSubject2.AutoId = 0L;
						enVCExamSubject2.SquadId = entityIdf.EntityId;
						list2.Add(enVCExamSubject2);
					}
				}
			}
			WhereList whereList2 = new WhereList();
			whereList2.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
			whereList2.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
			// The delete criterion covers only the chosen target class ids, so other classes keep
			// their settings.
			whereList2.Add(new WhereNodeIntIn("SquadId", list3));
			WhereList criterion = whereList2;

			// Existing subject settings of the target classes, in this solution and examination,
			// are deleted and the clones added. Key reports success and Text carries the error
			// message.
			var keyText = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAddScreeningSubject(criterion, list2);
			if (keyText.Key)
			{
				// This runs once per copied record, not once per class.
				foreach (EnVCExamSubject enVCExamSubject3 in list2)
				{
					// With 3 subjects and 4 classes, this calls AddExamRoomToSquad 12 times, 3
					// times per class.
					EnVCSquad squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad(enVCExamSubject3.SquadId);
					ExamRoomHelper.AddExamRoomToSquad(squad.Name, enVCExamSubject3.SquadId);
				}
				// The reported count is list4.Count, the number of tagged target nodes, not the
				// number of cloned records.
				ExUI.ShowInfo(string.Format("复制班级成功，共复制{0}个班级", list4.Count));
				// Setting DialogResult closes a form opened with ShowDialog, and OK tells the
				// caller the copy succeeded; on failure the form stays open.
				base.DialogResult = DialogResult.OK;
			}
			else
			{
				ExUI.ShowErrInfo(keyText.Text);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void tvSourceSquad_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checked values set from code raise AfterCheck with TreeViewAction.Unknown. Returning
			// here stops CheckChildren and CheckParent from re-triggering this handler for every
			// node they touch.
			if (e.Action == TreeViewAction.Unknown)
			{
				return;
			}
			lock (this)
			{
				Helper.TreeViewHepler.CheckChildren(e.Node);
				Helper.TreeViewHepler.CheckParent(e.Node);
			}
		}

		/// <summary>
		/// Same as the source handler: only user clicks cascade, so checks set from code do not
		/// recurse.
		/// </summary>
		private void tvCopyerSquad_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action == TreeViewAction.Unknown)
			{
				return;
			}
			lock (this)
			{
				Helper.TreeViewHepler.CheckChildren(e.Node);
				Helper.TreeViewHepler.CheckParent(e.Node);
			}
		}

		/// <summary>
		/// components is disposed only when disposing is true, that is on an explicit Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the source tree is docked left and the target tree right, with Add and
		/// Remove between them and OK and Cancel at the bottom; label4 starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.labSourceName = new Label();
			this.label1 = new Label();
			this.panel2 = new Panel();
			this.panel4 = new Panel();
			this.panel7 = new Panel();
			this.btnRemove = new Button();
			this.btnAdd = new Button();
			this.panel6 = new Panel();
			this.tvCopyerSquad = new TreeViewEnhanced();
			this.label3 = new Label();
			this.panel5 = new Panel();
			this.tvSourceSquad = new TreeViewEnhanced();
			this.label2 = new Label();
			this.panel3 = new Panel();
			this.label4 = new Label();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel3.SuspendLayout();
			base.SuspendLayout();
			this.panel1.Controls.Add(this.labSourceName);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Margin = new Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(633, 36);
			this.panel1.TabIndex = 0;
			this.labSourceName.AutoSize = true;
			this.labSourceName.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labSourceName.Location = new Point(116, 9);
			this.labSourceName.Margin = new Padding(2, 0, 2, 0);
			this.labSourceName.Name = "labSourceName";
			this.labSourceName.Size = new Size(65, 20);
			this.labSourceName.TabIndex = 0;
			this.labSourceName.Text = "taeMame";
			this.label1.AutoSize = true;
			this.label1.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label1.Location = new Point(22, 9);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(82, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "原始班级：";
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 36);
			this.panel2.Margin = new Padding(2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(633, 519);
			this.panel2.TabIndex = 1;
			this.panel4.Controls.Add(this.panel7);
			this.panel4.Controls.Add(this.panel6);
			this.panel4.Controls.Add(this.panel5);
			this.panel4.Dock = DockStyle.Fill;
			this.panel4.Location = new Point(0, 0);
			this.panel4.Margin = new Padding(2);
			this.panel4.Name = "panel4";
			this.panel4.Size = new Size(633, 442);
			this.panel4.TabIndex = 1;
			this.panel7.Controls.Add(this.btnRemove);
			this.panel7.Controls.Add(this.btnAdd);
			this.panel7.Dock = DockStyle.Fill;
			this.panel7.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.panel7.Location = new Point(246, 0);
			this.panel7.Margin = new Padding(2);
			this.panel7.Name = "panel7";
			this.panel7.Size = new Size(149, 442);
			this.panel7.TabIndex = 2;
			this.btnRemove.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnRemove.Location = new Point(24, 174);
			this.btnRemove.Margin = new Padding(2);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(102, 28);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "<< 取消";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += this.btnRemove_Click;
			this.btnAdd.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnAdd.Location = new Point(24, 124);
			this.btnAdd.Margin = new Padding(2);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(102, 29);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "添加 >>";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += this.btnAdd_Click;
			this.panel6.Controls.Add(this.tvCopyerSquad);
			this.panel6.Controls.Add(this.label3);
			this.panel6.Dock = DockStyle.Right;
			this.panel6.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.panel6.Location = new Point(395, 0);
			this.panel6.Margin = new Padding(2);
			this.panel6.Name = "panel6";
			this.panel6.Size = new Size(238, 442);
			this.panel6.TabIndex = 1;
			this.tvCopyerSquad.CheckBoxes = true;
			this.tvCopyerSquad.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tvCopyerSquad.Location = new Point(21, 42);
			this.tvCopyerSquad.Margin = new Padding(2);
			this.tvCopyerSquad.Name = "tvCopyerSquad";
			this.tvCopyerSquad.Size = new Size(204, 376);
			this.tvCopyerSquad.TabIndex = 2;
			this.tvCopyerSquad.AfterCheck += this.tvCopyerSquad_AfterCheck;
			this.label3.AutoSize = true;
			this.label3.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label3.Location = new Point(19, 21);
			this.label3.Margin = new Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(107, 20);
			this.label3.TabIndex = 0;
			this.label3.Text = "进入班级：";
			this.panel5.Controls.Add(this.tvSourceSquad);
			this.panel5.Controls.Add(this.label2);
			this.panel5.Dock = DockStyle.Left;
			this.panel5.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.panel5.Location = new Point(0, 0);
			this.panel5.Margin = new Padding(2);
			this.panel5.Name = "panel5";
			this.panel5.Size = new Size(246, 442);
			this.panel5.TabIndex = 0;
			this.tvSourceSquad.CheckBoxes = true;
			this.tvSourceSquad.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tvSourceSquad.Location = new Point(24, 42);
			this.tvSourceSquad.Margin = new Padding(2);
			this.tvSourceSquad.Name = "tvSourceSquad";
			this.tvSourceSquad.Size = new Size(201, 376);
			this.tvSourceSquad.TabIndex = 1;
			this.tvSourceSquad.AfterCheck += this.tvSourceSquad_AfterCheck;
			this.label2.AutoSize = true;
			this.label2.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label2.Location = new Point(22, 21);
			this.label2.Margin = new Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(135, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "班级列表数据";
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Controls.Add(this.btnOk);
			this.panel3.Dock = DockStyle.Bottom;
			this.panel3.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.panel3.Location = new Point(0, 442);
			this.panel3.Margin = new Padding(2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(633, 77);
			this.panel3.TabIndex = 0;
			this.label4.Anchor = AnchorStyles.Top;
			this.label4.AutoSize = true;
			this.label4.ForeColor = Color.Red;
			this.label4.Location = new Point(22, 2);
			this.label4.Margin = new Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(239, 20);
			this.label4.TabIndex = 2;
			this.label4.Text = "注意：只有班级下未有成绩数据的才能删除";
			this.label4.Visible = false;
			this.btnCancel.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnCancel.Location = new Point(326, 28);
			this.btnCancel.Margin = new Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(102, 38);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			this.btnOk.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnOk.Location = new Point(170, 28);
			this.btnOk.Margin = new Padding(2);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(102, 38);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += this.btnOk_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(633, 555);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Margin = new Padding(2);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "CopyToOtherSquadFm";
			this.Text = "复制至其他班级";
			base.Load += this.CopyToOtherSquadFm_Load;
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Predicate used by InitSourceSquadTree; it compares EntityId only.
		/// </summary>
		private bool IsSourceSquad(EntityIdf ii)
		{
			return ii.EntityId == this.Squad.EntityId;
		}
	}
}
