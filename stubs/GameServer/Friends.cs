// Stand-in for the game's login and game server: friends. Search by id, requests and their answers
// (c2sAddFriendRes type 1 accepts, 0 refuses, as the client sends them), the friend list in pages of
// five with the daily coin gifts (limits from cfg_serverconst.json, the table the client checks),
// chat between friends with unread counts, delete, the chat rent-request check, and the hint bits
// behind the client's red points (pushed as s2cplayerattr "hint").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJson;

namespace StandInServer
{
    /// <summary>One player's side of the friends: requests, gifts, unread chat, hint bits.</summary>
    class FriendBook
    {
        public List<int> Applies = new List<int>();         // players asking to be friends, oldest first
        public HashSet<int> GivenTo = new HashSet<int>();    // friends given a coin today
        public Dictionary<int, bool> Gifts = new Dictionary<int, bool>();  // giver -> waiting (true) or collected today (false)
        public Dictionary<int, int> Unread = new Dictionary<int, int>();   // friend -> lines not loaded yet
        public int Hint, Drawn;
        public DateTime Day = DateTime.Today;

        /// <summary>A new day: the day's gifts and collections are counted afresh.</summary>
        public void Roll()
        {
            if (Day != DateTime.Today)
            {
                Day = DateTime.Today;
                GivenTo.Clear();
                Drawn = 0;
                foreach (int giver in Gifts.Where(g => !g.Value).Select(g => g.Key).ToList())
                {
                    Gifts.Remove(giver);
                }
            }
        }
    }

    class ChatLine
    {
        public int From, Type;
        public string Text;
    }

    class Friends
    {
        // NetMessage codes and hint bits (the client's HintType)
        const int CMD_ILLEGAL = 107, FRIEND_EXIST = 115, FRIEND_NO_FRIEND = 116, FRIEND_MAX_GIVE = 118, FRIEND_MAX_BEGIVE = 119,
            FRIEND_GIVE_EXIST = 126, FRIEND_ADD_SUCCESS = 127, FRIEND_DEL_SUCCESS = 128, FRIEND_APPLY_SUCCESS = 129,
            FRIEND_RENT_LOSE = 130, FRIEND_RENT_OK = 132;
        const int HINT_APPLY = 1, HINT_CHAT = 2, PAGE = 5, HISTORY = 50;

        readonly Server m_Server;
        readonly int m_GiveLimit, m_DrawLimit;
        readonly Dictionary<int, FriendBook> m_Books = new Dictionary<int, FriendBook>();
        readonly Dictionary<long, List<ChatLine>> m_Chats = new Dictionary<long, List<ChatLine>>();
        World W { get { return m_Server.World; } }

        public Friends(Server server)
        {
            m_Server = server;
            var limits = new Dictionary<string, float>();
            string path = Path.Combine(server.DataDir, "cfg_serverconst.json");
            foreach (JsonObject row in (JsonArray)((JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(path)))["data"])
            {
                var c = new ServerConstData();
                c.Init(row);
                limits[c.g_Key] = c.g_Value;
            }
            m_GiveLimit = (int)limits["giveFriendsCoinsTimes"];
            m_DrawLimit = (int)limits["recieveFriendCoinsTimes"];
        }

        public FriendBook Book(PlayerState p)
        {
            FriendBook b;
            if (!m_Books.TryGetValue(p.Pid, out b))
            {
                m_Books[p.Pid] = b = new FriendBook();
            }
            b.Roll();
            return b;
        }

        /// <summary>Answers a friend request; false when `name` is not one.</summary>
        public bool Handle(Session s, PlayerState p, string name, Dictionary<string, object> req)
        {
            switch (name)
            {
                case "c2sFindFriend": Find(s, Id(req, "int_id")); break;
                case "c2sAddFriend": Apply(s, p, Id(req, "int_id")); break;
                case "c2sGetFriendApply": s.Send("s2cFriendApply", D("len_len", Book(p).Applies.Select(Other).Where(o => o != null).Select(Row).ToList())); break;
                case "c2sAddFriendRes": Answer(s, p, Id(req, "int_id"), (int)req["int_type"]); break;
                case "c2sGetFriend": Page(s, p, (int)req["int_index"]); break;
                case "c2sGiveFriend": Give(s, p, Id(req, "int_id")); break;
                case "c2sDrawFriendGive": Draw(s, p, Id(req, "int_id")); break;
                case "c2sdelFriend": Delete(s, p, Id(req, "int_id")); break;
                case "c2sFriendChat": Chat(p, Id(req, "int_id"), (int)req["int_type"], (string)req["str_chat"]); break;
                case "c2sLoadChat": LoadChat(s, p, Id(req, "int_id")); break;
                case "c2sFindFriendChat": RentCheck(s, p, Id(req, "int_playerid"), (string)req["str_chat"]); break;
                case "c2sdelHint": SetHint(p, Book(p).Hint & ~(int)req["int_hintkey"]); break;
                default: return false;
            }
            return true;
        }

