/*
 * Building whose state, template id and direction follow network data through late callbacks, with
 * a state badge dialog added under its info UI. Load drops the callbacks tied to the previously
 * loaded record, reads grid and direction, registers new callbacks and applies the current state.
 * Cost, gold and gem queries use the current table row until the building first lands and the row
 * at g_ID + 1 afterwards; the upgrade type and next id queries read that next row too. OnMessage
 * handles rotate (1), confirm (2) as a move or an add depending on whether a server id exists, and
 * cancel (3).
 */
using UnityEngine;
using System;
using U3D_Render;

public class CSpecialBuilding : CBuilding
{

	public override void InitAll()
	{
		base.InitAll();
		LoadStateUIInfo();
	}

	void LoadStateUIInfo()
	{
		// Each child of the badge is hidden here; uiInfo.g_State then shows the badge only in the
		// player's own town.
		CBuildingStateDialog s = CDialogBase.CreateDialog<CBuildingStateDialog>(uiInfo.gameObject, "Infrastructure/state");
		if (s != null && s.m_MyObj != null)
		{
			s.m_MyObj.SetActive(true);
			s.m_MyTran.localScale = Vector3.one;
			for (int i = 0; i < s.m_MyTran.childCount; i++)
			{
				s.m_MyTran.GetChild(i).localScale = Vector3.one;
				s.m_MyTran.GetChild(i).gameObject.SetActive(false);
			}
		}
		uiInfo.g_State = s.m_MyObj;
		uiInfo.g_State.SetActive(CTown.instance.g_IsMy);
	}

	public override void DeleteAll()
	{
		base.DeleteAll();
		CDialogBase.ReleaseDialog<CBuildingStateDialog>(uiInfo.g_State);
	}

	public override void Load(BuildingNetData data, bool isInit = false)
	{
		// Clearing before AddCB keeps a reloaded building from staying subscribed to its earlier
		// record.
		ClearCB();

		g_BuildingId = data.g_ID;
		IVector2 vector = g_Ground.GetGridVector2(data.g_Grid);
		tilePos.x = vector.x;
		tilePos.y = vector.y;
		AddCB(data);
		ChangeDir(data.g_Dir.m_Value);
		m_DirOld = (BuildingDir)data.g_Dir.m_Value;
		base.Load(data, isInit);

		_CheckState(data.g_State.m_Value);
	}

	protected override void AddCB(BuildingNetData data)
	{
		data.g_State.AddLateCB(ChangeState);
		data.g_Tid.AddLateCB(ChangeTid);
		data.g_Dir.AddLateCB(ChangeDir);
	}
	/// <summary>
	/// Adapter for the callback shape that passes only the new id; ChangeDir(int, int) below does
	/// the same for direction.
	/// </summary>
	protected virtual void ChangeTid(int oldId, int newId)
	{
		ChangeTid(newId);
	}

