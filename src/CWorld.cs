/*
 * CWorld is a lazily created singleton that holds the client's world state: the local and the
 * other player's data, cached town data, the town object on show, the camera and a timer. The
 * constructor loads the static tables, and Release tears all of it down again. Jump methods send
 * scene requests to the server. EnterTown takes a player's town data, merges it into the cache and
 * rebuilds the town object as a city or an oil field. S2C_* handlers update the cached buildings
 * and forward changes to CTown.instance only when it shows the matching scene of the local player,
 * and a one-second timer slot counts down the hire cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using System;

[LuaCallCSharp]
public class CWorld
{
    /// <summary>
    /// Set by Instance on first use and cleared by Destroy; UpdateHireCD and UpdateMy reach the
    /// timer through this field rather than through this.
    /// </summary>
    public static CWorld g_instance = null;

    [HideInInspector]
    public CCamera m_MyCamera = null;
    public PlayerData g_MyPlayerData = null;
    public PlayerData g_OtherPlayerData = null;
    public CTimer g_Timer = null;
    /// <summary>
    /// Local player's towns keyed by scene index; index 0 is the main city, since EnterTown builds
    /// a CCity for g_SceneIdx 0 and a COilField otherwise.
    /// </summary>
    Dictionary<int, CTownData> m_TownDataList = null;
    /// <summary>
    /// Other players' towns, keyed first by player id and then by scene index.
    /// </summary>
    Dictionary<int, Dictionary<int, CTownData>> m_OthersTownDataList = null;
    /// <summary>
    /// Town object currently on show; EnterTown releases and replaces it on every call.
    /// </summary>
    CTown m_Town = null;

    /// <summary>
    /// Creates the timer on CGame._instance's gameObject, so CGame must exist before the first
    /// Instance call.
    /// </summary>
    public CWorld()
    {
        TBDatabase.Init();
        MapDatabase.Init();
        AchievementDatabase.Init();
        BuildingInfoBase.Init();

        ServerConstDB.Init();
        m_TownDataList = new Dictionary<int, CTownData>();
        m_OthersTownDataList = new Dictionary<int, Dictionary<int, CTownData>>();
        g_Timer = CTimer.CreateTimer<CTimer>(CGame._instance.gameObject, "GameTimer", "Timer");
    }

    public static CWorld Instance()
    {
        if (g_instance == null)
        {
            g_instance = new CWorld();
        }
        return g_instance;
    }

    /// <summary>
    /// Clearing the field after Release means the next Instance call builds a fresh world and runs
    /// every table Init again.
    /// </summary>
    public static void Destroy()
    {
        if (g_instance != null)
        {
            g_instance.Release();
            g_instance = null;
        }
    }

    public CTown MyCTown
    {
        get { return m_Town; }
    }

    ~CWorld()
    {
    }

    /// <summary>
    /// Releases the shared tables, camera, timer, town object, every cached town, both player data
    /// objects, and clears the fields so later null checks see an empty world.
    /// </summary>
    public void Release() 
    {
        ServerConstDB.Release();
        BuildingInfoBase.Release();

        // Unity's implicit bool on the component is false both for null and for a destroyed
        // object, so a destroyed camera is not released twice.
        if (m_MyCamera)
        {
            CCameraBase.ReleaseCamera<CCamera>(m_MyCamera.m_MyObj);
        }

        m_MyCamera = null;
        if (g_Timer != null)
        {
            CTimer.ReleaseTimer<CTimer>(g_Timer.m_MyObj);
            g_Timer = null;
        }

        if (m_Town != null)
        {
            CTown.ReleaseTown<CTown>(m_Town.m_MyObj);
            m_Town = null;
        }

        if (m_TownDataList != null)
        {
            foreach (CTownData data in m_TownDataList.Values)
            {
                data.Release();
            }

            m_TownDataList.Clear();
        }

        // Each per-player dictionary is released and cleared before the outer one is cleared, so
        // no CTownData is dropped unreleased.
        if (m_OthersTownDataList != null) 
        {
            foreach (int key in m_OthersTownDataList.Keys) 
            {
                Dictionary<int, CTownData> others = m_OthersTownDataList[key];
                foreach (CTownData data in others.Values)
                {
                    data.Release();
                }

                others.Clear();
            }

            m_OthersTownDataList.Clear();
        }

        if (g_MyPlayerData != null)
        {
            g_MyPlayerData.Release();
            g_MyPlayerData = null;
        }

        if (g_OtherPlayerData != null) 
        {
            g_OtherPlayerData.Release();
            g_OtherPlayerData = null;
        }
    }

    /// <summary>
    /// Before taking the new data, the previous other player's cached towns are released and their
    /// entry removed, then that player's data is released.
    /// </summary>
    public void CreateOtherPlayerData(PlayerData data)
    {
        if (g_OtherPlayerData != null) 
        {
            Dictionary<int, CTownData> others = null;
            if (m_OthersTownDataList.TryGetValue(g_OtherPlayerData.g_PlayerID, out others))
            {
                foreach (CTownData d in others.Values) 
                {
                    d.Release();
                }
                m_OthersTownDataList.Remove(g_OtherPlayerData.g_PlayerID);
            }
            g_OtherPlayerData.Release();

        }

        g_OtherPlayerData = data;
    }

    /// <summary>
    /// Removing all timer listeners stops any running hire countdown of the previous player; it is
    /// restarted below only when the new cooldown is positive. data must not be null, since its
    /// g_RentEmployeeCD is read right away.
    /// </summary>
    public void CreateMyPlayerData(PlayerData data)
    {
        if (g_MyPlayerData != null)
        {
            g_MyPlayerData.Release();
        }

        if (g_Timer != null)
        {
            g_Timer.RemoveAllListen();
        }

        g_MyPlayerData = data;
        if (g_MyPlayerData.g_RentEmployeeCD.m_Value > 0)
        {
            UpdateHireCD(g_MyPlayerData.g_RentEmployeeCD.m_Value);
        }

        NetPlayer.C2S_ShowAllEmployee();
        NetPlayer.C2S_EnterBag();
    }

    /// <summary>
    /// 初次进入内城的初始化方法
    /// </summary>
    public void InitSceneIdLst(List<SceneNetData> sceneDatas)
    {
        if (g_MyPlayerData != null)
        {
            g_MyPlayerData.InitSceneIdLst(sceneDatas);
        }

        // Passing init=true makes JumpMainCity skip the owner check on m_Town, which may still be
        // null on first entry.
        JumpScence("game");
        JumpMainCity(true);
    }

    public void ChangeSceneIdLst(List<SceneNetData> sceneDatas)
    {
        // If the shown town is not the main city (TownID 0), the main city is requested before the
        // scene list is rebuilt.
        if (CTown.instance.TownID != 0)
        {
            NetTown.C2S_GetScene(0);
        }
        if (g_MyPlayerData != null)
        {
            g_MyPlayerData.g_SceneIdLst = null;
            g_MyPlayerData.InitSceneIdLst(sceneDatas);
        }
    }

    /// <summary>
    /// Toggles the view: from the main city to an oil field, from anywhere else back to the main
    /// city.
    /// </summary>
    public void ChangePlace()
    {
        if (m_Town.TownID == 0)
        {
            JumpOilField();
        }
        else
        {
            JumpMainCity();
        }
    }

    /// <summary>
    /// The owner of the shown town decides whose scene list is searched; the first entry with g_Idx
    /// above 0 is requested. For indices [0, 3, 5] it requests scene 3 and returns true; with no
    /// positive index nothing is sent and it returns false.
    /// </summary>
    public bool JumpOilField()
    {
        if (m_Town.g_PlayerId == g_MyPlayerData.g_PlayerID) 
        {
            for (int i = 0; i < g_MyPlayerData.g_SceneIdLst.Length; i++)
            {
                int idx = g_MyPlayerData.g_SceneIdLst[i].g_Idx;
                if (idx > 0)
                {
                    NetTown.C2S_GetScene(idx);
                    return true;
                }
            }
        }
        else 
        {
            for (int i = 0; i < g_OtherPlayerData.g_SceneIdLst.Length; i++)
            {
                int idx = g_OtherPlayerData.g_SceneIdLst[i].g_Idx;
                if (idx > 0)
                {
                    NetTown.C2S_GetOtherScene(g_OtherPlayerData.g_PlayerID, idx);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Requests scene 0 of the local player when initialising or when the shown town is the local
    /// player's, else scene 0 of the other player.
    /// </summary>
    public bool JumpMainCity(bool init = false)
    {
        if (init || m_Town.g_PlayerId == g_MyPlayerData.g_PlayerID) 
        {
            NetTown.C2S_GetScene(0);
        }
        else
        {
            NetTown.C2S_GetOtherScene(g_OtherPlayerData.g_PlayerID, 0);
        }
        return true;
    }

    /// <summary>
    /// All dialogs are closed before the scene change.
    /// </summary>
    void JumpScence(string sceneName)
    {
        DialogManager.Instance().DelAllDlg();
        CGame.Instance().JumpScene(sceneName);
    }

    /// <summary>
    /// The camera is created once and reused across towns; only the town object is rebuilt.
    /// </summary>
    public void EnterTown(int playerId, CTownData data)
    {
        DialogManager._instance.DelAllDlg();
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Xlua, GEventTypeState.ChangeOil);

        // Needs g_MyPlayerData to be set, since AddBuidingData compares against its player id.
        AddBuidingData(playerId, data);
        if (m_MyCamera == null)
        {
            m_MyCamera = CCameraBase.CreateCamera<CCamera>(null,0,"CameraRoot");
        }
        if (m_Town != null)
        {
            CTown.ReleaseTown<CTown>(m_Town.m_MyObj);
        }

        if (data.g_SceneIdx == 0)
        {
            m_Town = CTown.CreateTown<CCity>("City", "Town");
        }
        else
        {
            m_Town = CTown.CreateTown<COilField>("OilField", "Town");
        }
        m_Town.SetTownData(playerId,data);
        m_Town.SetCamera(m_MyCamera);
    }

    /// <summary>
    /// When the scene is already cached, only its building dictionary is copied onto the existing
    /// CTownData; the passed object is stored only on first add. So entering scene 3 twice keeps
    /// the first CTownData with the second call's buildings.
    /// </summary>
    void AddBuidingData(int playerId, CTownData data)
    {
        if (playerId == g_MyPlayerData.g_PlayerID)
        {
            CTownData townData;
            if (m_TownDataList.TryGetValue(data.g_SceneIdx, out townData))
            {
                townData.g_BuildingData = data.g_BuildingData;
                m_TownDataList[data.g_SceneIdx] = townData;
            }
            else
            {
                m_TownDataList.Add(data.g_SceneIdx, data);
            }
        }
        else
        {
            CTownData townData;
            Dictionary<int, CTownData> othersData;
            if (m_OthersTownDataList.TryGetValue(playerId, out othersData))
            {
                if (othersData.TryGetValue(data.g_SceneIdx, out townData))
                {
                    townData.g_BuildingData = data.g_BuildingData;
                    m_OthersTownDataList[playerId][data.g_SceneIdx] = townData;
                }
                else
                {
                    m_OthersTownDataList[playerId].Add(data.g_SceneIdx, data);
                }
            }
            else 
            {
                othersData = new Dictionary<int, CTownData>();
                othersData.Add(data.g_SceneIdx, data);
                m_OthersTownDataList.Add(playerId, othersData);
            }
        }
    }

    /// <summary>
    /// Returns null when the player or the town is not cached.
    /// </summary>
    public CTownData GetTownData(int playerId, int townId) 
    {
        if (playerId == g_MyPlayerData.g_PlayerID)
        {
            CTownData townData = null;
            m_TownDataList.TryGetValue(townId, out townData);
            return townData;
        }
        else 
        {
            CTownData townData = null;
            Dictionary<int, CTownData> othersData = null;
            if (m_OthersTownDataList.TryGetValue(playerId, out othersData))
            {
                othersData.TryGetValue(townId, out townData);
            }
            return townData;
        }
    }

    public BuildingNetData GetBuildingData(int playerId, int townId, int buildingId) 
    {
        if (playerId == g_MyPlayerData.g_PlayerID)
        {
            CTownData townData = null;
            if (m_TownDataList.TryGetValue(townId, out townData))
            {
                return townData.GetBuildingData(buildingId);
            }
        }
        else
        {
            CTownData townData = null;
            Dictionary<int, CTownData> othersData = null;
            if (m_OthersTownDataList.TryGetValue(playerId, out othersData) && othersData.TryGetValue(townId, out townData))
            {
                return townData.GetBuildingData(buildingId);
            }
        }
        return null;
    }

    /// <summary>
    /// Any id other than the local player's gets the single other player's list, whatever that id
    /// is; null when no other player is set.
    /// </summary>
    public SceneNetData[] GetTownLst(int playerId)
    {
        if (playerId == g_MyPlayerData.g_PlayerID) 
        {
            return g_MyPlayerData.g_SceneIdLst;
        }
        if (g_OtherPlayerData != null) 
        {
            return g_OtherPlayerData.g_SceneIdLst;
        }

        return null;
    }

    /// <summary>
    /// Only the local player's towns are searched; unknown town or building ids are ignored.
    /// </summary>
    public void UpdateBuildingAttr(int oilId, int id, string attr, int val)
    {
        CTownData townData;
        BuildingNetData building;
        if (m_TownDataList.TryGetValue(oilId, out townData) && townData.g_BuildingData.TryGetValue(id, out building))
        {
            building.UpdateAttr(attr, val);
        }
    }

    /// <summary>
    /// Only buildings already cached are updated; ids not found are skipped and not added.
    /// </summary>
    public void S2C_MovBuilding(int sceneIdx, List<BuildingNetData> buildingLst) 
    {
        CTownData townData;
        if (m_TownDataList.TryGetValue(sceneIdx, out townData))
        {
            for (int i = 0; i < buildingLst.Count; i++)
            {
                BuildingNetData building = buildingLst[i];
                BuildingNetData tempBuilding;
                if (townData.g_BuildingData.TryGetValue(building.g_ID, out tempBuilding))
                {
                    tempBuilding.UpdateData(building);
                    if (CTown.instance.TownID == sceneIdx && CTown.instance.g_PlayerId == g_MyPlayerData.g_PlayerID)
                    {
                        CTown.instance.S2C_MovBuilding(building);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dictionary.Add throws if a building id is already cached for that scene.
    /// </summary>
    public void S2C_AddBuilding(int sceneIdx, List<BuildingNetData> buildingLst) 
    {
        CTownData townData;
        if (m_TownDataList.TryGetValue(sceneIdx, out townData))
        {
            for (int i = 0; i < buildingLst.Count; i++) 
            {
                BuildingNetData building = buildingLst[i];
                townData.g_BuildingData.Add(building.g_ID, building);
                if (CTown.instance.TownID == sceneIdx && CTown.instance.g_PlayerId == g_MyPlayerData.g_PlayerID)
                {
                    CTown.instance.S2C_AddBuilding(building);
                }
            }
        }
    }

    /// <summary>
    /// Only the cached data is updated; the shown town is not notified.
    /// </summary>
    public void S2C_UpBuilding(int sceneIdx, List<BuildingNetData> buildingLst) 
    {
        CTownData townData;
        if (m_TownDataList.TryGetValue(sceneIdx, out townData))
        {
            for (int i = 0; i < buildingLst.Count; i++)
            {
                BuildingNetData building = buildingLst[i];
                BuildingNetData tempBuilding;
                if (townData.g_BuildingData.TryGetValue(building.g_ID, out tempBuilding))
                {
                    tempBuilding.UpdateData(building);
                }
            }
        }
    }

    /// <summary>
    /// The building leaves the cache first, the shown town is told next, and Release comes last so
    /// the town still gets a live object.
    /// </summary>
    public void S2C_DelBuilding(int sceneidx, int hid) 
    {
        CTownData townData;
        BuildingNetData building;
        if (m_TownDataList != null &&  m_TownDataList.TryGetValue(sceneidx, out townData) && townData.g_BuildingData.TryGetValue(hid, out building))
        {
            townData.g_BuildingData.Remove(hid);
            if (CTown.instance.TownID == sceneidx && CTown.instance.g_PlayerId == g_MyPlayerData.g_PlayerID)
            {
                m_Town.S2C_DelBuilding(building);
            }
            building.Release();
        }
    }

    /// <summary>
    /// Compares against g_Gold; with showTips set, a tip is shown when the amount falls short.
    /// </summary>
    public bool CheckDimondEnough(int dimond,bool showTips = false) 
    {
        if (g_MyPlayerData.g_Gold.m_Value < dimond)
        {
            if (showTips)
            {
                CTipsManager.ShowNormalTips("dimond is not enough");
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares against g_Dollar; a long is used here, unlike the int in CheckDimondEnough.
    /// </summary>
    public bool CheckDollarEnough(long gold, bool showTips = false)
    {
        if (g_MyPlayerData.g_Dollar.m_Value < gold)
        {
            if (showTips) 
            {
                CTipsManager.ShowNormalTips("gold is not enough");
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unlike add and delete, road init is forwarded for any owner as long as the town id matches.
    /// </summary>
    public void S2C_RoadInit(int townId, string data) 
    {
        if (CTown.instance.TownID == townId)
        {
            CTown.instance.S2C_RoadInit(data);
        }
    }

    public void S2C_RoadAdd(int townId, List<RoadNetData> rdatas) 
    {
        if (CTown.instance.TownID == townId && CTown.instance.g_PlayerId == g_MyPlayerData.g_PlayerID)
        {
            CTown.instance.S2C_RoadAdd(rdatas);
        }
    }

    public void S2C_RoadDel(int townId, int grid) 
    {
        if (CTown.instance.TownID == townId && CTown.instance.g_PlayerId == g_MyPlayerData.g_PlayerID)
        {
            CTown.instance.S2C_RoadDel(grid);
        }
    }

    /// <summary>
    /// "RentEmployeeCD" goes through UpdateHireCD so the countdown timer follows it; every other
    /// attribute is passed to the player data.
    /// </summary>
    public void UpdateMyAttr(string attr, string arg, long val) 
    {
        if (attr == "RentEmployeeCD") 
        {
            UpdateHireCD((int)val);
        }
        else if (g_MyPlayerData != null)
        {
            g_MyPlayerData.UpdateAttr(attr, arg, val);
        }
    }

    /// <summary>
    /// Slot 2 is removed before being added, so at most one countdown runs; it ticks every 1
    /// second, and a cooldown of 0 or less just stops it. The hire dialog is refreshed in both
    /// cases.
    /// </summary>
    void UpdateHireCD(int cd)
    {
        if (g_MyPlayerData == null) 
        {
            return;
        }
        g_MyPlayerData.g_RentEmployeeCD.m_Value = cd;
        if (cd > 0) 
        {
            g_instance.g_Timer.RemoveUpdateFun(2);
            g_instance.g_Timer.AddUpdateFun(2, 0.0f, 1.0f, UpdateMy, null, true);
        }
        else{
            g_instance.g_Timer.RemoveUpdateFun(2);
        }
        CMainPersonDlg.RefreshHireCD();
    }

    /// <summary>
    /// Ticks down by one: with a cooldown of 1 the next tick stores 0 and keeps running, and the
    /// tick after that would give -1, so 0 is stored and slot 2 is removed.
    /// </summary>
    void UpdateMy(float leftTime, object[] _params)
    {
        int cd = g_MyPlayerData.g_RentEmployeeCD.m_Value - 1;
        if (cd < 0)
        {
            cd = 0;
            g_instance.g_Timer.RemoveUpdateFun(2);
        }
        g_MyPlayerData.g_RentEmployeeCD.m_Value = cd;
    }

    /// <summary>
    /// Returns the level of the first cached building whose table site type is MIAN or MIAO, or 0
    /// if the town is missing, empty or has none; Dictionary order decides which match comes first.
    /// </summary>
    public int GetTownLv(int playerId, int townId)
    {
        var townData = GetTownData(playerId, townId);
        if (townData == null || townData.g_BuildingData == null || townData.g_BuildingData.Count <= 0)
        {
            return 0;
        }
        foreach (var buildingData in townData.g_BuildingData.Values)
        {
            if (buildingData != null)
            {
                var data = TBDatabase.GetBuildingData(buildingData.g_Tid.m_Value);
                if (data != null)
                {
                    if (data.g_SiteType == (int)EBuildingSite.MIAN || data.g_SiteType == (int)EBuildingSite.MIAO)
                    {
                        return data.g_Level;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// buildId is compared with the table's site type, and the matching table id (g_ID) is
    /// returned; 0 means no such building.
    /// </summary>
    public int GetBankIndex(int playerId, int townId, int buildId)
    {
        var townData = GetTownData(playerId, townId);
        if (townData == null || townData.g_BuildingData == null || townData.g_BuildingData.Count <= 0)
        {
            return 0;
        }
        foreach (var buildingData in townData.g_BuildingData.Values)
        {
            if (buildingData != null)
            {
                var data = TBDatabase.GetBuildingData(buildingData.g_Tid.m_Value);
                if (data != null && data.g_SiteType == buildId)
                {
                    return data.g_ID;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Falls back to 1 when no LVMAILL building is found; otherwise the table value is cast to int.
    /// </summary>
    public int GetMaxHoldBankOilNum(int playerId, int townId)
    {
        int bankIndex = GetBankIndex(playerId, townId, (int)EBuildingSite.LVMAILL);
        if (bankIndex == 0)
        {
            return 1;
        }
        BuildingData buildingData = (BuildingData)TBDatabase.GetBuildingData(bankIndex);
        return (int)buildingData.GetMaxHoldOilNum();
    }

    //最大开采油井数给 - 银行
    public int GetMaxExploitBankOilNum(int playerId, int townId)
    {
        // Same lookup as GetMaxHoldBankOilNum, also with a fallback of 1, but reads the exploit
        // limit.
        int bankIndex = GetBankIndex(playerId, townId, (int)EBuildingSite.LVMAILL);
        if (bankIndex == 0)
        {
            return 1;
        }
        BuildingData buildingData = (BuildingData)TBDatabase.GetBuildingData(bankIndex);
        return (int)buildingData.GetMaxExploitOilNum();
    }

    //运输马拖车上的油桶数
    //拖车载量
    public int GetCamelChipNum(int playerId, int townId)
    {
        // Falls back to 0 when no LVCHAMA building is found.
        int bankIndex = GetBankIndex(playerId, townId, (int)EBuildingSite.LVCHAMA);
        if (bankIndex == 0)
        {
            return 0;
        }
        BuildingData buildingData = (BuildingData)TBDatabase.GetBuildingData(bankIndex);
        return (int)buildingData.GetCamelChipNum();
    }

    //运输马拖车价格
    public int GetCamelChipMoney(int playerId, int townId)
    {
        // Same LVCHAMA lookup as GetCamelChipNum, returning the price cast to int, or 0 when no
        // such building is found.
        int bankIndex = GetBankIndex(playerId, townId, (int)EBuildingSite.LVCHAMA);
        if (bankIndex == 0)
        {
            return 0;
        }
        BuildingData buildingData = (BuildingData)TBDatabase.GetBuildingData(bankIndex);
        return (int)buildingData.GetCamelChipMoney();
    }
}
