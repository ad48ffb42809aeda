using TorsaRen;
using TorsaRen.Framework;
using TorsaRen.Framework.ORM;
namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 映射到的数据库表字段的主键信息，继承了OrmInfoAndPropertyMap，表示了主属性映射另外说明了映射到的是数据库表的字段的主键信息
    /// </summary>
    public class OrmPKInfoAndPropertyMap : OrmInfoAndPropertyMap
    {
        /// <summary>   
        /// 映射到的数据库表字段的主键特性
        /// </summary>
        public OrmPKAttribute PkAttribute;
    }
}
