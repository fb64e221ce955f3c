// Stand-in for the game's login and game server: one console process serving both on 127.0.0.1.
// Settings (an option wins over its environment variable):
//   --login-port N  GAMESERVER_LOGIN_PORT  login server port (default 7001, the client's Global.s_LoginPort)
//   --game-port N   GAMESERVER_GAME_PORT   game server port (default 7002)
//   --host ADDR     GAMESERVER_HOST        the game server address sent in s2cconnectgame (default 127.0.0.1)
//   --data DIR      GAMESERVER_DATA        folder with cfg_map.json and cfg_building.json (default Data/ beside the program)
// Each request is logged on stdout, one line, with the replies under it.
using System;
using System.IO;
using System.Threading;

namespace StandInServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            var server = new Server
            {
                LoginPort = int.Parse(Setting(args, "--login-port", "GAMESERVER_LOGIN_PORT", "7001")),
                GamePort = int.Parse(Setting(args, "--game-port", "GAMESERVER_GAME_PORT", "7002")),
                Host = Setting(args, "--host", "GAMESERVER_HOST", "127.0.0.1"),
                DataDir = Setting(args, "--data", "GAMESERVER_DATA", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data")),
            };
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                return 1;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static string Setting(string[] args, string option, string env, string fallback)
        {
            int i = Array.IndexOf(args, option);
            if (i >= 0 && i + 1 < args.Length)
            {
                return args[i + 1];
            }
            string val = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(val) ? fallback : val;
        }
    }
}
