using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;
using Xunit;

[Collection("Engine")]
public class LuaBridgeTests
{
    // Lua reaches a type through its generated wrapper (ServerConstDB's constructor, CTimer's
    // methods, CTipsManager's "no constructor" error) and a type without one by reflection (CTool).
    [Fact]
    public void LuaReachesWrappedAndReflectedTypes()
    {
        LuaEnv env = new LuaEnv();
        object[] r = env.DoString(@"
            local ok, err = pcall(function() return CS.CTipsManager() end)
            local timer = CS.CTimer()
            return CS.ServerConstDB(), err, timer:GetCurSerTime(), CS.CTool.GetCoin(1234567)");
        Assert.IsType<ServerConstDB>(r[0]);
        Assert.Contains("CTipsManager does not have a constructor", (string)r[1]);
        Assert.IsType<double>(r[2]);
        Assert.Equal(CTool.GetCoin(1234567), r[3]);
        env.Dispose();
    }

    // C# calls a Lua global and reads the table it returns as CBuilding does; a Lua error comes
    // back as an exception carrying Lua's message.
    [Fact]
    public void CSharpCallsLuaAndReadsTheTable()
    {
        LuaEnv env = new LuaEnv();
        env.DoString("function GetBuildDebuff(town, bid) return {town, bid, 7} end function Fail() error('broken') end");
        LuaTable t = (LuaTable)env.Global.Get<LuaFunction>("GetBuildDebuff").Call(3, 42)[0];
        Assert.Equal(3, t.Length);
        Assert.Equal(42L, (long)t[(object)2]);
        Assert.Equal(7L, t.Get<int, long>(3));
        LuaException e = Assert.Throws<LuaException>(() => env.Global.Get<Action>("Fail")());
        Assert.Contains("broken", e.Message);
        env.Dispose();
    }

    // In the started game, Lua makes a LuaUnityDialog with CDialogBase.CreateLuaDialog (LuaScreen):
    // its script runs in its own environment, the injection and self land there, and its hooks fire
    // from the dialog's calls, the frames, a button and the close. Then C# opens a Lua screen as
    // CMyMainDlg does (showBankDlg) and it shows on the screen until its close button.
    [Fact]
    public void LuaDialogHooksFireAndLuaScreenShows()
    {
        string persist = Path.Combine(Path.GetTempPath(), "luabridge_" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", persist);
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1");
        Host.RealTime = false;
        Netprotocol.Instance().GetS2CProtocol().Clear();
        Program.Start();
        try
        {
            for (int i = 0; i < 3000 && !Host.ScreenText().Contains("[LandServerDlg"); i++)
            {
                Host.Step();
                Thread.Sleep(1);
            }
            File.WriteAllText(Path.Combine(persist, "Assets/LuaScript/hooks.lua"), @"
                local function note(s) _G.hookLog = (_G.hookLog or '') .. s .. ' ' end
                mine = true
                function awake() note('awake ' .. title.text .. ' ' .. self.name) end
                function InitAll() note('InitAll') end
                function Reload() note('Reload') end
                function start() note('start') end
                function update() if not updated then updated = true note('update') end end
                function OnMessage(id) note('msg' .. id) require('LuaScreen').Close('Test') end
                function OnValueChange() note('OnValueChange') end
                function BeginDrag() note('BeginDrag') end
                function ReleaseAll() note('ReleaseAll') end
                function DeleteAll() note('DeleteAll') end
                function ondestroy() note('ondestroy') end");
            LuaEnv env = CGame.Instance().luaenv;
            env.DoString("require('LuaScreen').Open('Test', 'Lua/Mail', 'hooks')");
            Host.Step();
            LuaUnityDialog dlg = (LuaUnityDialog)env.DoString("return require('LuaScreen').Get('Test')")[0];
            dlg.OnValueChange();
            dlg.BeginDrage();
            Host.Command("click Mail(Clone)/m_CloseBtn");
            UnityEngine.Object.Destroy(dlg.gameObject);
            Host.Step();
            Assert.Equal("awake 邮件 Mail(Clone) InitAll Reload start update OnValueChange BeginDrag msg1 ReleaseAll DeleteAll ondestroy ",
                env.Global.Get<string>("hookLog"));
            Assert.Null(env.Global.Get<object>("mine"));

            env.Global.Get<LuaFunction>("showBankDlg").Call(true);
            Host.Step();
            Assert.Contains("[Bank(Clone)]\n  m_Title: \"银行\"\n  m_CloseBtn: button \"关闭\"", Host.ScreenText());
            Host.Command("click Bank(Clone)/m_CloseBtn");
            Assert.DoesNotContain("[Bank", Host.ScreenText());
        }
        finally
        {
            DialogManager.Destroy();
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                UnityEngine.Object.Destroy(go);
            }
            Host.Step();
            Netprotocol.Instance().GetS2CProtocol().Clear();
            Directory.Delete(persist, true);
        }
    }
}
