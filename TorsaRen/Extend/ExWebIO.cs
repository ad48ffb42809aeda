/*
 * Sends a string or a byte array to the browser as a file attachment from an ASP.NET Web Forms
 * page, then ends the response. Both overloads run the same header steps and differ only in Write
 * versus BinaryWrite.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public static class ExWebIO
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DownloadFile(Page WebForm, string FileNameWhenUserDownload, string FileBody)
        {
            // Clearing headers and the buffer first keeps anything the page had already produced
            // out of the downloaded file.
            WebForm.Response.ClearHeaders();//20200902【清除客户端所有输出头】
            WebForm.Response.Clear();//20200217【清除服务器端缓冲区输出】
            WebForm.Response.Expires = 0;
            WebForm.Response.Buffer = true;
            WebForm.Response.HeaderEncoding = Encoding.GetEncoding("GB2312");
            // The file name is URL-encoded as UTF-8, so names with non-ASCII characters travel
            // inside the header as plain ASCII.
            WebForm.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlEncode(FileNameWhenUserDownload, System.Text.Encoding.UTF8) + "\"");
            WebForm.Response.ContentType = "application/Unknown";
            // Write converts the text using the response's content encoding, so the bytes received
            // depend on that setting. The byte[] overload sends bytes unchanged.
            WebForm.Response.Write(FileBody);
            // Response.End raises ThreadAbortException in ASP.NET, so nothing after this call in
            // the caller runs. A surrounding catch-all will also see that exception.
            WebForm.Response.End();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DownloadFile(Page WebForm, string FileNameWhenUserDownload, byte[] FileBody)
        {
            WebForm.Response.ClearHeaders();//20200902【清除客户端所有输出头】
            WebForm.Response.Clear();//20200217【清除服务器端缓冲区输出】
            WebForm.Response.Expires = 0;
            WebForm.Response.Buffer = true;
            WebForm.Response.HeaderEncoding = Encoding.GetEncoding("GB2312");
            WebForm.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlEncode(FileNameWhenUserDownload, System.Text.Encoding.UTF8) + "\"");
            WebForm.Response.ContentType = "application/Unknown";
            WebForm.Response.BinaryWrite(FileBody);
            WebForm.Response.End();
        }
    }
}
