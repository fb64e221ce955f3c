// Stand-in for the game's login and game server: staff. Each player's employees (a few to start
// with), one per building and the attributes they change (the rates of cfg_buildinginfo.json, by the
// client's BuildingInfoDB formula), the personnel office (one or ten recruits for dollars or gold,
// a free single draw each countdown), the university's merge of three cards of a level into one of
// the next, attribute cards, and borrowing from friends: a request posted to them as a chat line
// (within cfg_serverconst.json's hireTimesPerDay), a friend's answer lending a card for a term,
// dismissal and the return at the end of the term.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SimpleJson;

namespace StandInServer
{
    /// <summary>
    /// An employee. It works in one building at most: one of its owner's, or, while lent, the
    /// borrower's (until End).
    /// </summary>
    class Emp
    {
        // the client's EmployeData states (Borrowed is how a borrower's lists show a lent card)
        public const int Free = 0, Work = 1, Borrowed = 2, Lent = 3;
        static int s_NextId;
        static readonly string[] s_Names = { "李明", "王芳", "张伟", "刘洋", "陈静", "杨帆", "赵磊", "黄丽", "周杰", "吴敏" };

        public int Id, Level, Tech, Admin, Busi, Skill, State, Town = -1, Bid;
        public string Name, Icon;
        public PlayerState Owner, Borrower;
        public DateTime End;

        /// <summary>A new employee: each attribute 10 per level plus up to 29.</summary>
        public static Emp New(PlayerState owner, int level, Random rnd)
        {
            int id = Interlocked.Increment(ref s_NextId);
            return new Emp { Id = id, Owner = owner, Level = level, Name = s_Names[id % s_Names.Length], Icon = "emp_" + (1 + id % 6),
                Tech = 10 * level + rnd.Next(30), Admin = 10 * level + rnd.Next(30), Busi = 10 * level + rnd.Next(30), Skill = rnd.Next(1, 4) };
        }

        /// <summary>A new player's staff: three clerks (enough for a merge), an engineer and an expert.</summary>
        public static List<Emp> Starters(PlayerState owner)
        {
            var rnd = new Random(owner.Pid);
            return new[] { 1, 1, 1, 2, 3 }.Select(lv => New(owner, lv, rnd)).ToList();
        }

        public void Place(int town, int bid, int state)
        {
            State = state;
            Town = town;
            Bid = bid;
        }

        public void Leave()
        {
            Place(-1, 0, Free);
            Borrower = null;
        }

        public int SecondsLeft(DateTime now) { return State == Lent ? Math.Max(0, (int)Math.Ceiling((End - now).TotalSeconds)) : 0; }

        /// <summary>The card as `viewer` sees it (the s2cAllEmployee fields): a borrower sees a lent card as borrowed, with its owner.</summary>
        public Dictionary<string, object> Row(PlayerState viewer, DateTime now)
        {
            bool borrowed = Borrower == viewer && Owner != viewer;
            return new Dictionary<string, object> { { "int_eId", Id }, { "int_level", Level }, { "str_name", Name }, { "str_icon", Icon },
                { "str_owernname", borrowed ? Owner.Name : "" }, { "int_endtime", SecondsLeft(now) }, { "int_workState", borrowed ? Borrowed : State },
                { "int_technique", Tech }, { "int_management", Admin }, { "int_deal", Busi }, { "int_skill", Skill } };
        }
    }

    /// <summary>One player's side of the staff: free draws, the day's borrow count and cool-down, the open borrow request.</summary>
    class StaffBook
    {
        public DateTime SeniorFree, EliteFree, HireCDEnd;
        public int Hires;
        public DateTime HireDay = DateTime.Today;
        public RentRequest Request;
    }

    class RentRequest
    {
        public int Town, Bid, Grade;
        public string Text;
    }

    partial class Handlers
    {
        // s2cRecruitOne/Ten int_succsee, s2cMergeInfo int_state, NetMessage codes
        const int RECRUIT_BROKE = 0, RECRUIT_PAID = 1, RECRUIT_FREE = 2, RECRUIT_FULL = 3;
        const int MERGE_MISMATCH = 0, MERGE_SENIOR = 1, MERGE_BROKE = 2, MERGE_CARD = 3, MERGE_FAILED = 4;
        const int RENT_MAX = 120, RENT_CD = 121, RENT_WORK = 122, RENT_LV = 123, RENT_NONE = 124, RENT_FIRED = 125, RENT_LOSE = 130, RENT_BACK = 131;
        const int MergeBox = 10;    // the client's GEventMessageBoxType.MergeCard, as s2cPayInfo int_pos
        // Prices and times; the office's buttons name the prices.
        public const int MaxStaff = 50, SeniorCost = 1000, EliteCost = 20, TenCost = 9, SeniorCD = 600, EliteCD = 3600,
            MergeCost = 500, RentCD = 300, RentTerm = 1800;

