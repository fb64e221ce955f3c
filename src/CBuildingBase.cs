/*
 * Holds the placement state shared by buildings: scene anchors for grid, arrows and models, plus
 * tile position, size, direction and the landed flags. Move turns a clicked point or tile
 * coordinates into tilePos, moves the object on g_Ground, rechecks placement and then sets the
 * height. Subclasses supply CheckLandable and Land.
 */
using UnityEngine;

public class CBuildingBase : CObjectBase
{
    public GameObject   goGrid;         // 脚印Grid prefab
    public GameObject   goArea;         // 范围
    public GameObject   goArrowRoot;    // 根结点
    public GameObject   goArrowXMinus;
    public GameObject   goArrowXPlus;
    public GameObject   goArrowZMinus;
    public GameObject   goArrowZPlus;
    public GameObject   goCenter;	    //自己appendTree中心
    public GameObject   goXInc;	        //+X方向
    public GameObject   goZInc;	        //+Z方向
    public CUIInfo       uiInfo;          // 建筑状态UI
    [HideInInspector]
    public bool         g_OnceLanded;
    [HideInInspector]
    public bool         g_Landed;   //是否已经放置过了
    [HideInInspector]
    public CGround      g_Ground;

    public GameObject   prefUIInfo;
    public GameObject   prefUICollect;

    public GameObject   g_EditObj;         //编辑Button

    public GameObject   g_ComfirmBtn;
    public GameObject   g_UnqualifiedBtn;
    
    public BuildingDir  m_DirOld;//上次方向
    /// <summary>
    /// Stays None until a direction is applied; CBuilding relies on None to force the first
    /// rotation.
    /// </summary>
    public BuildingDir	m_Dir           = BuildingDir.None;

    /// <summary>
    /// Position a failed landing falls back to; (-1, -1) means there is none.
    /// </summary>
    public Vector2      tilePosOld      = new Vector2(0, 0);//上次网格位置
    public Vector2      tilePos         = new Vector2(0, 0);
    /// <summary>
    /// Footprint in tiles after rotation; CBuilding.ChangeDir swaps width and height for some
    /// directions.
    /// </summary>
    public Vector2      tileSize        = new Vector2(1, 1);
    [HideInInspector]
    public bool         g_Movable;
    [HideInInspector]
    public bool         g_Removable;//可删除
    //-------------------- 建筑模型
    protected BuildingModel	    m_BuildingModel;
    protected BuildingModel	    m_XIncModel;
    protected BuildingModel	    m_ZIncModel;
    protected GridModel			m_GridModel;
    //------------------
    [HideInInspector]
    public int                  g_BuildingId;
    [HideInInspector]
    public bool                 g_Landable = true;

    public static T CreateBuilding<T>(GameObject parent, string path, string package) where T : CBuildingBase
    {
        return CGObjManager<T>.Create(parent, path, package);
    }

    public static void ReleaseBuilding<T>(GameObject obj) where T : CBuildingBase//创建base建筑，用于释放，
    {
        // Pooling runs only ReleaseAll: the reset in DeleteAll runs here, and InitAll again on reuse.
        obj.GetComponent<T>().DeleteAll();
        obj.GetComponent<T>().m_Inited = false;
        CGObjManager<T>.Release(obj);
    }

    public virtual void Init(int id)//初始化
    {
        // Starting tilePosOld at the current position gives Land a fallback spot from the
        // beginning.
        tilePosOld = tilePos;
        m_Dir       = BuildingDir.None;
    }

    //按第一次摆建筑物的状态来同步Y值
    public void UpjustYByState()
    {
        Vector3 pos = this.transform.localPosition;
        pos.y = g_Landed ? 0.0f : 0.1f;
        this.transform.localPosition = pos;
    }

    public virtual void CheckLandable(bool isInit = false)//是否同时确认占用，主要是碰撞体控制
    {
    }

    public virtual void Move(Vector3 vTarget)//根据场景中点击的位置，判断目标点
    {
        // The ground snaps the point to a tile for the current footprint size.
        tilePos = GetTile(vTarget);
        g_Ground.Move(gameObject, tilePos, tileSize);
        CheckLandable();
        UpjustYByState();
    }

    public Vector2 GetTile(Vector3 vTarget)
    {
         return g_Ground.GetTilePos(vTarget, tileSize);
    }

    public virtual void Move(int TileX, int TileZ)
    {
        tilePos     = new Vector2(TileX, TileZ);
        g_Ground.Move(gameObject, tilePos, tileSize);
        CheckLandable();
        UpjustYByState();
    }
    //-------
    public override void DeleteAll()
    {
        g_Landable          = true;
        g_Landed            = false;
        g_OnceLanded        = false;

        // The ground reference is dropped, so g_Ground must be set again before Move, GetTile or
        // GetGridIndex run on a reused object.
        g_Ground            = null;

        base.DeleteAll();
    }
    public virtual void Land(bool landed, bool animate)
    {        
    }
    public int GetGridIndex()//根据点的位置在地图上的位置确定网格位置
    {
        return g_Ground.GetGridIdx((int)tilePos.x, (int)tilePos.y);
    }

    public virtual int GetBuildingType()
    {
        return 0;
    }
}
