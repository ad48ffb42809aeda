/*
 * Turns the rows of a DataTable into a typed list by reflection. ImportData_Sheet drops every
 * column-to-property mapping whose title is absent from the table and reports those titles through
 * resultInfo. It then creates one object per row and lets LoadPropertyValues fill it.
 * SetPropertyValue converts each cell to the property type, and passes Boolean columns that carry
 * ExcelColumnBooleanAttribute to GetBooleanValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using TorsaRen.Extend;

namespace TorsaRen.Excel
{
    public static class ExcelDataMap
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList ImportData_Sheet(DataTable table, Type type, IExcelColumnMng excelColumnMng, ref string resultInfo)
        {
            object typeSample = Activator.CreateInstance(type);
            Type genericType = typeof(List<>);
            // The result is a List of the runtime type, filled through the reflected Add method,
            // so callers get a strongly typed list behind IList.
            IList ilst = Activator.CreateInstance(genericType.MakeGenericType(type)) as IList;
            MethodInfo method = ilst.GetType().GetMethod("Add");

            List<ExcelColumnAndPropertyMap> clmPropertyMapList = new List<ExcelColumnAndPropertyMap>(excelColumnMng.ListClmPropertyMap(type));
            // Walking from the end lets RemoveAt drop an entry without shifting the ones still to
            // be checked; a missing column left in would make LoadPropertyValues throw when it
            // indexes the row by title.
            for (int i = clmPropertyMapList.Count - 1; i >= 0; i--)
            {
                ExcelColumnAndPropertyMap map = clmPropertyMapList[i];
                ExcelColumnAttribute column = map.ColumnInfo;
                string columnName = column.Title;
                if (!table.Columns.Contains(columnName))
                {
                    clmPropertyMapList.RemoveAt(i);
                    // Titles accumulate across calls: missing A then B gives "工作表中，无列:A,B", and a
                    // later sheet appends its titles to the same text after a comma.
                    resultInfo = string.IsNullOrEmpty(resultInfo) ? "工作表中，无列:" + columnName : resultInfo + "," + columnName;
                }
            }

            for (int eachHeader = 0; eachHeader < table.Rows.Count; eachHeader++)
            {
                // Each row needs a fresh instance, so type must have a public parameterless
                // constructor; unmapped properties keep what it sets.
                object typeObj = Activator.CreateInstance(type);
                DataRow row = table.Rows[eachHeader];
                LoadPropertyValues(typeObj, row, clmPropertyMapList);
                method.Invoke(ilst, new object[] { typeObj });
            }
            return ilst;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadPropertyValues(object t, DataRow row, IList<ExcelColumnAndPropertyMap> clmPropertyMapList)
        {
            foreach (var item in clmPropertyMapList)
            {
                object value = row[item.ColumnInfo.Title];
                // An empty cell (DBNull) leaves the property at its constructed value unless the
                // column declares DefaultValue, whose text then goes through the same conversion
                // as cell text.
                if (value == null || value == DBNull.Value)
                {
                    if (!string.IsNullOrEmpty(item.ColumnInfo.DefaultValue))
                        SetPropertyValue(t, item, item.ColumnInfo.DefaultValue);
                    continue;
                }
                SetPropertyValue(t, item, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPropertyValue(object t, ExcelColumnAndPropertyMap clmPropertyMap, object value)
        {
            // Only exact types match here: int? or long? differ from int or long and fall to the
            // last branch. Each numeric, date and Guid branch passes a zero-like second argument
            // to its TryTo extension.
            if (clmPropertyMap.PropertyInfo.PropertyType == typeof(long))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToInt64(0L), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(int))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToInt32(0), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(float))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToSingle(0f), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(double))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToDouble(0d), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(decimal))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToDecimal(decimal.Zero), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(DateTime))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToDateTime(DateTime.MinValue), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(Guid))
            {
                clmPropertyMap.PropertyInfo.SetValue(t, value.TryToGuid(Guid.Empty), null);
            }
            else if (clmPropertyMap.PropertyInfo.PropertyType == typeof(Boolean))
            {
                if (clmPropertyMap.ColumnInfo is ExcelColumnBooleanAttribute)
                {
                    ExcelColumnBooleanAttribute boolenAttr = clmPropertyMap.ColumnInfo as ExcelColumnBooleanAttribute;
                    bool boolValue = ExcelDataMap.GetBooleanValue(value, boolenAttr);
                    clmPropertyMap.PropertyInfo.SetValue(t, boolValue, null);
                }
                else
                {
                    // Without the Boolean attribute, a cell is true when its text equals a fixed
                    // marker exactly, with case, or when TryToBoolean gives true.
                    bool boolValue = (value != null && value.ToString() == "XIN JING SHENG GZ") || value.TryToBoolean(false);
                    clmPropertyMap.PropertyInfo.SetValue(t, boolValue, null);
                }
            }
            else
            {
                // Any other property type receives the cell's text, converted to the property type
                // when it cannot hold a string, except this marker text, compared without case,
                // which sets null.
                string s = value.ToString().ToUpper();
                object text = (s == "GOTTA DANCE") ? null : value.ToString();
                Type propertyType = clmPropertyMap.PropertyInfo.PropertyType;
                // string and object properties take the text unchanged; other types, such as int?
                // or an enum, are parsed by their TypeDescriptor converter, which can throw on
                // text it cannot parse, e.g. "abc" for int?.
                if (text != null && !propertyType.IsAssignableFrom(typeof(string)))
                    text = TypeDescriptor.GetConverter(propertyType).ConvertFromString((string)text);
                clmPropertyMap.PropertyInfo.SetValue(t, text, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetBooleanValue(object value, ExcelColumnBooleanAttribute clmBoolean)
        {
            // Without either text, a value is true when it appears in the built-in list. The test
            // compares the whole trimmed text without case.
            bool flag = string.IsNullOrEmpty(clmBoolean.TrueString);
            bool flag2 = string.IsNullOrEmpty(clmBoolean.FalseString);
            if (flag && flag2)
            {
                // " yes " becomes "YES" and is found, giving true; "2" is not in the list, giving
                // false.
                return value != null && Array.IndexOf("1,Y,YES,TRUE,是,真".Split(','), value.ToString().SafeTrim().SafeToUpper()) >= 0;
            }
            // With only FalseString set, everything except that text is true: with FalseString
            // "N", " n " gives false and "x" gives true.
            if (flag && !flag2)
            {
                return value == null || !(clmBoolean.FalseString.SafeToUpper() == value.ToString().SafeTrim().SafeToUpper());
            }
            // Once TrueString is set, FalseString is ignored: with TrueString "OK", "ok" gives
            // true and "yes" gives false.
            return value != null && clmBoolean.TrueString.SafeToUpper() == value.ToString().SafeTrim().SafeToUpper();
        }
    }
}
