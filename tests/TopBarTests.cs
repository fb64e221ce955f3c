using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using StandInServer;
using UnityEngine;
using Xunit;

// The town top bar (Dialog/Main/TownMainDlg) on a booted game: the player's numbers, the server's
// pushes (s2cplayerattr, s2cGM), red dots from the hint bits, the friend bar; tips from codes.
[Collection("Engine")]
public class TopBarTests
{
    const int ME = 7, NEIGHBOUR = 9;

    // From the start: log in on the stand-in server; entering the town brings up the bar with the
    // server's numbers, and a GM command's reply and pushed change show in it.
    [Fact]
    public void FromTheStart_BarShowsTheServersNumbersAndGmReplies()
    {
        string persist = Path.Combine(Path.GetTempPath(), "topbar_" + Guid.NewGuid().ToString("N"));
        Server server = new Server { LoginPort = 0, GamePort = 0 };
        server.DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        int loginPort = Global.s_LoginPort;
        try
        {
            BootTests.StartGame(persist);
            server.Start();
            Global.s_LoginPort = server.LoginPort;
            Assert.True(Host.Command("click m_LandBtn"));
            string screen = Until("[TownMainDlg");
            Assert.Contains("DimondTxt: \"200\"", screen);
            Assert.Contains("DollarTxt: \"20,000\"", screen);
            Assert.True(Host.Command("type GMInput usd 600"));
            Assert.True(Host.Command("click GMSendBtn"));
            Assert.Contains("GMRes: \"usd 20600 / \"", Until("GMRes"));
            Until("DollarTxt: \"20,600\"");
        }
        finally
        {
            server.Stop();
            Global.s_LoginPort = loginPort;
            BootTests.EndGame(persist);
        }
    }

    [Fact]
    public void OwnBarShowsThePlayerAndFollowsPushes_FriendBarNamesTheTown()
    {
        WithBar(bar =>
        {
            CMyMainDlg my = bar.g_MyMain;
            string screen = Host.ScreenText();
            Assert.Contains("[TownMainDlg(Clone)]", screen);
            Assert.Contains("DimondTxt: \"200\"", screen);
            Assert.Contains("DollarTxt: \"20,000\"", screen);
            Assert.Contains("IDTxt: \"ID:7\"", screen);
            Assert.Contains("LvTxt: \"3\"", screen);
            Assert.Equal("head_2", my.g_MainHead.m_Img.sprite.name);

            // Diamonds and level follow at once; a rise in dollars counts up over 600 ticks.
            Push(15, "str_attrname", "gold", "lon_val", 250L, "str_arg", "");
            Push(15, "str_attrname", "lv", "lon_val", 4L, "str_arg", "");
            Push(15, "str_attrname", "usd", "lon_val", 20600L, "str_arg", "");
            Assert.Equal("250", my.m_DimondTxt.text);
            Assert.Equal("LV:4", my.m_Lv.text);
            Assert.Equal("20,000", my.m_DollarTxt.text);
            Tick(bar, 300);
            Assert.Equal("20,300", my.m_DollarTxt.text);
            Tick(bar, 301);
            Assert.Equal("20,600", my.m_DollarTxt.text);
            // Oil falling back below a pending rise shows at once, as a whole number.
            Push(15, "str_attrname", "oil", "lon_val", 20000000L, "str_arg", "");
            Push(15, "str_attrname", "oil", "lon_val", 10000000L, "str_arg", "");
            Assert.Equal("10000000", my.m_OilTxt.text);

            // The GM reply shows in the debug panel.
            Push(199, "str_res", "usd 20600");
            Host.Step();
            Assert.Contains("GMRes: \"usd 20600 / \"", Host.ScreenText());

            // From one own town to another the bar registers its callbacks once: a rise still counts up.
            bar.InitTown(ME, 1, 1);
            Push(15, "str_attrname", "usd", "lon_val", 21200L, "str_arg", "");
            Assert.Equal("20,600", my.m_DollarTxt.text);

            // Another player's town: the friend bar with "<name>的<map name>", go-home and carnival.
            bar.InitTown(NEIGHBOUR, 0, 1);
            screen = Host.ScreenText();
            Assert.Contains("OilNameTxt: \"邻居的沙漠小镇\"", screen);
            Assert.Contains("GoHomeBtn: button \"回家\"", screen);
            Assert.Contains("CarnieBtn: button \"嘉年华\"", screen);
            Assert.DoesNotContain("DollarTxt", screen);
            Assert.DoesNotContain("GiftBtn", screen);
            // Another friend's town of the same map: the bar names the new owner.
            CWorld.g_instance.CreateOtherPlayerData(new PlayerData(NEIGHBOUR + 1, "路人", 5, 0, "head_3"));
            bar.InitTown(NEIGHBOUR + 1, 0, 1);
            Assert.Contains("OilNameTxt: \"路人的沙漠小镇\"", Host.ScreenText());
        });
    }

