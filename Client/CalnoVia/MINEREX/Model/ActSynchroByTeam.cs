using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 班级级集聚
    /// </summary>
    public enum ActSynchroByTeam
    {
        /// <summary>
        /// 不做要求
        /// </summary>
        [EnumExtension(0)][Description("不做要求")]None = 0,
        /// <summary>
        /// 同步
        /// </summary>
        [EnumExtension(1)][Description("一致")]Synchro = 1,
        /// <summary>
        /// 同步且集聚
        /// </summary>
        [EnumExtension(2)][Description("一致并聚集")]SynchroAndCollect = 2
    }
}
