/*
 * Holds an entity's time cells of one kind as a list of VcTime values.
 */
using System.Collections.Generic;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体时间格子
    /// </summary>
    [System.Serializable]
    public class EntityTimes
    {
        /// <summary>
        /// 活动类型
        /// </summary>
        public EntityTimeCellKind Kind
        {
            get;
            set;
        }
        /// <summary>
        /// 实体
        /// </summary>
        public EntityIdf Entity
        {
            get;
            set;
        }
        /// <summary>
        /// 时间值
        /// </summary>
        public List<VcTime> Values
        {
            get;
            set;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        public EntityTimes Clone()
        {
            // The copy gets its own identifier and a new list, so adding or removing times in it
            // leaves the original list unchanged; the VcTime items are copied as they are.
            return new EntityTimes()
            {
                Kind = this.Kind,
                Entity = this.Entity == null ? null : this.Entity.Clone(),
                Values = this.Values == null ? null : new List<VcTime>(this.Values),
            };
        }
    }
}
