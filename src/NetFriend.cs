/*
 * Turns server replies about friends and chat into ChatData, ApplyFriendData and FriendData
 * objects and hands them to CFriendDlg, and sends friend requests through SGNetWork. Each incoming
 * dictionary holds scalars under "int_" and "str_" keys and nested lists under "len_" keys as
 * object[] arrays of further dictionaries. Each outgoing message is an object[] whose first
 * element is a numeric message id, followed by the arguments. C2S_FindFriendChat also stores its
 * arguments in the static fields, so they can still be read after the request is sent.
 */
using Assets.GameCSharp.World;
using System.Collections.Generic;

///NetFriend类，用于向服务器发送消息或解析服务器发来的消息
public class NetFriend
{
	/// <summary>
	/// Player id from the most recent C2S_FindFriendChat call; each call overwrites it.
	/// </summary>
	public static int g_ChatId;

	/// <summary>
	/// Query text from the most recent C2S_FindFriendChat call.
	/// </summary>
	public static string g_ChatStr;

	/// <summary>
	/// Grade from the most recent C2S_FindFriendChat call; it is kept here only and is not part of
	/// the sent message.
	/// </summary>
	public static int g_EmployeeGrade;

	///好友发来的新消息
	public static void S2C_NewFriendChat(Dictionary<string, object> result)
	{
		// Builds one message straight from the reply; each (int) cast is an unboxing, so it throws
		// InvalidCastException unless the boxed value is exactly an int.
		CFriendDlg.NewFriendChat(new ChatData
		{
			g_Id = (int)result["int_id"],
			g_Type = (int)result["int_type"],
			g_Chat = result["str_chat"].ToString()
		});
	}