	protected override void _CheckState(int state)
	{
		// Only a change of state acts. Any state besides Create and Upgrading ends the upgrade and
		// raises the Building Upgrade event, and every change also raises the Xlua event with the
		// state.
		if (state != m_BuildingState)
		{
			if (state == (int)global::BuildingState.Create)
			{
				Create();
			}
			else if (state == (int)global::BuildingState.Upgrading)
			{
				Upgrade();
			}
			else
			{
				UpgradeEnd();
				CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Building, GEventTypeState.Upgrade, g_BuildingId);
			}
			CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Xlua, GEventTypeState.BuildProcessInf, g_BuildingId, state);
		}
	}

	protected override void ClearCB()
	{
		// Unsaved buildings (id 0 or less) and a missing town skip the cleanup.
		if (g_BuildingId > 0)
		{
			if (CTown.instance == null)
			{
				return;
			}
			BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
			if (data != null)
			{
				data.g_State.RemoveLateCB(ChangeState);
				data.g_Tid.RemoveLateCB(ChangeTid);
				data.g_Dir.RemoveLateCB(ChangeDir);
			}
		}
	}

	void ChangeDir(int oldV, int newV)
	{
		ChangeDir(newV);
	}

	public override int GetFinishGemCount()
	{
		float cd = 0;
		// Before the first landing the current row's CD is priced; afterwards the next row's CD is
		// priced, and with no next row the cost is 0.
		if (g_OnceLanded == false)
		{
			if (g_BaseData.g_CD < 300)
			{
				cd = 0;
			}
			else
			{
				cd = g_BaseData.g_CD;
			}
		}
		else
		{
			BuildingData d = this.g_BaseData as BuildingData;
			int id = d.g_ID + 1;
			BuildingData nextLevelbd = TBDatabase.GetBuildingData(id) as BuildingData;
			if (nextLevelbd != null)
			{
				if (nextLevelbd.g_CD < 300)
				{
					cd = 0;
				}
				else
				{
					cd = nextLevelbd.g_CD;
				}
			}
			else
			{
				return 0;
			}
		}
		// Whole 300-unit blocks times 5, truncated before multiplying: CD 1000 gives 3 × 5 = 15
		// gems, and anything below 300 gives 0.
		return (int)(cd / 300f) * 5;
	}

	public override int GetUpgradeType()
	{
		BuildingData d = this.g_BaseData as BuildingData;
		int id = d.g_ID + 1;
		BuildingData nextLevelbd = TBDatabase.GetBuildingData(id) as BuildingData;
		if (nextLevelbd != null)
		{
			// A higher-level next row is a level-up; a same-level or missing next row counts as
			// Append.
			if (nextLevelbd.g_Level > g_BaseData.g_Level)
			{
				return (int)UpgradeType.LevelUp;
			}
			else
			{
				return (int)UpgradeType.Append;
			}
		}
		else
		{
			return (int)UpgradeType.Append;
		}
	}

	public override int GetBuildCostType()
	{
		if (g_OnceLanded == false)
		{
			return g_BaseData.g_CostType;
		}
		else
		{
			BuildingData d = this.g_BaseData as BuildingData;
			int id = d.g_ID + 1;
			BuildingData nextLevelbd = TBDatabase.GetBuildingData(id) as BuildingData;
			if (nextLevelbd != null)
			{
				return nextLevelbd.g_CostType;
			}
			else
			{
				return 0;
			}
		}
	}

	//消耗金币
	public override long GetUpgradeGold()
	{
		if (g_OnceLanded == false)
		{
			return g_BaseData.g_Coin;
		}
		else
		{
			BuildingData d = this.g_BaseData as BuildingData;
			int id = d.g_ID + 1;
			BuildingData nextLevelbd = TBDatabase.GetBuildingData(id) as BuildingData;
			if (nextLevelbd != null)
			{
				return nextLevelbd.g_Coin;
			}
			else
			{
				return 0;
			}
		}
	}

	public override int NextLvBuildingID()
	{

		BuildingData d = this.g_BaseData as BuildingData;
		int id = d.g_ID + 1;
		BuildingData nextLevelbd = TBDatabase.GetBuildingData(id) as BuildingData;

		if (nextLevelbd == null)
		{
			return -1;
		}
		return id;
	}

	protected override float GetUpgradeTotalTime()
	{
		float time = 0f;
		BuildingData d = this.g_BaseData as BuildingData;
		int id = d.g_ID + 1;
		// A saved building prefers a positive server time, otherwise the next row's CD; no next
		// row gives 0.
		if (TBDatabase.GetBuildingData(id) != null)
		{
			if (g_BuildingId > 0)
			{
				BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
				if (data != null && data.g_Time > 0)
				{
					time = data.g_Time;
				}
				else
				{
					BuildingBaseData nextLevelbd = TBDatabase.GetBuildingData(id);
					time = nextLevelbd.g_CD;
				}
			}
			else
			{
				BuildingBaseData nextLevelbd = TBDatabase.GetBuildingData(id);
				time = nextLevelbd.g_CD;
			}

		}
		else
		{
			time = 0f;
		}
		return time;
	}

	protected override float GetCreateTime()
	{
		float time = 0;
		BuildingData d = this.g_BaseData as BuildingData;
		BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
		// Server time is clamped to at least 0; without a server record, the current row's CD is
		// used.
		if (data != null)
		{
			time = data.g_Time;
			if (data.g_Time < 0)
				time = 0;
		}
		else
			time = d.g_CD;
		return time;
	}
	public override void UpgradeEnd()
	{
		uiInfo.TimeLeft.text = ("Completed!");
		uiInfo.Progress.fillAmount = 1;
		uiInfo.groupProgress.alpha = 1;
		base.UpgradeEnd();
	}

	public override bool ChangeDirEnable()
	{
		return g_BaseData.g_Move;
	}

	public override bool IsRemoving()
	{
		return false;
	}
	public override long GetSellPrice()
	{
		// Integer division: a coin value of 1004 sells for 200.
		return g_BaseData.g_Coin / 5;
	}
	public override void RefElectricityState(bool connect)
	{
		m_ElectricityState = connect;

		int elestate = connect ? 1 : 0;

		CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Xlua, GEventTypeState.BuildConnInf, new object[] { g_BuildingId, elestate });

		// When the table row has staff slots, zero assigned staff is also reported.
		BuildingData d = TBDatabase.GetBuildingData(g_BaseData.g_ID) as BuildingData;
		if (d != null && d.g_MaxStaff > 0)
		{
			BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
			if (data.g_Staff.m_Value < 1)
				CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Xlua, GEventTypeState.BuildStaff, new object[] { g_BuildingId, 0 });
		}


	}
	public override void OnMessage(int msgid)
	{
		if (msgid == 1)
		{
			// Rotate in place: put the new footprint on the same tile and check landability again.
			ChangeDir();
			g_Ground.Move(this.gameObject, tilePos, tileSize);
			CheckLandable(false);
		}
		else if (msgid == 2)
		{
			// A saved building only sends a move with its grid index and direction; an unsaved one
			// must pass the funds, landability and count-limit checks before the add request.
			if (g_BuildingId > 0)
			{
				NetTown.C2S_MoveHouse(CTown.instance.TownID, g_BuildingId, GetGridIndex(), (int)m_Dir);
			}
			else
			{

				// A shortfall in cost type 1 or 2 returns and keeps the preview; every other
				// unsaved path deletes it.
				if ((!CWorld.g_instance.CheckDollarEnough(this.GetUpgradeGold(), true) && this.GetBuildCostType() == 1) || (!CWorld.g_instance.CheckDimondEnough((int)this.GetUpgradeGold(), true) && this.GetBuildCostType() == 2))
				{
					return;
				}
				if (g_Landable)
				{
					if (CTown.instance.IsQualifiedCount(this.g_BaseData.g_ID) == false)
					{
						CTipsManager.ShowNormalTips("建造个数已满");
						CTown.instance.BuildingDelete();
						return;
					}

					BuildingData data = this.g_BaseData as BuildingData;

					NetTown.C2S_AddBuilding(CTown.instance.TownID, data.g_ID, GetGridIndex(), (int)m_Dir);
					CTown.instance.BuildingDelete();
				}
				else
				{
					CTipsManager.ShowNormalTips("格子未开启/格子已被占用");
					CTown.instance.BuildingDelete();
				}
			}
		}
		else if (msgid == 3)
		{
			CTown.instance.BuildingDelete();
		}
	}
	public override void ReLoadStateUIInfo()
	{
		if (uiInfo.g_State != null)
		{
			CDialogBase.ReleaseDialog<CBuildingStateDialog>(uiInfo.g_State);
		}
		LoadStateUIInfo();
	}
}
