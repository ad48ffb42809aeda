/*
 * Static helpers over WinForms tree nodes: expanding a set number of levels, pushing a node's
 * check state down to its descendants and pulling an all-children-checked state up through its
 * ancestors, and depth-first walks. Each helper recurses through Nodes collections and keeps no
 * state.
 */
using TorsaRen.Extend;

using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Action
{
    public static class ExTreeView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExpandTo(TreeView tree, int deep)
        {
            // deep counts the levels to expand: 1 expands only the top-level nodes, 2 also expands
            // their children through the private overload, and 0 or less does nothing.
            if (deep > 0 && tree.Nodes.Count > 0)
            {
                foreach (TreeNode node in tree.Nodes)
                {
                    node.Expand();
                    if(deep > 1)
                    ExpandTo(node, deep - 1);
                }
            }
        }

        /// <summary>
        /// Expands every child of treeNode and goes one level further while deep is above 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExpandTo(TreeNode treeNode, int deep)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Expand();
                if (deep > 1 && node.Nodes.Count > 0)
                    ExpandTo(node, deep - 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetChildChecked(TreeNode node)
        {
            if (node == null || node.Nodes == null)
            {
                return;
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                // Each child copies the parent's state, so unchecking a node also unchecks its
                // whole subtree.
                childNode.Checked = node.Checked;
                if (childNode.Nodes.Count > 0)
                    SetChildChecked(childNode);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetParentChecked(TreeNode node)
        {
            if (node.Parent != null)
            {
                var checkedCount = 0;
                foreach (TreeNode childNode in node.Parent.Nodes)
                {
                    if (childNode.Checked)
                        checkedCount++;
                }
                // The parent is checked only when all of its children are, so one unchecked
                // sibling clears it, and the recursion carries the result up to the root.
                node.Parent.Checked = node.Parent.Nodes.Count == checkedCount;
                SetParentChecked(node.Parent);
            }
        }

        /// <summary>
        /// 遍历所有节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ForEach(TreeNodeCollection nodes, Action<TreeNode> action)
        {
            if (nodes == null)
            {
                return;
            }
            // Pre-order: action sees each node before its descendants.
            foreach (TreeNode node in nodes)
            {
                action(node);
                if(node.Nodes != null && node.Nodes.Count > 0)
                    ForEach(node.Nodes, action);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Any(TreeNodeCollection nodes, PKFunc<TreeNode, bool> action)
        {
            if (nodes == null)
            {
                return false;
            }
            foreach (TreeNode node in nodes)
            {
                // Stops at the first node, in pre-order, for which action returns true.
                if (action(node))
                {
                    return true;
                }
                else
                {
                    if (node.Nodes != null && node.Nodes.Count > 0)
                    {
                        if(Any(node.Nodes, action))
                            return true;
                    }
                }
            }
            return false;
        }
    }
}