	///加载本地聊天记录
	public static void S2C_FriendChatinfo(Dictionary<string, object> result)
	{
		int friendId = (int)result["int_id"];
		// Each element of this array is a dictionary describing one chat line; an empty array
		// gives an empty list, which is still passed to CFriendDlg.
		object[] chatList = (object[])result["len_lenlst"];
		List<ChatData> chats = new List<ChatData>();
		// Chats are appended in array order, so CFriendDlg receives them in the order the server
		// listed them.
		for (int i = 0; i < chatList.Length; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)chatList[i];
			ChatData chat = new ChatData();
			chat.g_Id = (int)item["int_id"];
			chat.g_Type = (int)item["int_type"];
			chat.g_Chat = item["str_chat"].ToString();
			chats.Add(chat);
		}
		CFriendDlg.FriendChatinfo(chats);
	}

	///收到查找好友回复
	public static void S2C_FindFriend(Dictionary<string, object> result)
	{
		// The search reply describes a single player at the top level, unlike S2C_FriendApply,
		// which wraps each player in a list.
		ApplyFriendData data = new ApplyFriendData();
		data.g_Name = result["str_name"].ToString();
		data.g_ID = (int)result["int_id"];
		data.g_Vip = (int)result["int_vip"];
		data.g_Head = result["str_image"].ToString();
		// Only int_lv is read from each entry; for example, entries with int_lv 3 and 5 give
		// g_OilLv = [3, 5].
		object[] oilList = (object[])result["len_oillst"];
		data.g_OilLv = new List<int>();
		for (int i = 0; i < oilList.Length; i++)
		{
			Dictionary<string, object> oil = (Dictionary<string, object>)oilList[i];
			data.g_OilLv.Add((int)oil["int_lv"]);
		}
		CFriendDlg.SetSearchData(data);
	}

	///收到申请好友回复
	public static void S2C_FriendApply(Dictionary<string, object> result)
	{
		object[] applyList = (object[])result["len_lenlst"];
		List<ApplyFriendData> datas = new List<ApplyFriendData>();
		// Each applicant dictionary is parsed the same way as a search result, including its own
		// nested oil list.
		for (int i = 0; i < applyList.Length; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)applyList[i];
			ApplyFriendData data = new ApplyFriendData();
			data.g_Name = item["str_name"].ToString();
			data.g_ID = (int)item["int_id"];
			data.g_Vip = (int)item["int_vip"];
			data.g_Head = item["str_image"].ToString();
			object[] oilList = (object[])item["len_oillst"];
			// A new list is created for every applicant, so no two ApplyFriendData objects share
			// level lists.
			data.g_OilLv = new List<int>();
			for (int j = 0; j < oilList.Length; j++)
			{
				Dictionary<string, object> oil = (Dictionary<string, object>)oilList[j];
				data.g_OilLv.Add((int)oil["int_lv"]);
			}
			datas.Add(data);
		}
		CFriendDlg.SetApplyDatas(datas);
	}

	///获取好友数据回复
	public static void S2C_Friendinfo(Dictionary<string, object> result)
	{
		// int_count and int_num are read here but passed to SetFriendDatas in the reverse order,
		// as (num, count).
		int count = (int)result["int_count"];
		int num = (int)result["int_num"];
		object[] friendList = (object[])result["len_lenlst"];
		List<FriendData> datas = new List<FriendData>();
		for (int i = 0; i < friendList.Length; i++)
		{
			Dictionary<string, object> item = (Dictionary<string, object>)friendList[i];
			FriendData data = new FriendData();
			data.g_Name = item["str_name"].ToString();
			data.g_ID = (int)item["int_id"];
			data.g_Vip = (int)item["int_vip"];
			data.g_Head = item["str_image"].ToString();
			data.g_State = (int)item["int_state"];
			// Only the value 1 becomes true; 0, 2 or any other number becomes false.
			data.g_Give = (int)item["int_give"] == 1;
			// Unlike g_Give, this flag is kept as the raw integer.
			data.g_Begive = (int)item["int_begive"];
			object[] oilList = (object[])item["len_oillst"];
			data.g_OilLv = new List<int>();
			data.g_MsgNum = (int)item["int_msgnum"];
			for (int j = 0; j < oilList.Length; j++)
			{
				Dictionary<string, object> oil = (Dictionary<string, object>)oilList[j];
				data.g_OilLv.Add((int)oil["int_lv"]);
			}
			datas.Add(data);
		}
		CFriendDlg.SetFriendDatas(num, count, datas);
	}

	///查找好友
	///玩家ID
	public static void C2S_FindFriend(int id)
	{
		// Sends message id 130 followed by the player id.
		SGNetWork.Instance().SendObject("c2sFindFriend", new object[]
		{
			130,
			id
		});
	}

	///申请好友
	///玩家ID
	public static void C2S_AddFriend(int id)
	{
		SGNetWork.Instance().SendObject("c2sAddFriend", new object[]
		{
			131,
			id
		});
	}

	///获取好友申请列表
	public static void C2S_GetFriendApply()
	{
		// Sends only the message id, with no further arguments.
		SGNetWork.Instance().SendObject("c2sGetFriendApply", new object[]
		{
			132
		});
	}

	///接受、拒绝好友
	///1:同意  0：拒绝
	public static void C2S_AddFriendRes(int id, int type)
	{
		// Sends type unchecked, so values other than 1 or 0 reach the server as they are.
		SGNetWork.Instance().SendObject("c2sAddFriendRes", new object[]
		{
			133,
			id,
			type
		});
	}

	///获取好友信息
	///1.获取所有好友     2.获取3个还未添加好友
	public static void C2S_GetFriend(int idx)
	{
		// Sends idx unchecked; the client does not enforce the 1 or 2 choice.
		SGNetWork.Instance().SendObject("c2sGetFriend", new object[]
		{
			134,
			idx
		});
	}

	///好友聊天
	public static void C2S_FriendChat(int id, int type, string chat)
	{
		SGNetWork.Instance().SendObject("c2sFriendChat", new object[]
		{
			135,
			id,
			type,
			chat
		});
	}

	///加载聊天
	public static void C2S_LoadChat(int id)
	{
		SGNetWork.Instance().SendObject("c2sLoadChat", new object[]
		{
			136,
			id
		});
	}

	///删除好友
	///索引
	public static void C2S_DelFriend(int idx)
	{
		SGNetWork.Instance().SendObject("c2sdelFriend", new object[]
		{
			137,
			idx
		});
	}

	///赠送
	public static void C2S_GiveFriend(int id)
	{
		SGNetWork.Instance().SendObject("c2sGiveFriend", new object[]
		{
			138,
			id
		});
	}

	///领取赠送
	public static void C2S_DrawFriendGive(int id)
	{
		SGNetWork.Instance().SendObject("c2sDrawFriendGive", new object[]
		{
			139,
			id
		});
	}

	///查询好友微信库聊天
	///玩家ID
	///查询文本
	///大牌员工等级
	public static void C2S_FindFriendChat(int playerId, string chat, int grade)
	{
		// The three fields are set before the send, so they hold this query even if the reply
		// arrives later.
		g_ChatId = playerId;
		g_ChatStr = chat;
		g_EmployeeGrade = grade;
		// Only playerId and chat go out with id 143; grade stays local.
		SGNetWork.Instance().SendObject("c2sFindFriendChat", new object[]
		{
			143,
			playerId,
			chat
		});
	}
}
