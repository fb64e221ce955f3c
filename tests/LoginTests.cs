using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Log in and stay connected, against the server stand-in on loopback (in-process, free ports).
// Frames run fast (Host.RealTime off); sockets need real time, so each wait has a wall-clock limit.
[Collection("Engine")]
public class LoginTests
{
    // Land button -> login server -> sign-in stand-in -> game server -> the first town reaches
    // CWorld.EnterTown; the heartbeat sets the clock; a lost server gives six attempts, then
    // "connection lost", whose button brings back the land-server dialog.
    [Fact]
    public void LandButtonReachesTheTown_HeartbeatSetsTheClock_LossRetriesSixTimes()
    {
        Run((server, persist) =>
        {
            Assert.Contains("[LandServerDlg(Clone)]", BootTests.StartGame(persist));
            Host.Command("click m_LandBtn");
            Assert.True(Until(() => MyTown() != null, 20), Host.ScreenText());
            Assert.Equal("game", SceneManager.GetActiveScene().name);
            Assert.Equal(Environment.GetEnvironmentVariable("JKSDK_NAME") ?? "player", Global.Name);

            NetServer.m_ServerTime = 0;
            NetServer.CheckHeart();
            Assert.True(Until(() => NetServer.m_ServerTime != 0, 10));

            server.Stop();
            NetServer.CheckHeart();     // the next heartbeat finds the socket closed
            CReConnectDlg dlg = CReConnectDlg.Instance();
            string attempts = "";
            Assert.True(Until(() =>
            {
                string n = dlg.ConneAttampt.activeSelf ? dlg.m_CountImageAssets.m_Img.sprite.name : "";
                if (n != "" && !attempts.EndsWith(n + " "))
                {
                    attempts += n + " ";
                }
                return dlg.ConnectLost.activeSelf;
            }, 30));
            Assert.Equal("num_1 num_2 num_3 num_4 num_5 num_6 ", attempts);
            Assert.Contains("m_ConnectLostBtn: button", Host.ScreenText());
            Host.Command("click m_ConnectLostBtn");
            Assert.Contains("m_LandBtn: button", Host.ScreenText());
            Assert.Null(CWorld.g_instance.g_MyPlayerData);
        });
    }

    // The debug build's login dialog checks its fields and keeps the name; the server picker
    // connects, its exit opens the dialog, whose register goes through Lua NetProtocol.c2sregister.
    [Fact]
    public void DebugLoginChecksFieldsKeepsTheName_PickerExitThenRegister()
    {
        Run((server, persist) =>
        {
            BootTests.StartGame(persist);
            CLoginDlg.SetShow(true);
            Host.Command("click m_LoginBtn");
            Assert.Contains("m_Tips: \"Please Enter Your Name\"", Host.ScreenText());
            Host.Command("type m_LoginName alice");
            Host.Command("click m_LoginBtn");
            Assert.Contains("m_Tips: \"Password is 123456\"", Host.ScreenText());
            Host.Command("type m_Pwd 123456");
            Host.Command("click m_LoginBtn");
            Assert.Equal("alice", PlayerPrefs.GetString("LoginUserName"));
            CLoginDlg.SetShow(false);

            Environment.SetEnvironmentVariable("GAME_DEBUG_LOGIN", "1");     // no platform sign-in
            CChoceServiceDlg.SetShow(true);
            Assert.True(Until(() => Host.ScreenText().Contains("m_Tips: \"Complete\""), 10));
            Host.Command("click m_ExitBtn");
            Assert.Contains("m_LoginName: input \"alice\"", Host.ScreenText());
            Host.Command("type m_Pwd 123456");
            Host.Command("click m_RregisterBtn");
            Assert.True(Until(() => MyTown() != null, 20));
            Assert.Equal("alice", Global.Name);
            Assert.Equal("123456", server.World.Accounts["alice"].Pwd);
        });
    }

    // The debug dialog's login sends the typed password: a wrong one is refused, the account's own
    // gets in.
    [Fact]
    public void DebugLoginNeedsTheAccountsPassword()
    {
        Run((server, persist) =>
        {
            server.World.CreateAccount("bob", "bob", "123456");
            BootTests.StartGame(persist);
            Environment.SetEnvironmentVariable("GAME_DEBUG_LOGIN", "1");
            CChoceServiceDlg.SetShow(true);
            Assert.True(Until(() => Host.ScreenText().Contains("m_Tips: \"Complete\""), 10));
            Host.Command("click m_ExitBtn");
            Host.Command("type m_LoginName bob");
            Host.Command("type m_Pwd 654321");
            Host.Command("click m_LoginBtn");
            Assert.False(Until(() => MyTown() != null, 3));
            Host.Command("type m_Pwd 123456");
            Host.Command("click m_LoginBtn");
            Assert.True(Until(() => MyTown() != null, 20));
            Assert.Equal("bob", Global.Name);
        });
    }

    static CTownData MyTown()
    {
        PlayerData me = CWorld.g_instance == null ? null : CWorld.g_instance.g_MyPlayerData;
        return me == null ? null : CWorld.g_instance.GetTownData(me.g_PlayerID, 0);
    }

    static bool Until(Func<bool> done, double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
            {
                return false;
            }
            Host.Step();
            Thread.Sleep(2);
        }
        return true;
    }

    static void Run(Action<Server, string> test)
    {
        string persist = Path.Combine(Path.GetTempPath(), "login_" + Guid.NewGuid().ToString("N"));
        var server = new Server { LoginPort = 0, GamePort = 0, DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") };
        int loginPort = Global.s_LoginPort;
        try
        {
            server.Start();
            Global.s_LoginPort = server.LoginPort;
            test(server, persist);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DEBUG_LOGIN", null);
            Global.s_LoginPort = loginPort;
            server.Stop();
            BootTests.EndGame(persist);
        }
    }
}
