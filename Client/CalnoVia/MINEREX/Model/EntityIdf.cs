using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体标识。以实体类型名和实体ID识别方案中的一个实体
    /// 相等、哈希和排序只看 EntityTypeName 与 EntityId
    /// </summary>
    [Serializable]
    public class EntityIdf : IComparable<EntityIdf>, IComparable
    {
        /// <summary>
        /// 方案ID
        /// </summary>
        public long SolutionId { get; set; }
        /// <summary>
        /// 实体类型名（类名，不含命名空间，如 EnVCSquad）
        /// </summary>
        public string EntityTypeName { get; set; }
        /// <summary>
        /// 实体ID
        /// </summary>
        public long EntityId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 次序码
        /// </summary>
        public string Sequence { get; set; }

        /// <summary>
        /// 构造时给出的实体
        /// </summary>
        [NonSerialized]
        private ISlnEntity _Entity;

        public EntityIdf()
        {
        }

        public EntityIdf(ISlnEntity entity)
        {
            _Entity = entity;
            SolutionId = entity.SolutionId;
            EntityTypeName = GetProtogenesisType(entity.GetType()).Name;
            EntityId = entity.AutoId;
            IRootEntity rootEntity = entity as IRootEntity;
            if (rootEntity != null)
            {
                Name = rootEntity.Name;
                Sequence = rootEntity.Sequence;
            }
        }

        public EntityIdf(Type entityType, long entityId)
            : this(GetProtogenesisType(entityType).Name, entityId)
        {
        }

        public EntityIdf(string entityTypeName, long entityId)
        {
            EntityTypeName = entityTypeName;
            EntityId = entityId;
        }

        /// <summary>
        /// 是否有值：类型名非空且ID非0
        /// </summary>
        public bool HasValue
        {
            get { return !string.IsNullOrEmpty(EntityTypeName) && EntityId != 0; }
        }

        /// <summary>
        /// 实体类型，按 EntityTypeName 查找；找不到时为 null
        /// </summary>
        public Type EntityType
        {
            get { return FindEntityType(EntityTypeName); }
        }

        /// <summary>
        /// 获取实体：构造时给出的实体；否则新建一个只带ID和方案ID的该类型实体
        /// </summary>
        public ISlnEntity GetEntity()
        {
            if (_Entity == null && HasValue)
            {
                Type type = EntityType;
                if (type != null)
                {
                    ISlnEntity entity = Activator.CreateInstance(type) as ISlnEntity;
                    entity.AutoId = EntityId;
                    entity.SolutionId = SolutionId;
                    IRootEntity rootEntity = entity as IRootEntity;
                    if (rootEntity != null)
                    {
                        rootEntity.Name = Name;
                        rootEntity.Sequence = Sequence;
                    }
                    _Entity = entity;
                }
            }
            return _Entity;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public EntityIdf Clone()
        {
            return this.MemberwiseClone() as EntityIdf;
        }

        public override bool Equals(object obj)
        {
            EntityIdf other = obj as EntityIdf;
            return !ReferenceEquals(other, null)
                && string.Equals(EntityTypeName, other.EntityTypeName, StringComparison.Ordinal)
                && EntityId == other.EntityId;
        }

        public override int GetHashCode()
        {
            return (EntityTypeName == null ? 0 : StringComparer.Ordinal.GetHashCode(EntityTypeName)) ^ EntityId.GetHashCode();
        }

        public int CompareTo(EntityIdf other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            int result = string.CompareOrdinal(EntityTypeName, other.EntityTypeName);
            return result != 0 ? result : EntityId.CompareTo(other.EntityId);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as EntityIdf);
        }

        /// <summary>
        /// 形如 "EnVCSquad:5"
        /// </summary>
        public override string ToString()
        {
            return EntityTypeName + ":" + EntityId;
        }

        public static bool operator ==(EntityIdf left, EntityIdf right)
        {
            if (ReferenceEquals(left, null))
                return ReferenceEquals(right, null);
            return left.Equals(right);
        }

        public static bool operator !=(EntityIdf left, EntityIdf right)
        {
            return !(left == right);
        }

        #region 类型辅助

        private static readonly Dictionary<string, Type> TypeDict = new Dictionary<string, Type>();

        /// <summary>
        /// 获取原生类型：沿继承链上溯到最上层的方案实体类（如 EnVCGroupOfRuleEx 得到 EnVCGroupOfRule）
        /// </summary>
        public static Type GetProtogenesisType(Type type)
        {
            while (type.BaseType != null && typeof(ISlnEntity).IsAssignableFrom(type.BaseType))
                type = type.BaseType;
            return type;
        }

        /// <summary>
        /// 实体类型的友好文本
        /// </summary>
        public static string GetTypeText(Type type)
        {
            type = GetProtogenesisType(type);
            if (type == typeof(EnVCClassroom))
                return "教学场所";
            if (type == typeof(EnVCResource))
                return "资源";
            if (type == typeof(EnVCLesson))
                return "课务安排";
            if (typeof(IRootEntity).IsAssignableFrom(type))
                return (Activator.CreateInstance(type) as IRootEntity).TheTypeText;
            return type.Name;
        }

        private static Type FindEntityType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            lock (TypeDict)
            {
                if (TypeDict.Count == 0)
                {
                    foreach (Type type in typeof(EntityIdf).Assembly.GetTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(ISlnEntity).IsAssignableFrom(type)
                            && GetProtogenesisType(type) == type && !TypeDict.ContainsKey(type.Name))
                            TypeDict.Add(type.Name, type);
                    }
                }
                Type result;
                TypeDict.TryGetValue(typeName, out result);
                return result;
            }
        }

        #endregion
    }
}