        readonly Dictionary<int, StaffBook> m_StaffBooks = new Dictionary<int, StaffBook>();
        readonly Random m_StaffRnd = new Random();
        Dictionary<int, float[]> m_Rates;           // attribute key -> percent per level, tech, admin, business point
        Dictionary<int, List<int>> m_TypeKeys;      // building kind -> its attribute keys
        int m_HirePerDay;

        /// <summary>The staff requests; false for any other request.</summary>
        bool Staff(Session s, PlayerState p, string name, Dictionary<string, object> req)
        {
            switch (name)
            {
                case "c2sShowAllEmployee":
                    s.Send("s2cAllEmployee", D("len_eLen", Visible(p).Select(e => e.Row(p, DateTime.Now)).ToList()));
                    return true;
                case "c2sEnterEmployee": EnterInfo(s, p); return true;
                case "c2sExitRecruit": return true;
                case "c2sRecruit": Recruit(s, p, I(req, "int_kind")); return true;
                case "c2sMerge": Merge(s, p, I(req, "int_state"), new[] { I(req, "int_emId1"), I(req, "int_emId2"), I(req, "int_emId3") }); return true;
                case "c2sSingleInfo": SingleInfo(s, p, I(req, "int_emId")); return true;
                case "c2sEmReplace": Replace(s, p, I(req, "int_sceneId"), I(req, "int_buildId"), I(req, "int_emId")); return true;
                case "c2sRentEmployee": Rent(s, p, I(req, "int_oil"), I(req, "int_buildid"), I(req, "int_type")); return true;
                case "c2sRentEmployeeRes": Lend(p, I(req, "int_playerid"), I(req, "int_eid"), (string)req["str_chat"]); return true;
                case "c2sFrindFire": Fire(s, p, I(req, "int_oil"), I(req, "int_buildid")); return true;
                case "c2sUseSubItemByType":
                    if (I(req, "int_type") == 2 && I(req, "int_type2") == 4)
                    {
                        AttributeCard(s, p, I(req, "int_type3"), I(req, "int_Id1"));
                        return true;
                    }
                    return false;
            }
            return false;
        }

        StaffBook StaffOf(PlayerState p)
        {
            StaffBook k;
            if (!m_StaffBooks.TryGetValue(p.Pid, out k))
            {
                m_StaffBooks[p.Pid] = k = new StaffBook();
            }
            if (k.HireDay != DateTime.Today)
            {
                k.HireDay = DateTime.Today;
                k.Hires = 0;
            }
            return k;
        }

        int HireCount(PlayerState p) { return StaffOf(p).Hires; }
        int HireCD(PlayerState p) { return Left(StaffOf(p).HireCDEnd, DateTime.Now); }
        static int Left(DateTime end, DateTime now) { return end <= now ? 0 : (int)Math.Ceiling((end - now).TotalSeconds); }

        IEnumerable<Emp> AllEmps() { return W.Players.Values.SelectMany(o => o.Employees); }
        Emp FindEmp(int id) { return AllEmps().FirstOrDefault(e => e.Id == id); }

        /// <summary>A player's own cards and those lent to them.</summary>
        IEnumerable<Emp> Visible(PlayerState p) { return p.Employees.Concat(AllEmps().Where(e => e.Borrower == p && e.Owner != p)).ToList(); }

        Emp Worker(BuildingState b) { return b.Emps.Select(FindEmp).FirstOrDefault(e => e != null); }

        void Push(PlayerState o, string name, Dictionary<string, object> d)
        {
            if (o.Session != null)
            {
                o.Session.Send(name, d);
            }
        }

        void PushTip(PlayerState o, int code, string data)
        {
            Push(o, "s2ctipscode", D("int_playerid", o.Pid, "int_code", code, "str_data", data));
        }

        /// <summary>A card as s2cAddRecruit carries it; town and building (or -1, 0) tell which staff panel to refresh.</summary>
        static Dictionary<string, object> Added(Emp e, PlayerState viewer, int town, int bid)
        {
            Dictionary<string, object> d = e.Row(viewer, DateTime.Now);
            d["int_oil"] = town;
            d["int_bid"] = bid;
            d["int_hole"] = 0;
            return d;
        }

