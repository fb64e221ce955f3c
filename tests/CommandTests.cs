using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The building command bar (CCommandDlg, opened by a tap on an own building) against the server
// stand-in, logged in from the start: one test per command family.
[Collection("Engine")]
public class CommandTests
{
    static PlayerData Me { get { return CWorld.g_instance.g_MyPlayerData; } }
    static CGround Ground { get { return CGround.g_Instance; } }

    static void Tap(CBuilding b)
    {
        Vector3 p = TownTests.ScreenOf(b);
        Assert.True(Host.Command("tap " + p.x + " " + p.y));
        Assert.Same(b, CTown.instance.SelBuilding);
    }

    static void Click(string name)
    {
        string before = Host.ScreenText();
        Assert.True(Host.Command("click " + name));
        Assert.True(before.Contains(name + ": button"), name + " not on\n" + before);
    }

    // The bar's buttons as "Name:label[price]", in order.
    static string Bar()
    {
        CCommandDlg dlg = CGame._instance.m_BottomUI.GetComponentInChildren<CCommandDlg>();
        return dlg == null ? "" : string.Join("|", dlg.m_Buttons.Select(b => b.name + ":" + b.g_Text.text + (b.g_PriceObj.activeSelf ? "[" + b.g_Price.text + "]" : "")));
    }

    static void Has(string button)
    {
        Assert.True(Bar().Contains(button), button + " not in " + Bar());
    }

    // Seconds left on the upgrade button's countdown label ("升级：4M 58S").
    static int Left()
    {
        Match m = Regex.Match(Bar(), @"UpgradeImmediately:升级：(\d+)M (\d*)");
        Assert.True(m.Success, Bar());
        return int.Parse(m.Groups[1].Value) * 60 + (m.Groups[2].Value == "" ? 0 : int.Parse(m.Groups[2].Value));
    }

    // A server message as the network hands it to its handler.
    static void Push(int id, params object[] kv)
    {
        Dictionary<string, object> d = new Dictionary<string, object> { { "int_protoidx", id } };
        for (int i = 0; i < kv.Length; i += 2)
        {
            d[(string)kv[i]] = kv[i + 1];
        }
        S2CMethodHandler.callFun(d);
    }

    static void Gm(string cmd)
    {
        CTownMainDlg.gmres = "";
        NetPlayer.C2S_GM(cmd);
        TownTests.Until(() => CTownMainDlg.gmres != "");
    }

    // An oil well placed at a free cell by request (its 300 s build running).
    static CBuilding Well(int x, int y)
    {
        int uid = Ground.GetBuildingByID(3) == null ? 3 : 4;
        NetTown.C2S_AddBuilding(0, 140101, TownTests.Grid(x, y), 2);
        TownTests.Until(() => Ground.GetBuildingByID(uid) != null);
        return Ground.GetBuildingByID(uid);
    }

