/*
 * Reads the clipboard and, when RTF is present, rewrites its Unicode escapes and puts back a new
 * data object holding every original format with only the RTF text replaced.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 剪贴板操作
    /// </summary>
    public static class ExClipboard
    {
        /// <summary>
        /// 清楚VS2010从Word复制的垃圾字符
        /// </summary>
        public static void VS2010CopyClear() 
        {
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Rtf))
            {
                string strRTF = iData.GetData(DataFormats.Rtf) as string;
                string strNewRTF = Regex.Replace(strRTF, @"\\u-?(\d*);", m => m.Groups[1].Value + "??");

                DataObject newData = new DataObject();

                foreach (var format in iData.GetFormats())
                    newData.SetData(format, format == DataFormats.Rtf ? strNewRTF : iData.GetData(format));
                Clipboard.SetDataObject(newData, true);
            }
        }
    }
}
