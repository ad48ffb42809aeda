/*
 * Turns an ORM property attribute into an Excel column attribute, so a property already mapped for
 * the ORM can serve as an Excel column with the same title and order.
 */
using System.Reflection;
using TorsaRen.Framework;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Excel
{
    public class AttributeProviderOrmProperty2ExcelColumn : IAttributeProvider<ExcelColumnAttribute>
    {
        #region IAttributeProvider<ExcelColumnAttribute> 成员

        public ExcelColumnAttribute Provide(PropertyInfo propertyInfo, System.Attribute attribute)
        {
            if (attribute is OrmPropertyAttribute)
            {
                OrmPropertyAttribute ormProperty = attribute as OrmPropertyAttribute;
                // A property whose ORM title is null or empty yields null and gets no Excel
                // column.
                if (string.IsNullOrEmpty(ormProperty.Title))
                    return null;
                else
                    return new ExcelColumnAttribute { Title = ormProperty.Title, Sequence = ormProperty.Sequence };
            }
            return null;
        }

        #endregion
    }
}
