using TorsaRen.Extend;

namespace TorsaRen.Framework
{
    /// <summary>
    /// 设置内容(常量)
    /// </summary>
    public class CommCfgAndWhereConst
    {
        public const string XmlKeyHead = "K";
        /// <summary>
        /// Limits the UserId, Section and Key fields of the common configuration table;
        /// ArrangeSection and ArrangeKey cut text to this length.
        /// </summary>
        public const int MaxUserIdSectionKeyLen = 150; // 公共配置管理表(Userid, Section, [Key], Value)的UserId,Section 及 Key 字段 的长度
        public const int MaxValueLen = 4000;
        /// <summary>
        /// 检查Value长度
        /// </summary>
        /// <param name="S"></param>
        /// <returns></returns>
        public static bool CheckValue(string S)
        {
            // A null value passes the check, and so does a value of exactly 4000 characters.
            if (S == null)
                return true;
            return S.Length <= MaxValueLen;
        }
        /// <summary>
        /// 检查Section
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public static string ArrangeSection(string section)
        {
            // Trimming comes before cutting, so leading spaces do not use up any of the 150
            // allowed characters.
            section = section.SafeTrim();
            return section.SafeSubstring(0, MaxUserIdSectionKeyLen);
        }
        /// <summary>
        /// 检查key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ArrangeKey(string key)
        {
            key = key.SafeTrim();
            return key.SafeSubstring(0, MaxUserIdSectionKeyLen);
        }
    }
}
