using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 用户状态
    /// </summary>
    public enum UserState
    {
        /// <summary>
        /// 无效. 0
        /// </summary>
        [EnumExtension(0)][Description("无效")]Invalid = 0,

        /// <summary>
        /// 已启用

        /// </summary>
        [EnumExtension(1)][Description("正常")]IsNormal = 1,

        /// <summary>
        /// 禁用

        /// </summary>
        [EnumExtension(2)][Description("禁用")]IsDisable = 2
    }
}
