using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using StandInServer;
using UnityEngine;
using Xunit;

// Staff, logged in from the start on an in-process server stand-in: the building's staff panel
// with the card picker, borrowing and dismissing, lending to a friend, the employee list, the
// personnel office and the university. A new player has five cards: three clerks (level 1), an
// engineer (2) and an expert (3).
[Collection("Engine")]
public class StaffTests
{
    [Fact]
    public void StaffPanel_PickSortPlaceRemove()
    {
        InTown((server, me) =>
        {
            CMainPersonDlg dlg = OpenPanel(OilField());
            Assert.Equal("油田", dlg.g_BuildingName.text);
            Assert.Equal("icon_oil", dlg.g_RIcon[0].m_ImageName);
            Assert.Equal("10", dlg.g_RVal[0].text);                   // no one works here: the base output
            Assert.Equal("icon_power", dlg.g_RIcon[1].m_ImageName);
            Assert.False(dlg.g_RPerson.g_PersonObj.activeSelf);

            // The picker lists the free cards, sorted by the chosen attribute.
            Click("AddPersonBtn");
            CPersonCardLstDlg picker = CPersonCardLstDlg.g_Instance;
            Assert.Equal(5, Cards(picker.g_CardParent).Count);
            Click("SortAdmin");
            List<int> admins = Cards(picker.g_CardParent).Select(c => int.Parse(c.m_Adm.text)).ToList();
            Assert.Equal(admins.OrderByDescending(a => a), admins);

            // A card previews the change of each line (output by tech, power by admin); OK places it.
            Emp best;
            lock (server.World)
            {
                best = me.Employees.OrderByDescending(e => e.Admin).ThenByDescending(e => e.Level).First();
            }
            Click("MainPersonItem(Clone)#1");
            Assert.True(dlg.LeftCard.activeSelf);
            // Names take the level's colour, 0-255 in the table: white, white, green, blue.
            Color colour = new[] { Color.white, Color.white, new Color(0, 1, 0), new Color(0, 0, 1) }[best.Level];
            Assert.Equal(colour, Cards(picker.g_CardParent).First(c => c.m_ShowName.text == best.Name).m_ShowName.color);
            Assert.Equal(colour, dlg.g_LPerson.g_Name.color);
            int worked = (int)((1f + (2f * best.Level + best.Tech) / 100f) * 10);
            int power = (int)((1f + best.Admin / 100f) * 5);
            Assert.Equal("+" + (worked - 10), dlg.g_LVal[0].text);
            Assert.Equal((power > 5 ? "+" : "") + (power - 5), dlg.g_LVal[1].text);
            Click("LBtnOK");
            Until(() => dlg.g_RVal[0].text == worked.ToString());
            Assert.Equal(power.ToString(), dlg.g_RVal[1].text);
            Assert.Equal(best.Name, dlg.g_RPerson.g_Name.text);
            Assert.Equal(EmployeData.EMPLOYEE_STATE_WORK, Employee.Instance().FindDataByID(best.Id).nState);
            Seen("RBtnOk: button \"撤下\"");

            // Removed: the slot is empty and the card free again.
            Click("RBtnOk");
            Until(() => dlg.g_RVal[0].text == "10");
            Assert.False(dlg.g_RPerson.g_PersonObj.activeSelf);
            // Another building picked with the bar open (the city, which has no panel): it closes.
            CTown.instance.BuildingSelect(CGround.g_Instance.GetBuildingByID(1));
            Assert.Null(CMainPersonDlg.Instance());
            Assert.Equal(Emp.Free, best.State);
            Assert.Equal(EmployeData.EMPLOYEE_STATE_FREE, Employee.Instance().FindDataByID(best.Id).nState);
        });
    }

