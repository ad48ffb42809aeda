/*
 * Builds a tree of ConstTreeNode objects by reflection from a root class and caches it, with two
 * lookup dictionaries, once per root type. Public static integer fields become leaves and public
 * nested classes become branches, including nested classes declared on base classes. Callers work
 * on clones of the cached tree. GetTree can narrow a tree to the nodes tagged with given scene
 * ids, and GetTreeNode finds one node by leaf value or by branch type. SetSelect and GetSelect
 * copy a set of checked ids onto a tree and read it back.
 */
namespace TorsaRen.Framework
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using TorsaRen.Extend;

	public static class ConstTreeBuilder
	{
		/// <summary>
		/// Cache keyed by root type; every read and write takes a lock on the dictionary itself.
		/// </summary>
		private static IDictionary<Type, ConstTreeDataBag> DataBagDict = new Dictionary<Type, ConstTreeDataBag>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ConstTreeNode GetTree(Type constTreeType, params int[] sceneList)
		{
			var constTreeDataBag = GetConstTreeDataBag(constTreeType);

			// Work happens on Clone() of the cached root, and Parent links are then set again on
			// the copy by UpdateParent.
			var sourceTree = constTreeDataBag.Root.Clone();
			if (sourceTree.Items != null && sourceTree.Items.Count > 0)
			{
				UpdateParent(sourceTree);
			}

			//没有场景就直接返回
			if (sceneList == null || sceneList.Length == 0)
			{
				return sourceTree;
			}

			var sceneSet = TelriRio2.ToHashSet<int>(sceneList);
			var all = ExIList.ToList<ConstTreeNode>(sourceTree.EachAllChild());
			foreach (var item in all)
			{
				// A node is marked when its scene ids share at least one value with the request,
				// e.g. request {2}: SceneIds {1,2} is marked, {3} is not, and a node without the
				// attribute is not.
				item.Checked = item.SceneAttribute != null &&
				               item.SceneAttribute.SceneIds != null &&
				               TelriRio2.Any<int>(item.SceneAttribute.SceneIds, x => sceneSet.Contains(x));
			}
			if (sourceTree.Items != null && sourceTree.Items.Count > 0)
			{
				// Pushes marks downward, so every descendant of a marked node is also marked and
				// tagging a branch keeps its whole subtree.
				MarkChildItemsChecked(sourceTree, false);
			}
			// Then pushes marks upward, so the path from each marked node to the root is marked
			// too.
			foreach (var item in all)
			{
				if (item.Checked)
				{
					// 将所有父项设置为 Checked
					for (var p = item.Parent; p != null; p = p.Parent)
					{
						p.Checked = true;
					}
				}
			}
			// The node list is taken before any SelectCheckedItem call, with the root appended
			// last.
			var resultList = ExIList.ToList<ConstTreeNode>(sourceTree.EachAllChild());
			resultList.Add(sourceTree);
			foreach (var item in resultList)
			{
				item.SelectCheckedItem();
			}

			// Clears the scene marks on descendants so they are not read as selections; the root's
			// flag keeps the value set above.
			foreach (var item in sourceTree.EachAllChild())
			{
				item.Checked = false;
			}
			return sourceTree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpdateParent(ConstTreeNode node)
		{
			foreach (var item in node.Items)
			{
				item.Parent = node;
				if (item.Items != null && item.Items.Count > 0)
				{
					UpdateParent(item);
				}
			}
		}

		/// <summary>
		/// 标记已选中节点
		/// </summary>
		/// <param name="node">需标记的根节点</param>
		/// <param name="isChecked">是否已选中此根节点</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void MarkChildItemsChecked(ConstTreeNode node, bool isChecked)
		{
			foreach (var item in node.Items)
			{
				item.Checked = item.Checked || isChecked;
				if (item.Items != null && item.Items.Count > 0)
				{
					MarkChildItemsChecked(item, item.Checked);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSelect(ConstTreeNode root, IList<int> values)
		{
			// Used as a set: zeros and duplicates are dropped, and a null list leaves every node
			// unchecked.
			var dict = new Dictionary<int, bool>();
			if (values != null)
			{
				foreach (var item in values)
				{
					if (item != 0 && !dict.ContainsKey(item))
					{
						dict.Add(item, true);
					}
				}
			}

			// Example: values {0,5,5} checks only the nodes whose Id is 5 and unchecks all others,
			// the root included.
			root.Checked = dict.ContainsKey(root.Id);
			foreach (var item in root.EachAllChild())
			{
				item.Checked = dict.ContainsKey(item.Id);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IList<int> GetSelect(ConstTreeNode root)
		{
			var result = new List<int>();
			// Ids of 0 are never returned, which matches the build rule that leaf values cannot be
			// 0.
			if (root.Checked && root.Id != 0)
				result.Add(root.Id);
			foreach (var item in root.EachAllChild())
			{
				if (item.Checked && item.Id != 0)
					result.Add(item.Id);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ConstTreeNode GetTreeNode(Type constTreeType, int id)
		{
			var constTreeDataBag = GetConstTreeDataBag(constTreeType);

			ConstTreeNode value;
			// Looks up leaves only, by constant value; an unknown value gives null rather than an
			// exception.
			if (!constTreeDataBag.DescriptionDict_Leaf.TryGetValue(id, out value))
			{
				return null;
			}

			return value.ValueClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ConstTreeNode GetTreeNode(Type constTreeType, Type type)
		{
			var constTreeDataBag = GetConstTreeDataBag(constTreeType);

			ConstTreeNode value;
			// Looks up branches only, keyed by the nested class that produced them.
			if (!constTreeDataBag.DescriptionDict_Branch.TryGetValue(type, out value))
			{
				return null;
			}

			return value.ValueClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ConstTreeNode BuileConstTreeByClass(Type type,ConstTreeDataBag rootDataBag)
		{
			var tree = new ConstTreeNode
			{
				Name = type.Name,
				NodeAttribute = type.GetCustomAttribute<ConstNodeAttribute>(true),
				SceneAttribute = type.GetCustomAttribute<ConstTreeSceneAttribute>(true)
			};

			// Registered before its members are scanned, so a class with no constants is still
			// found.
			rootDataBag.DescriptionDict_Branch.Add(type,tree);

			// FlattenHierarchy also brings in the public static fields of base classes.
			var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			if (fields.Length != 0)
			{
				foreach (var fieldInfo in fields)
				{
					// 如果是整数类型
					if (fieldInfo.FieldType == typeof(int) || fieldInfo.FieldType == typeof(Int16) || fieldInfo.FieldType == typeof(Int64))
					{
						// Int16 and Int64 values are narrowed to int; an Int64 outside the int
						// range makes Convert throw.
						var val = Convert.ToInt32(fieldInfo.GetValue(null));
						if (val == 0)
						{
							throw new Exception("常量值不能为0。");
						}

						var node = new ConstTreeNode
						{
							Name = fieldInfo.Name,
							Id = val,
							NodeAttribute = fieldInfo.GetCustomAttribute<ConstNodeAttribute>(true),
							SceneAttribute = fieldInfo.GetCustomAttribute<ConstTreeSceneAttribute>(true)
						};

						tree.AddItem(node);
						// Values must be unique across the whole root type, because the leaf
						// dictionary is shared by all branches. The exception stops the build, so
						// nothing is cached for that type.
						if (rootDataBag.DescriptionDict_Leaf.ContainsKey(val))
						{
							throw new Exception("值已经存在，请修改枚举值，值：" + val);
						}
						rootDataBag.DescriptionDict_Leaf.Add(val, node);
					}
				}
			}

			/// 遍历基类型的嵌套类型
			var allTypes = TelriRio2.ToList<Type>(type.GetNestedTypes(BindingFlags.Public));
			/// 不要用递归，会导致无论是重复引用了基类/接口中的同名子类或子类重写接口都会导致重复数据
			for (var load = type.BaseType; load != typeof(object); load = load.BaseType)
			{
				// Walks the base chain up to object and appends each base's public nested types to
				// the list.
				var bindingAttr = load.GetNestedTypes(BindingFlags.Public);
				ExIList.Append<Type>(bindingAttr, allTypes);
			}

			if (allTypes.Count > 0)
			{
				foreach (var subType in allTypes)
				{
					// Only nested classes become branches; nested structs, enums and interfaces
					// are skipped.
					if (subType.IsClass)
					{
						tree.AddItem(BuileConstTreeByClass(subType, rootDataBag));
					}
				}
			}

			// 关于序号进行二次排序，不要调整常量树的创建逻辑，因为这样的描述是不规范的，常量树就是常量树，就应该是表示“关系”的树
			// 且已经具备良好的展示树，不应该再将其作为序号的标记的一部分，这样会导致操作不统一。
			if (tree.Items == null || tree.Items.Count <= 1)
			{
				return tree;
			}

			// Sorting happens only if at least one child has a non-zero Sequence.
			var needSort = false;
			foreach (var item in tree.Items)
			{
				if (item.NodeAttribute == null || item.NodeAttribute.Sequence == 0)
					continue;
				needSort = true;
				break;
			}
			if (needSort)
			{
				tree.Items.Sort(Comparison);
			}

			return tree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int Comparison(ConstTreeNode x, ConstTreeNode y) { return (x.NodeAttribute == null ? 0 : x.NodeAttribute.Sequence) - (y.NodeAttribute == null ? 0 : y.NodeAttribute.Sequence); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ConstTreeDataBag GetConstTreeDataBag(Type constTreeType)
		{
			ConstTreeDataBag constTreeDataBag;
			bool found;
			// The lookup happens under the lock, but the build runs outside it, so two threads can
			// build the same type. Only the first result is stored, and each thread returns the
			// bag it built.
			lock (DataBagDict)
			{
				found = DataBagDict.TryGetValue(constTreeType, out constTreeDataBag);
			}
			if (!found)
			{
				constTreeDataBag = new ConstTreeDataBag
				{
					DescriptionDict_Leaf = new Dictionary<int, ConstTreeNode>(),
					DescriptionDict_Branch = new  Dictionary<Type, ConstTreeNode>(),
				};
				constTreeDataBag.Root = BuileConstTreeByClass(constTreeType, constTreeDataBag);
                 
				if (constTreeDataBag.Root.Items != null && constTreeDataBag.Root.Items.Count > 0)
				{
					// Parent links are set once on the cached root.
					SetParent(constTreeDataBag.Root);
				}
				lock (DataBagDict)
				{
					if (!DataBagDict.ContainsKey(constTreeType))
					{
						DataBagDict.Add(constTreeType, constTreeDataBag);
					}
				}
				
			}
			return constTreeDataBag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetParent(ConstTreeNode node)
		{
			foreach (ConstTreeNode item in node.Items)
			{
				item.Parent = node;
				if (item.Items != null && item.Items.Count > 0)
				{
					SetParent(item);
				}
			}
		}
	}
}
