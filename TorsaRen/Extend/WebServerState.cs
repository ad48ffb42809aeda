namespace TorsaRen.Extend
{
    /// <summary>
    /// IIS web server的状态
    /// </summary>
    public enum WebServerState
    {
        /// <summary>
        /// 无效（不存在或无法读取）
        /// </summary>
        Invalid,
        /// <summary>
        /// 运行
        /// </summary>
        Run,
        /// <summary>
        /// 暂停
        /// </summary>
        Pause,
        /// <summary>
        /// 停止
        /// </summary>
        Stop
    }
}
