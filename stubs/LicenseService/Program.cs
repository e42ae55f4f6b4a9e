// Stand-in for the licence and registration service that Retail.Util's REST_Helper calls, reached as
// an HTTP proxy on 127.0.0.1 (the request line holds the whole URL). As a licence server it refuses
// every licence, key and registration call, always. The rest it answers from its own clock, from
// settings.json and data.json beside it; what SendEmail, SendFeedback and UpdateVersion send it
// appends to its record file.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenseService
{
    public static class Program
    {
        private static readonly HashSet<string> LicenceCalls = new HashSet<string>
        {
            "/api/pops", "/api/demo", "/api/detach", "/api/generatepkey", "/api/extendproductkey", "/api/canupgrade",
            "/api/verfiykey", "/api/isreleasedkey", "/api/checkbeforeregister", "/api/checkgenericapilicense",
            "/api/getlicensetype", "/api/isserverhascloud", "/api/isbranchexists", "/api/getinfobydevicemumber", "/api/betalogin"
        };

        private static readonly object RecordLock = new object();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8092;
            Start(port, AppDomain.CurrentDomain.BaseDirectory);
            Console.WriteLine("Licence service on 127.0.0.1:{0}: use it as the HTTP proxy", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static TcpListener Start(int port, string folder)
        {
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(folder, "settings.json")));
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
            string recordFile = Path.Combine(folder, (string)settings["RecordFile"]);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    catch (ObjectDisposedException) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(client, settings, data, recordFile));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpClient client, JObject settings, JObject data, string recordFile)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string[] requestLine = ReadLine(stream).Split(' ');
                int length = 0;
                for (string header = ReadLine(stream); header.Length > 0; header = ReadLine(stream))
                {
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(header.Substring(15).Trim());
                }
                byte[] body = new byte[length];
                for (int read = 0; read < length; )
                    read += stream.Read(body, read, length - read);

                Uri uri = new Uri(new Uri("http://localhost/"), requestLine[1]);
                string path = uri.AbsolutePath.ToLowerInvariant();
                int status = 200;
                string answer;
                try
                {
                    answer = Answer(requestLine[0].ToUpperInvariant(), path, uri, Encoding.UTF8.GetString(body), settings, data, recordFile);
                    if (answer == null)
                    {
                        status = 404;
                        answer = JsonConvert.SerializeObject("No such call: " + path);
                    }
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = JsonConvert.SerializeObject(ex.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                byte[] head = Encoding.ASCII.GetBytes(string.Format(
                    "HTTP/1.1 {0} {1}\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    status, status == 200 ? "OK" : "Error", bytes.Length));
                stream.Write(head, 0, head.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private static string Answer(string method, string path, Uri uri, string body, JObject settings, JObject data, string recordFile)
        {
            string query = WebUtility.UrlDecode(uri.Query.TrimStart('?'));
            if (method == "GET")
            {
                switch (path)
                {
                    case "/api/pops":
                        // With a product key this is GetInfoByKey: the stand-in knows no key.
                        return query.Length > 0 ? "null" : JsonConvert.SerializeObject(DateTime.Now);
                    case "/api/getrdpurl": return JsonConvert.SerializeObject((string)settings["RdpEndPoint"]);
                    case "/api/getrdpurlsignalr": return JsonConvert.SerializeObject((string)settings["SignalREndPoint"]);
                    case "/api/getretailnewsurl": return (string)settings["NewsUrl"];
                    case "/api/getmessages": return data["Messages"].ToString();
                    case "/api/gettestmessages": return data["TestMessages"].ToString();
                    case "/api/getcontacts":
                        string country = query.StartsWith("Country=", StringComparison.OrdinalIgnoreCase) ? query.Substring(8) : "";
                        return (data["Contacts"][country.ToUpperInvariant()] ?? new JArray()).ToString();
                }
                return null;
            }

            if (LicenceCalls.Contains(path))
                return Refuse(path);
            switch (path)
            {
                case "/api/forcedemoupdate": return "false";
                case "/api/getupdatersignalrurl": return JsonConvert.SerializeObject((string)settings["UpdaterUrl"]);
                case "/api/popsemail2":
                    Record(recordFile, path, body);
                    return "true";
                case "/api/featurefeedback":
                case "/api/updatelog":
                    Record(recordFile, path, body);
                    return JsonConvert.SerializeObject(new { Success = true, Message = "Received" });
            }
            return null;
        }

        private static string Refuse(string path)
        {
            return JsonConvert.SerializeObject(new { Success = false, Message = "Refused: this service grants no licence (" + path + ")" });
        }

        private static void Record(string recordFile, string path, string body)
        {
            lock (RecordLock)
            {
                File.AppendAllText(recordFile, DateTime.Now.ToString("s") + " " + path + " " + body + Environment.NewLine);
            }
        }

        private static string ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
            {
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }
    }
}