        static int Id(Dictionary<string, object> req, string key) { return (int)req[key]; }

        static Dictionary<string, object> D(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2)
            {
                d[(string)kv[i]] = kv[i + 1];
            }
            return d;
        }

        PlayerState Other(int pid)
        {
            PlayerState o;
            return W.Players.TryGetValue(pid, out o) ? o : null;
        }

        void Tip(Session s, PlayerState p, int code, string data = "")
        {
            if (s != null)
            {
                s.Send("s2ctipscode", D("int_playerid", p.Pid, "int_code", code, "str_data", data));
            }
        }

        void SetHint(PlayerState p, int hint)
        {
            FriendBook b = Book(p);
            if (b.Hint != hint)
            {
                b.Hint = hint;
                if (p.Session != null)
                {
                    p.Session.Send("s2cplayerattr", D("str_attrname", "hint", "lon_val", (long)hint, "str_arg", ""));
                }
            }
        }

        // The request bit follows the request list.
        void ApplyHint(PlayerState p)
        {
            int hint = Book(p).Hint;
            SetHint(p, Book(p).Applies.Count > 0 ? hint | HINT_APPLY : hint & ~HINT_APPLY);
        }

        /// <summary>The levels of a player's oil fields (towns after the city), each with the city's level.</summary>
        List<Dictionary<string, object>> Oil(PlayerState o)
        {
            int baseLv = W.Level(o.Town(0) == null ? null : o.Town(0).Main);
            return o.Towns.Where(t => t.Idx > 0).Select(t => D("int_lv", W.Level(t.Main), "int_baseLevel", baseLv)).ToList();
        }

        Dictionary<string, object> Row(PlayerState o)
        {
            return D("str_name", o.Name, "int_id", o.Pid, "int_vip", o.Vip, "str_image", o.Image, "len_oil", Oil(o));
        }

        void Find(Session s, int id)
        {
            PlayerState o = Other(id);
            s.Send("s2cFindFriend", o != null ? Row(o) : D("str_name", "", "int_id", 0, "int_vip", 0, "str_image", "", "len_oil", new object[0]));
        }

        void Apply(Session s, PlayerState p, int id)
        {
            PlayerState o = Other(id);
            if (o == null || o == p)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            if (p.Friends.Contains(id))
            {
                Tip(s, p, FRIEND_EXIST);
                return;
            }
            if (!Book(o).Applies.Contains(p.Pid))
            {
                Book(o).Applies.Add(p.Pid);
            }
            ApplyHint(o);
            Tip(s, p, FRIEND_APPLY_SUCCESS);
        }

        void Answer(Session s, PlayerState p, int id, int type)
        {
            PlayerState o = Other(id);
            if (!Book(p).Applies.Remove(id) || o == null)
            {
                Tip(s, p, CMD_ILLEGAL);
                return;
            }
            Book(o).Applies.Remove(p.Pid);
            if (type == 1)
            {
                p.Friends.Add(id);
                o.Friends.Add(p.Pid);
                Tip(o.Session, o, FRIEND_ADD_SUCCESS, p.Name);
            }
            ApplyHint(p);
            ApplyHint(o);
        }

        /// <summary>Page `index` (from 1) of the friends, online first then by id.</summary>
        void Page(Session s, PlayerState p, int index)
        {
            FriendBook b = Book(p);
            List<PlayerState> all = p.Friends.Select(Other).Where(o => o != null).OrderByDescending(o => o.Session != null).ThenBy(o => o.Pid).ToList();
            var rows = all.Skip(Math.Max(0, index - 1) * PAGE).Take(PAGE).Select(o =>
            {
                Dictionary<string, object> r = Row(o);
                bool waiting;
                int unread;
                b.Unread.TryGetValue(o.Pid, out unread);
                r["int_state"] = o.Session != null ? 1 : 0;
                r["int_give"] = b.GivenTo.Contains(o.Pid) ? 1 : 0;
                r["int_begive"] = b.Gifts.TryGetValue(o.Pid, out waiting) && waiting ? 1 : 0;
                r["int_msgnum"] = unread;
                return r;
            }).ToList();
            s.Send("s2cFriendinfo", D("int_count", all.Count, "int_num", index, "len_len", rows));
        }