        // ---- a building's worker and attributes ----

        void LoadStaffTables()
        {
            if (m_Rates != null)
            {
                return;
            }
            m_Rates = new Dictionary<int, float[]>();
            m_TypeKeys = new Dictionary<int, List<int>>();
            foreach (JsonObject row in Rows("cfg_buildinginfo.json"))
            {
                int key = Convert.ToInt32(row["int_key"]);
                m_Rates[key] = new[] { "num_lv", "num_tech", "num_admin", "num_busi" }.Select(k => row.ContainsKey(k) ? Convert.ToSingle(row[k]) : 0f).ToArray();
                foreach (object type in (JsonArray)row["len_types"])
                {
                    int t = Convert.ToInt32(type);
                    if (!m_TypeKeys.ContainsKey(t))
                    {
                        m_TypeKeys[t] = new List<int>();
                    }
                    m_TypeKeys[t].Add(key);
                }
            }
            m_HirePerDay = (int)Rows("cfg_serverconst.json").Cast<JsonObject>().Where(r => (string)r["str_key"] == "hireTimesPerDay").Select(r => Convert.ToSingle(r["num_value"])).First();
        }

        IEnumerable<object> Rows(string file)
        {
            return (JsonArray)((JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(Path.Combine(m_Server.DataDir, file))))["data"];
        }

        /// <summary>
        /// The building's attributes with keys from `offset` to `offset + span` (1000 outputs, 2000
        /// consumptions) as {typeKey: key - offset, numKey} rows: the base value, changed by the
        /// worker `e` by 1 + (rates · (level, tech, admin, business)) / 100, truncated.
        /// </summary>
        List<Dictionary<string, object>> Attrs(BuildingState b, Emp e, int offset, string typeKey, string numKey, int span = 1000)
        {
            LoadStaffTables();
            BuildingBaseData row = W.Tables.Row(b.Row);
            List<int> keys;
            if (!m_TypeKeys.TryGetValue(row.g_Type, out keys))
            {
                return new List<Dictionary<string, object>>();
            }
            return keys.Where(k => k >= offset && k < offset + span).Select(k =>
            {
                int value = BaseValue(b, row, k);
                if (e != null)
                {
                    float[] r = m_Rates[k];
                    value = (int)((1f + (r[0] * e.Level + r[1] * e.Tech + r[2] * e.Admin + r[3] * e.Busi) / 100f) * value);
                }
                return D(typeKey, k - offset, numKey, value);
            }).ToList();
        }

        // Oil (1001) is the oil field's exploit rate; any other output 100, a consumption 5, per level.
        int BaseValue(BuildingState b, BuildingBaseData row, int key)
        {
            var data = row as BuildingData;
            if (key == 1001 && data != null && data.g_Exploit > 0)
            {
                return data.g_Exploit;
            }
            return (key >= 2000 ? 5 : 100) * W.Level(b);
        }

        // ---- the personnel office ----

        void EnterInfo(Session s, PlayerState p)
        {
            StaffBook k = StaffOf(p);
            DateTime now = DateTime.Now;
            int senior = Left(k.SeniorFree, now), elite = Left(k.EliteFree, now);
            s.Send("s2cEnterInfo", D("int_dollarTag", senior == 0 ? 1 : 0, "int_dollarCd", senior, "int_goldTag", elite == 0 ? 1 : 0, "int_goldCd", elite));
        }

