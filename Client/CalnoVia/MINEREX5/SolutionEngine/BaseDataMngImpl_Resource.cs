/*
 * Manages the digital resource records of the current solution by pairing server calls on
 * ThisModule.BizLogic.BaseData with a client-side cache in Parent.ClientDataBuf.ResourceList. Add,
 * delete and modify first check that the entity belongs to Parent.ThisModule.Solution. The server
 * call comes next, and the cache is changed and Parent.IsModified set only when the server reports
 * success. The query methods read only the cache and hand back clones, so callers cannot change
 * cached entries by editing what they receive.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 数字化颗粒资源
    /// </summary>
    public class BaseDataMngImpl_Resource  
    {
        public BaseDataMngImpl_Resource(BaseDataMngImpl parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Gives access to the shared cache, the current solution and the business-logic layer that
        /// every method uses.
        /// </summary>
        internal BaseDataMngImpl Parent { get; private set; }

        /// <summary>
        /// 添加数字资源
        /// </summary>
        /// <param name="value">数据实体实例</param>
        /// <returns>AutoId &gt;0 表示添加成功，服务器会自动生成AutoId返回</returns>
        public KeyText<EnVCResource> AddResource(EnVCResource value)
        {
            // A new entity must still have AutoId 0, because the server assigns the id; an entity
            // from another solution is rejected with an exception rather than a result.
            if (value == null || value.AutoId != 0 || value.SolutionId != this.Parent.ThisModule.Solution.AutoId) throw new Exception(StringResource.method_4());

            //检查名称是否重复
            var key = EntityCommonFun.ValidateAndLoadSequence(this.Parent.ClientDataBuf.ResourceList, value);
            // A failed validation returns a null entity with the validation text, and nothing is
            // sent to the server.
            if (!key.Key) return new KeyText<EnVCResource>(null, key.Text);

            //添加资源
            KeyText<EnVCResource> result = this.Parent.ThisModule.BizLogic.BaseData.AddResource(value);
            if (result.Key != null)
            {
                //服务端也添加记录成功
                this.Parent.IsModified = true;
                // The instance returned by the server, which carries the new AutoId, is what goes
                // into the cache; the caller receives a clone of it instead.
                this.Parent.ClientDataBuf.ResourceList.Add(result.Key);
            }
            return new KeyText<EnVCResource>(result.Key == null ? null : result.Key.Clone(), result.Text);
        }

        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="value">数据实体实例，AutoId定位数据</param>
        /// <returns></returns>
        public KeyText<bool> DeleteResource(EnVCResource value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != this.Parent.ThisModule.Solution.AutoId) throw new Exception(StringResource.method_4());

            //定位数据
            EnVCResource obj = this.Parent.ClientDataBuf.ResourceList.First(resource => resource.AutoId == value.AutoId);
            if (obj == null) throw new Exception(StringResource.method_18());

            //删除数据
            KeyText<bool> result = this.Parent.ThisModule.BizLogic.BaseData.DeleteResource(value);

            if (result.Key)
            {
                //删除成功
                this.Parent.IsModified = true;
                // The cached instance obj is removed, not value, because the two may be different
                // objects with the same AutoId.
                this.Parent.ClientDataBuf.ResourceList.Remove(obj);
            }
            return result;
        }

        /// <summary>
        /// 修改资源
        /// </summary>
        /// <param name="value">数据实例，AutoId定位数据</param>
        /// <returns></returns>
        public KeyText<bool> ModifyResource(EnVCResource value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != this.Parent.ThisModule.Solution.AutoId) throw new Exception(StringResource.method_4());

            //定位数据
            EnVCResource obj = this.Parent.ClientDataBuf.ResourceList.First(resource => resource.AutoId == value.AutoId);
            if (obj == null) throw new Exception(StringResource.method_18());

            //检查名称是否重复
            var key = EntityCommonFun.ValidateAndLoadSequence(this.Parent.ClientDataBuf.ResourceList, value);
            // A validation failure is returned as it is, and the cache and server are left
            // unchanged.
            if (!key.Key) return key;

            //提交数据
            KeyText<bool> result = this.Parent.ThisModule.BizLogic.BaseData.ModifyResource(value);

            if (result.Key)
            {
                //修改成功
                this.Parent.IsModified = true;
                // Updates the cached entry in place from the submitted values, so references
                // already held to it in the cache stay valid.
                value.CopyProperty(obj);
            }
            return result;
        }

        /// <summary>
        /// 检查指定名称的资源是否已存在，忽略大小写，忽略首尾空格
        /// </summary>
        /// <param name="value">数据实体实例</param>
        /// <returns>true表示已存在，false表示不存在</returns>
        public bool IsExistResource(EnVCResource value)
        {
            // The input name is trimmed and lowercased, but cached names are only lowercased, so a
            // cached name with surrounding spaces never matches.
            string name = value.Name.SafeTrim().SafeToLower();
            // Skipping the same AutoId lets an entity keep its own name on modify; for example,
            // "Map" with AutoId 5 against a cached "map" with id 5 gives false, and with id 7
            // gives true.
            return this.Parent.ClientDataBuf.ResourceList.Any(resource => resource.Name.SafeToLower() == name && resource.AutoId != value.AutoId);
        }

        /// <summary>
        /// 获取指定AutoId编号的资源数据。如果指定的数据不存在，返回null。
        /// </summary>
        /// <param name="autoId">数据编号</param>
        /// <returns>null表示不存在，AutoId不为0表示存在并返回数据</returns>
        public EnVCResource GetResource(long autoId)
        {
            // AutoId 0 marks an entity that has not been saved, so it is never looked up.
            if (autoId == 0) return null;
            var result = this.Parent.ClientDataBuf.ResourceList.FirstOrDefault(resource => resource.AutoId == autoId);
            return result == null ? null : result.Clone();
        }

        /// <summary>
        /// 获取指定名称的资源数据。如果查找不到返回null，否则返回数据
        /// </summary>
        /// <param name="name">名称可以首尾有空格</param>
        /// <returns>null表示不存在，否则返回数据</returns>
        public EnVCResource GetResource(string name)
        {
            string _name = name.SafeTrim().SafeToLower();
            // A blank or whitespace-only name returns null instead of matching an entry.
            if (string.IsNullOrEmpty(_name)) return null;

            var result = this.Parent.ClientDataBuf.ResourceList.FirstOrDefault(resource => resource.Name.SafeToLower() == _name);

            return result == null ? null : result.Clone();
        }

        /// <summary>
        /// 按名称或拼音首字母查询数字化教学资源，忽略大小写，查询条件为空时返回全部。按Sequence排序后返回。
        /// </summary>
        /// <param name="nameOrPy">名称<br/>对于查询名称可以是"名称"，同时查询名称和首字母缩写。</param>
        /// <returns>如果找不到返回Count为0的List对象，否则返回查找到的List</returns>
        public IList<EnVCResource> QueryResource(string nameOrPy)
        {
            string _name = nameOrPy.SafeTrim().SafeToLower();
            List<EnVCResource> result = new List<EnVCResource>();
            foreach (var item in this.Parent.ClientDataBuf.ResourceList.Where(resource =>
            {
                // An empty search term lets every cached resource through, so the query returns
                // the whole list.
                if (!string.IsNullOrEmpty(_name))
                {
                    // A case-insensitive substring match on the name is tried first, before the
                    // pinyin check.
                    if (resource.Name != null && resource.Name.SafeToLower().Contains(_name))
                    {
                        return true;
                    }
                    // The pinyin-initials check runs only when a converter is configured; without
                    // one, a name that fails the substring test is left out.
                    if (resource.Name != null && VCClientAppCommon.HzPyConvert != null)
                    {
                        return VCClientAppCommon.HzPyConvert.IsKnowTheHz(resource.Name, _name, 1);
                    }
                    else return false;
                }
                else return true;
            })) result.Add(item.Clone());
            // Results are cloned before sorting, and OrderBy is stable, so entries with the same
            // Sequence keep their cache order.
            return result.OrderBy(resource => resource.Sequence).ToList();
        }

        /// <summary>
        /// 枚举现存资源的集合,按Sequence排序
        /// </summary>
        /// <returns></returns>
        public IList<EnVCResource> ListResource()
        {
            List<EnVCResource> result = new List<EnVCResource>();
            // Clones every cached entry, so changing the returned list or its items leaves the
            // cache untouched.
            foreach (var item in this.Parent.ClientDataBuf.ResourceList) result.Add(item.Clone());
            return result.OrderBy(resource => resource.Sequence).ToList();
        }
    }
}
