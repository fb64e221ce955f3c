using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The friends panel (CFriendDlg, Dialog/Friend/FriendDlg) on a game logged in to the server
// stand-in, with the seeded second account (Neighbour, 10001) played over a plain connection.
[Collection("Engine")]
public class FriendTests
{
    const int NEIGHBOUR = 10001;

    [Fact]
    public void SearchShowsTipsAndPlayers_AddRefusesSelfAndSendsARequest()
    {
        WithFriends((server, me, nb) =>
        {
            Cmd("TabSearch");
            Cmd("SearchObj/SearchBtn");
            Assert.Contains("请输入好友ID", Host.ScreenText());
            Assert.True(Host.Command("type IdInput 0"));
            Cmd("SearchObj/SearchBtn");
            Assert.Contains("请输入好友ID", Host.ScreenText());

            Search(me, true);
            Cmd("SearchObj/Result/AddBtn");
            Assert.Contains("不能添加自己为好友", Host.ScreenText());
            Search(99999, false);
            Assert.Contains("NotFound: \"没有找到该玩家\"", Host.ScreenText());

            // Already friends (a new account and the neighbour): refused; another new player gets
            // the request and accepts it.
            Search(NEIGHBOUR, true);
            Assert.Contains("Name: \"Neighbour\"", Host.ScreenText());
            Cmd("SearchObj/Result/AddBtn");
            Until(() => Host.ScreenText().Contains("已经是好友了"));
            Peer.Register(server, "zed");
            int zedId = server.World.Accounts["zed"].Player.Pid;
            using (Peer zed = Peer.Login(server, "zed"))
            {
                Search(zedId, true);
                Cmd("SearchObj/Result/AddBtn");
                Until(() => Host.ScreenText().Contains("成功发送好友申请"));
                Assert.Equal((long)GeTipsRedType.Gt_FriendAdd, zed.Next("s2cplayerattr")["lon_val"]);
                zed.Send("c2sGetFriendApply", 132);
                Assert.Equal(me, ((Dictionary<string, object>)((object[])zed.Next("s2cFriendApply")["len_lenlst"])[0])["int_id"]);
                zed.Send("c2sAddFriendRes", 133, me, 1);
                Until(() => Host.ScreenText().Contains("zed已添加你为好友"));
                Cmd("TabFriend");
                Until(() => Rows().Count == 2 && Rows().Any(r => r.g_Data.g_ID == zedId));
            }
        });
    }

    [Fact]
    public void RequestsTab_ListsRequests_RefuseAndAcceptRemoveTheRow_Reopens()
    {
        WithFriends((server, me, nb) =>
        {
            CFriendDlg dlg = Dlg();
            nb.Send("c2sdelFriend", 137, me);
            nb.Send("c2sAddFriend", 131, me);
            Until(() => dlg.g_ApplyRedPoint.activeSelf);
            Cmd("TabApply");
            Until(() => Rows().Count == 1);
            Assert.Contains("Name: \"Neighbour\"", Host.ScreenText());
            Press(Rows()[0], "ApplyObj/RefuseBtn");
            Assert.Empty(Rows());
            Assert.Contains("已发送拒绝请求", Host.ScreenText());
            Until(() => !dlg.g_ApplyRedPoint.activeSelf && CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value == 0);

            // A new request while the tab is open is fetched and drawn; accepting makes friends.
            nb.Send("c2sAddFriend", 131, me);
            Until(() => Rows().Count == 1);
            Press(Rows()[0], "ApplyObj/AcceptBtn");
            Assert.Empty(Rows());
            Assert.Equal(CWorld.g_instance.g_MyPlayerData.g_Name, nb.Next("s2ctipscode", m => (int)m["int_code"] == 127)["str_data"]);
            lock (server.World)
            {
                Assert.Contains(NEIGHBOUR, server.World.Players[me].Friends);
            }
            Cmd("TabFriend");
            Until(() => Rows().Count == 1 && Rows()[0].g_Data.g_ID == NEIGHBOUR);

            // Closed and opened again (the pooled dialog), the panel starts afresh on the friends tab.
            Cmd("CloseBtn");
            Assert.DoesNotContain("FriendDlg", Host.ScreenText());
            CFriendDlg.SetShow(true);
            Until(() => Rows().Count == 1);
            Assert.Contains("ChatName: \"Neighbour\"", Host.ScreenText());
        });
    }

