/*
 * Handles the server's login replies and sends login requests. A successful check stores the name
 * and openid in Global. A connect-game reply stores the game server address in Global and then
 * calls CGame.ConnectGame. Registration is sent by calling the Lua function
 * NetProtocol.c2sregister instead of SGNetWork directly.
 */
using Assets.GameCSharp.World;
using System.Collections.Generic;
using XLua;

///NetLogin类，用于向服务器发送消息或解析服务器发来的消息
public class NetLogin
{
	///查询成功
	public static void S2C_CheckSucc(Dictionary<string, object> result)
	{
		string name = (string)result["str_name"];
		string openId = (string)result["str_openid"];
		// Both values are copied into Global, where other code reads them after this handler
		// returns.
		Global.Name = name;
		Global.OpenID = openId;
	}

	///查询失败  需要注册
	public static void S2C_CheckFaild(Dictionary<string, object> result)
	{
		int error = (int)result["int_error"];
		CLogin.Instance().CheckFaild();
	}

	///登陆失败
	public static void S2C_EnterFaild(Dictionary<string, object> result)
	{
		int error = (int)result["int_error"];
		CLogin.Instance().EnterFaild();
	}

	///登陆成功
	public static void S2C_ConnectGame(Dictionary<string, object> result)
	{
		string ip = (string)result["str_ip"];
		int port = (int)result["int_port"];
		// Global is written before ConnectGame runs, so anything ConnectGame reads from these
		// fields sees the new address.
		Global.s_GameIP = ip;
		Global.s_GamePort = port;
		CGame.Instance().ConnectGame();
	}

	///查询用户
	///名字
	///密码
	public static void C2S_Checkpwd(string userName, string pwd)
	{
		// Uses message id 3, the same id C2S_FastLogin uses; the two differ only in the name
		// string passed to SendObject.
		SGNetWork.Instance().SendObject("c2scheckpwd", new object[]
		{
			3, 
			userName, 
			pwd
		});
	}

	///请求注册
	///名字
	///密码
	public static void C2S_Rregister(string userName, string pwd)
	{
		LuaEnv luaEnv = CGame.Instance().luaenv;
		// Takes the NetProtocol table from the Lua globals of CGame's environment and calls its
		// c2sregister with the name and password.
		LuaTable netProtocol = luaEnv.Global.Get<LuaTable>("NetProtocol");
		LuaFunction register = netProtocol.Get<LuaFunction>("c2sregister");
		register.Call(new object[]
		{
			userName,
			pwd
		});
	}

	///登录游戏
	///玩家ID
	///openID
	public static void C2S_Entergame(string userName, string openID)
	{
		// Sends message id 5 with the user name and openID.
		SGNetWork.Instance().SendObject("c2sEnterGame", new object[]
		{
			5, 
			userName, 
			openID
		});
	}

	///快速登录
	///名字
	///密码
	public static void C2S_FastLogin(string name, string pwd)
	{
		SGNetWork.Instance().SendObject("c2sfastlogin", new object[]
		{
			3, 
			name, 
			pwd
		});
	}
}
