using System.Reflection;

namespace TorsaRen.DB
{
    /// <summary>
    /// 实体属性对应数据库中检查信息
    /// </summary>
    public class StrProperty2DBCheckInfo
    {
        /// <summary>
        /// 属性的访问信息
        /// </summary>
        public System.Reflection.PropertyInfo PropertyInfo { get; set; }
        /// <summary>
        /// 字符串允许的最大长度
        /// </summary>
        public int MaxLength { get; set; }
    }
}
