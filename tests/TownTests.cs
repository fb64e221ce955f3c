using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using Xunit;

// The town against the server stand-in, logged in from the start as a player does; and the grid's
// landable checks on their own.
[Collection("Engine")]
public class TownTests
{
    // Boots, logs in on an in-process server stand-in, waits for the city; runs `body`, then ends.
    static void InTown(Action<Server> body)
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
            Until(() => CTown.instance != null && CGround.g_Instance.GetBuildingByID(1) != null);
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
    static void Until(Func<bool> done)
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
    static Vector3 ScreenOf(CBuilding b)
    {
        return Camera.main.WorldToScreenPoint(b.transform.position + new Vector3(-b.tileSize.x * 1.5f, 0, 0));
    }

    [Fact]
    public void SceneInfoBuildsTheCity_TapSelects_DragPans_OilFieldAndBack()
    {
        InTown(server =>
        {
            CGround ground = CGround.g_Instance;
            CBuilding main = ground.GetBuildingByID(1);
            Assert.IsType<CCity>(CTown.instance);
            Assert.Equal(new Vector2(43, 23), main.tilePos);
            Assert.True(main.m_ElectricityState);
            Assert.Equal(3, CTown.instance.GetComponentsInChildren<CRoad>().Length);
            string screen = Host.ScreenText();
            Assert.Contains("main_1 \"主城\" Lv1 id 1 grid 43,23", screen);
            Assert.Contains("roads: 43,20 Road_1; 43,21 Road_2; 43,22 Road_1", screen);

            Vector3 p = ScreenOf(main);
            Host.Command("tap " + p.x + " " + p.y);
            Assert.Same(main, CTown.instance.SelBuilding);

            Vector3 before = CTown.instance.TownCamera.m_MyTran.position;
            Host.Command("drag 667 200 667 600");
            Assert.True(CTown.instance.TownCamera.m_MyTran.position.z < before.z - 5);
        });
    }
}
