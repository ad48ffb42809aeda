/*
 * Builds, once for each type argument T, a tree of descriptive nodes by reflection: public static
 * integer fields of T become leaves and public nested classes become branches, each described by
 * its FunNodeAttribute. The static constructor walks the type recursively through BuileConstTree
 * and fills two lookup tables, one keyed by field value and one by type, then stores the root.
 * Callers get a clone of the root from GetTree, or look up the cached nodes directly by id or by
 * type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework
{
    public static class FunTree<T>
    {
        static IDictionary<int, FunTreeNode> DescriptionDict_Leaf { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        static IDictionary<Type, FunTreeNode> DescriptionDict_Branch { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        static FunTreeNode Root { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FunTree()
        {
            Dictionary<int, FunTreeNode> dict_leaf = new Dictionary<int, FunTreeNode>();
            Dictionary<Type, FunTreeNode> dict_branch = new Dictionary<Type, FunTreeNode>();

            // The tree is built into locals first, so a zero or duplicate id throws before any
            // property is set; that exception surfaces as a TypeInitializationException and
            // FunTree<T> cannot be used afterwards.
            var root = BuileConstTree(typeof(T), null, dict_branch, dict_leaf);

            DescriptionDict_Branch = dict_branch;
            DescriptionDict_Leaf = dict_leaf;
            Root = root;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FunTreeNode GetTree()
        {
            // Root itself is never handed out; callers receive Root.Clone() instead.
            return Root.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FunTreeNode BuileConstTree(Type type, int[] parentEnabledBizScene
            , IDictionary<Type, FunTreeNode> descriptionDict_Branch
            , IDictionary<int, FunTreeNode> descriptDict_Leaf)
        {
            // A type without FunNodeAttribute still gets a node whose text is the type name, but
            // the parent's enabled scenes are not passed to that node.
            var attrs = type.GetCustomAttributes(typeof(FunNodeAttribute), true);

            FunTreeNode result;
            if (attrs.Length > 0)
                result = new FunTreeNode(type.Name, parentEnabledBizScene, attrs[0] as FunNodeAttribute);
            else
                result = new FunTreeNode
                {
                    Name = type.Name,
                    Value = new FunNodeAttribute
                    {
                        Text = type.Name
                    }
                };
            if (descriptionDict_Branch != null)
                descriptionDict_Branch.Add(type, result);

            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            if (fields != null)
            {
                foreach (var field in fields)
                {
                    // Only int, short and long fields become leaves; static fields of any other
                    // type are ignored.
                    if (field.FieldType == typeof(int) || field.FieldType == typeof(short) || field.FieldType == typeof(long))
                    {
                        // Zero is rejected as an id, and a long value outside the int range makes
                        // Convert.ToInt32 throw.
                        var id = Convert.ToInt32(field.GetValue(null));
                        if (id == 0)
                            throw new Exception("发现非法值Funtest'0'");

                        var ats = field.GetCustomAttributes(typeof(FunNodeAttribute), true);

                        FunTreeNode leaf;
                        if (ats.Length > 0)
                            leaf = new FunTreeNode(field.Name, result.Value.EnabledBizScene, ats[0] as FunNodeAttribute)
                            {
                                Id = id
                            };
                        else
                            leaf = new FunTreeNode
                            {
                                Id = id,
                                Name = field.Name,
                                Value = new FunNodeAttribute
                                {
                                    Text = field.Name
                                }
                            };
                        result.AddItem(leaf);

                        // One leaf dictionary is shared across the whole recursion, so ids must be
                        // unique across every nested class of T, not only within one class.
                        if (descriptDict_Leaf != null)
                        {
                            if (descriptDict_Leaf.ContainsKey(id))
                                throw new Exception("重复的FunTest" + id);
                            descriptDict_Leaf.Add(id, leaf);
                        }
                    }
                }
            }
            // Leaves are added before nested branches, so when no Sequence is set the fields come
            // first and the nested classes follow.
            var nestedTypes = type.GetNestedTypes(BindingFlags.Public);
            if (nestedTypes != null)
            {
                foreach (var field_type in nestedTypes)
                {
                    if (field_type.IsClass)
                        result.AddItem(BuileConstTree(field_type, result.Value.EnabledBizScene, descriptionDict_Branch, descriptDict_Leaf));
                }
            }

            // Sorting is skipped when no child has a nonzero Sequence, which keeps reflection
            // order; otherwise children sort ascending, so sequences 3, 0, 1 become 0, 1, 3.
            if (result.Items == null || result.Items.Count <= 1)
                return result;

            bool hasSequence = false;
            foreach (var item in result.Items)
            {
                if (item.Value.Sequence != 0)
                {
                    hasSequence = true;
                    break;
                }
            }
            if (hasSequence)
                result.Items.Sort(Comparison);
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int Comparison(FunTreeNode x, FunTreeNode y)
        {
            // A negative result puts x before y.
            return x.Value.Sequence - y.Value.Sequence;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FunTreeNode GetTreeNode(int id)
        {
            FunTreeNode node;
            // Returns the cached node itself rather than a clone, or null for an unknown id.
            if (!DescriptionDict_Leaf.TryGetValue(id, out node))
                return null;
            return node;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FunTreeNode GetTreeNode(Type type)
        {
            FunTreeNode node;
            if (!DescriptionDict_Branch.TryGetValue(type, out node))
                return null;
            return node;
        }
    }
}
