using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 数据操作类型（导入、还原数据时对每条记录的处理方式）
    /// </summary>
    public enum DbCrud
    {
        /// <summary>
        /// 新增
        /// </summary>
        [Description("新增"), EnumExtension(0)]Create = 0,
        /// <summary>
        /// 修改
        /// </summary>
        [Description("修改"), EnumExtension(1)]Update = 1,
        /// <summary>
        /// 删除
        /// </summary>
        [Description("删除"), EnumExtension(2)]Delete = 2,
        /// <summary>
        /// 还原
        /// </summary>
        [Description("还原"), EnumExtension(3)]Reverse = 3
    }
}
