/*
 * Attributes that tag properties with column metadata for the ORM: field name, title, order and
 * width, then size, not-null and index flags, then write and value-kind settings.
 * OrmValueInfoAndPropertyMap adds a value attribute to the map it extends, and ValueEntity wraps a
 * single value bound to the field FValue.
 */
using System;
using TorsaRen.Extend;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// At most one attribute of this family can be placed on a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public abstract class OrmPropertyAttribute : System.Attribute
    {
        public string FieldName { get; set; }
        public string Title { get; set; }
        public int Sequence{ get; set; }
        public int Width { get; set; }

        public OrmPropertyAttribute Clone()
        {           
            // MemberwiseClone gives a shallow copy, so the copy can be changed without altering
            // the attribute instance it came from.
            return this.MemberwiseClone() as OrmPropertyAttribute;
        }
    }

    public class OrmRealAttribute : OrmPropertyAttribute
    {
        /// <summary>
        /// 值的长度
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// 值是否禁止为空
        /// </summary>
        public bool InterdictNull { get; set; }
        /// <summary>
        /// 此字段是否有默认查询索引
        /// </summary>
        public bool Index { get; set; }
    }

    public class OrmValueAttribute : OrmRealAttribute
    {
        /// <summary>
        /// 写数据时忽略
        /// </summary>
        public bool IgnoreWrite { get; set; }
        public OrmValueKind ValueKind { get; set; }

        /// <summary>
        /// new hides the base Clone, so callers get the derived type without a cast.
        /// </summary>
        public new OrmValueAttribute Clone()
        {
            return this.MemberwiseClone() as OrmValueAttribute;
        }
    }
    public class OrmValueInfoAndPropertyMap : OrmInfoAndPropertyMap
    {
        public OrmValueAttribute ValueAttribute;
    }
    public class ValueEntity<T>
    {
        [OrmValue(FieldName = "FValue")]
        public T Value { get; set; }
    }
}
