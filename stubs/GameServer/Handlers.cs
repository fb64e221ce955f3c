// Stand-in for the game's login and game server: each request and the replies computed from it
// and the world, with the fields the client's handlers (NetLogin, NetServer, NetPlayer, NetTown,
// NetMessage) read. Refusals go back as s2ctipscode with the client's NetMessage codes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    partial class Handlers
    {
        // NetMessage codes
        const int SYSTEM_ERROR = 1, GOLD_NOT_ENOUGH = 2, DOLLAR_NOT_ENOUGH = 3, NO_SCENE = 100, NO_BUILDING = 101,
            MAX_BUILDING = 102, MAX_LEVEL = 105, OVER_BASE = 106, CMD_ILLEGAL = 107, GRID_UNOPEN = 109,
            GRID_OCCUPY = 110, NO_CONFIG = 111;

        readonly Server m_Server;
        readonly Friends m_Friends;
        World W { get { return m_Server.World; } }

        public Handlers(Server server)
        {
            m_Server = server;
            m_Friends = new Friends(server);
        }

        static Dictionary<string, object> D(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2)
            {
                d[(string)kv[i]] = kv[i + 1];
            }
            return d;
        }

        static int I(Dictionary<string, object> req, string key) { return (int)req[key]; }

        public void Handle(Session s, string name, Dictionary<string, object> req)
        {
            PlayerState p = s.Player;
            switch (name)
            {
                case "c2sheart":
                    // The client keeps the low 24 bits, in 1/100 s: the time of day fits.
                    s.Send("s2cheart", D("int_time", (int)(DateTime.Now.TimeOfDay.TotalMilliseconds / 10)));
                    return;
                case "c2sping":
                    return;     // the client has no layout for a ping reply
                case "c2sfastlogin":
                    FastLogin(s, (string)req["str_name"], (string)req["str_type"]);
                    return;
                case "c2sregister":
                    Register(s, (string)req["str_name"], (string)req["str_pwd"]);
                    return;
                case "c2sEnterGame":
                    EnterGame(s, (string)req["str_name"], (string)req["str_openid"]);
                    return;
            }
            if (p == null)
            {
                Server.Log("  ignored: no player has entered the game on this connection");
                return;
            }
            switch (name)
            {
                case "c2sEnterBag": s.Send("s2cGetBagInfo", D("len_bList", p.Bag.Select(Item))); break;
                case "c2sgetscene": SceneInfo(s, p, I(req, "int_sceneidx")); break;
                case "c2sgetotherlist": OtherList(s, p, I(req, "int_playerid")); break;
                case "c2sgetotherscene": OtherScene(s, p, I(req, "int_playerid"), I(req, "int_sceneidx")); break;
                case "c2saddbuilding": AddBuilding(s, p, I(req, "int_sceneidx"), I(req, "int_buildid"), I(req, "int_grid"), I(req, "int_dir")); break;
                case "c2smovbuilding": MoveBuilding(s, p, I(req, "int_sceneidx"), I(req, "int_buildid"), I(req, "int_grid"), I(req, "int_dir")); break;
                case "c2sbuildinglevelup": LevelUp(s, p, I(req, "int_sceneidx"), I(req, "int_buildid")); break;
                case "c2sdelbuilding": Remove(s, p, I(req, "int_sceneidx"), I(req, "int_buildid"), false); break;
                case "c2sRemoveObstacle": Remove(s, p, I(req, "int_sceneidx"), I(req, "int_buildid"), true); break;
                case "c2sClearCD": ClearCD(s, p, I(req, "int_sceneId"), I(req, "int_buildid")); break;
                case "c2sroadbuild": RoadBuild(s, p, I(req, "int_sceneidx"), (object[])req["len_roadlst"]); break;
                case "c2sroaddismantle": RoadDismantle(s, p, I(req, "int_sceneidx"), I(req, "int_grid")); break;
                case "c2sgetbuildinginfo": BuildingInfo(s, p, I(req, "int_playerid"), I(req, "int_sceneidx"), I(req, "int_buildid")); break;
                case "c2sgetExtra":
                    s.Send("s2cextrabuilding", D("len_building", p.Extra.Select(kv => D("int_id", kv.Key, "int_num", kv.Value))));
                    break;
                case "c2sGetGift": Gift(s, p); break;
                case "c2sGM": GM(s, p, (string)req["str_cmd"]); break;
                default:
                    // Friend requests and c2sdelHint go to Friends; the exchange's requests go to
                    // the market (Market.cs); employees and attribute cards to Staff.cs; auras, cards
                    // and debuffs to Boosts.cs; the rest are noted only.
                    if (!m_Friends.Handle(s, p, name, req) && !Exchange(s, p, name, req) && !Staff(s, p, name, req) && !Boosts(s, p, name, req))
                    {
                        Server.Log("  no reply");
                    }
                    break;
            }
        }

        // ---- login ----

        void FastLogin(Session s, string key, string type)
        {
            if (string.IsNullOrEmpty(key))
            {
                s.Send("s2ccheckfaild", D("int_error", SYSTEM_ERROR));
                return;
            }
            Account a;
            if (!W.Accounts.TryGetValue(key, out a))
            {
                // A fast login makes the account on first use, the second field its password; from
                // the sign-in SDK that field is the player's name, from the debug dialog the typed
                // password, from the client's debug branch "debug".
                a = W.CreateAccount(key, string.IsNullOrEmpty(type) || type == "debug" ? key : type, type);
                Server.Log("  new account " + key + " (player " + a.Player.Pid + ")");
            }
            else if (a.Pwd != type)
            {
                s.Send("s2ccheckfaild", D("int_error", SYSTEM_ERROR));
                return;
            }
            LoggedIn(s, a);
        }

        void Register(Session s, string key, string pwd)
        {
            if (string.IsNullOrEmpty(key) || W.Accounts.ContainsKey(key))
            {
                s.Send("s2ccheckfaild", D("int_error", SYSTEM_ERROR));
                return;
            }
            Account a = W.CreateAccount(key, key, pwd);
            Server.Log("  registered " + key + " (player " + a.Player.Pid + ")");
            LoggedIn(s, a);
        }

        void LoggedIn(Session s, Account a)
        {
            s.Send("s2cchecksucc", D("str_name", a.Player.Name, "str_openid", a.OpenId));
            s.Send("s2cconnectgame", D("str_ip", m_Server.Host, "int_port", m_Server.GamePort));
        }

        void EnterGame(Session s, string name, string openId)
        {
            Account a = W.FindByOpenId(openId);
            if (a == null || a.Player.Name != name)
            {
                s.Send("s2centerfaild", D("int_error", SYSTEM_ERROR));
                return;
            }
            PlayerState p = a.Player;
            s.Player = p;
            p.Session = s;
            p.Towns.ForEach(t => W.Settle(t, DateTime.Now));
            s.Send("s2cplayerinfo", D("int_pid", p.Pid, "int_lv", p.Lv, "lon_gold", p.Gold, "lon_usd", p.Usd, "lon_oil", p.Oil,
                "lon_fc", (long)p.Towns.Sum(t => t.Buildings.Values.Sum(b => W.Level(b))), "str_name", p.Name, "int_vip", p.Vip,
                "lon_vipExp", p.VipExp, "int_guideId", 0, "str_image", p.Image, "int_RentEmployeeCD", HireCD(p), "int_RentEmployeeCount", HireCount(p),
                "int_hint", m_Friends.Book(p).Hint, "int_GiveFriend", m_Friends.Book(p).GivenTo.Count, "int_DrawGiveFriend", m_Friends.Book(p).Drawn, "int_guildid", 0, "int_guildjob", 0,
                "lon_guilddevote", 0L, "int_windstate", 0, "len_scene", Scenes(p)));
        }

        // ---- towns ----

        List<Dictionary<string, object>> Scenes(PlayerState p)
        {
            return p.Towns.Select(t => D("int_idx", t.Idx, "int_lv", W.Level(t.Main), "str_name", t.Name, "int_tid", t.Map.g_ID)).ToList();
        }

        /// <summary>A building as the client reads it; a row above 10 goes out as tid and level.</summary>
        Dictionary<string, object> B8(TownState t, BuildingState b)
        {
            int id = b.Row <= 10 ? b.Row : b.Row / 100, lv = b.Row <= 10 ? W.Level(b) : b.Row % 100;
            return D("int_uid", b.Uid, "int_id", id, "int_lv", lv, "int_grid", b.Grid, "int_dir", b.Dir, "int_state", b.State,
                "int_uptime", World.Uptime(b, DateTime.Now), "int_conn", W.Connected(t, b) ? 1 : 0, "len_emp", b.Emps);
        }

        // Percent of the buildings needing power (not the main one, not obstacles) that are connected.
        int ElectreRatio(TownState t)
        {
            var needs = t.Buildings.Values.Where(b => b.Uid != 1 && W.Tables.Row(b.Row).g_Type != (int)EBuildingType.Obstacle).ToList();
            return needs.Count == 0 ? 100 : needs.Count(b => W.Connected(t, b)) * 100 / needs.Count;
        }

        TownState Town(Session s, PlayerState p, int idx)
        {
            TownState t = p.Town(idx);
            if (t == null)
            {
                Tip(s, p, NO_SCENE);
            }
            return t;
        }

        BuildingState Building(Session s, PlayerState p, TownState t, int uid)
        {
            BuildingState b;
            if (t == null || !t.Buildings.TryGetValue(uid, out b))
            {
                if (t != null)
                {
                    Tip(s, p, NO_BUILDING);
                }
                return null;
            }
            return b;
        }

        void SceneInfo(Session s, PlayerState p, int idx)
        {
            TownState t = Town(s, p, idx);
            if (t == null)
            {
                return;
            }
            W.Settle(t, DateTime.Now);
            m_ShownScene[p.Pid] = t.Idx;
            s.Send("s2csceneinfo", D("int_sceneidx", t.Idx, "int_type", t.Map.g_ID, "int_electreRatio", ElectreRatio(t), "int_populRatio", 100,
                "str_road", W.RoadString(t), "len_building", t.Buildings.Values.Select(b => B8(t, b)).ToList()));
        }

        void OtherList(Session s, PlayerState p, int pid)
        {
            PlayerState o;
            if (!W.Players.TryGetValue(pid, out o))
            {
                Tip(s, p, SYSTEM_ERROR);
                return;
            }
            s.Send("s2csceneidxother", D("int_playerid", o.Pid, "str_name", o.Name, "int_vip", o.Vip, "int_lv", o.Lv, "str_image", o.Image, "len_scene", Scenes(o)));
        }

        void OtherScene(Session s, PlayerState p, int pid, int idx)
        {
            PlayerState o;
            TownState t = W.Players.TryGetValue(pid, out o) ? o.Town(idx) : null;
            if (t == null)
            {
                Tip(s, p, NO_SCENE);
                return;
            }
            W.Settle(t, DateTime.Now);
            s.Send("s2csceneinfoother", D("int_playerid", o.Pid, "int_sceneidx", t.Idx, "int_type", t.Map.g_ID, "int_electreRatio", ElectreRatio(t),
                "int_populRatio", 100, "str_road", W.RoadString(t), "len_building", t.Buildings.Values.Select(b => B8(t, b)).ToList()));
        }

        void AddBuilding(Session s, PlayerState p, int idx, int rowId, int grid, int dir)
        {
            TownState t = Town(s, p, idx);
            if (t == null)
            {
                return;
            }
            BuildingBaseData row = W.Tables.Row(rowId);
            if (row == null || rowId <= 10 || row.g_Type == (int)EBuildingType.Road || row.g_Type == (int)EBuildingType.Obstacle)
            {
                Tip(s, p, NO_CONFIG);
                return;
            }
            int extra;
            p.Extra.TryGetValue(rowId, out extra);
            if (row.g_MaxBuild > 0 && t.Buildings.Values.Count(b => b.Row / 100 == rowId / 100) >= row.g_MaxBuild + extra)
            {
                Tip(s, p, MAX_BUILDING);
                return;
            }
            var data = row as BuildingData;
            if (data != null && data.g_NeedLv > W.Level(t.Main))
            {
                Tip(s, p, OVER_BASE);
                return;
            }
            var nb = new BuildingState { Row = rowId, Grid = grid, Dir = dir };
            if (!W.Fits(t, nb, row, true))
            {
                Tip(s, p, W.Fits(t, nb, row, false) ? GRID_UNOPEN : GRID_OCCUPY);
                return;
            }
            Dictionary<int, int> conn = Conns(t);
            if (!Pay(s, p, row.g_CostType, row.g_Coin))
            {
                return;
            }
            nb.Uid = t.NextUid++;
            StartTimer(nb, BuildingState.Create, row.g_CD);
            t.Buildings[nb.Uid] = nb;
            s.Send("s2caddbuilding", D("int_sceneidx", t.Idx, "len_building", new[] { B8(t, nb) }));
            PushConnChanges(s, t, conn);
        }

        static void StartTimer(BuildingState b, int state, int seconds)
        {
            if (seconds > 0)
            {
                b.State = state;
                b.End = DateTime.Now.AddSeconds(seconds);
            }
        }

        void MoveBuilding(Session s, PlayerState p, int idx, int uid, int grid, int dir)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                return;
            }
            BuildingBaseData row = W.Tables.Row(b.Row);
            if (!row.g_Move)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            Dictionary<int, int> conn = Conns(t);
            int oldGrid = b.Grid, oldDir = b.Dir;
            b.Grid = grid;
            b.Dir = dir;
            if (!W.Fits(t, b, row, true))
            {
                bool inMap = W.Fits(t, b, row, false);
                b.Grid = oldGrid;
                b.Dir = oldDir;
                Tip(s, p, inMap ? GRID_UNOPEN : GRID_OCCUPY);
                return;
            }
            s.Send("s2cmovbuilding", D("int_sceneidx", t.Idx, "len_building", new[] { B8(t, b) }));
            PushConnChanges(s, t, conn);
        }

        void LevelUp(Session s, PlayerState p, int idx, int uid)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                return;
            }
            BuildingBaseData next = W.Tables.Row(b.Row + 1);
            var data = next as BuildingData;
            if (b.State != BuildingState.Normal)
            {
                Tip(s, p, CMD_ILLEGAL);
            }
            else if (next == null || next.g_Type != W.Tables.Row(b.Row).g_Type)
            {
                Tip(s, p, MAX_LEVEL);
            }
            else if (b.Uid != 1 && data != null && data.g_NeedLv > W.Level(t.Main))
            {
                Tip(s, p, OVER_BASE);
            }
            else if (Pay(s, p, next.g_CostType, next.g_Coin))
            {
                if (next.g_CD > 0)
                {
                    StartTimer(b, BuildingState.LevelUp, next.g_CD);
                }
                else
                {
                    b.Row++;
                }
                s.Send("s2cupbuilding", D("int_sceneidx", t.Idx, "len_building", new[] { B8(t, b) }));
            }
        }

        void Remove(Session s, PlayerState p, int idx, int uid, bool obstacle)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                return;
            }
            BuildingBaseData row = W.Tables.Row(b.Row);
            bool isObstacle = row.g_Type == (int)EBuildingType.Obstacle;
            if (b.Uid == 1 || !row.g_Remove || isObstacle != obstacle)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            var rock = row as ObstacleData;
            if (rock != null && !Pay(s, p, 2, rock.g_RemoveCost))
            {
                return;
            }
            Dictionary<int, int> conn = Conns(t);
            t.Buildings.Remove(uid);
            s.Send("s2cdelbuilding", D("int_sceneidx", t.Idx, "int_uid", uid));
            PushConnChanges(s, t, conn);
        }

        // Finishes a running timer at once for gold, at the client's price tiers (Boosts.cs).
        void ClearCD(Session s, PlayerState p, int idx, int uid)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                return;
            }
            int left = World.Uptime(b, DateTime.Now);
            if (b.State == BuildingState.Normal || left <= 0)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            if (Pay(s, p, 2, ClearCDPrice(left)))
            {
                b.End = DateTime.Now;
                PushFinished(s, t);
            }
        }

        /// <summary>Tells the owner about the timers of `t` that have run out (s2cupbuilding).</summary>
        public void PushFinished(Session s, TownState t)
        {
            List<BuildingState> done = W.Settle(t, DateTime.Now);
            if (done.Count > 0)
            {
                s.Send("s2cupbuilding", D("int_sceneidx", t.Idx, "len_building", done.Select(b => B8(t, b)).ToList()));
            }
        }

        void BuildingInfo(Session s, PlayerState p, int pid, int idx, int uid)
        {
            PlayerState o;
            TownState t = W.Players.TryGetValue(pid, out o) ? o.Town(idx) : null;
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                if (t == null)
                {
                    Tip(s, p, NO_SCENE);
                }
                return;
            }
            var data = W.Tables.Row(b.Row) as BuildingData;
            Emp e = Worker(b);     // one per building (Staff.cs)
            var emps = e == null ? new object[0] : new object[] { D("int_hole", 0, "int_emId", e.Id, "str_ename", e.Name, "str_eicon", e.Icon, "int_elv", e.Level) };
            s.Send("s2cbuildinginfo", D("int_playerid", pid, "int_sceneidx", idx, "int_buildid", uid, "int_maxstaff", data != null ? data.g_MaxStaff : 0,
                "len_emp", emps, "len_consume", Attrs(b, e, 2000, "int_ctype", "int_cnum"), "len_output", Attrs(b, e, 1000, "int_otype", "int_onum"),
                "len_baseoutput", Attrs(b, null, 1000, "int_baseotype", "int_baseonum", 2000)));   // every key, as the client reads them: 1000 + type
        }

        // ---- roads ----

        void RoadBuild(Session s, PlayerState p, int idx, object[] segments)
        {
            TownState t = Town(s, p, idx);
            if (t == null)
            {
                return;
            }
            var added = new HashSet<int>();
            foreach (Dictionary<string, object> seg in segments)
            {
                List<int> cells = W.Segment(t, I(seg, "int_sgrid"), I(seg, "int_egrid"));
                if (cells == null || !cells.All(c => W.RoadCellOk(t, c)))
                {
                    Tip(s, p, cells == null ? CMD_ILLEGAL : GRID_OCCUPY);
                    return;
                }
                added.UnionWith(cells.Where(c => t.Road[c] == 0));
            }
            BuildingBaseData road = W.Tables.FirstOfType((int)EBuildingType.Road);
            if (added.Count == 0 || (road != null && !Pay(s, p, road.g_CostType, road.g_Coin * added.Count)))
            {
                return;
            }
            Dictionary<int, int> conn = Conns(t);
            foreach (int c in added)
            {
                t.Road[c] = 1;
            }
            s.Send("s2croadadd", D("int_sceneidx", t.Idx, "len_road", segments));
            PushConnChanges(s, t, conn);
        }

        void RoadDismantle(Session s, PlayerState p, int idx, int grid)
        {
            TownState t = Town(s, p, idx);
            if (t == null)
            {
                return;
            }
            if (grid < 0 || grid >= t.Road.Length || t.Road[grid] == 0)
            {
                Tip(s, p, NO_BUILDING);
                return;
            }
            Dictionary<int, int> conn = Conns(t);
            t.Road[grid] = 0;
            s.Send("s2croaddel", D("int_sceneidx", t.Idx, "int_grid", grid));
            PushConnChanges(s, t, conn);
        }

        Dictionary<int, int> Conns(TownState t)
        {
            return t.Buildings.Values.ToDictionary(b => b.Uid, b => W.Connected(t, b) ? 1 : 0);
        }

        // Each building whose road connection changed gets an s2cbuildAttrChange "conn".
        void PushConnChanges(Session s, TownState t, Dictionary<int, int> before)
        {
            foreach (KeyValuePair<int, int> kv in Conns(t))
            {
                int old;
                if (before.TryGetValue(kv.Key, out old) && old != kv.Value)
                {
                    s.Send("s2cbuildAttrChange", D("int_oid", t.Idx, "int_bid", kv.Key, "str_attr", "conn", "int_val", kv.Value));
                }
            }
        }

        // ---- money, items, GM ----

        /// <summary>Cost type 2 is gold (the client's diamonds), any other dollars.</summary>
        bool Pay(Session s, PlayerState p, int costType, long amount)
        {
            if (amount <= 0)
            {
                return true;
            }
            bool gold = costType == 2;
            if ((gold ? p.Gold : p.Usd) < amount)
            {
                Tip(s, p, gold ? GOLD_NOT_ENOUGH : DOLLAR_NOT_ENOUGH);
                return false;
            }
            AddMoney(s, p, gold ? "gold" : "usd", -amount);
            return true;
        }

        void AddMoney(Session s, PlayerState p, string attr, long delta)
        {
            long val = attr == "gold" ? (p.Gold += delta) : attr == "usd" ? (p.Usd += delta) : (p.Oil += delta);
            s.Send("s2cplayerattr", D("str_attrname", attr, "lon_val", val, "str_arg", ""));
        }

        void Tip(Session s, PlayerState p, int code)
        {
            s.Send("s2ctipscode", D("int_playerid", p.Pid, "int_code", code, "str_data", ""));
        }

        // An item as attribute/value pairs, as s2cGetBagInfo carries it.
        static Dictionary<string, object> Item(Dictionary<string, int> item)
        {
            return D("len_iList", item.Select(kv => D("str_attr", kv.Key, "int_val", kv.Value)).ToList());
        }

        // The welcome gift, once per player: dollars (10001) and gold (10002).
        void Gift(Session s, PlayerState p)
        {
            var gift = new List<Dictionary<string, object>>();
            if (!p.GiftTaken)
            {
                p.GiftTaken = true;
                gift.Add(D("int_idx", 10001, "int_num", 5000));
                gift.Add(D("int_idx", 10002, "int_num", 50));
                AddMoney(s, p, "usd", 5000);
                AddMoney(s, p, "gold", 50);
            }
            s.Send("s2cGetGift", D("len_gift", gift));
        }

        void GM(Session s, PlayerState p, string cmd)
        {
            string[] args = (cmd ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string verb = args.Length > 0 ? args[0] : "";
            long n;
            string res;
            if ((verb == "gold" || verb == "usd" || verb == "oil") && args.Length > 1 && long.TryParse(args[1], out n))
            {
                AddMoney(s, p, verb, n);
                if (verb == "oil" && m_Market.Of(p).InExchange)
                {
                    PushOil(s, p);      // an open exchange's rows show the new amount
                }
                res = verb + " " + (verb == "gold" ? p.Gold : verb == "usd" ? p.Usd : p.Oil);
            }
            else if (verb == "futures" && args.Length > 1 && long.TryParse(args[1], out n))
            {
                res = StartFutures(s, p, (int)n);
            }
            else if (verb == "ItemCls")
            {
                p.Bag.Clear();
                res = "ItemCls";
            }
            else if (verb == "addscene")
            {
                p.Towns.Add(W.NewTown(p.Towns.Max(t => t.Idx) + 1, W.Tables.OilMap));
                s.Send("s2cSceneList", D("len_scene", Scenes(p)));
                res = "scenes " + p.Towns.Count;
            }
            else if (verb == "road" && args.Length > 2)
            {
                // A straight road from cell S to cell E of the city, as if the client had laid it.
                RoadBuild(s, p, 0, new object[] { D("int_sgrid", int.Parse(args[1]), "int_egrid", int.Parse(args[2])) });
                res = "road " + args[1] + " " + args[2];
            }
            else if (verb == "finish")
            {
                foreach (TownState t in p.Towns)
                {
                    t.Buildings.Values.ToList().ForEach(b => b.End = DateTime.Now);
                    PushFinished(s, t);
                }
                m_Market.Of(p).Futures.ForEach(f => f.End = DateTime.Now);     // delivered on the next market tick
                res = "timers finished";
            }
            else if (verb == "debuff" || verb == "card")
            {
                res = BoostGM(s, p, args);
            }
            else if (verb == "askrent" || verb == "lend")
            {
                res = StaffGM(p, args);
            }
            else
            {
                res = "commands: gold N, usd N, oil N, futures N, ItemCls, addscene, finish, road S E, debuff UID TYPE, card BUFF N, askrent GRADE, lend";
            }
            s.Send("s2cGM", D("str_res", res));
        }
    }
}
