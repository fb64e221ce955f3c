using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using Xunit;

// The town, logged in from the start on an in-process server stand-in as a player does: the city
// built from s2csceneinfo, touch, switching places, roads and power, the grid's landable checks.
[Collection("Engine")]
public class TownTests
{
    // Boots, logs in on an in-process server stand-in, waits for the city; runs `body`, then ends.
    internal static void InTown(Action<Server> body)
    {
        string persist = Path.Combine(Path.GetTempPath(), "town_" + Guid.NewGuid().ToString("N"));
        Server server = new Server { LoginPort = 0, GamePort = 0, DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") };
        server.Start();
        int loginPort = Global.s_LoginPort;
        try
        {
            BootTests.StartGame(persist);
            Global.s_LoginPort = server.LoginPort;
            Host.Command("click m_LandBtn");
            Until(() => CTown.instance is CCity && CGround.g_Instance.GetBuildingByID(1) != null);
            body(server);
        }
        finally
        {
            Global.s_LoginPort = loginPort;
            BootTests.EndGame(persist);
            server.Stop();
        }
    }

    // Runs frames (the network answers in real time) until the condition holds.
    internal static void Until(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Host.Step();
            Thread.Sleep(5);
        }
        Assert.True(done(), "timed out; screen:\n" + Host.ScreenText());
    }

    // A point of the building on the screen, left of its centre (the town's main dialog keeps a
    // panel right of the screen's centre).
    internal static Vector3 ScreenOf(CBuilding b)
    {
        return Camera.main.WorldToScreenPoint(b.transform.position + new Vector3(-b.tileSize.x * 1.5f, 0, 0));
    }

    internal static int Grid(int x, int y)
    {
        return CGround.g_Instance.GetGridIdx(x, y);
    }

    [Fact]
    public void SceneInfoBuildsTheCity_TouchSelectsPansDrags_OilFieldAndBack_Visit()
    {
        InTown(server =>
        {
            CGround ground = CGround.g_Instance;
            CBuilding main = ground.GetBuildingByID(1);
            Assert.Equal(new Vector2(43, 23), main.tilePos);
            Assert.True(main.m_ElectricityState);
            string screen = Host.ScreenText();
            Assert.Contains("[Town City(Clone): scene 0 of player", screen);
            Assert.Contains("main_1 \"主城\" Lv1 id 1 grid 43,23 size 4x4", screen);
            Assert.Contains("rock_1 \"岩石\" Lv1 id 2 grid 49,29", screen);
            Assert.Contains("roads: 43,20 Road_1; 43,21 Road_2; 43,22 Road_1", screen);

            // A tap selects the building under it; a drag on the ground pans, inside the map's bounds.
            Vector3 p = ScreenOf(main);
            Host.Command("tap " + p.x + " " + p.y);
            Assert.Same(main, CTown.instance.SelBuilding);
            CTown.instance.BuildingSelect(null);
            Transform root = CTown.instance.TownCamera.m_MyTran;
            float z = root.position.z;
            Host.Command("drag 400 300 400 650");
            Assert.True(root.position.z < z - 5);
            for (int i = 0; i < 6; i++)
            {
                Host.Command("drag 100 550 1200 550");
            }
            Ray corner = Camera.main.ViewportPointToRay(new Vector3(0, 0, 1));
            float enter;
            CTown.instance.g_XZPlane.Raycast(corner, out enter);
            Assert.InRange(corner.GetPoint(enter).x, -225.5f, -224.5f);

            // A preview that has not landed follows a drag from it and is tinted by its spot.
            CBuilding well = ground.BuildingAdd(140101);
            well.Move(40, 22);
            CTown.instance.BuildingSelect(well);
            Assert.Same(well, CTown.instance.SelBuilding);
            ground.SetCamereObjPos(well.transform.position);
            Vector3 from = ScreenOf(well), to = Camera.main.WorldToScreenPoint(main.transform.position);
            Host.Command("drag " + from.x + " " + from.y + " " + to.x + " " + to.y);
            Assert.NotEqual(new Vector2(40, 22), well.tilePos);
            Assert.False(well.g_Landable);
            well.Move(38, 22);
            Assert.True(well.g_Landable);
            CTown.instance.BuildingDelete();

            // The oil field and back; another player's city and home.
            Assert.True(CWorld.g_instance.JumpOilField());
            Until(() => CTown.instance is COilField && CGround.g_Instance.GetBuildingByID(1) != null);
            Assert.Equal(1, CTown.instance.TownID);
            Assert.Contains("[Town OilField(Clone): scene 1", Host.ScreenText());
            CWorld.g_instance.ChangePlace();
            Until(() => CTown.instance is CCity && CGround.g_Instance.GetBuildingByID(1) != null);
            int neighbour = server.World.Accounts["neighbour"].Player.Pid;
            NetTown.C2S_GetOtherList(neighbour);
            Until(() => CTown.instance.g_PlayerId == neighbour && CGround.g_Instance.GetBuildingByID(1) != null);
            Assert.False(CTown.instance.g_IsMy);
            CWorld.g_instance.JumpMainCity(true);
            Until(() => CTown.instance.g_IsMy && CGround.g_Instance.GetBuildingByID(1) != null);
        });
    }

