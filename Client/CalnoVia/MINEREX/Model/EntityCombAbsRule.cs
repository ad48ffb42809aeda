/*
 * Pairs two entities with one list of time rules that applies to their combination, and can be
 * copied independently of the original.
 */
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 组合实体 上课的时间 关系数据模型 entity1 和 entity2
    /// </summary>
    [Serializable]
    public class EntityCombAbsRule
    {
        public EntityIdf Entity1 { get; set; }
        public EntityIdf Entity2 { get; set; }
        public List<VcTimeAbsRule> Values { get; set; }
        /// <summary>
        /// Each entity is cloned separately, and the rules are put into a new list. Any member that
        /// is null stays null in the copy.
        /// </summary>
        public EntityCombAbsRule Clone()
        {
            return new EntityCombAbsRule()
            {
                Entity1 = this.Entity1 == null ? null : this.Entity1.Clone()
                , 
                Entity2 = this.Entity2 == null ? null : this.Entity2.Clone()
                ,
                Values = this.Values == null ? null : new List<VcTimeAbsRule>(this.Values)
            };
        }
    }
}
