/*
 * Serializable record of one section, key and value. Clone makes a shallow copy, which is enough
 * because all three properties are immutable strings.
 */
using System;

namespace TorsaRen.Framework.Config
{
    //配置项
    [Serializable]
    public class ConfigItem
    {
        public string Section { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public ConfigItem()
        {
        }

        public ConfigItem(string section, string key, string value)
        {
            this.Section = section;
            this.Key = key;
            this.Value = value;
        }

        public ConfigItem Clone()
        {
            return this.MemberwiseClone() as ConfigItem;
        }
    }
}
