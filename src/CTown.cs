using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// The town view shown now (prefab "City" or "OilField" in package "Town", with its CGround): whose
/// town it is, its ground and buildings, the selected building and the placement preview (a
/// building with no id yet). It ticks the ground, forwards the server's building and road changes
/// to it, and keeps the town camera inside the map.
/// </summary>
[LuaCallCSharp]
public class CTown : CObjectBase
{
    public static CTown instance = null;

    [HideInInspector]
    public int TownID;
    [HideInInspector]
    public int g_PlayerId;
    [HideInInspector]
    public bool g_IsMy;
    [HideInInspector]
    public bool g_InFade;
    [HideInInspector]
    public bool moveFlag;
    [HideInInspector]
    public CCamera TownCamera;
    public Plane g_XZPlane = new Plane(Vector3.up, Vector3.zero);

    CGround m_Ground;
    CBuilding m_SelBuilding;
    CBuilding m_NewBuilding;
    bool m_Selecting;
    TownEditMode m_EditMode = TownEditMode.None;

    /// <summary>
    /// Creates the town under the game root and makes it the current town.
    /// </summary>
    public static T CreateTown<T>(string path, string package) where T : CTown
    {
        T town = CGObjManager<T>.Create(CResources.Instance().GameRoot, path, package);
        instance = town;
        return town;
    }

    /// <summary>
    /// Releases the ground and buildings, then hands the town back to the pool.
    /// </summary>
    public static void ReleaseTown<T>(GameObject obj) where T : CTown
    {
        T town = obj.GetComponent<T>();
        if (town != null)
        {
            town.Release();
        }
        CGObjManager<T>.Release(obj);
        if (instance == town)
        {
            instance = null;
        }
    }

    public override void InitAll()
    {
        base.InitAll();
        m_Ground = GetComponentInChildren<CGround>();
        if (m_Ground != null)
        {
            // The A* grid and the workers may sit on the ground in the prefab; otherwise they are
            // added here.
            if (m_Ground.AStar == null)
            {
                m_Ground.AStar = m_Ground.gameObject.AddComponent<CAStar>();
            }
            if (m_Ground.WorkerManager == null)
            {
                m_Ground.WorkerManager = m_Ground.gameObject.AddComponent<CWorkerManager>();
            }
        }
    }

    /// <summary>
    /// A destroyed town (the game ending) is no longer the current one, nor its ground.
    /// </summary>
    public override void DeleteAll()
    {
        if (instance == this)
        {
            instance = null;
        }
        if (m_Ground != null && CGround.g_Instance == m_Ground)
        {
            CGround.g_Instance = null;
        }
        base.DeleteAll();
    }

    /// <summary>
    /// Shows the town of playerId: the map (g_TID) opened to the main building's level, then its
    /// buildings. The data must already be cached in CWorld.
    /// </summary>
    public void SetTownData(int playerId, CTownData data)
    {
        TownID = data.g_SceneIdx;
        g_PlayerId = playerId;
        PlayerData me = CWorld.g_instance.g_MyPlayerData;
        g_IsMy = me != null && me.g_PlayerID == playerId;
        m_SelBuilding = null;
        m_NewBuilding = null;
        m_Ground.Init(data.g_TID, data.GetLv());
        m_Ground.InitBuilding();
    }

    /// <summary>
    /// Binds the camera to this town's map bounds and centres it on the main building; the touch
    /// operator picks and drags through it, and wheel or two fingers zoom and turn it.
    /// </summary>
    public void SetCamera(CCamera camera)
    {
        TownCamera = camera;
        if (camera == null)
        {
            return;
        }
        if (OperateBase.s_Instance != null)
        {
            OperateBase.s_Instance.Set3DCamera(camera.m_Camera.GetComponent<Camera>());
        }
        CClickCamera.AddState(CameraState.Zoom);
        CClickCamera.AddState(CameraState.RotateAroundX);
        CClickCamera.AddState(CameraState.Following);
        camera.IniCameramotion(TownID);
        // The main building has uid 1.
        CBuilding main = m_Ground.GetBuildingByID(1);
        m_Ground.SetCamereObjPos(main != null ? main.m_MyTran.position : Vector3.zero);
        camera.UpdateAction();
    }

    void Update()
    {
        if (m_Ground != null && CGround.g_Instance == m_Ground)
        {
            m_Ground.UpdateMy(Time.deltaTime);
        }
    }

    void LateUpdate()
    {
        if (TownCamera != null && instance == this)
        {
            TownCamera.UpdateAction();
        }
    }

    public void Release()
    {
        BuildingDelete();
        BuildingSelect(null);
        if (m_Ground != null && CGround.g_Instance == m_Ground)
        {
            m_Ground.Release();
        }
        TownCamera = null;
    }

    public BuildingNetData GetBuildingData(int uid)
    {
        return CWorld.g_instance.GetBuildingData(g_PlayerId, TownID, uid);
    }

    /// <summary>
    /// Selects a building and opens its command bar, or closes it for null. A building without an
    /// id is the placement preview; a built one lifted and left unconfirmed is put back.
    /// </summary>
    public void BuildingSelect(CBuilding building)
    {
        if (m_Selecting)
        {
            return;
        }
        m_Selecting = true;
        if (m_SelBuilding != null && m_SelBuilding != building && m_SelBuilding.g_BuildingId > 0 && !m_SelBuilding.g_Landed)
        {
            // A built building lifted by a drag and not confirmed goes back to its cell.
            m_SelBuilding.ResetPos();
        }
        if (building != null && m_SelBuilding != null && m_SelBuilding != building)
        {
            // The open bar is reused for the new building; its staff panel is opened anew for it.
            CMainPersonDlg.SetShow(false);
        }
        m_SelBuilding = building;
        if (building != null && building.g_BuildingId <= 0)
        {
            m_NewBuilding = building;
        }
        try
        {
            if (building == null)
            {
                CCommandDlg.Hide();
            }
            else
            {
                CCommandDlg.Show(building);
            }
        }
        finally
        {
            m_Selecting = false;
        }
    }

