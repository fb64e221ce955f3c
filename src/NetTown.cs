/*
 * Keeps the client's model of a town, whose buildings are keyed by unique id, and turns the
 * server's town messages into it. NetTown's S2C_ handlers read dictionaries keyed by typed field
 * names such as int_uid. They build BuildingNetData, RoadNetData or SceneNetData objects and pass
 * them to CWorld, CMainPersonDlg or Lua functions. Its C2S_ methods send requests through
 * SGNetWork as a command name, a numeric code and arguments. BuildingNetData keeps most attributes
 * in IntDelegate objects; CTownData.Release releases each building and then empties the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLua;

public class CTownData
{
    /// <summary>
    /// Unique id of the main city building; GetLv and GetMainBuilding look it up.
    /// </summary>
    private const int MainCityID = 1;

    public int g_SceneIdx;
	public int g_TID;
    public Dictionary<int, BuildingNetData> g_BuildingData = new Dictionary<int, BuildingNetData>();
    private int m_MaxRoadId;
	// 总油量减速计算
	private long m_ExTotalOil = -1;
	private long m_CurTotalOil = -1;
	private float m_Yields = -1;

	public CTownData()
	{
	}

	public void Release()
	{
		// The keys are copied to a list first because entries are removed inside the loop.
		// Removing while enumerating the dictionary itself would throw.
		List<int> lstKey = g_BuildingData.Keys.ToList();
		for (int i = 0; i < lstKey.Count; i++)
		{
			BuildingNetData data;
			if(g_BuildingData.TryGetValue(lstKey[i], out data))
			{
				data.Release();
				g_BuildingData.Remove(lstKey[i]);
			}
		}
		g_BuildingData.Clear();
	}

	public void UpdateMy(float leftTime)
	{

	}

	public void Refresh()
	{

	}

	/// <summary>
	/// Returns null for an unknown id instead of throwing.
	/// </summary>
	public BuildingNetData GetBuildingData(int id)
    {
        if (g_BuildingData.ContainsKey(id))
            return g_BuildingData[id];

        return null;
    }

	//获取城主堡垒等级
	public int GetLv()
	{
		// Falls back to level 1 when the main city building is not in the map.
		BuildingNetData bd = GetBuildingData(MainCityID);
		if (null == bd)
			return 1;
		return bd.g_Lv.m_Value;
	}

    public BuildingNetData GetMainBuilding()
    {
        return GetBuildingData(MainCityID);
    }
}
//--------------------------------------------------------------------
    // 建筑信息
    //--------------------------------------------------------------------
    [LuaCallCSharp]
    public class BuildingNetData
    {
        /// <summary>
        /// Named state values. The constructors and UpdateAttr store whatever state the server
        /// sends without checking it against these.
        /// </summary>
        public const int Normal = 1;
        public const int LevelUp = 2;
        public const int Create = 3;
        public const int Clear = 4;
        //唯一ID
        public int g_ID;
        //等级
        public IntDelegate g_Lv = new IntDelegate(0, IntDelegateType.Normal);
		//id
		public IntDelegate g_Tid = new IntDelegate(0, IntDelegateType.Normal);
        //所在格子
        public int g_Grid;
        //朝向
        public IntDelegate g_Dir = new IntDelegate(0, IntDelegateType.Normal);
        //建造时间
        public int g_Time;
        //状态
		public IntDelegate g_State = new IntDelegate(0, IntDelegateType.Normal);
		//连接
		public IntDelegate g_Conn = new IntDelegate(0, IntDelegateType.Normal);
		//雇员ID
		public IntDelegate g_Staff = new IntDelegate(0, IntDelegateType.Normal);

        /// <summary>
        /// Builds a building from server fields without connection or staff; g_Conn and g_Staff
        /// keep their initial 0.
        /// </summary>
        public BuildingNetData(int id, int tid, int lv
			, int grid, int dir, int time, int state)
		{
            g_ID = id;
			tid = (tid == 0) ? 1 : tid;//默认1石油城
			// Type ids up to 10 are kept as sent. Larger ones are combined with the level, so tid
			// 25 at level 3 becomes 2503.
			if(tid <= 10)
			{//主城只传值为1的tid，处理成真正id
				g_Tid.m_Value = tid;
			}
			else
			{
				g_Tid.m_Value = tid*100 + lv;
			}

            g_Lv.m_Value = lv;
            g_Grid = grid;
            g_Dir.m_Value = dir;
            g_Time = time;
			g_State.m_Value = state;
		}

		/// <summary>
		/// Same tid mapping as the seven-argument constructor, but it also sets the connection and
		/// staff values.
		/// </summary>
		public BuildingNetData(int id, int tid, int lv
		                       , int grid, int dir, int time, int state
		                       ,int conn, int staff)
		{
			g_ID = id;
			tid = (tid == 0) ? 1 : tid;//默认1石油城
			if(tid <= 10)
			{//主城只传值为1的tid，处理成真正id
				g_Tid.m_Value = tid;
			}
			else
			{
				g_Tid.m_Value = tid*100 + lv;
			}
			
			g_Lv.m_Value = lv;
			g_Grid = grid;
			g_Dir.m_Value = dir;
			g_Time = time;
			g_State.m_Value = state;
			g_Conn.m_Value = conn;
			g_Staff.m_Value = staff;
		}

		//更新弄属性
		public bool UpdateAttr(string attr, int val)
		{
			if(attr == "state")
			{
				g_State.m_Value = val;				
			}
			else if(attr == "bid")
			{//tid
				g_Tid.m_Value = val;
			}
			else
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Keeps this building's IntDelegate objects and only copies values into them. g_ID, g_Conn
        /// and g_Staff are left as they were.
        /// </summary>
        public void UpdateData(BuildingNetData data)
        {
			g_Tid.m_Value = data.g_Tid.m_Value;
            g_Lv.m_Value = data.g_Lv.m_Value;
            g_Grid = data.g_Grid;
            g_Dir.m_Value = data.g_Dir.m_Value;
            g_Time = data.g_Time;
            g_State.m_Value = data.g_State.m_Value;
        }

		/// <summary>
		/// Releases all six IntDelegate fields; CTownData.Release calls this for each building.
		/// </summary>
		public void Release()
		{
			g_Lv.Release();
			g_State.Release();
			g_Tid.Release();
			g_Dir.Release();
			g_Conn.Release();
			g_Staff.Release();
		}

		//获取建筑的信息
		public Dictionary<int,int> GetBuildingInfo()
		{
			BuildingData data = (BuildingData)TBDatabase.GetBuildingData(g_Tid.m_Value);
			Dictionary<int, int> buildInfo = new Dictionary<int, int>();
			if(data == null)
			{
				return buildInfo;
			}
            return buildInfo;
		}
    }

/// <summary>
/// 协议用到的布局数据
/// </summary>
public class C2SRoadData
{
    /// <summary>
    /// Road layout record; C2S_RoadBuild sends only sidx and eidx from it.
    /// </summary>
    public int id;
    public int sidx;
    public int eidx;
    public int dir;
    public int row;
    public int col;
    public int neighbourE = -1;
    public int neighbourS = -1;
}
public class RoadNetData
{
    /// <summary>
    /// Road id. S2C_RoadAdd fills it from the NetTown.Max_RoadId counter, not from a server field.
    /// </summary>
    public int g_iRoadId;

    public int g_iSGrid;
    public int g_iEGrid;
    public RoadNetData(int roadId,int sidx, int eidx)
    {
        g_iRoadId = roadId;
        g_iSGrid = sidx;
        g_iEGrid = eidx;
    }

    public RoadNetData()
    {
    }
}

[LuaCallCSharp]
public class SceneNetData
{
    /// <summary>
    /// One entry of another player's scene list, filled by S2C_SceneIdxOther.
    /// </summary>
    public int g_Idx;
    public int g_Lv;
    public string g_Name;
    public int g_Tid;
}

public class NetTown{
	/// <summary>
	/// Client-side road id counter; S2C_RoadAdd increments it once per road received.
	/// </summary>
	static public int Max_RoadId = 0;


	/// <summary>
	/// Hands a town's road string to CWorld for road setup.
	/// </summary>
	public static void S2C_OilRoadinfo(Dictionary<string, object> result)
	{
		int oid = (int)result["int_oid"];
        string road = (string)result["str_road"];
        CWorld.g_instance.S2C_RoadInit(oid, road);
	}

	/// <summary>
	/// Builds another player's PlayerData with its scene list and registers it with CWorld. It then
	/// asks the server for that player's scene with index 0.
	/// </summary>
	public static void S2C_SceneIdxOther(Dictionary<string, object> result)
	{
		object[] dataTmp = (object[])result["len_scenelst"];

		Dictionary<string, object> tmp;
		SceneNetData tmpVal;
		List<SceneNetData> lstScene = new List<SceneNetData>();
		for(int i = 0; i < dataTmp.Length; i++)
		{
			tmp = (Dictionary<string, object>)dataTmp[i];
			tmpVal = new SceneNetData();
			tmpVal.g_Idx = (int)tmp["int_idx"];
			tmpVal.g_Lv = (int)tmp["int_lv"];
			tmpVal.g_Name = (string)tmp["str_name"];
			tmpVal.g_Tid = (int)tmp["int_tid"];
			lstScene.Add(tmpVal);
		}
		// Player fields go through ToString and int.Parse, so any boxed number is accepted. The
		// list entries above use direct (int) casts, which throw unless the value is a boxed int.
		int playerId = int.Parse(result["int_playerid"].ToString());
		string name = result["str_name"].ToString();
		int vip = int.Parse(result["int_vip"].ToString());
		int lv = int.Parse(result["int_lv"].ToString());
		string photo = result["str_image"].ToString();
		PlayerData data = new PlayerData(playerId, name, lv, vip, photo);
		data.InitSceneIdLst(lstScene);
		CWorld.g_instance.CreateOtherPlayerData(data);
		C2S_GetOtherScene(playerId, 0);
	}

	/// <summary>
	/// Loads another player's town. Buildings use the constructor without connection or staff, and
	/// unlike S2C_SceneInfo no buff request or ratio values are sent.
	/// </summary>
	public static void S2C_SceneInfoOther(Dictionary<string, object> result)
    {
		int playerId = int.Parse(result["int_playerid"].ToString());

		CTownData townData = new CTownData();
		townData.g_SceneIdx = int.Parse(result["int_sceneidx"].ToString());
		townData.g_TID = int.Parse(result["int_type"].ToString());
		object[] dataTmp = (object[])result["len_buildinglst"];
		
		Dictionary<string, object> tmp;
		BuildingNetData tmpVal;
		Dictionary<int, BuildingNetData> lstBuild = new Dictionary<int, BuildingNetData>();
		for(int i = 0; i < dataTmp.Length; i++)
		{
			tmp = (Dictionary<string, object>)dataTmp[i];
			tmpVal = new BuildingNetData((int)tmp["int_uid"], (int)tmp["int_id"], (int)tmp["int_lv"]
			                             , (int)tmp["int_grid"], (int)tmp["int_dir"], (int)tmp["int_uptime"]
			                             , (int)tmp["int_state"]);
			// Dictionary.Add throws if two buildings in the list share a uid.
			lstBuild.Add(tmpVal.g_ID, tmpVal);
		}
		townData.g_BuildingData = lstBuild;
		// Order: the town goes to CWorld, then its roads, then Lua's EnterSceneOver is called.
		CWorld.g_instance.EnterTown(playerId, townData);
		string road = (string)result["str_road"];
		CWorld.g_instance.S2C_RoadInit(townData.g_SceneIdx, road);

		LuaEnv luaEnv = CGame.Instance().luaenv;
		LuaFunction enterOver = luaEnv.Global.Get<LuaFunction>("EnterSceneOver");
		enterOver.Call();
	}

	/// <summary>
	/// Applies a "conn" or "employeeId" change to a building in the current town and sends an Xlua
	/// event with the building id and new value. Other towns, unknown buildings and other attribute
	/// names are ignored.
	/// </summary>
	public static void S2C_BuildAttrChange(Dictionary<string, object> result)
	{
		int oid = int.Parse(result["int_oid"].ToString());
		int bid = int.Parse(result["int_bid"].ToString());
		string attr = (string)result["str_attr"];
		int val = int.Parse(result["int_val"].ToString());
		if(oid == CTown.instance.TownID)
		{
			BuildingNetData building = CTown.instance.GetBuildingData(bid);
			// ShowItemList stands for "no recognised attribute"; if it is still set after the
			// checks, no event is sent.
			GEventTypeState eventState = GEventTypeState.ShowItemList;
			if(building == null)
			{
				return;
			}
			if(attr.Equals("conn"))
			{
				building.g_Conn.m_Value = val;
				eventState = GEventTypeState.BuildConnInf;
			}
			else if(attr.Equals("employeeId"))
			{
				building.g_Staff.m_Value = val;
				eventState = GEventTypeState.BuildStaff;
			}
			if(GEventTypeState.ShowItemList == eventState)
			{
				return;
			}
			CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Xlua, eventState, bid, val);
		}
	}

	public static void S2C_AddEvent(Dictionary<string, object> result)
	{
		int oid = int.Parse(result["int_oid"].ToString());
		int eventId = int.Parse(result["int_eventid"].ToString());

	}

	public static void S2C_OilAttrChange(Dictionary<string, object> result)
	{
		int oid = int.Parse(result["int_oid"].ToString());
		string attr = (string)result["str_attr"];
		int val = int.Parse(result["int_val"].ToString());
	}

	/// <summary>
	/// Forwards removal of the road at one grid cell to CWorld.
	/// </summary>
	public static void S2C_RoadDel(Dictionary<string, object> result)
    {
        int sceneId = int.Parse(result["int_sceneidx"].ToString());
        int grid = int.Parse(result["int_grid"].ToString());
        CWorld.g_instance.S2C_RoadDel(sceneId, grid);
    }

    /// <summary>
    /// Turns each start/end grid pair into a RoadNetData and passes the whole list to CWorld at
    /// once.
    /// </summary>
    public static void S2C_RoadAdd(Dictionary<string, object> result)
    {
        int sceneId = int.Parse(result["int_sceneidx"].ToString());
		object[] dataTmp = (object[])result["len_roadlst"];

		Dictionary<string, object> tmp;
		RoadNetData tmpVal;
		List<RoadNetData> lstRoad = new List<RoadNetData>();
		for(int i = 0; i < dataTmp.Length; i++)
		{
            // Ids come from the static counter. If Max_RoadId is 5 and two roads arrive, they get
            // 6 and 7.
            Max_RoadId++;
			tmp = (Dictionary<string, object>)dataTmp[i];
            tmpVal = new RoadNetData();
            tmpVal.g_iRoadId = Max_RoadId;
            tmpVal.g_iSGrid = int.Parse(tmp["int_sgrid"].ToString());
            tmpVal.g_iEGrid = int.Parse(tmp["int_egrid"].ToString());
			lstRoad.Add(tmpVal);
		}
        CWorld.g_instance.S2C_RoadAdd(sceneId, lstRoad);
    }
    /// <summary>
    /// Reads a building's employees, consumption, output and base output, then passes them to
    /// CMainPersonDlg with the player and building ids.
    /// </summary>
    public static void S2C_BuildingInfo(Dictionary<string, object> result)
    {
		int playerId = int.Parse(result["int_playerid"].ToString());
		int buildId = int.Parse(result["int_buildid"].ToString());
		int maxStaff = (int)result["int_maxstaff"];
		object[] empLst = (object[])result["len_emplst"];
		
		Dictionary<string, object> tmp;
		List<BuildingEmployee> lstBuild = new List<BuildingEmployee>();
		for(int i = 0; i < empLst.Length; i++)
		{
			BuildingEmployee buildEm = new BuildingEmployee();
			tmp = (Dictionary<string, object>)empLst[i];
			buildEm.hole = (int)tmp["int_hole"];
			buildEm.emId = (int)tmp["int_emId"];
			buildEm.ename = tmp["str_ename"].ToString();
			buildEm.eicon = tmp["str_eicon"].ToString();
			buildEm.elevel = (int)tmp["int_elv"];
			lstBuild.Add(buildEm);
		}
		object[] consumeLst = (object[])result["len_consumelst"];
		// Consumption and output share one map: consumption is keyed 2000+type and output
		// 1000+type. Consume type 3 becomes 2003 and output type 3 becomes 1003, and a repeated
		// key makes Add throw.
		Dictionary<int, int> consumeBuildData = new Dictionary<int, int>();
		for(int i = 0; i < consumeLst.Length; i++)
		{
			tmp = (Dictionary<string, object>)consumeLst[i];
			consumeBuildData.Add(2000 + int.Parse(tmp["int_ctype"].ToString()), int.Parse(tmp["int_cnum"].ToString()));
		} 
		object[] outputLst = (object[])result["len_outputlst"];
		for(int i = 0; i < outputLst.Length; i++)
		{
			tmp = (Dictionary<string, object>)outputLst[i];
			consumeBuildData.Add(1000 + int.Parse(tmp["int_otype"].ToString()), int.Parse(tmp["int_onum"].ToString()));
		}

		// Base output uses the same 1000+type keys but in a separate map, so it cannot collide
		// with the output entries above.
		Dictionary<int, int> dataBuildData = new Dictionary<int, int>();
		object[] baseOutputLst = (object[])result["len_baseoutputlst"];
		for(int i = 0; i < baseOutputLst.Length; i++)
		{
			tmp = (Dictionary<string, object>)baseOutputLst[i];
			dataBuildData.Add(1000 + int.Parse(tmp["int_baseotype"].ToString()), int.Parse(tmp["int_baseonum"].ToString()));
		}
		CMainPersonDlg.S2C_BuildingInfo(playerId, lstBuild, buildId, consumeBuildData, dataBuildData);
    }

    /// <summary>
    /// Builds the new buildings with their connection value and staff 0, then hands them to CWorld
    /// for that scene.
    /// </summary>
    public static void S2C_AddBuilding(Dictionary<string, object> result)
    {
        int sceneId = int.Parse(result["int_sceneidx"].ToString());
        var buildingDatas = (object[])result["len_buildinglst"];

        List<BuildingNetData> lstBuildNetData = new List<BuildingNetData>();
        // foreach casts each element to the dictionary type, so an element of any other type
        // throws InvalidCastException.
        foreach (Dictionary<string, object> buildingData in buildingDatas)
        {
            BuildingNetData buildingNetData = new BuildingNetData((int)buildingData["int_uid"], (int)buildingData["int_id"], (int)buildingData["int_lv"]
                                                                  , (int)buildingData["int_grid"], (int)buildingData["int_dir"], (int)buildingData["int_uptime"]
                                                                  , (int)buildingData["int_state"], (int)buildingData["int_conn"], 0);
            BuildingBaseData buildingDef = TBDatabase.GetBuildingData(buildingNetData.g_Tid.m_Value);

            lstBuildNetData.Add(buildingNetData);
        }

        CWorld.g_instance.S2C_AddBuilding(sceneId, lstBuildNetData);
    }

	/// <summary>
	/// Removes one building by unique id through CWorld.
	/// </summary>
	public static void S2C_DelBuilding(Dictionary<string, object> result)
	{
		int sceneId = int.Parse(result["int_sceneidx"].ToString());
		int uId = int.Parse(result["int_uid"].ToString());
		CWorld.g_instance.S2C_DelBuilding(sceneId, uId);
	}

	/// <summary>
	/// Same decoding as S2C_AddBuilding, but the list goes to CWorld's move handler.
	/// </summary>
	public static void S2C_MovBuilding(Dictionary<string, object> result)
	{
		int sceneId = int.Parse(result["int_sceneidx"].ToString());
		var buildingDatas = (object[])result["len_buildinglst"];
		
		List<BuildingNetData> lstBuildNetData = new List<BuildingNetData>();
		foreach (Dictionary<string, object> buildingData in buildingDatas)
		{
			BuildingNetData buildingNetData = new BuildingNetData((int)buildingData["int_uid"], (int)buildingData["int_id"], (int)buildingData["int_lv"]
			                                                      , (int)buildingData["int_grid"], (int)buildingData["int_dir"], (int)buildingData["int_uptime"]
			                                                      , (int)buildingData["int_state"], (int)buildingData["int_conn"], 0);
			BuildingBaseData buildingDef = TBDatabase.GetBuildingData(buildingNetData.g_Tid.m_Value);
			lstBuildNetData.Add(buildingNetData);
		}
		
		CWorld.g_instance.S2C_MovBuilding(sceneId, lstBuildNetData);
	}

	/// <summary>
	/// Same decoding as S2C_AddBuilding, but the list goes to CWorld's upgrade handler.
	/// </summary>
	public static void S2C_UpBuilding(Dictionary<string, object> result)
	{
		int sceneId = int.Parse(result["int_sceneidx"].ToString());
		var buildingDatas = (object[])result["len_buildinglst"];
		
		List<BuildingNetData> lstBuildNetData = new List<BuildingNetData>();
		foreach (Dictionary<string, object> buildingData in buildingDatas)
		{
			BuildingNetData buildingNetData = new BuildingNetData((int)buildingData["int_uid"], (int)buildingData["int_id"], (int)buildingData["int_lv"]
			                                                      , (int)buildingData["int_grid"], (int)buildingData["int_dir"], (int)buildingData["int_uptime"]
			                                                      , (int)buildingData["int_state"], (int)buildingData["int_conn"], 0);
			lstBuildNetData.Add(buildingNetData);
		}

		CWorld.g_instance.S2C_UpBuilding(sceneId, lstBuildNetData);
	}

	/// <summary>
	/// Forwards a single attribute change to CWorld.UpdateBuildingAttr, keyed by town and building
	/// id.
	/// </summary>
	public static void S2C_Housechange(Dictionary<string,object> result)
    {
        int oid = int.Parse(result["int_oid"].ToString());
		int bid = int.Parse(result["int_id"].ToString());
		string attr = result["str_attr"].ToString();
		int val = int.Parse(result["int_val"].ToString());

		CWorld.g_instance.UpdateBuildingAttr(oid, bid, attr, val);
    }

	/// <summary>
	/// Loads the player's own town. It passes buildings to CWorld, then roads, then requests buffs,
	/// then sends the electricity and population ratios to Lua, and finally calls EnterSceneOver.
	/// </summary>
	public static void S2C_SceneInfo(Dictionary<string, object> result)
    {
		CTownData townData = new CTownData();
		townData.g_SceneIdx = int.Parse(result["int_sceneidx"].ToString());
		townData.g_TID = int.Parse(result["int_type"].ToString());
		object[] dataTmp = (object[])result["len_buildinglst"];

		Dictionary<string, object> tmp;
		BuildingNetData tmpVal;
		Dictionary<int, BuildingNetData> lstBuild = new Dictionary<int, BuildingNetData>();
		for(int i = 0; i < dataTmp.Length; i++)
		{
			tmp = (Dictionary<string, object>)dataTmp[i];
			// Staff becomes a flag: 1 when the employee list has any entry, otherwise 0, including
			// when the entry is null.
			int[] empIds = (int[])tmp["len_emplst"];
			int staffval = 0;
			if(empIds != null)
			{
				staffval = empIds.Length > 0? 1:0;
			}
			tmpVal = new BuildingNetData((int)tmp["int_uid"], (int)tmp["int_id"], (int)tmp["int_lv"]
			                             , (int)tmp["int_grid"], (int)tmp["int_dir"], (int)tmp["int_uptime"]
			                             , (int)tmp["int_state"], (int)tmp["int_conn"], staffval);
			lstBuild.Add(tmpVal.g_ID, tmpVal);
		}
		townData.g_BuildingData = lstBuild;
		CWorld.g_instance.EnterTown(CWorld.g_instance.g_MyPlayerData.g_PlayerID, townData);
		string road = (string)result["str_road"];
		CWorld.g_instance.S2C_RoadInit(townData.g_SceneIdx, road);

		SGNetWork.Instance().SendObject("c2sGetBuff", 129);
		int electre = int.Parse(result["int_electreRatio"].ToString());
		int popul = int.Parse(result["int_populRatio"].ToString());
		LuaEnv luaEnv = CGame.Instance().luaenv;
		LuaFunction func = luaEnv.Global.Get<LuaFunction>("s2cOilAttrChange");
		// One dictionary serves both calls, shaped like an oil-attribute message with int_oid,
		// str_attr and int_val. The second call overwrites the attribute name and value.
		Dictionary<string, object> changeParam = new Dictionary<string, object>();
		changeParam["int_oid"] = townData.g_SceneIdx;
		changeParam["str_attr"] = "electRatio";
		changeParam["int_val"] = electre;
		func.Call(changeParam);
		changeParam["str_attr"] = "populRatio";
		changeParam["int_val"] = popul;
		func.Call(changeParam);

		LuaFunction enterOver = luaEnv.Global.Get<LuaFunction>("EnterSceneOver");
		enterOver.Call();
	}
	#region c2s 协议
    /// <summary>
    /// Each C2S method sends a command name, a numeric command code and its arguments, in that
    /// order.
    /// </summary>
    public static void C2S_AddBuilding(int sceneidx, int buildid, int grid, int dir)
    {
		SGNetWork.Instance().SendObject("c2saddbuilding", 11, sceneidx, buildid, grid, dir);
    }
	
    public static void C2S_DelHouse(int oidId,int hid)
	{
		SGNetWork.Instance().SendObject("c2sdelbuilding", 13, oidId, hid);
	}

	/// <summary>
    /// 清除
    /// </summary>
    /// <param name="oidId"></param>
    /// <param name="hid"></param>
    public static void C2S_MoveObstacle(int oidId, int hid)
    {
        SGNetWork.Instance().SendObject("c2sRemoveObstacle", 22, oidId, hid);
    }

    public static void C2S_MoveHouse(int sceneidx, int buildid, int grid, int dir)
	{
		SGNetWork.Instance().SendObject("c2smovbuilding", 14, sceneidx, buildid, grid, dir);
	}

	/// <summary>
	/// 获取场景信息
	/// </summary>
	/// <param name="townId">场景id</param>
	public static void C2S_GetScene(int townId)
    {
        SGNetWork.Instance().SendObject("c2sgetscene", 10, townId);
    }

    /// <summary>
    /// 升级建筑
    /// </summary>
    /// <param name="oil">是否用油直接升级 0=不用;1=用</param>
    /// <param name="hid">建筑ID</param>
    public static void C2S_HouseLevelUp(int oil,int hid)
    {
		SGNetWork.Instance().SendObject("c2sbuildinglevelup", 12, oil, hid);
	}
	/// <summary>
	/// 升级建筑
	/// </summary>
	/// <param name="oil">是否用油直接升级 0=不用;1=用</param>
	/// <param name="hid">建筑ID</param>
	public static void C2S_FastBuild(int oil,int hid)
	{
		// Uses the c2sClearCD command and code 151, the same ones C2S_ClearBuildingCD sends.
		SGNetWork.Instance().SendObject("c2sClearCD", 151, oil, hid);
	}

	/// <summary>
	/// 取消升级
	/// </summary>
	/// <param name="oil">是否用油直接升级 0=不用;1=用</param>
	/// <param name="hid">建筑ID</param>
	public static void C2S_HouseCancelLvUp(int oil, int hid)
	{
		SGNetWork.Instance().SendObject("c2shousecancellvup", 13, oil, hid);
	}

    /// <summary>
    /// 请求建筑信息
    /// </summary>
    /// <param name="playerId">playerId</param>
    /// <param name="sceneidx">sceneidx</param>
    /// <param name="buildid">buildid</param>
	public static void C2S_GetBuildingInfo(int playerId, int sceneidx, int buildid)
	{
		SGNetWork.Instance().SendObject("c2sgetbuildinginfo", 15, playerId, sceneidx, buildid);
	}

    /// <summary>
    /// 绘制油路线
    /// </summary>
    /// <param name="sceneId"></param>
    /// <param name="type">0：连接，1：直接铺设</param>
    /// <param name="roadData"></param>
    public static void C2S_RoadBuild(int sceneId, int type, List<C2SRoadData> roadData)
    {

        // An empty list sends nothing.
        if (roadData.Count < 1)
            return;
        object[] roadArray = new object[roadData.Count];

        for (var i = 0; i < roadData.Count; i++)
        {
            var data = roadData[i];

            // Each road is a three-slot array with only start and end set; the third slot stays
            // null.
            object[] road = new object[3];
            road[0] = data.sidx;
            road[1] = data.eidx;
            roadArray[i] = road;
        }

		// The road count goes out ahead of the array itself.
		SGNetWork.Instance().SendObject("c2sroadbuild", 16, sceneId, type, roadArray.Length, roadArray);
    }

    public static void C2S_RoadDismantle(int sceneId, int grid)
    {
        SGNetWork.Instance().SendObject("c2sroaddismantle", 17, sceneId, grid);
    }

    public static void C2S_GetOtherScene(int playerId, int sceneId)
	{
		SGNetWork.Instance().SendObject("c2sgetotherscene", 18, playerId, sceneId);
	}
	
	public static void C2S_GetOtherList(int playerId)
	{
		SGNetWork.Instance().SendObject("c2sgetotherlist", 19, playerId);
	}
	
	
	public static void C2S_ClearBuildingCD(int scenceid, int buildid)
	{
		SGNetWork.Instance().SendObject("c2sClearCD", 151, scenceid, buildid);
	}

	public static void C2S_ClearDebuffer(int scenceid, int buildid, int buffertype)
	{
		SGNetWork.Instance().SendObject("c2sClearDebuff", 150, scenceid, buildid, buffertype);
	}

	#endregion
}
