// The stand-in for the dealer website that the libraries (002_DAL, 003_Utility, 001_AutoUpdate) talk to:
// an HttpListener on http://127.0.0.1:18765/ whose state lives in memory, seeded from data.json beside
// the program (see Site.cs). Replies are GBK-encoded, as the callers decode them; GET /update/... serves
// the files of the update folder beside the program as they are.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace DealerSite
{
    public class Program
    {
        public const string Prefix = "http://127.0.0.1:18765/";
        static readonly Encoding Gbk = Encoding.GetEncoding("gbk");
        static HttpListener listener;
        static Site site;

        public static void Main(string[] args)
        {
            Start();
            Console.WriteLine("Dealer site on " + Prefix + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Seeds fresh state from data.json and starts listening on a background thread.
        /// </summary>
        public static void Start()
        {
            Stop();
            site = new Site(File.ReadAllText(Beside("data.json"), Encoding.UTF8), Beside("update"));
            listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            var l = listener;
            var s = site;
            new Thread(() => Loop(l, s)) { IsBackground = true }.Start();
        }

        public static void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        /// <summary>
        /// A file beside the program (DealerSite.exe, or the tests' output folder that holds DealerSite.dll).
        /// </summary>
        static string Beside(string name)
        {
            var path = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), name);
            return File.Exists(path) || Directory.Exists(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        static void Loop(HttpListener l, Site s)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(o => Answer(ctx, s));
            }
        }

        static void Answer(HttpListenerContext ctx, Site s)
        {
            var req = ctx.Request;
            var res = ctx.Response;
            try
            {
                string path = HttpUtility.UrlDecode(req.Url.AbsolutePath).Replace('\\', '/');
                byte[] bytes = null;
                if (path.StartsWith("/update/"))
                {
                    var file = s.UpdateFile(path.Substring(8));
                    if (file != null) bytes = File.ReadAllBytes(file);
                }
                else
                {
                    // The two profile saves post a raw body whose values are url-encoded in GBK; form posts are UTF-8.
                    var enc = path.EndsWith("/save") ? Gbk : Encoding.UTF8;
                    int q = req.RawUrl.IndexOf('?');
                    var form = q < 0 ? new NameValueCollection() : HttpUtility.ParseQueryString(req.RawUrl.Substring(q + 1), Encoding.UTF8);
                    if (req.HasEntityBody)
                        using (var r = new StreamReader(req.InputStream, enc))
                            form.Add(HttpUtility.ParseQueryString(r.ReadToEnd(), enc));
                    var cookie = req.Cookies["sid"];
                    string sid = cookie == null ? null : cookie.Value, newSid;
                    string reply;
                    lock (s) reply = s.Answer(path, form, sid, out newSid);
                    if (newSid != null) res.AppendHeader("Set-Cookie", "sid=" + newSid + "; Path=/");
                    if (reply != null)
                    {
                        res.ContentType = (reply.StartsWith("<") ? "text/html" : "text/plain") + "; charset=gbk";
                        bytes = Gbk.GetBytes(reply);
                    }
                }
                if (bytes == null) res.StatusCode = 404;
                else res.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                res.StatusCode = 500;
            }
            finally
            {
                try { res.Close(); } catch { }
            }
        }
    }
}
