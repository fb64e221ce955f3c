using System;
using System.Collections.Generic;
using StandInServer;
using Xunit;
using Xunit.Abstractions;
[Collection("Engine")]
public class ScratchH14
{
    readonly ITestOutputHelper o;
    public ScratchH14(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Flow()
    {
        string persist = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "h14s_" + Guid.NewGuid().ToString("N"));
        var server = new Server { LoginPort = 0, GamePort = 0 };
        server.DataDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        var sw = new System.IO.StringWriter();
        try
        {
            BootTests.StartGame(persist);
            server.Start();
            Global.s_LoginPort = server.LoginPort;
            UnityEngine.Host.Out = sw;
            UnityEngine.Host.RealTime = true;
            foreach (string c in System.IO.File.ReadAllLines("/tmp/h14/cmds.txt"))
                UnityEngine.Host.Command(c);
        }
        catch (Exception e) { sw.WriteLine("EXC " + e); }
        finally { UnityEngine.Host.Out = Console.Out; o.WriteLine(sw.ToString()); server.Stop(); Global.s_LoginPort = 7001; BootTests.EndGame(persist); }
    }
}
