// Stand-in for the game's login and game server: its small in-memory world (accounts, players,
// towns with buildings and roads, employees, bag, friends) and the static tables it checks requests
// against, read with the client's own row classes from the same cfg_map.json and cfg_building.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJson;

namespace StandInServer
{
    class Account
    {
        public string Key;      // what the client logs in with (name, or the sign-in open id)
        public string Pwd;
        public PlayerState Player;
        public string OpenId { get { return "oid" + Player.Pid; } }    // assigned by the server
    }

    class PlayerState
    {
        public int Pid;
        public string Name;
        public int Lv = 1, Vip;
        public long Gold = 200, Usd = 20000, Oil = 0, VipExp;
        public string Image = "head_1";
        public List<TownState> Towns = new List<TownState>();
        public List<Emp> Employees = new List<Emp>();
        public List<Dictionary<string, int>> Bag = new List<Dictionary<string, int>>();
        public HashSet<int> Friends = new HashSet<int>();
        public Dictionary<int, int> Extra = new Dictionary<int, int>();     // shop extra buildings: row id -> count
        public bool GiftTaken;
        public Session Session;     // the game connection while online

        public TownState Town(int idx) { return Towns.FirstOrDefault(t => t.Idx == idx); }
    }

    class BuildingState
    {
        public int Uid, Row, Grid, Dir = 2, State = Normal;
        public DateTime End;        // when the Create/LevelUp timer runs out
        public List<int> Emps = new List<int>();
        public const int Normal = 1, LevelUp = 2, Create = 3;
    }

    class TownState
    {
        public int Idx;
        public string Name;
        public MapData Map;
        public SortedDictionary<int, BuildingState> Buildings = new SortedDictionary<int, BuildingState>();
        public int NextUid = 2;     // uid 1 is the main building
        public byte[] Road;         // one cell per byte, index y*w+x
        public byte[] Ground;       // the map's cells, '0' = free

        public BuildingState Main { get { BuildingState b; Buildings.TryGetValue(1, out b); return b; } }
        public int W { get { return Map.g_Width; } }
        public int H { get { return Map.g_Height; } }
    }

    /// <summary>
    /// The static rows: maps by id, buildings by row id (main city 1..10 = its level, other rows
    /// tid*100+level, a remould keeping its level, so the next row is row+1).
    /// </summary>
    class Tables
    {
        public Dictionary<int, MapData> Maps = new Dictionary<int, MapData>();
        public Dictionary<int, BuildingBaseData> Rows = new Dictionary<int, BuildingBaseData>();

        public static Tables Load(string dir)
        {
            var t = new Tables();
            foreach (JsonObject row in ReadRows(Path.Combine(dir, "cfg_map.json")))
            {
                var m = new MapData();
                m.Init(row);
                t.Maps[m.g_ID] = m;
            }
            foreach (JsonObject row in ReadRows(Path.Combine(dir, "cfg_building.json")))
            {
                BuildingBaseData b = TBDatabase.ReadBuilding(row);
                t.Rows[b.g_ID] = b;
            }
            if (t.Maps.Count == 0 || !t.Rows.ContainsKey(1))
            {
                throw new InvalidDataException("need at least one map and the main building row 1 in " + dir);
            }
            return t;
        }

        static IEnumerable<object> ReadRows(string path)
        {
            var obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(path));
            return (JsonArray)obj["data"];
        }

        public BuildingBaseData Row(int id) { BuildingBaseData b; Rows.TryGetValue(id, out b); return b; }

        /// <summary>The level-1 row of a kind (roads, obstacles), lowest id first.</summary>
        public BuildingBaseData FirstOfType(int type)
        {
            return Rows.Values.Where(r => r.g_Type == type && r.g_ID > 10).OrderBy(r => r.g_ID).FirstOrDefault();
        }

