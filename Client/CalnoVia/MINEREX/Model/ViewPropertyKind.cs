using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 视图呈现属性. 全小写
    /// </summary>
    public enum ViewPropertyKind
    {
        /// <summary>
        /// Invalid means no property is shown. Name and ShortName choose which text of an entity a
        /// view displays.
        /// </summary>
        [EnumExtension(0)][Description("空")]Invalid = 0,
        /// <summary>
        /// 名称
        /// </summary>
        [EnumExtension(1)][Description("显示")]Name = 1,
        /// <summary>
        /// 简称
        /// </summary>
        [EnumExtension(2)][Description("显示简称")]ShortName = 2
    }//end enum;
}
