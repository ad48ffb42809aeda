/*
 * Base record that pairs an entity property with its ORM attribute, its owning info manager, and
 * flags for nulls and database read and write.
 */
using System.Reflection;

namespace TorsaRen.Framework.ORM
{
    public abstract class OrmInfoAndPropertyMap
    {
        public PropertyInfo PropertyInfo;
        public OrmPropertyAttribute OrmAttribute;
        public bool InterdictNull;
        public bool ByDBRead ;
        public bool ByDBWrite ;
        public IOrmInfoMng Owner;
        public override string ToString()
        {
            return (PropertyInfo == null ? null : PropertyInfo.Name) + "[" + (OrmAttribute == null ? null : OrmAttribute.FieldName + (InterdictNull ? null : ")")  );
        }
    }

}
