namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 文本单元格对齐方式
    /// </summary>
    public enum GridBindColumnAlignment
    {
        /// <summary>
        /// 未指定，使用表格的缺省对齐
        /// </summary>
        None,
        /// <summary>
        /// 左对齐
        /// </summary>
        Left,
        /// <summary>
        /// 居中
        /// </summary>
        Middle,
        /// <summary>
        /// 右对齐
        /// </summary>
        Right
    }
}