    [Fact]
    public void ShopPlacesABuilding_DragOk_CancelTakesThePreviewAway_RoadToo()
    {
        TownTests.InTown(server =>
        {
            Click("SignBtn");     // menu button 1: c2sgetExtra -> the shop
            TownTests.Until(() => Host.ScreenText().Contains("[ShopDlg"));
            string screen = Host.ScreenText();
            Assert.Contains("Buy140101: button \"油田 1,000\"", screen);
            Assert.Contains("Buy115101: button \"道路", screen);

            Click("Buy140101");
            CBuilding well = CTown.instance.SelBuilding;
            Assert.Equal(0, well.g_BuildingId);
            Assert.Equal("Create:Ok[1,000]|CreateCancel:Cancel", Bar());
            Assert.DoesNotContain("[ShopDlg", Host.ScreenText());
            // Dragged to about 47,18 and placed: c2saddbuilding, the preview goes, the server's building comes.
            Vector3 off = TownTests.ScreenOf(well) - Camera.main.WorldToScreenPoint(well.transform.position);
            Vector3 to = Camera.main.WorldToScreenPoint(Ground.TilePosToWorldPos(new Vector2(47, 18), well.tileSize)) + off;
            Vector3 from = TownTests.ScreenOf(well);
            Assert.True(Host.Command("drag " + from.x + " " + from.y + " " + to.x + " " + to.y));
            Vector2 at = well.tilePos;
            Assert.True(Vector2.Distance(at, new Vector2(47, 18)) < 2 && well.g_Landable, at.ToString());
            Click("Create");
            Assert.Null(CTown.instance.SelBuilding);
            TownTests.Until(() => Ground.GetBuildingByID(3) != null);
            Assert.Equal(at, Ground.GetBuildingByID(3).tilePos);
            TownTests.Until(() => Me.g_Dollar.m_Value == 19000);

            // Cancel: the preview is taken away, nothing is sent.
            Click("SignBtn");
            TownTests.Until(() => Host.ScreenText().Contains("Buy140101"));
            Click("Buy140101");
            Click("CreateCancel");
            Assert.DoesNotContain("placing", Host.ScreenText());
            Assert.Equal("", Bar());
            // Ok on a blocked spot: a tip, the preview goes, nothing is sent.
            Click("SignBtn");
            TownTests.Until(() => Host.ScreenText().Contains("Buy140101"));
            Click("Buy140101");
            CTown.instance.SelBuilding.Move(44, 22);
            Click("Create");
            Assert.Contains("m_Text: \"格子未开启/格子已被占用\"", Host.ScreenText());
            Assert.DoesNotContain("placing", Host.ScreenText());

            // A road piece next to the road's end: c2sroadbuild.
            Click("SignBtn");
            TownTests.Until(() => Host.ScreenText().Contains("Buy115101"));
            Click("Buy115101");
            CTown.instance.SelBuilding.Move(44, 20);
            Click("Create");
            TownTests.Until(() => Ground.GetGridType(TownTests.Grid(44, 20)) == 2);
        });
    }

    [Fact]
    public void UpgradeCountsDown_FinishedWithACardOrGems_TheBarFollows()
    {
        TownTests.InTown(server =>
        {
            Gm("card 10201 1");
            TownTests.Until(() => ToolsCard.Instance().FindDataByType(2, 3, 10201) != null);
            CBuilding main = Ground.GetBuildingByID(1);
            Tap(main);
            Assert.Equal("BdInfo:BdInfo|Info:Info|Upgrade:升级[5,000]|Return:Return", Bar());
            Click("Upgrade");
            TownTests.Until(() => main.InUpgrading() && Me.g_Dollar.m_Value == 15000);
            Tap(main);
            // The countdown label ticks on late slot 1 (in wall-clock seconds); the price follows
            // the tiers (11 minutes: 10.4 -> 11).
            Assert.Equal("BdInfo:BdInfo|Info:Info|UpgradeImmediately:升级:10M [011]|UpTimeCD:UpTimeCD|Return:Return", Bar());
            TownTests.Until(() => Bar().Contains("UpgradeImmediately:升级：9M 5"));
            // The clear-CD card ends it: the bar rebuilds without a countdown (no next level).
            Click("UpTimeCD");
            TownTests.Until(() => !main.InUpgrading() && main.g_BaseData.g_ModelId == "main_2");
            Tap(main);
            Assert.Equal("BdInfo:BdInfo|Info:Info|Return:Return", Bar());
            Assert.Null(ToolsCard.Instance().FindDataByType(2, 3, 10201));
            Assert.Equal(200, Me.g_Gold.m_Value);

            // A new well: its build finished with gems after a yes in the box; the open bar follows.
            CBuilding well = Well(47, 18);
            Tap(well);
            Has("UpgradeImmediately:5M [006]");
            Click("UpgradeImmediately");
            Assert.Contains("m_Content: \"You need cost 6 dimond to finish this work immediately?\"", Host.ScreenText());
            Click("m_Btn1");
            TownTests.Until(() => !well.InUpgrading() && Me.g_Gold.m_Value == 194);
            // Another well's build (300 s, so it has a gem price) ends with the clear-CD card.
            Gm("card 10201 1");
            TownTests.Until(() => ToolsCard.Instance().FindDataByType(2, 3, 10201) != null);
            CBuilding well2 = Well(40, 18);
            // An upgrade-speed aura (type 2) of 300%: the countdown runs three times as fast.
            Push(127, "int_buffId", 900, "int_buffType", 2, "int_effect", 300, "int_scope", 0, "int_restTime", 600, "int_sceneId", 0, "int_buildId", 4);
            Tap(well2);
            Host.Step();
            float t0 = CTool.GetCurrentTime();
            int left0 = Left();
            TownTests.Until(() => CTool.GetCurrentTime() - t0 > 4);
            Assert.InRange((left0 - Left()) / (CTool.GetCurrentTime() - t0), 2.5f, 3.5f);
            Push(128, "int_buffId", 900);
            Tap(well2);
            Click("UpTimeCD");
            TownTests.Until(() => !well2.InUpgrading() && ToolsCard.Instance().FindDataByType(2, 3, 10201) == null);
        });
    }

