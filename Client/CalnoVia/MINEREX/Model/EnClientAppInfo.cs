/*
 * Describes the client application, host and operating system. Clone is shallow, through
 * MemberwiseClone.
 */
namespace CalnoVia.MINEREX.Model
{
    public  class EnClientAppInfo
    {
        public string ClientAppId { get; set; }
        public string ClientAppVersion { get; set; }
        public string ClientHostName { get; set; }
        public string ClientOSVersion { get; set; }

        public EnClientAppInfo Clone()
        {
            return MemberwiseClone() as EnClientAppInfo;
        }
    }


}
