/*
 * Lets the user pick squads for export, either by searching in a grid or by ticking squad leaves
 * in a checkbox tree, and hands the picked list to the caller through GetLoadedSquads. Load builds
 * the tree first, which also collects the ids of every squad shown in it; the grid search then
 * keeps only results whose ids are in that set. When the form closes with OK, the result comes
 * only from the tab that is active at that moment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
namespace CalnoVia.MINEREX4.ClientUI.V4SltFm

{
	partial class ExportSltFm_Squad : Form
	{
		/// <summary>
		/// Static, so the last active tab is shared by every instance and restored the next time
		/// the form is loaded.
		/// </summary>
		static Int32 PageTabIndex = 0;
		private GridCheckBind<EnVCSquad> MainProvider;
		/// <summary>
		/// Filled by MakeTreeNode while the tree is built, so it must exist before
		/// InitializeTreeControl runs.
		/// </summary>
		private ISet20<long> userSquadIdLs;
		/// <summary>
		///  选择的班级类
		/// </summary>
		private IList<EnVCSquad> ResultSquadLs;

		/// <summary>
		/// Returns null after a cancelled close; it is set only in FormClosing.
		/// </summary>
		public IList<EnVCSquad> GetLoadedSquads()
		{
			return ResultSquadLs;
		}

		private void SetSelectedSquadLs(IList<EnVCSquad> squadLs )
		{
			ResultSquadLs = squadLs;
		}


		public ExportSltFm_Squad()
		{
			InitializeComponent();
		}

		private void ExportSltFm_Squad_Load(object sender, EventArgs e)
		{
			MainTc.SelectedIndex = PageTabIndex;

			MainProvider = new GridCheckBind<EnVCSquad>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null, null, null);
			MainProvider.Comparison = MINEREXCommon.SlnEntityAutoIdComparison<EnVCSquad>;
			userSquadIdLs = new RBTreeSet20<long>();
			InitializeTreeControl();
					

			if (MainTv.Nodes != null && MainTv.Nodes.Count > 0)
			{
				MainTv.SelectedNode = MainTv.Nodes[0];
			}
			// Runs after the binder and the id set are ready, since QueryUc_OnSerach reads both.
			QueryUc.RunQuery();

			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
		}
		/// <summary>
		/// Rebinds the grid with the rows already selected plus the new matches, then selects those
		/// same rows again, so a new search never drops earlier picks.
		/// </summary>
		private void QueryUc_OnSerach(object sender, QueryEventArgs e)
		{
			var textBinds = MainProvider.SelectedObjects;			
			var SerachNamespace = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(e.Name);
			var newSquads = SerachNamespace.Where(x => userSquadIdLs.Contains(x.AutoId)).ToList();
			// Skips squads already selected so the union below has no repeated AutoId.
			var newSquadUsers = newSquads.Where(x => textBinds == null || !textBinds.Any(y => y.AutoId == x.AutoId));
			MainProvider.Binding(textBinds.Union(newSquadUsers).ToList(),
								 VC4WinFmApp.SolutionEngine.Solution.Name + ".班级");
			MainProvider.SelectedObjects = textBinds;
		}

		private void InitializeTreeControl()
		{
			EntityTreeTarget target = EntityTreeTarget.Export;
			EntityTreeNode allNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSquadTree(target, null);
			foreach (EntityTreeNode node in allNode.Nodes)
			{
				MainTv.Nodes.Add(MakeTreeNode(node));
			}
			MainTv.ExpandAll();
		}

		/// <summary>
		/// Builds child group nodes first, then one leaf per member squad; only leaves get a Tag,
		/// and FormClosing and MainTv_DoubleClick use that Tag to tell squads from groups.
		/// </summary>
		private TreeNode MakeTreeNode(EntityTreeNode entityTreeNode)
		{
			TreeNode treeNode = new TreeNode()
			{
				Text = entityTreeNode.Name
			};

			if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
			{
				foreach (EntityTreeNode chlid in entityTreeNode.Nodes)
				{
					treeNode.Nodes.Add(MakeTreeNode(chlid));
				}
			}

			if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
			{
				foreach (EntityIdf userId in entityTreeNode.MemberList)
				{
					EnVCSquad squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad(userId.EntityId);
					TreeNode node = new TreeNode()
					{
						Text = squad.Name,
						Tag = squad
					};
					userSquadIdLs.Add(userId.EntityId);
					treeNode.Nodes.Add(node);
				}
			}

			return treeNode;
		}

		private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
		{
			lock (this)
			{
				// Checks set from code raise AfterCheck with Action Unknown; skipping them stops
				// CheckChildren and CheckParent from setting off this handler again for every node
				// they change.
				if (e.Action != TreeViewAction.Unknown)
				{
					MainTv.SelectedNode = e.Node;
					if (e.Node.Nodes.Count > 0)
					{
						CheckChildren(e.Node);
					}
					CheckParent(e.Node);
				}
			}
		}

		private void CheckChildren(TreeNode treeNode)
		{
			foreach (TreeNode item in treeNode.Nodes)
			{
				item.Checked = treeNode.Checked;
				if (item.Nodes.Count > 0)
				{
					CheckChildren(item);
				}
			}
		}

		/// <summary>
		/// Walks up to the root. A parent is checked only when all of its children are: with 2 of 3
		/// children checked it is cleared.
		/// </summary>
		private void CheckParent(TreeNode treeNode)
		{
			if (treeNode.Parent != null)
			{
				int checkCount = 0;
				foreach (TreeNode item in treeNode.Parent.Nodes)
				{
					if (item.Checked)
					{
						checkCount++;
					}
				}
				treeNode.Parent.Checked = treeNode.Parent.Nodes.Count == checkCount;

				CheckParent(treeNode.Parent);
			}
		}

		private void MainGrid_DoubleClick(object sender, EventArgs e)
		{
			if (MainProvider.Current != null)
			{
				MainProvider.CurrentSelected = !MainProvider.CurrentSelected;
			}
		}

		private void MainTv_DoubleClick(object sender, EventArgs e)
		{
			if (MainTv.SelectedNode != null && MainTv.SelectedNode.Tag != null)
			{
				MainTv.SelectedNode.Checked = !MainTv.SelectedNode.Checked;
			}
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
		/// Yields nodes depth first, each parent before its children, at any depth.
		/// </summary>
		private IEnumerable<TreeNode> AllNodes(TreeNodeCollection treeNodeCollection)
		{
			foreach (TreeNode treeNode in treeNodeCollection)
			{
				yield return treeNode;
				if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
				{
					foreach(var childTreeNode in AllNodes(treeNode.Nodes))
					{
						yield return childTreeNode;
					}
				}
			}
		}

		private void ExportSltFm_Squad_FormClosing(object sender, FormClosingEventArgs e)
		{
			PageTabIndex = MainTc.SelectedIndex;
			if (DialogResult != DialogResult.OK)
			{
				SetSelectedSquadLs(null); 
				return;
			}

			// Only the active tab counts; ticks on the other tab are ignored.
			if (MainTc.TabPages[MainTc.SelectedIndex] == TreeTp)
			{
				// Taking only nodes with a Tag keeps group nodes out of the result.
				var selectedSquads = (AllNodes(MainTv.Nodes).Where(x => x.Checked && x.Tag != null)).Select(x => x.Tag as EnVCSquad).ToList();				
				SetSelectedSquadLs(selectedSquads);
			}
			else
			{
				SetSelectedSquadLs(MainProvider.SelectedObjects);
			}
		}

		private void ExportSltFm_Squad_KeyDown(object sender, KeyEventArgs e)
		{
			// Works on any focused control, because the designer sets KeyPreview; it has no effect
			// on the tree tab.
			if (e.Control && e.KeyCode == Keys.A)
			{
				if (MainTc.SelectedTab == GridTp)
				{
					MainProvider.SelectedAll();
				}
			}
		}
	}
}