    // Moving a built oil field by touch: a drag from it when selected lifts it; onto the main building
    // Unqualified shows and nothing can be confirmed; deselected it goes back; on a free spot its
    // Confirm sign sends c2smovbuilding and the server's push lands it there.
    [Fact]
    public void DragLiftsABuiltBuilding_ConfirmMovesIt_BlockedOrDeselectedGoesBack()
    {
        InTown(server =>
        {
            CGround ground = CGround.g_Instance;
            NetTown.C2S_AddBuilding(0, 140101, Grid(47, 18), 2);
            Until(() => ground.GetBuildingByID(3) != null);
            CBuilding well = ground.GetBuildingByID(3);
            ground.SetCamereObjPos(well.transform.position);
            Host.Step();
            Vector3 p = ScreenOf(well), off = p - Camera.main.WorldToScreenPoint(well.transform.position);
            Vector3 to = Camera.main.WorldToScreenPoint(ground.GetBuildingByID(1).transform.position);
            Host.Command("tap " + p.x + " " + p.y);
            Host.Command("drag " + p.x + " " + p.y + " " + to.x + " " + to.y);
            Assert.Contains("grid " + well.tilePos.x + "," + well.tilePos.y + " size 3x3 placing (blocked): Unqualified", Host.ScreenText());
            Assert.False(well.g_ComfirmBtn.activeInHierarchy);
            CTown.instance.BuildingSelect(null);
            Assert.True(well.g_Landed);
            Assert.Equal(new Vector2(47, 18), well.tilePos);

            to = Camera.main.WorldToScreenPoint(ground.TilePosToWorldPos(new Vector2(49, 24), well.tileSize)) + off;
            Host.Command("tap " + p.x + " " + p.y);
            Host.Command("drag " + p.x + " " + p.y + " " + to.x + " " + to.y);
            Vector2 at = well.tilePos;
            Assert.True(Vector2.Distance(at, new Vector2(49, 24)) < 2 && well.g_Landable && !well.g_Landed, at.ToString());
            Host.Command("click Confirm");
            Until(() => well.g_Landed);
            Assert.Equal(at, well.tilePos);

            // The server refuses an occupied spot and a closed one with their tip codes.
            NetTown.C2S_MoveHouse(0, 3, Grid(44, 24), 2);
            Until(() => Host.ScreenText().Contains("格子已占用"));
            NetTown.C2S_MoveHouse(0, 3, Grid(10, 10), 2);
            Until(() => Host.ScreenText().Contains("格子未解锁"));
        });
    }

    // The tap at 300,500, where the closed side menu once took taps, reaches the town: it
    // selects the building under it.
    [Fact]
    public void TapOnTheClosedSideMenusPlace_ReachesTheTown()
    {
        InTown(server =>
        {
            CBuilding main = CGround.g_Instance.GetBuildingByID(1);
            Vector3 at;
            COperate3DCamera.Instance().PickMap(new Vector3(300, 500, 0), out at);
            CTown.instance.TownCamera.m_MyTran.position += main.transform.position - at;
            Host.Step();
            Host.Command("tap 300 500");
            Assert.Same(main, CTown.instance.SelBuilding);
            Assert.DoesNotContain("[CamelGame", Host.ScreenText());
        });
    }