    [Fact]
    public void RemoveTheObstacle_DismantleARoadAndABuilding_Rotate()
    {
        TownTests.InTown(server =>
        {
            CBuilding rock = Ground.GetBuildingByID(2);
            Tap(rock);
            Assert.Equal("Dismantle:Dismantle|Obstacle:Obstacle[200]|Return:Return", Bar());
            Click("Obstacle");
            Assert.Contains("m_Content: \"You need cost 200 Gold to remove this Obstacle?\"", Host.ScreenText());
            Click("m_Btn2");     // no: nothing happens
            Assert.NotNull(Ground.GetBuildingByID(2));
            Tap(rock);
            Click("Obstacle");
            Click("m_Btn1");
            TownTests.Until(() => Ground.GetBuildingByID(2) == null && Me.g_Gold.m_Value == 0);

            // The road's end piece: c2sroaddismantle.
            CBuilding road = Ground.GetRoad(TownTests.Grid(43, 20));
            Vector3 rp = Camera.main.WorldToScreenPoint(road.transform.position);
            Assert.True(Host.Command("tap " + rp.x + " " + rp.y));
            Assert.Same(road, CTown.instance.SelBuilding);
            Click("Dismantle");
            Click("m_Btn1");
            TownTests.Until(() => Ground.GetGridType(TownTests.Grid(43, 20)) == 0);

            CBuilding well = Well(47, 18);
            Gm("finish");
            TownTests.Until(() => !well.InUpgrading());
            // Rotate (no button offers it): the server moves it to the new facing.
            Tap(well);
            CCommandDlg dlg = CGame._instance.m_BottomUI.GetComponentInChildren<CCommandDlg>();
            int dir = well.GetCurDir();
            dlg.ButtonClicked(CommandType.ChangeDir);
            TownTests.Until(() => CTown.instance.GetBuildingData(3).g_Dir.m_Value != dir);
            Assert.Equal(CTown.instance.GetBuildingData(3).g_Dir.m_Value, well.GetCurDir());

            Tap(well);
            Click("Dismantle");
            Assert.Contains("m_Title: \"Dismantle ?\"", Host.ScreenText());
            Click("m_Btn1");
            TownTests.Until(() => Ground.GetBuildingByID(3) == null);
            Assert.DoesNotContain("oilfield", Host.ScreenText());
        });
    }

