/*
 * Builds, for data type T, the ordered column lists a grid uses in each business scene. On the
 * first GetColumnAndPropertyMaps call, LoadPropertieAttribute reflects T's public properties. It
 * gives each property a dictionary whose key 0 holds the shared column attribute found by the
 * providers and whose other keys hold GridBindBizSceneAttribute overrides. BuildMapsList then
 * makes one map list per key, merges overrides with the shared attribute, and sorts by Sequence.
 * The lists are cached in MapsListDict, and lookups fall back to scene 0. GetDefMaps separately
 * offers one plain column per property, ignoring all attributes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 列表数据绑定管理器实现 Version 1
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class GridBindColumnMngImplV1<T> : IGridBindColumnMng, IAttributeProvider<GridBindColumnAttribute>
    {
        /// <summary>
        /// Filled once; every later call returns this same list instance, so changes made by a
        /// caller persist.
        /// </summary>
        IList<GridBindColumnAndPropertyMap> _GetDefMapsResult;

        /// <summary>
        /// The dictinoary of maps list object.<br />
        /// If business scene id is '0', the maps list object is used for defualt.
        /// </summary>
        protected IDictionary<int, IList<GridBindColumnAndPropertyMap>> MapsListDict
        {
            get { return _MapsListDict; }
            private set { _MapsListDict = value; }
        }
        /// <summary>
        /// Stays null until BuildMapsList first runs, and GetColumnAndPropertyMaps checks that null
        /// to build lazily.
        /// </summary>
        IDictionary<int, IList<GridBindColumnAndPropertyMap>> _MapsListDict;

        /// <summary>
        /// Gets the providers of grid column attribute object.
        /// </summary>
        protected IAttributeProvider<GridBindColumnAttribute>[] Provides
        {
            get { return _Provides; }
            private set { _Provides = value; }
        }
        IAttributeProvider<GridBindColumnAttribute>[] _Provides;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="provides"></param>
        public GridBindColumnMngImplV1(params IAttributeProvider<GridBindColumnAttribute>[] provides)
        {
            this.Provides = provides;
        }

        /// <summary>
        /// 获取默认的MAP对象（这个对象是虚拟的，没有存储过）
        /// </summary>
        /// <returns>MAP对象集</returns>
        public IList<GridBindColumnAndPropertyMap> GetDefMaps()
        {
            if (_GetDefMapsResult == null)
            {
                _GetDefMapsResult = new List<GridBindColumnAndPropertyMap>();
                foreach (PropertyInfo info in typeof(T).GetProperties())
                {
                    _GetDefMapsResult.Add(new GridBindColumnAndPropertyMap()
                    {
                        PropertyName = info.Name, ColumnAttribute = new GridBindColumnAttribute()
                        {
                            PropertyName = info.Name,
                            Title = info.Name
                        }
                    }
                    );
                }
            }
            return _GetDefMapsResult;
        }

        /// <summary>
        /// The internal method for build maps list.
        /// </summary>
        protected void BuildMapsList()
        {
            // Replaces any earlier dictionary, so calling this again rebuilds every list from
            // scratch.
            MapsListDict = new Dictionary<int, IList<GridBindColumnAndPropertyMap>>();
            IList<KeyValue<PropertyInfo, IDictionary<int, Attribute>>> datasPair = this.LoadPropertieAttribute();
            HashSet20<int> ids = new HashSet20<int>();
            foreach (KeyValue<PropertyInfo, IDictionary<int, Attribute>> item in datasPair)
            {
                // Collects every key found on any property: 0 when some property has a shared
                // attribute, plus each scene id.
                foreach (int gid in item.Value.Keys) ids.Add(gid);
            }
            // With no attributes at all, the dictionary stays empty and GetColumnAndPropertyMaps
            // returns null.
            if (ids.Count != 0)
            {
                foreach (int gid in ids)
                {
                    List<GridBindColumnAndPropertyMap> maps = new List<GridBindColumnAndPropertyMap>();
                    foreach (KeyValue<PropertyInfo, IDictionary<int, Attribute>> item in datasPair)
                    {
                        // A property joins list gid if it overrides that scene; otherwise it falls
                        // back to its shared attribute, and with neither it is left out. Example:
                        // A has shared and scene 5, B only scene 7, C shared only. List 0 holds A
                        // and C, list 5 holds A (scene) and C, and list 7 holds A (shared) and B.
                        if (item.Value.ContainsKey(gid))
                        {
                            Attribute atr = item.Value[gid];
                            // Only slot 0 ever holds a GridBindColumnAttribute, so this branch
                            // serves the gid 0 list and adds the shared object by reference.
                            if (atr is GridBindColumnAttribute)
                            {
                                maps.Add(new GridBindColumnAndPropertyMap()
                                {
                                    PropertyName = item.Key.Name,
                                    ColumnAttribute = (atr as GridBindColumnAttribute)
                                });
                            }
                            else
                            {
                                GridBindBizSceneAttribute sceneAttr = (atr as GridBindBizSceneAttribute);
                                // Only ReadOnly, Sequence, Title and Width come from the scene;
                                // PropertyName is filled in by the pass below.
                                GridBindColumnAttribute ga = new GridBindColumnAttribute()
                                {
                                    ReadOnly = sceneAttr.ReadOnly,
                                    Sequence = sceneAttr.Sequence,
                                    Title = sceneAttr.Title,
                                    Width = sceneAttr.Width
                                };
                                // Alignment and FormatString have no scene-level counterpart. They
                                // are taken from the shared attribute when the property has one,
                                // and otherwise stay at their defaults.
                                if (item.Value.ContainsKey(0))
                                {
                                    GridBindColumnAttribute g = item.Value[0] as GridBindColumnAttribute;
                                    ga.Alignment = g.Alignment;
                                    ga.FormatString = g.FormatString;
                                }
                                maps.Add(new GridBindColumnAndPropertyMap()
                                {
                                    PropertyName = item.Key.Name,
                                    ColumnAttribute = ga
                                });
                            }
                        }
                        else if (item.Value.ContainsKey(0))
                        {
                            // The same shared object goes into every list that falls back to it,
                            // so a change made to it through one list shows in the others.
                            maps.Add(new GridBindColumnAndPropertyMap()
                            {
                                PropertyName = item.Key.Name,
                                ColumnAttribute = (item.Value[0] as GridBindColumnAttribute)
                            });
                        }
                    }
                    MapsListDict.Add(gid, maps);
                }
                foreach (KeyValuePair<int, IList<GridBindColumnAndPropertyMap>> item in MapsListDict)
                {
                    bool needSort = false;
                    foreach (GridBindColumnAndPropertyMap map in item.Value)
                    {
                        // The name is written to every map; any non-zero sequence marks the list
                        // for sorting.
                        map.ColumnAttribute.PropertyName = map.PropertyName;
                        if (map.ColumnAttribute.Sequence != 0)
                        {
                            needSort = true;
                        }
                    }
                    // Example: sequences 2, 0, 1 become 2, int.MaxValue, 1 and sort to 1, 2, then
                    // the former zero. List.Sort is not stable, so columns with equal Sequence may
                    // not keep declaration order.
                    if (needSort)
                    {
                        foreach (GridBindColumnAndPropertyMap map in item.Value)
                            if (map.ColumnAttribute.Sequence == 0)
                                map.ColumnAttribute.Sequence = int.MaxValue;
                        (item.Value as List<GridBindColumnAndPropertyMap>).Sort(Comparison);
                    }
                }
            }
        }

        private IList<KeyValue<PropertyInfo, IDictionary<int, Attribute>>> LoadPropertieAttribute()
        {
            List<IAttributeProvider<GridBindColumnAttribute>> providers = new List<IAttributeProvider<GridBindColumnAttribute>>(this.Provides);
            // This instance goes first, so any GridBindColumnAttribute or subclass on the property
            // wins. The supplied providers are consulted only when it finds none, and they can map
            // other attribute types to a column.
            providers.Insert(0, this);
            List<KeyValue<PropertyInfo, IDictionary<int, Attribute>>> KeyValueList = new List<KeyValue<PropertyInfo, IDictionary<int, Attribute>>>();
            foreach (PropertyInfo info in typeof(T).GetProperties())
            {
                KeyValue<PropertyInfo, IDictionary<int, Attribute>> keyvalue = new KeyValue<PropertyInfo, IDictionary<int, Attribute>>()
                {
                    Key = info,
                    Value = new Dictionary<int, Attribute>()
                };
                foreach (IAttributeProvider<GridBindColumnAttribute> pd in providers)
                {
                    // Each provider stops at its first match; once the shared slot is filled,
                    // later providers are skipped.
                    if (keyvalue.Value.ContainsKey(0)) break;
                    foreach (Attribute a in info.GetCustomAttributes(true))
                    {
                        GridBindColumnAttribute ga = pd.Provide(info, a);
                        if (ga != null)
                        {
                            keyvalue.Value.Add(0, ga);
                            break;
                        }
                    }
                }
                foreach (Attribute a in info.GetCustomAttributes(typeof(GridBindBizSceneAttribute), true))
                {
                    GridBindBizSceneAttribute scene = a as GridBindBizSceneAttribute;
                    // Id 0 is reserved for the shared attribute, and each scene may appear only
                    // once per property; either violation stops the build with an exception.
                    if (scene.BizSceneId == 0 || keyvalue.Value.ContainsKey(scene.BizSceneId))
                        throw new Exception("业务场景ID不能为0，也不能属性列表中，已存在过");
                    keyvalue.Value.Add(scene.BizSceneId, scene);
                }
                // Properties with neither kind of attribute are dropped and get no column in any
                // list.
                if (keyvalue.Value.Count > 0) KeyValueList.Add(keyvalue);
            }
            return KeyValueList;
        }

        /// <summary>
        /// 列表数据绑定Attribute Provide实现。
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public GridBindColumnAttribute Provide(PropertyInfo propertyInfo, Attribute attribute)
        {
            // Clone goes through MemberwiseClone, so a subclass such as
            // GridBindColumnBooleanAttribute comes back as its own type with its extra values, as
            // an object separate from the reflected instance.
            if (attribute is GridBindColumnAttribute) 
                return (attribute as GridBindColumnAttribute).Clone();
            else return null;
        }

        private int Comparison(GridBindColumnAndPropertyMap x, GridBindColumnAndPropertyMap y)
        {
            // Negative when x has the lower Sequence, so lists sort in ascending order.
            return x.ColumnAttribute.Sequence - y.ColumnAttribute.Sequence;
        }

        public IList<GridBindColumnAndPropertyMap> GetColumnAndPropertyMaps(int bizScene)
        {
            if (MapsListDict == null) BuildMapsList();
            // An unknown scene id falls back to list 0; the result is null when neither list
            // exists.
            if (MapsListDict.ContainsKey(bizScene))
                return MapsListDict[bizScene];
            else if (MapsListDict.ContainsKey(0))
                return MapsListDict[0];
            else return null;
        }
    }
}
