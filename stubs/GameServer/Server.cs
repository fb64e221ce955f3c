// Stand-in for the game's login and game server: the two loopback listeners (login server and
// game server), one thread per connection reading frames, one lock over the world, and a clock
// that finishes building timers and tells the owner.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandInServer
{
    class Session
    {
        public readonly string Label;
        public PlayerState Player;
        readonly TcpClient m_Client;
        readonly NetworkStream m_Stream;
        readonly object m_SendLock = new object();

        public Session(TcpClient client, string label)
        {
            m_Client = client;
            m_Client.NoDelay = true;
            m_Stream = client.GetStream();
            Label = label;
        }

        public void Send(string name, Dictionary<string, object> fields)
        {
            byte[] frame = Wire.Pack(name, fields);
            Server.Log("  " + Label + " <- " + name + " " + Short(Wire.Describe(fields)));
            lock (m_SendLock)
            {
                try
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    Server.Log("  " + Label + " send failed: " + e.Message);
                }
            }
        }

        static string Short(string s) { return s.Length > 160 ? s.Substring(0, 157) + "..." : s; }

        /// <summary>Reads frames until the peer closes; each payload goes to `handle`.</summary>
        public void Run(Action<Session, byte[]> handle)
        {
            try
            {
                byte[] head;
                while ((head = ReadExact(2)) != null)
                {
                    int len = (head[0] << 8) | head[1];
                    byte[] payload = len > 0 ? ReadExact(len) : null;
                    if (payload == null)
                    {
                        break;
                    }
                    handle(this, payload);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        byte[] ReadExact(int count)
        {
            byte[] buf = new byte[count];
            for (int got = 0; got < count;)
            {
                int n = m_Stream.Read(buf, got, count - got);
                if (n <= 0)
                {
                    return null;
                }
                got += n;
            }
            return buf;
        }

        public void Close()
        {
            m_Client.Close();
        }
    }

    class Server
    {
        public int LoginPort = 7001, GamePort = 7002;
        public string Host = "127.0.0.1";      // the address s2cconnectgame gives the client
        public string DataDir;
        public World World;
        TcpListener m_Login, m_Game;
        Handlers m_Handlers;
        volatile bool m_Running;
        readonly List<Session> m_Sessions = new List<Session>();
        static readonly object s_LogLock = new object();

        public static void Log(string line)
        {
            lock (s_LogLock)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + line);
            }
        }

        /// <summary>
        /// Loads the tables, binds both ports on 127.0.0.1 (port 0 takes a free one; the bound
        /// ports are written back) and starts accepting.
        /// </summary>
        public void Start()
        {
            Wire.Init();
            World = new World(Tables.Load(DataDir));
            m_Handlers = new Handlers(this);
            m_Login = new TcpListener(IPAddress.Loopback, LoginPort);
            m_Game = new TcpListener(IPAddress.Loopback, GamePort);
            m_Login.Start();
            m_Game.Start();
            LoginPort = ((IPEndPoint)m_Login.LocalEndpoint).Port;
            GamePort = ((IPEndPoint)m_Game.LocalEndpoint).Port;
            m_Running = true;
            StartThread(() => Accept(m_Login, "login"));
            StartThread(() => Accept(m_Game, "game"));
            StartThread(Clock);
            Log("login server on 127.0.0.1:" + LoginPort + ", game server on 127.0.0.1:" + GamePort + " (told to clients as " + Host + ")");
        }

        public void Stop()
        {
            m_Running = false;
            m_Login.Stop();
            m_Game.Stop();
            lock (m_Sessions)
            {
                m_Sessions.ForEach(s => s.Close());
            }
        }

        static void StartThread(ThreadStart run)
        {
            new Thread(run) { IsBackground = true }.Start();
        }

        void Accept(TcpListener listener, string label)
        {
            while (m_Running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                var s = new Session(client, label + ":" + ((IPEndPoint)client.Client.RemoteEndPoint).Port);
                lock (m_Sessions)
                {
                    m_Sessions.Add(s);
                }
                Log(s.Label + " connected");
                StartThread(() =>
                {
                    s.Run(Handle);
                    lock (m_Sessions)
                    {
                        m_Sessions.Remove(s);
                    }
                    lock (World)
                    {
                        if (s.Player != null && s.Player.Session == s)
                        {
                            s.Player.Session = null;
                        }
                    }
                    Log(s.Label + " closed");
                });
            }
        }

        void Handle(Session s, byte[] payload)
        {
            string name;
            Dictionary<string, object> req;
            try
            {
                req = Wire.Read(payload, out name);
            }
            catch (Exception e)
            {
                Log(s.Label + " unreadable request (" + payload.Length + " bytes): " + e.Message);
                return;
            }
            Log(s.Label + " " + name + " " + Wire.Describe(req));
            if (req == null)
            {
                return;
            }
            lock (World)
            {
                try
                {
                    m_Handlers.Handle(s, name, req);
                }
                catch (Exception e)
                {
                    Log("  error in " + name + ": " + e);
                }
            }
        }

        // Once a second: finished timers of online players' towns are pushed as s2cupbuilding.
        void Clock()
        {
            while (m_Running)
            {
                Thread.Sleep(1000);
                lock (World)
                {
                    foreach (PlayerState p in World.Players.Values)
                    {
                        if (p.Session != null)
                        {
                            p.Towns.ForEach(t => m_Handlers.PushFinished(p.Session, t));
                        }
                    }
                    m_Handlers.MarketTick(DateTime.Now);
                    m_Handlers.StaffTick(DateTime.Now);
                }
            }
        }
    }
}
