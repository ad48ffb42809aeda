/*
 * Implements a section/key string configuration store in several ways, plus a caching wrapper that
 * works over any of them. ConfigBuf wraps another IConfig. It preloads every item when the wrapped
 * store can list them; otherwise it caches values as they are read, loaded or written. ConfigImpl
 * passes each call, together with a user id, to an IConfigProvider. ConfigImpl_AppConfig,
 * ConfigImpl_Configuration and ConfigImpl_Ini keep values in an XML file, the application's
 * Configuration object and an ini file, and can encode keys and values. In these three, ReadString
 * only reads, while LoadString also writes the default back on a miss. They and ConfigEmptyImpl
 * return -1 and null from the count and list methods, and that null is what makes ConfigBuf cache
 * lazily instead of preloading.
 */
namespace TorsaRen.Framework.Config {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Xml;
    using System.Configuration;
    using System.Web.Configuration;
    using TorsaRen.Extend;

    /// <summary>
    /// 在 IConfig 的基础上进行扩展
    /// </summary>
    public class ConfigBuf : ConfigBaseImpl {
        /// <summary>
        /// Cache keyed by section, then key. With IsLoadedAll set it mirrors the whole wrapped
        /// store as listed at construction, plus later writes. Otherwise it holds only the pairs
        /// read, loaded or written through this instance.
        /// </summary>
        private IDoubleKeyDictionary<string, string, ConfigItem> Buf;
        /// <summary>
        /// 基于 IConfig 接口，被装饰者
        /// which is wrapped by this instance
        /// </summary>
        /// <value>The implement.</value>
        private IConfig Implement { get; set; }
        /// <summary>
        /// 是否已一次性加载全部配置项
        /// </summary>
        /// <value><c>true</c> if this instance is loaded all; otherwise, <c>false</c>.</value>
        private bool IsLoadedAll { get; set; }

        /// <summary>
        /// Constructor wich build with a IConfig 
        /// Implement Class
        /// </summary>
        /// <param name="implement">The IConfig Implement class instance.</param>
        public ConfigBuf(IConfig implement) {
            Implement = implement;
            Buf = new DoubleKeySortedList<string, string, ConfigItem>();
            // Every item is asked for up front. A null list means the wrapped store cannot list,
            // so the cache starts empty and fills on demand.
            IList<ConfigItem> list = Implement.ListConfigItems();
            if (list != null) {//check if has support loadall
                // From here on, a cache miss means the item does not exist, and ReadString relies
                // on this to skip the wrapped store entirely.
                IsLoadedAll = true;
                // If the listing holds the same section/key pair twice, only the first item is
                // kept.
                foreach (ConfigItem item in list)
                    if (!Buf.ContainsKey(item.Section, item.Key))
                        Buf.Add(item.Section, item.Key, item);
            }
        }

        /// <summary>
        /// 从所有配置项数量
        /// </summary>
        /// <returns>所有配置项数量</returns>
        public override int GetConfigItemsCount() {
            // After a preload the cache size is the answer, so items added later through
            // WriteString are counted too. Without a preload the wrapped store answers, and the
            // file-backed stores here answer -1.
            if (IsLoadedAll)
                return Buf.Count;
            else
                return Implement.GetConfigItemsCount();
        }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>所有配置项</returns>
        public override IList<ConfigItem> ListConfigItems() {
            if (IsLoadedAll) {
                // A new list is built from Clone() of each cached item, so adding or removing
                // entries in the returned list leaves the cache untouched.
                List<ConfigItem> List = new List<ConfigItem>();
                foreach (ConfigItem item in Buf.Values) {
                    List.Add(item.Clone());
                }
                return List;
            } else {
                // Without a preload the wrapped store's list is returned as is and nothing is
                // cached from it.
                return Implement.ListConfigItems();
            }
        }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string ReadString(string section, string key, string defValue) {
            ConfigItem item;
            // A cached item wins, including one put there by WriteString or LoadString.
            if (Buf.TryGetValue(section, key, out item))
                return item.Value;
            // After a full preload a miss means the item is absent, so the default comes back
            // without reaching the wrapped store.
            if (IsLoadedAll)
                return defValue;
            //尝试读取
            string Value = Implement.ReadString(section, key, defValue);
            // A result equal to defValue counts as not found and is not cached, even when the
            // store really holds that string. Such reads go to the wrapped store every time.
            // Example: ReadString("a", "b", "0") on a store holding "0" returns "0" but leaves the
            // cache without that pair.
            if (Value == defValue)//没有读取到
                return defValue;
            else {//读到了
                // The pair was just found missing in the cache, so it goes in as a new entry.
                Buf.Add(section, key, new ConfigItem(section, key, Value));
                return Value;
            }
        }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) {
            ConfigItem item;
            // Unlike ReadString, this has no IsLoadedAll shortcut: on a miss the wrapped
            // LoadString is always called, because for the file-backed stores it also writes the
            // default.
            if (Buf.TryGetValue(section, key, out item))
                return item.Value;
            //调底层读取
            string Value = Implement.LoadString(section, key, defValue, remark);
            //记录缓冲取值
            Buf.Add(section, key, new ConfigItem(section, key, Value));
            // The cached entry, whether a stored value or the default, now answers later
            // ReadString and LoadString calls without reaching the wrapped store.
            return Value;
        }

