using System.ComponentModel;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 员工状态
    /// </summary>
    public enum EmployeeState
    {
        /// <summary>
        ///无效
        /// </summary>
        [EnumExtension(0)]
        [Description("无效")]
        Invalid = 0,

        /// <summary>
        /// 在职
        /// </summary>
        [EnumExtension(1)]
        [Description("在职")]
        IsNormal = 1
    }
}
