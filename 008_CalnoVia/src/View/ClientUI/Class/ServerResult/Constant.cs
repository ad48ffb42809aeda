namespace Function
{
    /// <summary>
    /// 总后台地址. The status and backup-log services of this installation answer on this machine.
    /// Format arguments 0 to 2 are the timestamp, the licence id and the signature; the caller
    /// appends the machine code.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 软件可用状态
        /// </summary>
        public static string GetAbleStatusUrl = "http://127.0.0.1/client/ablestatus?timestamp={0}&licenseid={1}&sign={2}&token=";

        /// <summary>
        /// 云备份记录
        /// </summary>
        public static string GetBackLogUrl = "http://127.0.0.1/client/backlog?timestamp={0}&licenseid={1}&sign={2}&token=";
    }
}
