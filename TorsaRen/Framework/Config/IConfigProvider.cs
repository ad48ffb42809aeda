using System.Collections.Generic;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 按用户存放配置项的提供者
    /// </summary>
    public interface IConfigProvider
    {
        string LoadString(string userId, string section, string key, string defValue, string remark = null);

        string ReadString(string userId, string section, string key, string defValue);

        bool WriteString(string userId, string section, string key, string value, string remark);

        IList<ConfigItem> ListConfigItems(string userId);

        int GetItemsCount(string userId);

        void ClearConfig(string userId);

        /// <summary>
        /// 取得一个用户的配置
        /// </summary>
        IConfig GetConfig(string userId);
    }
}
