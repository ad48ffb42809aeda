namespace TorsaRen.Extend
{
    /// <summary>
    /// 字符串常量
    /// </summary>
    public static class StringConst
    {
        /// <summary>
        /// IIS中web server的SchemaClassName
        /// </summary>
        public const string IIs_WebServer = "IIsWebServer";

        /// <summary>
        /// IIS中虚拟目录的SchemaClassName
        /// </summary>
        public const string IIs_WebVirtualDir = "IIsWebVirtualDir";

        /// <summary>
        /// 本地目录的分隔符（反斜线）
        /// </summary>
        public const string ChChange_Xie_Line = "\\";
    }

    /// <summary>
    /// 界面上使用的字符串
    /// </summary>
    public static class StringDefine
    {
        /// <summary>
        /// 选择目录对话框的说明
        /// </summary>
        public const string Path_SeletePath = "请选择路径";
    }
}
