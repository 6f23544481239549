// Stand-in for the game's backend: the route table and one handler per route.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Backend
    {
        void Add(string route, Func<Request, JToken> handler)
        {
            var (method, path) = (route.Split(' ')[0], route.Split(' ')[1]);
            routes.Add(new Route(method, (path.StartsWith("/") ? path : "game/v0/" + path).Trim('/').Split('/'), handler));
        }

        static JObject One(string name, JToken value) => new JObject { [name] = value };

        void AddRoutes()
        {
            Add("POST /auth/v0/auth", SignIn);
            Add("POST /email/v0/username/verify", VerifyName);
            Add("GET player", r => PlayerResponse(r.Me));
            Add("GET player/{}", r => PlayerResponse(Player(r.Args[0])));
            Add("POST arenas/search", SearchArenas);
            Add("GET player/{}/arenas", PlayerArenas);
            Add("GET arena/{}", r => One("level", Arena(Find(arenas, r.Args[0]) ?? throw new Fail(404, "no arena " + r.Args[0]))));
            Add("POST character/{}", UpdateCharacter);
            Add("GET player/gadgets", r => new JObject { ["gadgets"] = r.Me["gadgets"].DeepClone(), ["parts"] = new JArray(((JObject)r.Me["parts"]).Properties().Select(p => new JObject { ["id"] = int.Parse(p.Name), ["level"] = p.Value })) });
            Add("GET gadget/{}/pips", BuyGadget);
            Add("POST player/{}/loadout", NewLoadout);
            Add("POST player/{}/loadout/{}", UpdateLoadout);
            Add("POST player/{}/gizmo", Gizmo);
            Add("POST player/{}/gizmo/{}", Gizmo);
            Add("GET player/{}/blocks", PlayerBlocks);
            Add("GET blocks", r => new JObject { ["groups"] = seed["blockGroups"].DeepClone(), ["blocks"] = seed["blocks"].DeepClone() });
            Add("POST player/tokens", r => SpendToken(r.Me, r["token"]));
            Add("POST player/part/{}/upgrade", UpgradePart);
            Add("POST player/level/modify", SetLevel);
            Add("GET traits", r => new JObject { ["traits"] = seed["traits"].DeepClone(), ["variants"] = seed["variants"].DeepClone() });
            Add("GET player/traits", PlayerTraits);
            Add("POST player/wearables/modify", AddWearable);
            Add("POST player/currency/modify", ModifyCurrency);
            Add("POST player/tokens/modify", AddToken);
            Add("GET player/tokens", r => Tokens(r.Me));
            Add("GET player/tokens/{}/convert", ConvertCharges);
            Add("POST player/tokens/{}/spend", r => SpendToken(r.Me, r.Args[0]));
            Add("GET player/tokens/timers", r => One("timers", Timers(r.Me)));
            Add("POST player/tokens/timers/{}/reset", ResetTimer);
            Add("POST player/fragments/modify", ModifyFragments);
            Add("GET skus", r => One("skus", seed["skus"].DeepClone()));
            Add("GET sku/{}", r => One("sku", Sku(r.Args[0]).DeepClone()));
            Add("POST sku/{}/buy", BuySku);
            Add("GET marketplace/items", MarketItems);
            Add("POST dlc/buy", r => throw new Fail(402, "store purchase not paid"));
            Add("POST match/{}", RecordMatch);
            Add("GET treasurehunts/current", r => One("hunts", new JArray(seed["treasureHunts"].Select(k => Hunt((string)k, Has(r.Me["hunts"], (string)k))))));
            Add("POST treasurehunts/personal", PersonalHunts);
            Add("POST treasurehunts/claim", ClaimHunt);
            Add("POST treasurehunts/personal/claim", ClaimPersonal);
            Add("POST treasurehunts/personal/complete", CompletePersonal);
            Add("POST treasurehunts/personal/reset", r => ResetPersonal(r.Me));
            Add("POST media/upload", Upload);
            Add("POST player/report", Report);
            Add("GET player/{}/friends", r => One("friends", Player(r.Args[0])["friends"].DeepClone()));
            Add("GET player/{}/gizmos", r => One("gizmos", Player(r.Args[0])["gizmos"].DeepClone()));
            Add("GET home/{}/guestbook", Guestbook);
            Add("POST home/{}/guestbook", r => SetEntry(r, NewEntry(r)));
            Add("GET home/{}/guestbook/{}", r => One("entry", Entry(r).DeepClone()));
            Add("POST home/{}/guestbook/{}", UpdateEntry);
        }

        JToken SignIn(Request r)
        {
            var device = r["device"];
            Check(!string.IsNullOrEmpty(device), 400, "device is required");
            var p = players.Cast<JObject>().FirstOrDefault(x => (string)x["device"] == device);
            if (p == null)
            {
                var ugid = players.Select(x => (int)x["ugid"]).DefaultIfEmpty(0).Max() + 1;
                int character = NextId("characters"), loadout = NextId("gadget_loadouts", "gizmo_loadouts");
                p = With(seed["newPlayer"], "ugid", ugid);
                p.Merge(new JObject { ["device"] = device, ["name"] = "Player" + ugid });
                Fill(p);
                foreach (var c in p["characters"])
                {
                    c["id"] = character++;
                }
                foreach (var l in p["gadget_loadouts"].Concat(p["gizmo_loadouts"]))
                {
                    l["id"] = loadout++;
                    l["player"] = ugid;
                }
                players.Add(p);
                arenas.Add(new JObject { ["id"] = -ugid, ["name"] = p["name"] + "'s Home", ["owner"] = ugid, ["tags"] = new JArray("home"), ["plays"] = 0, ["created"] = Now });
            }
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = (int)p["ugid"];
            var meta = (string)p["characters"].FirstOrDefault()?["meta"];
            return new JObject
            {
                ["ugid"] = p["ugid"], ["name"] = p["name"], ["token"] = token, ["isActivated"] = true,
                ["meta"] = string.IsNullOrEmpty(meta) ? new JObject() : JObject.Parse(meta),
            };
        }

        JToken VerifyName(Request r)
        {
            var name = r["dname"] ?? "";
            var free = !players.Any(p => string.Equals((string)p["name"], name, StringComparison.OrdinalIgnoreCase));
            return new JObject { ["dname"] = name, ["available"] = free && Regex.IsMatch(name, "^[\\p{L}\\p{Nd}_]{3,16}$") };
        }

        JToken SearchArenas(Request r)
        {
            IEnumerable<JToken> found = arenas;
            foreach (var tag in r.All("tag").Where(t => t != ""))
            {
                found = found.Where(a => a["tags"].Any(t => string.Equals((string)t, tag, StringComparison.OrdinalIgnoreCase)));
            }
            found = found.Where(a => ((string)a["name"]).Contains(r["search_string"] ?? "", StringComparison.OrdinalIgnoreCase));
            if (double.TryParse(r["time_period"], NumberStyles.Float, CultureInfo.InvariantCulture, out var days))
            {
                found = found.Where(a => (long)a["created"] >= Now - days * 86400);
            }
            found = r["sort_order"] switch
            {
                "newest" => found.OrderByDescending(a => (long)a["created"]),
                "popular" => found.OrderByDescending(a => (long)a["plays"]),
                _ => found.OrderBy(a => (int)a["id"]),
            };
            var page = Math.Max(0, OptInt(r["page"], "page") ?? 0);
            return new JObject { ["levels"] = new JArray(found.Skip(page * 10).Take(10).Select(Arena)), ["page"] = page };
        }

        JToken PlayerArenas(Request r)
        {
            var ugid = Player(r.Args[0])["ugid"].ToString();
            return One("levels", new JArray(arenas.Where(a => a["owner"].ToString() == ugid).Select(Arena)));
        }

        JToken UpdateCharacter(Request r)
        {
            var c = Find(r.Me["characters"], r.Args[0]) ?? throw new Fail(404, "no character " + r.Args[0] + " of yours");
            foreach (var field in new[] { "name", "appearance", "meta", "avatar_key" }.Where(f => r[f] != null))
            {
                c[field] = r[field];
            }
            return One("character", Character(c));
        }

        JToken BuyGadget(Request r)
        {
            var price = (int)(Find(seed["gadgets"], r.Args[0]) ?? throw new Fail(404, "no gadget " + r.Args[0]))["pips"];
            Check(!Has(r.Me["gadgets"], r.Args[0]), 409, "gadget already owned");
            Pay(r.Me, "pips", price, 402);
            ((JArray)r.Me["gadgets"]).Add(r.Args[0]);
            return new JObject { ["gadgets"] = r.Me["gadgets"].DeepClone(), ["pips"] = r.Me["pips"] };
        }

        JToken NewLoadout(Request r)
        {
            var me = Mine(r);
            Check(r["kind"] is "gadget" or "gizmo", 400, "kind must be gadget or gizmo");
            var l = new JObject { ["id"] = NextId("gadget_loadouts", "gizmo_loadouts"), ["player"] = me["ugid"], ["name"] = "Default", ["gadget"] = 0, ["meta"] = new JObject() };
            ((JArray)me[r["kind"] + "_loadouts"]).Add(l);
            return SetLoadout(r, l);
        }

        JToken UpdateLoadout(Request r)
        {
            var me = Mine(r);
            return SetLoadout(r, Find(me["gadget_loadouts"], r.Args[1]) ?? Find(me["gizmo_loadouts"], r.Args[1]) ?? throw new Fail(404, "no loadout " + r.Args[1]));
        }

        // A gadget loadout holds only parts the player owns.
        static JToken SetLoadout(Request r, JToken l)
        {
            var parts = r.All("object").Select(o => Int(o, "object")).ToList();
            foreach (var p in parts.Where(p => l.Parent == r.Me["gadget_loadouts"]))
            {
                Check(r.Me["parts"][p.ToString()] != null, 403, "part " + p + " not owned");
            }
            l["parts"] = new JArray(parts);
            l["meta"] = string.IsNullOrEmpty(r["meta"]) ? l["meta"] : JObject.Parse(r["meta"]);
            l["gadget"] = OptInt(r["gadget"], "gadget") ?? (int)l["gadget"];
            if (!string.IsNullOrEmpty(r["name"]))
            {
                l["name"] = r["name"];
            }
            return One("loadout", Loadout(l));
        }

        JToken Gizmo(Request r)
        {
            var me = Mine(r);
            var deleted = 0;
            JToken blocks = null;
            if (r.Args.Length > 1)
            {
                deleted = Int(r.Args[1], "gizmo id");
                var g = Find(me["gizmos"], r.Args[1]) ?? throw new Fail(404, "no gizmo " + deleted);
                g.Remove();
                blocks = g["blocks"];
            }
            blocks = string.IsNullOrEmpty(r["blocks"]) ? blocks : JObject.Parse(r["blocks"]);
            var have = me["blocks"];
            foreach (var b in (blocks as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                Apply(have, b.Name, "add", Int(b.Value.ToString(), "block count"));
            }
            return new JObject { ["deleted"] = deleted, ["blocks"] = have.DeepClone() };
        }

        JToken PlayerBlocks(Request r)
        {
            var have = Player(r.Args[0])["blocks"];
            var held = seed["blocks"].Where(b => Count(have, b["id"].ToString()) > 0);
            return One("blocks", new JArray(held.Select(b => With(b, "Available", have[b["id"].ToString()]))));
        }

        static JToken SpendToken(JObject p, string type)
        {
            Apply(p["tokens"], Int(type, "token").ToString(), "subtract", 1);
            return Tokens(p);
        }

        JToken AddToken(Request r)
        {
            var p = Target(r);
            Apply(p["tokens"], Int(r["type"], "type").ToString(), "add", 1);
            return Tokens(p);
        }

        JToken ConvertCharges(Request r)
        {
            Apply(r.Me["tokens"], Int(r.Args[0], "type").ToString(), "add", (int)Timers(r.Me)["remaining"]);
            SetCharges(r.Me, 0);
            return Tokens(r.Me);
        }

        JToken ResetTimer(Request r)
        {
            var (cost, add) = r.Args[0] == "1" ? (30, 1) : r.Args[0] == "2" ? (110, 4) : throw new Fail(404, "no timer " + r.Args[0]);
            var charges = (int)Timers(r.Me)["remaining"];
            Check(charges < 4, 409, "battery already full");
            Pay(r.Me, "crystals", cost, 402);
            SetCharges(r.Me, Math.Min(4, charges + add));
            return new JObject { ["timers"] = Timers(r.Me), ["player"] = Record(r.Me) };
        }

        JToken UpgradePart(Request r)
        {
            var id = r.Args[0];
            var level = (int)(r.Me["parts"][id] ?? throw new Fail(404, "part " + id + " not owned"));
            var costs = (JArray)seed["partUpgradeCost"];
            Check(level < costs.Count, 400, "part at max level");
            Pay(r.Me, "credits", (int)costs[level], 400);
            r.Me["parts"][id] = level + 1;
            return new JObject { ["part"] = new JObject { ["id"] = Int(id, "part"), ["level"] = level + 1 }, ["player"] = Record(r.Me) };
        }

        JToken SetLevel(Request r)
        {
            var p = Target(r);
            p["level"] = Int(r["level"], "level");
            return One("player", Record(p));
        }

        JToken PlayerTraits(Request r)
        {
            var variants = seed["variants"].Where(v => Has(r.Me["wearables"], (string)v["id"])).ToList();
            var traits = seed["traits"].Where(t => variants.Any(v => v["trait"].Equals(t["id"])));
            return new JObject { ["traits"] = new JArray(traits.Select(t => t.DeepClone())), ["variants"] = new JArray(variants.Select(v => v.DeepClone())) };
        }

        JToken AddWearable(Request r)
        {
            var p = Target(r);
            Check(Find(seed["variants"], r["variant"]) != null, 404, "no variant " + r["variant"]);
            if (!Has(p["wearables"], r["variant"]))
            {
                ((JArray)p["wearables"]).Add(r["variant"]);
            }
            return One("wearables", p["wearables"].DeepClone());
        }

        JToken ModifyCurrency(Request r)
        {
            var p = Target(r);
            var type = r["type"];
            Check(type is "credits" or "crystals" or "pips", 400, "bad currency type " + type);
            Check(type != "crystals", 403, "crystals are bought with money, not granted");
            Apply(p, type, r["method"], Int(r["amount"], "amount"));
            return One("player", Record(p));
        }

        JToken ModifyFragments(Request r)
        {
            var p = Target(r);
            Apply(p["fragments"], Int(r["part"], "part").ToString(), r["method"], Int(r["amount"], "amount"));
            return One("fragments", p["fragments"].DeepClone());
        }

        JToken Sku(string id) => Find(seed["skus"], id) ?? throw new Fail(404, "no sku " + id);

        JToken BuySku(Request r)
        {
            var sku = Sku(r.Args[0]);
            var currency = (string)sku["currency"];
            Check(currency != "usd", 402, "paid in the store");
            Check(string.IsNullOrEmpty(r["currency"]) || r["currency"] == currency, 400, "sku is priced in " + currency);
            var list = Kind(r.Me, (string)sku["kind"]);
            Check(!Has(list, (string)sku["item"]), 409, "already owned");
            Pay(r.Me, currency, (int)sku["price"], 402);
            list.Add(sku["item"].DeepClone());
            return new JObject { ["player"] = Record(r.Me), ["sku"] = sku.DeepClone() };
        }

        JToken MarketItems(Request r)
        {
            return One("items", new JArray(seed["marketplace"].Select(i => With(i, "owned", Has(Kind(r.Me, (string)i["kind"]), (string)i["item"])))));
        }

        JToken RecordMatch(Request r)
        {
            var match = matches[r.Args[0]] = new JObject { ["id"] = r.Args[0], ["host"] = r["host"], ["arena"] = r["arena"], ["kind"] = r["kind"], ["summary"] = r["summary"], ["ended"] = r["end"] == "true" };
            var arena = Find(arenas, r["arena"]);
            if (arena != null)
            {
                arena["plays"] = (int)arena["plays"] + 1;
            }
            return match;
        }

        static JObject Hunt(string key, bool claimed) => new JObject { ["key"] = key, ["claimed"] = claimed };

        JToken PersonalHunts(Request r)
        {
            var (count, hunts) = (Int(r["count"], "count"), (JArray)r.Me["personal"]);
            while (hunts.Count < count)
            {
                hunts.Add(Hunt($"p{r.Me["ugid"]}-{hunts.Count + 1}", false));
            }
            return One("hunts", hunts.DeepClone());
        }

        JToken ClaimHunt(Request r)
        {
            Check(Has(seed["treasureHunts"], r["key"]), 404, "no hunt " + r["key"]);
            Check(!Has(r.Me["hunts"], r["key"]), 409, "already claimed");
            ((JArray)r.Me["hunts"]).Add(r["key"]);
            return Hunt(r["key"], true);
        }

        JToken ClaimPersonal(Request r)
        {
            var hunt = r.Me["personal"].FirstOrDefault(h => (string)h["key"] == r["key"]) ?? throw new Fail(404, "no hunt " + r["key"]);
            Check(!(bool)hunt["claimed"], 409, "already claimed");
            hunt["claimed"] = true;
            return With(hunt, "total_complete", r.Me["personal"].Count(h => (bool)h["claimed"]));
        }

        JToken CompletePersonal(Request r)
        {
            var hunts = r.Me["personal"];
            Check(hunts.Any() && hunts.All(h => (bool)h["claimed"]), 400, "not every personal hunt is claimed");
            return new JObject { ["complete"] = true, ["claimed"] = hunts.Count() };
        }

        static JToken ResetPersonal(JObject me)
        {
            ((JArray)me["personal"]).Clear();
            return new JObject { ["complete"] = false, ["claimed"] = 0 };
        }

        JToken Upload(Request r)
        {
            Check(r.Files.TryGetValue("file", out var bytes), 400, "no file part");
            media.Add(bytes);
            return new JObject { ["url"] = $"{Url}game/v0/media/{media.Count}", ["size"] = bytes.Length };
        }

        JToken Report(Request r)
        {
            var report = new JObject { ["id"] = ++reports, ["ugid"] = Player(r["ugid"])["ugid"], ["reason"] = r["reason"], ["comments"] = r["comments"], ["by"] = r.Me["ugid"] };
            return One("report", report);
        }

        // A home is the arena with the negated id (a player's home is arena -ugid); its guestbook, oldest first.
        IEnumerable<JToken> Entries(string home)
        {
            Check(Find(arenas, (-Int(home, "home")).ToString()) != null, 404, "no home " + home);
            return seed["guestbook"].Where(e => e["home"].ToString() == home).OrderBy(e => (string)e["timestamp"], StringComparer.Ordinal);
        }

        JToken Guestbook(Request r)
        {
            var entries = Entries(r.Args[0]).ToList();
            var owners = players.Where(p => entries.Any(e => e["player"].Equals(p["ugid"])));
            return new JObject { ["owners"] = new JArray(owners.Select(p => Pick(p, "ugid name"))), ["entries"] = new JArray(entries.Select(e => e.DeepClone())) };
        }

        JToken NewEntry(Request r)
        {
            Entries(r.Args[0]);
            var entry = new JObject { ["id"] = (seed["guestbook"].Count() + 1).ToString(), ["player"] = r.Me["ugid"], ["home"] = int.Parse(r.Args[0]) };
            ((JArray)seed["guestbook"]).Add(entry);
            return entry;
        }

        JToken Entry(Request r) => Entries(r.Args[0]).FirstOrDefault(e => (string)e["id"] == r.Args[1]) ?? throw new Fail(404, "no entry " + r.Args[1]);

        JToken UpdateEntry(Request r)
        {
            var entry = Entry(r);
            Check(entry["player"].Equals(r.Me["ugid"]), 403, "not your entry");
            return SetEntry(r, entry);
        }

        static JToken SetEntry(Request r, JToken entry)
        {
            entry["emojis"] = new JArray(r.All("emoji"));
            entry["message"] = r["message"] ?? "";
            entry["timestamp"] = DateTime.UtcNow.ToString("u");
            return One("entry", entry.DeepClone());
        }
    }
}
