/*
 * Checks or trims string properties of entities against per-type maximum lengths. A derived class
 * supplies the length info for a type through BuildStrPropertyCheckInfoMap.
 * GetStrPropertyCheckInfoMap caches that info per type in a dictionary held by the instance and
 * can narrow it to named properties. The StringPropertyAutoCut overloads shorten over-long values
 * in place, for one object or for each item of a list. StringPropertyCheck reports the first
 * property that is too long.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// 检查实体中字符串属性对应目标数据库约束性的实现
    /// </summary>
    public abstract class StrProperty2DbCheckImpl : IStrProperty2DbCheck
    {
        /// <summary>
        /// 类型与该类型检查信息的map
        /// </summary>
        private IDictionary<System.Type, IList<StrProperty2DBCheckInfo>> MapDict;

        /// <summary>
        /// 构造检查实体类型的属性对数据库约束的信息
        /// </summary>
        /// <param name="type">需要检查约束的目的类型</param>
        /// <returns>该类型属性对应数据库约束的检查信息</returns>
        protected abstract IList<StrProperty2DBCheckInfo> BuildStrPropertyCheckInfoMap(System.Type type);

        /// <summary>
        /// 获取属性约束
        /// </summary>
        protected IList<StrProperty2DBCheckInfo> GetStrPropertyCheckInfoMap(System.Type type, params string[] filtrateProperties)
        {
            IList<StrProperty2DBCheckInfo> ret = null;
            bool found;
            lock (this.MapDict)
            {
                found = this.MapDict.TryGetValue(type, out ret);
            }
            if (!found)
            {
                // The build runs outside the lock, so two threads that miss on the same type may
                // both build; each returns its own result.
                ret = BuildStrPropertyCheckInfoMap(type);
                lock (this.MapDict)
                {
                    // Re-checked under the lock because another thread may have stored the type
                    // during the build; without this check, Add would throw on a duplicate key.
                    if (!this.MapDict.ContainsKey(type))
                    {
                        // A null build result is stored too, so TryGetValue finds it later and
                        // that type is never built again.
                        this.MapDict.Add(type, ret);
                    }
                }
            }
            // With no filter, the cached list itself is returned, not a copy.
            if (ret == null || filtrateProperties == null || filtrateProperties.Length == 0)
            {
                return ret;
            }
            // The filter keeps the map's order, matches names case-sensitively and ignores names
            // not in the map; for example, the filter {Name, Foo} over the map [Code, Name] yields
            // [Name].
            List<StrProperty2DBCheckInfo> filtratedRet = new List<StrProperty2DBCheckInfo>();
            foreach (StrProperty2DBCheckInfo info in ret)
            {
                for (int i = 0; i < filtrateProperties.Length; i++)
                {
                    string propertyName = filtrateProperties[i];
                    if (propertyName == info.PropertyInfo.Name)
                    {
                        filtratedRet.Add(info);
                        break;
                    }
                }
            }
            return filtratedRet;
        }

        /// <summary>
        /// 根据属性约束信息自动裁剪字段对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="map"></param>
        /// <param name="value"></param>
        private void StringPropertyAutoCut<T>(IList<StrProperty2DBCheckInfo> map, T value)
        {
            foreach (StrProperty2DBCheckInfo info in map)
            {
                string propertyValue = (string)(info.PropertyInfo.GetValue(value, null));
                if (propertyValue != null)
                {
                    //比较当前值长度与要求最大长度,并根据情况作出截取
                    if (propertyValue.Length > info.MaxLength)
                    {
                        // Null values are left alone; for example, MaxLength 5 turns abcdefg into
                        // abcde, and the shortened value is written back into the object.
                        propertyValue = propertyValue.Substring(0, info.MaxLength);
                        info.PropertyInfo.SetValue(value, propertyValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// 根据属性约束信息自动裁剪字段对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        public void StringPropertyAutoCut<T>(T value)
        {
            // Passing no filter means every mapped property is cut.
            this.StringPropertyAutoCut(value, null);
        }

        /// <summary>
        /// 根据属性约束信息自动裁剪字段对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="properties"></param>
        public void StringPropertyAutoCut<T>(T value, string[] properties)
        {
            // Info is looked up by the declared type T, not the runtime type of value. A concrete
            // list such as List<E> binds here with T as the list type, so, as in the list overload,
            // its items are cut by the item type E and a null list does nothing.
            Type listType = typeof(T).GetInterface(typeof(IList<>).Name);
            // Example: for T = List<Order> the info is built for Order and applied to each item;
            // for T = Order, listType is null and the info is for Order itself.
            IList<StrProperty2DBCheckInfo> map = GetStrPropertyCheckInfoMap(listType == null ? typeof(T) : listType.GetGenericArguments()[0], properties);
            if (map != null && map.Count > 0)
            {
                if (listType == null)
                {
                    StringPropertyAutoCut(map, value);
                }
                else if (value != null)
                {
                    foreach (object item in (System.Collections.IEnumerable)value)
                    {
                        StringPropertyAutoCut(map, item);
                    }
                }
            }
        }

        /// <summary>
        /// 根据属性约束信息自动裁剪字段对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        public void StringPropertyAutoCut<T>(IList<T> values)
        {
            // The explicit type argument makes this call resolve to the IList<T> overload below
            // rather than the single-object one.
            this.StringPropertyAutoCut<T>(values, null);
        }

        /// <summary>
        /// 根据属性约束信息自动裁剪字段对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <param name="properties"></param>
        public void StringPropertyAutoCut<T>(IList<T> values, string[] properties)
        {
            if (values == null)
            {
                return;
            }
            // The info is looked up by the item type T; a null list has already returned before
            // any lookup or build.
            IList<StrProperty2DBCheckInfo> map = GetStrPropertyCheckInfoMap(typeof(T), properties);
            if (map != null && map.Count > 0)
            {
                foreach (T value in values)
                {
                    StringPropertyAutoCut(map, value);
                }
            }
        }

        /// <summary>
        /// 检查实体中字符串对象的属性是否满足数据库约束性 ,对于不满足数据库约束的属性选择出来并返回
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="value">实体对象</param>
        /// <param name="properties">检查的属性列表</param>
        /// <returns>不符合数据库约束属性列表</returns>
        public KeyText<bool> StringPropertyCheck<T>(T value, string[] properties)
        {
            // Stops at the first over-long property in map order and returns false with a message
            // naming it, its limit, its length and its value; an absent or empty map, or no
            // violation, gives true.
            IList<StrProperty2DBCheckInfo> map = GetStrPropertyCheckInfoMap(typeof(T), properties);
            if (map != null && map.Count > 0)
            {
                foreach (StrProperty2DBCheckInfo info in map)
                {
                    string propertyValue = (string)(info.PropertyInfo.GetValue(value, null));
                    if (propertyValue != null)
                    {
                        if (propertyValue.Length > info.MaxLength)
                        {
                            return new KeyText<bool>(false, $"属性{info.PropertyInfo.Name}的最大长度不能超过{info.MaxLength},您使用的值的长度为{propertyValue.Length},值为:{propertyValue}");
                        }
                    }
                }
            }
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 检查实体中字符串对象的属性是否满足数据库约束性 ,对于不满足数据库约束的属性选择出来并返回
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="value">实体对象</param>
        /// <returns>不符合数据库约束属性列表</returns>
        public KeyText<bool> StringPropertyCheck<T>(T value)
        {
            return this.StringPropertyCheck<T>(value, null);
        }

        /// <summary>
        /// Each instance gets its own cache, so types built through one instance are built again
        /// through another.
        /// </summary>
        protected StrProperty2DbCheckImpl()
        {
            MapDict = new Dictionary<System.Type, IList<StrProperty2DBCheckInfo>>();
        }
    }
}
