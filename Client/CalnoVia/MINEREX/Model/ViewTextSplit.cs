using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 文本分隔符

    /// </summary>
    public enum ViewTextSplit
    {
        /// <summary>
        /// 0
        /// </summary>
        [EnumExtension(0)] [Description("未定义")] Invalid = 0,
        /// <summary>
        /// 换行
        /// </summary>
        [EnumExtension(1)] [Description("换行")] NewLine = 1,
        /// <summary>
        /// 空格
        /// </summary>
        [EnumExtension(2)] [Description("空格")] Blank = 2,
        /// <summary>
        /// 分号
        /// </summary>
        [EnumExtension(3)] [Description("分号 + 空格")] Semicolon = 3,
        /// <summary>
        /// 逗号
        /// </summary>
        [EnumExtension(4)] [Description("逗号 + 空格")] Comma = 4,
        /// <summary>
        /// Separator used when joining several entity texts in one cell. The Semicolon and Comma
        /// descriptions say a space follows the mark. Invalid (0) is the undefined default.
        /// </summary>
        [EnumExtension(5)] [Description("-")] ShortHorizontal = 5
    }
}
