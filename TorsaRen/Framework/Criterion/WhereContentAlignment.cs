namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 文本对齐方式（值与System.Drawing.ContentAlignment相同）
    /// </summary>
    public enum WhereContentAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024,
    }
}
