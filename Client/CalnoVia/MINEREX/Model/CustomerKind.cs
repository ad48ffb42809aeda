using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 客户类型
    /// </summary>
    public enum CustomerKind
    {
        /// <summary>
        /// "未知"
        /// </summary>
        [Description("未知")]
        Unknown = 0,
        /// <summary>
        /// "小学"
        /// </summary>
        [Description("小学")]
        K1to6 = 1,
        /// <summary>
        /// "初中"
        /// </summary>
        [Description("初中")]
        K7to9 = 2,
        /// <summary>
        /// "高中"
        /// </summary>
        [Description("高中")]
        K10to12 = 3,
        /// <summary>
        /// "小学及初中"
        /// </summary>
        [Description("小学及初中")]
        K1to9 = 4,
        /// <summary>
        /// "完中"
        /// </summary>
        [Description("完中")]
        K7to12 = 5,
        /// <summary>
        /// "职业教育"
        /// </summary>
        [Description("职业教育")]
        TechnicalSchool = 6,
        /// <summary>
        /// "大学"
        /// </summary>
        [Description("大学")]
        University = 7,
        /// <summary>
        /// "其他"
        /// </summary>
        [Description("其他")]
        OtherKind = 8
    }
    /// <summary>
    /// 客户状态
    /// </summary>
    public enum CustomerState
    {
        /// <summary>
        /// NA
        /// </summary>
        [EnumExtension(0)][Description("NA")]
        IsFree = 0,
        
        /// <summary>
        /// 系统客户
        /// </summary>
        [EnumExtension(1)][Description("系统客户")]
        IsSystem = 1,
        /// <summary>
        /// 正式
        /// </summary>
        [EnumExtension(2)][Description("正式")]
        IsFormal = 2
    }
    /// <summary>
    /// 客户状态细节
    /// </summary>
    public enum CustomerStateDetail
    { 
        /// <summary>
        /// NA
        /// </summary>
        [EnumExtension(0)][Description("NA")]
        NA = 0,
        /// <summary>
        /// 付费的
        /// </summary>
        [EnumExtension(1)][Description("付费的")]
        IsPay = 1,
        /// <summary>
        /// 链接免费
        /// </summary>
        [EnumExtension(2)][Description("链接免费")]
        IsFree4Link = 2,
        /// <summary>
        /// 免费
        /// </summary>
        [EnumExtension(3)][Description("免费")]
        IsFree = 3
    }
}
