#if (NET20)
namespace TorsaRen.Extend
{
    /// <summary>
    /// 带一个参数并返回结果的泛型委托
    /// </summary>
    /// <typeparam name="T">参数类型</typeparam>
    /// <typeparam name="TResult">返回值类型</typeparam>
    /// <param name="arg">参数</param>
    /// <returns>返回值</returns>
    public delegate TResult Func<T, TResult>(T arg);

}
#endif
