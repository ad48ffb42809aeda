using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 规则响应
    /// </summary>
    public enum RuleResponse
    {
        /// <summary>
        /// 不提示
        /// </summary>
        [EnumExtension(0)][Description("不提示")]None = 0,
        /// <summary>
        /// 警告
        /// </summary>
        [EnumExtension(1)][Description("警告")]Warning = 1,
        /// <summary>
        /// 错误
        /// </summary>
        [EnumExtension(2)][Description("错误")]Error = 2
    }
}