        /// <summary>
        /// 往配置文件中写入一个字符串配置项
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="value">配置项的值</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>
        /// true:写入配置项值成功。false:写配置项值失败。
        /// </returns>
        public override bool WriteString(string section, string key, string Value, string remark = null) {
            ConfigItem item;
            // Writing the value already cached returns true at once and never reaches the wrapped
            // store, so a new remark passed with an unchanged value is not stored.
            if (Buf.TryGetValue(section, key, out item))
                if (item.Value == Value)
                    return true;
                else {
                    // The cache is changed only after the wrapped store reports success, which
                    // keeps it equal to what the store holds.
                    bool has = Implement.WriteString(section, key, Value, remark);
                    // The same ConfigItem returned by TryGetValue is updated in place, so no new
                    // entry is created.
                    if (has) Buf[section, key].Value = Value;//修改
                    return has;
                }
            else {
                // For an uncached pair the write goes through first. Success then adds the pair,
                // so under IsLoadedAll new items appear in counts and listings.
                bool has = Implement.WriteString(section, key, Value, remark);
                if (has) Buf.Add(section, key, new ConfigItem(section, key, Value));
                return has;
            }
        }
    }

    /// <summary>
    /// 空实现的配置项类，继承后无实现
    /// 不支持文件配置
    /// </summary>
    public class ConfigEmptyImpl : ConfigBaseImpl {
        /// <summary>
        /// 从所有配置项数量
        /// </summary>
        /// <returns>-1 no support</returns>
        public override int GetConfigItemsCount() { return -1; }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">
        ///     取默认值。如果没读到，则直接返回此默认值。
        /// </param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string ReadString(string section, string key, string defValue) { return defValue; }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) { return defValue; }

        /// <summary>
        /// 往配置文件中写入一个字符串配置项
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="value">配置项的值</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>
        /// true:写入配置项值成功。false:写配置项值失败。
        /// </returns>
        public override bool WriteString(string section, string key, string value, string remark = null) { return true; }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>无，直接返回null</returns>
        public override IList<ConfigItem> ListConfigItems() { return null; }
    }

    /// <summary>
    /// 用户配置项管理实现类
    /// </summary>
    public class ConfigImpl : ConfigBaseImpl {

        /// <summary>
        /// Implement object
        /// </summary>
        protected IConfigProvider Provider;
        /// <summary>
        /// Trimmed, non-empty user id passed as the first argument of every provider call, so all
        /// items are scoped to that user.
        /// </summary>
        protected string UserId;
        /// <summary>
        /// 基于 IConfigProvider 的 Config 类
        /// 构造方法
        /// </summary>
        /// <param name="provider">Implement object.</param>
        public ConfigImpl(IConfigProvider provider,string userId) {
            // The emptiness check runs on the SafeTrim result, and that trimmed form is what gets
            // stored.
            userId = userId.SafeTrim();
            // An empty id makes construction throw, so no instance ever carries one.
            if (string.IsNullOrEmpty(userId)) throw new Exception(typeof(ConfigBaseImpl).Name + "obj's param userId is empty!");
            this.Provider = provider;
            this.UserId = userId;
        }

        /// <summary>
        /// 返回配置项数量
        /// </summary>
        public override int GetConfigItemsCount() {
            // The count and list both come from the provider for this user only, and ConfigBuf
            // treats a non-null list as permission to preload.
            return Provider.GetItemsCount(UserId);
        }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>所有配置项</returns>
        public override IList<ConfigItem> ListConfigItems() {
            return Provider.ListConfigItems(UserId);
        }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <returns>
        /// 配置文件中读到的字符串
        /// </returns>
        public override string ReadString(string section, string key, string defValue) {
            // Section and key pass through ArrangeSection and ArrangeKey here, just as in
            // LoadString and WriteString, so all three calls address the same provider item for
            // the same inputs.
            return Provider.ReadString(UserId, CommCfgAndWhereConst.ArrangeSection(section), CommCfgAndWhereConst.ArrangeKey(key), defValue);
        }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) {
            return Provider.LoadString(UserId, CommCfgAndWhereConst.ArrangeSection(section), CommCfgAndWhereConst.ArrangeKey(key), defValue, remark);
        }


        /// <summary>
        /// 往配置文件中写入一个字符串配置项
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="value">配置的值</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>
        /// true:写入配置项值成功。false:写配置项值失败。
        /// </returns>
        public override bool WriteString(string section, string key, string value, string remark = null) {
            return Provider.WriteString(UserId, CommCfgAndWhereConst.ArrangeSection(section), CommCfgAndWhereConst.ArrangeKey(key), value, remark);
        }
    }

    /// <summary>
    /// 使用 AppConfig 实现的IConfig类
    /// 不支持 ListConfigItems 方法
    /// </summary>
    public class ConfigImpl_AppConfig : ConfigBaseImpl {
        /// <summary>
        /// 是否编码
        /// </summary>
        private bool Encode;
        /// <summary>
        /// Path of the XML file. Each read and each write loads the file afresh, and each write
        /// saves the whole document, so no document stays in memory between calls.
        /// </summary>
        private string AppConfigFileName;

        /// <summary>
        /// 构造方法中，设置该类是否编码。
        /// </summary>
        /// <param name="encode">true:编码，false:不编码</param>
        public ConfigImpl_AppConfig(string appConfigFileName, bool encode) {
            this.Encode = encode;
            this.AppConfigFileName = appConfigFileName;
            AppConfigFileName.MakeReadyFileDir();
            // Called once so that a file which cannot be loaded is created with an empty
            // appConfigs root. The returned document is discarded.
            GetXmlDoc();
        }

        /// <summary>
        /// 从所有配置项数量
        /// </summary>
        /// <returns>-1 no support</returns>
        public override int GetConfigItemsCount() { return -1; }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>无，直接返回null</returns>
        public override IList<ConfigItem> ListConfigItems() { return null; }

        #region 通用方法
        /// <summary>
        /// 生成一个新的XmlDoc
        /// </summary>
        /// <returns>new XmlDoc</returns>
        private XmlDocument GetXmlDoc() {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading the file does not fetch external resources it refers to.
            xmlDoc.XmlResolver = null;
            try {
                // Any load failure, such as a missing or malformed file, falls through to building
                // a fresh document with a declaration and an empty appConfigs root. That document
                // is saved over the path, replacing whatever was there.
                xmlDoc.Load(AppConfigFileName);
            } catch {
                try {
                    xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
                    XmlElement root = xmlDoc.CreateElement("appConfigs");
                    xmlDoc.AppendChild(root);
                    xmlDoc.Save(AppConfigFileName);
                } catch {
                    // If even that save fails, null is returned and WriteString reports false.
                    xmlDoc = null;
                }
            }
            return xmlDoc;
        }

        /// <summary>
        /// 写字符串配置
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <param name="remark">remark</param>
        /// <returns>true:success,false:error</returns>
        public override bool WriteString(string section, string key, string value, string remark = null) {
            // Section and key are normalized, then the key gets the "key_" prefix, then encoding
            // is applied. GetString does the same steps in the same order, so a written pair is
            // found again when read. With Encode off, key k is stored as "key_" + ArrangeKey(k).
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = "key_" + (this.Encode ? key.GetHexStr() : key);
            value = this.Encode ? value.GetHexStr() : value;
            // The value is checked after encoding, and a rejected value returns false before the
            // file is even loaded.
            if (!CommCfgAndWhereConst.CheckValue(value)) return false;
            //得到doc
            XmlDocument doc = (this.GetXmlDoc());
            if (doc == null) return false;
            // GetRoot, CheckSection and GetSection may each add elements to the in-memory
            // document. These reach disk only if the final save succeeds.
            XmlElement root = this.GetRoot(doc);
            // CheckSection records the section name under configDoc. The values themselves live in
            // an element named after the section, which GetSection finds or creates.
            this.CheckSection(doc, root, section);
            XmlElement sec = this.GetSection(doc, root, section);
            //add field
            XmlNodeList nl = sec.GetElementsByTagName("config");
            bool Exists = false;
            if (nl != null || nl.Count >= 0) {
                foreach (XmlElement node in nl) {
                    XmlAttribute k = node.Attributes["key"];
                    // The first config element whose key attribute matches is updated and the
                    // search stops; any later duplicates are left alone.
                    if (k != null && k.Value == key) {
                        XmlAttribute v = node.Attributes["value"];
                        // A remark is set only when the value attribute was missing as well. An
                        // element that already has a value keeps its old remark.
                        if (v == null) {
                            node.SetAttribute("value", value);
                            if (!string.IsNullOrEmpty(remark)) node.SetAttribute("remark", remark);
                        } else v.Value = value;
                        Exists = true;
                        break;
                    }
                }
            }
            // With no match, a new config element is appended at the end of the section, carrying
            // its remark when one is given.
            if (!Exists) {
                XmlElement node = doc.CreateElement("config");
                node.SetAttribute("key", key);
                node.SetAttribute("value", value);
                if (!string.IsNullOrEmpty(remark)) node.SetAttribute("remark", remark);
                sec.AppendChild(node);
            }
            // Any save error becomes false. The in-memory changes are then gone, because the
            // document is not kept.
            try {
                doc.Save(AppConfigFileName);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// 得到节点
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="root">根节点</param>
        /// <param name="section">节点名称</param>
        /// <returns></returns>
        private XmlElement GetSection(XmlDocument doc, XmlElement root, string section) {
            // The section name is used as an element tag name, so CreateElement throws if it is
            // not a valid XML name. When several elements carry that name, the first below root is
            // used.
            XmlNodeList nl = root.GetElementsByTagName(section);
            XmlElement section1;
            if (nl == null || nl.Count == 0) {
                section1 = doc.CreateElement(section);
                root.AppendChild(section1);
            } else section1 = nl[0] as XmlElement;
            return section1;
        }

        /// <summary>
        /// 得到根节点
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private XmlElement GetRoot(XmlDocument doc) {
            // The first appConfigs element in the document is used. A new one is appended to the
            // document only when none exists.
            XmlNodeList nl = doc.GetElementsByTagName("appConfigs");
            XmlElement root;
            if (nl == null || nl.Count == 0) {
                root = doc.CreateElement("appConfigs");
                doc.AppendChild(root);
            } else root = nl[0] as XmlElement;
            return root;
        }


        /// <summary>
        /// 检查是否节点存在，不存在则创建
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="root"></param>
        /// <param name="section"></param>
        private void CheckSection(XmlDocument doc, XmlElement root, string section) {
            // configDoc is a list of known section names, each stored as a section element with an
            // empty remark. It is kept apart from the elements that hold the values.
            XmlNodeList nl = root.GetElementsByTagName("configDoc");
            XmlElement configDoc;
            if (nl == null || nl.Count == 0) {
                configDoc = doc.CreateElement("configDoc");
                root.AppendChild(configDoc);
            } else configDoc = nl[0] as XmlElement;
            XmlNodeList secs = configDoc.GetElementsByTagName("section");
            bool existsSection = false;
            if (secs != null || secs.Count >= 0) {
                foreach (XmlNode node in secs) {
                    if (node.Attributes["name"].Value == section) {
                        existsSection = true;
                        break;
                    }
                }
            }
            // A section name is listed only once, so repeated writes to the same section do not
            // grow configDoc.
            if (!existsSection) {
                XmlElement node = doc.CreateElement("section");
                node.SetAttribute("name", section);
                node.SetAttribute("remark", "");
                configDoc.AppendChild(node);
            }
        }
        #endregion

        #region 载入配置值（loadstring）
        /// <summary>
        /// 载入配置值。
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) {
            // LoadString differs from ReadString only in passing autoAdd as true, which writes the
            // default into the file on a miss.
            return GetString(section, key, defValue, remark, true);
        }
        #endregion

        #region 读取
        /// <summary>
        /// 从字符串中读取数据，若没有读到，返回 DefValue
        /// </summary>
        /// <param name="section">Category</param>
        /// <param name="key">FieldName</param>
        /// <param name="defValue">如没有读取到返回默认值</param>
        /// <returns> 配置文件中读到的字符串</returns>
        public override string ReadString(string section, string key, string defValue) {
            return GetString(section, key, defValue, null, false);
        }

        /// <summary>
        /// 载入读取方法
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <param name="remark"></param>
        /// <param name="autoAdd"></param>
        /// <returns></returns>
        private string GetString(string section, string key, string defValue, string remark, bool autoAdd) {
            // The same normalizing, "key_" prefix and encoding steps as WriteString, so reads find
            // what writes stored.
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = "key_" + (this.Encode ? key.GetHexStr() : key);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Unlike WriteString, a file that cannot be loaded is not recreated here; the default
            // is returned.
            try {
                doc.Load(AppConfigFileName);
            } catch {
                return defValue;
            }
            XmlNodeList nl = doc.GetElementsByTagName("appConfigs");
            // A missing root or section returns the default before the autoAdd step, so even
            // LoadString writes nothing unless the section element already exists.
            if (nl == null || nl.Count == 0) return defValue;
            XmlElement root = nl[0] as XmlElement;
            XmlNodeList sns = root.GetElementsByTagName(section);
            if (sns == null || sns.Count == 0) return defValue;
            XmlElement sec = sns[0] as XmlElement;
            XmlNodeList cs = sec.GetElementsByTagName("config");
            if (cs != null || cs.Count >= 0) {
                foreach (XmlNode node in cs) {
                    XmlAttribute k = node.Attributes["key"];
                    if (k != null && k.Value == key) {
                        XmlAttribute v = node.Attributes["value"];
                        // A matching element without a value attribute is passed over, and the
                        // search goes on with later elements.
                        if (v != null) {
                            string val = v.Value;
                            // With Encode set, the stored text goes through HexStrToString, which
                            // pairs with the GetHexStr applied when writing.
                            return this.Encode ? val.HexStrToString() : val;
                        }
                    }
                }
            }
            if (autoAdd) {
                // The default is encoded like any written value, but CheckValue is not applied to
                // it here, unlike in WriteString.
                string val = this.Encode ? defValue.GetHexStr() : defValue;
                XmlElement node = doc.CreateElement("config");
                node.SetAttribute("key", key);
                node.SetAttribute("value", val);
                if (!string.IsNullOrEmpty(remark)) node.SetAttribute("remark", remark);
                sec.AppendChild(node);
                // Save errors are ignored, and the caller gets the default either way.
                try {
                    doc.Save(AppConfigFileName);
                } catch { }
            }
            return defValue;
        }
        #endregion
    }

    /// <summary>
    /// (使用 Configuration->AppSetting 配置值的)IConfig实现类
    /// </summary>
    public class ConfigImpl_Configuration : ConfigBaseImpl {
        /// <summary>
        /// 是否编码
        /// </summary>
        private bool Encode;
        /// <summary>
        /// 配置对象
        /// </summary>
        private System.Configuration.Configuration config;
        /// <summary>
        /// Configuration
        /// </summary>
        public ConfigImpl_Configuration(bool encode) {
            Encode = encode;
            // One Configuration object is opened here, either the executable's configuration or
            // the web configuration at the application root "~". Every later call reuses it.
            if (ExApp.IsWinFormApp()) {
                config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            } else {
                config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
            }
        }

        /// <summary>
        /// 从所有配置项数量
        /// </summary>
        /// <returns>-1 no support</returns>
        public override int GetConfigItemsCount() { return -1; }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>无，直接返回null</returns>
        public override IList<ConfigItem> ListConfigItems() { return null; }

        /// <summary>
        /// 往配置文件中写入一个字符串配置项
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="value">配置项的值</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>
        /// true:写入配置项值成功。false:写配置项值失败。
        /// </returns>
        public override bool WriteString(string section, string key, string value, string remark) {
            // Same normalizing, "key_" prefix and encoding as GetString, so a value written here
            // is found on read.
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = "key_" + (this.Encode ? key.GetHexStr() : key);
            value = this.Encode ? value.GetHexStr() : value;
            if (!CommCfgAndWhereConst.CheckValue(value)) return false;
            // Sections are looked up by the arranged name. A missing one is created as an
            // AppSettingsSection and registered under that name.
            ConfigurationSection configSection = config.Sections[section];
            if (configSection == null) {
                configSection = new System.Configuration.AppSettingsSection();
                config.Sections.Add(section, configSection);
            }
            // An existing section that is not an AppSettingsSection, or that is read-only, refuses
            // the write with false, and nothing is saved.
            if (!(configSection is System.Configuration.AppSettingsSection) || configSection.IsReadOnly()) {
                return false;
            }
            // Settings[key] gives null for a missing key, in which case a new entry is added;
            // otherwise the existing entry's value is replaced.
            System.Configuration.KeyValueConfigurationElement item = ((System.Configuration.AppSettingsSection)configSection).Settings[key];
            if (item == null)
                ((System.Configuration.AppSettingsSection)configSection).Settings.Add(key, value);
            else
                item.Value = value;
            // A non-empty remark is kept as its own setting named after the key plus "_remark",
            // e.g. "key_X_remark" for "key_X", and is added or replaced the same way.
            if (!string.IsNullOrEmpty(remark)) {
                System.Configuration.KeyValueConfigurationElement item2 = ((System.Configuration.AppSettingsSection)configSection).Settings[key + "_remark"];
                if (item2 == null)
                    ((System.Configuration.AppSettingsSection)configSection).Settings.Add(key + "_remark", remark);
                else
                    item2.Value = remark;
            }
            try {
                // Save writes the whole configuration file. Any error becomes false. Full, because
                // Mono's default (Modified) drops every section read but left unchanged, such as Common.
                config.Save(ConfigurationSaveMode.Full);
                return true;
            } catch {
                return false;
            }
        }
        #region 读取动作
        /// <summary>
        /// 载入配置值。
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) {
            return this.GetString(section, key, defValue, remark, true);
        }

        /// <summary>
        /// 从配置文件中读一个字符串参数
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <returns>
        /// 配置文件中读到的字符串
        /// </returns>
        public override string ReadString(string section, string key, string defValue) {
            return this.GetString(section, key, defValue, null, false);
        }

        /// <summary>
        /// 读取方法
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <param name="remark"></param>
        /// <param name="autoAdd"></param>
        /// <returns></returns>
        private string GetString(string section, string key, string defValue, string remark, bool autoAdd) {
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = "key_" + (this.Encode ? key.GetHexStr() : key);
            System.Configuration.ConfigurationSection section1 = this.config.Sections[section];

            // A found setting is returned, decoded when Encode is set. A missing section or
            // setting falls through to the default.
            if (section1 != null) {
                System.Configuration.KeyValueConfigurationElement item = ((System.Configuration.AppSettingsSection)section1).Settings[key];
                if (item != null)
                    return (this.Encode ? item.Value.HexStrToString() : item.Value);
            }
            // Only LoadString gets here with autoAdd. It creates the section if needed, then adds
            // the possibly encoded default, and adds a remark setting only when a remark is given.
            if (autoAdd) {
                if (section1 == null) {
                    section1 = new System.Configuration.AppSettingsSection();
                    config.Sections.Add(section, section1);
                }
                string val = (this.Encode ? defValue.GetHexStr() : defValue);
                ((System.Configuration.AppSettingsSection)section1).Settings.Add(key, val);
                if (!string.IsNullOrEmpty(remark)) ((System.Configuration.AppSettingsSection)section1).Settings.Add(key + "_remark", remark);
                // Save errors are ignored. The additions still stay in the shared config object,
                // so later reads through this instance see them.
                try {
                    config.Save(ConfigurationSaveMode.Full);
                } catch {
                }
            }
            return defValue;
        }
        #endregion
    }

    /// <summary>
    ///  使用 Ini 配置文件实现的IConfig类
    /// </summary>
    public class ConfigImpl_Ini : ConfigBaseImpl {
        /// <summary>
        /// Ini file behind every read and write; it is created once in the constructor for the
        /// given path.
        /// </summary>
        private IniFile IniFile;
        /// <summary>
        /// 是否编码
        /// </summary>
        private bool Encode;


        /// <summary>
        /// 构造方法中，设置该类是否编码。
        /// </summary>
        /// <param name="encode">true:编码，false:不编码</param>
        public ConfigImpl_Ini(string fileName, bool encode) {
            this.Encode = encode;
            fileName.MakeReadyFileDir();
            this.IniFile = new IniFile(fileName);
        }

        /// <summary>
        /// 从所有配置项数量
        /// </summary>
        /// <returns>-1 no support</returns>
        public override int GetConfigItemsCount() { return -1; }

        /// <summary>
        /// 从所有配置项
        /// </summary>
        /// <returns>无，直接返回null</returns>
        public override IList<ConfigItem> ListConfigItems() { return null; }

        /// <summary>
        /// 载入配置值
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>配置文件中读到的字符串</returns>
        public override string LoadString(string section, string key, string defValue, string remark = null) {
            return this.GetString(section, key, defValue, remark, true);
        }

        /// <summary>
        /// 读取动作
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="defValue">取默认值。如果没读到，则直接返回此默认值。</param>
        /// <returns>
        /// 配置文件中读到的字符串
        /// </returns>
        public override string ReadString(string section, string key, string defValue) {
            return this.GetString(section, key, defValue, null, false);
        }

        /// <summary>
        /// 读取方法私有
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <param name="remark"></param>
        /// <param name="autoAdd"></param>
        /// <returns></returns>
        private string GetString(string section, string key, string defValue, string remark, bool autoAdd) {
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            // Unlike the XML and Configuration stores, no "key_" prefix is added here; with Encode
            // set, the arranged key itself is encoded.
            key = this.Encode ? key.GetHexStr() : key;
            string Value = this.IniFile.ReadValue(section, key);
            // An empty value counts as missing. A key stored with an empty string is therefore
            // read back as the default, and LoadString overwrites it with that default.
            if (string.IsNullOrEmpty(Value)) {
                if (autoAdd) {
                    this.IniFile.WriteValue(section, key, this.Encode ? defValue.GetHexStr() : defValue);
                    // The remark entry, keyed by the key plus "_remark", is written without any
                    // null or empty check, unlike in the other stores.
                    this.IniFile.WriteValue(section, key + "_remark", remark);
                }
                return defValue;
            }
            // Stored text is decoded with HexStrToString only when Encode is set, matching the
            // encoding on write.
            return this.Encode ? Value.HexStrToString() : Value;
        }

        /// <summary>
        /// 往配置文件中写入一个字符串配置项
        /// </summary>
        /// <param name="section">所读参数所在段名称</param>
        /// <param name="key">所读参数的名称</param>
        /// <param name="value">配置项的值</param>
        /// <param name="remark">【选填】配置参数注释</param>
        /// <returns>
        /// true:写入配置项值成功。false:写配置项值失败。
        /// </returns>
        public override bool WriteString(string section, string key, string value, string remark) {
            section = CommCfgAndWhereConst.ArrangeSection(section);
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = this.Encode ? key.GetHexStr() : key;
            value = this.Encode ? value.GetHexStr() : value;
            // A value rejected after encoding returns false before the file is touched.
            if (!CommCfgAndWhereConst.CheckValue(value)) return false;
            bool result = this.IniFile.WriteValue(section, key, value);
            // The remark is written only after the value write reports success, and the remark's
            // own outcome does not change the result.
            if (result) this.IniFile.WriteValue(section, key + "_remark", remark);
            return result;
        }
    }
}
