// Stand-in for the school cloud server of the timetable client: the version check (V), the upload record (B),
// the upload (U) and the download (D) its start, 上傳方案 and 恢復備份 call, nothing else. Signs are not checked and
// no licence or status answer is served (/client/ablestatus gets 404, so the client takes its path for no answer).
// Usage: mono CloudServer.exe <client folder> <data folder>. It listens at the CloudServerUrl of the client's
// config in that folder, reports the version of the CalnoVia.Client.exe there, keeps each uploaded zip in the data
// folder under the MD5 of its bytes and records it as its licence id's last upload.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

static class Program
{
    static string clientExe, data;

    static void Main(string[] args)
    {
        clientExe = Path.GetFullPath(Path.Combine(args[0], "CalnoVia.Client.exe"));
        data = Directory.CreateDirectory(args[1]).FullName;
        string url = ConfigurationManager.OpenExeConfiguration(clientExe).AppSettings.Settings["CloudServerUrl"].Value;
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Console.WriteLine("cloud stand-in at " + url + ", data in " + data);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Serve(context.Request, context.Response);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            try
            {
                context.Response.Close();
            }
            catch (ObjectDisposedException)
            {
                // a request Mono's listener already answered itself (e.g. 411 for a POST without a length)
            }
        }
    }

    static void Serve(HttpListenerRequest request, HttpListenerResponse response)
    {
        string path = request.Url.AbsolutePath;
        string licence = request.QueryString["licenseid"] ?? "";
        Console.WriteLine(request.HttpMethod + " " + path);
        if (request.HttpMethod == "GET" && path.Contains("/timetable/cpvc/client/vercheck/"))
        {
            string version = AssemblyName.GetAssemblyName(clientExe).Version.ToString();
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            Json(response, "{\"ret\":0,\"msg\":\"\",\"data\":{\"release\":{\"version\":\"" + version + "\",\"downloadurl\":\"\",\"description\":\"\",\"timestamp\":" + now + "}}}");
        }
        else if (request.HttpMethod == "POST" && path.EndsWith("/client/backlog"))
            Json(response, "{\"code\":0,\"msg\":\"\",\"data\":{\"pushhash\":\"" + LastUpload(licence) + "\"}}");
        else if (request.HttpMethod == "POST" && path.EndsWith("/client/upload"))
        {
            byte[] zip = FilePart(request);
            if (zip == null)
            {
                Json(response, "{\"code\":0,\"msg\":\"\",\"data\":{\"code\":1,\"msg\":\"no file part\"}}");
                return;
            }
            string hash = string.Concat(MD5.Create().ComputeHash(zip).Select(b => b.ToString("x2")));
            File.WriteAllBytes(Path.Combine(data, hash + ".zip"), zip);
            File.WriteAllText(RecordFile(licence), hash);
            Json(response, "{\"code\":0,\"msg\":\"\",\"data\":{\"code\":0,\"msg\":\"\",\"pushhash\":\"" + hash + "\"}}");
        }
        else if (request.HttpMethod == "GET" && path.EndsWith("/client/download") && Regex.IsMatch(request.QueryString["pushhash"] ?? "", "^[0-9a-f]{32}$")
            && File.Exists(Path.Combine(data, request.QueryString["pushhash"] + ".zip")))
        {
            byte[] zip = File.ReadAllBytes(Path.Combine(data, request.QueryString["pushhash"] + ".zip"));
            response.ContentType = "application/zip";
            response.ContentLength64 = zip.Length;
            response.OutputStream.Write(zip, 0, zip.Length);
        }
        else
            response.StatusCode = 404;
    }

    static string RecordFile(string licence)
    {
        return Path.Combine(data, "last-upload-" + Regex.Replace(licence, "[^0-9A-Za-z]", "_") + ".txt");
    }

    static string LastUpload(string licence)
    {
        return File.Exists(RecordFile(licence)) ? File.ReadAllText(RecordFile(licence)).Trim() : "";
    }

    static void Json(HttpListenerResponse response, string json)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(json);
        response.ContentType = "application/json; charset=utf-8";
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>The bytes of the multipart part named "file", or null.</summary>
    static byte[] FilePart(HttpListenerRequest request)
    {
        Match m = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)");
        if (!m.Success) return null;
        byte[] body;
        using (var ms = new MemoryStream())
        {
            request.InputStream.CopyTo(ms);
            body = ms.ToArray();
        }
        byte[] delimiter = Encoding.ASCII.GetBytes("--" + m.Groups[1].Value);
        int start = IndexOf(body, delimiter, 0);
        while (start >= 0)
        {
            int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
            if (headEnd < 0) return null;
            int next = IndexOf(body, delimiter, headEnd);
            if (next < 0) return null;
            string head = Encoding.UTF8.GetString(body, start, headEnd - start);
            if (Regex.IsMatch(head, "name=\"file\""))
            {
                int from = headEnd + 4, to = next - 2; // the part ends with CRLF before the delimiter
                return body.Skip(from).Take(to - from).ToArray();
            }
            start = next;
        }
        return null;
    }

    static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j]) j++;
            if (j == pattern.Length) return i;
        }
        return -1;
    }
}
