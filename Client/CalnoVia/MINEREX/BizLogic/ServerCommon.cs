using TorsaRen.Framework.Log;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 服务器通用代码类
    /// </summary>
    public static class ServerCommon
    {
        /// <summary>
        /// 平台日志
        /// </summary>
        public static ISimpleLog AppLog = new EmptyLog();
        /// <summary>
        /// 服务器服务模块版本号(程序集版本号)
        /// </summary>
        public static string ServiceVersion { get; set; }
       

        /// <summary>
        /// 数据访问日志
        /// </summary>
        public static ISimpleLog DBAccessLog { get; set; }

        
    }
}
