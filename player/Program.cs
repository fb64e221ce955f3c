using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

// The start program: the host's part. Builds the first scene, runs the frames in real time, takes
// typed commands from standard input and prints the screen on `show`.
// Settings (environment variable, or the option --name value):
//   GAME_DATA   the persistent data folder           (default: ./persistent)
//   GAME_SERVER the server address for every connection the client opens (default: 127.0.0.1)
//   JKSDK_NAME, JKSDK_OPENID  the sign-in stand-in's user
public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
            Environment.SetEnvironmentVariable(args[i].TrimStart('-').ToUpperInvariant(), args[i + 1]);
        Start();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!Host.QuitRequested)
        {
            string line;
            if (lines.TryTake(out line))
                Host.Command(line);
            else if (lines.IsCompleted)
                break;
            else
                Host.Step();
        }
        Host.Shutdown();
        // The network threads do not end by themselves.
        Environment.Exit(0);
        return 0;
    }

    // Applies the settings and builds the first scene; the tests start the game the same way.
    public static void Start()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        Host.Init(Environment.GetEnvironmentVariable("GAME_DATA") ?? "persistent", dir, dir);
        Global.s_ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1";
        Scenes.BuildFirst();
    }
}
