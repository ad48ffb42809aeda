/*
 * Keeps configuration strings in one XML file. The file has an SGConfig root tagged
 * Version="ConfigImpl_XML", one child element per section, and under each section one element per
 * key, whose value attribute holds the string and whose optional remark attribute holds a note.
 * The constructor loads the file or rebuilds it. The Section setter caches the current section
 * element in xmlSection, which GetString and WriteString read right after assigning Section. With
 * Encode set, key names and values pass through ExConvertHex in both directions, while remarks
 * stay plain. Each change saves the whole document at once.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TorsaRen.Extend;
using System.Collections;

namespace TorsaRen.Framework.Config
{
    public class ConfigImpl_XML : ConfigBaseImpl
    {
        private string FileName;
        private bool Encode;

        private string section;
        protected string Section
        {
            set
            {
                // A lookup happens only when the name changes. The first element with that tag
                // anywhere under the root is used, and a missing one is created and saved straight
                // away, even during a read.
                value = CommCfgAndWhereConst.ArrangeSection(value);
                if (section != value)
                {
                    section = value;
                    var xmlNodes = xmlRoot.GetElementsByTagName(section);
                    if (xmlNodes.Count >= 1)
                    {
                        xmlSection = xmlNodes[0] as XmlElement;
                    }
                    else
                    {
                        xmlSection = xmlDoc.CreateElement(section);
                        xmlRoot.AppendChild(xmlSection);
                        xmlDoc.Save(FileName);
                    }
                }
            }
        }

        public ConfigImpl_XML(string fileName, bool encode)
        {
            this.FileName = fileName;
            this.Encode = encode;
            Extend.ExIO.MakeReadyFileDir(fileName);
            initXmlDoc();
        }

        //创建一个新文档
        private void NewXmlDoc()
        {
            xmlDoc = new XmlDocument();
            // Save writes the file in the encoding named by this declaration.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);//创建文档声明
            xmlDoc.AppendChild(xmldecl);//添加文档声明
            xmlRoot = xmlDoc.CreateElement("SGConfig");
            xmlRoot.SetAttribute("Version", "ConfigImpl_XML");//创建根节点
            xmlDoc.AppendChild(xmlRoot);//添加根节点
            xmlDoc.Save(FileName);
        }


        XmlDocument xmlDoc;
        XmlElement xmlRoot;
        XmlElement xmlSection;
        private void initXmlDoc()
        {
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(FileName);
            }
            catch (Exception ex)
            {
                // A missing or malformed file is replaced by a fresh empty document, which drops
                // any previous content. Other load errors on an existing file are passed on.
                if (System.IO.File.Exists(FileName) && !(ex is XmlException))
                    throw;
                NewXmlDoc();
            }
            XmlNodeList xmlNodes = xmlDoc.GetElementsByTagName("SGConfig");
            if (xmlNodes.Count >= 1)
                xmlRoot = xmlNodes[0] as XmlElement;
            // A file without the SGConfig root, or with a different Version value, is overwritten
            // by an empty document and loses its contents.
            if (xmlRoot == null || xmlRoot.GetAttribute("Version") != "ConfigImpl_XML")
                NewXmlDoc();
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
            Section = section;
            key = CommCfgAndWhereConst.ArrangeKey(key);
            // Key elements are named "key_" plus the arranged key, or plus its GetHexStr form when
            // Encode is on. For example, key Port without encoding becomes element key_Port.
            key = "key_" + (Encode ? ExConvertHex.GetHexStr(key) : key);
            var rs = xmlSection.GetElementsByTagName(key);
            if (rs.Count >= 1)
            {
                var node = rs[0] as XmlElement;

                // GetAttribute returns an empty string when the attribute is absent, so such an
                // element reads as empty rather than as the default.
                var val = node.GetAttribute("value");
                return Encode ? ExConvertHex.HexStrToString(val) : val;
            }
            else
            {
                if (autoAdd)
                {
                    // The default is stored in encoded form, but the caller gets back the plain
                    // defValue.
                    var val = Encode ? ExConvertHex.GetHexStr(defValue) : defValue;

                    XmlElement xmlElement = xmlDoc.CreateElement(key);
                    xmlElement.SetAttribute("value", val);
                    if (!string.IsNullOrEmpty(remark))
                        xmlElement.SetAttribute("remark", remark);
                    xmlSection.AppendChild(xmlElement);
                    xmlDoc.Save(FileName);
                }

                return defValue;
            }
        }

        public override bool WriteString(string section, string key, string value, string remark)
        {
            Section = section;
            key = CommCfgAndWhereConst.ArrangeKey(key);
            key = "key_" + (Encode ? ExConvertHex.GetHexStr(key) : key);
            value = Encode ? ExConvertHex.GetHexStr(value) : value;
            // The check runs on the encoded value, which is the form actually stored. On failure
            // no key is written, although assigning Section may already have created and saved the
            // section element.
            if (!CommCfgAndWhereConst.CheckValue(value))
                return false;

            var rs = xmlSection.GetElementsByTagName(key);

            XmlElement node = null;
            if (rs.Count >= 1)
                node = rs[0] as XmlElement;

            if (node == null)
            {
                XmlElement xmlElement = xmlDoc.CreateElement(key);
                xmlElement.SetAttribute("value", value);
                if (!string.IsNullOrEmpty(remark))
                    xmlElement.SetAttribute("remark", remark);
                xmlSection.AppendChild(xmlElement);
                xmlDoc.Save(FileName);
            }
            else if (node.GetAttribute("value") != value)
            {
                node.SetAttribute("value", value);
                if (!string.IsNullOrEmpty(remark))
                    node.SetAttribute("remark", remark);
                xmlDoc.Save(FileName);
            }

            return true;
        }



    }
}