        /// <summary>
        /// Kinds 1/2: one or ten senior recruits for dollars, 3/4 elite ones for gold; a single
        /// draw is free when its countdown has run out (then it restarts).
        /// </summary>
        void Recruit(Session s, PlayerState p, int kind)
        {
            if (kind < 1 || kind > 4)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            StaffBook k = StaffOf(p);
            DateTime now = DateTime.Now;
            bool elite = kind >= 3, ten = kind % 2 == 0;
            int count = ten ? 10 : 1, cost = (elite ? EliteCost : SeniorCost) * (ten ? TenCost : 1);
            bool free = !ten && (elite ? k.EliteFree : k.SeniorFree) <= now;
            var cards = new List<Emp>();
            int result;
            if (p.Employees.Count + count > MaxStaff)
            {
                result = RECRUIT_FULL;
            }
            else if (!free && (elite ? p.Gold : p.Usd) < cost)
            {
                result = RECRUIT_BROKE;
            }
            else
            {
                if (free && elite)
                {
                    k.EliteFree = now.AddSeconds(EliteCD);
                }
                else if (free)
                {
                    k.SeniorFree = now.AddSeconds(SeniorCD);
                }
                else
                {
                    AddMoney(s, p, elite ? "gold" : "usd", -cost);
                }
                for (int i = 0; i < count; i++)
                {
                    int r = m_StaffRnd.Next(100);
                    cards.Add(Emp.New(p, elite ? (r < 50 ? 2 : r < 85 ? 3 : 4) : (r < 60 ? 1 : r < 90 ? 2 : 3), m_StaffRnd));
                }
                p.Employees.AddRange(cards);
                result = free ? RECRUIT_FREE : RECRUIT_PAID;
            }
            Dictionary<string, object> d = D("int_succsee", result, "int_type", kind, "len_eLen", cards.Select(Card).ToList());
            if (!ten)
            {
                d["int_countDown"] = Left(elite ? k.EliteFree : k.SeniorFree, now);
            }
            s.Send(ten ? "s2cRecruitTen" : "s2cRecruitOne", d);
        }

        static Dictionary<string, object> Card(Emp e)
        {
            return D("int_eId", e.Id, "int_level", e.Level, "str_name", e.Name, "str_icon", e.Icon, "int_technique", e.Tech, "int_management", e.Admin, "int_deal", e.Busi);
        }

        static Dictionary<string, object> MergeReply(int state, Emp e)
        {
            Dictionary<string, object> d = e != null ? Card(e) : Card(new Emp { Name = "", Icon = "" });
            d["int_state"] = state;
            return d;
        }

        // ---- the university and attribute cards ----

        /// <summary>
        /// Three free own cards of one level below 5: state 0 quotes the dollar cost (the cost box),
        /// state 1 pays it and gives one new card of the next level for the three.
        /// </summary>
        void Merge(Session s, PlayerState p, int state, int[] ids)
        {
            List<Emp> cards = ids.Select(id => p.Employees.FirstOrDefault(e => e.Id == id)).ToList();
            if (ids.Distinct().Count() != 3 || cards.Any(e => e == null || e.State != Emp.Free) || cards.Select(e => e.Level).Distinct().Count() != 1 || cards[0].Level >= 5)
            {
                s.Send("s2cMergeInfo", MergeReply(MERGE_MISMATCH, null));
                return;
            }
            int cost = MergeCost * cards[0].Level;
            if (state == 0)
            {
                s.Send("s2cPayInfo", D("int_pos", MergeBox, "int_kind", 0, "int_money", cost));
                return;
            }
            if (p.Usd < cost)
            {
                s.Send("s2cMergeInfo", MergeReply(MERGE_BROKE, null));
                return;
            }
            AddMoney(s, p, "usd", -cost);
            cards.ForEach(e => p.Employees.Remove(e));
            Emp made = Emp.New(p, cards[0].Level + 1, m_StaffRnd);
            p.Employees.Add(made);
            s.Send("s2cMergeInfo", MergeReply(MERGE_SENIOR, made));
        }

        /// <summary>An attribute card (bag type 2/4 of the card's level) gives a free card 10 more of each attribute.</summary>
        void AttributeCard(Session s, PlayerState p, int level, int eid)
        {
            Emp e = p.Employees.FirstOrDefault(x => x.Id == eid && x.State == Emp.Free && x.Level == level);
            Dictionary<string, int> card = p.Bag.FirstOrDefault(i => i["type"] == 2 && i["type2"] == 4 && i["num"] > 0 && i.ContainsKey("quality") && i["quality"] == level);
            if (e == null || card == null)
            {
                s.Send("s2cMergeInfo", MergeReply(MERGE_FAILED, null));
                return;
            }
            if (--card["num"] == 0)
            {
                p.Bag.Remove(card);
            }
            s.Send("s2cDelItem", D("int_itemId", card["idx"], "int_num", 1));
            e.Tech += 10;
            e.Admin += 10;
            e.Busi += 10;
            s.Send("s2cMergeInfo", MergeReply(MERGE_CARD, e));
        }

        /// <summary>Where a card works (town and building, 0 and 0 when free) and its attribute sum.</summary>
        void SingleInfo(Session s, PlayerState p, int id)
        {
            Emp e = Visible(p).FirstOrDefault(x => x.Id == id);
            bool working = e != null && e.Bid > 0;
            s.Send("s2cSingleInfo", D("int_sceneId", working ? e.Town : 0, "int_buildId", working ? e.Bid : 0, "int_ability", e == null ? 0 : e.Tech + e.Admin + e.Busi));
        }

