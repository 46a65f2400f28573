// Stand-in for the maker's update server and activation server (a licence server that always refuses).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace NORVAVAN.StandIn
{
    /// <summary>
    /// 更新服务器和激活服务器: an HTTP server on localhost. GET /resource/release/&lt;name&gt; answers the newest
    /// &lt;name&gt;_&lt;version&gt;.&lt;ext&gt; file of the release folder, GET /resource/file/&lt;name&gt;?version=&lt;v&gt;
    /// sends that file, GET /reg/api.php/ActiveKey.get always refuses; anything else is 404.
    /// </summary>
    public class StandInServer
    {
        private HttpListener _Listener;
        private string _ReleaseFolder;

        /// <summary>
        /// Arguments: [port (18080)] [release folder ("releases" in the current folder)]. Runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "releases");
            new StandInServer().Start(port, folder);
            Console.WriteLine("Stand-in server on http://localhost:" + port + "/, releases in " + folder);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on http://localhost:port/ and http://127.0.0.1:port/.
        /// </summary>
        public void Start(int port, string releaseFolder)
        {
            _ReleaseFolder = releaseFolder;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            _Listener = listener;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(s => Answer(context));
                    }
                }
                catch (Exception)
                {
                    //已停止
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closes the port.
        /// </summary>
        public void Stop()
        {
            if (_Listener != null)
            {
                _Listener.Close();
                _Listener = null;
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                string file = null;
                bool resource = context.Request.HttpMethod == "GET" && parts.Length == 3 && parts[0] == "resource";
                if (resource && parts[1] == "release")
                {
                    (string File, string Version)[] releases = Releases(parts[2]);
                    if (releases.Length == 0)
                    {
                        Send(response, "{\"statusCode\":404,\"message\":" + JsonString("No release of " + parts[2]) + "}");
                        return;
                    }
                    var newest = releases.Aggregate((a, b) => Compare(b.Version, a.Version) > 0 ? b : a);
                    Send(response, "{\"statusCode\":200,\"message\":\"ok\",\"data\":{\"name\":" + JsonString(parts[2]) + ",\"showName\":" + JsonString(parts[2])
                        + ",\"version\":" + JsonString(newest.Version) + ",\"time\":" + JsonString(File.GetLastWriteTime(newest.File).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                        + ",\"note\":\"\"}}");
                }
                else if (resource && parts[1] == "file" && (file = Releases(parts[2]).FirstOrDefault(r => r.Version == context.Request.QueryString["version"]).File) != null)
                {
                    response.ContentType = "application/octet-stream";
                    response.AddHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(file));
                    using (FileStream stream = File.OpenRead(file))
                    {
                        response.ContentLength64 = stream.Length;
                        stream.CopyTo(response.OutputStream);
                    }
                }
                else if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/reg/api.php/ActiveKey.get")
                {
                    Send(response, "{\"Code\":0,\"Message\":\"This licence server issues no activation keys.\",\"ActiveKey\":\"\"}");
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception)
            {
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>
        /// The release files of name and their versions (only versions made of numbers and dots).
        /// </summary>
        private (string File, string Version)[] Releases(string name)
        {
            return !Directory.Exists(_ReleaseFolder) ? new (string, string)[0] : Directory.GetFiles(_ReleaseFolder)
                .Where(f => Path.GetFileNameWithoutExtension(f).StartsWith(name + "_", StringComparison.Ordinal))
                .Select(f => (f, Path.GetFileNameWithoutExtension(f).Substring(name.Length + 1)))
                .Where(r => r.Item2.Split('.').All(p => int.TryParse(p, out int n) && n >= 0)).ToArray();
        }

        /// <summary>
        /// Compares versions number by number (missing numbers count as 0).
        /// </summary>
        private static int Compare(string a, string b)
        {
            int[] x = a.Split('.').Select(int.Parse).ToArray(), y = b.Split('.').Select(int.Parse).ToArray();
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int c = (i < x.Length ? x[i] : 0).CompareTo(i < y.Length ? y[i] : 0);
                if (c != 0)
                {
                    return c;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sends JSON (HTTP 200; the JSON carries its own status).
        /// </summary>
        private static void Send(HttpListenerResponse response, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// A JSON string literal.
        /// </summary>
        private static string JsonString(string s)
        {
            return "\"" + string.Concat(s.Select(c => c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString())) + "\"";
        }
    }
}
