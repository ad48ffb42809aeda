namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 班级树各层的名称, 按层号取: 1 学校, 2 学段, 3 年级, 4 关键词, 5 班级
    /// </summary>
    internal class VcTagInfo
    {
        private static readonly string[] TagNames = new string[] { null, "学校", "学段", "年级", "关键词", "班级" };

        internal string GetTagName(int tag)
        {
            return TagNames[tag];
        }
    }
}
