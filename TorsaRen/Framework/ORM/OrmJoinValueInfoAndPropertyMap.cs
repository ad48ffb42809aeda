namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 取属性盒
    /// </summary>
    public class OrmJoinValueInfoAndPropertyMap : OrmInfoAndPropertyMap
    {
        #region 属性定义

        /// <summary>
        /// 填写的属性
        /// </summary>
        public OrmJoinValueAttribute JoinPropertyAttribute;

        /// <summary>
        /// 父节点管理器
        /// </summary>
        public OrmJoinKeyInfoAndPropertyMap Parent;

        /// <summary>
        /// 数据来源，其基类可能出自其它实体类
        /// </summary>
        public OrmInfoAndPropertyMap DataSource;
        #endregion
    }
}
