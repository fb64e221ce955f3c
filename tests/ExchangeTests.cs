using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The oil exchange against the server stand-in: the game started and logged in, the screen opened
// as the top bar opens it (Lua showExchange, which asks for its data), then a sale and a paid price refresh through
// the confirm box, and the price history in the chart.
[Collection("Engine")]
public class ExchangeTests : IDisposable
{
    readonly string m_Data = Path.Combine(Path.GetTempPath(), "exchange_" + Guid.NewGuid().ToString("N"));
    readonly Server m_Server = new Server { LoginPort = 0, GamePort = 0, DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") };
    readonly PlayerState m_Player;
    readonly CTradeDlg m_Dlg;

    // Two oil fields, so two rows answer the same confirm box.
    public ExchangeTests()
    {
        m_Server.Start();
        Global.s_LoginPort = m_Server.LoginPort;
        BootTests.StartGame(m_Data);
        Host.Command("click m_LandBtn");
        Until(() => m_Server.World.Players.Values.Any(p => p.Session != null));
        m_Player = m_Server.World.Players.Values.Single(p => p.Session != null);
        Until(() => CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null && CWorld.g_instance.g_MyPlayerData.g_PlayerID == m_Player.Pid);
        lock (m_Server.World)
        {
            m_Player.Oil = 500;
            m_Player.Towns.Add(m_Server.World.NewTown(2, m_Server.World.Tables.OilMap));
        }
        // What the top bar's exchange button calls (Lua showExchange), once the city is entered.
        Until(() => CTown.instance != null);
        Host.Run(0.5f);
        CTradeDlg.SetShow(true);
        Until(() => CTradeDlg.Instance() != null && CTradeDlg.Instance().m_Dictionary.Count == 2);
        m_Dlg = CTradeDlg.Instance();
    }

    public void Dispose()
    {
        BootTests.EndGame(m_Data);
        m_Server.Stop();
        Global.s_LoginPort = 7001;
    }

    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Host.Step();
            Thread.Sleep(2);
        }
        Assert.True(done(), Host.ScreenText());
    }

    static string Text(Component owner, string name)
    {
        return owner.transform.Find(name).GetComponent<Text>().text;
    }

    static void Click(Component owner, string name)
    {
        owner.transform.Find(name).GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    // The box shows the cost; its OK confirms.
    static void ConfirmBox(string cost)
    {
        Until(() => CMessageBox.Instance().gameObject.activeSelf);
        Assert.Equal(cost, Text(CMessageBox.Instance(), "Panel/m_Content"));
        Click(CMessageBox.Instance(), "Panel/m_OkBtn");
    }

    // Row 1 sells 60 of the 500 oil, with a trade refresh card held that no cooldown calls for:
    // the fee box (one gold per started 100), OK, and only that row deals: the server took the oil
    // and the fee and paid the price, both rows show the oil left, row 1 cools down and the total
    // shows the dollars.
    [Fact]
    public void SaleThroughTheConfirmBox()
    {
        CTradeItem row1 = m_Dlg.m_Dictionary[1], row2 = m_Dlg.m_Dictionary[2];
        ToolsCardData card = new ToolsCardData(9001, 2, 2, 1, 0, 0, 0, 0, 0, -1, 0);
        ToolsCard.Instance().AddToolsCardData(card);
        Assert.Equal("500", Text(row1, "m_OilNum"));
        Assert.Equal("上限:100", Text(row1, "m_MaxTradeNum"));
        long usd = m_Player.Usd, gold = m_Player.Gold;
        string price = Text(m_Dlg, "m_Money");

        row2.m_Input.text = "30";
        row1.m_Input.text = "60";
        Click(row1, "m_SaleBtn");
        ConfirmBox("需要消耗1金币，是否继续？");
        Until(() => Text(row1, "m_OilNum") == "440" && Text(row2, "m_OilNum") == "440");
        Host.Run(0.5f);

        Assert.Equal(440, m_Player.Oil);
        Assert.Equal(gold - 1, m_Player.Gold);
        Assert.Equal(usd + 60 * int.Parse(price.TrimStart('$')), m_Player.Usd);
        Assert.Equal(m_Player.Usd.ToString(), Text(m_Dlg, "m_Total"));
        Assert.Equal(Color.red, row1.m_SaleBtn.GetComponent<Image>().color);
        Assert.Equal(Color.green, row2.m_SaleBtn.GetComponent<Image>().color);
        Assert.DoesNotContain(DescData.TradeUnreasonable, Host.ScreenText());
        ToolsCard.Instance().RemoveToolsCardData(card);
    }

    // GM oil: the open rows show the new amount (s2cUpdateOil).
    [Fact]
    public void GmOilReachesTheRows()
    {
        NetPlayer.C2S_GM("oil 10");
        Until(() => Text(m_Dlg.m_Dictionary[1], "m_OilNum") == "510" && Text(m_Dlg.m_Dictionary[2], "m_OilNum") == "510");
    }

    // A futures contract's end (GM futures, then finish): s2cFuInfo (107) pays, shows the tip and
    // closes the futures screen (opened as the futures exchange's button opens it).
    [Fact]
    public void FuturesEnd_TipAndTheScreenCloses()
    {
        CFuturesCardDealDlg.SetShow(true);
        Until(() => CFuturesCardDealDlg.Instance() != null);
        long usd = m_Player.Usd;
        NetPlayer.C2S_GM("futures 120");
        Until(() => m_Player.Oil == 380);
        NetPlayer.C2S_GM("finish");
        Until(() => CFuturesCardDealDlg.Instance() == null);
        Assert.Contains("的期货卡交易完成!价格为", Host.ScreenText());
        Assert.Contains("量为120赚了" + (m_Player.Usd - usd), Host.ScreenText());
    }

    // The refresh button asks the cost, OK pays 10 gold; the new price restarts the countdown and
    // the button stays off until the next period.
    [Fact]
    public void PaidPriceRefresh()
    {
        long gold = m_Player.Gold;
        Click(m_Dlg, "m_RefreshBtn");
        ConfirmBox("需要消耗10金币，是否继续？");
        Until(() => m_Player.Gold == gold - 10 && m_Dlg.m_CDTiemFlag == 0);
        Assert.False(m_Dlg.m_RefreshBtn.GetComponent<Button>().interactable);
        Assert.Contains(Text(m_Dlg, "m_Time"), Enumerable.Range(Market.Period - 5, 6).Select(CNumber.SecToString));
    }

    // The history button swaps the rows for the chart, whose ten points are the server's last
    // prices, the newest (the price shown) last.
    [Fact]
    public void HistoryPointsInTheChart()
    {
        Click(m_Dlg, "m_HistoryBtn");
        WMG_Series chart = m_Dlg.m_Serises;
        Until(() => chart.pointValues.All(p => p.y > 0));
        Assert.False(m_Dlg.m_ScrollObj.activeSelf);
        Assert.Equal(10, chart.pointValues.Count);
        Assert.All(chart.pointValues, p => Assert.InRange(p.y, 50, 150));
        Assert.Equal("$" + chart.pointValues[9].y, Text(m_Dlg, "m_Money"));
        Host.Step();
        Assert.Contains("m_Chart: \"" + string.Join(" ", chart.pointValues.Select(p => p.y)), Host.ScreenText());
    }
}
