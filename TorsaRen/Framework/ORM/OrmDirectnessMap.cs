/*
 * Builds ORM mapping info for T without attributes: each writable property it is given gets a
 * default OrmValueAttribute, and read-only properties get none.
 */
using System.Reflection;

namespace TorsaRen.Framework.ORM
{
    public class OrmDirectnessMap<T> : OrmInfoMngImpl
    {
        public OrmDirectnessMap() : base(typeof(T)) { }

        override protected OrmPropertyAttribute GetOrmProperty(PropertyInfo propertyInfo)
        {
            if (propertyInfo.CanWrite)
            {
                OrmValueAttribute valueattr = new OrmValueAttribute();
                return valueattr;
            }
            else return null;
        }
    }
}
