/*
 * Wraps the Win32 profile-string API to read and write key/value pairs in one INI file, identified
 * by the path given at construction. Values are limited to 4000 characters on write, and reads use
 * a buffer of the same size.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

namespace TorsaRen.Framework.Config
{
    public class IniFile
    {
        public string FileName;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
            string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);

        public IniFile(String FileName)
        {
            this.FileName = FileName;
        }

        public bool WriteValue(string Section, string Key, string Value)
        {
            // A null value is stored as an empty string.
            if (Value == null) Value = "";
            // Values longer than the 4000-character read buffer are refused without writing
            // anything.
            if (Value.Length > 4000) return false;
            WritePrivateProfileString(Section, Key, Value, FileName);
            return true;
        }
        public string ReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(4000);
            // A missing section or key yields the empty default. The returned character count is
            // not used.
            int i = GetPrivateProfileString(Section, Key, "", temp, 4000, FileName);
            return temp.ToString();
        }
    }
}
