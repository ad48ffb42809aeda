namespace Helper
{
    /// <summary>
    /// 文件传输的进度，由HttpHelper在传输过程中更新
    /// </summary>
    public class ProgressBaseModel
    {
        /// <summary>
        /// 总字节数，未知时为-1
        /// </summary>
        public long TotalBytes { get; set; }

        /// <summary>
        /// 已传输的字节数
        /// </summary>
        public long TransferredBytes { get; set; }
    }

    /// <summary>
    /// 下载文件的进度
    /// </summary>
    public class DownloadProgressModel : ProgressBaseModel
    {
    }
}