    /// <summary>
    /// The selected building (the placement preview while one is placed), or null.
    /// </summary>
    public CBuilding SelBuilding
    {
        get { return m_SelBuilding; }
    }

    /// <summary>
    /// Removes the placement preview, if there is one.
    /// </summary>
    public void BuildingDelete()
    {
        CBuilding building = m_NewBuilding;
        if (building == null)
        {
            return;
        }
        m_NewBuilding = null;
        if (m_SelBuilding == building)
        {
            BuildingSelect(null);
        }
        if (building.m_MyObj != null)
        {
            CBuildingBase.ReleaseBuilding<CBuilding>(building.m_MyObj);
        }
    }

    public void SetEditModel(TownEditMode mode)
    {
        m_EditMode = mode;
        if (mode == TownEditMode.None)
        {
            BuildingDelete();
            BuildingSelect(null);
        }
    }

    /// <summary>
    /// Whether one more building of this table row's kind fits: the town holds fewer of that kind
    /// (g_Type) than g_MaxBuild; 0 means no limit.
    /// </summary>
    public bool IsQualifiedCount(int tableId)
    {
        BuildingBaseData data = TBDatabase.GetBuildingData(tableId);
        if (data == null)
        {
            return false;
        }
        if (data.g_MaxBuild <= 0)
        {
            return true;
        }
        int count = 0;
        CTownData town = CWorld.g_instance.GetTownData(g_PlayerId, TownID);
        if (town != null)
        {
            foreach (BuildingNetData b in town.g_BuildingData.Values)
            {
                BuildingBaseData bd = TBDatabase.GetBuildingData(b.g_Tid.m_Value);
                if (bd != null && bd.g_Type == data.g_Type)
                {
                    count++;
                }
            }
        }
        return count < data.g_MaxBuild;
    }

    /// <summary>
    /// 0 when the town's level (main city or oil-field base) reaches the row's g_NeedLv; otherwise
    /// -1 in the main city and -2 in an oil field.
    /// </summary>
    public int IsQualifiedLv(int tableId, int type)
    {
        BuildingData data = TBDatabase.GetBuildingData(tableId) as BuildingData;
        if (data == null || data.g_NeedLv <= 0)
        {
            return 0;
        }
        if (CWorld.g_instance.GetTownLv(g_PlayerId, TownID) >= data.g_NeedLv)
        {
            return 0;
        }
        return TownID == 0 ? -1 : -2;
    }

    /// <summary>
    /// Whether the road preview sits on a cell where a road can be laid.
    /// </summary>
    public bool CheckRoadLandable()
    {
        CRoad road = m_NewBuilding as CRoad;
        return road != null && m_Ground.IsVacantRoad(road.GetGridIndex());
    }

    /// <summary>
    /// The road preview as road pieces for c2sroadbuild; empty when there is none.
    /// </summary>
    public List<C2SRoadData> GetRoadNetData()
    {
        List<C2SRoadData> lst = new List<C2SRoadData>();
        CRoad road = m_NewBuilding as CRoad;
        if (road != null)
        {
            C2SRoadData data = new C2SRoadData();
            data.sidx = road.GetGridIndex();
            data.eidx = data.sidx;
            data.dir = (int)road.m_Dir;
            data.row = (int)road.tilePos.y;
            data.col = (int)road.tilePos.x;
            lst.Add(data);
        }
        return lst;
    }

    public void S2C_AddBuilding(BuildingNetData data)
    {
        BuildingBaseData baseData = TBDatabase.GetBuildingData(data.g_Tid.m_Value);
        if (baseData == null)
        {
            Utility.LogError("S2C_AddBuilding: no table row " + data.g_Tid.m_Value);
            return;
        }
        CBuilding building = m_Ground.BuildingAdd(data.g_Tid.m_Value, data.g_ID, baseData.g_IsDefault);
        building.Load(data, true);
        m_Ground.S2C_AddBuilding(data);
        m_Ground.RefreshBuildingEle(building);
    }

    public void S2C_MovBuilding(BuildingNetData data)
    {
        m_Ground.S2C_MoveBuilding(data);
        CBuilding building = m_Ground.GetBuilding(data);
        if (building != null)
        {
            building.ResetPos();
            m_Ground.RefreshBuildingEle(building);
        }
    }

    public void S2C_DelBuilding(BuildingNetData data)
    {
        CBuilding building = m_Ground.GetBuilding(data);
        m_Ground.S2C_RemoveBuilding(data);
        if (building != null)
        {
            if (m_SelBuilding == building)
            {
                BuildingSelect(null);
            }
            building.Land(false, false);
            m_Ground.BuildingRemove(building);
            CBuildingBase.ReleaseBuilding<CBuilding>(building.m_MyObj);
        }
    }

    public void S2C_RoadInit(string data)
    {
        m_Ground.InitRoadNew(data);
    }

    public void S2C_RoadAdd(List<RoadNetData> roads)
    {
        m_Ground.AddRoad(roads);
    }

    public void S2C_RoadDel(int grid)
    {
        m_Ground.DelRoadNew(grid);
    }
}
