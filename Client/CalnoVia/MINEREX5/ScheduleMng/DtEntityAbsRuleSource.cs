using System.Collections.Generic;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 类型半透明的实体用属性值
    /// </summary>
    public class DtEntityAbsRuleSource
    {
        /// <summary>
        /// 所有者/约束
        /// </summary>
        public EntityIdf Entity { get; set; }

        /// <summary>
        /// 约束类型，班级对应教学区技术约束。
        /// </summary>
        public RuleSourceKind RuleSourceKind { get; set; }

        /// <summary>
        /// 约束列表
        /// </summary>
        public IList<VcTimeAbsRule> Rules { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public DtEntityAbsRuleSource()
        {
        }


    }
}
