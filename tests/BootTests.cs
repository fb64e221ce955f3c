using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Xunit;

// The start: the first scene built as the start program does, run until the first screen.
// StartGame/EndGame are the one way a test starts and ends the game in this process.
[Collection("Engine")]
public class BootTests
{
    [Fact]
    public void FirstStartUnpacksAndShowsLandServerDlg_SecondStartSkipsUnpack()
    {
        string persist = Path.Combine(Path.GetTempPath(), "boot_" + Guid.NewGuid().ToString("N"));
        try
        {
            string screen = StartGame(persist);
            Assert.Contains("[LandServerDlg(Clone)]", screen);
            Assert.Contains("m_LandBtn: button \"登录\"", screen);
            Assert.Contains("m_SignBtn: button \"注册\"", screen);
            Assert.DoesNotContain("(disabled)", screen);
            Assert.True(File.Exists(Path.Combine(persist, "Assets/Assets.manifest")));
            Assert.True(File.Exists(Path.Combine(persist, "Assets/LuaScript/MainUI.lua")));

            // A second start with the same folder finds the manifest and neither fetches nor unpacks the package.
            string pak = Path.Combine(persist, "Assets_0_0_0.pak");
            DateTime written = File.GetLastWriteTimeUtc(pak);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                WorkingDirectory = persist,
            };
            psi.EnvironmentVariables["GAME_DATA"] = persist;
            psi.EnvironmentVariables["GAME_SERVER"] = "127.0.0.1";
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write("wait 1.5\nshow\nquit\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.Contains("m_LandBtn: button", output);
                Assert.DoesNotContain("unpack", output);
            }
            Assert.Equal(written, File.GetLastWriteTimeUtc(pak));
        }
        finally
        {
            EndGame(persist);
        }
    }

    // Starts the game on a fresh data folder as the start program does and runs frames until the
    // land-server dialog shows (or a frame limit); returns the screen.
    internal static string StartGame(string persist)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", persist);
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1");
        Host.RealTime = false;
        OnceTablesCleared();
        Program.Start();
        string screen = "";
        for (int i = 0; i < 3000 && !screen.Contains("[LandServerDlg"); i++)
        {
            Host.Step();
            Thread.Sleep(1);    // the unpack runs on its own thread
            screen = Host.ScreenText();
        }
        return screen;
    }

    // The end of the process: dialogs closed, every object destroyed (CGame.OnDestroy drops the
    // world and the network), the data folder removed.
    internal static void EndGame(string persist)
    {
        DialogManager.Destroy();
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Object.Destroy(go);
        }
        Host.Step();
        OnceTablesCleared();
        if (Directory.Exists(persist))
        {
            Directory.Delete(persist, true);
        }
    }

    // CGame.Init fills these once per process with Add (a second fill throws); empty them as a fresh process has them.
    static void OnceTablesCleared()
    {
        Netprotocol.Instance().GetS2CProtocol().Clear();
        S2CMethodHandler.s_NetFun = new System.Collections.Generic.Dictionary<int, S2CMethodHandler.ProHandle>();
        ((IDictionary)typeof(CDataCoroutinue).GetField("s_AllOrder", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // The cached tables too: DialogManager.Destroy empties the rows of j_DlgPath (CDlgTag.OnDestroy).
        typeof(CDataManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
