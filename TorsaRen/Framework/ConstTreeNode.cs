/*
 * A tree node for a set of constants. Each node holds an id, a name, a check flag, a parent and a
 * child list that is created lazily, plus optional attribute objects that supply its display text
 * and tooltip. Children are added with AddItem, unchecked children are pruned by
 * SelectCheckedItem, and the subtree is walked depth-first by EachAllChild. Clone copies the
 * subtree deeply, while ValueClone makes a shallow copy.
 */
namespace TorsaRen.Framework
{
	#region using

	using System.Collections;
	using System.Collections.Generic;
	#endregion

	/// <summary>
	/// 常量集的节点
	/// </summary>
	public class ConstTreeNode
	{
		#region 成员&属性

		/// <summary>
		/// 是否被选中
		/// </summary>
		public bool Checked { get; set; }

		/// <summary>
		/// 顶点编号
		/// </summary>
		public int Id { get; internal set; }

		/// <summary>
		/// 显示文本
		/// </summary>
		public string Text
		{
			get
			{
				// Name is used only when no node attribute is attached; an attached attribute's
				// Text is returned even if it is null.
				if (NodeAttribute != null)
					return NodeAttribute.Text;

				return Name;
			}
		}

		/// <summary>
		/// 提示文本
		/// </summary>
		public string ToolTipText
		{
			get
			{
				if (NodeAttribute != null)
					return NodeAttribute.ToolTipText;

				return null;
			}
		}

		/// <summary>
		/// 父亲编号
		/// </summary>
		public ConstTreeNode Parent { get; internal set; }

		/// <summary>
		/// 子顶点集合
		/// </summary>
		public List<ConstTreeNode> Items { get; internal set; }

		/// <summary>
		/// 顶点的名称
		/// </summary>
		internal string Name { get; set; }

		/// <summary>
		/// 节点标记的特性
		/// </summary>
		internal ConstNodeAttribute NodeAttribute { get; set; }

		/// <summary>
		/// 常量集场景特性
		/// </summary>
		internal ConstTreeSceneAttribute SceneAttribute { get; set; }

		#endregion

		#region 方法

		/// <summary>
		/// 添加新的子顶点到集合
		/// </summary>
		/// <param name="value"></param>
		internal void AddItem(ConstTreeNode value)
		{
			// Items stays null until the first add, so leaf nodes have a null Items and readers
			// must check for it.
			if (Items == null)
				Items = new List<ConstTreeNode>();

			Items.Add(value);
		}

		/// <summary>
		/// 选择被选中的子顶点
		/// </summary>
		internal void SelectCheckedItem()
		{
			if (Items != null && Items.Count != 0)
			{
				// Walking backwards keeps indices valid as RemoveAt shifts later items; only
				// direct children are pruned, not grandchildren.
				for (int i = Items.Count - 1; i >= 0; i--)
				{
					if (!Items[i].Checked)
						Items.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// 遍历所有子顶点
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ConstTreeNode> EachAllChild()
		{
			if (this.Items != null)
			{
				foreach (ConstTreeNode rItem in Items)
				{
					// Pre-order: for children B (which has child C) and D the order is B, C, D;
					// the node itself is never yielded.
					yield return rItem;

					foreach (ConstTreeNode rSubItem in rItem.EachAllChild())
						yield return rSubItem;
				}
			}
		}

		/// <summary>
		/// 克隆全部内容
		/// </summary>
		/// <returns></returns>
		public ConstTreeNode Clone()
		{
			ConstTreeNode rRes = this.MemberwiseClone() as ConstTreeNode;

			if (this.NodeAttribute != null)
				rRes.NodeAttribute = this.NodeAttribute.Clone();
			if (this.SceneAttribute != null)
				rRes.SceneAttribute = this.SceneAttribute.Clone();

			if (this.Items != null)
			{
				// Children get a fresh list of deep copies; each copied child's Parent comes
				// unchanged from MemberwiseClone of its source child.
				rRes.Items = new List<ConstTreeNode>();
				foreach (ConstTreeNode rChild in this.Items)
					rRes.Items.Add(rChild.Clone());
			}

			return rRes;
		}

		/// <summary>
		/// 克隆前仅赋值数据，不克隆顶点的结构和特性对象
		/// </summary>
		/// <returns></returns>
		public ConstTreeNode ValueClone()
		{
			// Items, Parent and the attribute objects are shared with the source node, so editing
			// the copy's child list also edits the original's.
			ConstTreeNode rRes = this.MemberwiseClone() as ConstTreeNode;
			return rRes;
		}

		/// <summary>
		/// 对象显示字符串
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// For example, a checked node 5 named Foo gives "[+]5:Foo".
			return $"{(this.Checked ? "[+]" : "[ ]")}{this.Id}{":"}{this.Name}";
		}

		#endregion
	}
}
