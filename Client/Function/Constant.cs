namespace Function
{
    /// <summary>
    /// 总后台地址. The cloud services of this installation answer at CloudServerUrl, the appSettings entry of
    /// the client's own config file (read beside the client's assembly, also where another program loads it).
    /// Format arguments 0 to 2 are the timestamp, the licence id and the signature; the caller
    /// appends the machine code.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 云端服务地址, ending in "/"
        /// </summary>
        public static string CloudServerUrl = System.Configuration.ConfigurationManager.OpenExeConfiguration(typeof(Constant).Assembly.Location).AppSettings.Settings["CloudServerUrl"].Value;

        /// <summary>
        /// 软件可用状态
        /// </summary>
        public static string GetAbleStatusUrl = CloudServerUrl + "client/ablestatus?timestamp={0}&licenseid={1}&sign={2}&token=";

        /// <summary>
        /// 云备份记录
        /// </summary>
        public static string GetBackLogUrl = CloudServerUrl + "client/backlog?timestamp={0}&licenseid={1}&sign={2}&token=";
    }
}
