using System;
using StandInServer;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CommandTests
{
    static void Dump(string tag) { System.IO.File.AppendAllText("/tmp/h17_out.txt", "----- " + tag + "\n" + Host.ScreenText() + "\n"); }
    static void Tap(CBuilding b) { Vector3 p = TownTests.ScreenOf(b); Host.Command("tap " + p.x + " " + p.y); }

    [Fact]
    public void Explore()
    {
        var log = new System.IO.StreamWriter("/tmp/h17_log.txt") { AutoFlush = true };
        Console.SetError(log);
        Host.Out = log;
        TownTests.InTown(server =>
        {
            CBuilding main = CGround.g_Instance.GetBuildingByID(1);
            Tap(main);
            CTownMainDlg bar = UnityEngine.Object.FindObjectOfType<CTownMainDlg>();
            log.WriteLine("=== bar " + bar.transform.parent.name + " " + bar.gameObject.activeSelf);
            log.WriteLine("=== click Upgrade");
            Host.Command("click Upgrade");
            log.WriteLine("=== clicked " + bar.m_MyObj.activeSelf + " " + (bar.transform.parent == null ? "null" : bar.transform.parent.name) + " " + bar.m_IsRelease);
            TownTests.Until(() => main.InUpgrading());
            Dump("after upgrade");
            Tap(main);
            Host.Run(1.5f);
            Dump("bar in upgrade");
            Host.Command("click UpgradeImmediately");
            Dump("tips");
            Host.Command("click m_Btn1");
            Host.Run(0.5f);
            Dump("after clear");
            CBuilding rock = CGround.g_Instance.GetBuildingByID(2);
            Tap(rock);
            Host.Command("click Dismantle");
            Host.Command("click m_Btn1");
            Host.Run(0.5f);
            Dump("after dismantle");
            Host.Command("click SignBtn");
            Host.Run(0.5f);
            Dump("shop");
            Host.Command("click Buy140101");
            Host.Run(0.5f);
            Dump("preview");
            Host.Command("click Create");
            Host.Run(0.5f);
            Dump("created");
            Assert.True(false);
        });
    }
}
