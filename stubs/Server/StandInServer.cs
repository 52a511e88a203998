// Stand-in for the game server, the sign-in SDK's HTTP API and the CDN: plain, no game logic; it answers only
// what the script file says.
// Usage: mono Server.exe <script> [--port N] [--http-port M] [--www DIR]   (defaults: port 0 = any free, 8080, no www).
// TCP 127.0.0.1:N speaks the client's NetCoder framing (seed header, hex length, XOR, zlib, JSON). Script lines:
//   on connect: send {...}                   on bind_user: send @user_info.json     on game:quick_start: after 2s send {...}
//   after 3s: send {...}   (3 s after connect)   on game:leave: close   (closes the socket: the client gets socket_closed)
//   http open/v4/user/ios/lbtoken: {"result":{"code":0,"userId":${userId},...}}   http fish3d/x: 503 {...} (that status)
//   http fish3d/x?userId=10022: {...}   (only for a request whose query has those values; before the plain path's answer)
// "on" matches a request's cmd:action:subAction (e.g. table_call:skill:use), then its cmd:action, then its cmd; "send" takes one JSON object, a JSON array of them, or @file
// (relative to the script); ${path} is replaced from the request (JSON path, e.g. ${params.seatId}; for http, the query).
// heart_beat is always answered with a "0000" frame. HTTP: scripted paths, fish3d/getconn (this server's tcp port),
// pay paths always unpaid, other open/ and fish3d/ paths {"code":-1,...}, anything else a file under --www or 404.
// Every request (with a POST's body) and every message sent is logged, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public class StandInServer
    {
        public readonly Script script;
        public int Port { get; private set; }
        public int HttpPort { get; private set; }
        public string Www;
        public Action<string> Log = Console.WriteLine;

        TcpListener tcp;
        HttpListener web;
        readonly List<Session> sessions = new List<Session>();
        int lastId;

        public StandInServer(Script script, int port = 0, int httpPort = 0, string www = null)
        {
            this.script = script;
            Port = port;
            HttpPort = httpPort;
            Www = www;
        }

        public void Start()
        {
            tcp = new TcpListener(IPAddress.Loopback, Port);
            tcp.Start();
            Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            if (HttpPort == 0)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                HttpPort = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            web = new HttpListener();
            web.Prefixes.Add($"http://127.0.0.1:{HttpPort}/");
            web.Prefixes.Add($"http://localhost:{HttpPort}/");
            web.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            new Thread(HttpLoop) { IsBackground = true }.Start();
            Log($"stand-in server: tcp 127.0.0.1:{Port}, http http://127.0.0.1:{HttpPort}/, www {Www ?? "(none)"}");
        }

        public void Stop()
        {
            tcp?.Stop();
            web?.Close();
            lock (sessions) foreach (var s in sessions.ToArray()) s.Close();
        }

        // Sends a message to every connected client (for tests that drive the conversation themselves).
        public void Broadcast(string json)
        {
            lock (sessions) foreach (var s in sessions) s.Send(JObject.Parse(json));
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try { c = tcp.AcceptTcpClient(); }
                catch (Exception) { return; }
                var s = new Session(this, c, Interlocked.Increment(ref lastId));
                lock (sessions) sessions.Add(s);
                new Thread(s.Run) { IsBackground = true }.Start();
            }
        }

        class Session
        {
            readonly StandInServer srv;
            readonly TcpClient client;
            readonly NetworkStream ns;
            readonly int id;
            uint seed;
            volatile bool closed;
            readonly List<Timer> timers = new List<Timer>();

            public Session(StandInServer srv, TcpClient client, int id)
            {
                this.srv = srv;
                this.client = client;
                this.id = id;
                ns = client.GetStream();
            }

            public void Run()
            {
                try
                {
                    seed = (uint)new Random().Next(1, 0x10000);
                    lock (ns) ns.Write(Codec.Header((int)seed), 0, 4);
                    srv.Log($"[{id}] connect (seed {seed:x4})");
                    Fire("connect", null);
                    while (true)
                    {
                        byte[] head = Read(4);
                        if (head == null) break;
                        int len = Codec.ParseHeader(head);
                        if (len == 0) { srv.Log($"[{id}] recv 0000"); continue; }
                        byte[] body = Read(len);
                        if (body == null) break;
                        Handle(Codec.DecodeBody(seed, body));
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
                catch (Exception e) { srv.Log($"[{id}] error {e.Message}"); }
                if (!closed) srv.Log($"[{id}] disconnected");
                Close();
            }

            byte[] Read(int n)
            {
                var b = new byte[n];
                for (int got = 0, r; got < n; got += r)
                    if ((r = ns.Read(b, got, n - got)) <= 0) return null;
                QuickAck();
                return b;
            }

            // A request with no script line gets no answer to carry its ACK: Linux then delays the ACK up to 40 ms and the
            // client's next request waits for it (Nagle). TCP_QUICKACK (re-armed after each read) ACKs at once.
            [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
            static extern int setsockopt(IntPtr fd, int level, int name, ref int value, int size);
            void QuickAck()
            {
                int one = 1;
                try { if (Environment.OSVersion.Platform == PlatformID.Unix) setsockopt(client.Client.Handle, 6 /* IPPROTO_TCP */, 12 /* TCP_QUICKACK */, ref one, 4); }
                catch (Exception) { }
            }

            void Handle(JObject req)
            {
                srv.Log($"[{id}] recv {Short(req.ToString(Formatting.None))}");
                string cmd = (string)req["cmd"];
                string action = (req["params"] as JObject)?["action"]?.ToString();
                if (cmd == "heart_beat") SendRaw(Codec.Header(0), "0000");
                string sub = (req["params"] as JObject)?["subAction"]?.ToString();
                if (sub != null && action != null && Fire(cmd + ":" + action + ":" + sub, req)) return;
                if (action != null && Fire(cmd + ":" + action, req)) return;
                if (!Fire(cmd, req) && cmd != "heart_beat") srv.Log($"[{id}] unmatched {cmd}{(action != null ? ":" + action : "")}");
            }

            bool Fire(string key, JObject req)
            {
                if (key == null || !srv.script.on.TryGetValue(key, out var steps)) return false;
                foreach (var st in steps)
                {
                    if (st.delay <= 0) Do(st, req);
                    else lock (timers) timers.Add(new Timer(_ => Do(st, req), null, (int)(st.delay * 1000), Timeout.Infinite));
                }
                return true;
            }

            void Do(Script.Step st, JObject req)
            {
                if (closed) return;
                if (st.close) { srv.Log($"[{id}] close"); Close(); return; }
                try
                {
                    var tok = JToken.Parse(srv.script.Text(st.payload, req));
                    foreach (var m in tok is JArray a ? a.ToArray() : new[] { tok }) Send((JObject)m);
                }
                catch (Exception e) { srv.Log($"[{id}] bad payload {st.payload}: {e.Message}"); }
            }

            public void Send(JObject m) => SendRaw(Codec.EncodeFrame(seed, m), m.ToString(Formatting.None));

            void SendRaw(byte[] frame, string what)
            {
                try
                {
                    lock (ns) ns.Write(frame, 0, frame.Length);
                    srv.Log($"[{id}] send {Short(what)}");
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }

            public void Close()
            {
                closed = true;
                lock (timers) foreach (var t in timers) t.Dispose();
                client.Close();
                lock (srv.sessions) srv.sessions.Remove(this);
            }
        }

        static string Short(string s) => s.Length <= 400 ? s : s.Substring(0, 400) + $"... ({s.Length} chars)";

        static bool HttpKey(string k, string path, JObject query)
        {
            var p = k.Split('?');
            return (path == p[0] || path.EndsWith("/" + p[0])) && (p.Length < 2 || p[1].Split('&').All(c => (string)query[c.Split('=')[0]] == c.Substring(c.IndexOf('=') + 1)));
        }

        void HttpLoop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = web.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(c));
            }
        }

        void Serve(HttpListenerContext c)
        {
            string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath).TrimStart('/');
            var query = new JObject();
            foreach (string k in c.Request.QueryString.AllKeys) if (k != null) query[k] = c.Request.QueryString[k];
            string key = script.http.Keys.Where(k => HttpKey(k, path, query)).OrderBy(k => !k.Contains("?")).FirstOrDefault();
            string json = null, file = null;
            if (Regex.IsMatch(path, @"(^|[/_])[pP]ay|[a-z]Pay")) json = "{\"code\":-1,\"msg\":\"unpaid\",\"result\":{\"code\":-1,\"info\":\"unpaid\"}}";
            else if (key != null) json = script.Text(script.http[key], query);
            else if (path.EndsWith("fish3d/getconn")) json = $"{{\"code\":0,\"ip\":\"127.0.0.1\",\"port\":{Port}}}";
            else if (path.StartsWith("open/") || path.Contains("fish3d/")) json = "{\"code\":-1,\"msg\":\"not scripted\",\"result\":{\"code\":-1,\"info\":\"not scripted\"}}";
            else if (Www != null)
            {
                string root = Path.GetFullPath(Www), f = Path.GetFullPath(Path.Combine(root, path));
                if (f.StartsWith(root) && File.Exists(f)) file = f;
            }
            int status = 200; // "http path: 503 {...}": the answer with that HTTP status (e.g. maintenance)
            var st = json == null ? null : Regex.Match(json, @"^([1-5]\d\d) ");
            if (st != null && st.Success) { status = int.Parse(st.Groups[1].Value); json = json.Substring(4); }
            byte[] data = json != null ? Encoding.UTF8.GetBytes(json) : file != null ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
            c.Response.StatusCode = json != null || file != null ? status : 404;
            c.Response.ContentType = json != null ? "application/json" : "application/octet-stream";
            string body = c.Request.HasEntityBody ? " " + Short(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd()) : "";
            Log($"http {c.Request.HttpMethod} {c.Request.Url.PathAndQuery}{body} -> {c.Response.StatusCode} {(json != null ? Short(json) : null) ?? (file != null ? data.Length + " bytes" : "")}");
            try
            {
                c.Response.ContentLength64 = data.Length;
                c.Response.OutputStream.Write(data, 0, data.Length);
                c.Response.Close();
            }
            catch (Exception) { }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Server.exe <script> [--port N] [--http-port M] [--www DIR]");
                return 2;
            }
            int port = 0, httpPort = 8080;
            string www = null;
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--http-port") httpPort = int.Parse(args[i + 1]);
                else if (args[i] == "--www") www = args[i + 1];
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }
            new StandInServer(Script.Load(args[0]), port, httpPort, www).Start();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
