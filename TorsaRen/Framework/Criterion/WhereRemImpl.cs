using System;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 备注条件
    /// </summary>
    public class WhereRemImpl : IWhereRem
    {
        /// <summary>
        /// 用户名
        /// </summary>
        protected string UserId { get; private set; }

        /// <summary>
        /// 提供者
        /// </summary>
        protected IWhereRemProvider Provider { get; private set; }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="provider">提供者</param>
        /// <param name="userId">用户名</param>
        public WhereRemImpl(IWhereRemProvider provider, string userId)
        {
            // The user id is trimmed once here and then passed unchanged to every provider call,
            // so an id that is null or only whitespace is rejected before any instance exists.
            userId = userId.SafeTrim();
            if (string.IsNullOrEmpty(userId)) throw new Exception(typeof(WhereRemImpl).Name + " 不能为空");

            // Provider is not checked for null, so a null provider only fails on the first call.
            this.Provider = provider;
            this.UserId = userId;
        }

        /// <summary>
        /// 列出所有的备注条件。若没有负责返回空列表
        /// </summary>
        public IList<WhereRemItem> ListWhereRemItems() { return this.Provider.ListWhereRemItems(this.UserId); }

        /// <summary>
        /// 列出某个备注键所有的备注条件。若没有负责返回空列表
        /// </summary>
        /// <param name="key">备注键</param>
        public IList<WhereRemItem> ListWhereRemItems(string key) { return this.Provider.ListWhereRemItems(this.UserId, key); }

        /// <summary>
        /// 保存一个备注条件
        /// </summary>
        public KeyText<bool> Save(WhereRemItem value) { return this.Provider.Save(this.UserId, value); }

        /// <summary>
        /// 删除一个备注条件
        /// </summary>
        /// <param name="key">备注键</param>
        /// <param name="name">备注名</param>
        public void Delete(string key, string name) { this.Provider.Delete(this.UserId, key, name); }

        /// <summary>
        /// 设置一个备注条件为默认条件。
        /// </summary>
        public KeyText<bool> SetDefault(string key, string name) { return this.Provider.SetDefault(this.UserId, key, name); }
    }

}