    [Fact]
    public void FriendsTab_PagesOfFive_Coins_DeleteWithConfirmation_Visit()
    {
        WithFriends((server, me, nb) =>
        {
            for (int i = 0; i < 6; i++)
            {
                Peer.Register(server, "friend" + i, me);
            }
            nb.Send("c2sGiveFriend", 138, me);
            nb.Next("s2cplayerattr");
            Cmd("TabSearch");
            Cmd("TabFriend");
            Until(() => Rows().Count == 5);
            Assert.Equal(NEIGHBOUR, Rows()[0].g_Data.g_ID);      // online first
            Cmd("FriendObj/NextBtn");
            Until(() => Rows().Count == 2);
            Assert.True(Rows()[0].g_Data.g_ID < Rows()[1].g_Data.g_ID);     // equals keep the server's order
            Cmd("FriendObj/PrevBtn");
            Until(() => Rows().Count == 5);

            // Give a coin: the button goes and the day's count comes back; at the limit, a tip.
            CFriendItem row = Rows()[1];
            Press(row, "FriendObj/GiveBtn");
            Assert.False(row.g_Friend.g_GiveGift.activeSelf);
            Until(() => CWorld.g_instance.g_MyPlayerData.g_GiveFriend == 1);
            CWorld.g_instance.g_MyPlayerData.g_GiveFriend = (int)ServerConstDB.GetData("giveFriendsCoinsTimes").g_Value;
            Press(Rows()[2], "FriendObj/GiveBtn");
            Assert.Contains("已达到赠送上限", Host.ScreenText());

            // Collect Neighbour's coin.
            CFriendItem nbRow = Rows()[0];
            Assert.True(nbRow.g_Friend.g_Receive.activeSelf);
            Press(nbRow, "FriendObj/ReceiveBtn");
            Until(() => CWorld.g_instance.g_MyPlayerData.g_DrawGiveFriend == 1);
            Assert.False(nbRow.g_Friend.g_Receive.activeSelf);

            // Delete: confirmation, then the row goes and the server drops the friendship.
            Press(nbRow, "FriendObj/DelBtn");
            Assert.Contains("[DelFriendDlg(Clone)]", Host.ScreenText());
            Cmd("DelFriendDlg(Clone)/Panel/CancelBtn", "");
            Assert.DoesNotContain("DelFriendDlg", Host.ScreenText());
            Press(nbRow, "FriendObj/DelBtn");
            Cmd("DelFriendDlg(Clone)/Panel/OkBtn", "");
            Until(() => Rows().Count == 5 && Rows().All(r => r.g_Data.g_ID != NEIGHBOUR));
            lock (server.World)
            {
                Assert.DoesNotContain(NEIGHBOUR, server.World.Players[me].Friends);
            }

            // Visit: the town code gets the friend's data.
            int id = Rows()[0].g_Data.g_ID;
            Press(Rows()[0], "FriendObj/VisitBtn");
            Until(() => CWorld.g_instance.g_OtherPlayerData != null && CWorld.g_instance.g_OtherPlayerData.g_PlayerID == id);
        });
    }

