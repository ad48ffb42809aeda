using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Helper;

namespace TorsaRen.Extend
{
    /// <summary>
    /// HTTP请求帮助类。实例方法出错时抛出异常；静态方法出错时返回空串或null。
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// GET请求，返回响应文本
        /// </summary>
        /// <param name="timeout">超时秒数</param>
        /// <param name="contentType">为空时不设置</param>
        /// <param name="cookies">可以为空</param>
        /// <param name="referer">为空时不设置</param>
        /// <param name="headers">附加的请求头，可以为空</param>
        public string Get(string url, Encoding encoding, int timeout, string contentType, CookieContainer cookies, string referer, WebHeaderCollection headers)
        {
            HttpWebRequest request = CreateRequest(url, "GET", timeout, contentType, cookies, referer, headers);
            return ReadResponse(request, encoding);
        }

        /// <summary>
        /// 以multipart/form-data上传一个文件（表单字段名file），返回响应文本
        /// </summary>
        /// <param name="fileName">本地文件</param>
        /// <param name="contentType">文件部分的类型，为空时为application/octet-stream</param>
        public string PostFile(string url, string fileName, Encoding encoding, int timeout, string contentType, CookieContainer cookies, string referer, WebHeaderCollection headers)
        {
            HttpWebRequest request = CreateRequest(url, "POST", timeout, null, cookies, referer, headers);
            WriteMultipart(request, null, "file", Path.GetFileName(fileName), fileName, contentType, null);
            return ReadResponse(request, encoding);
        }

        /// <summary>
        /// POST请求（UTF-8），失败返回空串
        /// </summary>
        /// <param name="data">请求体</param>
        /// <param name="contentType">为空时为application/x-www-form-urlencoded</param>
        public static string HttpPost(string url, string data, string contentType)
        {
            try
            {
                HttpWebRequest request = CreateRequest(url, "POST", 0, string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType, null, null, null);
                byte[] buffer = Encoding.UTF8.GetBytes(data ?? "");
                request.ContentLength = buffer.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(buffer, 0, buffer.Length);
                return ReadResponse(request, Encoding.UTF8);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// GET请求（UTF-8），data非空时作为查询串附加到url，失败返回空串
        /// </summary>
        public static string HttpGet(string url, string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                    url += (url.Contains("?") ? "&" : "?") + data;
                return ReadResponse(CreateRequest(url, "GET", 0, null, null, null, null), Encoding.UTF8);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 下载文件到指定目录，返回文件的完整路径，失败返回null
        /// </summary>
        public static string DownloadFile(string url, DownloadProgressModel progress, string dir, string fileName)
        {
            string filePath = Path.Combine(dir, fileName);
            try
            {
                HttpWebRequest request = CreateRequest(url, "GET", 0, null, null, null, null);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    using (FileStream fs = File.Create(filePath))
                        CopyStream(stream, fs, response.ContentLength, progress);
                }
                return filePath;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 按UploadFileModel上传文件：Parameters作为表单字段，文件字段名为Name，返回响应文本，失败返回空串
        /// </summary>
        public static string UploadFile(UploadFileModel model)
        {
            try
            {
                HttpWebRequest request = CreateRequest(model.Url, "POST", 0, null, null, null, null);
                WriteMultipart(request, model.Parameters, model.Name, model.FileName, model.ClientPath, null, model);
                return ReadResponse(request, Encoding.UTF8);
            }
            catch
            {
                return "";
            }
        }

        private static HttpWebRequest CreateRequest(string url, string method, int timeout, string contentType, CookieContainer cookies, string referer, WebHeaderCollection headers)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (timeout > 0)
            {
                request.Timeout = timeout * 1000;
                request.ReadWriteTimeout = timeout * 1000;
            }
            if (!string.IsNullOrEmpty(contentType))
                request.ContentType = contentType;
            if (cookies != null)
                request.CookieContainer = cookies;
            if (!string.IsNullOrEmpty(referer))
                request.Referer = referer;
            if (headers != null)
                request.Headers.Add(headers);
            return request;
        }

        private static string ReadResponse(HttpWebRequest request, Encoding encoding)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// 写入multipart/form-data请求体：先写表单字段，再写文件
        /// </summary>
        private static void WriteMultipart(HttpWebRequest request, NameValueCollection parameters, string name, string fileName, string filePath, string fileContentType, ProgressBaseModel progress)
        {
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            StringBuilder head = new StringBuilder();
            if (parameters != null)
            {
                foreach (string key in parameters.AllKeys)
                {
                    head.Append("--").Append(boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(key).Append("\"\r\n\r\n");
                    head.Append(parameters[key]).Append("\r\n");
                }
            }
            head.Append("--").Append(boundary).Append("\r\n");
            head.Append("Content-Disposition: form-data; name=\"").Append(name).Append("\"; filename=\"").Append(fileName).Append("\"\r\n");
            head.Append("Content-Type: ").Append(string.IsNullOrEmpty(fileContentType) ? "application/octet-stream" : fileContentType).Append("\r\n\r\n");
            byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
            byte[] tailBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            using (FileStream fs = File.OpenRead(filePath))
            {
                request.ContentLength = headBytes.Length + fs.Length + tailBytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(headBytes, 0, headBytes.Length);
                    CopyStream(fs, stream, fs.Length, progress);
                    stream.Write(tailBytes, 0, tailBytes.Length);
                }
            }
        }

        private static void CopyStream(Stream source, Stream target, long total, ProgressBaseModel progress)
        {
            if (progress != null)
            {
                progress.TotalBytes = total;
                progress.TransferredBytes = 0;
            }
            byte[] buffer = new byte[8192];
            int size;
            while ((size = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, size);
                if (progress != null)
                    progress.TransferredBytes += size;
            }
        }
    }
}
