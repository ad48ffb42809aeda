/*
 * Wraps the WinForms save, open and folder dialogs so that each call builds a dialog, applies the
 * caller's options and returns the chosen path, or null when the user cancels. The save and open
 * methods treat their first argument the same way: a string containing '|' becomes the filter
 * list, and anything else becomes the window title. A default file name is applied only when
 * ExIO.IsValidFileName_Regex accepts it. The constants above are filter strings ready to pass in.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 对话框帮助类
    /// </summary>
    public static class ExFileDialog
    {
        /// <summary>
        /// Word保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_Word = "doc files(*.doc)|*.doc|All files(*.*)|*.*";

        /// <summary>
        /// Excel保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_Excel = "xlsx files(*.xlsx);xls files(*.xls)|*.xlsx;*.xls|All files(*.*)|*.*";

        /// <summary>
        /// Excel保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_Excel03 = "xls files(*.xls)|*.xls|All files(*.*)|*.*";

        /// <summary>
        /// Excel保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_ExcelXP = "xlsx files(*.xlsx)|*.xlsx|All files(*.*)|*.*";

        /// <summary>
        /// Html保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_Html = "html files(*.htm)|*.htm|All files(*.*)|*.*";

        /// <summary>
        /// 文本保存和打开文件过滤格式
        /// </summary>
        public const string FileFilter_Text = "text files(*.txt)|*.txt|All files(*.*)|*.*";

        /// <summary>
        /// 弹出保存文件对话框，并返回要保存文件的路径,如果取消那么返回null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetSaveFileName(String Filter, String defaultFileName, String InitialDirectory)
        {
            SaveFileDialog df = new SaveFileDialog();

            // Callers pass either a filter ("Excel文件|*.xls") or the dialog's title.
            if (Filter != null && Filter.Contains("|")) df.Filter = Filter; else df.Title = Filter;
            // FilterIndex is one-based, so this selects the first description and pattern pair in
            // the filter, e.g. doc files(*.doc) for FileFilter_Word.
            df.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not change how relative paths resolve elsewhere. OverwritePrompt
            // asks before an existing file is replaced.
            df.RestoreDirectory = true;
            df.OverwritePrompt = true;

            // IsValidFileName_Regex rejects any '\' or '/', so only a bare name such as report.xls
            // is prefilled. A full path is dropped without notice and the dialog opens with an
            // empty name.
            if (!string.IsNullOrEmpty(defaultFileName) && ExIO.IsValidFileName_Regex(defaultFileName)) df.FileName = defaultFileName;
            if (!string.IsNullOrEmpty(InitialDirectory)) df.InitialDirectory = InitialDirectory;

            if (df.ShowDialog() == DialogResult.OK) return df.FileName;
            return null;
        }

        /// <summary>
        /// 选择目录,如果取消那么返回null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetOpenPath()
        {
            FolderBrowserDialog df = new FolderBrowserDialog();
            df.Description = StringDefine.Path_SeletePath;
            // Any result other than OK yields null, including closing the window.
            if (df.ShowDialog() == DialogResult.OK) return df.SelectedPath;
            return null;
        }

        /// <summary>
        /// 选择打开的文件,如果取消那么返回null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetOpenFileName(String Filter, String defaultFileName, String InitialDirectory)
        {
            OpenFileDialog df = new OpenFileDialog();

            if (Filter != null && Filter.Contains("|")) df.Filter = Filter; else df.Title = Filter;
            df.FilterIndex = 1;
            df.RestoreDirectory = true;

            if (!string.IsNullOrEmpty(defaultFileName) && ExIO.IsValidFileName_Regex(defaultFileName)) df.FileName = defaultFileName;

            if (!string.IsNullOrEmpty(InitialDirectory)) df.InitialDirectory = InitialDirectory;

            if (df.ShowDialog() == DialogResult.OK) return df.FileName;
            return null;
        }
    }
}
