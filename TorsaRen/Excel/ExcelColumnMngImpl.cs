/*
 * Builds and caches, per entity type, a sheet name and the mapping from public instance properties
 * to Excel column attributes. The first lookup of a type goes through GetBufItem into
 * CreateBufItem, which asks each attribute provider, this class first, for a column attribute on
 * each property. It then fills in default titles, rejects duplicate titles and orders the columns
 * by sequence; later lookups read the static cache. The cache is shared by all instances, so the
 * providers of whichever instance first builds a type fix the result for that type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework;

namespace TorsaRen.Excel
{
    public class ExcelColumnMngImpl : IExcelColumnMng, IAttributeProvider<ExcelColumnAttribute>
    {
        /// <summary>
        /// Keyed by type only, and locked on itself for every read and write.
        /// </summary>
        private static IDictionary<Type, ExcelColumnAndPropertyMapBufItem> Buf;

        private IAttributeProvider<ExcelColumnAttribute>[] Provides;



        static ExcelColumnMngImpl()
        {            
            Buf = new Dictionary<Type, ExcelColumnAndPropertyMapBufItem>();
        }



        public ExcelColumnMngImpl(params IAttributeProvider<ExcelColumnAttribute>[] provides)
        {                                                                      
            this.Provides = provides;
        }


        #region 方法
        public string GetSheetName(Type type)
        {
            return GetBufItem(type).SheetName;
        }


        public IList<ExcelColumnAndPropertyMap> ListClmPropertyMap(Type type)
        {
            return GetBufItem(type).ExcelColumnAndPropertyMapList;
        }


        /// <summary>
        /// Linear scan of the cached map; returns null when no mapped property has that name,
        /// including properties that carry no column attribute.
        /// </summary>
        public string GetClmTitle<T>(string propertyName)
        {
            var list = ListClmPropertyMap(typeof(T));
            foreach (var item in list)
            {
                if (item.PropertyInfo.Name == propertyName)
                    return item.ColumnInfo.Title;
            }
            return null;
        }



        /// <summary>
        /// The map is built outside the lock, so concurrent first callers may each build one; only
        /// the first is stored, but each caller returns the one it built.
        /// </summary>
        ExcelColumnAndPropertyMapBufItem GetBufItem(Type type)
        {
            ExcelColumnAndPropertyMapBufItem bufItem = null;
            bool found;
            lock (Buf)
                found = Buf.TryGetValue(type, out bufItem);
            if (found)
                return bufItem;
            else
            {
                bufItem = CreateBufItem(type);

                lock (Buf)
                {
                    if (!Buf.ContainsKey(type))
                        Buf.Add(type, bufItem);
                }

                return bufItem;
            }
        }



        ExcelColumnAndPropertyMapBufItem CreateBufItem(Type type)
        {
            // This instance goes first, so a plain ExcelColumnAttribute wins over whatever the
            // other providers would map.
            List<IAttributeProvider<ExcelColumnAttribute>> providers = new List<IAttributeProvider<ExcelColumnAttribute>>(this.Provides);
            providers.Insert(0, this);


            ExcelColumnAndPropertyMapBufItem bufItem = new ExcelColumnAndPropertyMapBufItem();
            var sheetAttr = (ExcelSheetAttribute)Attribute.GetCustomAttribute(type, typeof(ExcelSheetAttribute));
            bufItem.SheetName = sheetAttr == null ? type.Name : sheetAttr.Name;
            bufItem.ExcelColumnAndPropertyMapList = new List<ExcelColumnAndPropertyMap>();

            Dictionary<string, bool> titleDict = new Dictionary<string, bool>();
            #region 读取信息
            foreach (PropertyInfo info in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                ExcelColumnAttribute attr = null;

                // Each provider sees every attribute of the property before the next provider is
                // tried; the first non-null result is used, and properties with no result get no
                // column.
                foreach (var provider in providers)
                {
                    foreach (Attribute attribute in info.GetCustomAttributes(true))
                    {
                        attr = provider.Provide(info, attribute);
                        if (attr != null)
                            break;
                    }
                    if (attr != null)
                        break;
                }

                if (attr != null)
                {
                    ExcelColumnAndPropertyMap excelColumnAndPropertyMap = new ExcelColumnAndPropertyMap
                    {
                        PropertyInfo = info,
                        ColumnInfo = attr,
                    };

                    // The title is written back onto the attribute object the provider returned; a
                    // blank title falls back to the property name, and that fallback also counts
                    // in the duplicate check.
                    excelColumnAndPropertyMap.ColumnInfo.Title = excelColumnAndPropertyMap.ColumnInfo.Title.SafeTrim();
                    //列标题处理
                    if (string.IsNullOrEmpty(excelColumnAndPropertyMap.ColumnInfo.Title))
                        excelColumnAndPropertyMap.ColumnInfo.Title = excelColumnAndPropertyMap.PropertyInfo.Name;

                    // 如果标题已存在，则报错
                    if (titleDict.ContainsKey(excelColumnAndPropertyMap.ColumnInfo.Title))
                        throw new Exception("类" + type.Name + "的属性" + info.Name + "标题重复：" + excelColumnAndPropertyMap.ColumnInfo.Title);
                    else
                        titleDict.Add(excelColumnAndPropertyMap.ColumnInfo.Title, true);


                    bufItem.ExcelColumnAndPropertyMapList.Add(excelColumnAndPropertyMap);
                }
            }

            // Allows at most 255 mapped columns.
            if (bufItem.ExcelColumnAndPropertyMapList.Count >= 256)
                throw new Exception("不支持超过256个字段的实体类：");

            // If any column sets a Sequence, unnumbered columns get int.MaxValue so they sort
            // last: sequences 0, 2, 1 become MaxValue, 2, 1 and sort to 1, 2, then the unnumbered
            // one. When all are zero the property order is kept.
            bool isCustomSequence = false;
            foreach (var item in bufItem.ExcelColumnAndPropertyMapList)
            {
                if (item.ColumnInfo.Sequence != 0)
                {
                    isCustomSequence = true;
                    break;
                }
            }
            if (isCustomSequence)
            {
                foreach (var item in bufItem.ExcelColumnAndPropertyMapList)
                {
                    if (item.ColumnInfo.Sequence == 0)
                        item.ColumnInfo.Sequence = int.MaxValue;
                }

                ((List<ExcelColumnAndPropertyMap>)bufItem.ExcelColumnAndPropertyMapList).Sort(Comparison);
            }
            #endregion


            return bufItem;
        }


        /// <summary>
        /// Default provider: passes an ExcelColumnAttribute through unchanged and ignores every
        /// other attribute.
        /// </summary>
        public ExcelColumnAttribute Provide(PropertyInfo propertyInfo, Attribute attribute)
        {
            if (attribute is ExcelColumnAttribute)
                return attribute as ExcelColumnAttribute;
            return null;
        }


        /// <summary>
        /// Orders by ascending Sequence; List.Sort is not stable, so columns with equal Sequence
        /// may come out in any order.
        /// </summary>
        private static int Comparison(ExcelColumnAndPropertyMap x, ExcelColumnAndPropertyMap y)
        {
            return x.ColumnInfo.Sequence - y.ColumnInfo.Sequence;
        }
        #endregion
    }
}
