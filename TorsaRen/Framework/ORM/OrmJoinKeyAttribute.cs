using System;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    ///  定义关联外键属性
    /// </summary>
    public class OrmJoinKeyAttribute : OrmRealAttribute
    {
        /// <summary>
        /// 关联到实体
        /// </summary>
        public Type JoinToEntity
        {
            get;
            set;
        }

        /// <summary>
        /// 关联到实体的对应的可用属性
        /// </summary>
        public string JoinToPropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// 浅层克隆
        /// </summary>
        /// <returns></returns>
        public OrmJoinKeyAttribute Clone()
        {
            return this.MemberwiseClone() as OrmJoinKeyAttribute;
        }
    }
}
