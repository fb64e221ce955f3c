// Stand-in for the game server's oil exchange and futures market: one price for everyone that
// moves once a period (or when a player pays to move it), its last ten values, and per player the
// oil fields' sale cool-downs, the sale quoted in the cost box and the running futures contracts.
// Sales and futures are computed from the player's oil, gold and dollars.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    class Market
    {
        public const int Period = 60, HistoryLength = 10, RefreshCost = 10, DealCD = 30, PerLevel = 100, FuturesSeconds = 60;
        public int Price = 100;
        public DateTime NextUpdate;
        public readonly List<KeyValuePair<int, DateTime>> History = new List<KeyValuePair<int, DateTime>>();
        public readonly Dictionary<int, Trader> Traders = new Dictionary<int, Trader>();
        readonly Random m_Rnd = new Random();
        int m_NextFutures = 1;

        public Market()
        {
            // The chart starts full: the price walked back through the periods before the start.
            DateTime now = DateTime.Now;
            for (int i = HistoryLength - 1; i >= 0; i--)
            {
                Move(now.AddSeconds(-Period * i));
            }
        }

        /// <summary>A new price (a step of at most 10 within 50..150), kept in the history; the next update a period later.</summary>
        public void Move(DateTime now)
        {
            Price = Math.Max(50, Math.Min(150, Price + m_Rnd.Next(-10, 11)));
            History.Add(new KeyValuePair<int, DateTime>(Price, now));
            if (History.Count > HistoryLength)
            {
                History.RemoveAt(0);
            }
            NextUpdate = now.AddSeconds(Period);
        }

        public int SecondsLeft(DateTime now) { return Math.Max(0, (int)Math.Ceiling((NextUpdate - now).TotalSeconds)); }

        public Trader Of(PlayerState p)
        {
            Trader t;
            if (!Traders.TryGetValue(p.Pid, out t))
            {
                t = Traders[p.Pid] = new Trader();
            }
            return t;
        }

        public int NewFuturesId() { return m_NextFutures++; }
    }

    class Trader
    {
        public bool InExchange, InFutures, Refreshed;
        public readonly Dictionary<int, DateTime> CDEnd = new Dictionary<int, DateTime>();     // oil field -> sale cool-down end
        public int QuoteOil = -1, QuoteCount, QuotePrice;                                     // the sale shown in the cost box
        public readonly List<Futures> Futures = new List<Futures>();

        public int CDLeft(int oil, DateTime now)
        {
            DateTime end;
            return CDEnd.TryGetValue(oil, out end) ? Math.Max(0, (int)Math.Ceiling((end - now).TotalSeconds)) : 0;
        }
    }

    /// <summary>A futures contract: Count oil of one oil field sold at Price, delivered evenly until End.</summary>
    class Futures
    {
        public int Id, Oil, Price, Count;
        public DateTime Start, End;

        public int Done(DateTime now)
        {
            double part = (now - Start).TotalSeconds / (End - Start).TotalSeconds;
            return (int)(Count * Math.Max(0, Math.Min(1, part)));
        }
    }

    partial class Handlers
    {
        // Sale results (s2cEarning int_success)
        const int DEAL_OK = 1, DEAL_GOLD = 2, DEAL_OIL = 3, DEAL_CD = 4, DEAL_PRICE = 5;

        readonly Market m_Market = new Market();

        /// <summary>The exchange and futures requests; false for any other request.</summary>
        bool Exchange(Session s, PlayerState p, string name, Dictionary<string, object> req)
        {
            string[] names = { "c2sGetInfo", "c2sExitDeal", "c2sGetHistoryPrice", "c2sPay2GetPrice", "c2sDeal", "c2sEnterFuCardDeal", "c2sExitFuCardDeal" };
            if (!names.Contains(name))
            {
                return false;
            }
            Trader t = m_Market.Of(p);
            DateTime now = DateTime.Now;
            switch (name)
            {
                case "c2sGetInfo":
                    t.InExchange = true;
                    s.Send("s2cMyInfo", D("int_nowPrice", m_Market.Price, "int_updateTime", m_Market.SecondsLeft(now), "int_priceState", t.Refreshed ? 1 : 0,
                        "int_fuCardState", t.Futures.Count > 0 ? 1 : 0, "len_oilInfo", OilFields(p).Select(o => D("int_oilId", o.Idx,
                            "int_CDTimeGap", t.CDLeft(o.Idx, now), "int_maxDealCount", MaxDeal(t, o), "int_oilCount", (int)p.Oil)).ToList()));
                    return true;
                case "c2sExitDeal":
                    t.InExchange = false;
                    return true;
                case "c2sGetHistoryPrice":
                    s.Send("s2cHistoryPriceInfo", D("len_list", m_Market.History.Select(h => D("int_price", h.Key,
                        "int_updateInfo", (int)(h.Value.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds)).ToList()));
                    return true;
                case "c2sPay2GetPrice":
                    PayToRefresh(s, p, t, I(req, "int_state"), now);
                    return true;
                case "c2sDeal":
                    Deal(s, p, t, I(req, "int_state"), I(req, "int_oilId"), I(req, "int_dealCount"), now);
                    return true;
                case "c2sEnterFuCardDeal":
                    t.InFutures = true;
                    s.Send("s2cEnterFuCardDeal", D("int_nowPrice", m_Market.Price, "int_dealCount", t.Futures.Sum(f => f.Done(now)),
                        "int_allCount", t.Futures.Sum(f => f.Count), "len_fuList", t.Futures.Select(f => D("int_id", f.Id,
                            "int_time", Math.Max(0, (int)Math.Ceiling((f.End - now).TotalSeconds)), "int_price", f.Price, "int_count", f.Count)).ToList()));
                    return true;
                default:
                    t.InFutures = false;        // c2sExitFuCardDeal
                    return true;
            }
        }

        /// <summary>The player's oil fields (scenes after the city), one exchange row each.</summary>
        static IEnumerable<TownState> OilFields(PlayerState p) { return p.Towns.Where(x => x.Idx > 0); }

        /// <summary>Most oil per sale: 100 per level of the field's main building; none while a futures contract runs there.</summary>
        int MaxDeal(Trader t, TownState oil)
        {
            return t.Futures.Any(f => f.Oil == oil.Idx) ? 0 : Market.PerLevel * W.Level(oil.Main);
        }

        // State 0 quotes the cost (s2cPayInfo pos 1, gold); state 1 pays and moves the price now.
        void PayToRefresh(Session s, PlayerState p, Trader t, int state, DateTime now)
        {
            if (t.Refreshed)
            {
                Tip(s, p, CMD_ILLEGAL);     // one paid refresh per period
                return;
            }
            if (state == 0)
            {
                s.Send("s2cPayInfo", D("int_pos", 1, "int_kind", 1, "int_money", Market.RefreshCost));
                return;
            }
            if (!Pay(s, p, 2, Market.RefreshCost))
            {
                return;
            }
            t.Refreshed = true;
            m_Market.Move(now);
            s.Send("s2cPay2PriceInfo", D("int_success", 1, "int_nowPrice", m_Market.Price, "int_updateTime", Market.Period));
            PushPrice(now, p.Pid);
        }

        // State 0 checks the sale and quotes its fee in gold (s2cPayInfo pos 2): one per started 100 oil;
        // state 1 sells the quoted amount at the quoted price, if the price has not moved meanwhile.
        void Deal(Session s, PlayerState p, Trader t, int state, int oil, int count, DateTime now)
        {
            TownState field = OilFields(p).FirstOrDefault(x => x.Idx == oil);
            if (field == null)
            {
                Tip(s, p, NO_SCENE);
                return;
            }
            int fee = (count + 99) / 100, cd = t.CDLeft(oil, now), code = 0;
            if (cd > 0)
            {
                code = DEAL_CD;
            }
            else if (count <= 0 || count > MaxDeal(t, field) || (state == 1 && (t.QuoteOil != oil || t.QuoteCount != count || t.QuotePrice != m_Market.Price)))
            {
                code = DEAL_PRICE;
            }
            else if (p.Oil < count)
            {
                code = DEAL_OIL;
            }
            else if (p.Gold < fee)
            {
                code = DEAL_GOLD;
            }
            if (code != 0)
            {
                s.Send("s2cEarning", D("int_success", code, "int_oilId", oil, "int_oilCount", (int)p.Oil, "int_CDTimeGap", cd, "int_money", 0));
                return;
            }
            if (state == 0)
            {
                t.QuoteOil = oil;
                t.QuoteCount = count;
                t.QuotePrice = m_Market.Price;
                s.Send("s2cPayInfo", D("int_pos", 2, "int_kind", 1, "int_money", fee));
                return;
            }
            t.QuoteOil = -1;
            int money = m_Market.Price * count;
            AddMoney(s, p, "gold", -fee);
            AddMoney(s, p, "oil", -count);
            AddMoney(s, p, "usd", money);
            t.CDEnd[oil] = now.AddSeconds(Market.DealCD);
            s.Send("s2cEarning", D("int_success", DEAL_OK, "int_oilId", oil, "int_oilCount", (int)p.Oil, "int_CDTimeGap", Market.DealCD, "int_money", money));
            PushOil(s, p);
        }

        // The oil is the player's, shared by every row.
        void PushOil(Session s, PlayerState p)
        {
            s.Send("s2cUpdateOil", D("len_list", OilFields(p).Select(o => D("int_oilId", o.Idx, "int_oilCount", (int)p.Oil)).ToList()));
        }

        /// <summary>
        /// The new price to everyone in the exchange but `except` (s2cPriceInfo); those who may
        /// still pay for a refresh this period are told so (s2cSystemInfo).
        /// </summary>
        void PushPrice(DateTime now, int except)
        {
            foreach (KeyValuePair<int, Trader> kv in m_Market.Traders)
            {
                Session s = W.Players[kv.Key].Session;
                if (kv.Key == except || s == null || !kv.Value.InExchange)
                {
                    continue;
                }
                s.Send("s2cPriceInfo", D("int_nowPrice", m_Market.Price, "int_updateTime", m_Market.SecondsLeft(now)));
                if (!kv.Value.Refreshed)
                {
                    s.Send("s2cSystemInfo", D("int_state", 1));
                }
            }
        }

        /// <summary>GM "futures N": sells N oil of the first free oil field at today's price over a minute.</summary>
        string StartFutures(Session s, PlayerState p, int count)
        {
            Trader t = m_Market.Of(p);
            TownState field = OilFields(p).FirstOrDefault(o => t.Futures.All(f => f.Oil != o.Idx));
            if (field == null || count <= 0 || p.Oil < count)
            {
                return "futures: need a free oil field and " + count + " oil";
            }
            DateTime now = DateTime.Now;
            AddMoney(s, p, "oil", -count);
            t.Futures.Add(new Futures { Id = m_Market.NewFuturesId(), Oil = field.Idx, Price = m_Market.Price, Count = count,
                Start = now, End = now.AddSeconds(Market.FuturesSeconds) });
            if (t.InExchange)
            {
                PushOil(s, p);
            }
            return "futures " + count + " at " + m_Market.Price;
        }

        /// <summary>
        /// Once a second: the periodic price move (each player may pay for a refresh again), the
        /// ended sale cool-downs (s2cDealState) and the futures deliveries (s2cFuCardProcess; a
        /// finished contract pays its dollars and is reported by s2cFuInfo).
        /// </summary>
        public void MarketTick(DateTime now)
        {
            if (now >= m_Market.NextUpdate)
            {
                m_Market.Move(now);
                foreach (Trader t in m_Market.Traders.Values)
                {
                    t.Refreshed = false;
                }
                PushPrice(now, 0);
            }
            foreach (KeyValuePair<int, Trader> kv in m_Market.Traders)
            {
                PlayerState p = W.Players[kv.Key];
                Trader t = kv.Value;
                foreach (int oil in t.CDEnd.Where(c => c.Value <= now).Select(c => c.Key).ToList())
                {
                    t.CDEnd.Remove(oil);
                    if (p.Session != null && t.InExchange)
                    {
                        p.Session.Send("s2cDealState", D("int_oilId", oil));
                    }
                }
                if (t.Futures.Count > 0 && p.Session != null && t.InFutures)
                {
                    p.Session.Send("s2cFuCardProcess", D("int_haveDone", t.Futures.Sum(f => f.Done(now)), "int_allCount", t.Futures.Sum(f => f.Count)));
                }
                foreach (Futures f in t.Futures.Where(f => f.End <= now).ToList())
                {
                    t.Futures.Remove(f);
                    if (p.Session != null)
                    {
                        AddMoney(p.Session, p, "usd", (long)f.Price * f.Count);
                        p.Session.Send("s2cFuInfo", D("int_id", f.Id, "int_price", f.Price, "int_count", f.Count, "int_earning", f.Price * f.Count));
                    }
                    else
                    {
                        p.Usd += (long)f.Price * f.Count;
                    }
                }
            }
        }
    }
}
