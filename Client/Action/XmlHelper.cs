/*
 * Turns lists of objects into XML text and back by reflection, and checks whether a path exists in
 * an XML file. ObjListToXml writes one element per item inside headtag and TUserAll elements, with
 * each OrmPropertyAttribute property as a child element; XmlToObjList builds one object per
 * element named headtag from same-named children. Enums travel as numbers both ways.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;
using StringTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Action
{
    /// <summary>
    /// xml∞Ô÷˙¿‡
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// The property list comes from the first item's runtime type and is reused for the rest,
        /// so every item is read through that type's properties.
        /// </summary>
        public static string ObjListToXml<T>(IList<T> enitities, string headtag)
        {
          
            StringBuilder str = new StringBuilder();
 
            PropertyInfo[] pis =null;

            str.AppendLine("<" + headtag + ">");

            str.AppendLine(Strings.x18ZyIKtY(11742));
            
            str.AppendLine("<TUserAll>");

            Type typec = typeof(T);

            foreach (var v in enitities)
            {
                // With an empty list no properties are read and typec stays typeof(T), so only the
                // wrapper elements are written.
                if (pis == null)
                {
                    typec = v.GetType();
                    pis = typec.GetProperties();
                }
                
                //”∫¥¶¿ÌΩ⁄µ„
                str.AppendLine(Strings.x18ZyIKtY(11804));
                //±È¿˙Œ™ ÙŒ‘¿‡
                foreach (PropertyInfo pi in pis)
                {
                    object[] desc = pi.GetCustomAttributes(typeof(OrmPropertyAttribute), false);

                    if (desc.Length > 0)
                    {
                        // A null value comes out of Convert.ToString as an empty string, giving an
                        // empty element.
                        str.Append("<");
                        str.Append("" + pi.Name);
                        str.Append(">");

                        // Enum values are written as their number rather than the default ToString().
                        if (pi.PropertyType.IsEnum)
                            str.Append(Convert.ToInt64(pi.GetValue(v, null)));
                        else
                            str.Append(Convert.ToString(pi.GetValue(v, null)).Replace("{", "{{").Replace("}", "}}"));

                        str.Append("</");
                        str.Append("" + pi.Name);
                        str.AppendLine(">");
                    }

                }

                str.AppendLine(Strings.x18ZyIKtY(11838));

       
            }

            //”∫¥¶¿ÌΩ⁄µ„
            str.AppendLine("</TUserAll>");
              
  
            str.AppendLine("</" + headtag + ">");


            // The built text is used as a format string, and the element type name fills its
            // placeholder. Braces in the values are doubled above, so they come out as they are.
            return string.Format (str.ToString (),typec.Name);
        }

        public static List<T> XmlToObjList<T>(string xml, string headtag)
            where T : new()
        {
            List<T> ents = new List<T>();

            XmlDocument doc = new XmlDocument();
            // Without a resolver, external DTDs and entities named in the input are not fetched.
            doc.XmlResolver = null;

            PropertyInfo[] pis = null;

            doc.LoadXml(xml);

            // GetElementsByTagName matches at any depth, so every element with this name becomes
            // one object, in document order.
            XmlNodeList childs = doc.GetElementsByTagName(headtag);

            foreach (XmlNode child in childs)
            {
                T v = new T();

                if (pis == null)
                {
                    Type type = v.GetType();
                    pis = type.GetProperties();
                }

                foreach (PropertyInfo pi in pis)
                {
                    // The name is rebuilt unchanged, so the child element must match the property
                    // name exactly, case included.
                    string strpi = pi.Name.Substring(0, 1) + pi.Name.Substring(1, pi.Name.Length - 1);
                    XmlNode node = child.SelectSingleNode(strpi);
                    // An empty element gives an empty string, which Convert.ChangeType cannot turn
                    // into a number or date, so that throws.
                    string val = node != null ? node.InnerText : null;

                    // A property with no matching child element keeps the value set by its
                    // constructor. An enum is read from its number, as ObjListToXml writes it.
                    if (val != null)
                        pi.SetValue(v, pi.PropertyType.IsEnum ? Enum.Parse(pi.PropertyType, val) : Convert.ChangeType(val, pi.PropertyType), null);
                }

                ents.Add(v);
            }
            
            return ents;
        }

        public static bool IsSelectNode(string xmlPath, string node)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(xmlPath);
            // The node path is appended straight after /root, so it must begin with a slash, as in
            // /item giving /root/item.
            XmlNode xmlnode = xmldoc.SelectSingleNode("/root" + node);
            
            return xmlnode != null;
        }
    }
}
