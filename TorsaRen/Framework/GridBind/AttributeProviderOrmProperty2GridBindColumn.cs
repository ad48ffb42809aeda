/*
 * Builds a grid column description from an ORM property attribute, so a property's title, order
 * and width carry over to the grid. Format and alignment defaults are then filled in two stages:
 * first from the ORM value kind, then from the property's CLR type. Each stage only fills what is
 * still unset.
 */
using TorsaRen.Framework.ORM;
using System;
using System.Reflection;

namespace TorsaRen.Framework.GridBind
{
  public class AttributeProviderOrmProperty2GridBindColumn : IAttributeProvider<GridBindColumnAttribute>
  {
    public GridBindColumnAttribute Provide(PropertyInfo propertyInfo, Attribute attribute)
    {
      // Returning null means this provider adds no column for the property; the same happens just
      // below when Title is null or empty.
      if (!(attribute is OrmPropertyAttribute)) return null;
      OrmPropertyAttribute ormPropertyAttribute = (attribute as OrmPropertyAttribute);
      if (string.IsNullOrEmpty(ormPropertyAttribute.Title)) return null;

      GridBindColumnAttribute gridBindColumnAttribute = new GridBindColumnAttribute();
      gridBindColumnAttribute.Title = ormPropertyAttribute.Title;
      gridBindColumnAttribute.Sequence = ormPropertyAttribute.Sequence;
      gridBindColumnAttribute.Width = ormPropertyAttribute.Width;

      // The value-kind format is set before the type rules below, so it takes precedence: a
      // decimal marked Money keeps "N0" instead of getting "N2", yet is still right-aligned.
      if (ormPropertyAttribute is OrmValueAttribute)
      {
        OrmValueAttribute ormValueAttribute = (ormPropertyAttribute as OrmValueAttribute);
        if (ormValueAttribute.ValueKind == OrmValueKind.OnlyDate && string.IsNullOrEmpty(gridBindColumnAttribute.FormatString))
          gridBindColumnAttribute.FormatString = "yyyy/MM/dd";
        else if (ormValueAttribute.ValueKind == OrmValueKind.Money && string.IsNullOrEmpty(gridBindColumnAttribute.FormatString))
          gridBindColumnAttribute.FormatString = "N0";
      }

      // Integers of any width, signed or unsigned, default to right alignment and "N0", e.g.
      // 1234567 shows as 1,234,567 in a culture that groups with commas.
      if (propertyInfo.PropertyType == typeof(Int16) || propertyInfo.PropertyType == typeof(Int32) || propertyInfo.PropertyType == typeof(Int64) || propertyInfo.PropertyType == typeof(UInt16) || propertyInfo.PropertyType == typeof(UInt32) || propertyInfo.PropertyType == typeof(UInt64))
      {
        if (gridBindColumnAttribute.Alignment == GridBindColumnAlignment.None)
          gridBindColumnAttribute.Alignment = GridBindColumnAlignment.Right;
        if (String.IsNullOrEmpty(gridBindColumnAttribute.FormatString))
          gridBindColumnAttribute.FormatString = "N0";
      }
      // Floating and decimal types get two decimals, e.g. 1234.5 shows as 1,234.50.
      if (propertyInfo.PropertyType == typeof(double) || propertyInfo.PropertyType == typeof(float) || propertyInfo.PropertyType == typeof(decimal))
      {
        if (gridBindColumnAttribute.Alignment == GridBindColumnAlignment.None)
          gridBindColumnAttribute.Alignment = GridBindColumnAlignment.Right;
        if (String.IsNullOrEmpty(gridBindColumnAttribute.FormatString))
          gridBindColumnAttribute.FormatString = "N2";
      }
      return gridBindColumnAttribute;
    }
  }
}
