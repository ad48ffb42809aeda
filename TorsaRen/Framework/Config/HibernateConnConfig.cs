/*
 * Reads and rewrites the connection string kept as the text of an appSettings "add" element whose
 * key attribute is "ConnString" in an XML config file. Both methods load the whole file, walk
 * configuration, then appSettings, then add, and stop at the first match. Errors come back as null
 * or false rather than exceptions.
 */
using System;

using TorsaRen.Extend;

using System.Xml;

namespace TorsaRen.Framework.Config
{
    public static class HibernateConnConfig
    {
        static public String GetConnString(String fileName)
        {
            #region ** get **
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities the file refers
            // to.
            xmlDoc.XmlResolver = null;
            XmlNodeList nodeList;
            XmlElement element;

            // A missing or malformed file yields null rather than an exception.
            try { xmlDoc.Load(fileName); }
            catch { return null; }

            #region -- configuration --
            // GetElementsByTagName searches all descendants, so the first matching element is used
            // even if it is nested deeper than expected.
            nodeList = xmlDoc.GetElementsByTagName("configuration");
            if (nodeList == null || nodeList.Count == 0) return null;
            element = nodeList[0] as XmlElement;
            #endregion
            // ------
            #region -- appSettings --
            nodeList = element.GetElementsByTagName("appSettings");
            if (nodeList == null || nodeList.Count == 0) return null;
            element = nodeList[0] as XmlElement;
            #endregion
            // ------
            #region -- add --
            nodeList = element.GetElementsByTagName("add");
            if (nodeList == null || nodeList.Count == 0) return null;
            // The first "add" whose key is exactly "ConnString" (case-sensitive) wins, and its
            // trimmed text is returned. Later duplicates are ignored.
            foreach (XmlElement xelem in nodeList)
            {
                XmlAttribute xatr = xelem.GetAttributeNode("key");
                if (xatr != null && xatr.Value == "ConnString")
                {
                    String s = xelem.InnerText.SafeTrim();
                    return s;
                }
            }
            #endregion
            #endregion

            return null;
        }

        static public Boolean SetConnString(String fileName, String value)
        {
            #region ** set **
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            XmlNodeList nodeList;
            XmlElement element;

            try { xmlDoc.Load(fileName); }
            catch { return false; }

            #region -- configuration --
            nodeList = xmlDoc.GetElementsByTagName("configuration");
            if (nodeList == null || nodeList.Count == 0) return false;
            element = nodeList[0] as XmlElement;
            #endregion
            // ------
            #region -- appSettings --
            nodeList = element.GetElementsByTagName("appSettings");
            if (nodeList == null || nodeList.Count == 0) return false;
            element = nodeList[0] as XmlElement;
            #endregion
            // ------
            #region -- add --
            nodeList = element.GetElementsByTagName("add");
            if (nodeList == null || nodeList.Count == 0) return false;
            foreach (XmlElement xelem in nodeList)
            {
                XmlAttribute xatr = xelem.GetAttributeNode("key");
                if (xatr != null && xatr.Value == "ConnString")
                {
                    // The whole text is replaced. Only the data source comes from value, and the
                    // rest of the connection string is fixed text, so any other settings
                    // previously in the file are lost.
                    xelem.InnerText = "Data Source=" + value + @";Persist Security Info=True;User ID=app_user;Password=PASSWORD_PLACEHOLDER;Unicode=True";

                    // The document is written back only when a matching entry was changed. A save
                    // failure returns false.
                    try { xmlDoc.Save(fileName); return true; }
                    catch { return false; }
                }
            }
            #endregion
            #endregion

            // No "ConnString" entry means nothing is written and the file is left as it was.
            return false;
        }

    }
}