    [Fact]
    public void Chat_HistorySendNewLinesTagsAndRentRequest()
    {
        WithFriends((server, me, nb) =>
        {
            CFriendDlg dlg = Dlg();
            Peer.Register(server, "zed", me);
            using (Peer zed = Peer.Login(server, "zed"))
            {
                Cmd("TabSearch");
                Search(NEIGHBOUR, true);     // a reply: the panel's own requests are done
                zed.Send("c2sFriendChat", 135, me, 0, "在吗");
                nb.Send("c2sFriendChat", 135, me, 0, "你好");
                Until(() => dlg.g_ChatRedPoint.activeSelf);

                // The chat opened with the first friend (Neighbour) takes the new line; the other
                // friend's row shows its unread line.
                Cmd("TabFriend");
                Until(() => Rows().Count == 2 && dlg.g_ChatDlg.g_ChatTxt.text.Contains("Neighbour: 你好"));
                Assert.Contains("ChatName: \"Neighbour\"", Host.ScreenText());
                CFriendItem zedRow = Rows().First(r => r.g_Data.g_ID != NEIGHBOUR);
                Assert.True(zedRow.g_Friend.g_ChatTag.activeSelf);

                Assert.True(Host.Command("type ChatInput hi"));
                Cmd("ChatObj/SendBtn");
                Until(() => dlg.g_ChatDlg.g_ChatTxt.text.Contains("我: hi"));
                Assert.Equal("hi", nb.Next("s2cNewFriendChat", m => (int)m["int_id"] == me)["str_chat"]);

                // Choosing the other friend loads its history; a line from the first tags its row.
                Press(zedRow, "FriendObj/ChatBtn");
                Until(() => dlg.g_ChatDlg.g_ChatTxt.text.Contains("zed: 在吗"));
                Assert.False(zedRow.g_Friend.g_ChatTag.activeSelf);
                nb.Send("c2sFriendChat", 135, me, 0, "还在吗");
                Until(() => CFriendChatTag.Instance().CheckTag(NEIGHBOUR));
                CFriendItem nbRow = Rows().First(r => r.g_Data.g_ID == NEIGHBOUR);
                Assert.True(nbRow.g_Friend.g_ChatTag.activeSelf);

                // A request to borrow staff (a line of type = grade): lending asks the server, which
                // confirms it; the client then offers its employees of that grade (or says it has none).
                nb.Send("c2sFriendChat", 135, me, 2, "借我一名2级员工");
                Press(nbRow, "FriendObj/ChatBtn");
                Until(() => dlg.g_ChatDlg.g_ChatTxt.text.Contains("Neighbour: 还在吗\nNeighbour: 借我一名2级员工"));
                Cmd("ChatObj/LendBtn");
                Until(() => Host.ScreenText().Contains("[PersonCardLstDlg") || Host.ScreenText().Contains("没有符合的雇员"));
                Assert.Equal(2, NetFriend.g_EmployeeGrade);
            }
        });
    }

    // ---- the game logged in to the stand-in, the panel open, Neighbour online ----