        /// <summary>Scene 0 uses map 1 (else the lowest id); oil fields the next map, else the same one.</summary>
        public MapData CityMap { get { return Maps.ContainsKey(1) ? Maps[1] : Maps[Maps.Keys.Min()]; } }
        public MapData OilMap { get { return Maps.Values.Where(m => m != CityMap).OrderBy(m => m.g_ID).FirstOrDefault() ?? CityMap; } }
    }

    class World
    {
        public readonly Tables Tables;
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly Dictionary<int, PlayerState> Players = new Dictionary<int, PlayerState>();
        int m_NextPid = 10001;

        public World(Tables tables)
        {
            Tables = tables;
            // A neighbour to visit and befriend (the friends issue builds on it).
            Account n = CreateAccount("neighbour", "Neighbour", "debug");
            n.Player.Image = "head_2";
        }

        public Account FindByOpenId(string openId)
        {
            return Accounts.Values.FirstOrDefault(a => a.OpenId == openId);
        }

        /// <summary>
        /// A new player: the city (scene 0) and one oil field, each with its main building at the
        /// map centre, a road leaving it and one obstacle; friends with the neighbour; five employees.
        /// </summary>
        public Account CreateAccount(string key, string name, string pwd)
        {
            var p = new PlayerState { Pid = m_NextPid++, Name = name };
            p.Employees.AddRange(Emp.Starters(p));
            p.Towns.Add(NewTown(0, Tables.CityMap));
            p.Towns.Add(NewTown(1, Tables.OilMap));
            Account n;
            if (Accounts.TryGetValue("neighbour", out n))
            {
                n.Player.Friends.Add(p.Pid);
                p.Friends.Add(n.Player.Pid);
            }
            Players[p.Pid] = p;
            var a = new Account { Key = key, Pwd = pwd, Player = p };
            Accounts[key] = a;
            return a;
        }

        public TownState NewTown(int idx, MapData map)
        {
            var t = new TownState { Idx = idx, Map = map, Name = map.g_Name, Road = new byte[map.g_Width * map.g_Height], Ground = map.GetMapData() };
            BuildingBaseData main = Tables.Row(1);
            int x = map.g_CenterX - main.g_Width / 2, y = map.g_CenterY - main.g_Height / 2;
            t.Buildings[1] = new BuildingState { Uid = 1, Row = 1, Grid = y * map.g_Width + x };
            // Three road cells leaving the main building's south-west corner southwards.
            for (int ry = y - 1; ry >= y - 3; ry--)
            {
                if (IsFree(t, x, ry, null) && IsOpen(t, x, ry))
                {
                    t.Road[ry * t.W + x] = 1;
                }
            }
            BuildingBaseData rock = Tables.FirstOfType((int)EBuildingType.Obstacle);
            if (rock != null)
            {
                int grid = (y + main.g_Height + 2) * t.W + x + main.g_Width + 2;
                var b = new BuildingState { Row = rock.g_ID, Grid = grid };
                if (Fits(t, b, rock, false))
                {
                    b.Uid = t.NextUid++;
                    t.Buildings[b.Uid] = b;
                }
            }
            return t;
        }

        // ---- the grid: footprints (anchor = lower-left cell, dir 1/3 swap width and height), map
        // obstacles, roads and the open square around the centre, as the client's NavWorldEXP ----

        public int OpenDis(TownState t) { return t.Map.GetOpenDis(Level(t.Main)); }

        public int Level(BuildingState b)
        {
            BuildingBaseData r = b == null ? null : Tables.Row(b.Row);
            return r == null ? 1 : (r.g_Level > 0 ? r.g_Level : (b.Row <= 10 ? b.Row : b.Row % 100));
        }

        bool IsOpen(TownState t, int x, int y)
        {
            int dis = OpenDis(t);
            return Math.Abs(x - t.Map.g_CenterX) <= dis && Math.Abs(y - t.Map.g_CenterY) <= dis;
        }

        public void Foot(TownState t, BuildingState b, BuildingBaseData row, out int x, out int y, out int sx, out int sy)
        {
            x = b.Grid % t.W;
            y = b.Grid / t.W;
            bool swap = b.Dir == 1 || b.Dir == 3;
            sx = swap ? row.g_Height : row.g_Width;
            sy = swap ? row.g_Width : row.g_Height;
        }

        BuildingState BuildingAt(TownState t, int x, int y)
        {
            foreach (BuildingState b in t.Buildings.Values)
            {
                int bx, by, sx, sy;
                Foot(t, b, Tables.Row(b.Row), out bx, out by, out sx, out sy);
                if (x >= bx && y >= by && x < bx + sx && y < by + sy)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>Inside the map, no map obstacle, no road, no building other than `self`.</summary>
        public bool IsFree(TownState t, int x, int y, BuildingState self)
        {
            if (x < 0 || y < 0 || x >= t.W || y >= t.H || t.Road[y * t.W + x] != 0)
            {
                return false;
            }
            if (t.Ground[y * t.W + x] != '0')
            {
                return false;
            }
            BuildingState at = BuildingAt(t, x, y);
            return at == null || at == self;
        }

        /// <summary>The footprint lies on free cells (and, when `open`, inside the open area).</summary>
        public bool Fits(TownState t, BuildingState b, BuildingBaseData row, bool open)
        {
            int x, y, sx, sy;
            Foot(t, b, row, out x, out y, out sx, out sy);
            if (b.Grid < 0 || b.Grid >= t.W * t.H)
            {
                return false;
            }
            for (int j = y; j < y + sy; j++)
            {
                for (int i = x; i < x + sx; i++)
                {
                    if (!IsFree(t, i, j, b) || (open && !IsOpen(t, i, j)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>The cells of a straight segment (same row or column), or null.</summary>
        public List<int> Segment(TownState t, int s, int e)
        {
            int n = t.W * t.H;
            if (s < 0 || e < 0 || s >= n || e >= n || (s % t.W != e % t.W && s / t.W != e / t.W))
            {
                return null;
            }
            int sx = s % t.W, sy = s / t.W, ex = e % t.W, ey = e / t.W;
            int dx = Math.Sign(ex - sx), dy = Math.Sign(ey - sy);
            var cells = new List<int>();
            for (int x = sx, y = sy; ; x += dx, y += dy)
            {
                cells.Add(y * t.W + x);
                if (x == ex && y == ey)
                {
                    break;
                }
            }
            return cells;
        }

        public bool RoadCellOk(TownState t, int cell)
        {
            int x = cell % t.W, y = cell / t.W;
            return t.Road[cell] != 0 || (IsFree(t, x, y, null) && IsOpen(t, x, y));
        }

        /// <summary>The road string of a town: exactly w*h digits, '1' where a road lies.</summary>
        public string RoadString(TownState t)
        {
            return new string(t.Road.Select(r => r != 0 ? '1' : '0').ToArray());
        }

        /// <summary>
        /// Power: the main building is connected; another building is when a cell next to its
        /// footprint is a road joined, road cell by road cell, to a cell next to the main building.
        /// </summary>
        public bool Connected(TownState t, BuildingState b)
        {
            if (b.Uid == 1)
            {
                return true;
            }
            if (t.Main == null || Tables.Row(b.Row).g_Type == (int)EBuildingType.Obstacle)
            {
                return false;
            }
            var seen = new HashSet<int>();
            var todo = new Queue<int>(Around(t, t.Main).Where(c => t.Road[c] != 0));
            foreach (int c in todo)
            {
                seen.Add(c);
            }
            while (todo.Count > 0)
            {
                int c = todo.Dequeue();
                int x = c % t.W, y = c / t.W;
                foreach (int n in new[] { x > 0 ? c - 1 : -1, x < t.W - 1 ? c + 1 : -1, y > 0 ? c - t.W : -1, y < t.H - 1 ? c + t.W : -1 })
                {
                    if (n >= 0 && t.Road[n] != 0 && seen.Add(n))
                    {
                        todo.Enqueue(n);
                    }
                }
            }
            return Around(t, b).Any(seen.Contains);
        }

        IEnumerable<int> Around(TownState t, BuildingState b)
        {
            int x, y, sx, sy;
            Foot(t, b, Tables.Row(b.Row), out x, out y, out sx, out sy);
            for (int j = y - 1; j <= y + sy; j++)
            {
                for (int i = x - 1; i <= x + sx; i++)
                {
                    bool edge = (i == x - 1 || i == x + sx) != (j == y - 1 || j == y + sy);
                    if (edge && i >= 0 && j >= 0 && i < t.W && j < t.H)
                    {
                        yield return j * t.W + i;
                    }
                }
            }
        }

        /// <summary>
        /// Finishes the timers that ran out: a level-up moves to the next row, a build becomes
        /// normal. Returns the finished buildings.
        /// </summary>
        public List<BuildingState> Settle(TownState t, DateTime now)
        {
            var done = new List<BuildingState>();
            foreach (BuildingState b in t.Buildings.Values)
            {
                if (b.State != BuildingState.Normal && b.End <= now)
                {
                    if (b.State == BuildingState.LevelUp && Tables.Row(b.Row + 1) != null)
                    {
                        b.Row++;
                    }
                    b.State = BuildingState.Normal;
                    done.Add(b);
                }
            }
            return done;
        }

        public static int Uptime(BuildingState b, DateTime now)
        {
            return b.State == BuildingState.Normal ? 0 : Math.Max(0, (int)Math.Ceiling((b.End - now).TotalSeconds));
        }
    }
}