    [Fact]
    public void Borrow_FriendLends_FireBeforeTheTermEnds_LendToAFriend()
    {
        InTown((server, me) =>
        {
            PlayerState neighbour = server.World.Accounts["neighbour"].Player;
            CMainPersonDlg dlg = OpenPanel(OilField());

            // The request goes to the friends as a chat line, counted for the day; the cool-down shows.
            Click("HireBtn");
            Click("Grade2Btn");
            Seen("请租给我1级油田一个工程师品质的雇员，谢谢");
            Click("BorrowSendBtn");
            Until(() => CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.m_Value == 1 && dlg.g_CDObj.activeSelf);
            Assert.NotEqual("", dlg.g_CDTime.text);
            Assert.False(dlg.g_HireBtn.gameObject.activeSelf);

            // The neighbour lends an engineer: it works here, shown as the neighbour's.
            NetPlayer.C2S_GM("lend");
            Until(() => dlg.g_RPerson.g_PersonObj.activeSelf);
            EmployeData borrowed = Employee.Instance().GetEmplpyeAllData().Find(e => e.nState == EmployeData.EMPLOYEE_STATE_FRIEND_WORK);
            Assert.Equal("Neighbour", borrowed.g_BelongPlayer);
            Assert.Equal(borrowed.sName, dlg.g_RPerson.g_Name.text);

            // Another card put in its place asks first to dismiss it, with the term left; OK sends it home.
            Click("AddPersonBtn");
            Click("MainPersonItem(Clone)#2");                        // the first is the borrowed one, pinned
            Click("LBtnOK");
            Seen("当前雇员工作时间还剩30:,确定执行解聘操作吗？");     // the term of 30 minutes, as the client writes it
            Click("FireOkBtn");
            Until(() => !dlg.g_RPerson.g_PersonObj.activeSelf && Employee.Instance().FindDataByID(borrowed.nId) == null);
            // At once: the base output, the own cards to pick from, no stale preview.
            Until(() => dlg.g_RVal[0].text == "10" && Cards(CPersonCardLstDlg.g_Instance.g_CardParent).Count == 5 && !dlg.LeftCard.activeSelf);
            lock (server.World)
            {
                Assert.Equal(Emp.Free, neighbour.Employees.First(e => e.Id == borrowed.nId).State);
            }
            Click("CardLstClose");

            // Lending: the neighbour's request in chat (tip 132) opens the picker on the player's
            // engineers; the card picked goes to work in the neighbour's main building.
            NetPlayer.C2S_GM("askrent 2");
            Host.Run(0.3f);
            NetFriend.C2S_FindFriendChat(neighbour.Pid, "请租给我1级主城一个工程师品质的雇员，谢谢", 2);
            Until(() => CPersonCardLstDlg.g_Instance != null && Cards(CPersonCardLstDlg.g_Instance.g_CardParent).Count == 1);
            int lent = Employee.Instance().GetGrade(2)[0].nId;
            Click("MainPersonItem(Clone)");
            Until(() => Employee.Instance().FindDataByID(lent).nState == EmployeData.EMPLOYEE_STATE_FRIEND_RENT);
            lock (server.World)
            {
                Assert.Contains(lent, neighbour.Town(0).Main.Emps);
            }
        });
    }

