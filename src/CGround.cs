/*
 * Keeps the town's buildings grouped by site type, lays the map out as a grid centred on the
 * origin, and mirrors roads and building footprints into a NavWorldManager. Init has to run first:
 * it stores the static instance, builds the nav world and the grid size from MapDatabase data,
 * sizes the scratch arrays, and then sets up AStar at SubGridSize resolution and the worker
 * manager. InitAllBuilding then adds the roads and the buildings. Every road change goes through
 * the nav manager first; RefreshRoads then rebuilds road objects from a per-cell type array, and
 * RefreshBuildingState recomputes electricity. Release unhooks the level callback and drops the
 * nav manager, the buildings, the workers, AStar and the arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// 地面类,生成地板，生成 A* 搜索路径用的 Tile
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public partial class CGround : MonoBehaviour
{
    /// <summary>
    /// Set by Init and cleared by Release. GetBuidingAStarTile reads SubGridSize through it, so
    /// that method only works between the two calls.
    /// </summary>
    public static CGround g_Instance = null;
    /// <summary>
    /// Ground 对象
    /// </summary>
    public Transform g_Ground;
    /// <summary>
    /// Terrain 对象
    /// </summary>
    public Transform g_Terrain;
    public CAStar AStar;
    public CWorkerManager WorkerManager;
    public GameObject trDecoRoot;

    /// <summary>
    /// World size of one map cell along x and z. GetBorder, Move, GetTilePos and TilePosToWorldPos
    /// all scale by it.
    /// </summary>
    public Vector2 UnitSize = Vector2.one;
    /// <summary>
    /// Width and height of the map in cells. InitMap copies them from MapData, and AStar's size and
    /// every tile clamp depend on them.
    /// </summary>
    [HideInInspector]
    public Vector2 m_GridSize = Vector2.zero;

    /// <summary>
    /// Each map cell is split into this many A* tiles per axis. For example, 2 on a 40x30 map gives
    /// AStar 80x60 tiles, each 0.5 units wide.
    /// </summary>
    public int SubGridSize = 2;
    public int g_MaxAgents;
    /// <summary>
    /// InitMap sets the texture scale of this renderer's first material to the grid size.
    /// </summary>
    public MeshRenderer m_Shader;

    /// <summary>
    /// Created in InitMap and set to null in Release. Most query methods check it and return -1,
    /// null or false while it is missing.
    /// </summary>
    NavWorldManager m_NwManager;

    /// <summary>
    /// Buildings keyed by the g_SiteType in their base data. BuildingAdd only puts objects with an
    /// id above zero in here, so Update, Refresh and Release never reach any other objects.
    /// </summary>
    private Dictionary<int, List<CBuilding>> m_Buildings = new Dictionary<int, List<CBuilding>>();

    /// <summary>
    /// Ticks every non-null building in every site-type list, and only after that ticks the worker
    /// manager.
    /// </summary>
    public void UpdateMy(float leftTime)
    {
        List<CBuilding> baseList;
        CBuilding building;
        // If a building's UpdateMy adds a new site-type key to m_Buildings, the next MoveNext
        // throws. Adding to an existing list does not change the dictionary.
        Dictionary<int, List<CBuilding>>.Enumerator iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            baseList = iter.Current.Value;
            if (baseList != null) {
                for (int index = 0; index < baseList.Count; index++) {
                    building = baseList[index];
                    if (building != null) {
                        building.UpdateMy(leftTime);
                    }
                }
            }
        }
        WorkerManager.UpdateMy(leftTime);
    }

    /// <summary>
    /// Walks the buildings the same way UpdateMy does, but calls Refresh and does not touch the
    /// workers.
    /// </summary>
    public void Refresh()
    {
        List<CBuilding> baseList;
        CBuilding building;
        Dictionary<int, List<CBuilding>>.Enumerator iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            baseList = iter.Current.Value;
            if (baseList != null) {
                for (int index = 0; index < baseList.Count; index++) {
                    building = baseList[index];
                    if (building != null) {
                        building.Refresh();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The order matters. InitMap fills m_GridSize, and AStar.Init reads it. With a 40x30 map and
    /// SubGridSize 2, AStar gets 80 by 60 tiles of size 0.5. The worker manager receives AStar only
    /// after its own Init.
    /// </summary>
    public void Init(int mapId, int lv)
    {
        g_Instance = this;
        InitMap(mapId, lv);
        AStar.Init((int)m_GridSize.x * SubGridSize, (int)m_GridSize.y * SubGridSize, 1f / SubGridSize);
        WorkerManager.Init();
        WorkerManager.g_AStar = AStar;
    }

    /// <summary>
    /// Roads are added before buildings. AddRoad uses m_MaxGird, so InitMap must already have run.
    /// </summary>
    public void InitAllBuilding(List<RoadNetData> roadData)
    {
        AddRoad(roadData);
        InitBuilding();
    }

    /// <summary>
    /// Scratch buffers. m_MaxGird has max(width, height) entries and is the output buffer for
    /// AddRoadNew and DelRoadNew. m_FullGird has width*height entries and receives one road type
    /// per cell.
    /// </summary>
    int[] m_MaxGird;
    int[] m_FullGird;
    void InitMap(int mapId, int lv)
    {
        // A new nav world is built on every InitMap, from the map's cell data, the agent limit,
        // the size, the centre and the open distance for the level.
        m_NwManager = new NavWorldManager();
        MapData data = MapDatabase.GetData(mapId);
        m_NwManager.InitMesh(data.GetMapData(), g_MaxAgents, data.g_Width, data.g_Height, data.g_CenterX, data.g_CenterY, data.GetOpenDis(lv));
        m_GridSize.x = data.g_Width;
        m_GridSize.y = data.g_Height;
        // On a 40x30 map, maxLength is 40 and cellCount is 1200.
        int maxLength = (int)(m_GridSize.x > m_GridSize.y ? m_GridSize.x : m_GridSize.y);
        int cellCount = (int)(m_GridSize.x * m_GridSize.y);
        // The ref overload only reallocates when the array is null or its length differs.
        // Otherwise it keeps the existing contents.
        ResetGirdArray(ref m_MaxGird, maxLength);
        ResetGirdArray(ref m_FullGird, cellCount);
        Vector2 textureScale = m_GridSize;
        // For map id 1 the texture is scaled by the editable width and height instead of the full
        // grid.
        if (mapId == 1) {
            textureScale = new Vector2(data.g_EditableWidth, data.g_EditableHeight);
        }
        m_Shader.materials[0].SetTextureScale("_MainTex", textureScale);
        // The open and deline distances for the level drive the shader parameter and the level
        // event. After that, the terrain sweep uses the deline distance.
        SetOpenArea(data.GetOpenDis(lv), data.g_Width, data.g_Height, data.GetDelineDis(lv));
        IniSweep(data.GetDelineDis(lv));
    }

    /// <summary>
    /// Does nothing when g_Terrain has no Sweep component. Otherwise it initialises the sweep
    /// before sweeping with the deline distance.
    /// </summary>
    void IniSweep(int deline)
    {
        Sweep sweep = g_Terrain.GetComponent<Sweep>();
        if (sweep != null) {
            sweep.Ini();
            sweep.SweepRecTerrain(deline);
        }
    }

    /// <summary>
    /// Overload used by ChangeLv. It reads both distances for the given level from the map data.
    /// </summary>
    void SetOpenArea(MapData data, int lv)
    {
        SetOpenArea(data.GetOpenDis(lv), data.g_Width, data.g_Height, data.GetDelineDis(lv));
    }

    /// <summary>
    /// The open distance is turned into a fraction of the map width, plus half a cell. For example,
    /// opendis 10 on a 40-wide map gives 0.25 + 0.0125 = 0.2625. That value is sent as _OpenDis,
    /// but only while TownID is 0. The LevelInf event with the deline distance is sent in every
    /// case.
    /// </summary>
    void SetOpenArea(int opendis, int mapw, int maph, int delineDis)
    {
        float offsetX = 0.5f / mapw;
        float offsetY = 0.5f / maph;
        float radis = (float)opendis / (float)mapw + offsetX;
        float height = (float)opendis / (float)maph + offsetY;
        if (CTown.instance.TownID == 0) {
            Util.SetObjectParameter(CWorld.g_instance.MyCTown.gameObject.transform.Find("Terrain"), "_OpenDis", radis);
        }

        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Building, GEventTypeState.LevelInf, delineDis);
    }

    /// <summary>
    /// An empty string returns early. Otherwise the roads are sent to the nav manager and rebuilt
    /// as default roads, because RefreshRoads gets true.
    /// </summary>
    void InitDefaultRoads(string roads)
    {
        if (roads.Length <= 0) {
            return;
        }
        byte[] newData = System.Text.Encoding.Default.GetBytes(roads);
        m_NwManager.InitRoadsNew(newData);
        RefreshRoads(true);
    }

    /// <summary>
    /// Unlike AddRoad, this rebuilds the road objects before recomputing electricity, and it has no
    /// empty-string check.
    /// </summary>
    public void InitRoadNew(string data)
    {
        byte[] newData = System.Text.Encoding.Default.GetBytes(data);
        m_NwManager.InitRoadsNew(newData);
        RefreshRoads();
        RefreshBuildingState();
    }

    /// <summary>
    /// m_MaxGird is cleared before each segment, because the nav manager writes into it as an
    /// output buffer. Here only the side effect inside the nav manager is used. A null list throws
    /// in the foreach.
    /// </summary>
    public void AddRoad(List<RoadNetData> roadData)
    {
        foreach (RoadNetData data in roadData) {
            ResetGirdArray(m_MaxGird);
            m_NwManager.AddRoadNew(CTown.instance.g_PlayerId, data.g_iSGrid, data.g_iEGrid, m_MaxGird);
        }
        RefreshBuildingState();
        RefreshRoads();
    }

    /// <summary>
    /// Rebuilds road objects from the nav manager's per-cell road types. A negative type leaves the
    /// cell untouched. A positive type creates the road or updates its shape. Zero removes a
    /// road-type building standing on that cell.
    /// </summary>
    void RefreshRoads(bool isDefault = false)
    {
        ResetGirdArray(m_FullGird);
        int fullLength = m_FullGird.Length;
        int[] fGird = m_FullGird;
        m_NwManager.GetRoadTypeDataNew(fGird);
        int type = 0;
        int roadType = (int)EBuildingType.Road;
        for (int i = 0; i < fullLength; ++i) {
            type = fGird[i];
            if (type < 0) {
                continue;
            }
            // GetRoad returns a building of any type at this cell. The type check in the removal
            // branch stops a non-road building from being removed.
            CBuilding bd = GetRoad(i);
            if (type > 0) {
                if (bd == null) {
                    // The new road's grid index is the cell index i. The object is created through
                    // BuildingAdd, so default roads become CDefaultRoad objects.
                    BuildingNetData roadData = new BuildingNetData(roadType, CRoad.ROAD, 1, i, 1, 0, 1);
                    bd = BuildingAdd(roadData.g_Tid.m_Value, roadData.g_ID, isDefault);
                    bd.Load(roadData, true);
                    bd.ShowBox(true);
                    ((CRoad)bd).RefreshRoadType(type);
                } else {
                    ((CRoad)bd).RefreshRoadType(type);
                }
            } else if (bd != null && bd.GetBuildingType() == (int)EBuildingType.Road) {
                // Same removal order as DelRoadNew: land the object, take it out of m_Buildings,
                // then release its GameObject.
                bd.Land(false, false);
                BuildingRemove(bd);
                CBuildingBase.ReleaseBuilding<CBuilding>(bd.gameObject);
            }
        }
    }

    /// <summary>
    /// For each building of the current town, an object is created and loaded, and its footprint is
    /// registered with the nav manager under the town's player id. Whether the object is a default
    /// one comes from the building's table entry.
    /// </summary>
    public void InitBuilding()
    {
        CTownData data = CWorld.g_instance.GetTownData(CTown.instance.g_PlayerId, CTown.instance.TownID);
        if (data != null) {
            if (data.g_BuildingData.Count > 0) {
                foreach (KeyValuePair<int, BuildingNetData> buildKV in data.g_BuildingData) {
                    BuildingNetData building = buildKV.Value;
                    BuildingBaseData baseData = TBDatabase.GetBuildingData(building.g_Tid.m_Value);
                    CBuilding script = BuildingAdd(building.g_Tid.m_Value, building.g_ID, baseData.g_IsDefault);
                    script.Load(building, true);

                    m_NwManager.AddBuilding(CTown.instance.g_PlayerId, building.g_ID, building.g_Grid, baseData.g_Width, baseData.g_Height, building.g_Dir.m_Value, baseData.g_Type);
                }
            }
            // ChangeLv is removed and then added again on the main building's level value.
            // GetMainBuilding is not null-checked here, unlike in Release.
            data.GetMainBuilding().g_Lv.RemoveCB(this.ChangeLv);
            data.GetMainBuilding().g_Lv.AddCB(this.ChangeLv);

        }
        // Electricity is recomputed even when no town data was found.
        RefreshBuildingState();
    }

    /// <summary>
    /// Level callback. Only the new value is used: it opens the nav area to the new level's open
    /// distance and refreshes the shader and the event.
    /// </summary>
    void ChangeLv(int oldV, int curV)
    {
        CTownData data = CWorld.g_instance.GetTownData(CTown.instance.g_PlayerId, CTown.instance.TownID);
        if (data != null) {
            MapData mdata = MapDatabase.GetData(data.g_TID);
            m_NwManager.OpenArea(mdata.GetOpenDis(curV));
            SetOpenArea(mdata, curV);
        }
    }

    /// <summary>
    /// Returns an empty string when the current town has no data. Otherwise it returns the name of
    /// the map sceneID, not the town's own map.
    /// </summary>
    public string getMapName(int sceneID)
    {
        CTownData data = CWorld.g_instance.GetTownData(CTown.instance.g_PlayerId, CTown.instance.TownID);
        if (data != null) {
            MapData md = MapDatabase.GetData(sceneID);
            return md.g_Name;
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns an empty string when the building table has no entry for the id.
    /// </summary>
    public string getBuildName(int buildID)
    {
        BuildingBaseData data = TBDatabase.GetBuildingData(buildID);
        if (data != null) {
            return data.g_Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Releases the m_MyObj of every building and then empties the dictionary. Setting the local to
    /// null has no effect on the lists.
    /// </summary>
    private void ReleaseBuilding()
    {
        List<CBuilding> baseList;
        CBuilding building;
        foreach (int siteType in m_Buildings.Keys) {
            baseList = m_Buildings[siteType];
            if (baseList != null) {
                for (int index = 0; index < baseList.Count; index++) {
                    building = baseList[index];
                    if (building != null) {
                        CBuildingBase.ReleaseBuilding<CBuilding>(building.m_MyObj);
                        building = null;
                    }
                }
            }
        }
        m_Buildings.Clear();
    }

    /// <summary>
    /// After this call, the guarded queries return their defaults, and Init is needed before the
    /// ground can be used again.
    /// </summary>
    public void Release()
    {
        CTownData data = CWorld.g_instance.GetTownData(CTown.instance.g_PlayerId, CTown.instance.TownID);
        if (data != null) {
            BuildingNetData building = data.GetMainBuilding();
            if (building != null) {
                building.g_Lv.RemoveCB(this.ChangeLv);
            }
        }
        m_NwManager = null;
        ReleaseBuilding();
        WorkerManager.Release();
        AStar.Release();
        g_Instance = null;
        m_MaxGird = null;
        m_FullGird = null;
    }

    /// <summary>
    /// Scales the building's cell position by SubGridSize to get the A* tile at the corner of that
    /// cell. For example, tilePos (3,5) with SubGridSize 2 gives tiles[6,10].
    /// </summary>
    public AStarTile GetBuidingAStarTile(CBuilding building)
    {
        int tileX = (int)building.tilePos.x * g_Instance.SubGridSize;
        int tileY = (int)building.tilePos.y * g_Instance.SubGridSize;
        return AStar.tiles[tileX, tileY];
    }

    /// <summary>
    /// 获得边界的位置
    /// </summary>
    public Vector2 GetBorder(Vector2 tileSize)
    {
        // tileSize is not used. The result is the bottom-left corner of the grid in world x and z.
        // For a 40x30 grid with unit size 1, that is (-20,-15).
        Vector2 pos = Vector2.zero;
        pos.x = m_GridSize.x * -0.5f * UnitSize.x;
        pos.y = m_GridSize.y * -0.5f * UnitSize.y;
        return pos;
    }

    /// <summary>
    /// 手动设置塔到放塔的格子的中心。
    /// </summary>
    public void Move(GameObject go, Vector2 tilePos, Vector2 tileSize)
    {
        Vector2 border = GetBorder(tileSize);
        // Clamps only the upper side, so the footprint's far edge does not pass the grid. There is
        // no clamp at zero.
        if (tilePos.x > m_GridSize.x - tileSize.x) {
            tilePos.x = m_GridSize.x - tileSize.x;
        }
        if (tilePos.y > m_GridSize.y - tileSize.y) {
            tilePos.y = m_GridSize.y - tileSize.y;
        }
        if (go != null) {
            Vector3 pos = Vector3.zero;
            // The centre of the footprint. With border -20, tilePos 3, width 2 and unit 1, x = -20
            // + (3 + 1) = -16.
            pos.x = border.x + (tilePos.x + 0.5f * tileSize.x) * UnitSize.x;
            pos.y = 0.01f;
            pos.z = border.y + (tilePos.y + 0.5f * tileSize.y) * UnitSize.y;
            go.transform.position = pos;
            // localPosition is assigned last, so under a transformed parent it is the value that
            // holds.
            go.transform.localPosition = pos;
            go.transform.rotation = transform.rotation;
        }
    }

    /// <summary>
    /// Inverse of TilePosToWorldPos. The point is clamped to the map, half the footprint is
    /// subtracted, and the rest is divided by the unit size. For example, x -16, width 2, border
    /// -20 gives (-16 - 1 + 20) / 1 = 3. The int cast truncates toward zero.
    /// </summary>
    public Vector2 GetTilePos(Vector3 vTarget, Vector2 tileSize)
    {
        Vector2 tilePos = Vector2.zero;

        Vector3 pos = vTarget;
        Vector2 border = GetBorder(tileSize);
        pos.x = Mathf.Clamp(pos.x, border.x, -border.x);
        pos.z = Mathf.Clamp(pos.z, border.y, -border.y);

        tilePos.x = (int)((pos.x - 0.5f * tileSize.x * UnitSize.x - border.x) / UnitSize.x);
        tilePos.y = (int)((pos.z - 0.5f * tileSize.y * UnitSize.y - border.y) / UnitSize.y);
        if (tilePos.x > m_GridSize.x - tileSize.x) {
            tilePos.x = m_GridSize.x - tileSize.x;
        }
        if (tilePos.y > m_GridSize.y - tileSize.y) {
            tilePos.y = m_GridSize.y - tileSize.y;
        }
        return tilePos;
    }

    /// <summary>
    /// Same centre formula and upper clamp as Move, without moving any object.
    /// </summary>
    public Vector3 TilePosToWorldPos(Vector2 tilePos, Vector2 tileSize)
    {
        Vector2 border = GetBorder(tileSize);
        if (tilePos.x > m_GridSize.x - tileSize.x) {
            tilePos.x = m_GridSize.x - tileSize.x;
        }
        if (tilePos.y > m_GridSize.y - tileSize.y) {
            tilePos.y = m_GridSize.y - tileSize.y;
        }
        Vector3 pos = Vector3.zero;
        pos.x = border.x + (tilePos.x + 0.5f * tileSize.x) * UnitSize.x;
        pos.y = 0.01f;
        pos.z = border.y + (tilePos.y + 0.5f * tileSize.y) * UnitSize.y;
        return pos;
    }

    /// <summary>
    /// Checks every cell, row by row, against the building's own footprint, direction, id and type.
    /// If no cell is vacant it returns false. Otherwise it picks the vacant cell closest to where
    /// the camera's forward ray meets the town plane.
    /// </summary>
    public bool MoveToVacantTilePos(CBuilding bd)
    {
        List<Vector2> lstTilePos = new List<Vector2>();
        for (int j = 0; j < (int)m_GridSize.y; ++j) {
            for (int i = 0; i < (int)m_GridSize.x; ++i) {
                if (IsVacant(new Vector2(i, j), new Vector2(bd.g_BaseData.g_Width, bd.g_BaseData.g_Height), (int)bd.m_Dir, bd.g_BuildingId, bd.GetBuildingType())) {
                    lstTilePos.Add(new Vector2(i, j));
                }
            }
        }
        if (lstTilePos.Count == 0) {
            return false;
        }

        Ray camRay = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        float enter;
        CTown.instance.g_XZPlane.Raycast(camRay, out enter);
        Vector3 startWorldTilePos = camRay.GetPoint(enter);
        Vector2 startTilePos = GetTilePos(startWorldTilePos, bd.tileSize);

        int retIdx = -1;
        float minDistance = 0f;
        for (int i = 0; i < lstTilePos.Count; ++i) {
            float tempDistance = Vector2.Distance(lstTilePos[i], startTilePos);
            // The first candidate seeds the minimum. Because the comparison is strict, the
            // earliest cell in scan order wins a tie.
            if (i == 0 || tempDistance < minDistance) {
                retIdx = i;
                minDistance = tempDistance;
            }
        }

        // The building and the town camera both move to the chosen cell's centre.
        bd.tilePos = lstTilePos[retIdx];
        Move(bd.gameObject, bd.tilePos, bd.tileSize);
        Vector3 newPos = TilePosToWorldPos(bd.tilePos, bd.tileSize);
        CTown.instance.TownCamera.m_MyTran.position = newPos;
        return true;
    }

    /// <summary>
    /// Returns false when there is no nav manager. A road checks only its origin cell, with start
    /// and end equal. Any other building must pass the open-area check, and only then is the
    /// building check run.
    /// </summary>
    public bool IsVacant(Vector2 tilePos, Vector2 tileSize, int dir, int buildingId, int buildingType)
    {
        if (m_NwManager == null) {
            return false;
        }
        if (buildingType == (int)EBuildingType.Road) {
            int idx = GetGridIdx((int)tilePos.x, (int)tilePos.y);
            return m_NwManager.CheckRoad(idx, idx) > 0;
        }

        int grid = GetGridIdx((int)tilePos.x, (int)tilePos.y);
        return m_NwManager.CheckOpenArea(grid, (int)tileSize.x, (int)tileSize.y, dir) && m_NwManager.CheckBuilding(grid, (int)tileSize.x, (int)tileSize.y, dir, buildingId);
    }

    /// <summary>
    /// Same single-cell road check as IsVacant, but taking a grid index directly.
    /// </summary>
    public bool IsVacantRoad(int idx)
    {
        if (m_NwManager == null) {
            return false;
        }
        return m_NwManager.CheckRoad(idx, idx) > 0;
    }

    /// <summary>
    /// No nav-manager guard, so this needs Init first.
    /// </summary>
    public bool CheckOpenArea(int grid, int sizeX, int sizeY, int dir)
    {
        return m_NwManager.CheckOpenArea(grid, sizeX, sizeY, dir);
    }

    public void OccupySet(CBuilding bd)
    {
    }

    /// <summary>
    /// Returns 0 when the site type has no list.
    /// </summary>
    public int GetBuildingCount(int siteType)
    {
        List<CBuilding> lstBuilding;
        if (m_Buildings.TryGetValue(siteType, out lstBuilding)) {
            return lstBuilding.Count;
        }
        return 0;
    }

    /// <summary>
    /// Stores the move flag on the town and shows or hides the box on every building except those
    /// of site type siteid.
    /// </summary>
    public void SetBuildingBox(int siteid, bool flag)
    {
        CTown.instance.moveFlag = flag;
        foreach (List<CBuilding> lstBuilding in m_Buildings.Values) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                CBuilding bd = lstBuilding[i];
                if (bd.g_BaseData.g_SiteType == siteid) {
                    continue;
                }
                bd.ShowBox(flag);
            }
        }
    }

    /// <summary>
    /// Returns the dictionary's own list, so changes to it change m_Buildings. Returns null when
    /// the site type is absent.
    /// </summary>
    public List<CBuilding> GetBuildingLst(int siteType)
    {
        List<CBuilding> lstBuilding;

        if (m_Buildings.TryGetValue(siteType, out lstBuilding)) {
            return lstBuilding;
        }
        return null;
    }

    /// <summary>
    /// The camera target is flattened to y = 0.
    /// </summary>
    public void SetCamereObjPos(Vector3 position)
    {
        Vector3 pos = position;
        pos.y = 0;
        CTown.instance.TownCamera.m_MyTran.position = pos;
    }

    /// <summary>
    /// Only the first building of the site type is used, because the loop returns on its first
    /// pass. An empty list or a missing type does nothing.
    /// </summary>
    public void SetCameraPos(int type)
    {
        List<CBuilding> lstBuilding;

        if (m_Buildings.TryGetValue(type, out lstBuilding)) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                SetCamereObjPos(lstBuilding[i].m_MyTran.position);
                return;
            }

        }
    }

    /// <summary>
    /// Level of the first building of the site type. Returns -1 when the type is missing or its
    /// list is empty.
    /// </summary>
    public int GetBuildingLevel(int type)
    {
        List<CBuilding> lstBuilding;

        if (m_Buildings.TryGetValue(type, out lstBuilding)) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                return lstBuilding[i].GetLevel();
            }

        }
        return -1;
    }

    /// <summary>
    /// True as soon as any building of the site type has electricity.
    /// </summary>
    public bool BuildElectric(int type)
    {
        List<CBuilding> lstBuilding;
        if (m_Buildings.TryGetValue(type, out lstBuilding)) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                if (lstBuilding[i].m_ElectricityState) {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Converts the grid index to coordinates and moves only the first building of the type.
    /// Returns false for a missing type or an empty list.
    /// </summary>
    public bool BuildMovePos(int type, int index)
    {
        List<CBuilding> lstBuilding;

        if (m_Buildings.TryGetValue(type, out lstBuilding)) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                IVector2 pos = GetGridVector2(index);
                lstBuilding[i].Move(pos.x, pos.y);
                return true;
            }
            return false;
        }
        return false;
    }

    public bool MoveFlag = false;
    public IVector2 MovePos;
    /// <summary>
    /// A pos of 0 leaves MovePos unchanged and only stores the flag.
    /// </summary>
    public void SetMoveFlag(bool flag, int pos)
    {
        MoveFlag = flag;
        if (pos != 0) {
            MovePos = GetGridVector2(pos);
        }
    }

    /// <summary>
    /// True when any building of the site type is in the UPING state.
    /// </summary>
    public bool BuildLevelUp(int type)
    {
        List<CBuilding> lstBuilding;

        if (m_Buildings.TryGetValue(type, out lstBuilding)) {
            for (int i = 0; i < lstBuilding.Count; i++) {
                if (lstBuilding[i].m_BuildingState == EBuildingState.UPING) {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 建筑模型
    /// </summary>
    public CBuilding BuildingAdd(int tid, int id = 0, bool isDefault = false)
    {
        // Runs on every add, including each road that RefreshRoads creates.
        if (CTown.instance != null) {
            CTown.instance.BuildingDelete();
        }

        CBuilding script;
        BuildingBaseData data = TBDatabase.GetBuildingData(tid);
        // The class and prefab are chosen by type. A road becomes a default or plain road, an
        // obstacle becomes an obstacle, and any other building becomes a default or special
        // building. All of them are created under trDecoRoot.
        if (data.g_Type == (int)EBuildingType.Road) {
            if (isDefault) {
                script = CBuildingBase.CreateBuilding<CDefaultRoad>(trDecoRoot, "DefaultRoad", "Building");
            } else {
                script = CBuildingBase.CreateBuilding<CRoad>(trDecoRoot, "Road", "Building");
            }
        } else if (data.g_Type == (int)EBuildingType.Obstacle) {
            script = CBuildingBase.CreateBuilding<CObstacle>(trDecoRoot, "Obstacle", "Building");
        }
        else if (isDefault) {
            script = CBuildingBase.CreateBuilding<CDefaultBuilding>(trDecoRoot, "DefaultBuilding", "Building");
        } else {
            script = CBuildingBase.CreateBuilding<CSpecialBuilding>(trDecoRoot, "BuildingBase", "Building");
        }
        // g_Ground and the id are set before Init(tid), so they are already in place during Init.
        script.ShowBox(true);
        script.g_Ground = this;
        script.g_BuildingId = id;
        script.Init(tid);

        // Only a positive id is registered. An object with id 0 is not tracked, so UpdateMy,
        // Refresh and Release never reach it.
        if (id > 0) {
            List<CBuilding> lstBuilding;
            if (m_Buildings.TryGetValue(data.g_SiteType, out lstBuilding)) {
                lstBuilding.Add(script);
            } else {
                lstBuilding = new List<CBuilding>();
                lstBuilding.Add(script);
                m_Buildings[data.g_SiteType] = lstBuilding;
            }
        }
        return script;
    }

    /// <summary>
    /// Creates a plain road that is not registered in m_Buildings. Unlike BuildingAdd, it does not
    /// call BuildingDelete or ShowBox.
    /// </summary>
    public CBuilding RoadExhibitionAdd(int tid, int id = 0)
    {
        CBuilding script;
        BuildingBaseData data = TBDatabase.GetBuildingData(tid);
        script = CBuildingBase.CreateBuilding<CRoad>(trDecoRoot, "Road", "Building");
        script.g_Ground = this;
        script.g_BuildingId = id;
        script.Init(tid);

        return script;
    }

    /// <summary>
    /// Removes the first list entry that is this exact reference. It does nothing for a null
    /// script, missing base data or an absent list, and it does not destroy the object.
    /// </summary>
    public void BuildingRemove(CBuilding script)
    {
        List<CBuilding> lstBuilding;
        if (script != null && m_Buildings != null && script.g_BaseData != null && m_Buildings.TryGetValue(script.g_BaseData.g_SiteType, out lstBuilding)) {
            int index = lstBuilding.FindIndex(x =>
                {
                    return x == script;
                }
                );
            if (index != -1) {
                lstBuilding.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// Releases the GameObject but leaves m_Buildings untouched. RefreshRoads and DelRoadNew call
    /// BuildingRemove themselves before releasing.
    /// </summary>
    public void DeleBuilding(CBuilding script)
    {
        CBuildingBase.ReleaseBuilding<CBuilding>(script.gameObject);
    }

    /// <summary>
    /// The site-type list is found through the building table, and the building is then matched by
    /// its g_ID.
    /// </summary>
    public CBuilding GetBuilding(BuildingNetData data)
    {

        BuildingBaseData baseData = TBDatabase.GetBuildingData(data.g_Tid.m_Value);
        List<CBuilding> lstBuilding;
        if (m_Buildings.TryGetValue(baseData.g_SiteType, out lstBuilding)) {
            return lstBuilding.Find(x =>
                {
                    return x.g_BuildingId == data.g_ID;
                }
                );
        }
        return null;
    }

    /// <summary>
    /// The nav manager maps the cell to a building id, and an id of 0 or less means the cell is
    /// empty. The first building with that id in any list is returned.
    /// </summary>
    public CBuilding GetBuilding(int gridIdx)
    {
        if (m_NwManager == null) {
            return null;
        }
        int buildingId = m_NwManager.GetBuildingIdByGrid(gridIdx);
        if (buildingId <= 0) {
            return null;
        }
        foreach (List<CBuilding> lstBuilds in m_Buildings.Values) {
            CBuilding build = lstBuilds.Find(x =>
                {
                    return x.g_BuildingId == buildingId;
                }
                );
            if (build != null) {
                return build;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first building with the id whose type is not Road.
    /// </summary>
    public CBuilding GetBuildingByID(int id)
    {
        var iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            var kv = iter.Current;
            List<CBuilding> lstBuild = kv.Value;
            for (int i = 0; i < lstBuild.Count; i++) {
                if (lstBuild[i] != null && lstBuild[i].g_BuildingId == id  && lstBuild[i].GetBuildingType() != (int)EBuildingType.Road) {
                    return lstBuild[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Requires a registered non-road building with this id. The type check is exact, so base data
    /// of a derived class gives 0.
    /// </summary>
    public int GetBuildingBuffType(int build)
    {
        CBuilding cBuild = GetBuildingByID(build);
        if (cBuild.g_BaseData.GetType() == typeof(BuildingData)) {
            BuildingData netData = (BuildingData)cBuild.g_BaseData;
            BuildingData buildData = (BuildingData)TBDatabase.GetBuildingData(netData.g_ID);
            return buildData.g_bufferType;
        }
        return 0;
    }

    /// <summary>
    /// With bufftype 1, collects buildings whose table buffer type is 1. With bufftype 2, collects
    /// buildings with any non-zero buffer type that are upgrading. Any other value gives an empty
    /// list.
    /// </summary>
    public List<int> GetBuildinglistByBufferType(int bufftype)
    {
        List<int> retList = new List<int>();
        var iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            var kv = iter.Current;
            List<CBuilding> lstBuild = kv.Value;
            for (int i = 0; i < lstBuild.Count; i++) {
                if (lstBuild[i] != null && lstBuild[i].g_BaseData != null && lstBuild[i].g_BaseData.GetType() == typeof(BuildingData)) {
                    BuildingData netData = (BuildingData)lstBuild[i].g_BaseData;
                    BuildingData buildData = (BuildingData)TBDatabase.GetBuildingData(netData.g_ID);
                    CBuilding cBuilding = GetBuildingByID(lstBuild[i].g_BuildingId);
                    if (buildData.g_bufferType == 1 && bufftype == 1) {
                        retList.Add(lstBuild[i].g_BuildingId);
                    } else if (buildData.g_bufferType != 0 && bufftype == 2 && cBuilding.g_InUpgrade) {
                        retList.Add(lstBuild[i].g_BuildingId);
                    }
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// Returns the first building of any type on the cell, not only roads.
    /// </summary>
    public CBuilding GetRoad(int gridIdx)
    {
        if (m_NwManager == null) {
            return null;
        }
        var iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            var kv = iter.Current;
            List<CBuilding> lstBuild = kv.Value;
            if (lstBuild != null && lstBuild.Count > 0) {
                for (int i = 0; i < lstBuild.Count; i++) {
                    CBuilding bd = lstBuild[i];
                    if (bd != null && bd.GetGridIndex() == gridIdx) {
                        return bd;
                    }
                }
            }
        }

        return null;
    }

    public int GetGridIdx(int x, int y)
    {
        if (m_NwManager == null) {
            return -1;
        }
        return m_NwManager.PosChangeToIndex(x, y);
    }

    public IVector2 GetGridVector2(int index)
    {
        return m_NwManager.IndexChangeToPos(index);
    }

    /// <summary>
    /// Each upgrading building takes one available worker, which is placed on the building's A*
    /// tile. Once no worker is available, later buildings get none.
    /// </summary>
    public void SetWorkingBuildingWorker()
    {
        // Site types 0 to 9; a type the town has no building of is skipped.
        for (int i = 0; i < 10; i++) {
            if (!m_Buildings.ContainsKey(i)) {
                continue;
            }
            for (int j = 0; j < m_Buildings[i].Count; j++) {
                if (!m_Buildings[i][j].InUpgrading()) {
                    continue;
                }
                CBuilding building = m_Buildings[i][j];
                CWorker worker = WorkerManager.GetAvailableWorker();
                if (worker != null) {
                    AStarTile tile = GetBuidingAStarTile(building);
                    worker.SetPosition(tile.x, tile.y);
                    worker.SetWork(building);
                }
            }
        }
    }

    /// <summary>
    /// Only the nav manager is updated, under the local player's id. No building object is created,
    /// removed or moved.
    /// </summary>
    public void S2C_AddBuilding(BuildingNetData bdata)
    {
        BuildingBaseData data = TBDatabase.GetBuildingData(bdata.g_Tid.m_Value);
        m_NwManager.AddBuilding(CWorld.g_instance.g_MyPlayerData.g_PlayerID, bdata.g_ID, bdata.g_Grid, data.g_Width, data.g_Height, bdata.g_Dir.m_Value, data.g_Type);
    }

    public void S2C_RemoveBuilding(BuildingNetData bdata)
    {
        BuildingBaseData data = TBDatabase.GetBuildingData(bdata.g_Tid.m_Value);
        m_NwManager.DelBuilding(CWorld.g_instance.g_MyPlayerData.g_PlayerID, bdata.g_ID);
    }

    public void S2C_MoveBuilding(BuildingNetData bdata)
    {
        BuildingBaseData data = TBDatabase.GetBuildingData(bdata.g_Tid.m_Value);
        m_NwManager.MoveBuilding(CWorld.g_instance.g_MyPlayerData.g_PlayerID, bdata.g_ID, bdata.g_Grid, bdata.g_Dir.m_Value);
    }

    /// <summary>
    /// Returns -1 without a nav manager. Otherwise CheckDelRoad writes into grids and returns its
    /// count.
    /// </summary>
    public int GetDelRoads(int gridIdx, int[] grids)
    {
        if (m_NwManager == null) {
            return -1;
        }
        return m_NwManager.CheckDelRoad(gridIdx, grids);
    }

    /// <summary>
    /// The nav manager writes the indices of the deleted road cells into m_MaxGird and returns how
    /// many there are. The road object on each of those cells is removed before electricity and
    /// roads are refreshed.
    /// </summary>
    public void DelRoadNew(int grid)
    {
        ResetGirdArray(m_MaxGird);
        int[] delGrids = m_MaxGird;
        int gridLen = m_NwManager.DelRoadNew(grid, delGrids);
        for (int i = 0; i < gridLen; ++i) {
            int rID = delGrids[i];
            CBuilding bd = GetRoad(rID);
            if (bd != null) {
                bd.Land(false, false);
                BuildingRemove(bd);
                CBuildingBase.ReleaseBuilding<CBuilding>(bd.gameObject);
            }
        }
        RefreshBuildingState();
        RefreshRoads();
    }


    /// <summary>
    /// RefreshBuildingEle skips null entries itself.
    /// </summary>
    void RefreshBuildingState()
    {
        List<CBuilding> baseList;
        CBuilding building;
        Dictionary<int, List<CBuilding>>.Enumerator iter = m_Buildings.GetEnumerator();
        while (iter.MoveNext()) {
            baseList = iter.Current.Value;
            if (baseList != null) {
                for (int index = 0; index < baseList.Count; index++) {
                    building = baseList[index];
                    RefreshBuildingEle(building);
                }
            }
        }
    }

    /// <summary>
    /// Player and NPC site types, and any building for which IsNeedElectricity is true, are set as
    /// powered. Every other building is powered only if its cell's road connects to the city.
    /// </summary>
    public void RefreshBuildingEle(CBuilding building)
    {
        if (building != null) {
            if (building.g_BaseData.g_SiteType == (int)EBuildingOwnerType.Player ||  building.g_BaseData.g_SiteType == (int)EBuildingOwnerType.NPC || building.IsNeedElectricity()) {
                building.RefElectricityState(true);
            } else {
                building.RefElectricityState(m_NwManager.IsRoadConnectCity(building.GetGridIndex()));
            }
        }
    }

    /// <summary>
    /// Unlike the other walks over m_Buildings, this one does not skip null entries.
    /// </summary>
    public void ShowAllBuildingBox(bool show)
    {
        List<CBuilding> baseList;
        CBuilding building;
        foreach (int siteType in m_Buildings.Keys) {
            baseList = m_Buildings[siteType];
            if (baseList != null) {
                for (int index = 0; index < baseList.Count; index++) {
                    building = baseList[index];
                    building.ShowBox(show);
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 without a nav manager.
    /// </summary>
    public int GetGridType(int idx)
    {
        if (m_NwManager == null) {
            return -1;
        }
        return m_NwManager.GetGridType(idx);
    }

    /// <summary>
    /// Zeroes the whole array. A null array throws, so this needs InitMap to have sized the
    /// buffers.
    /// </summary>
    public void ResetGirdArray(int[] array)
    {
        System.Array.Clear(array, 0, array.Length);
    }

    /// <summary>
    /// Allocates when the array is null or its length differs from newLength, and otherwise keeps
    /// the old array and its contents.
    /// </summary>
    void ResetGirdArray(ref int[] array, int newLength)
    {
        if (array == null) {
            array = new int[newLength];
        } else if (array.Length != newLength) {
            array = null;
            array = new int[newLength];
        }
    }

    /// <summary>
    /// Exposes the shared scratch buffer itself. Its contents change on the next AddRoad or
    /// DelRoadNew.
    /// </summary>
    public int[] g_MaxGird {
        get {
            return m_MaxGird;
        }
    }
}
