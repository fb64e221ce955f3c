using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Core jobs on the engine stand-in: the timer, the data base's callbacks, the handler table and
// the Lua agent's listener.
[Collection("Engine")]
public class CoreTests
{
    // A one-shot whose completion adds its own type again runs again; one added and removed before
    // the next tick never fires; the server clock advances from its sync.
    [Fact]
    public void TimerRestartsFromCompletion_RemovedBeforeTickNeverFires_ServerClockAdvances()
    {
        GameObject go = new GameObject("timer");
        CTimer timer = go.AddComponent<CTimer>();
        timer.InitAll();
        timer.Reload();
        int done = 0, removed = 0;
        Action<object[]> again = null;
        again = p => { if (++done < 2) timer.AddUpdateFun(1, 0.01f, 0f, null, again); };
        timer.AddUpdateFun(1, 0.01f, 0f, null, again);
        timer.AddUpdateFun(2, 0.01f, 0f, null, p => removed++);
        timer.RemoveUpdateFun(2);
        timer.SetSerTime(1000);
        for (int i = 0; i < 10; i++)
        {
            Thread.Sleep(20);
            Host.Step();
        }
        Assert.Equal(2, done);
        Assert.Equal(0, removed);
        Assert.True(timer.GetCurSerTime() >= 1000.15f);
        Object.Destroy(go);
        Host.Step();
    }

    class Data : CDataBase
    {
        public void Change() { RunCall("lv", 1, 2); }
    }

    [Fact]
    public void LateCallbacksRunAfterTheNormalOnes()
    {
        Data data = new Data();
        string calls = "";
        data.AddCallBack("a", "lv", (o, n) => calls += "normal ", CDataBase.CALLTYPE.CallNormal);
        data.AddCallBack("b", "lv", (o, n) => calls += "late", CDataBase.CALLTYPE.CallLate);
        data.Change();
        Assert.Equal("normal late", calls);
    }

    // Release empties the handler table for a second init.
    [Fact]
    public void HandlersInitAgainAfterRelease()
    {
        S2CMethodHandler.Release();
        S2CMethodKeygen.init();
        Assert.True(S2CMethodHandler.s_NetFun.ContainsKey(2));
    }

    // The agent stops listening when its object is destroyed (a scene change).
    [Fact]
    public void DestroyedLuaAgentStopsListening()
    {
        GameObject go = new GameObject("agent");
        CGameLuaAgent agent = go.AddComponent<CGameLuaAgent>();
        Host.Step();
        ArrayList listeners = (ArrayList)typeof(CEventMessageManager).GetField("mListeners", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(CSingleton<CEventMessageManager>.Instance);
        Assert.Contains(agent, listeners.Cast<object>());
        Object.Destroy(go);
        Host.Step();
        Assert.DoesNotContain(listeners.Cast<object>(), l => ReferenceEquals(l, agent));
    }
}
