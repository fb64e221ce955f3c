// Stand-in for the game server: auras on buildings (the production boost and the debuffs damage,
// strike and paralysis) and what speeds a building up: the boost and clear-CD cards, or gems for the
// boost (c2sUseSubItemByType), clearing a debuff for dollars (c2sClearDebuff), the live auras of the
// town shown last (c2sGetBuff), and the gem price of finishing a timer (c2sClearCD) from the tiers
// the client shows (cfg_clearcd.json). Prices use the client's own tables and formulas. The GM
// commands "debuff UID TYPE" and "card BUFF N" set up the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJson;

namespace StandInServer
{
    partial class Handlers
    {
        // Aura types (ServerAuraData) and card buff ids (ToolsCardData.nBuff)
        const int AURA_BOOST = 1, AURA_DAMAGE = 3, AURA_STRIKE = 4, AURA_PARALYSIS = 5;
        const int BOOST_CARD = 10111, CD_CARD = 10201, AURA_SECONDS = 600, SAFEHOUSE = 18;

        class Aura
        {
            public int Id, Type, Effect, Scene, Uid;
            public DateTime End;
        }

        readonly Dictionary<int, List<Aura>> m_Auras = new Dictionary<int, List<Aura>>();     // by player
        readonly Dictionary<int, int> m_ShownScene = new Dictionary<int, int>();              // player -> town shown last
        int m_NextAura = 1;
        List<ClearCDData> m_ClearCDs;
        Dictionary<int, BuffData> m_Buffs;
        Dictionary<string, float> m_Consts;

        /// <summary>The aura, card and clear-debuff requests; false for any other request.</summary>
        bool Boosts(Session s, PlayerState p, string name, Dictionary<string, object> req)
        {
            switch (name)
            {
                case "c2sGetBuff":
                    int idx;
                    m_ShownScene.TryGetValue(p.Pid, out idx);
                    s.Send("s2cGetBuff", D("len_buffList", Live(p).Where(a => a.Scene == idx).Select(AuraMsg).ToList()));
                    return true;
                case "c2sUseSubItemByType":
                    UseItem(s, p, I(req, "int_type"), I(req, "int_type2"), I(req, "int_type3"), I(req, "int_Id1"), I(req, "int_Id2"));
                    return true;
                case "c2sClearDebuff":
                    ClearDebuff(s, p, I(req, "int_sceneId"), I(req, "int_buildid"), I(req, "int_buffType"));
                    return true;
            }
            return false;
        }

        List<Aura> Live(PlayerState p)
        {
            List<Aura> lst;
            if (!m_Auras.TryGetValue(p.Pid, out lst))
            {
                m_Auras[p.Pid] = lst = new List<Aura>();
            }
            lst.RemoveAll(a => a.End <= DateTime.Now);
            return lst;
        }

        static Dictionary<string, object> AuraMsg(Aura a)
        {
            return D("int_buffId", a.Id, "int_buffType", a.Type, "int_effect", a.Effect, "int_scope", 0,
                "int_restTime", Math.Max(0, (int)(a.End - DateTime.Now).TotalSeconds), "int_sceneId", a.Scene, "int_buildId", a.Uid);
        }

        void AddAura(Session s, PlayerState p, TownState t, BuildingState b, int type, int effect)
        {
            var a = new Aura { Id = m_NextAura++, Type = type, Effect = effect, Scene = t.Idx, Uid = b.Uid, End = DateTime.Now.AddSeconds(AURA_SECONDS) };
            Live(p).Add(a);
            s.Send("s2cAddBuff", AuraMsg(a));
        }

        // Cards (type 2, type2 3, buff id): the boost card or gems start a boost on an oil field or
        // refinery; the clear-CD card finishes the building's timer.
        void UseItem(Session s, PlayerState p, int type, int type2, int buff, int idx, int uid)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            if (b == null)
            {
                return;
            }
            Dictionary<string, int> card = p.Bag.FirstOrDefault(c => c["type"] == type && c["type2"] == type2 && c.ContainsKey("value") && c["value"] == buff && c["num"] > 0);
            BuildingBaseData row = W.Tables.Row(b.Row);
            if (type == 2 && type2 == 3 && buff == BOOST_CARD && (row.g_Type == 4 || row.g_Type == 5)
                && b.State != BuildingState.Create && !Live(p).Any(a => a.Scene == t.Idx && a.Uid == uid))
            {
                if (card != null ? UseCard(s, p, card) : Pay(s, p, 2, BoostPrice(row)))
                {
                    AddAura(s, p, t, b, AURA_BOOST, 100);
                }
            }
            else if (type == 2 && type2 == 3 && buff == CD_CARD && card != null && World.Uptime(b, DateTime.Now) > 0)
            {
                UseCard(s, p, card);
                b.End = DateTime.Now;
                PushFinished(s, t);
            }
            else
            {
                Tip(s, p, CMD_ILLEGAL);
            }
        }

        bool UseCard(Session s, PlayerState p, Dictionary<string, int> card)
        {
            if (--card["num"] == 0)
            {
                p.Bag.Remove(card);
            }
            s.Send("s2cDelItem", D("int_itemId", card["idx"], "int_num", 1));
            return true;
        }

        // As the client's GetUpProductCost: output per gem, at least one.
        int BoostPrice(BuildingBaseData row)
        {
            var data = (BuildingData)row;
            float cost = row.g_Type == 4 ? Const("speedUpMiningCosts") : Const("accelerateConversionCosts");
            return Math.Max(1, (int)((row.g_Type == 4 ? (int)data.GetExploit() : (int)data.GetTransfer()) / cost));
        }

