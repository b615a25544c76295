// Stand-in for a network advertising-player terminal (an SW110 player; the device can't be had).
// It plays the player's side of the protocol the editor's MyUdpServer and MyServer speak:
//   UDP, on its port (16733), "ADPE:<network ID>:<command>:<editor>" from an editor with its own
//   network ID. Command 1: log in over HTTP to the sender's <HTTP port> (16731), ask the time, then
//   report its status at once and every <status seconds>. Command 3: download.
//   HTTP GET /cdms/receive!login.action?sn=&model=1&mac=&ver=&sense=&display=
//            /cdms/receive!syncPlayerTime1.action?sn=&verification=
//            /cdms/receive!status.action?sn=&status=0&...&downloadnum=<files got last time>
//            /cdms/receive!downloadSCH.action?sn=&type=0   (If-Modified-Since: the last Last-modified)
//            /cdms/receive!downloadPLS.action?sn=&fid=     for each Programme@fid of PlayList.SCH
//            /cdms/receive!downloadMMF.action?sn=&fid=     for each Resource@fid of those playlists
//   Each file is written to <folder>/<name the editor sends in Content-Disposition> and printed.
// It computes nothing the editor computes; it only replays what the editor serves. Loopback only.
// Run: mono Terminal.exe <sn> <folder> [network ID (1234)] [sense (1 = 1920*1080, 2 = 1080*1920)]
//                        [UDP port (16733)] [HTTP port (16731)] [status seconds (30)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace SyriTor.Stubs
{
    public class Terminal
    {
        private readonly string sn, folder, netId, sense;
        private readonly int httpPort, statusSeconds;
        private readonly UdpClient udp;
        private Timer statusTimer;
        private string editor;
        private string lastModified;
        private int downloadNum;

        public Terminal(string sn, string folder, string netId, string sense, int udpPort, int httpPort, int statusSeconds)
        {
            this.sn = sn;
            this.folder = folder;
            this.netId = netId;
            this.sense = sense;
            this.httpPort = httpPort;
            this.statusSeconds = statusSeconds;
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono Terminal.exe <sn> <folder> [network ID] [sense] [UDP port] [HTTP port] [status seconds]");
                return;
            }
            int udpPort = args.Length > 4 ? int.Parse(args[4]) : 16733;
            Terminal terminal = new Terminal(args[0], args[1], args.Length > 2 ? args[2] : "1234", args.Length > 3 ? args[3] : "1", udpPort, args.Length > 5 ? int.Parse(args[5]) : 16731, args.Length > 6 ? int.Parse(args[6]) : 30);
            Console.WriteLine("Terminal stand-in " + args[0] + " waiting for an editor on UDP 127.0.0.1:" + udpPort);
            terminal.Listen();
        }

        private void Listen()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                string[] message;
                try
                {
                    message = Encoding.ASCII.GetString(udp.Receive(ref from)).Split(':');
                }
                catch (Exception)
                {
                    return;
                }
                if (message.Length < 3 || message[0] != "ADPE" || message[1] != netId)
                {
                    continue;
                }
                try
                {
                    if (message[2] == "1" && editor == null)
                    {
                        LogIn(from.Address + ":" + httpPort);
                    }
                    else if (message[2] == "3" && editor != null)
                    {
                        Download();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
            }
        }

        private void LogIn(string server)
        {
            string status = Get(server, "login.action?sn=" + sn + "&model=1&mac=02:00:00:00:00:01&ver=1.0&sense=" + sense + "&display=1", null).Status;
            if (status != "200")
            {
                Console.WriteLine("login of " + sn + " refused by " + server + ": HTTP " + status);
                return;
            }
            editor = server;
            Console.WriteLine("logged in to " + server + " as " + sn);
            Console.WriteLine("time: " + Encoding.ASCII.GetString(Get(editor, "syncPlayerTime1.action?sn=" + sn + "&verification=" + new Random().Next(1000, 10000), null).Body));
            statusTimer = new Timer(delegate { ReportStatus(); }, null, 0, statusSeconds * 1000);
        }

        private void ReportStatus()
        {
            try
            {
                string status = Get(editor, "status.action?sn=" + sn + "&status=0&voltage=220&elec=1&fan=1&diskspace=1024&wetless=50&temp=30&downloadnum=" + downloadNum, null).Status;
                Console.WriteLine("status reported: HTTP " + status);
            }
            catch (Exception ex)
            {
                Console.WriteLine("status not reported: " + ex.Message);
            }
        }

        private void Download()
        {
            Response sch = Get(editor, "downloadSCH.action?sn=" + sn + "&type=0", lastModified);
            if (sch.Status != "200")
            {
                Console.WriteLine("schedule: HTTP " + sch.Status);
                return;
            }
            lastModified = sch.Header("Last-modified");
            int count = 1;
            Save(sch);
            XmlDocument schedule = new XmlDocument();
            schedule.LoadXml(Encoding.UTF8.GetString(sch.Body).TrimStart('\uFEFF'));
            foreach (XmlElement programme in schedule.SelectNodes("//Programme"))
            {
                Response pls = Get(editor, "downloadPLS.action?sn=" + sn + "&fid=" + programme.GetAttribute("fid"), null);
                Console.WriteLine("playlist " + programme.GetAttribute("fid") + ": HTTP " + pls.Status);
                if (pls.Status != "200")
                {
                    continue;
                }
                Save(pls);
                count++;
                XmlDocument playlist = new XmlDocument();
                playlist.LoadXml(Encoding.UTF8.GetString(pls.Body).TrimStart('\uFEFF'));
                foreach (XmlElement resource in playlist.SelectNodes("//Resource[@fid!='']"))
                {
                    Response media = Get(editor, "downloadMMF.action?sn=" + sn + "&fid=" + resource.GetAttribute("fid"), null);
                    Console.WriteLine("media " + resource.GetAttribute("fid") + " (" + resource.GetAttribute("name") + "): HTTP " + media.Status);
                    if (media.Status == "200")
                    {
                        Save(media);
                        count++;
                    }
                }
            }
            downloadNum = count;
            Console.WriteLine("download done: " + count + " files in " + folder);
        }

        private void Save(Response response)
        {
            string name = response.Header("Content-Disposition");
            name = name.Substring(name.IndexOf("filename=") + 9);
            name = name.Substring(name.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), response.Body);
            Console.WriteLine("got " + name + " (" + response.Body.Length + " bytes)");
        }

        private class Response
        {
            public string Status;
            public List<string> Headers = new List<string>();
            public byte[] Body = new byte[0];

            public string Header(string name)
            {
                foreach (string line in Headers)
                {
                    if (line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(name.Length + 1).Trim();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// One request on its own connection, read up to Content-Length (the editor never closes
        /// first), then closed.
        /// </summary>
        private static Response Get(string server, string action, string ifModifiedSince)
        {
            string[] hostPort = server.Split(':');
            using (TcpClient client = new TcpClient(hostPort[0], int.Parse(hostPort[1])))
            {
                client.ReceiveTimeout = 30000;
                NetworkStream stream = client.GetStream();
                string request = "GET /cdms/receive!" + action + " HTTP/1.1\r\nHost: " + server + "\r\n";
                if (ifModifiedSince != null)
                {
                    request += "If-Modified-Since: " + ifModifiedSince + "\r\n";
                }
                byte[] data = Encoding.ASCII.GetBytes(request + "\r\n");
                stream.Write(data, 0, data.Length);

                MemoryStream head = new MemoryStream();
                while (!Encoding.ASCII.GetString(head.ToArray()).EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    if (b < 0)
                    {
                        break;
                    }
                    head.WriteByte((byte)b);
                }
                Response response = new Response();
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                response.Status = lines.Length > 0 ? lines[0].Split(' ')[1] : "none";
                response.Headers.AddRange(lines);
                string length = response.Header("Content-Length");
                if (length != null)
                {
                    response.Body = new byte[int.Parse(length)];
                    int read = 0;
                    while (read < response.Body.Length)
                    {
                        int n = stream.Read(response.Body, read, response.Body.Length - read);
                        if (n <= 0)
                        {
                            break;
                        }
                        read += n;
                    }
                }
                return response;
            }
        }
    }
}
