/*
 * Represents a tree node that pairs an entity identifier with a name, a sequence string, child
 * nodes and an optional member list, all held as plain settable properties.
 */
using CalnoVia.MINEREX.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalnoVia.MINEREX5.SolutionEngine
{
	public class EntityTreeNode
	{
		private EntityIdf _value;

		public EntityIdf Value
		{
			get { return _value; }
			set { _value = value; }
		}

		private string _name;

		public string Name
		{
			get
			{
				// A null MemberList leaves the stored name unchanged; with three members, "Ores"
				// becomes "Ores(3)".
				return _name + (MemberList == null ? "" : string.Format("({0})", MemberList.Count));
			}
			set { _name = value; }
		}

		public string SimpleName
		{
			get
			{
				// Unlike Name, this omits the member count.
				return _name;
			}
		}

		private string _sequence;

		public string Sequence
		{
			get { return _sequence; }
			set { _sequence = value; }
		}


		private IList<EntityTreeNode> _nodes;

		public IList<EntityTreeNode> Nodes
		{
			get { return _nodes; }
			set { _nodes = value; }
		}

		private IList<EntityIdf> _list;

		public IList<EntityIdf> MemberList
		{
			get { return _list; }
			set { _list = value; }
		}
	}
}