        // ---- placing staff ----

        /// <summary>
        /// Puts a free own card in a building that takes staff (emId 0 empties it); the card there
        /// before becomes free. A borrowed card is only dismissed (c2sFrindFire).
        /// </summary>
        void Replace(Session s, PlayerState p, int idx, int bid, int emId)
        {
            BuildingState b = Building(s, p, Town(s, p, idx), bid);
            if (b == null)
            {
                return;
            }
            var data = W.Tables.Row(b.Row) as BuildingData;
            Emp cur = Worker(b);
            Emp next = p.Employees.FirstOrDefault(e => e.Id == emId);
            int oldId = cur == null ? 0 : cur.Id;
            if (data == null || data.g_MaxStaff <= 0 || (cur != null && cur.Owner != p) || (emId == 0 ? cur == null : next == null || next.State != Emp.Free))
            {
                s.Send("s2cEmReplace", D("int_state", 0, "int_emId", emId, "int_oldId", oldId));
                return;
            }
            if (cur != null)
            {
                cur.Leave();
            }
            b.Emps.Clear();
            if (next != null)
            {
                next.Place(idx, bid, Emp.Work);
                b.Emps.Add(next.Id);
            }
            s.Send("s2cEmReplace", D("int_state", 1, "int_emId", emId, "int_oldId", oldId));
            s.Send("s2cbuildAttrChange", D("int_oid", idx, "int_bid", bid, "str_attr", "employeeId", "int_val", emId));
        }

        // ---- borrowing from friends ----

        /// <summary>
        /// A request for a card of `grade` in building `bid`: counted against the day's limit,
        /// starts the cool-down, and goes to every friend as a chat line of that type.
        /// </summary>
        void Rent(Session s, PlayerState p, int idx, int bid, int grade)
        {
            BuildingState b = Building(s, p, Town(s, p, idx), bid);
            if (b == null)
            {
                return;
            }
            LoadStaffTables();
            StaffBook k = StaffOf(p);
            BuildingBaseData row = W.Tables.Row(b.Row);
            var data = row as BuildingData;
            Emp cur = Worker(b);
            if (k.Hires >= m_HirePerDay)
            {
                Tip(s, p, RENT_MAX);
            }
            else if (k.HireCDEnd > DateTime.Now)
            {
                Tip(s, p, RENT_CD);
            }
            else if (data == null || data.g_MaxStaff <= 0 || grade < 1 || grade > 5 || (cur != null && cur.Owner != p))
            {
                Tip(s, p, CMD_ILLEGAL);
            }
            else
            {
                k.Hires++;
                k.HireCDEnd = DateTime.Now.AddSeconds(RentCD);
                string text = string.Format("请租给我{0}级{1}一个{2}品质的雇员，谢谢", W.Level(b), row.g_Name, Employee.Instance().Level[grade]);
                k.Request = new RentRequest { Town = idx, Bid = bid, Grade = grade, Text = text };
                s.Send("s2cplayerattr", D("str_attrname", "RentEmployeeCount", "lon_val", (long)k.Hires, "str_arg", ""));
                s.Send("s2cplayerattr", D("str_attrname", "RentEmployeeCD", "lon_val", (long)RentCD, "str_arg", ""));
                foreach (int friend in p.Friends.ToList())
                {
                    m_Friends.Chat(p, friend, grade, text);
                }
            }
        }

        /// <summary>
        /// A friend's answer to the borrower's open request (the same chat text): a free card of
        /// the asked grade goes to work in the requested building for the term.
        /// </summary>
        void Lend(PlayerState p, int borrowerId, int eid, string chat)
        {
            PlayerState o;
            RentRequest r = W.Players.TryGetValue(borrowerId, out o) ? StaffOf(o).Request : null;
            TownState t = r == null ? null : o.Town(r.Town);
            BuildingState b = null;
            Emp e = p.Employees.FirstOrDefault(x => x.Id == eid);
            if (r == null || r.Text != chat || !p.Friends.Contains(o.Pid) || t == null || !t.Buildings.TryGetValue(r.Bid, out b) || (Worker(b) != null && Worker(b).Owner != o))
            {
                PushTip(p, RENT_LOSE, "");
                return;
            }
            if (e == null || e.State != Emp.Free || e.Level != r.Grade)
            {
                PushTip(p, e == null ? RENT_NONE : e.State != Emp.Free ? RENT_WORK : RENT_LV, "");
                return;
            }
            StaffOf(o).Request = null;
            Emp cur = Worker(b);
            b.Emps.Clear();
            if (cur != null)
            {
                cur.Leave();
                Push(o, "s2cAddRecruit", Added(cur, o, -1, 0));
            }
            e.Place(r.Town, r.Bid, Emp.Lent);
            e.Borrower = o;
            e.End = DateTime.Now.AddSeconds(RentTerm);
            b.Emps.Add(e.Id);
            Push(p, "s2cAddRecruit", Added(e, p, -1, 0));
            Push(o, "s2cAddRecruit", Added(e, o, r.Town, r.Bid));
            Push(o, "s2cbuildAttrChange", D("int_oid", r.Town, "int_bid", r.Bid, "str_attr", "employeeId", "int_val", e.Id));
        }

