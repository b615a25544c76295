// Stand-in for the SyriTor update server (the real one can't be had). It answers the two requests
// 002's updater (SyritorUpdate) makes, from a folder holding every file of the new version:
//   GET <prefix>esCheckVersion.sw?ver=<v>
//       304 (nothing new) when <v> is the served version; otherwise 200 with the list
//       SyriTor/CheckInfo[@version]/File/{Path, Size (bytes), Signature (MD5 hex)} plus Description,
//       DES-ECB/PKCS7 encrypted with the updater's key and Base64 encoded (002's own DESCrypt).
//   GET <prefix>esDownloadFile.sw?ver=<v>&signature=<s>
//       the file with that signature, with Last-Modified; a Range "bytes=N-" gets 206 + Content-Range.
// It listens on 127.0.0.1 only.
// Run: mono UpdateServer.exe <folder of new files> <version> [port (28080)] [description]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace SyritorUpdate.Stubs
{
    public class UpdateServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly string version;
        private readonly string description;

        public UpdateServer(string folder, string version, int port, string description)
        {
            this.folder = Path.GetFullPath(folder);
            this.version = version;
            this.description = description;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/syriTor/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono UpdateServer.exe <folder of new files> <version> [port] [description]");
                return;
            }
            int port = args.Length > 2 ? int.Parse(args[2]) : 28080;
            new UpdateServer(args[0], args[1], port, args.Length > 3 ? args[3] : "").Start();
            Console.WriteLine("Update server stand-in on http://127.0.0.1:" + port + "/syriTor/ serving " + args[0] + " as version " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context.Request, context.Response); }
                catch (Exception) { context.Response.StatusCode = 500; }
                finally { context.Response.Close(); }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string page = request.Url.AbsolutePath;
            if (page.EndsWith("/esCheckVersion.sw"))
            {
                if ((request.QueryString["ver"] ?? "").Trim() == version)
                {
                    response.StatusCode = 304;
                    return;
                }
                Write(response, Encoding.UTF8.GetBytes(CheckInfo()), 0);
            }
            else if (page.EndsWith("/esDownloadFile.sw"))
            {
                string file = null;
                foreach (KeyValuePair<string, string> entry in Files())
                {
                    if (Signature(entry.Value) == request.QueryString["signature"]) file = entry.Value;
                }
                if (file == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] data = File.ReadAllBytes(file);
                long from = 0;
                string range = request.Headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    from = long.Parse(range.Substring(6).Split('-')[0]);
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + from + "-" + (data.Length - 1) + "/" + data.Length);
                }
                response.AddHeader("Last-Modified", File.GetLastWriteTimeUtc(file).ToString("R"));
                Write(response, data, from);
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private static void Write(HttpListenerResponse response, byte[] data, long from)
        {
            response.ContentLength64 = data.Length - from;
            response.OutputStream.Write(data, (int)from, (int)(data.Length - from));
        }

        /// <summary>The encrypted list of every served file, as the updater's GetServerCompareFile reads it.</summary>
        private string CheckInfo()
        {
            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement("SyriTor");
            XmlElement check = xml.CreateElement("CheckInfo");
            check.SetAttribute("version", version);
            foreach (KeyValuePair<string, string> entry in Files())
            {
                XmlElement file = xml.CreateElement("File");
                file.AppendChild(xml.CreateElement("Path")).InnerText = entry.Key;
                file.AppendChild(xml.CreateElement("Size")).InnerText = new FileInfo(entry.Value).Length.ToString();
                file.AppendChild(xml.CreateElement("Signature")).InnerText = Signature(entry.Value);
                check.AppendChild(file);
            }
            root.AppendChild(check);
            root.AppendChild(xml.CreateElement("Description")).InnerText = description;
            xml.AppendChild(root);
            return new DESCrypt(xml.OuterXml, Encoding.UTF8.GetBytes("CHANGEME")).EnCrypt();
        }

        /// <summary>Path relative to the folder, "\" between folders as the updater joins them -> full name.</summary>
        private SortedDictionary<string, string> Files()
        {
            SortedDictionary<string, string> files = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                files[file.Substring(folder.Length + 1).Replace('/', '\\')] = file;
            }
            return files;
        }

        public static string Signature(string file)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
