namespace TorsaRen.Framework.Threading
{
    /// <summary>
    /// 可启动和结束的引擎
    /// </summary>
    public interface IAsyncEngine
    {
        void Start();

        void End();
    }
}
