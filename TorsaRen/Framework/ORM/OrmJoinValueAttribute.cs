/*
 * Marks a property whose value is read through a join. JoinKeyPropertyName names the join key
 * property on the same entity, and JoinToPropertyName names the joined entity's property to read,
 * defaulting to the marked property's own name.
 */
namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 定义依据关联主表主键属性的子属性，子属性仅仅起到取数作用，不可以当值类属性管理
    /// </summary>
    public class OrmJoinValueAttribute : OrmPropertyAttribute
    {
        /// <summary>
        /// 所属的外键属性,也就是主引用属性
        /// </summary>
        public string JoinKeyPropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// 引用外键实体的哪个属性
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
        public OrmJoinValueAttribute Clone()
        {
            return this.MemberwiseClone() as OrmJoinValueAttribute;
        }
    }
}