    [Fact]
    public void EmployeeList_SortedFiltersPages_Details_AttributeCard()
    {
        InTown((server, me) =>
        {
            lock (server.World)
            {
                var rnd = new System.Random(1);
                for (int i = 0; i < 16; i++)
                {
                    me.Employees.Add(Emp.New(me, 1, rnd));
                }
                me.Bag.Add(new Dictionary<string, int> { { "idx", 501 }, { "type", 2 }, { "type2", 4 }, { "num", 1 }, { "restTime", -1 }, { "quality", 1 } });
            }
            Employee.Instance().ClearEmployData();      // the cards added above come with the next fetch
            NetPlayer.C2S_EnterBag();
            Until(() => ToolsCard.Instance().GetCount() == 1);
            CPersonListDlg.SetShow(true);
            Until(() => CPersonListDlg.Instance() != null && Items().Count == 10);
            CPersonListDlg dlg = CPersonListDlg.Instance();
            Assert.Equal("专家", Attr(Items()[0], "m_Level"));            // highest level first
            Seen("m_TextR: \"3\"");
            Click("NextPageBtn");
            Click("NextPageBtn");
            Assert.Single(Items());
            Seen("m_TextL: \"3\"");
            Assert.True(Items()[0].g_ImageUp.activeSelf);               // a clerk, with a card of its level
            Click("LvBBtn");
            Assert.Single(Items());
            Assert.Equal("工程师", Attr(Items()[0], "m_Level"));
            Assert.False(Items()[0].g_ImageUp.activeSelf);              // the same card, no card of its level
            Click("LvCBtn");
            Click("PrevPageBtn");                                        // a filter starts at page 1
            Assert.Equal(10, Items().Count);
            Seen("m_TextL: \"1\"");

            // Details: where the card works and its attribute sum.
            Click("PersonItem(Clone)#1");
            Emp card;
            lock (server.World)
            {
                card = me.Employees.First(e => e.Id.ToString() == Attr(Items()[0], "m_Name"));
            }
            Until(() => dlg.m_DescObj.activeSelf && Attr(dlg, "m_AbilityValue") == (card.Tech + card.Admin + card.Busi).ToString());

            // An attribute card raises it by 10 each; the result shows in the merge view.
            Click("UpAbilityBtn");
            Click("m_Btn1");
            Until(() => dlg.MergeScoll.activeSelf);
            Host.Run(1.2f);                                               // the card flips over
            Assert.Equal(card.Tech.ToString(), Attr(dlg.MergeScoll.GetComponentInChildren<CPersonItem>(), "m_TEC"));
            Seen("PersonItem(Clone): button \"职员 " + card.Id + " " + card.Tech);
            Assert.Equal(card.Tech, Employee.Instance().FindDataByID(card.Id).nTech);
            Assert.Equal(0, ToolsCard.Instance().GetCount());
            Click("MergeCloseBtn");
            Assert.False(dlg.MergeScoll.activeSelf);
            Assert.Equal(21, Employee.Instance().GetCount());
        });
    }

    [Fact]
    public void PersonnelOffice_FreeAndPaidDraws_TenForGold()
    {
        InTown((server, me) =>
        {
            CGame.Instance().luaenv.Global.Get<XLua.LuaFunction>("showEmployee").Call(true);
            Until(() => CPersonCenterDlg.Instance() != null);
            CPersonCenterDlg dlg = CPersonCenterDlg.Instance();
            Assert.False(dlg.m_OneScorll.activeSelf);

            // The first single draw is free and restarts its countdown; the card flips over.
            Click("SeniorOneBtn");
            Until(() => dlg.m_OneScorll.activeSelf);
            Host.Run(1.2f);
            Seen("m_Time: \"00:09:59\"");                                  // one countdown, not also the one from opening
            Emp drawn;
            lock (server.World)
            {
                drawn = me.Employees.Last();
                Assert.Equal(20000, me.Usd);
            }
            Assert.Equal(drawn.Id.ToString(), Attr(dlg.m_OneCard.GetComponentInChildren<CPersonItem>(), "m_Name"));
            Assert.NotNull(Employee.Instance().FindDataByID(drawn.Id));

            // The next one is paid; ten for gold fill the ten-card view; then gold runs short.
            Click("SeniorOneBtn");
            Until(() => CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value == 19000);
            Click("OneResultOk");
            Click("EliteTenBtn");
            Until(() => dlg.m_TenScroll.activeSelf);
            Assert.Equal(10, dlg.m_TenCard.GetComponentsInChildren<CPersonItem>().Length);
            Click("TenResultOk");
            Click("EliteTenBtn");
            Host.Run(0.5f);
            Assert.False(dlg.m_TenScroll.activeSelf);
            lock (server.World)
            {
                Assert.Equal(17, me.Employees.Count);
                Assert.Equal(20, me.Gold);
            }
        });
    }

