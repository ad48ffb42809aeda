/*
 * Turns a flat list of items into a forest of Node objects. Each item is keyed by selectPredicate,
 * a parent key is derived from that key, and the node is hung under the node with that parent key
 * or kept at the top level. Siblings come out in key order because nodes are visited from a
 * SortedList.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using TorsaRen.Extend;

namespace CalnoVia.MINEREX.BizLogic
{
    public class TreeCodeBuilder<T>
    {
        ///<summary>
        ///Source which are need pk and parent pk
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeCodeBuilder(IList<T> source, PKFunc<T, string> selectPredicate, PKFunc<string, string> selectParentCode)
        {
            // Nodes is set first, so a null or empty source yields an empty top-level list rather
            // than null.
            this.Nodes = new List<Node>();
            if (source == null || source.Count == 0)
                return;
            SortedList<string, Node> listNode = new SortedList<string, Node>();
            foreach (T item in source)
                listNode.Add(selectPredicate(item), new Node() { Value = item });
            foreach (Node node in listNode.Values)
            {
                // The parent key is derived from the child's key rather than from the item; for
                // example, if selectParentCode maps "0101" to "01", that node goes under "01".
                string strParentCode = selectParentCode(selectPredicate(node.Value));
                if (string.IsNullOrEmpty(strParentCode))
                    this.Nodes.Add(node);
                else
                {
                    // If no item has the parent key, the node goes to the top level instead of
                    // being dropped.
                    if (listNode.ContainsKey(strParentCode))
                    {
                        var pNode = (Node)listNode[strParentCode];
                        // A node's child list stays null until its first child arrives, so leaves
                        // have null Nodes.
                        if (pNode.Nodes == null)
                            pNode.Nodes = new List<Node>();
                        pNode.Nodes.Add(node);
                    }
                    else
                        this.Nodes.Add(node);
                }
            }
        }

        private IList<Node> _nodes;
        public IList<Node> Nodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._nodes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._nodes = value;}
        }

        public class Node
        {
            private T _value;
            public T Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this._value; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this._value = value;}
            }

            private IList<TreeCodeBuilder<T>.Node> _nodes;
            public IList<TreeCodeBuilder<T>.Node> Nodes
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this._nodes; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this._nodes = value;}
            }
        }
    }
}
