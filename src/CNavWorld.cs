using UnityEngine;
using System.Runtime.InteropServices;
public class CNavWorld
{
#if UNITY_IPHONE 
    const string NavDLL = "__Internal"; 
#elif UNITY_ANDROID 
    const string NavDLL = "NavWorldEXP";
#else
    const string NavDLL = "NavWorldEXP";
#endif
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void initNavWorld();
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void destroyNavWorld();
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr createNavWorldManager();
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void destroyNavWorldManager(System.IntPtr navworldManager);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getNewManagerId();
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr getNavWorldManager(int id);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
	public static extern bool init(System.IntPtr navworldManager, [MarshalAs(UnmanagedType.LPArray)] byte[] data ,int maxAgents,int width,int height,int centerX,int centerY,int opendis);// init
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern Vector2 getMeshSize(System.IntPtr navworldManager);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool addBuilding(System.IntPtr navworldManager, int ownerid, int buildingid, int posindex, int cellx, int celly, int dir ,int type);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool delBuilding(System.IntPtr navworldManager, int playerId, int buildingid);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool checkBuilding(System.IntPtr navworldManager, int posindex, int cellx, int celly, int dir,int buildingId = -1);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool checkOpenArea(System.IntPtr navworldManager, int posIndex, int width, int height, int dir);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool openArea(System.IntPtr navworldManager, int opendis);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int moveBuilding(System.IntPtr navworldManager, int ownnerId, int buildingId, int toPosIndex, int dir);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getBuildingIdByGrid(System.IntPtr manager, int posIdx);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool delObs(System.IntPtr navworldManager, int pos, int type,int width,int height);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void getMeshData(System.IntPtr navworldManager, uint[] meshdatas, int len,int type);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int posChangeToIndex(System.IntPtr navworldManager, int posx, int posy);//pos to index
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern IVector2 indexChangeToPos(System.IntPtr navworldManager, int posIndex);//index to pos