        void Give(Session s, PlayerState p, int id)
        {
            FriendBook b = Book(p);
            PlayerState o = Other(id);
            if (o == null || !p.Friends.Contains(id))
            {
                Tip(s, p, FRIEND_NO_FRIEND);
            }
            else if (b.GivenTo.Contains(id))
            {
                Tip(s, p, FRIEND_GIVE_EXIST);
            }
            else if (b.GivenTo.Count >= m_GiveLimit)
            {
                Tip(s, p, FRIEND_MAX_GIVE);
            }
            else
            {
                b.GivenTo.Add(id);
                Book(o).Gifts[p.Pid] = true;
                s.Send("s2cplayerattr", D("str_attrname", "GiveFriend", "lon_val", (long)b.GivenTo.Count, "str_arg", ""));
            }
        }

        void Draw(Session s, PlayerState p, int id)
        {
            FriendBook b = Book(p);
            bool waiting;
            if (!b.Gifts.TryGetValue(id, out waiting) || !waiting)
            {
                Tip(s, p, CMD_ILLEGAL);
            }
            else if (b.Drawn >= m_DrawLimit)
            {
                Tip(s, p, FRIEND_MAX_BEGIVE);
            }
            else
            {
                b.Gifts[id] = false;
                b.Drawn++;
                s.Send("s2cplayerattr", D("str_attrname", "DrawGiveFriend", "lon_val", (long)b.Drawn, "str_arg", ""));
            }
        }

        void Delete(Session s, PlayerState p, int id)
        {
            PlayerState o = Other(id);
            if (o == null || !p.Friends.Remove(id))
            {
                Tip(s, p, FRIEND_NO_FRIEND);
                return;
            }
            o.Friends.Remove(p.Pid);
            foreach (var pair in new[] { Tuple.Create(p, o), Tuple.Create(o, p) })
            {
                FriendBook b = Book(pair.Item1);
                b.Gifts.Remove(pair.Item2.Pid);
                b.Unread.Remove(pair.Item2.Pid);
            }
            m_Chats.Remove(Key(p.Pid, id));
            Tip(s, p, FRIEND_DEL_SUCCESS);
        }

        static long Key(int a, int b) { return ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b); }

        List<ChatLine> Lines(int a, int b)
        {
            List<ChatLine> lines;
            if (!m_Chats.TryGetValue(Key(a, b), out lines))
            {
                m_Chats[Key(a, b)] = lines = new List<ChatLine>();
            }
            return lines;
        }

        /// <summary>
        /// A line to a friend (type above 0: a request to borrow staff of that grade, as the staff
        /// requests post them): kept in the pair's history, sent to both ends, unread on the other's.
        /// </summary>
        public void Chat(PlayerState p, int id, int type, string text)
        {
            PlayerState o = Other(id);
            if (o == null || !p.Friends.Contains(id))
            {
                Tip(p.Session, p, FRIEND_NO_FRIEND);
                return;
            }
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            List<ChatLine> lines = Lines(p.Pid, id);
            lines.Add(new ChatLine { From = p.Pid, Type = type, Text = text });
            if (lines.Count > HISTORY)
            {
                lines.RemoveAt(0);
            }
            FriendBook b = Book(o);
            int unread;
            b.Unread.TryGetValue(p.Pid, out unread);
            b.Unread[p.Pid] = unread + 1;
            Dictionary<string, object> msg = D("int_id", p.Pid, "int_type", type, "str_chat", text);
            if (p.Session != null)
            {
                p.Session.Send("s2cNewFriendChat", msg);
            }
            if (o.Session != null)
            {
                o.Session.Send("s2cNewFriendChat", msg);
            }
            SetHint(o, b.Hint | HINT_CHAT);
        }

        // The history with a friend; its lines count as read, and with nothing unread the chat bit goes.
        void LoadChat(Session s, PlayerState p, int id)
        {
            FriendBook b = Book(p);
            b.Unread.Remove(id);
            if (b.Unread.Values.All(n => n == 0))
            {
                SetHint(p, b.Hint & ~HINT_CHAT);
            }
            List<ChatLine> lines = p.Friends.Contains(id) ? Lines(p.Pid, id) : new List<ChatLine>();
            s.Send("s2cFriendChatinfo", D("int_id", id, "len_len", lines.Select(l => D("int_id", l.From, "int_type", l.Type, "str_chat", l.Text)).ToList()));
        }

        // A friend's request to borrow staff, answered from the chat: it must still be in the history.
        void RentCheck(Session s, PlayerState p, int id, string text)
        {
            if (!p.Friends.Contains(id))
            {
                Tip(s, p, FRIEND_NO_FRIEND);
                return;
            }
            bool asked = Lines(p.Pid, id).Any(l => l.From == id && l.Type > 0 && l.Text == text);
            Tip(s, p, asked ? FRIEND_RENT_OK : FRIEND_RENT_LOSE);
        }
    }
}
