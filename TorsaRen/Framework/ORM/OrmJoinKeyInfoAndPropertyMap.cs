using System.Collections.Generic;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 管理关联外键属性信息
    /// </summary>
    public class OrmJoinKeyInfoAndPropertyMap : OrmInfoAndPropertyMap
    {
        #region 填写的属性
        /// <summary>
        /// 外键属性的标记类
        /// </summary>
        public OrmJoinKeyAttribute JoinFKAttribute;
        #endregion

        #region 外键引用实体的实体管理类

        /// <summary>
        /// 指向关联的对象
        /// </summary>
        public IOrmInfoMng JoinAttributeMng;
        #endregion

        #region 关联引用

        /// <summary>
        /// 儿子属性集合
        /// </summary>
        public IList<OrmJoinValueInfoAndPropertyMap> Sons;
        #endregion
    }
}
