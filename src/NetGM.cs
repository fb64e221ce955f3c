/*
 * Sends a free-form GM argument string to the server as message 15.
 */
using Assets.GameCSharp.World;

///NetGM类，用于向服务器发送消息或解析服务器发来的消息
public class NetGM
{
	///GM消息
	///参数
	public static void C2S_GM(string args)
	{
		SGNetWork.Instance().SendObject("c2sgm", new object[]
		{
			15, 
			args
		});
	}
}
