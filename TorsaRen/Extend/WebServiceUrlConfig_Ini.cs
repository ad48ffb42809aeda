/*
 * Keeps a web service URL in an INI config under section "WebServiceUrl" with key WebSiteKey. The
 * URL is read once at construction and written back on every Url set.
 */
using TorsaRen.Framework.Config;

namespace TorsaRen.Extend
{
	public class WebServiceUrlConfig_Ini
	{
		IConfig cfg;
		string WebSiteKey;

		string url;

		public string Url { get => url; set { url = value; cfg.WriteString("WebServiceUrl", WebSiteKey, url); } }

		public WebServiceUrlConfig_Ini(string CfgFileName, string WebSiteKey, string DefUrl)
		{
			this.WebSiteKey = WebSiteKey;
			cfg = new ConfigImpl_Ini(CfgFileName, false);
			url = cfg.ReadString("WebServiceUrl", WebSiteKey);
			// A missing or empty stored value goes through the Url setter, so DefUrl is also
			// written to the file.
			if (string.IsNullOrEmpty(url)) Url = DefUrl;
		}
	}
}