    /// <summary>
    /// 是否连通
    /// </summary>
    /// <param name="sIndex">click point</param>
    /// <param name="eIndex">target pos</param>
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool IsRoadConnect(System.IntPtr navworldManager, int sIndex, int eIndex);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool resetConnectCityFlag(System.IntPtr navworldManager, int gridIndex, int[] buildList, int len);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
	public static extern int addRoad(System.IntPtr manager, int ownerid, int id, int sidx, int eidx, int dir,
        [MarshalAs(UnmanagedType.LPArray)] RoadInfo[] roads);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
	public static extern int clientDelRoad(System.IntPtr manager, int index, RoadInfo[] roads, int[] roadIds);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
	public static extern int serverDelRoad(System.IntPtr manager, int index, RoadInfo[] roads);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool isRoadConnectCity(System.IntPtr manager, int sIndex);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int checkRoad(System.IntPtr manager, int sidx, int eidx);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getIncludeGrids(System.IntPtr manager, int sidx, int eidx, int[] grids);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int checkDelRoad(System.IntPtr manager, int index, int[] result);
    #region 新接口 道路操作
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int initRoadsNew(System.IntPtr manager, byte[] roaddatas);

    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int addRoadNewClient(System.IntPtr manager, int ownerid, int sidx, int eidx, int[] gridlst);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int delRoadNewClient(System.IntPtr manager, int gridIndex, int[] delIds);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getRoadDataNew(System.IntPtr manager, int[] datas);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getRoadTypeDataNew(System.IntPtr manager, int[] typelst);
    [DllImport(NavDLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getGridType(System.IntPtr manager, int idx);//0 none 1 obs 2 road 3 building
    #endregion

    public static bool g_IsInit = false;
    public CNavWorld()
    {
        if (!g_IsInit)
        {
            initNavWorld();
        }
        g_IsInit = true;
    }
    public void Release()
    {
        if (g_IsInit)
        {
            destroyNavWorld();
        }
        g_IsInit = false;
    }
}

public class NavWorldManager
{
    private bool _initialized = false;
    protected System.IntPtr navworldManager;
    private int navworldManagerId;
    public NavWorldManager()
    {
    }

	private int lastUpdateFrame = -1;

	public bool initialized
	{
		get
		{
			return _initialized && CNavWorld.g_IsInit;
		}
		set
		{
			_initialized = value;
		}
	}
	~NavWorldManager()
    {
        ReleaseMesh();
    }
    public void InitMesh(byte[] data, int maxAgents, int width, int height, int centerX, int centerY, int opendis)
    {
        navworldManager = CNavWorld.createNavWorldManager();
        navworldManagerId = CNavWorld.getNewManagerId();
        initialized = CNavWorld.init(navworldManager, data, maxAgents, width, height, centerX, centerY, opendis);
    }
    public void ReleaseMesh()
    {
        if (initialized && CResources.g_NavWorld != null)
        {
            CNavWorld.destroyNavWorldManager(navworldManager);
            navworldManager = System.IntPtr.Zero;
            navworldManagerId = -1;
            initialized = false;
        }
    }
    public Vector2 GetMeshSize()
    {
        if (initialized)
        {
            return CNavWorld.getMeshSize(navworldManager);
        }
        else
        {
            return Vector2.zero;
        }
    }
    public bool AddBuilding(int ownerid, int buildingid, int posindex, int cellx, int celly, int dir,int type)
    {
        if (initialized)
        {
            return CNavWorld.addBuilding(navworldManager, ownerid, buildingid, posindex, cellx, celly, dir,type);
        }
        return false;
    }
    public bool DelBuilding(int playerId, int buildingid)
    {
        if (initialized)
        {
            return CNavWorld.delBuilding(navworldManager, playerId, buildingid);
        }
        return false;
    }
    public bool CheckBuilding(int posindex, int cellx, int celly, int dir,int buildingId = -1)
    {
        if (initialized)
        {
            return CNavWorld.checkBuilding(navworldManager, posindex, cellx, celly, dir, buildingId);
        }
        return false;
    }
    public bool CheckOpenArea(int posIndex, int width, int height, int dir)
    {
        if (initialized)
        {
            return CNavWorld.checkOpenArea(navworldManager, posIndex, width, height, dir);
        }
        return false;
    }
    public bool OpenArea(int openDis)
    {
        if (initialized)
        {
            return CNavWorld.openArea(navworldManager, openDis);
        }
        return false;
    }

    public int MoveBuilding(int ownnerId, int buildingId, int toPosIndex, int dir)
    {
        if (initialized)
        {
            return CNavWorld.moveBuilding(navworldManager, ownnerId, buildingId, toPosIndex, dir);
        }
        return 0;
    }

    public int GetBuildingIdByGrid(int posIdx)
    {
        if (initialized)
        {
            return CNavWorld.getBuildingIdByGrid(navworldManager, posIdx);
        }
        return -1;
    }

    public void GetMeshData(uint[] meshdatas, int len,int type)
    {
        if (initialized)
        {
            CNavWorld.getMeshData(navworldManager, meshdatas, len,type);
        }
    }
    public int PosChangeToIndex(int posx, int posy)
    {
        if (initialized)
        {
            return CNavWorld.posChangeToIndex(navworldManager, posx, posy);
        }
        return -1;
    }
    public IVector2 IndexChangeToPos(int posIndex)
    {
        IVector2 ret = new IVector2();
        ret.x = -1;
        ret.y = -1;
        if (initialized)
        {
            return CNavWorld.indexChangeToPos(navworldManager, posIndex);
        }
        return ret;
    }

    public int AddRoad(int ownerid, int id, int sidx, int eidx, int dir, RoadInfo[] roads)
    {
        if (initialized)
        {
            return CNavWorld.addRoad(navworldManager, ownerid, id, sidx, eidx, dir, roads);
        }
        return 0;
    }

    public bool IsRoadConnectCity(int sIndex)
    {
        if (initialized)
        {
            return CNavWorld.isRoadConnectCity(navworldManager, sIndex);
        }
        return false;
    }

    public int CheckRoad(int sidx, int eidx)
    {
        if (initialized)
        {
            return CNavWorld.checkRoad(navworldManager, sidx, eidx);
        }
        return -1;
    }

    public int GetIncludeGrids(int sidx, int eidx, int[] grids)
    {
        if (initialized)
        {
            return CNavWorld.getIncludeGrids(navworldManager, sidx, eidx, grids);
        }
        return -1;
    }

    public int CheckDelRoad(int idx, int[] grids)
    {
        if (initialized)
        {
            return CNavWorld.checkDelRoad(navworldManager, idx, grids);
        }
        return -1;
    }
    #region 新接口 道路操作
    public int InitRoadsNew(byte[] roaddatas)
    {
        if (initialized)
        {
            return CNavWorld.initRoadsNew(navworldManager, roaddatas);
        }
        return -1;
    }

    public int AddRoadNew(int ownerid, int sidx, int eidx, int[] gridlst)
    {
        if (initialized)
        {
            return CNavWorld.addRoadNewClient(navworldManager, ownerid, sidx, eidx, gridlst);
        }

        return -1;
    }

    public int DelRoadNew(int gridIndex, int[] delIds)
    {

        if (initialized)
        {
            return CNavWorld.delRoadNewClient(navworldManager, gridIndex, delIds);
        }

        return -1;
    }
	
	public int GetRoadDataNew(int[] datas)
	{
        if (initialized)
        {
            return CNavWorld.getRoadDataNew(navworldManager, datas);
        }

        return -1;
	}

	public int GetRoadTypeDataNew(int[] typelst)
	{
		if (initialized) 
		{
			return CNavWorld.getRoadTypeDataNew(navworldManager, typelst);
		}
		
		return -1;
	}
    public int GetGridType(int idx)
    {
        if (initialized)
        {
            return CNavWorld.getGridType(navworldManager, idx);
        }
        return -1;
    }

    #endregion
}
