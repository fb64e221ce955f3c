using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using StandInServer;
using Xunit;

public class GameServerLoginTests
{
    // A fast login on the stand-in's login server gets s2cchecksucc and s2cconnectgame; entering
    // the game there gives the player's scenes, and the city's road string has one digit per cell.
    [Fact]
    public void FastLoginLeadsToTheGameServerAndTheCity()
    {
        // The protocol tables are process-wide, so the finally block calls Init again only if they
        // were empty before this test.
        bool tablesWereEmpty = Netprotocol.Instance().GetS2CProtocol().Count == 0;
        // Port 0 lets the server pick free ports, which are read back from LoginPort and GamePort
        // after Start.
        var server = new Server { LoginPort = 0, GamePort = 0 };
        server.DataDir = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data");
        server.Start();
        try
        {
            // Two replies are expected: the check-success frame (name, openid) and then the
            // connect-game frame (ip, port).
            List<Dictionary<string, object>> login = Exchange(server.LoginPort, 2, "c2sfastlogin", 3, "tester", "debug");
            Assert.Equal((int)EnumProtocol.s2cchecksucc, login[0]["int_protoidx"]);
            Assert.Equal("tester", login[0]["str_name"]);
            Assert.NotEmpty((string)login[0]["str_openid"]);
            Assert.Equal("127.0.0.1", login[1]["str_ip"]);
            Assert.Equal(server.GamePort, login[1]["int_port"]);

            using (var game = new TcpClient("127.0.0.1", server.GamePort))
            {
                Dictionary<string, object> info = Exchange(game, 1, "c2sEnterGame", 5, "tester", login[0]["str_openid"])[0];
                Assert.Equal((int)EnumProtocol.s2cplayerinfo, info["int_protoidx"]);
                var scenes = ((object[])info["len_scenelst"]).Cast<Dictionary<string, object>>().ToList();
                Assert.Contains(scenes, s => (int)s["int_idx"] == 0);

                Dictionary<string, object> town = Exchange(game, 1, "c2sgetscene", 10, 0)[0];
                Assert.Equal((int)EnumProtocol.s2csceneinfo, town["int_protoidx"]);
                MapData map = server.World.Tables.CityMap;
                string road = (string)town["str_road"];
                // One character per cell, so a 20 by 10 map gives a 200-character road string.
                Assert.Equal(map.g_Width * map.g_Height, road.Length);
                Assert.True(road.All(c => c == '0' || c == '1') && road.Contains('1'));
                Assert.Contains(((object[])town["len_buildinglst"]).Cast<Dictionary<string, object>>(), b => (int)b["int_uid"] == 1);
            }
        }
        finally
        {
            server.Stop();
            if (tablesWereEmpty)
            {
                Netprotocol.Instance().Init();
            }
        }
    }

    static List<Dictionary<string, object>> Exchange(int port, int replies, string name, params object[] values)
    {
        using (var client = new TcpClient("127.0.0.1", port))
        {
            return Exchange(client, replies, name, values);
        }
    }

    // Sends one request packed by the client's Procnetpack and unpacks `replies` frames with it.
    static List<Dictionary<string, object>> Exchange(TcpClient client, int replies, string name, params object[] values)
    {
        NetworkStream stream = client.GetStream();
        // Read throws after 5 seconds, so a missing reply fails the test instead of hanging it.
        stream.ReadTimeout = 5000;
        byte[] frame = new Procnetpack().Packex(Netprotocol.Instance().GetProObjDatas(name), values);
        stream.Write(frame, 0, frame.Length);
        var result = new List<Dictionary<string, object>>();
        for (int i = 0; i < replies; i++)
        {
            byte[] head = ReadExact(stream, 2);
            // The two-byte header is a big-endian body length: 0x01 0x2C means 300 bytes, which
            // are unpacked without the header.
            result.Add(new Procnetpack().Upackex(ReadExact(stream, (head[0] << 8) | head[1])));
        }
        return result;
    }

    static byte[] ReadExact(NetworkStream stream, int count)
    {
        byte[] buf = new byte[count];
        for (int got = 0; got < count;)
        {
            int n = stream.Read(buf, got, count - got);
            // Read returns 0 only when the peer closed the connection; shorter reads loop until
            // count bytes arrive.
            Assert.True(n > 0, "connection closed");
            got += n;
        }
        return buf;
    }
}
