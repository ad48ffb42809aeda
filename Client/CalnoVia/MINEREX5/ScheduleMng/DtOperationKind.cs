/*
 * Lists the operation kinds used in schedule management, each tagged with a Description label;
 * values are sequential codes, so IsPerfect numerically equals IsFuscator|IsStir.
 */
using System.ComponentModel;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public enum DtOperationKind
    {
        /// <summary>
        /// None carries an empty Description.
        /// </summary>
        [Description]
        None = 0x0,
        // 摘要:
        //     混淆
        [Description("混淆")]
        IsFuscator = 0x1,
        // 摘要:
        //     劣化扰动
        [Description("劣化扰动")]
        IsStir = 0x2,
        // 摘要:
        //     优化
        [Description("优化")]
        IsPerfect = 0x3,
        // 摘要:
        //     排课
        [Description("排课")]
        IsSchedule = 0x4,
    }
}
