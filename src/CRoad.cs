/*
 * Road tile building that loads from server grid data, resizes its footprint when turned, and
 * picks one of five road models from a code of 1 to 15. Land handles lifting and dropping: a lift
 * records position and direction, and a drop onto an unlandable spot falls back to them. OnMessage
 * confirms a build (2) by sending the whole road network after a funds check, or cancels it (3).
 */
using U3D_Render;
using UnityEngine;
public class CRoad : CBuilding
{
	public GameObject g_ChangeDirObj;
	public const int ROAD = 1151;

	public override void Load(BuildingNetData data, bool isInit = false)
	{
		g_BuildingId = data.g_ID;
		IVector2 vector = g_Ground.GetGridVector2(data.g_Grid);
		tilePos.x = vector.x;
		tilePos.y = vector.y;
		ChangeDir(data.g_Dir.m_Value);
		m_DirOld = (BuildingDir)data.g_Dir.m_Value;
		base.Load(data, isInit);
		UpgradeEnd();
	}
	/// <summary>
	/// Only a road with no server id (0 or less) can be dragged.
	/// </summary>
	public override bool Dragable()
	{
		if (g_BuildingId <= 0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 修改朝向
	/// </summary>
	public override void ChangeDir(int dir)
	{
		// An unchanged direction returns early, so the grid model, arrows and collider are not
		// rebuilt.
		if ((int)m_Dir == dir)
			return;
		m_Dir = (BuildingDir)dir;

		// North and West swap width and height; every other value keeps the table size, so a
		// 2x1 base becomes 1x2 when turned North or West.
		if (dir == (int)BuildingDir.North)
		{
			tileSize = new Vector2(g_BaseData.g_Height, g_BaseData.g_Width);
		}
		else if (dir == (int)BuildingDir.West)
		{
			tileSize = new Vector2(g_BaseData.g_Height, g_BaseData.g_Width);
		}
		else if (dir == (int)BuildingDir.East)
		{
			tileSize = new Vector2(g_BaseData.g_Width, g_BaseData.g_Height);
		}
		else
		{
			tileSize = new Vector2(g_BaseData.g_Width, g_BaseData.g_Height);
		}

		// Tile counts times the ground unit size, truncated to int, size the grid model; the area
		// and the box collider (2 high) below use the same product.
		CreateGridModel((int)(tileSize.x * g_Ground.UnitSize.x), (int)(tileSize.y * g_Ground.UnitSize.y));

		if (goArrowRoot != null)
		{
			// The X arrows sit by the footprint's X size, the Z arrows by its Z size.
			goArrowXMinus.transform.localPosition = new Vector3(-(2 + tileSize.x / 2), 0.01f, 0);
			goArrowXPlus.transform.localPosition = new Vector3(2 + tileSize.x / 2, 0.01f, 0);
			goArrowZMinus.transform.localPosition = new Vector3(0, 0.01f, -(2 + tileSize.y / 2));
			goArrowZPlus.transform.localPosition = new Vector3(0, 0.01f, +(2 + tileSize.y / 2));

		}

		goArea.transform.localScale = new Vector3(tileSize.x * g_Ground.UnitSize.x, 1, tileSize.y * g_Ground.UnitSize.y);
		g_Box.size = new Vector3(tileSize.x * g_Ground.UnitSize.x, 2, tileSize.y * g_Ground.UnitSize.y);
	}
	public override void ShowArrow(bool toShow)
	{
		if (goArrowRoot != null)
		{
			goArrowRoot.SetActive(toShow);
		}
	}
	public override void Land(bool landed, bool animate)
	{
		if (g_Landed == landed)
			return;

		// A road that has never landed (old position -1,-1) stays lifted. One that has landed is
		// moved back to its old spot and direction, and the drop is abandoned if even that spot is
		// not landable.
		if (landed && !g_Landable)
		{

			if (tilePosOld.x == -1 && tilePosOld.y == -1)
			{
				return;
			}

			tilePos = tilePosOld;
			ChangeDir((int)m_DirOld);
			g_Ground.Move(this.gameObject, tilePos, tileSize);
			CheckLandable(false);
			if (g_Landable == false)
				return;

		}

		g_Landed = landed;
		g_Ground.OccupySet(this);
		// Lifting records the values that a failed drop reverts to.
		if (g_Landed == false)
		{
			tilePosOld = tilePos;
			m_DirOld = m_Dir;
		}
		else
		{
			if (g_OnceLanded == false)
			{
				g_OnceLanded = true;
			}
		}
		CheckLandable(false);

		// The grid overlay shows only while the road is lifted; the info group below fades or
		// switches the same way.
		this.goGrid.SetActive(g_Landed == true ? false : true);

		ShowArrow(false);

		if (uiInfo != null)
		{
			if (animate)
			{
				if (g_Landed)
				{
					CTween.alpha(uiInfo.groupInfo.gameObject, 0.1f, 1, 0);
					CTween.enable(uiInfo.groupInfo.gameObject, 0.1f, true, false);
				}
				else
				{
					CTween.alpha(uiInfo.groupInfo.gameObject, 0.1f, 0, 1);
					uiInfo.groupInfo.gameObject.SetActive(true);
				}
			}
			else
			{
				uiInfo.groupInfo.alpha = (g_Landed == true) ? 0 : 1;
				uiInfo.groupInfo.gameObject.SetActive(g_Landed == true ? false : true);
			}
		}

		UpjustYByState();
	}

	public override void Move(int TileX, int TileZ)
	{
		base.Move(TileX, TileZ);
	}

	public void RefreshRoadType(int rdType)
	{
		// By the branches below, the one-bit codes 1, 2, 4 and 8 use Road_1, 3 and 12 use Road_2,
		// and 5, 6, 9 and 10 use Road_3. The three-bit codes use Road_4 and 15 uses Road_5, while
		// 100 changes nothing.
		if (rdType == 100)
			return;//脏数据，不刷新
		// Any other code keeps the current model and this default, so the model is turned 180
		// degrees.
		BuildingDir dir = BuildingDir.North;
		if (rdType == 15)
		{
			CreateBuildingModel(g_BaseData.g_Type, "Road_5");
		}
		else if (rdType == 1 || rdType == 2 || rdType == 4 || rdType == 8)
		{
			CreateBuildingModel(g_BaseData.g_Type, "Road_1");
			if (rdType == 1)
			{
				dir = BuildingDir.South;
			}
			else if (rdType == 4)
			{
				dir = BuildingDir.East;
			}
			else if (rdType == 8)
			{
				dir = BuildingDir.West;
			}
			else if (rdType == 2)
			{
				dir = BuildingDir.North;
			}
		}
		else if (rdType == 3 || rdType == 12)
		{
			CreateBuildingModel(g_BaseData.g_Type, "Road_2");
			if (rdType == 3)
			{
				dir = BuildingDir.South;
			}
			else
			{
				dir = BuildingDir.East;
			}
		}
		else if (rdType == 5 || rdType == 6 || rdType == 9 || rdType == 10)
		{
			CreateBuildingModel(g_BaseData.g_Type, "Road_3");
			if (rdType == 5)
			{
				dir = BuildingDir.South;
			}
			else if (rdType == 6)
			{
				dir = BuildingDir.East;
			}
			else if (rdType == 9)
			{
				dir = BuildingDir.West;
			}
			else if (rdType == 10)
			{
				dir = BuildingDir.North;
			}
		}
		else if (rdType == 7 || rdType == 11 || rdType == 13 || rdType == 14)
		{
			CreateBuildingModel(g_BaseData.g_Type, "Road_4");
			if (rdType == 13)
			{
				dir = BuildingDir.South;
			}
			else if (rdType == 7)
			{
				dir = BuildingDir.East;
			}
			else if (rdType == 11)
			{
				dir = BuildingDir.West;
			}
			else if (rdType == 14)
			{
				dir = BuildingDir.North;
			}
		}
		// South keeps the model's own orientation; East turns it -90 degrees and West 90.
		if (dir == BuildingDir.East)
		{
			m_BuildingModel.m_MyTran.localRotation = Quaternion.Euler(0f, -90f, 0f);
		}
		else if (dir == BuildingDir.West)
		{
			m_BuildingModel.m_MyTran.localRotation = Quaternion.Euler(0f, 90f, 0f);
		}
		else if (dir == BuildingDir.North)
		{
			m_BuildingModel.m_MyTran.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		else
		{
			m_BuildingModel.m_MyTran.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}
	public override void OnMessage(int msgid)
	{
		if (msgid == 2)
		{
			// Funds are checked only for cost type 1 or 2; a shortfall returns here and leaves the
			// preview in place.
			if ((!CWorld.g_instance.CheckDollarEnough(this.GetUpgradeGold(), true) && this.GetBuildCostType() == 1) || (!CWorld.g_instance.CheckDimondEnough((int)this.GetUpgradeGold(), true) && this.GetBuildCostType() == 2))
			{
				return;
			}


			// The request carries CTown's whole road network, not just this tile; the preview is
			// deleted whether or not the request was sent.
			if (g_Landable && CTown.instance.CheckRoadLandable())
			{
				NetTown.C2S_RoadBuild(CTown.instance.TownID, ROAD, CTown.instance.GetRoadNetData());
			}
			else
			{
				CTipsManager.ShowNormalTips("格子未开启/格子已被占用");
			}
			CTown.instance.BuildingDelete();
		}
		else if (msgid == 3)
		{
			CTown.instance.BuildingDelete();
		}
	}
	public override int GetBuildCostType()
	{
		return g_BaseData.g_CostType;
	}
	//消耗金币
	public override long GetUpgradeGold()
	{
		return g_BaseData.g_Coin;

	}
}
