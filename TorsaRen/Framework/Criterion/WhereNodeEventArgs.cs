/*
 * Event-argument type specialising the generic EventArgs base for IWhereNode.
 */
using System;

using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    public class WhereNodeEventArgs: EventArgs<IWhereNode>
    {
        public WhereNodeEventArgs() : base() { }
    }
}
