using System.Collections.Generic;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 配置项读写接口
    /// </summary>
    public interface IConfig
    {
        /// <summary>
        /// 所有配置项数量，不支持时返回-1
        /// </summary>
        int GetConfigItemsCount();

        /// <summary>
        /// 所有配置项，不支持时返回null
        /// </summary>
        IList<ConfigItem> ListConfigItems();

        /// <summary>
        /// 读一个字符串配置项，没读到则返回defValue
        /// </summary>
        string ReadString(string section, string key, string defValue = null);

        /// <summary>
        /// 载入一个字符串配置项，没读到则写入并返回defValue
        /// </summary>
        string LoadString(string section, string key, string defValue, string remark = null);

        /// <summary>
        /// 写入一个字符串配置项
        /// </summary>
        bool WriteString(string section, string key, string value, string remark = null);

        int ReadInt32(string section, string key, int defValue);

        int LoadInt32(string section, string key, int defValue, string remark = null);

        bool WriteInt32(string section, string key, int value, string remark = null);

        long LoadInt64(string section, string key, long defValue, string remark = null);

        bool WriteInt64(string section, string key, long value, string remark = null);

        bool ReadBoolean(string section, string key, bool defValue);

        bool LoadBoolean(string section, string key, bool defValue, string remark = null);

        bool WriteBoolean(string section, string key, bool value, string remark = null);
    }
}
