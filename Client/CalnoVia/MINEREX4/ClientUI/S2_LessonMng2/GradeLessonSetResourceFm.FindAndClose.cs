/*
 * Handles the form's closing, a text search over the teacher tree and a random assignment of
 * teachers. Closing saves pending lesson edits, or asks the user first when the form is closed by
 * cancelling. The search walks the tree in pre-order through GetNextTreeNode, starting at the
 * selected node. Enter, F3 and the find-next button step one node forward and then rerun that
 * search.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using TorsaRen;
using TorsaRen.Framework;
using TorsaRen.Pub;
using Aspose.Cells;
using TorsaRen.Action;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;
using TorsaRen.Framework.GridBind.WinForm;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
internal partial class GradeLessonSetResourceFm : System.Windows.Forms.Form
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void GradeLessonSetResourceFm_FormClosing(object sender, FormClosingEventArgs e)
	{
		this.ResetCloseReason();
		// Going on unless the result is Cancel with no close reason; even a cancelled dialog still
		// checks for edits when the user closes the window.
		if (this.DialogResult != DialogResult.Cancel || e.CloseReason > CloseReason.None)
		{
			// The delegate is built once and cached for later closings.
			if (LessonCheckFilter == null)
			{
				LessonCheckFilter = new PKFunc<ViewLessonAtSetResource, bool>(IsResourceModifiedFilter);
			}
			if (TelriRio2.Any<ViewLessonAtSetResource>(this.LessonList, LessonCheckFilter))
			{
				// Only a user-initiated cancel asks first: No closes without saving, and Cancel
				// keeps the form open.
				if (this.DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
				{
					DialogResult dialogResult = "关闭窗口时,是否仍保存所作的操作?".ConfirmYesNoCancel();
					if (dialogResult != DialogResult.Yes)
					{
						e.Cancel = (dialogResult == DialogResult.Cancel);
						return;
					}
				}
				KeyText<bool> keyText = this.SaveChanges();
				// A failed save shows the error text and stops the close, so edits are not lost.
				if (!keyText.Key)
				{
					("保存失败: " + keyText.Text).ShowErrInfo();
					e.Cancel = true;
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FindItemTb_TextChanged(object sender, EventArgs e)
	{
		string searchText = this.FindItemTb.Text.Trim();
		// Empty or whitespace-only text leaves the selection unchanged.
		if (!string.IsNullOrEmpty(searchText))
		{
			searchText = searchText.ToLower();
			TreeNode treeNode = this.TeacherTv.SelectedNode;
			if (treeNode == null)
			{
				treeNode = ((this.TeacherTv.Nodes.Count == 0) ? null : this.TeacherTv.Nodes[0]);
			}
			if (treeNode != null)
			{
				// The start node is tested too, so typing more characters keeps a node that still
				// matches; a match is either a case-insensitive substring or a pass from the
				// converter when one is set.
				while (treeNode != null && !treeNode.Text.ToLower().Contains(searchText) && (VCClientAppCommon.HzPyConvert == null || !VCClientAppCommon.HzPyConvert.IsKnowTheHz(treeNode.Text, searchText, 1)))
				{
					treeNode = this.GetNextTreeNode(treeNode);
				}
				if (treeNode != null)
				{
					this.TeacherTv.SelectedNode = treeNode;
					return;
				}
				// The search does not wrap: with no match before the end, the first root is
				// selected.
				TreeNode firstNode = (this.TeacherTv.Nodes.Count == 0) ? null : this.TeacherTv.Nodes[0];
				this.TeacherTv.SelectedNode = firstNode;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private TreeNode GetNextTreeNode(TreeNode treeNode)
	{
		TreeNode treeNode2;
		// Pre-order step: first child, else next sibling, else the next sibling of the nearest
		// ancestor that has one. With root A holding A1 and A2, then root B, A2 leads to B and B's
		// last descendant leads to null.
		if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
		{
			treeNode2 = treeNode.Nodes[0];
		}
		else if (treeNode.NextNode != null)
		{
			treeNode2 = treeNode.NextNode;
		}
		else
		{
			treeNode = treeNode.Parent;
			while (treeNode != null)
			{
				if (treeNode.NextNode != null)
				{
					treeNode2 = treeNode.NextNode;
					return treeNode2;
				}
				treeNode = treeNode.Parent;
			}
			treeNode2 = null;
		}
		return treeNode2;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FindItemNextTs_Click(object sender, EventArgs e)
	{
		TreeNode treeNode = this.TeacherTv.SelectedNode;
		if (treeNode != null)
		{
			// Moving one node past the selection makes the rerun search find the next match
			// instead of the current one; past the end it starts again at the first root.
			treeNode = this.GetNextTreeNode(treeNode);
		}
		if (treeNode == null)
		{
			treeNode = ((this.TeacherTv.Nodes.Count == 0) ? null : this.TeacherTv.Nodes[0]);
		}
		if (treeNode != null)
		{
			this.TeacherTv.SelectedNode = treeNode;
			this.FindItemTb_TextChanged(null, null);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void GradeLessonSetResourceFm_KeyDown(object sender, KeyEventArgs e)
	{
		if (this.ResourceTc.TabPages[this.ResourceTc.SelectedIndex] == this.TeacherTreeTp && e.KeyCode == Keys.F3)
		{
			this.FindItemNextTs_Click(null, null);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			this.FindItemNextTs_Click(null, null);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void TeacherTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
	{
		e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
		// Equality means a state that combines Selected with other flags is drawn by default.
		if (e.State == TreeNodeStates.Selected)
		{
			e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
			e.Graphics.DrawString(e.Node.Text, this.TeacherTv.Font, Brushes.White, e.Bounds);
		}
		else
		{
			e.DrawDefault = true;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void RandomTeacherTs_Click(object sender, EventArgs e)
	{
		if ("将所选资源随机分配老师?".Confirm("10584"))
		{
			IList<EnVCTeacher> list = this.TeacherGridBind.DataSource;
			if (list.Count > 1)
			{
				Random random = new Random();
				foreach (ViewLessonAtSetResource current in this.LessonGridBind.DataSource)
				{
					// Only lessons without a teacher are filled, so existing choices stay as they
					// are.
					if (current.AtEditTeacher == null)
					{
						EnVCTeacher enVCTeacher = list[random.Next(list.Count)];
						// A draw with AutoId 0 is skipped without retrying, so that lesson stays
						// unassigned.
						if (enVCTeacher.AutoId != 0L)
						{
							current.AtEditTeacher = enVCTeacher;
						}
					}
				}
				this.LessonGrid.Invalidate();
				this.RefreshTreeNodeTexts();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.DesignContainer != null)
		{
			this.DesignContainer.Dispose();
		}
		base.Dispose(disposing);
	}
}
}
