/*
 * Pairs one entity with its list of time rules. Clone copies the entity through its own Clone and
 * places the rules in a new list, keeping null members null.
 */
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体 上课的时间 关系数据模型
    /// </summary>
    [Serializable]
    public class EntityAbsRules
    {
        public EntityIdf Entity { get; set; }
        public List<VcTimeAbsRule> Values { get; set; }
        public EntityAbsRules Clone()
        {
            return new EntityAbsRules()
            {
                Entity = this.Entity == null ? null : this.Entity.Clone()
                ,
                Values = this.Values == null ? null : new List<VcTimeAbsRule>(this.Values)
            };
        }
    }
}
