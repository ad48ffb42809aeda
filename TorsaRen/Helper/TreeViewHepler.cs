/*
 * Extension methods that flatten a WinForms tree into a list and keep check marks consistent
 * between parents and children. The collection and TreeView overloads feed into the recursive
 * per-node walk, and the filtered queries run over the list it builds. CheckChildren pushes a
 * node's state down, while CheckParent recomputes each ancestor upward.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using TorsaRen.Extend;

namespace Helper
{
    public static class TreeViewHepler
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<TreeNode> GetAllNodes(this TreeNodeCollection nodes)
        {
            List<TreeNode> list = new List<TreeNode>();
            foreach (TreeNode tn in nodes)
            {
                list.AddRange(GetAllNodes(tn));
            }
            return list;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<TreeNode> GetAllNodes(this TreeNode node)
        {
            List<TreeNode> list = new List<TreeNode>();
            if (node.Nodes.Count > 0)
            {
                foreach (TreeNode tn in node.Nodes)
                {
                    list.AddRange(GetAllNodes(tn));
                }
            }
            // The node is added after its descendants, so for root A with child B the list is [B,
            // A].
            list.Add(node);
            return list;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<TreeNode> GetAllNodes(this TreeView tv)
        {
            return GetAllNodes(tv.Nodes);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<TreeNode> GetAllCheckNodes(this TreeView tv)
        {
            List<TreeNode> list = GetAllNodes(tv.Nodes);
            return list.Where(item => item.Checked).ToList();
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<TreeNode> GetNodes(this TreeView tv, PKFunc<TreeNode, bool> func)
        {
            List<TreeNode> list = GetAllNodes(tv.Nodes);
            // The supplied predicate is tested on every node, in the order the walk produced.
            return list.Where(item => func(item)).ToList();
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void CheckChildren(this TreeNode rootNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                // Each child copies the state of its parent, and the recursion then repeats that
                // below it.
                node.Checked = rootNode.Checked;                
                if (node.Nodes.Count > 0)
                    CheckChildren(node);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void CheckParent(this TreeNode childNode)
        {
            if (childNode.Parent != null)
            {
                int count = 0;
                foreach (TreeNode node in childNode.Parent.Nodes)
                    if (node.Checked) count++;
                // The parent is checked only when all of its children are, so one unchecked child
                // unchecks it; the call then moves up a level until the root.
                childNode.Parent.Checked = childNode.Parent.Nodes.Count == count;
                CheckParent(childNode.Parent);
            }
        }
    }
}
