/*
 * Converts a hierarchy of EntityTreeNode objects into WinForms TreeNode objects. CreateAllNodes
 * maps each root through CreateNodesAndChildNodes. That method recurses into child groups first
 * and then appends leaf nodes for member entities, so within any node the sub-groups come before
 * the members.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.SolutionEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms; 

namespace View.ClientUI.Class
{
    ///<summary>
    ///<para>表示： Class.TreeNodeHelper</para>
    ///<para>摘要： 树形节点辅助类</para>
    /// </summary>
    public class TreeNodeHelper
    {
        /// <summary>
        /// 将节点实体转化为树项集合：<see cref="TreeNode"/>
        /// </summary>
        /// <param name="entityTreeNode"><see cref="EntityTreeNode"/></param>
        /// <returns><see cref="TreeNode"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeNode CreateNodesAndChildNodes(EntityTreeNode entityTreeNode)
        {
            // Group nodes carry only the name as text and leave Tag null, unlike the member leaves
            // below, so a non-null Tag marks a member.
            TreeNode parentTreeNode = new TreeNode
            {
                Text = entityTreeNode.Name
            };

            if (entityTreeNode.Nodes != null
                && entityTreeNode.Nodes.Count > 0)
            {
                // A null or empty Nodes list skips recursion, so a group with no sub-groups yields
                // a node holding only its members.
                foreach (EntityTreeNode ment in entityTreeNode.Nodes)
                    parentTreeNode.Nodes.Add(CreateNodesAndChildNodes(ment));
            }

            if (entityTreeNode.MemberList != null
                && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf entity in entityTreeNode.MemberList)
                {
                    // Each member becomes a leaf whose Tag holds the entity object itself, so the
                    // entity can be read back from the tree node.
                    TreeNode itemNode = new TreeNode
                    {
                        Text = entity.Name,
                        Tag = entity
                    };

                    parentTreeNode.Nodes.Add(itemNode);
                }
            }

            return parentTreeNode;
        }

        /// <summary>
        /// 将节点实体转化为树项集合：<see cref="TreeNode"/>集合
        /// </summary>
        /// <param name="nodes"><see cref="EntityTreeNode"/>集合</param>
        /// <returns>树项集合：<see cref="TreeNode"/>集合</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<TreeNode> CreateAllNodes(IList<EntityTreeNode> nodes)
        {
            var result = new List<TreeNode>();
            // A null list throws when enumerated; an empty list returns an empty result.
            foreach (var node in nodes)
                result.Add(CreateNodesAndChildNodes(node));
            return result;
        }
    }
}
