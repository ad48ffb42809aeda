/*
 * Decodes two configuration strings into settings shared by the whole process. The address is
 * DES-decrypted and kept as is if it parses as an IP literal, otherwise it is passed to DES.getIP.
 * The file root is decoded with SimpleOffsetDecrypt over its UTF-8 bytes. Both values sit in
 * static fields, so every IniInfo instance sees the last SetInfo call, and the path helpers need
 * SetInfo to have run first. ControlHelper adds extensions that find a direct child control by
 * name and cast a control while reporting success.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DESHelper;
using SwiftKits;

namespace View.ClientUI.Class
{
    public class IniInfo
    {
        /// <summary>
        /// Static, so the values are shared by all instances, not held per object.
        /// </summary>
        public static string _FileRoot;
        public static string _AddRess;

        public void SetInfo(string eFileRoot, string eAddress)
        {
            DESHelper.DES Des = new DESHelper.DES();
            Des.Iv = "4rL1v6g5";
            Des.Key = "4rL1v6g5";
            string S1 = "";
            try
            {
                S1 = Des.Decrypt(eAddress);
            }
            catch (System.Exception e)
            {
                // A decryption failure is rethrown as ArgumentException before either setting
                // changes.
                throw new ArgumentException("Config errot:" + e.Message);
            }
            System.Text.Encoding Coder = System.Text.Encoding.UTF8;
            // FileRoot is assigned before the address is checked, so it keeps its new value even
            // if the address lookup below throws.
            FileRoot = Coder.GetString(Encryption.SimpleOffsetDecrypt(Coder.GetBytes(eFileRoot)));
            try
            {
                // Parse only tests whether the text is an IP literal. A format error sends control
                // to the getIP fallback.
                IPAddress ip = IPAddress.Parse(S1);
                AddRess = S1;
            }
            catch (System.Exception)
            {
                try
                {
                    AddRess = DESHelper.DES.getIP(S1);
                }
                catch (System.Exception d)
                {
                    // A lookup failure reaches the caller, and AddRess keeps its previous value.
                    throw d;
                }
            }
        }
        public string FileRoot
        {
            get { return _FileRoot; }
            set { _FileRoot = value; }
        }
        public string AddRess
        {
            get { return _AddRess; }
            set { _AddRess = value; }
        }
        /// <summary>
        /// Every doubled resource folder is collapsed. With FileRoot "D:\R" and
        /// "\TeachingSystemRes\TeachingSystemRes\a.png" the result is
        /// "D:\R\TeachingSystemRes\a.png".
        /// </summary>
        public string BuildFullPath(string PATH) { return string.Format(@"{0}{1}", FileRoot, PATH.Replace("\\TeachingSystemRes\\TeachingSystemRes", "\\TeachingSystemRes")); }
        public string ConvertPath(string Path)
        {
            if (Path.StartsWith(@"\TeachingSystemRes")) return BuildFullPath(Path);
            // Uses the last occurrence. "C:\old\TeachingSystemRes\img\a.png" keeps
            // "TeachingSystemRes\img\a.png" and gets a leading backslash before rebasing.
            int Index = Path.LastIndexOf(@"TeachingSystemRes");
            if (Index == -1) throw new ArgumentException("Data Error!");
            return BuildFullPath(string.Format(@"\{0}", Path.Substring(Index)));
        }


        public IniInfo()
            : base()
        {
        }
    }


    public static class ControlHelper
    {
        /// <summary>
        /// 查询指定名称的控件
        /// </summary>
        public static Control FindControl(this Control parentControl, string findCtrlName)
        {
            Control result = null;

            // A null or empty name, or a null parent, yields null. Only direct children are
            // searched, and the first name match wins.
            if (!string.IsNullOrEmpty(findCtrlName) && parentControl != null)
            {
                foreach (Control temp in parentControl.Controls)
                {
                    if (temp.Name.Equals(findCtrlName))
                    {
                        result = temp;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 控件是否支持某一类型
        /// </summary>
        public static T Cast<T>(this Control control, out bool result) where T : Control
        {
            result = false;
            T tempT = default(T);
            if (control != null)
            {
                // The is-check means the as-cast below cannot yield null. A null or non-matching
                // control returns default(T) with result false.
                if (control is T)
                {
                    try
                    {
                        tempT = control as T;
                        result = true;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }

            return tempT;
        }
    }
}
