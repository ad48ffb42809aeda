/*
 * Holds three small types. EntityLock pairs an entity identifier with a locked flag, and
 * EntityRelation links two identifiers with a kind. Their Clone methods call EntityIdf.Clone
 * instead of copying references, and leave null as null. EnumExtension is an attribute that tags
 * enum members with an integer, and Get reads that integer back by reflection, using 0 when no
 * value is found.
 */
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体锁
    /// </summary>
    [System.Serializable]
    public class EntityLock
    {
        /// <summary>
        /// 实体
        /// </summary>
        public EntityIdf Entity
        {
            get;
            set;
        }
        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLocked
        {
            get;
            set;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        public EntityLock Clone()
        {
            // A null Entity stays null; otherwise the copy gets its own identifier from
            // Entity.Clone.
            return new EntityLock()
            {
                Entity = Entity == null ? null : Entity.Clone(),
                IsLocked = IsLocked,
            };
        }
    }
    /// <summary>
    /// 教学实体关系
    /// </summary>
    [System.Serializable]
    public class EntityRelation
    {
        /// <summary>
        /// 类型
        /// </summary>
        public EntityRelationKind Kind
        {
            get;
            set;
        }
        /// <summary>
        /// 从实体
        /// </summary>
        public EntityIdf From
        {
            get;
            set;
        }
        /// <summary>
        /// 到实体
        /// </summary>
        public EntityIdf To
        {
            get;
            set;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        public EntityRelation Clone()
        {
            // From and To are null-checked separately, so a relation with only one end set can
            // still be cloned.
            return new EntityRelation()
            {
                Kind = this.Kind,
                From = this.From == null ? null : this.From.Clone(),
                To = this.To == null ? null : this.To.Clone()
            };
        }
    }
    /// <summary>
    /// 枚举扩展（通常用于枚举的显示值）
    /// </summary>
    public class EnumExtension : System.Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title">枚举的值</param>
        public EnumExtension(int title)
        {
            // This integer is what both Get overloads return for the tagged member.
            this.title = title;
        }
        private int title;
        /// <summary>
        /// 按给定类型和枚举名称获取扩展信息
        /// </summary>
        /// <param name="tp">类型</param>
        /// <param name="name">枚举名称</param>
        /// <returns>0：未成功</returns>
        public static int Get(System.Type tp, string name)
        {
            // The first member with this name is used; an unknown name gives an empty array and so
            // returns 0, the same result as a member tagged with 0.
            var objs = tp.GetMember(name);
            if (objs != null && objs.Length > 0)
            {
                var att = System.Attribute.GetCustomAttribute(objs[0], typeof(EnumExtension)) as EnumExtension;
                if (att != null)
                    return att.title;
            }
            return 0;
        }
        /// <summary>
        /// 按枚举自动获取类型和名称获取扩展信息
        /// </summary>
        /// <param name="enm">枚举</param>
        /// <returns>0：未成功</returns>
        public static int Get(object enm)
        {
            if (enm != null)
            {
                // For an enum, ToString gives the member name; a combined flags value such as "A,
                // B" or an undefined number such as "5" matches no member, so the result is 0.
                var objs = enm.GetType().GetMember(enm.ToString());
                if (objs != null && objs.Length > 0)
                {
                    var att = System.Attribute.GetCustomAttribute(objs[0], typeof(EnumExtension)) as EnumExtension;
                    if (att != null)
                        return att.title;
                }
            }
            return 0;
        }
    }
}
