using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// IConfig的基类：子类实现字符串的读写，其他类型都转为字符串存取
    /// </summary>
    public abstract class ConfigBaseImpl : IConfig
    {
        public abstract int GetConfigItemsCount();

        public abstract IList<ConfigItem> ListConfigItems();

        public abstract string ReadString(string section, string key, string defValue = null);

        public abstract string LoadString(string section, string key, string defValue, string remark = null);

        public abstract bool WriteString(string section, string key, string value, string remark = null);

        /// <summary>
        /// Text that does not parse as a number gives defValue.
        /// </summary>
        public int ReadInt32(string section, string key, int defValue)
        {
            return ReadString(section, key, defValue.ToString()).TryToInt32(defValue);
        }

        public int LoadInt32(string section, string key, int defValue, string remark = null)
        {
            return LoadString(section, key, defValue.ToString(), remark).TryToInt32(defValue);
        }

        public bool WriteInt32(string section, string key, int value, string remark = null)
        {
            return WriteString(section, key, value.ToString(), remark);
        }

        public long LoadInt64(string section, string key, long defValue, string remark = null)
        {
            return LoadString(section, key, defValue.ToString(), remark).TryToInt64(defValue);
        }

        public bool WriteInt64(string section, string key, long value, string remark = null)
        {
            return WriteString(section, key, value.ToString(), remark);
        }

        /// <summary>
        /// Stored as "True" or "False".
        /// </summary>
        public bool ReadBoolean(string section, string key, bool defValue)
        {
            return ReadString(section, key, defValue.ToString()).TryToBoolean(defValue);
        }

        public bool LoadBoolean(string section, string key, bool defValue, string remark = null)
        {
            return LoadString(section, key, defValue.ToString(), remark).TryToBoolean(defValue);
        }

        public bool WriteBoolean(string section, string key, bool value, string remark = null)
        {
            return WriteString(section, key, value.ToString(), remark);
        }
    }
}