    [Fact]
    public void TownList_OneButtonPerTown_GoesThereAndBack()
    {
        InTown(server =>
        {
            XLua.LuaFunction show = CGame.Instance().luaenv.Global.Get<XLua.LuaFunction>("showTownLstDlg");
            show.Call(true);
            Host.Step();
            Assert.Contains("Town1: button \"油田 Lv1\"", Host.ScreenText());
            Host.Command("click Town1");
            Until(() => CTown.instance is COilField && CGround.g_Instance.GetBuildingByID(1) != null);
            Assert.DoesNotContain("[TownLst", Host.ScreenText());
            show.Call(true);
            Host.Step();
            Host.Command("click Town0");
            Until(() => CTown.instance is CCity && CGround.g_Instance.GetBuildingByID(1) != null);
        });
    }

    // The town objects' helpers on a plain object: SetAllActive reaches inactive children, SetRotateY
    // from a negative turn, the velocity read; a grid whose native init fails is not initialized.
    [Fact]
    public void ObjectHelpers_ActiveRotateVelocity_FailedGridInit()
    {
        GameObject root = new GameObject("player"), child = new GameObject("part");
        child.transform.SetParent(root.transform);
        child.SetActive(false);
        CPlayerBase obj = root.AddComponent<CPlayerBase>();
        obj.InitAll();
        obj.SetAllActive(root.transform, true);
        Assert.True(child.activeSelf);

        obj.SetRotateYImm(-90);
        obj.SetRotateY(30);
        Assert.InRange(root.transform.localEulerAngles.y, 29.9f, 30.1f);

        Host.Step();
        root.transform.position = new Vector3(2, 0, 4);
        obj.m_LastPosition = new Vector3(1, 0, 4);
        Assert.True((obj.m_Velocity - new Vector3(1 / Time.deltaTime, 0, 0)).magnitude < 0.01f);
        Assert.Equal(new Vector3(2, 0, 4), root.transform.position);
        UnityEngine.Object.DestroyImmediate(root);

        new CNavWorld();
        NavWorldManager nav = new NavWorldManager();
        nav.InitMesh(new byte[1], 1, 0, 0, 0, 0, 0);
        Assert.False(nav.initialized);
    }

    [Fact]
    public void GridChecks_RoadsAddAndDelete_PowerFollows()
    {
        InTown(server =>
        {
            CGround ground = CGround.g_Instance;
            Vector2 size = new Vector2(3, 3);
            Assert.True(ground.IsVacant(new Vector2(47, 18), size, 2, 0, 4));      // open and free
            Assert.False(ground.IsVacant(new Vector2(44, 22), size, 2, 0, 4));     // on the main building
            Assert.False(ground.IsVacant(new Vector2(10, 10), size, 2, 0, 4));     // outside the open area
            Assert.False(ground.IsVacantRoad(Grid(43, 21)));                      // a road is there
            Assert.True(ground.IsVacantRoad(Grid(44, 20)));

            // An oil well away from the roads: built, its timer running, without power.
            NetTown.C2S_AddBuilding(0, 140101, Grid(47, 18), 2);
            Until(() => ground.GetBuildingByID(3) != null);
            CBuilding well = ground.GetBuildingByID(3);
            Assert.True(well.InUpgrading());
            float left = well.g_UpgradeTimeLeft;
            Host.Run(1f);
            Assert.True(well.g_UpgradeTimeLeft < left);
            Assert.False(well.m_ElectricityState);
            Assert.Contains("no power building", Host.ScreenText());
            ground.SetWorkingBuildingWorker();      // the city has no building of most site types

            // Road pieces laid from previews up to the well: it gets power.
            for (int x = 44; x <= 46; x++)
            {
                CBuilding road = ground.BuildingAdd(115101);
                road.Move(x, 20);
                CTown.instance.BuildingSelect(road);
                road.OnMessage(2);
                int cell = Grid(x, 20);
                Until(() => ground.GetGridType(cell) == 2);
            }
            Assert.True(well.m_ElectricityState);
            Assert.Contains("roads: 43,20 Road_3; 43,21 Road_2; 43,22 Road_1; 44,20 Road_2; 45,20 Road_2; 46,20 Road_1", Host.ScreenText());

            // Dismantled in the middle: the well loses power.
            NetTown.C2S_RoadDismantle(0, Grid(45, 20));
            Until(() => ground.GetGridType(Grid(45, 20)) == 0);
            Assert.False(well.m_ElectricityState);
            Assert.Null(ground.GetRoad(Grid(45, 20)));
        });
    }
}