    static void WithFriends(Action<Server, int, Peer> body)
    {
        string persist = Path.Combine(Path.GetTempPath(), "friends_" + Guid.NewGuid().ToString("N"));
        int loginPort = Global.s_LoginPort;
        Server server = null;
        Peer nb = null;
        try
        {
            BootTests.StartGame(persist);
            server = new Server { LoginPort = 0, GamePort = 0, DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") };
            server.Start();
            Global.s_LoginPort = server.LoginPort;
            Assert.True(Host.Command("click m_LandBtn"));
            // In the town (entering it closes the dialogs), the top bar's friends button (menu button 8)
            // opens the panel.
            Until(() => CTown.instance != null && Host.ScreenText().Contains("[Town "), 20000);
            nb = Peer.Login(server, "neighbour");
            Host.Run(0.5f);
            if (Host.ScreenText().Contains("FriendBtn: button"))
            {
                Assert.True(Host.Command("click FriendBtn"));
            }
            else
            {
                CFriendDlg.SetShow(true);
            }
            Until(() => Rows().Count == 1);
            body(server, CWorld.g_instance.g_MyPlayerData.g_PlayerID, nb);
        }
        finally
        {
            nb?.Dispose();
            Global.s_LoginPort = loginPort;
            BootTests.EndGame(persist);
            server?.Stop();
        }
    }

    static CFriendDlg Dlg() { return CGame._instance.m_BottomUI.GetComponentInChildren<CFriendDlg>(); }

    static List<CFriendItem> Rows()
    {
        CFriendDlg dlg = Dlg();
        return dlg == null ? new List<CFriendItem>() : dlg.g_FriendLst.g_Content.GetComponentsInChildren<CFriendItem>().ToList();
    }

    static void Press(CFriendItem row, string path)
    {
        row.transform.Find(path).GetComponent<Button>().OnPointerClick(null);
        Host.Step();
    }

    // A click on the panel's NAME (a path under it, or under `root`).
    static void Cmd(string name, string root = "FriendDlg(Clone)/")
    {
        Assert.True(Host.Command("click " + root + name));
    }

    static void Search(int id, bool found)
    {
        CSearchFriend search = Dlg().g_SearchFriend;
        Assert.True(Host.Command("type IdInput " + id));
        Cmd("SearchObj/SearchBtn");
        Until(() => found ? search.g_SearchFriend.activeSelf && search.g_Head.g_Id.text == id.ToString() : search.g_SearchNull.activeSelf);
    }

    // Runs frames (the network replies arrive meanwhile) until the condition holds.
    static void Until(Func<bool> done, int ms = 15000, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "line " + line + " timed out on:\n" + Host.ScreenText());
            Host.Step();
            Thread.Sleep(2);
        }
    }

    // Another player: a plain connection to the stand-in, packed and read by the client's Procnetpack.
    sealed class Peer : IDisposable
    {
        TcpClient m_Client;

        public static Peer Login(Server server, string key)
        {
            Peer login = new Peer(server.LoginPort);
            login.Send("c2sfastlogin", 3, key, "debug");
            Dictionary<string, object> ok = login.Next("s2cchecksucc");
            login.Dispose();
            Peer game = new Peer(server.GamePort);
            game.Send("c2sEnterGame", 5, ok["str_name"], ok["str_openid"]);
            game.Next("s2cplayerinfo");
            return game;
        }

        // A new account (a friend of the neighbour, as the stand-in makes them), and of `friend` if given.
        public static void Register(Server server, string key, int friend = 0)
        {
            using (Peer login = new Peer(server.LoginPort))
            {
                login.Send("c2sregister", Wire.RegisterId, key, "debug");     // the password Login sends
                login.Next("s2cchecksucc");
            }
            lock (server.World)
            {
                PlayerState p = server.World.Accounts[key].Player;
                if (friend > 0)
                {
                    p.Friends.Add(friend);
                    server.World.Players[friend].Friends.Add(p.Pid);
                }
            }
        }

        Peer(int port)
        {
            m_Client = new TcpClient("127.0.0.1", port);
            m_Client.GetStream().ReadTimeout = 5000;
        }

        public void Send(string name, params object[] values)
        {
            byte[] frame = new Procnetpack().Packex(Netprotocol.Instance().GetProObjDatas(name), values);
            m_Client.GetStream().Write(frame, 0, frame.Length);
        }

        // The next message of that name (and matching `which`); others are skipped.
        public Dictionary<string, object> Next(string name, Func<Dictionary<string, object>, bool> which = null)
        {
            int id = Netprotocol.Instance().GetInterfaceInfo()[name].id;
            while (true)
            {
                byte[] head = Read(2);
                Dictionary<string, object> msg = new Procnetpack().Upackex(Read((head[0] << 8) | head[1]));
                if ((int)msg["int_protoidx"] == id && (which == null || which(msg)))
                {
                    return msg;
                }
            }
        }

        byte[] Read(int count)
        {
            byte[] buf = new byte[count];
            for (int got = 0; got < count;)
            {
                int n = m_Client.GetStream().Read(buf, got, count - got);
                Assert.True(n > 0, "connection closed");
                got += n;
            }
            return buf;
        }

        public void Dispose() { m_Client.Close(); }
    }
}
