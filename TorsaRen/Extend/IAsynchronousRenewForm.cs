namespace TorsaRen.Extend
{
    /// <summary>
    /// 异步重绘窗体接口
    /// </summary>
    public interface IAsynchronousRenewForm
    {
        /// <summary>
        /// 调用异步重绘操作
        /// </summary>
        object AsynchronousRenew(params object[] args);
    }
}
