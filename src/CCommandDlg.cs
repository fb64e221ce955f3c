/*
 * Drives the command bar shown under a selected town building. Show creates one shared instance,
 * and _Show binds a CBuilding and calls RefreshCommondBtn, which rebuilds the buttons from the
 * building's landing state, debuffs, upgrade state and type, then lays them out in a row. Each
 * button calls ButtonClicked with its CommandType. The handler then sends a NetTown or NetPlayer
 * request, opens a Lua dialog, or shows a CTipsWindow confirmation whose MessageBoxResult handler
 * sends the request when the result is 1. Timer slots 1 and 8 run UpdateMy to keep countdown
 * labels current; every refresh and ReleaseAll removes them. m_Building must be bound before
 * nearly every member runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using XLua;

public class CCommandDlg:CUnityDialog
{
	/// <summary>
	/// Shared instance created by Show and cleared in ReleaseAll, so the next Show builds a new
	/// one; the static members test it for null.
	/// </summary>
	static CCommandDlg					m_Instance;
	/// <summary>
	/// Building name label; while its object is inactive, ButtonReposition, RefreshCommondBtn and
	/// ShowMainPersonDlg return early, and ShowOrHideBtn toggles it.
	/// </summary>
	public Text					g_Info;
	public RectTransform				g_Rt;
	/// <summary>
	/// Parent object under which AddButton creates every button.
	/// </summary>
	public GameObject				g_Mask;
	/// <summary>
	/// Buttons currently shown, in left-to-right order after ButtonReposition; Reset releases them
	/// and empties the list.
	/// </summary>
	public List<CCommandButton>			m_Buttons = new List<CCommandButton>();
	/// <summary>
	/// Bound by _Show; handlers dereference it without a null check, so _Show has to run before any
	/// click or refresh.
	/// </summary>
	CBuilding							m_Building;
	BuildingBaseData					m_BuildingData;
	/// <summary>
	/// Set to true in _Show and to false in _Hide.
	/// </summary>
	bool						m_Showing = false;
	ToolsCardData						m_toolcarddata;
	/// <summary>
	/// Aura type of the last debuff or countdown branch taken. UpdateMy reads it, and only the
	/// value 2 selects the locally decremented strike countdown. _Show resets it to 0, and
	/// refreshes and clicks overwrite it.
	/// </summary>
	int							m_auraType = 0;
	/// <summary>
	/// Timestamp of the last strike-countdown tick; UpdateMy subtracts time elapsed since it, then
	/// resets it.
	/// </summary>
	float 						m_timesStart;
	/// <summary>
	/// Seconds left as displayed during a type-2 aura, seeded from g_UpgradeTimeLeft and
	/// decremented locally by UpdateMy.
	/// </summary>
	float 						m_showTimes;
	/// <summary>
	/// Registers ChangeGold as a late callback on the dollar value so button prices refresh when
	/// money changes; ReleaseAll removes the same callback.
	/// </summary>
	public override void	Reload()
	{
		base.Reload ();
		CWorld.g_instance.g_MyPlayerData.g_Dollar.AddLateCB (ChangeGold);
	}
	/// <summary>
	/// Stops timer slots 1 and 8 first so UpdateMy cannot tick against released buttons, then hides
	/// the companion dialog, unregisters ChangeGold, releases the buttons, and clears the shared
	/// instance last so a later Show recreates it.
	/// </summary>
	public override void	ReleaseAll()
	{
		if(CTimer.g_Instance != null) {
			CTimer.g_Instance.RemoveLateUpdateFun (1);
            CTimer.g_Instance.RemoveLateUpdateFun(8);
        }
        CMainPersonDlg.SetShow(false);
		CWorld.g_instance.g_MyPlayerData.g_Dollar.RemoveLateCB (ChangeGold);
        Reset ();
		base.ReleaseAll();
		m_Instance = null;
	}
	/// <summary>
	/// Keeps the companion person dialog in step: activating re-evaluates whether it should appear,
	/// deactivating hides it.
	/// </summary>
	public override void	SetActive(bool active)
	{
		base.SetActive(active);
		if (active) {
			ShowMainPersonDlg();
		} else
		{
			CMainPersonDlg.SetAcivite(active);
		}
	}
	/// <summary>
	/// Ignores both values; only asks each button to recompute how its price is shown.
	/// </summary>
	void								ChangeGold(long oldV,long newV)
	{
		for(int i=0;i<m_Buttons.Count;i++)
		{
			m_Buttons[i].UpdatePrice();
		}
	}
	/// <summary>
	/// Null entries are skipped, but the list is cleared in every case, so no stale references
	/// survive.
	/// </summary>
	public void							Reset()
	{
		for(int i=0;i<m_Buttons.Count;i++)
		{
			CCommandButton pScript = m_Buttons[i];
			if(pScript!=null)
			{
				ReleaseDialog<CCommandButton>(pScript.m_MyObj);
			}
		}
		m_Buttons.Clear ();
	}
	/// <summary>
	/// The new button is parked at (0,-300) until ButtonReposition places it; ButtonClicked is
	/// handed over as its click callback together with ct.
	/// </summary>
	public CCommandButton				AddButton(string text,PayType _payType,long buyPrice,CommandType ct)
	{
		CCommandButton pScript = CreateDialog<CCommandButton>(g_Mask,"Tips/CommandButton");
		pScript.m_MyTran.localPosition = new Vector3(0,-300,0);
		pScript.SetData (text,_payType,buyPrice,ct,ButtonClicked);
		m_Buttons.Add (pScript);
		return pScript;
	}
	/// <summary>
	/// Centres the row at y=80 with 160 units between buttons. Example: 3 buttons start at
	/// (3-1)*160*-0.5 = -160, giving -160, 0, 160; one button sits at 0. While the label is hidden
	/// the buttons keep their parked position.
	/// </summary>
	public void							ButtonReposition()
	{
		if (!m_Instance.g_Info.gameObject.activeSelf)
			return;
		int nCount = m_Buttons.Count;
		float fPosX = (nCount-1)*160*-0.5f;
		for(int i=0;i<nCount;i++)
		{
			Vector3 vPos = new Vector3(fPosX, 80, 0);
			m_Buttons[i].m_MyTran.localPosition = vPos;
			fPosX += 160;
		}

	}
	/// <summary>
	/// Only result 1 acts; after the cancel request the building is deselected.
	/// </summary>
	public void							MessageBoxResultUpgradeCancel(int result)
	{
		if(result == 1)
		{
			NetTown.C2S_HouseCancelLvUp(CTown.instance.TownID,m_Building.g_BuildingId);
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Recomputes the clear price at confirmation time, so it reflects the time left then; with too
	/// few diamonds it returns without deselecting, leaving the bar open.
	/// </summary>
	public void							MessageBoxResultUpgradeImmediately(int result)
	{
		if(result == 1)
		{
			int							by = GetClearCDPrice();
			if(!CWorld.g_instance.CheckDimondEnough(by))
			{
				return;
			}
			NetTown.C2S_FastBuild(CTown.instance.TownID,m_Building.g_BuildingId);
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Same pattern as the immediate-upgrade handler, but priced by GetUpProductCost and sent as a
	/// use-item request by type.
	/// </summary>
	public void							MessageBoxResultUpProductImmediately(int result)
	{
		if(result == 1)
		{
			int							by = GetUpProductCost();
			if(!CWorld.g_instance.CheckDimondEnough(by))
			{
				return;
			}
            NetPlayer.C2S_UseSubItemByType(2, 3, 10111, CTown.instance.TownID, m_Building.g_BuildingId);
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Prices by the building's finish gem count and then sends the same fast-build request as an
	/// immediate upgrade.
	/// </summary>
	public void							MessageBoxResultClearImmediately(int result)
	{
		if(result == 1)
		{
			int							by = m_Building.GetFinishGemCount();
			if(!CWorld.g_instance.CheckDimondEnough(by))
			{
				return;
			}
			NetTown.C2S_FastBuild(CTown.instance.TownID,m_Building.g_BuildingId);
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Only deselects; no request is sent from here.
	/// </summary>
	public void							MessageBoxResultDelObstacle(int result)
	{
		if(result == 1)
		{
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Routes by building type: roads are dismantled by grid index, obstacles through the
	/// move-obstacle request, every other type by building id. The obstacle remove button also ends
	/// here after its confirmation.
	/// </summary>
	public void							MessageBoxResultDelHouse(int result)
	{
		if(result == 1)
		{
			if(m_Building.GetBuildingType () == (int)BuildingType.Road)
			{
				NetTown.C2S_RoadDismantle(CTown.instance.TownID,m_Building.GetGridIndex());
			}else if(m_Building.GetBuildingType() == (int)BuildingType.Obstacle){
				NetTown.C2S_MoveObstacle(CTown.instance.TownID,m_Building.g_BuildingId);
			}else{
				NetTown.C2S_DelHouse(CTown.instance.TownID,m_Building.g_BuildingId);
			}
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// The debuff-removal handlers send types 5, 3 and 4, matching the m_auraType values
	/// ButtonClicked sets for ParalysisState, DamageState and StrikeState.
	/// </summary>
	public void 						MessageBoxResultRemoveDeBuffparalysisState(int result)
	{
		if(result == 1)
		{
			NetTown.C2S_ClearDebuffer(CTown.instance.TownID,m_Building.g_BuildingId,5);
			CTown.instance.BuildingSelect(null);
		}
	}
	public void 						MessageBoxResultRemoveDeBuffdamageState(int result)
	{
		if(result == 1)
		{
			NetTown.C2S_ClearDebuffer(CTown.instance.TownID,m_Building.g_BuildingId,3);
			CTown.instance.BuildingSelect(null);
		}
	}
	public void 						MessageBoxResultRemoveDeBuffstrikeState(int result)
	{
		if(result == 1)
		{
			NetTown.C2S_ClearDebuffer(CTown.instance.TownID,m_Building.g_BuildingId,4);
			CTown.instance.BuildingSelect(null);
		}
	}
	/// <summary>
	/// Two top-level cases. A building not yet landed is a placement preview: only Create and
	/// CreateCancel act, and both remove the preview. A landed building dispatches on the command,
	/// either directly, through a Lua dialog, or through a confirmation window.
	/// </summary>
	public void							ButtonClicked(CommandType ct)
	{
		if(!m_Building.g_OnceLanded)
		{
			if(ct == CommandType.Create)
			{
				if(m_Building.g_Landable)
				{		
					// Landability is checked before the count limit; failing either shows a tip
					// and removes the preview without sending anything.
					if(!CTown.instance.IsQualifiedCount(m_Building.g_BaseData.g_ID))
					{
						CTipsManager.ShowNormalTips("建造个数已满");
						CTown.instance.BuildingDelete();
						return;
					}
					// Roads send the whole road-net data instead of one cell.
					if(m_Building.GetBuildingType () == (int)BuildingType.Road)
					{
						NetTown.C2S_RoadBuild(CTown.instance.TownID,CRoad.ROAD,CTown.instance.GetRoadNetData());
					}else
					{
						// The bound data must really be a BuildingData here; an ObstacleData would
						// make this cast throw.
						var bdData = (BuildingData)m_BuildingData;
						NetTown.C2S_AddBuilding(CTown.instance.TownID,bdData.g_ID,m_Building.GetGridIndex(),(int)m_Building.m_Dir);
					}
					CTown.instance.BuildingDelete();
				}else{
					CTipsManager.ShowNormalTips("格子未开启/格子已被占用");
					CTown.instance.BuildingDelete();
				}
			}else if(ct == CommandType.CreateCancel){
				CTown.instance.BuildingDelete();
			}else{
				
			}
		}else{
			if(ct == CommandType.Info)
			{	// 油田
				// Each Lua dialog is looked up by global name on every click; this one is called
				// with no argument, the others below with true.
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showOilInfoDlg");
				mCallback.Call();
			}else if(ct == CommandType.Mosque)
			{	//清真寺
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showMosque");
				mCallback.Call(true);
			}else if(ct == CommandType.BlackShop)
			{
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showAgoraDlg");
				mCallback.Call(true);
			}else if(ct == CommandType.OilBank)
			{	//安全屋
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showBankDlg");
				mCallback.Call(true);
			}else if(ct == CommandType.CamelGame)
			{	//骆驼赛马
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showCamelGameDlg");
				mCallback.Call(true);
			}else if(ct == CommandType.DealMarket)
			{	//黑市
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showExchange");
				mCallback.Call(true);
			}else if(ct == CommandType.PersonMarket)
			{	//人才市场
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showEmployee");
				mCallback.Call(true);
			}else if(ct == CommandType.University)
			{	//大学
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showUniversityDlg");
				mCallback.Call(true);
			}else if(ct == CommandType.FutureDeal)
			{	//期货
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showFuExchange");
				mCallback.Call(true);
			}else if(ct == CommandType.Guild)
			{	//公会
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showGuildDlg");
				mCallback.Call(true);
			}else if(ct == CommandType.Carnie)
			{	//嘉年华
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showCarnieDlg");
				mCallback.Call(true);
			} else if(ct == CommandType.Obstacle)
			{
				// Affordability is checked against the gold value before asking; on Yes,
				// MessageBoxResultDelHouse sees the Obstacle type and sends the move-obstacle
				// request.
				ObstacleData	bd = (ObstacleData)m_BuildingData;
				int by = bd.g_RemoveCost;
				if (CWorld.g_instance.g_MyPlayerData.g_Gold.m_Value >= by)
				{
					CTipsWindow.Show(string.Format("You need cost {0} Gold to remove this Obstacle?",by),"Yes,No","Remove this Obstacle?",
						delegate(int result) {
							MessageBoxResultDelHouse(result);
						}
					);
				}else{
					CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
				}
			}else if(ct == CommandType.UpProduct)
			{
				// The card lookup only decides whether to send: with a card found, the success tip
				// is shown and the use-item request goes out; otherwise only a tip appears and the
				// bar stays open.
				ToolsCardData toolCard = ToolsCard.Instance().FindDataByType(2,3,10111);
				if(toolCard!=null)
				{
					CTipsManager.ShowNormalTips(DescData.UseSuccess);
                    NetPlayer.C2S_UseSubItemByType(2, 3, 10111, CTown.instance.TownID, m_Building.g_BuildingId);
					CTown.instance.BuildingSelect(null);
				}else
				{
					CTipsManager.ShowNormalTips("没有卡");
				}
			}else if(ct == CommandType.Upgrade)	//升级
			{
				// Checks run in order and each failure clears isUpgrade with a tip, so later
				// checks are skipped: next level exists, currency suffices for the cost type
				// (diamond amounts are cast to int), and IsQualifiedLv returns neither -1 nor -2.
				// The building is deselected whether or not the request is sent.
				bool isUpgrade = true;
				if(m_Building.NextLvBuildingID() < 1)
				{
					CTipsManager.ShowNormalTips("没有下级建筑，无法升级");
					isUpgrade = false;
				}
				long _coinUpdate = m_Building.GetUpgradeGold();
				int buildingCostType = m_Building.GetBuildCostType();
				if((isUpgrade && buildingCostType == (int)BuildPriceType.gold && !CWorld.g_instance.CheckDollarEnough(_coinUpdate))||(isUpgrade && buildingCostType == (int)BuildPriceType.dimond && !CWorld.g_instance.CheckDimondEnough((int)_coinUpdate)))
				{
					CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
					isUpgrade = false;
				}
				if(isUpgrade)
				{
					int	result = CTown.instance.IsQualifiedLv(m_Building.NextLvBuildingID(),0);
					if( result == -1 )
					{
						CTipsManager.ShowNormalTips("主城等级不足");
						isUpgrade = false;
					}else if( result == -2 ){
						CTipsManager.ShowNormalTips("基地等级不足");
						isUpgrade = false;
					}
				}
				if(isUpgrade)
				{
					NetTown.C2S_HouseLevelUp (CTown.instance.TownID, m_Building.g_BuildingId);	
				}
				CTown.instance.BuildingSelect (null);
			}else if(ct == CommandType.UpgradeCancel)	//取消升级
			{
				// Cancelling is confirmed first; MessageBoxResultUpgradeCancel sends the request
				// on Yes.
				CTipsWindow.Show("Cancel upgrade?","Yes,No","Cancel Upgrade ?",
				                    delegate(int result) {
					MessageBoxResultUpgradeCancel(result);
					}
				);
			}else if(ct == CommandType.UpgradeImmediately)	//立即升级
			{
				// A price of 0 means no qualifying clear-CD row, so the fast-build request goes
				// out at once without confirmation. Otherwise the gold value is checked here, and
				// diamonds are checked again after Yes.
				int by = GetClearCDPrice();
				if(by > 0)
				{
					if (CWorld.g_instance.g_MyPlayerData.g_Gold.m_Value >= by)
					{
						CTipsWindow.Show(string.Format("You need cost {0} dimond to finish this work immediately?",by),"Yes,No","Finish this building immediately ?",
                                delegate(int result) {
                                    MessageBoxResultUpgradeImmediately(result);
						        }
                                );
					}else{
						CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
						CTown.instance.BuildingSelect (null);
					}
				}else
				{
					NetTown.C2S_FastBuild(CTown.instance.TownID,m_Building.g_BuildingId);	
					CTown.instance.BuildingSelect (null);
				}
			}else if(ct == CommandType.UpTimeCD)	//立即升级
			{
				// Acts only while the finish gem count is positive; with a count of 0 or less the
				// click does nothing.
				int by = m_Building.GetFinishGemCount();
				if(by > 0)
				{
					ToolsCardData toolCard = ToolsCard.Instance().FindDataByType(2,3,10201);
					if(toolCard!=null)
					{
						CTipsManager.ShowNormalTips("有卡");
                        NetPlayer.C2S_UseSubItemByType(2, 3, 10201, CTown.instance.TownID, m_Building.g_BuildingId);
						CTown.instance.BuildingSelect (null);
					}else
					{
						CTipsManager.ShowNormalTips("没有卡");
					}
				}
			}else if(ct == CommandType.Remould)	//改装
			{
				// Same currency check as Upgrade but without tips; on failure it returns without
				// deselecting. On success it sends the same level-up request.
				long _coinUpdate = m_Building.GetUpgradeGold();
				int buildingCostType = m_Building.GetBuildCostType();
				if((buildingCostType == (int)BuildPriceType.gold && !CWorld.g_instance.CheckDollarEnough(_coinUpdate))||(buildingCostType == (int)BuildPriceType.dimond && !CWorld.g_instance.CheckDimondEnough((int)_coinUpdate)))
				{
					return;
				}
				NetTown.C2S_HouseLevelUp(CTown.instance.TownID,m_Building.g_BuildingId);
				CTown.instance.BuildingSelect (null);
			}else if(ct == CommandType.Dismantle)	//拆除
			{
					CTipsWindow.Show("Dismantle current building ?","Yes,No","Dismantle ?",
						delegate(int result) {
							MessageBoxResultDelHouse(result);
						}
					);
			}else if(ct == CommandType.ChangeDir)	//改向
			{
				// Rotates, then moves to the same tile so g_Landable is re-evaluated for the new
				// footprint. If it still fits, the new direction is kept as m_DirOld and sent.
				// Otherwise the old direction is restored and the move repeated, so the building
				// is back as before.
				int nOldDir = m_Building.GetCurDir();
                m_Building.ChangeDir();
				m_Building.Move((int)m_Building.tilePos.x,(int)m_Building.tilePos.y);
				if(m_Building.g_Landable && m_Building.g_OnceLanded){
                    m_Building.m_DirOld = m_Building.m_Dir;
					NetTown.C2S_MoveHouse(CTown.instance.TownID,m_Building.g_BuildingId,m_Building.GetGridIndex(),(int)m_Building.m_Dir);
				}else{
					CTipsManager.ShowNormalTips("格子被占用");
					m_Building.ChangeDir(nOldDir);
					m_Building.Move((int)m_Building.tilePos.x,(int)m_Building.tilePos.y);
				}
				CTown.instance.BuildingSelect (null);
			}else if(ct == CommandType.ClearImmediately)	//建造完毕
			{
				// With a finish gem count of 0 or less nothing happens.
				int by = m_Building.GetFinishGemCount();
				if(by > 0)
				{
					CTipsWindow.Show(string.Format("You need cost {0} dimond to finish this work immediately?",by),"Yes,No","Remove this building immediately ?",
					delegate(int result) {
						MessageBoxResultClearImmediately(result);
					}
					);
				}
			}else if(ct == CommandType.UpProductImmediately)
			{
				// The test is strictly greater than, so gold exactly equal to the cost shows the
				// shortage tip and deselects.
				var gold = CWorld.g_instance.g_MyPlayerData.g_Gold.m_Value;
				int by = GetUpProductCost();
				if (gold > by)
				{
					CTipsWindow.Show(string.Format("You need cost {0} dimond to finish this work immediately?",by),"Yes,No","Finish this building immediately ?",
						delegate(int result) {
							MessageBoxResultUpProductImmediately(result);
						}
                        );
				}else{
					CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
					CTown.instance.BuildingSelect (null);
				}
			}else if(ct == CommandType.ParalysisState)
			{	
				// The three debuff branches set m_auraType before pricing. GetBuffConsume prices
				// from that type, and the dollar value must strictly exceed the price.
				m_auraType = 5;
				long _costBuffValue = GetBuffConsume(m_auraType);
				if (CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value > _costBuffValue)
				{
					CTipsWindow.Show(string.Format("You need cost {0} dollar to remove debuff paralysisState?",_costBuffValue),"Yes,No","Remove debuff paralysisState?",
						delegate(int result) {
							MessageBoxResultRemoveDeBuffparalysisState(result);
						}
					);
				}
				else
				{					
					CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
				}
			}
			else if(ct == CommandType.DamageState)
			{
				m_auraType = 3;
				long _costBuffValue = GetBuffConsume(m_auraType);
				if (CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value > _costBuffValue)
				{
					CTipsWindow.Show(string.Format("You need cost {0} dollar to remove debuff damageState?",_costBuffValue),"Yes,No","Remove debuff damageState?",
						delegate(int result) {
							MessageBoxResultRemoveDeBuffdamageState(result);
						}
					);
				}
				else
				{					
					CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
				}
			}
			else if(ct == CommandType.StrikeState)
			{
				m_auraType = 4;
				long _costBuffValue = GetBuffConsume(m_auraType);
				if (CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value > _costBuffValue)
				{
					CTipsWindow.Show(string.Format("You need cost {0} dollar to remove debuff strikeState?",_costBuffValue),"Yes,No","Remove debuff strikeState?",
						delegate(int result) {
							MessageBoxResultRemoveDeBuffstrikeState(result);
						}
					);
				}
				else
				{					
					CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
				}
			}
			else if(ct == CommandType.BdInfo)
			{
				// Passes the current data and the row with the next id to Lua. Example: id 1005
				// looks up 1006; if that row is missing, the current data is passed twice.
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showBdInfoDlg");
				var bdData = (BuildingData)m_BuildingData;
				int nextId = bdData.g_ID+1;
				BuildingData nextbdData = (BuildingData)TBDatabase.GetBuildingData(nextId);
				if(nextbdData == null)
				{
					nextbdData = bdData;
				}
				mCallback.Call(m_BuildingData,nextbdData);
			}else if(ct == CommandType.SpecialBd)
			{
				// The UI id of the building data picks both the UI requirement and the tab name
				// passed to Lua.
				var bdData = (BuildingData)m_BuildingData;
				LuaEnv luaenv = CGame.Instance ().luaenv;
				LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("showSpecialDlg");
				mCallback.Call(DialogManager.Instance().GetUIRequire(bdData.g_UiID),DialogManager.Instance().GetUITabName(bdData.g_UiID));
			}else if(ct == CommandType.Return)
			{
                // Return only deselects; what happens to the bar then depends on BuildingSelect.
                CTown.instance.BuildingSelect (null);
			}
		}
	}
	/// <summary>
	/// Binds the building and resets m_auraType before rebuilding the buttons, so an aura from the
	/// previously shown building cannot steer UpdateMy.
	/// </summary>
	public void							_Show(CBuilding script)
	{
		m_Showing = true;
		m_Building = script;
		m_BuildingData = script.g_BaseData;
		m_auraType = 0;
		RefreshCommondBtn ();
		g_Info.text = m_BuildingData.g_Name;
		ShowMainPersonDlg ();
	}
	/// <summary>
	/// Skipped while the label or this dialog is inactive. The person dialog is hidden for a
	/// building under construction during an upgrade. A saved building (id above 0) that needs no
	/// electricity creates the dialog and requests building info from the server on first use, or
	/// reactivates it if hidden. Otherwise nothing changes.
	/// </summary>
	void 								ShowMainPersonDlg()
	{
		if(!m_Instance.g_Info.gameObject.activeSelf || !m_Instance.gameObject.activeSelf)
			return;
		if(m_Building.g_InUpgrade && !m_Building.g_UpgradeCompleted && m_Building.BuildingState == CBuilding.EBuildingState.EBS_InBuilding)
		{
			CMainPersonDlg.SetShow(false);
		}else if(m_Building.g_BuildingId > 0 && !m_Building.IsNeedElectricity())
		{
			if(CMainPersonDlg.Instance() == null)
			{
				CMainPersonDlg.SetShow(true);
				NetTown.C2S_GetBuildingInfo(CTown.instance.g_PlayerId,CTown.instance.TownID, m_Building.g_BuildingId);
			}else if(!CMainPersonDlg.IsShowing())
			{
				CMainPersonDlg.SetAcivite(true);
			}
		}
	}
	/// <summary>
	/// Does nothing without an instance; showing rebuilds the buttons, because the building's state
	/// may have changed while they were hidden.
	/// </summary>
	public static void 					ShowOrHideBtn(bool show)
	{
        if (null != m_Instance)
        {
            m_Instance.g_Info.gameObject.SetActive(show);
            foreach (var i in m_Instance.m_Buttons)
            {
                i.SetActive(show);
            }
            if (show)
            {
                m_Instance.RefreshCommondBtn();
            }
        }
	}
	/// <summary>
	/// While the label is hidden it returns before clearing, so old buttons and timers stay.
	/// Otherwise it removes timer slots 1 and 8 and releases all buttons before adding new ones. In
	/// another player's town it returns right after clearing, leaving an empty bar.
	/// </summary>
	void					   			RefreshCommondBtn()
	{
		if(!m_Instance.g_Info.gameObject.activeSelf)
			return;
		CWorld.g_instance.g_Timer.RemoveLateUpdateFun(1);
		CWorld.g_instance.g_Timer.RemoveLateUpdateFun(8);
		Reset ();
		if(!CTown.instance.g_IsMy)
			return;
		// Placement preview: a confirm button priced at the building coin cost, and a free cancel
		// button.
		if(!m_Building.g_OnceLanded)
		{
			long coin = m_BuildingData.g_Coin;
			AddButton ("Ok",PayType.Gold,coin,CommandType.Create);
			AddButton ("Cancel",PayType.None,0,CommandType.CreateCancel);
		}else{
			// The info button appears for buildings not needing electricity, for default data that
			// needs it, or for prisons and hospitals, and never during construction.
			if(!m_Building.IsNeedElectricity() || (m_Building.IsNeedElectricity() && m_BuildingData.g_IsDefault))
			{
				if(m_Building.BuildingState != CBuilding.EBuildingState.EBS_InBuilding)
				{
					AddButton ("BdInfo",PayType.None,0,CommandType.BdInfo);
				}
			}
			else if(m_Building.GetBuildingType() == (int)BuildingType.Prison || m_Building.GetBuildingType() == (int)BuildingType.Hospital)
			{
				if(m_Building.BuildingState != CBuilding.EBuildingState.EBS_InBuilding)
				{
					AddButton ("BdInfo",PayType.None,0,CommandType.BdInfo);
				}
			}
			if(m_Building.Removable () && !m_Building.IsRemoving ())
			{
				AddButton ("Dismantle",PayType.None,0,CommandType.Dismantle);
			}
			if(m_Building.GetBuildingType() == (int)BuildingType.Main)
			{
				AddButton ("Info",PayType.None,0,CommandType.Info);
			}else if(m_Building.GetBuildingType() == (int)BuildingType.Obstacle)
			{
				ObstacleData bd = (ObstacleData)m_BuildingData;
				int by = bd.g_RemoveCost;
				AddButton ("Obstacle",PayType.Dimond,by,CommandType.Obstacle);
			}
			// Each flag is a separate Lua call. Type 2 drives the upgrade countdown and type 4 the
			// StrikeState removal button, despite the near-identical names.
			bool bHasstrikeState = HasDebufferType(2);
			bool bHasFinishProduct = HasDebufferType(1);
			bool bHasparalysisState = HasDebufferType(5);
			bool bHasDamageState = HasDebufferType(3);
			bool bHasStrikeState = HasDebufferType(4);
			// Production-boost buttons need no debuff of types 1, 3, 4 or 5, no construction, and
			// an oilfield or refinery. With the tool card the boost is free; otherwise it is
			// priced by GetUpProductCost.
			if(!bHasparalysisState && !bHasDamageState && !bHasStrikeState && !bHasFinishProduct && (m_Building.BuildingState != CBuilding.EBuildingState.EBS_InBuilding))
			{
				if(m_Building.GetBuildingType() == (int)BuildingType.Oilfield || m_Building.GetBuildingType() == (int)BuildingType.Refinery){
					m_toolcarddata = ToolsCard.Instance().FindDataByType(2,3,10111);
					if(m_toolcarddata!=null)
					{
						AddButton ("UpProduct",PayType.None,0,CommandType.UpProduct);
					}else
					{
						int by = GetUpProductCost();
						AddButton ("UpProductImmediately",PayType.Dimond,by,CommandType.UpProductImmediately);
					}
				}
			}
			else
			{
				// Reached when any of those debuffs is present or construction is running. Each
				// present removal debuff adds a button priced by GetBuffConsume in the currency of
				// the data cost type; other cost types add no button.
				if(bHasparalysisState)
				{
					m_auraType = 5;
					long _costBuffValue = GetBuffConsume(m_auraType);
					int buildingCostType = m_BuildingData.g_CostType;
					if(buildingCostType == (int)BuildPriceType.gold)
					{
						AddButton ("ParalysisState",PayType.Gold,_costBuffValue,CommandType.ParalysisState);
					}else if(buildingCostType == (int)BuildPriceType.dimond){
						AddButton ("ParalysisState",PayType.Dimond,_costBuffValue,CommandType.ParalysisState);
					}
				}
				if(bHasDamageState)
				{
					m_auraType = 3;
					long _costBuffValue = GetBuffConsume(m_auraType);
					int buildingCostType = m_BuildingData.g_CostType;
					if(buildingCostType == (int)BuildPriceType.gold)
					{
						AddButton ("DamageState",PayType.Gold,_costBuffValue,CommandType.DamageState);
					}else if(buildingCostType == (int)BuildPriceType.dimond){
						AddButton ("DamageState",PayType.Dimond,_costBuffValue,CommandType.DamageState);
					}
				}
				if(bHasStrikeState)
				{
					m_auraType = 4;
					long _costBuffValue = GetBuffConsume(m_auraType);
					int buildingCostType = m_BuildingData.g_CostType;
					if(buildingCostType == (int)BuildPriceType.gold)
					{
						AddButton ("StrikeState",PayType.Gold,_costBuffValue,CommandType.StrikeState);
					}else if(buildingCostType == (int)BuildPriceType.dimond){
						AddButton ("StrikeState",PayType.Dimond,_costBuffValue,CommandType.StrikeState);
					}
				}
				// Shows time left on the type-1 aura, e.g. end 1000 and now 940 give 60 seconds,
				// and registers UpdateMy on timer slot 8 to keep the label counting.
				if(bHasFinishProduct)
				{
					m_auraType = 1;
					float fAuraTime = ServerAuraData.Instance().GetAuraTime(m_Building.g_BuildingId,1);
					fAuraTime -= CTool.GetCurrentTime();
					string timeStr = CNumber.SecToString(Mathf.CeilToInt(fAuraTime));
					AddButton("加产:"+timeStr,PayType.None,0,CommandType.InUpProduct);
					CWorld.g_instance.g_Timer.AddLateUpdateFun(8,0,1,UpdateMy,null,true);
				}
			}
			// Feature buttons are hidden by paralysis or damage debuffs and during construction; a
			// type 4 debuff does not hide them.
			if(!bHasparalysisState && !bHasDamageState && m_Building.BuildingState != CBuilding.EBuildingState.EBS_InBuilding)
			{
				if(m_Building.GetBuildingType() == (int)BuildingType.Mosque)
				{
					AddButton ("Mosque",PayType.None,0,CommandType.Mosque);
				}
				if (m_Building.GetBuildingType() == (int)BuildingType.Bank)
				{
					AddButton ("OilBank",PayType.None,0,CommandType.OilBank);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.Agora)
				{
					AddButton ("BlackShop",PayType.None,0,CommandType.BlackShop);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.CamelRace)
				{
					AddButton ("CamelGame",PayType.None,0,CommandType.CamelGame);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.Carnie)
				{
					AddButton ("Carnie",PayType.None,0,CommandType.Carnie);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.Exchange)
				{
					AddButton ("DealMarket",PayType.None,0,CommandType.DealMarket);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.Employ)
				{
					AddButton ("PersonMarket",PayType.None,0,CommandType.PersonMarket);
				}
				if(m_Building.GetBuildingType() == (int)BuildingType.University)
				{
					AddButton ("University",PayType.None,0,CommandType.University);
				}
				if (m_Building.GetBuildingType() == (int)BuildingType.FutureExchange)
				{
					AddButton ("FutureDeal",PayType.None,0,CommandType.FutureDeal);
				}
				if (m_Building.GetBuildingType() == (int)BuildingType.Guild)
				{
					AddButton ("Guild",PayType.None,0,CommandType.Guild);
				}
			}
			// Upgrade in progress: the buttons depend on the building state.
			if(m_Building.g_InUpgrade)	//建筑升级或建造
			{
				if(!m_Building.g_UpgradeCompleted)
				{
					// Upgrading: the countdown button is priced by GetClearCDPrice. Under a type-2
					// aura the displayed time is seeded into m_showTimes and UpdateMy is
					// registered on slot 1 with the aura's remaining seconds. Without it, an
					// optional card button is added and slot 1 uses the same arguments as slot 8.
					if(m_Building.BuildingState == CBuilding.EBuildingState.EBS_Upgradeing)
					{
						int by = GetClearCDPrice();
						m_showTimes = m_Building.g_UpgradeTimeLeft;
						string timeStr = CNumber.SecToString(Mathf.CeilToInt(m_Building.g_UpgradeTimeLeft));
						if(bHasstrikeState)
						{
							m_auraType = 2;
							AddButton("升级:"+timeStr,PayType.Dimond,by,CommandType.UpgradeImmediately);
							m_timesStart = CTool.GetCurrentTime();
							float fAuraTime = ServerAuraData.Instance().GetAuraTime(m_Building.g_BuildingId,m_auraType) - CTool.GetCurrentTime();
							CWorld.g_instance.g_Timer.AddLateUpdateFun(1,fAuraTime,0,UpdateMy,null);
						}else{
							AddButton("升级:"+timeStr,PayType.Dimond,by,CommandType.UpgradeImmediately);
							m_toolcarddata = ToolsCard.Instance().FindDataByType(2,3,10201);
							if(m_toolcarddata!=null)
							{
								AddButton("UpTimeCD",PayType.None,0,CommandType.UpTimeCD);
							}
							m_auraType = 2;
							CWorld.g_instance.g_Timer.AddLateUpdateFun(1,0,1,UpdateMy,null,true);
						}
                    }else if(m_Building.BuildingState == CBuilding.EBuildingState.EBS_InUpPending)
					{	//建筑建造
						// Pending state: a single accelerate button priced by the finish gem
						// count, with no timer.
						int by = m_Building.GetFinishGemCount();
						AddButton ("Accelerate",PayType.Dimond,by,CommandType.ClearImmediately);
					}else if(m_Building.BuildingState == CBuilding.EBuildingState.EBS_InBuilding)
					{
						int by = GetClearCDPrice();
						m_showTimes = m_Building.g_UpgradeTimeLeft;
						string timeStr = CNumber.SecToString(Mathf.CeilToInt(m_Building.g_UpgradeTimeLeft));
						if(bHasstrikeState){
							AddButton(timeStr,PayType.Dimond,by,CommandType.UpgradeImmediately);
							m_auraType = 2;
							m_timesStart = CTool.GetCurrentTime();
							float fAuraTime = ServerAuraData.Instance().GetAuraTime(m_Building.g_BuildingId,m_auraType) - CTool.GetCurrentTime();
							CWorld.g_instance.g_Timer.AddLateUpdateFun(1,fAuraTime,0,UpdateMy,null);
						}else{
							AddButton(timeStr,PayType.Dimond,by,CommandType.UpgradeImmediately);
							m_toolcarddata = ToolsCard.Instance().FindDataByType(2,3,10201);
							if(m_toolcarddata!=null)
							{
								AddButton("UpTimeCD",PayType.None,0,CommandType.UpTimeCD);
							}
							CWorld.g_instance.g_Timer.AddLateUpdateFun(1,0,1,UpdateMy,null,true);
						}
					}
				}
			}else{
				// No upgrade running: an upgrade button only if a next level exists and the
				// building is not a guild. For upgrade type 1, the main city always gets it;
				// others only pass with a level check that is neither -1 nor -2. A level-0 default
				// building gets a different label. Type 2 shows Remould priced as gold.
				if(m_Building.NextLvBuildingID() > 0 && m_Building.GetBuildingType() != (int)BuildingType.Guild)
				{	//建筑升级
					long _coinUpdate = m_Building.GetUpgradeGold();
					int buildingCostType = m_Building.GetBuildCostType();
					int	result = CTown.instance.IsQualifiedLv(m_Building.NextLvBuildingID(),0);
					if(m_Building.GetUpgradeType() == 1)
					{
						if(m_Building.GetBuildingType() == (int)BuildingType.Main)	//主城升级
						{
							if(buildingCostType == (int)BuildPriceType.gold){
								AddButton("升级",PayType.Gold,_coinUpdate,CommandType.Upgrade);
							}else if(buildingCostType == (int)BuildPriceType.dimond){
								AddButton("升级",PayType.Dimond,_coinUpdate,CommandType.Upgrade);
							}
						}else if(result != -1 && result != -2)
						{
							if(m_BuildingData.g_Level == 0 && m_BuildingData.g_IsDefault)
							{
								if(buildingCostType == (int)BuildPriceType.gold){
									AddButton("启动",PayType.Gold,_coinUpdate,CommandType.Upgrade);
								}else if(buildingCostType == (int)BuildPriceType.dimond){
									AddButton("启动",PayType.Dimond,_coinUpdate,CommandType.Upgrade);
								}
							}else{
								if(buildingCostType == (int)BuildPriceType.gold){
									AddButton("升级",PayType.Gold,_coinUpdate,CommandType.Upgrade);
								}else if(buildingCostType == (int)BuildPriceType.dimond){
									AddButton("升级",PayType.Dimond,_coinUpdate,CommandType.Upgrade);
								}
							}
						}
					}else if(m_Building.GetUpgradeType() == 2)	//建筑改装
					{
						AddButton("Remould",PayType.Gold,_coinUpdate,CommandType.Remould);
					}
				}
				// The person dialog is refreshed only here, outside a running upgrade.
				ShowMainPersonDlg();
			}
			// Added last for every landed building, so Return ends up rightmost after
			// repositioning.
			AddButton ("Return",PayType.None,0,CommandType.Return);
		}
		ButtonReposition ();
	}
	/// <summary>
	/// A bank index of 0 means no safehouse, giving 0; otherwise the safehouse data's safe-firm
	/// value, truncated to int.
	/// </summary>
	public int 							GetSafeFirmNum(int playerId,int townId)
	{
		int index = CWorld.g_instance.GetBankIndex(playerId,townId,(int)BuildingType.Safehouse);
		if (index == 0)
			return 0;
		var bankdb = (BuildingData)TBDatabase.GetBuildingData(index);
		return  (int)bankdb.GetSafeFirm();
	}
    /// <summary>
    /// Divides the building's exploit value (oilfield) or transfer value (refinery) by the matching
    /// server constant, truncates, and raises 0 to 1. Example: exploit 500 and constant 40 give
    /// 12.5, so 12; exploit 30 gives 0, returned as 1.
    /// </summary>
    public int 							GetUpProductCost()
    {
        float speedUpCosts = 0;
        int value = 0;
        var bd = (BuildingData)m_BuildingData;
        if (m_Building.GetBuildingType () == (int)BuildingType.Oilfield)
        {
            speedUpCosts = ServerConstDB.GetData("speedUpMiningCosts").g_Value;
            value = (int)bd.GetExploit();
        }
        else if (m_Building.GetBuildingType () == (int)BuildingType.Refinery)
        {
            speedUpCosts = ServerConstDB.GetData("accelerateConversionCosts").g_Value;
            value = (int)bd.GetTransfer();
        }
        int returnValue = (int)(value / speedUpCosts);
        if (returnValue == 0)
        {
            returnValue = 1;
        }
        return returnValue;
    }
	/// <summary>
	/// Converts time left to minutes with integer division plus one, then scans clear-CD rows 22
	/// down to 1 and uses the first row whose minimum lies below that count. Example: 150 s gives
	/// 150/60+1 = 3. A row with minimum 2, rate 1.5 and base 4 gives (3-2)*1.5+4 = 5.5, rounded up
	/// to 6. With no matching row the price is 0.
	/// </summary>
	public int 							GetClearCDPrice()
	{
		int returnValue = 0;
		int times = Mathf.CeilToInt(m_Building.g_UpgradeTimeLeft)/60+1;
		for(int i=22; i>0; i--)
		{
			ClearCDData cd= TBDatabase.GetClearCDData(i);
			if(times > cd.g_ClearCDMin){
				float diamond = (times - cd.g_ClearCDMin) * cd.g_ClearCDGold + cd.g_ClearCDValue;
				returnValue = Mathf.CeilToInt(diamond);
				break;
			}
		}
		return returnValue;
	}
	/// <summary>
	/// Maps the rounded-up aura effect to a buff id per aura type; an effect outside the listed
	/// values leaves id 0. The cost is coin * clear percentage * (100 - safe firm) / 10000.
	/// Example: coin 2000, percentage 50, safe firm 20 give 2000*0.4 = 800. Zero ids and coins are
	/// only logged.
	/// </summary>
	public long 						GetBuffConsume(int auraType)
	{
		if(m_Building.g_BuildingId == 0)
			Utility.Log("buildid==null");
		float auraEffect = ServerAuraData.Instance().GetAuarEffect(m_Building.g_BuildingId,auraType);
		int buffId = 0;
		if(auraType == 3){
			if(Mathf.CeilToInt(auraEffect) == 100.0)
			{
				buffId = 30201;
			}else if(Mathf.CeilToInt(auraEffect) == 200.00)
			{
				buffId = 30202;
			}else if(Mathf.CeilToInt(auraEffect) == 300.00)
			{
				buffId = 30203;
			}
		}else if(auraType == 4){
			if(Mathf.CeilToInt(auraEffect) == 80.00)
			{
				buffId = 30101;
			}else if(Mathf.CeilToInt(auraEffect) == 55.00)
			{
				buffId = 30102;
			}else if(Mathf.CeilToInt(auraEffect) == 25.00)
			{
				buffId = 30103;
			}
		}else if(auraType == 5){
            if(Mathf.CeilToInt(auraEffect) == 100.00)
            {
                buffId = 30301;
            }else if(Mathf.CeilToInt(auraEffect) == 200.00)
            {
                buffId = 30302;
            }else if(Mathf.CeilToInt(auraEffect) == 300.00)
            {
                buffId = 30303;
            }
		}
		BuffData buffData = TBDatabase.GetBuffData(buffId);
		// No row for this effect: logged, and removing the debuff is priced at 0.
		if (buffData == null) {
			Utility.Log("buffData=null");
			return 0;
			}
		// The safe-firm level is looked up for the player's own id with town id 0.
		int safeFirmLevel = GetSafeFirmNum (CWorld.g_instance.g_MyPlayerData.g_PlayerID, 0);
		float rate = buffData.g_BuffClearPercentage * (100 - safeFirmLevel) / 10000F;
		long costBuffValue = (long)(m_BuildingData.g_Coin * rate);
		if(m_BuildingData.g_Coin == 0)
			Utility.Log("coin==null");
		return costBuffValue;
	}
	/// <summary>
	/// Timer callback; both arguments are ignored. It updates countdown labels and falls back to a
	/// full RefreshCommondBtn when the upgrade has ended or the type-1 aura is gone.
	/// </summary>
	void								UpdateMy(float leftTime,object[] args)
	{
		for(int n=0;n<m_Buttons.Count;n++)
		{
			CCommandButton button = m_Buttons[n];
			if(button.g_CommandType == CommandType.UpgradeImmediately)
			{
				if(m_Building.g_InUpgrade){
					if(m_auraType == 2)
					{
						bool bHasstrikeState = HasDebufferType(2);
						// Seconds since the previous tick; m_timesStart is reset after use, so
						// each tick subtracts only its own interval.
						float currentTime = CTool.GetCurrentTime() - m_timesStart;
						if(bHasstrikeState)
						{
							// The strike effect is a percentage of the normal rate. Example: 150
							// gives 1.5, so 1.5 s is removed from the local countdown per real
							// second.
							float  _strike = ServerAuraData.Instance().GetAuarEffect (m_Building.g_BuildingId,m_auraType)/100F;
							m_showTimes -= _strike*currentTime;

							// Clamped so the label never shows a negative time.
							if(m_showTimes<0)
							{
								m_showTimes = 0;
							}
							string _time =  CNumber.SecToString(Mathf.CeilToInt(m_showTimes));
							button.SetText("升级："+_time);
							m_timesStart = CTool.GetCurrentTime();
						}else
						{
							// Once the type-2 aura is gone, the label follows the building's own
							// time left again.
							string timeStr = CNumber.SecToString(Mathf.CeilToInt(m_Building.g_UpgradeTimeLeft));
							button.SetText("升级："+timeStr);
						}
					}else
					{
						// Any other aura type shows the bare time, matching the label added for
						// the construction state.
						string timeStr = CNumber.SecToString(Mathf.CeilToInt(m_Building.g_UpgradeTimeLeft));
						button.SetText(timeStr);
					}
				}else{
					RefreshCommondBtn();
				}
			}else if(button.g_CommandType == CommandType.InUpProduct){
				bool bHasFinishProduct = HasDebufferType(1);
				if(bHasFinishProduct)
				{
					float fAuraTime = ServerAuraData.Instance().GetAuraTime(m_Building.g_BuildingId,1);
					// One second less than the value computed in RefreshCommondBtn, clamped at 0
					// below.
					fAuraTime = (fAuraTime - CTool.GetCurrentTime()-1);
					if(fAuraTime<0)
					{
						fAuraTime = 0;
					}
					string timeStr = CNumber.SecToString(Mathf.CeilToInt(fAuraTime)); 
					button.SetText("加产:"+timeStr);
				}else
				{
					RefreshCommondBtn();
				}
			}
		}
	}
	/// <summary>
	/// Only clears the flag and unregisters the dialog; buttons and timers are not released here.
	/// </summary>
	public void							_Hide()
	{
		m_Showing = false;
		HideCB ();
	}
	/// <summary>
	/// Ignored outside the player's own town. The first call creates the dialog under the bottom UI
	/// and registers it once; later calls reuse it.
	/// </summary>
	static public void		Show(CBuilding script)
	{
        if (!CTown.instance.g_IsMy)
        {
            return;
        }
		if (m_Instance == null) {
			m_Instance = CreateDialog<CCommandDlg>(CGame.Instance().m_BottomUI,"Tips/CommandDlg");
			DialogManager._instance.AddDlg(m_Instance);
		}
		m_Instance._Show (script);
	}
	static public void		Hide()
	{
		if(m_Instance!=null)
		{
			m_Instance._Hide();
		}
	}
	/// <summary>
	/// Unregisters the shared instance from DialogManager if one exists.
	/// </summary>
	public    void          HideCB()
	{
		if(m_Instance != null)
		{
            DialogManager._instance.DelDlg(m_Instance);
		}
	}
	/// <summary>
	/// Coroutine that waits for fDelay if above 0.01, then moves in 0.03-second steps,
	/// interpolating by elapsed/time. The position is written at the top of each pass, so End is
	/// applied on the pass after the ratio exceeds 1. The callback runs once at that point.
	/// </summary>
	public IEnumerator					TweenMov(RectTransform tr,Vector2 Start,Vector2 End,float time,float fDelay,CallBackFunc cb = null)
	{
		if(fDelay>0.01f)
			yield return new WaitForSeconds(fDelay);
        float fAge = 0;
        Vector2 vPos = Start;
        bool completed = false;
        while (true)
        {
            tr.anchoredPosition = vPos;

            if (completed) break;
            yield return new WaitForSeconds(0.03f);
            fAge += 0.03f;
            float fRatio = fAge/time;
            vPos = Vector2.Lerp(Start, End, fRatio);
            if (fRatio > 1f)
            {
                completed = true;
                vPos = End;
                if (cb != null) cb();
            }
        }
	}
    /// <summary>
    /// Calls Lua GetBuildDebuff with town and building id and reads the first result as a 1-based
    /// table of Int64 values; returns true on the first entry equal to type, and false for an empty
    /// table.
    /// </summary>
    bool HasDebufferType(int type)
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("GetBuildDebuff");
        object[] objs = mCallback.Call(CTown.instance.TownID,m_Building.g_BuildingId);
        var listBd = (LuaTable)objs[0];
        int i = 1;
        for (int max = listBd.Length + 1; i < max; i++)
        {
            Int64 nbdid = (Int64)listBd[i];
            int nId = (int)nbdid;
            if(nId == type){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same Lua query; false only for a non-null empty table, so a null table counts as having a
    /// debuff.
    /// </summary>
    bool								IsHasDebuffer()
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction mCallback = luaenv.Global.Get<LuaFunction>("GetBuildDebuff");
        object[] objs = mCallback.Call(CTown.instance.TownID,m_Building.g_BuildingId);
        var listBd = (LuaTable)objs[0];
        if (listBd != null && listBd.Length == 0)
        {
            return false;
        }
        return true;

    }
}
