/*
 * Builds a tree of function nodes, each holding a cloned FunNodeAttribute whose scene list is the
 * parent's scenes followed by its own. Children are attached with AddItem, walked depth-first by
 * EachItem and copied recursively by Clone, while IsEnabled tests a scene against the merged list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TorsaRen.Framework
{
	public class FunTreeNode
	{
		public int Id { get; set; }
		public bool Checked { get; set; }
		public string Name { get; set; }
		public FunNodeAttribute Value { get; set; }
		public List<FunTreeNode> Items { get; set; }

		public FunTreeNode()
		{
		}

		/// <summary>
		/// Example: parent scenes {1,2} with attribute scenes {3} give {1,2,3}; a null attribute
		/// list gives {1,2}; a null or empty parent list keeps the attribute's own list.
		/// </summary>
		public FunTreeNode(string name, int[] parentEnabledBizScene, FunNodeAttribute attribute)
		{
			this.Name = name;
			this.Value = attribute.Clone();
			if (string.IsNullOrEmpty(Value.Text))
				Value.Text = Name;
			if (parentEnabledBizScene == null || parentEnabledBizScene.Length == 0)
			{
				// Here the node takes the attribute's array reference itself rather than the copy
				// made by Clone.
				Value.EnabledBizScene = attribute.EnabledBizScene;
			}
			else
			{
				Value.EnabledBizScene = new int[parentEnabledBizScene.Length + (attribute.EnabledBizScene == null ? 0 : attribute.EnabledBizScene.Length)];
				parentEnabledBizScene.CopyTo(Value.EnabledBizScene, 0);
				if (attribute.EnabledBizScene != null && attribute.EnabledBizScene.Length > 0)
					attribute.EnabledBizScene.CopyTo(Value.EnabledBizScene, parentEnabledBizScene.Length);
			}
		}

		public void AddItem(FunTreeNode value)
		{
			if (Items == null)
				Items = new List<FunTreeNode>();
			Items.Add(value);
		}

		public IEnumerable<FunTreeNode> EachItem()
		{
			if (Items == null)
				yield break;
			foreach (var item in Items)
			{
				yield return item;
				// Pre-order walk: each child is yielded before its descendants, and the node
				// itself is not included.
				foreach (var sub in item.EachItem())
				{
					yield return sub;
				}
			}
		}

		public FunTreeNode Clone()
		{
			// Children are cloned recursively, but Value is shared by reference between the
			// original and the copy.
			var result = MemberwiseClone() as FunTreeNode;
			if (this.Items != null)
			{
				result.Items = new List<FunTreeNode>();
				foreach (var item in this.Items)
					result.Items.Add(item.Clone());
			}
			return result;
		}

		public bool IsEnabled(int bizScene)
		{
			// A scene of 0 or a null or empty scene list counts as enabled in every scene.
			if (bizScene == 0 || this.Value.EnabledBizScene == null || this.Value.EnabledBizScene.Length == 0)
			{
				return true;
			}
			return this.Value.EnabledBizScene.Any(x => x == bizScene);
		}
	}
}