    [Fact]
    public void University_ThreeClerksLocked_CostBox_MergedToAnEngineer()
    {
        InTown((server, me) =>
        {
            CUniversityDlg.SetShow(true);
            Until(() => CUniversityDlg.Instance() != null);
            CUniversityDlg dlg = CUniversityDlg.Instance();
            Until(() => Cards(dlg.CardParent).Count == 1);                 // the highest level with free cards: the expert
            Click("Lv1Btn");
            Assert.Equal(3, Cards(dlg.CardParent).Count);
            // Two clerks locked, then the engineer: the clerks' slots are emptied.
            Click("MainPersonItem(Clone)#1");
            Click("MainPersonItem(Clone)#1");
            Click("Lv2Btn");
            Click("MainPersonItem(Clone)#1");
            Assert.Equal(1, dlg.GetLockCount());
            Click("Lv1Btn");
            for (int i = 0; i < 3; i++)
            {
                Click("MainPersonItem(Clone)#1");                         // each locked card leaves the list
            }
            Assert.Empty(Cards(dlg.CardParent));
            Assert.Equal(3, dlg.GetLockCount());

            Click("MergeBtn");
            Until(() => Host.ScreenText().Contains("需要消耗500美金，是否继续？"));
            Click("m_OkBtn");
            Until(() => dlg.MergeScoll.activeSelf);
            Assert.Equal(0, dlg.GetLockCount());
            lock (server.World)
            {
                Assert.Equal(new[] { 2, 2, 3 }, me.Employees.Select(e => e.Level).OrderBy(l => l));
                Assert.Equal(19500, me.Usd);
            }
            Assert.Equal(3, Employee.Instance().GetCount());
            Host.Run(1.2f);
            Seen("PersonItem(Clone): button \"工程师 ");
            Click("MergeOkBtn");
            Assert.False(dlg.MergeScoll.activeSelf);
        });
    }

    // ---- helpers ----

    static void Seen(string text)
    {
        string screen = Host.ScreenText();
        Assert.True(screen.Contains(text), "not on the screen: " + text + "\n" + screen);
    }

    static List<CPersonItem> Items()
    {
        return CPersonListDlg.Instance().CardParent.GetComponentsInChildren<CPersonItem>().ToList();
    }

    static string Attr(CUnityDialog d, string name)
    {
        return (string)d.GetAttrVal(name, "Text");
    }

    // An oil field built next to the city's roads (finished at once by the GM command); its id.
    static int OilField()
    {
        NetTown.C2S_AddBuilding(0, 140101, CGround.g_Instance.GetGridIdx(44, 18), 2);
        Until(() => CGround.g_Instance.GetBuildingByID(3) != null);
        NetPlayer.C2S_GM("finish");
        Until(() => !CGround.g_Instance.GetBuildingByID(3).InUpgrading());
        return 3;
    }

    static CMainPersonDlg OpenPanel(int bid)
    {
        CTown.instance.BuildingSelect(CGround.g_Instance.GetBuildingByID(bid));
        Until(() => CMainPersonDlg.Instance() != null && CMainPersonDlg.Instance().g_BuildingName.text != "");
        return CMainPersonDlg.Instance();
    }

    static List<CMainPersonItem> Cards(GameObject parent)
    {
        return parent.GetComponentsInChildren<CMainPersonItem>().ToList();
    }

    // A typed click that must find its object.
    static void Click(string name)
    {
        TextWriter out0 = Host.Out;
        var log = new StringWriter();
        Host.Out = log;
        try
        {
            Host.Command("click " + name);
        }
        finally
        {
            Host.Out = out0;
        }
        Assert.True(log.ToString() == "", log + Host.ScreenText());
    }

    static void InTown(Action<Server, PlayerState> body)
    {
        string persist = Path.Combine(Path.GetTempPath(), "staff_" + Guid.NewGuid().ToString("N"));
        var server = new Server { LoginPort = 0, GamePort = 0, DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") };
        server.Start();
        int loginPort = Global.s_LoginPort;
        Employee.Instance().ClearEmployData();      // caches of the process, as a fresh start has them
        ToolsCard.Instance().ClearToolsCardData();
        try
        {
            BootTests.StartGame(persist);
            Global.s_LoginPort = server.LoginPort;
            Host.Command("click m_LandBtn");
            Until(() => CTown.instance is CCity && CGround.g_Instance.GetBuildingByID(1) != null);
            PlayerState me;
            lock (server.World)
            {
                me = server.World.Players.Values.First(p => p.Session != null);
            }
            body(server, me);
        }
        finally
        {
            Global.s_LoginPort = loginPort;
            BootTests.EndGame(persist);
            server.Stop();
            Employee.Instance().ClearEmployData();
            ToolsCard.Instance().ClearToolsCardData();
        }
    }

    // Runs frames (the network answers in real time) until the condition holds.
    static void Until(Func<bool> done, [CallerLineNumber] int line = 0)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "line " + line + " timed out; screen:\n" + Host.ScreenText());
            Host.Step();
            Thread.Sleep(5);
        }
    }
}