    [Fact]
    public void HintBitsLightTheirRedDots_TipCodesShowTheirText()
    {
        WithBar(bar =>
        {
            CMyMainDlg my = bar.g_MyMain;
            Assert.False(my.g_MailTag.activeSelf);
            Push(15, "str_attrname", "hint", "lon_val",
                (long)(HintType.Mail | HintType.Achievement | HintType.Chat | HintType.Gift_Tip), "str_arg", "");
            Assert.True(my.g_MailTag.activeSelf);
            Assert.True(my.g_AchTag.activeSelf);
            Assert.False(my.g_PersonTag.activeSelf);
            Assert.False(my.g_TouXTag.activeSelf);
            // Side menu closed: one dot for friends and gifts; open: the dots on their buttons.
            Assert.True(bar.AllTagObj.activeSelf);
            Assert.False(my.g_FriendTag.activeSelf);
            Assert.True(Host.Command("click OpenBtn"));
            Assert.True(bar.CloseBtn.activeSelf);
            Assert.False(bar.AllTagObj.activeSelf);
            Assert.True(my.g_FriendTag.activeSelf);
            Assert.True(my.g_GiftTag.activeSelf);
            Assert.Equal(new Vector2(28, -150), ((RectTransform)bar.SidebarTransform).anchoredPosition);
            Assert.True(Host.Command("click CloseBtn"));
            Assert.True(bar.OpenBtn.activeSelf);
            Assert.True(bar.AllTagObj.activeSelf);
            Assert.False(my.g_FriendTag.activeSelf);

            // A result code shows its text in the centre tip, which goes after a while.
            Push(200, "int_playerid", ME, "int_code", 3, "str_data", "");
            string screen = Host.ScreenText();
            Assert.Contains("[CenterTips(Clone)]", screen);
            Assert.Contains("m_Text: \"美金不足\"", screen);
            Host.Run(Client.LuaSystem.CCenterTipsManager.SHOW_TIME + 0.5f);
            Assert.DoesNotContain("CenterTips", Host.ScreenText());

            // The gift reply lists its rewards in a tip.
            Push(123, "len_giftlst", new object[] { D("int_idx", 10001, "int_num", 5000), D("int_idx", 10002, "int_num", 50) });
            Assert.Contains("m_Text: \"美元X5000金币X50\"", Host.ScreenText());

            // Codes with a side effect or the server's text: a recharge opens the recharge screen.
            Push(200, "int_playerid", ME, "int_code", 200, "str_data", "");
            screen = Host.ScreenText();
            Assert.Contains("m_Text: \"充值成功\"", screen);
            Assert.Contains("[Recharge(Clone)]", screen);
            Push(200, "int_playerid", ME, "int_code", 127, "str_data", "Bob");
            Assert.Contains("m_Text: \"Bob已添加你为好友\"", Host.ScreenText());
        });
    }

    // A booted game with the local player (id 7) and a visited one (id 9) and the bar on the own town 0.
    static void WithBar(Action<CTownMainDlg> body)
    {
        string persist = Path.Combine(Path.GetTempPath(), "topbar_" + Guid.NewGuid().ToString("N"));
        try
        {
            BootTests.StartGame(persist);
            CWorld world = CWorld.Instance();
            world.CreateMyPlayerData(new PlayerData(ME, "me", 3, 0, 0L, "head_2", 200L, 20000L, 500L,
                0, 0, 0, 0, 0, 0, 0, 0L, 0, 0L));
            world.CreateOtherPlayerData(new PlayerData(NEIGHBOUR, "邻居", 5, 0, "head_3"));
            CTownMainDlg bar = CDialogBase.CreateDialog<CTownMainDlg>(CGame._instance.m_BottomUI, "Main/TownMainDlg");
            bar.InitTown(ME, 0, 1);
            body(bar);
        }
        finally
        {
            BootTests.EndGame(persist);
        }
    }

    // Runs frames until the screen shows text (at most 60 s), and returns the screen.
    static string Until(string text)
    {
        string screen = "";
        for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end && !screen.Contains(text); Thread.Sleep(2))
        {
            Host.Step();
            screen = Host.ScreenText();
        }
        Assert.Contains(text, screen);
        return screen;
    }

    static void Tick(CTownMainDlg bar, int n)
    {
        for (int i = 0; i < n; i++)
        {
            bar.UpdateMy(0);
        }
    }

    // A server message as the network hands it to its handler.
    static void Push(int id, params object[] kv)
    {
        Dictionary<string, object> d = D(kv);
        d["int_protoidx"] = id;
        S2CMethodHandler.callFun(d);
    }

    static Dictionary<string, object> D(params object[] kv)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        for (int i = 0; i < kv.Length; i += 2)
        {
            d[(string)kv[i]] = kv[i + 1];
        }
        return d;
    }
}
