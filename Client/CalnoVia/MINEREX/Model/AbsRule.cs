using CalnoVia.MINEREX.Model;
using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 规则状态
    /// </summary>
    public enum AbsRule
    {
        /// <summary>
        /// 默认  标准
        /// </summary>
        [EnumExtension(0)]
        [Description("标准")]
        Common = 0,

        /// <summary>
        /// 推荐
        /// </summary>
        [EnumExtension(1)]
        [Description("较合适")]
        Fine = 1,

        /// <summary>
        /// 非常推荐
        /// </summary>
        [EnumExtension(2)]
        [Description("非常好")]
        Best = 2,

        /// <summary>
        /// 其中之一 打回
        /// </summary>
        [EnumExtension(-1)]
        [Description("较差")]
        Ill = -1,

        /// <summary>
        /// 绝对排斥
        /// </summary>
        [EnumExtension(-2)]
        [Description("禁排")]
        Estop = -2,

        /// <summary>
        /// 固定排课  不可强排
        /// </summary>
        [EnumExtension(-3)]
        [Description("固排")]
        PreEdit = -3
    }
}
