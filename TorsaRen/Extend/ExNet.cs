/*
 * Network helpers. One asks the Windows wininet API whether the machine has an internet
 * connection. One sends a form-encoded HTTP POST and hands back either the response body or an
 * error message. One reads the client address of the current ASP.NET request. The methods share no
 * state.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 网络扩展类
    /// </summary>
    public static class ExNet
    {
        /// <summary>
        /// Platform call into wininet; the reserved argument is passed as 0 by IsConnected, and the
        /// connection flags written to the out parameter are discarded there.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out Int32 connectionDescription, Int32 reservedValue);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsConnected()
        {
            Int32 desc; //连接的描述
            return InternetGetConnectedState(out desc, 0); //检测Internet是否连通
        }

        /// <summary>
        /// The Boolean tells success. On false, result holds the exception message, not a body, so
        /// callers must check the return value before using result. Any failure lands in the catch:
        /// a bad URL, an unknown encoding name, a timeout, or an error status raised by
        /// GetResponse. HttpWebRequest.Timeout is in milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean HpptPOST(String url, Int32 timeOut, String data, String requestEncoding, Encoding responseEncoding, WebProxy proxy, out String result)
        {
            //异常检测
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.Timeout = timeOut;
                req.ContentType = "application/x-www-form-urlencoded";
                if (proxy != null) req.Proxy = proxy; //设置代理
                // ContentLength is set from the encoded byte count, not the character count, so
                // multibyte encodings send the right length. It is set before GetRequestStream
                // opens the body.
                Byte[] sentData = Encoding.GetEncoding(requestEncoding).GetBytes(data);
                req.ContentLength = sentData.Length;
                using (Stream sendStream = req.GetRequestStream())
                {
                    sendStream.Write(sentData, 0, sentData.Length);
                }
                // The request stream is already closed here, so the whole body has been written
                // before the response is requested.
                using (WebResponse res = req.GetResponse())
                {
                    using (Stream responseStream = res.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(responseStream, responseEncoding))
                        {
                            result = reader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null whenever no ASP.NET request is in progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetUserHostAddress()
        {
            //这个接口只能在 HttpContext.Current 不是 null 的环境下工作，否则就是 null
            if (HttpContext.Current != null)
                return HttpContext.Current.Request.UserHostAddress;
            else
                return null;
        }
    }
}
