/*
 * Keeps a static clock in step with the server through heartbeat and ping messages. SendHeart and
 * SendPing send the requests, and S2C_Heart and S2C_Ping handle the replies. All four share
 * m_NowTime, m_ServerTime and m_Ping, while AddTime moves the local clock forward between replies.
 */
using System.Collections.Generic;

class NetServer
{
	//----------------------------------------------------------
	// Fields
	//----------------------------------------------------------
	static public int m_ServerTime = 0;  //服务器时间
	static public int m_NowTime;  //服务器当前时间
	static public int m_Ping;  //信息到达时间
	//----------------------------------------------------------
	// Methods
	//----------------------------------------------------------
	public static void CheckHeart()
	{
		SendHeart();
	}

	public static void AddTime(int addtime)
	{
		m_NowTime += addtime;
	}

	public static void SendHeart()
	{
		SGNetWork.Instance().SendObject("c2sheart", 2);
	}

	public static void SendPing()
	{

        SGNetWork.Instance().SendObject("c2sping", 1, m_NowTime);
	}

	#region S2C
	/// <summary>
    /// Socket收到服务端的心跳消息
    /// </summary>
    /// <param name="result"></param>
    public static void S2C_Heart(Dictionary<string, object> result)
    {
        m_ServerTime = (int)result["int_time"];
        // Server time is cut to its low 24 bits, so it wraps back to zero after 0x00ffffff.
        m_ServerTime &= 0x00ffffff;
		// The first heartbeat seeds the local clock straight from the server.
		if(m_NowTime == 0)
		{
			m_NowTime = m_ServerTime;
			return;
		}
		int serverTimeWithPing = m_ServerTime + m_Ping;
		int diff = m_ServerTime + m_Ping - m_NowTime;
		// Handles a wrap of the 24-bit clock between the two values. Local 0x00fffff0 against
		// server-plus-ping 0x10 gives 0x00ffffff - 0x00fffff0 + 0x10 = 0x1f.
		if(m_NowTime > 0x00000fff && serverTimeWithPing < 0x00000fff)
		{
			diff = 0x00ffffff - m_NowTime + serverTimeWithPing;
		}
		else if (serverTimeWithPing > 0x00000fff && m_NowTime < 0x00000fff)
		{
			diff = 0x00ffffff - serverTimeWithPing + m_NowTime;
		}
		m_NowTime = m_ServerTime;
    }

	public static void S2C_Ping(Dictionary<string, object> result)
	{
		int iClitime = (int)result["int_clitime"];
		// Half the round trip. The reply echoes the m_NowTime that SendPing sent, so its distance
		// from the current m_NowTime is the time taken both ways.
		m_Ping = (m_NowTime - iClitime)/2;
	}
	#endregion
}
