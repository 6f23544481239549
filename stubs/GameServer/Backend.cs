// Stand-in for the game's backend: an in-memory HTTP server (HttpListener on 127.0.0.1) seeded from seed.json.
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

namespace GameServer
{
    public partial class Backend : IDisposable
    {
        class Fail(int code, string message) : Exception(message)
        {
            public readonly int Code = code;
        }

        class Request
        {
            public string[] Args;
            public JObject Me;
            public readonly List<(string Name, string Value)> Form = new List<(string, string)>();
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

            public string this[string name] => All(name).FirstOrDefault();

            public IEnumerable<string> All(string name) => Form.Where(f => f.Name == name).Select(f => f.Value);
        }

        record Route(string Method, string[] Parts, Func<Request, JToken> Handler);

        readonly List<Route> routes = new List<Route>();
        readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
        readonly List<byte[]> media = new List<byte[]>();
        readonly Dictionary<string, JObject> matches = new Dictionary<string, JObject>();
        int reports;
        HttpListener listener;
        Thread loop;
        JObject seed;
        JArray players;
        JArray arenas;

        public string Url { get; private set; }

        public static Backend Start(int port = 0, string seedFile = null)
        {
            var b = new Backend();
            b.seed = JObject.Parse(File.ReadAllText(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json")));
            b.players = (JArray)b.seed["players"];
            b.arenas = (JArray)b.seed["arenas"];
            foreach (JObject p in b.players)
            {
                Fill(p);
            }
            foreach (var a in b.arenas.Where(a => (long)a["created"] <= 0))
            {
                a["created"] = Now + (long)a["created"];
            }
            b.AddRoutes();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            b.Url = $"http://127.0.0.1:{port}/";
            b.listener = new HttpListener();
            b.listener.Prefixes.Add(b.Url);
            b.listener.Start();
            b.loop = new Thread(b.Run) { IsBackground = true, Name = "GameServer" };
            b.loop.Start();
            return b;
        }

        public void Dispose()
        {
            listener?.Close();
            loop?.Join(2000);
        }

        void Run()
        {
            while (listener.IsListening)
            {
                try
                {
                    Handle(listener.GetContext());
                }
                catch (Exception)
                {
                    // The listener was closed, or the client went away.
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath;
            var status = 200;
            JToken reply;
            try
            {
                reply = Dispatch(ctx.Request, path);
            }
            catch (Exception e)
            {
                status = e is Fail f ? f.Code : e is JsonException ? 400 : 500;
                reply = new JObject { ["code"] = status, ["message"] = e.Message };
            }
            Console.WriteLine($"backend: {ctx.Request.HttpMethod} {path} {status}");
            var body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.Close(body, true);
        }

        JToken Dispatch(HttpListenerRequest hr, string path)
        {
            // HttpListener has already answered 411 to a POST without a length; leave the state alone.
            Check(hr.HttpMethod != "POST" || hr.Headers["Content-Length"] != null || hr.Headers["Transfer-Encoding"] != null, 411, "length required");
            var segs = path.Trim('/').Split('/');
            var found = routes.Select(r => (r, args: Match(r.Parts, segs))).Where(x => x.args != null).OrderBy(x => x.args.Length).ToList();
            Check(found.Count > 0, 404, "no such path " + path);
            var hit = found.FirstOrDefault(x => x.r.Method == hr.HttpMethod);
            Check(hit.r != null, 405, hr.HttpMethod + " not allowed on " + path);
            var req = Read(hr);
            req.Args = hit.args;
            if (!path.StartsWith("/auth/"))
            {
                var auth = hr.Headers["Authorization"] ?? "";
                var token = auth.StartsWith("Bearer ") ? auth.Substring(7).Trim() : "";
                Check(sessions.TryGetValue(token, out var ugid), 401, "not signed in");
                req.Me = Player(ugid);
            }
            return hit.r.Handler(req);
        }

        static string[] Match(string[] parts, string[] segs) => parts.Length == segs.Length && parts.Zip(segs).All(x => x.First == "{}" || x.First == x.Second)
            ? parts.Zip(segs).Where(x => x.First == "{}").Select(x => Uri.UnescapeDataString(x.Second)).ToArray() : null;

        static Request Read(HttpListenerRequest hr)
        {
            var req = new Request();
            var ms = new MemoryStream();
            hr.InputStream.CopyTo(ms);
            var boundary = Regex.Match(hr.ContentType ?? "", "^multipart/form-data.*boundary=\"?([^\";]+)", RegexOptions.IgnoreCase).Groups[1].Value;
            if (boundary == "")
            {
                var text = hr.Url.Query.TrimStart('?') + "&" + Encoding.UTF8.GetString(ms.ToArray());
                foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
                {
                    req.Form.Add((WebUtility.UrlDecode(pair[0]), WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : "")));
                }
                return req;
            }
            // Multipart: Latin1 keeps every byte as one char, so files come back unchanged.
            foreach (var part in Encoding.Latin1.GetString(ms.ToArray()).Split("--" + boundary))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split >= 0)
                {
                    var head = part.Substring(0, split);
                    var bytes = Encoding.Latin1.GetBytes(part.Substring(split + 4, Math.Max(0, part.Length - split - 6)));
                    var name = Regex.Match(head, "\\bname=\"([^\"]*)\"").Groups[1].Value;
                    if (head.Contains("filename="))
                    {
                        req.Files[name] = bytes;
                    }
                    else
                    {
                        req.Form.Add((name, Encoding.UTF8.GetString(bytes)));
                    }
                }
            }
            return req;
        }

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static void Check(bool ok, int code, string message)
        {
            if (!ok)
            {
                throw new Fail(code, message);
            }
        }

        static int Int(string s, string what)
        {
            Check(int.TryParse(s, out var n), 400, what + " must be an integer");
            return n;
        }

        static int? OptInt(string s, string what) => string.IsNullOrEmpty(s) ? null : Int(s, what);

        // What a seed player may leave out.
        const string Defaults = "{emojis:[],emotes:[],wearables:[],dlc_owned:[],characters:[],gadget_loadouts:[],gizmo_loadouts:[],gadgets:[],friends:[],"
            + "gizmos:[],hunts:[],personal:[],parts:{},blocks:{},tokens:{},fragments:{},credits:0,crystals:0,pips:0,xp:0,level:1,charges:4}";

        static void Fill(JObject p)
        {
            foreach (var d in JObject.Parse(Defaults).Properties())
            {
                p[d.Name] ??= d.Value;
            }
            p["charged_at"] = Now;
        }

        public JObject Player(int ugid) => players.Cast<JObject>().FirstOrDefault(p => (int)p["ugid"] == ugid) ?? throw new Fail(404, "no player " + ugid);

        JObject Player(string ugid) => Player(int.TryParse(ugid, out var n) ? n : -1);

        JObject Target(Request r) => string.IsNullOrEmpty(r["ugid"]) ? r.Me : Player(r["ugid"]);

        static JObject Mine(Request r)
        {
            Check(r.Args[0] == r.Me["ugid"].ToString(), 403, "not your player");
            return r.Me;
        }

        int NextId(params string[] lists) => players.SelectMany(p => lists.SelectMany(l => p[l])).Select(x => (int)x["id"]).DefaultIfEmpty(0).Max() + 1;

        static JToken Find(JToken list, string id) => list.FirstOrDefault(x => x["id"].ToString() == id);

        static bool Has(JToken list, string item) => list.Any(x => (string)x == item);

        static JArray Kind(JObject p, string kind)
        {
            Check(kind is "emojis" or "emotes" or "wearables", 400, "bad kind " + kind);
            return (JArray)p[kind];
        }

        static void Apply(JToken counts, string key, string method, int amount)
        {
            var v = method switch
            {
                "add" => Count(counts, key) + amount,
                "subtract" => Count(counts, key) - amount,
                "set" => amount,
                _ => throw new Fail(400, "bad method " + method),
            };
            Check(v >= 0, 400, "too few " + key);
            counts[key] = v;
        }

        static JObject With(JToken t, string name, JToken value)
        {
            var copy = (JObject)t.DeepClone();
            copy[name] = value;
            return copy;
        }

        static int Count(JToken counts, string key) => (int)(counts[key] ?? 0);

        static void Pay(JObject p, string currency, int cost, int code)
        {
            Check((int)p[currency] >= cost, code, "too few " + currency);
            Apply(p, currency, "subtract", cost);
        }

        static JObject Pick(JToken t, string names) => new JObject(names.Split(' ').Select(n => new JProperty(n, t[n]?.DeepClone())));

        static JObject Record(JObject p) => Pick(p, "ugid name credits crystals xp level");

        static JObject Loadout(JToken l) => Pick(l, "id player name gadget parts meta");

        static JObject Character(JToken c) => Pick(c, "id name avatar_url appearance meta avatar_key");

        static JObject Arena(JToken a) => Pick(a, "id name owner tags plays created");

        static JObject PlayerResponse(JObject p)
        {
            var reply = new JObject
            {
                ["player"] = Record(p),
                ["gadget_loadouts"] = new JArray(p["gadget_loadouts"].Select(Loadout)),
                ["gizmo_loadouts"] = new JArray(p["gizmo_loadouts"].Select(Loadout)),
            };
            foreach (var list in "dlc_owned emojis emotes wearables".Split(' '))
            {
                reply[list] = p[list].DeepClone();
            }
            reply["characters"] = new JArray(p["characters"].Select(Character));
            return reply;
        }

        static JObject Tokens(JObject p) => new JObject
        {
            ["tokens"] = new JObject
            {
                ["records"] = new JArray(((JObject)p["tokens"]).Properties().Where(t => (int)t.Value > 0)
                    .OrderBy(t => int.Parse(t.Name)).Select(t => new JObject { ["type"] = int.Parse(t.Name), ["count"] = t.Value })),
            },
        };

        // The battery: 4 charges at most, one back every rechargeSeconds since the last change.
        JObject Timers(JObject p)
        {
            long wait = (long)seed["rechargeSeconds"], now = Now, at = (long)p["charged_at"];
            var charges = (int)p["charges"];
            var gained = (int)Math.Min(4, (now - at) / wait);
            if (charges < 4 && gained > 0)
            {
                charges = Math.Min(4, charges + gained);
                at += gained * wait;
            }
            at = charges >= 4 ? now : at;
            p["charges"] = charges;
            p["charged_at"] = at;
            return new JObject { ["remaining"] = charges, ["unit_wait"] = wait - (now - at) };
        }

        void SetCharges(JObject p, int charges)
        {
            p["charges"] = charges;
            p["charged_at"] = Now;
        }
    }
}
