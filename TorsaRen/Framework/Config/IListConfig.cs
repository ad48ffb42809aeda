using System.Collections.Generic;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 一个配置项可存放多个值的配置
    /// </summary>
    public interface IListConfig : IConfig
    {
        IList<int> GetConfig_Int32(string section, string key);

        void SetConfig_Int32(string section, string key, IList<int> values);

        IList<long> GetConfig_Int64(string section, string key);

        void SetConfig_Int64(string section, string key, IList<long> values);

        IList<string> GetConfig_String(string section, string key);

        void SetConfig_String(string section, string key, IList<string> values);
    }

    /// <summary>
    /// 按用户存放多值配置项的提供者
    /// </summary>
    public interface IListConfigProvider
    {
        /// <summary>
        /// 取得一个用户的多值配置
        /// </summary>
        IListConfig GetConfig(string userId);
    }
}
