using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using System;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 操作历史
    /// </summary>
    public class DtOperationHistory : DtOperation
    {
        /// <summary>
        /// 设置方案
        /// </summary>
        public long SolutionId { get; set; }

        /// <summary>
        /// 执行实体
        /// { 组建Idf / 课表编辑行Idf / 格子Idf }
        /// </summary>
        public EntityIdf EntityOfExecute { get; set; }

        /// <summary>
        /// 执行操作时间
        /// </summary>
        public DateTime TimeOfExecute { get; set; }
        
        /// <summary>
        /// 是否保存的了，未保存的是编辑步
        /// </summary>
        public bool IsSaved { get; set; }

        /// <summary>
        /// 编辑动作描述
        /// </summary>
        public string ActionInfo { get; set; }
    }
}