        /// <summary>
        /// GM: "askrent GRADE" has the first friend ask this player (in chat) for a card of GRADE for
        /// the friend's main building; "lend" has the first friend holding a free card of the asked
        /// grade answer this player's open request.
        /// </summary>
        string StaffGM(PlayerState p, string[] args)
        {
            List<PlayerState> friends = p.Friends.Select(id => W.Players[id]).OrderBy(o => o.Pid).ToList();
            int grade;
            if (args[0] == "askrent" && args.Length > 1 && int.TryParse(args[1], out grade) && friends.Count > 0)
            {
                PlayerState f = friends[0];
                string text = string.Format("请租给我{0}级{1}一个{2}品质的雇员，谢谢", W.Level(f.Town(0).Main), W.Tables.Row(f.Town(0).Main.Row).g_Name, Employee.Instance().Level[grade]);
                StaffOf(f).Request = new RentRequest { Town = 0, Bid = 1, Grade = grade, Text = text };
                m_Friends.Chat(f, p.Pid, grade, text);
                return f.Name + " asks for grade " + grade;
            }
            RentRequest r = StaffOf(p).Request;
            PlayerState lender = r == null ? null : friends.FirstOrDefault(o => o.Employees.Any(e => e.State == Emp.Free && e.Level == r.Grade));
            if (args[0] == "lend" && lender != null)
            {
                Lend(lender, p.Pid, lender.Employees.First(e => e.State == Emp.Free && e.Level == r.Grade).Id, r.Text);
                return lender.Name + " lends a grade " + r.Grade + " card";
            }
            return "usage: askrent GRADE (a friend asks you), lend (a friend answers your request)";
        }

        /// <summary>The borrower dismisses the borrowed card working in `bid`: it goes back to its owner.</summary>
        void Fire(Session s, PlayerState p, int idx, int bid)
        {
            BuildingState b = Building(s, p, Town(s, p, idx), bid);
            Emp e = b == null ? null : Worker(b);
            if (e == null || e.Borrower != p || e.Owner == p)
            {
                if (b != null)
                {
                    Tip(s, p, CMD_ILLEGAL);
                }
                return;
            }
            GiveBack(e, b);
            Tip(s, p, RENT_FIRED);
        }

        /// <summary>A lent card goes home: off the borrower's building and lists (the staff panel redraws), free at its owner's.</summary>
        void GiveBack(Emp e, BuildingState b)
        {
            PlayerState borrower = e.Borrower;
            int town = e.Town, bid = e.Bid;
            b.Emps.Remove(e.Id);
            e.Leave();
            Push(borrower, "s2cDelRecruit", D("int_eId", e.Id));
            Push(borrower, "s2cbuildAttrChange", D("int_oid", town, "int_bid", bid, "str_attr", "employeeId", "int_val", 0));
            if (borrower.Session != null)
            {
                BuildingInfo(borrower.Session, borrower, borrower.Pid, town, bid);
            }
            Push(e.Owner, "s2cAddRecruit", Added(e, e.Owner, -1, 0));
            PushTip(e.Owner, RENT_BACK, e.Name);
        }

        /// <summary>Once a second: lent cards whose term is over go home.</summary>
        public void StaffTick(DateTime now)
        {
            foreach (Emp e in AllEmps().Where(x => x.State == Emp.Lent && x.End <= now).ToList())
            {
                TownState t = e.Borrower.Town(e.Town);
                BuildingState b;
                if (t != null && t.Buildings.TryGetValue(e.Bid, out b))
                {
                    GiveBack(e, b);
                }
                else
                {
                    e.Leave();
                }
            }
        }
    }
}
