using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 方案检测结果
    /// </summary>
    public class SolutionCheckResult
    {
        /// <summary>
        /// 方案ID
        /// </summary>
        public long SolutionId { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public List<string> ErrorInfoList { get; set; }
    }
}