        // Dollars, as the client's GetBuffConsume: the building's price times the buff row's
        // percentage, less the safehouse's share.
        void ClearDebuff(Session s, PlayerState p, int idx, int uid, int type)
        {
            TownState t = Town(s, p, idx);
            BuildingState b = Building(s, p, t, uid);
            Aura a = b == null ? null : Live(p).FirstOrDefault(x => x.Scene == t.Idx && x.Uid == uid && x.Type == type && type != AURA_BOOST);
            if (a == null)
            {
                if (b != null)
                {
                    Tip(s, p, CMD_ILLEGAL);
                }
                return;
            }
            int[] effects = DebuffEffects(type);
            BuffData buff;
            Buffs().TryGetValue(BuffBase(type) + Array.IndexOf(effects, a.Effect) + 1, out buff);
            float rate = (buff != null ? buff.g_BuffClearPercentage : 0) * (100 - SafeFirm(p)) / 10000f;
            if (Pay(s, p, 1, (long)(W.Tables.Row(b.Row).g_Coin * rate)))
            {
                Live(p).Remove(a);
                s.Send("s2cDelBuff", D("int_buffId", a.Id));
            }
        }

        // The effects (percent) of the three buff rows of a debuff, as GetBuffConsume reads them.
        static int[] DebuffEffects(int type)
        {
            return type == AURA_STRIKE ? new[] { 80, 55, 25 } : new[] { 100, 200, 300 };
        }

        static int BuffBase(int type)
        {
            return type == AURA_STRIKE ? 30100 : type == AURA_DAMAGE ? 30200 : 30300;
        }

        int SafeFirm(PlayerState p)
        {
            TownState city = p.Town(0);
            var house = city == null ? null : city.Buildings.Values.Select(b => W.Tables.Row(b.Row) as BuildingData)
                .FirstOrDefault(r => r != null && r.g_SiteType == SAFEHOUSE);
            return house == null ? 0 : (int)house.GetSafeFirm();
        }

        /// <summary>As the client's GetClearCDPrice: the tier above the minutes left (plus one).</summary>
        int ClearCDPrice(int secondsLeft)
        {
            int times = secondsLeft / 60 + 1;
            ClearCDData tier = ClearCDs().Where(c => times > c.g_ClearCDMin).OrderBy(c => c.g_ClearCDMin).LastOrDefault();
            return tier == null ? 0 : (int)Math.Ceiling((times - tier.g_ClearCDMin) * tier.g_ClearCDGold + tier.g_ClearCDValue);
        }

        // GM: "debuff UID TYPE" puts debuff TYPE (3 damage, 4 strike, 5 paralysis) on building UID of
        // the town shown last; "card BUFF N" gives N cards of buff BUFF (10111 boost, 10201 clear CD).
        string BoostGM(Session s, PlayerState p, string[] args)
        {
            int a1, a2;
            if (args.Length < 3 || !int.TryParse(args[1], out a1) || !int.TryParse(args[2], out a2))
            {
                return "usage: debuff UID TYPE, card BUFF N";
            }
            if (args[0] == "card")
            {
                Dictionary<string, int> card = p.Bag.FirstOrDefault(c => c["type"] == 2 && c["type2"] == 3 && c.ContainsKey("value") && c["value"] == a1);
                if (card == null)
                {
                    card = new Dictionary<string, int> { { "idx", a1 }, { "type", 2 }, { "type2", 3 }, { "num", 0 }, { "restTime", -1 }, { "value", a1 } };
                    p.Bag.Add(card);
                }
                card["num"] += a2;
                s.Send("s2cAddItem", Item(card));
                return "card " + a1 + " x" + card["num"];
            }
            int idx;
            m_ShownScene.TryGetValue(p.Pid, out idx);
            TownState t = p.Town(idx);
            BuildingState b;
            if (t == null || !t.Buildings.TryGetValue(a1, out b) || a2 < AURA_DAMAGE || a2 > AURA_PARALYSIS)
            {
                return "no building " + a1 + " or no debuff " + a2;
            }
            AddAura(s, p, t, b, a2, DebuffEffects(a2)[0]);
            return "debuff " + a2 + " on " + a1;
        }

        // ---- the client's tables ----

        static List<JsonObject> Rows(string dir, string file)
        {
            var obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(Path.Combine(dir, file)));
            return ((JsonArray)obj["data"]).Cast<JsonObject>().ToList();
        }

        List<ClearCDData> ClearCDs()
        {
            if (m_ClearCDs == null)
            {
                m_ClearCDs = Rows(m_Server.DataDir, "cfg_clearcd.json").Select(r => { var c = new ClearCDData(); c.Init(r); return c; }).ToList();
            }
            return m_ClearCDs;
        }

        Dictionary<int, BuffData> Buffs()
        {
            if (m_Buffs == null)
            {
                m_Buffs = Rows(m_Server.DataDir, "cfg_buff.json").Select(r => { var b = new BuffData(); b.Init(r); return b; }).ToDictionary(b => b.g_ID);
            }
            return m_Buffs;
        }

        float Const(string key)
        {
            if (m_Consts == null)
            {
                m_Consts = Rows(m_Server.DataDir, "cfg_serverconst.json").Select(r => { var c = new ServerConstData(); c.Init(r); return c; })
                    .ToDictionary(c => c.g_Key, c => c.g_Value);
            }
            return m_Consts[key];
        }
    }
}