    [Fact]
    public void BoostWithGemsOrCard_ClearADebuff_PricesFollowDollars()
    {
        TownTests.InTown(server =>
        {
            CBuilding well = Well(47, 18), well2 = Well(40, 18);
            Gm("finish");
            TownTests.Until(() => !well.InUpgrading() && !well2.InUpgrading());

            // Gems: exploit 10 / speedUpMiningCosts 10 = 1; then the boost label ticks on slot 8.
            Tap(well);
            Has("UpProductImmediately:UpProductImmediately[001]");
            Click("UpProductImmediately");
            Click("m_Btn1");
            TownTests.Until(() => ServerAuraData.Instance().GetAuraTime(3, 1) > 0 && Me.g_Gold.m_Value == 199);
            Tap(well);
            string boost = Bar();
            Has("InUpProduct:加产:9M 5");
            TownTests.Until(() => Bar() != boost && Bar().Contains("InUpProduct:加产:9M 5"));
            Assert.False(Bar().Replace("InUpProduct", "").Contains("UpProduct"), Bar());

            // A card: the boost without gems.
            Gm("card 10111 1");
            TownTests.Until(() => ToolsCard.Instance().FindDataByType(2, 3, 10111) != null);
            Tap(well2);
            Click("UpProduct");
            TownTests.Until(() => ServerAuraData.Instance().GetAuraTime(4, 1) > 0);
            Assert.Equal(199, Me.g_Gold.m_Value);
            // c2sGetBuff lists the town's live auras again (as on entering it).
            ServerAuraData.Instance().Clear();
            NetPlayer.C2S_GetBuff();
            TownTests.Until(() => ServerAuraData.Instance().GetAuraTime(3, 1) > 0 && ServerAuraData.Instance().GetAuraTime(4, 1) > 0);

            // Damage on the first well: its price (1000 * 10% = 100 dollars) turns red when dollars
            // fall short and back when they return; cleared for dollars.
            Gm("debuff 3 3");
            TownTests.Until(() => ServerAuraData.Instance().GetAuraTime(3, 3) > 0);
            Tap(well);
            Has("DamageState:DamageState[100]");
            CCommandButton damage = CGame._instance.m_BottomUI.GetComponentsInChildren<CCommandButton>().First(b => b.name == "DamageState");
            Assert.Equal(Color.white, damage.g_Price.color);
            long dollars = Me.g_Dollar.m_Value;
            Gm("usd " + (50 - dollars));
            TownTests.Until(() => damage.g_Price.color == Color.red);
            Gm("usd " + (dollars - 50));
            TownTests.Until(() => damage.g_Price.color == Color.white);
            Click("DamageState");
            Assert.Contains("You need cost 100 dollar to remove debuff damageState?", Host.ScreenText());
            Click("m_Btn1");
            TownTests.Until(() => ServerAuraData.Instance().GetAuraTime(3, 3) == 0 && Me.g_Dollar.m_Value == dollars - 100);

            // Damage of an effect that no buff row lists: the bar is still built, its price 0.
            Push(127, "int_buffId", 900, "int_buffType", 3, "int_effect", 150, "int_scope", 0, "int_restTime", 600, "int_sceneId", 0, "int_buildId", 4);
            Tap(well2);
            Has("DamageState:DamageState[000]");
        });
    }

    // A kind from the shop (the futures exchange): bought, placed and built, its own button opens
    // its screen.
    [Fact]
    public void KindBoughtAndPlaced_ItsButtonOpensItsScreen()
    {
        TownTests.InTown(server =>
        {
            Click("SignBtn");
            TownTests.Until(() => Host.ScreenText().Contains("Buy260101"));
            Click("Buy260101");
            Click("Create");
            TownTests.Until(() => Ground.GetBuildingByID(3) != null);
            CBuilding house = Ground.GetBuildingByID(3);
            Gm("finish");
            TownTests.Until(() => !house.InUpgrading());
            Tap(house);
            Assert.Equal("BdInfo:BdInfo|Dismantle:Dismantle|FutureDeal:FutureDeal|Return:Return", Bar());
            Click("FutureDeal");
            TownTests.Until(() => Host.ScreenText().Contains("[FuCardDealDlg"));
        });
    }

    [Fact]
    public void OwnScreensOpenThroughLua_ReturnCloses()
    {
        TownTests.InTown(server =>
        {
            CBuilding main = Ground.GetBuildingByID(1);
            Tap(main);
            Click("Info");
            TownTests.Until(() => Host.ScreenText().Contains("[OilInfo"));
            Tap(main);
            Click("BdInfo");
            TownTests.Until(() => Host.ScreenText().Contains("[BdInfo"));
            Tap(main);
            Click("Return");
            Assert.Null(CTown.instance.SelBuilding);
            Assert.DoesNotContain("[CommandDlg", Host.ScreenText());
        });
    }
}
