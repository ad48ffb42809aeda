using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Result of comparing an imported row with existing data. Values 1 to 3 are failures, 4 and 5
    /// mean nothing to do, and 6 to 8 are the change to apply. Each EnumExtension number equals its
    /// enum value.
    /// </summary>
    public enum DataMergeResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumExtension(0)][Description("未知")]
        Unknown = 0,
        /// <summary>
        /// cr_NewValueIsFail：导入的值错误
        /// </summary>
        [EnumExtension(1)][Description("导入的值错误")]
        NewValueIsFail = 1,
        /// <summary>
        /// cr_IsDuplicate：数据重复
        /// </summary>
        [EnumExtension(2)][Description("数据重复")]
        IsDuplicate = 2,
        /// <summary>
        /// cr_RelationIsFail：数据关系错误
        /// </summary>
        [EnumExtension(3)][Description("数据关系错误")]
        RelationIsFail = 3,
        /// <summary>
        /// cr_IsSame：'='
        /// </summary>
        [EnumExtension(4)][Description("=")]
        IsSame = 4,
        /// <summary>
        ///cr_IsEmpty：空数据
        /// </summary>
        [EnumExtension(5)][Description("空数据")]
        IsEmpty = 5,
        /// <summary>
        /// cr_ToAdd"增加"
        /// </summary>
        [EnumExtension(6)][Description("增加")]
        ToAdd = 6,
        /// <summary>
        /// cr_ToUpdate
        ///  "更新"
        /// </summary>
        [EnumExtension(7)][Description("更新")]
        ToUpdate = 7,
        /// <summary>
        ///cr_ToDelete ,"删除"
        /// </summary>
        [EnumExtension(8)][Description("删除")]
        ToDelete = 8
    }
}
