/*
 * Reads and writes configuration strings in the Windows registry: each section is a subkey path
 * under Root, each key is a named value in that subkey, and an optional remark is kept as a second
 * value next to it. LoadString and ReadString share GetString, which differs only in whether a
 * missing value is written back as the default. WriteString creates the subkey when needed. Every
 * registry failure is swallowed, so reads fall back to the default and writes report false.
 */
using System.Collections.Generic;
using System.Collections;
using Microsoft.Win32;

// 注: 如常规的ConfigImpl_XML无法工作,请检查windows日志中是否因权限问题报错,如权限受限则用本工具

namespace TorsaRen.Framework.Config
{
    public class ConfigImpl_Registry : ConfigBaseImpl
    {
        /// <summary>
        /// Standard Windows path whose values name programs started at logon; it can be passed as a
        /// section when Root is a hive such as Registry.LocalMachine.
        /// </summary>
        public const string AutoRunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Key that every section path is resolved against; this class never closes it.
        /// </summary>
        protected RegistryKey Root { get; set; }

        /// <summary>
        /// 构造函数：如根指定为 <c>Registry.LocalMachine</c>
        /// </summary>
        /// <param name="root">Rootkey</param>
        public ConfigImpl_Registry(RegistryKey root)
        {
            this.Root = root;
        }

        public override int GetConfigItemsCount()
        {
            int r = -1;
            return r;
        }

        public override IList<ConfigItem> ListConfigItems()
        {
            return null;
        }

        public override string LoadString(string section, string key, string defValue, string remark = null)
        {
            return GetString(section, key, defValue, remark, true);
        }

        public override string ReadString(string section, string key, string defValue)
        {
            return GetString(section, key, defValue, null, false);
        }

        private string GetString(string section, string key, string defValue, string remark, bool autoAdd)
        {
            try
            {
                var subKey = this.Root.OpenSubKey(section);
                if (subKey != null)
                {
                    var value = subKey.GetValue(key);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }

                if (autoAdd)
                {
                    // Reached when the subkey or the value is missing. The OpenSubKey call above
                    // is read-only, so CreateSubKey is needed here to get a writable key.
                    subKey = this.Root.CreateSubKey(section);
                    subKey.SetValue(key, defValue);
                    if (remark != null)
                        subKey.SetValue(key + "_说明_", remark);
                }
                return defValue;
            }
            catch
            {
                return defValue;
            }
        }


        public override bool WriteString(string section, string key, string Value, string remark)
        {
            try
            {
                var subKey = this.Root.OpenSubKey(section, true);
                if (subKey == null)
                    subKey = this.Root.CreateSubKey(section);
                subKey.SetValue(key, Value);
                if (remark != null)
                    subKey.SetValue(key + "_说明_", remark);
                return true;
            }
            catch
            {
                return false;
            }
        }

      

    }
}
