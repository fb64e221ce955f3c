///S2CMethodKeygen类，二进制消息转化为对应方法
class S2CMethodKeygen
{
	///初始化所有方法
	public static void init()
	{
		// Maps each incoming message number to one static handler that takes the decoded
		// dictionary; no number is registered twice.
		S2CMethodHandler.s_NetFun.Add(1, NetServer.S2C_Ping);
		S2CMethodHandler.s_NetFun.Add(2, NetServer.S2C_Heart);
		S2CMethodHandler.s_NetFun.Add(3, NetLogin.S2C_CheckSucc);
		S2CMethodHandler.s_NetFun.Add(4, NetLogin.S2C_CheckFaild);
		S2CMethodHandler.s_NetFun.Add(5, NetLogin.S2C_ConnectGame);
		S2CMethodHandler.s_NetFun.Add(6, NetLogin.S2C_EnterFaild);
		S2CMethodHandler.s_NetFun.Add(7, NetPlayer.S2C_PlayerInfo);
		// Entries need not be in numeric order: lookup is by key, so 10 before 9 changes nothing.
		// Numbers with no entry, such as 8 or 20, have no handler here.
		S2CMethodHandler.s_NetFun.Add(10, NetTown.S2C_SceneInfo);
		S2CMethodHandler.s_NetFun.Add(9, NetTown.S2C_AddBuilding);
		S2CMethodHandler.s_NetFun.Add(11, NetTown.S2C_MovBuilding);
		S2CMethodHandler.s_NetFun.Add(12, NetTown.S2C_DelBuilding);
		S2CMethodHandler.s_NetFun.Add(13, NetTown.S2C_UpBuilding);
		S2CMethodHandler.s_NetFun.Add(14, NetTown.S2C_BuildingInfo);
		S2CMethodHandler.s_NetFun.Add(15, NetPlayer.S2C_PlayerAttr);
		S2CMethodHandler.s_NetFun.Add(16, NetTown.S2C_RoadDel);
		S2CMethodHandler.s_NetFun.Add(17, NetTown.S2C_RoadAdd);
		S2CMethodHandler.s_NetFun.Add(18, NetTown.S2C_SceneIdxOther);
		S2CMethodHandler.s_NetFun.Add(19, NetTown.S2C_SceneInfoOther);
		S2CMethodHandler.s_NetFun.Add(21, NetTown.S2C_BuildAttrChange);
		S2CMethodHandler.s_NetFun.Add(25, NetPlayer.S2C_SceneList);
		S2CMethodHandler.s_NetFun.Add(26, NetPlayer.S2C_ExtraBuilding);
		S2CMethodHandler.s_NetFun.Add(100, NetPlayer.S2C_PayInfo);
		S2CMethodHandler.s_NetFun.Add(101, NetPlayer.S2C_PriceInfo);
		S2CMethodHandler.s_NetFun.Add(102, NetPlayer.S2C_MyInfo);
		S2CMethodHandler.s_NetFun.Add(103, NetPlayer.S2C_Pay2PriceInfo);
		S2CMethodHandler.s_NetFun.Add(104, NetPlayer.S2C_Earning);
		S2CMethodHandler.s_NetFun.Add(105, NetPlayer.S2C_UpdateOil);
		S2CMethodHandler.s_NetFun.Add(106, NetPlayer.S2C_HistoryPriceInfo);
		S2CMethodHandler.s_NetFun.Add(107, NetPlayer.S2C_FuInfo);
		S2CMethodHandler.s_NetFun.Add(108, NetPlayer.S2C_SystemInfo);
		S2CMethodHandler.s_NetFun.Add(109, NetPlayer.S2C_DealState);
		S2CMethodHandler.s_NetFun.Add(110, NetPlayer.S2C_EnterInfo);
		S2CMethodHandler.s_NetFun.Add(111, NetPlayer.S2C_RecruitOne);
		S2CMethodHandler.s_NetFun.Add(112, NetPlayer.S2C_RecruitTen);
		S2CMethodHandler.s_NetFun.Add(113, NetPlayer.S2C_AllEmployee);
		S2CMethodHandler.s_NetFun.Add(114, NetPlayer.S2C_MergeInfo);
		S2CMethodHandler.s_NetFun.Add(115, NetPlayer.S2C_SingleInfo);
		S2CMethodHandler.s_NetFun.Add(117, NetPlayer.S2C_EmReplace);
		S2CMethodHandler.s_NetFun.Add(118, NetPlayer.S2C_AddRecruit);
		S2CMethodHandler.s_NetFun.Add(119, NetPlayer.S2C_DelRecruit);
		S2CMethodHandler.s_NetFun.Add(120, NetPlayer.S2C_GetBagInfo);
		S2CMethodHandler.s_NetFun.Add(121, NetPlayer.S2C_EnterFuCardDeal);
		S2CMethodHandler.s_NetFun.Add(122, NetPlayer.S2C_AddItem);
		S2CMethodHandler.s_NetFun.Add(123, NetPlayer.S2C_GetGift);
		S2CMethodHandler.s_NetFun.Add(126, NetPlayer.S2C_DelItem);
		// Keys here number incoming messages, and the same value can mean a different request when
		// NetFriend sends it: outgoing 132 asks for the apply list, but incoming 132 is handled by
		// S2C_Friendinfo.
		S2CMethodHandler.s_NetFun.Add(130, NetFriend.S2C_FindFriend);
		S2CMethodHandler.s_NetFun.Add(131, NetFriend.S2C_FriendApply);
		S2CMethodHandler.s_NetFun.Add(132, NetFriend.S2C_Friendinfo);
		S2CMethodHandler.s_NetFun.Add(133, NetFriend.S2C_FriendChatinfo);
		S2CMethodHandler.s_NetFun.Add(134, NetFriend.S2C_NewFriendChat);
		S2CMethodHandler.s_NetFun.Add(140, NetPlayer.S2C_FuCardProcess);
		// Only 199 and 200 lie above the 140 range; 199 routes GM replies to NetPlayer rather than
		// NetGM.
		S2CMethodHandler.s_NetFun.Add(199, NetPlayer.S2C_GM);
		S2CMethodHandler.s_NetFun.Add(200, NetMessage.S2C_TipScode);
	}

	///
	///释放所有方法
	///
	public static void Release()
	{
		// Delegates all teardown to S2CMethodHandler.Release; this class does not clear s_NetFun
		// itself.
		S2CMethodHandler.Release();
	}
}
