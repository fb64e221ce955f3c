/*
 * Drives a placeable town building: it builds its model, grid footprint, arrows and collider from
 * static base data, checks placement on the ground, lands or lifts the building, and times builds,
 * upgrades and removals. Init creates the model first and then sets a direction, which creates the
 * grid that CheckLandable tints, so these calls must keep that order. Upgrade, Remove and Create
 * set a total time and call _Upgrade. UpdateMy then counts that time down each tick and copies it
 * into the town's network record. HasCompletedWork calls UpgradeEnd to put the building back in
 * the normal state, and Collect hides the progress bar afterwards.
 */
using UnityEngine;
using System;
using System.Xml;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CBuilding : CNetObject
{       
    /// <summary>
    /// Set by UpdateMy when the countdown reaches zero, and cleared again by _Upgrade, UpgradeEnd
    /// and DeleteAll.
    /// </summary>
    [HideInInspector]
    public bool g_UpgradeCompleted;
    /// <summary>
    /// True from _Upgrade until UpgradeEnd; while it is set, Upgrade and Remove do nothing and
    /// UpdateMy runs its countdown.
    /// </summary>
    [HideInInspector]
    public bool g_InUpgrade;
    /// <summary>
    /// Seconds left, counted down from m_UpgradeTimeTotal and never left below zero.
    /// </summary>
    [HideInInspector]
    public float g_UpgradeTimeLeft;

    /// <summary>
    /// Holds a global BuildingState value, such as Upgrading, Clear or Create, while timed work
    /// runs, and Normal otherwise.
    /// </summary>
    public int m_BuildingState = (int)global::BuildingState.Normal;
	public int BuildingState
	{
		get { return m_BuildingState; }
	}
    public static class EBuildingState { public const int EBS_Upgradeing = 2, EBS_InBuilding = 3, EBS_InUpPending = 4; }
    /// <summary>
    /// Set by UpgradeEnd and cleared by Collect, so the progress group is hidden only once after
    /// work ends.
    /// </summary>
    bool m_TimeUp = false;

    public bool m_ElectricityState = false;
    //--------------------------------- 
    public BoxCollider g_Box;
    //--------------------------------- 
    public virtual void Refresh()
    {
    }
    
    /// <summary>
    /// Called with the seconds elapsed since the last call and does nothing unless work is in
    /// progress; it keeps refreshing the time text and progress bar after completion until
    /// UpgradeEnd clears g_InUpgrade.
    /// </summary>
    public virtual void UpdateMy( float leftTime )//更新建筑升级和建造完成,可以被子类重写
    {
        if (g_InUpgrade)
        {
            if (!g_UpgradeCompleted)
            {
                // The Lua debuff lookup for type 2 runs every tick; the aura effect is divided by
                // 100 with integer division, so 250 gives 2 and 99 gives 0.
                bool hasDebuffer = HasDebufferType(2, g_BuildingId);
                int BLReduce = (int)ServerAuraData.Instance().GetAuarEffect(g_BuildingId, 2) / 100;

                // With the debuff, a tick of 0.5 s and BLReduce = 2 remove 1 second; without
                // it, 0.5 seconds.
                if (hasDebuffer)
                {
                    float reduce = BLReduce * leftTime;
                    g_UpgradeTimeLeft -= reduce;
                }
                else
                { 
                    g_UpgradeTimeLeft -= leftTime;
                }

                // For example, 0.3 s left and a 0.5 s tick give -0.2, which is stored as 0 and
                // marks the work completed.
                if (g_UpgradeTimeLeft < 0.0f)
                {
                    g_UpgradeTimeLeft = 0.0f;
                    g_UpgradeCompleted = true;
                }

                //这是建造建筑改变的时候,设置时间完成时，要给建筑升级状态设置一次建造状态
                BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
                if (data != null)
                {
                    // Only a positive stored time is overwritten, so once the record reaches zero
                    // it stays zero; the float is truncated, so 12.7 s is stored as 12.
                    if (data.g_Time > 0)
                    {
                        data.g_Time = (int)g_UpgradeTimeLeft;
                    }
                }
            }
            uiInfo.TimeLeft.text = g_UpgradeCompleted ? "Completed!" : CNumber.SecToString(Mathf.CeilToInt(g_UpgradeTimeLeft));
            // With 60 s in total and 15 s left, the bar fills to 0.75.
            uiInfo.Progress.fillAmount    = (m_UpgradeTimeTotal - g_UpgradeTimeLeft) / m_UpgradeTimeTotal;            
        }
    }

    /// <summary>
    /// Calls the Lua global GetBuildDebuff with the town id and building id and reads its first
    /// return value as a Lua array of numbers; it returns true at the first entry equal to type.
    /// </summary>
    private bool HasDebufferType(int type, int buildingId)
    {
        XLua.LuaEnv lua = CGame.Instance().luaenv;
        var func = lua.Global.Get<XLua.LuaFunction>("GetBuildDebuff");

        var returns = func.Call(CTown.instance.TownID, buildingId);
        XLua.LuaTable table = (XLua.LuaTable)returns[0];

        // Lua arrays start at 1, so the loop runs from 1 through Length inclusive; an empty table
        // gives false.
        for (int i = 1, imax = table.Length + 1; i < imax; i++)
        {
            long luaValue = (long)table[i];
            int debuffType = (int)luaValue;
            if (debuffType == type)
                return true;
        }
        return false;
    }

    public override void InitAll()
    {
        base.InitAll();
    }

    /// <summary>
    /// Resets the building for reuse: grid and arrows are re-enabled so a reused building starts in
    /// the lifted look, and all timed-work state goes back to normal before the base classes clear
    /// their own fields.
    /// </summary>
    public override void DeleteAll()
    {
        goGrid.SetActive(true);
        goArrowRoot.SetActive(true);
        
        ShowEditInfo(false);

        g_UpgradeCompleted      = false;
        g_InUpgrade             = false;
        g_UpgradeTimeLeft       = 0;

        m_BuildingState         = (int)global::BuildingState.Normal;
        m_TimeUp                = false;

        base.DeleteAll();
    }

    public override void Load(XmlElement e)
    {
        base.Load(e);
    }
    //-----------------------------------
    public int GetLevel()//获取建筑的当前等级
    {
        // Reads the level from the town's network record, not from g_BaseData as GetLv does; a
        // building with no record reports 0.
        BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
        if (data != null)
        { 
            return data.g_Lv.m_Value;
        }

        return 0;
    }  
    public bool InUpgrading()//当前是否正在建造和升级
    {
        // True only from the start of timed work until the countdown ends; after completion it
        // turns false while g_InUpgrade stays set until UpgradeEnd.
        return g_InUpgrade && !g_UpgradeCompleted ? true : false;
    }
    //-----------------------------------

    public override void Init(int id)
    {
        base.Init(id);
        // base.Init resets m_Dir to None and loads g_BaseData, which the model, labels and South
        // default below all depend on.
        _CreateModelByTid(id);
    }

    void _CreateModelByTid(int id)
    {
        // The model must exist before ChangeDir rotates it, and ChangeDir creates the grid model
        // that CheckLandable tints at the end.
        ChangeTidModel(id);

        uiInfo.groupInfo.gameObject.SetActive(false);
        uiInfo.groupProgress.gameObject.SetActive(false);
        uiInfo.groupCollect.gameObject.SetActive(false);

        uiInfo.m_Building               = this;

        // ChangeDir returns early when the direction is unchanged, so a None direction is what
        // forces the first South rotation and grid creation.
        if (m_Dir == BuildingDir.None)
        {
            ChangeDir((int)BuildingDir.South);
            m_DirOld        = BuildingDir.South;
        }
        else
        {
            m_DirOld = m_Dir;
        }

        CheckLandable();
    }
    //-----------------------------------
    protected void ChangeTidModel(int id)
    {
        // The id parameter is not read; model, name and level all come from g_BaseData, so
        // InitBaseData must already have run, as ChangeTid does first.
        CreateBuildingModel(g_BaseData.g_Type, g_BaseData.g_ModelId);
        uiInfo.Name.text    = g_BaseData.g_Name;
        int level = g_BaseData.g_Level;
        uiInfo.Level.text   = "Level " + level.ToString();
    }
    protected virtual void ChangeTid(int id)
    {
        // Without a game object nothing is re-skinned, and the base data is left unchanged too.
        if (m_MyObj == null) return;

        InitBaseData(id);
        ChangeTidModel(id); 
    }
    //------------------------------------
    #region model func
    protected void CreateGridModel(int tileX, int tileZ)
    {
        // The grid is rebuilt only when its tile size changes, and its local scale carries that
        // size, so a 3 by 2 footprint gives scale (3, 1, 2).
        if (m_GridModel == null ||
            tileX != m_GridModel.g_TileX || tileZ != m_GridModel.g_TileZ)
        {
            ReleaseGridModel();

			string modelName   = "Tile_" + 1 + "_" + 1;
			m_GridModel     = GridModel.CreateGrid<GridModel>(goGrid, modelName, "Building");            
            m_GridModel.g_TileX     = tileX;
            m_GridModel.g_TileZ     = tileZ;
            //---------------------------------------
            m_GridModel.m_MyTran.localScale 		= new Vector3(tileX, 1, tileZ);
            m_GridModel.m_MyTran.localPosition 	= Vector3.zero;
        }
    }
    void CreateBuildingNeighborModel(int type, string modelId)
    {
        if (type == 101)
        {
            string strPath = "" + modelId;
            if (m_XIncModel == null ||
               type != m_XIncModel.g_Type || modelId != m_XIncModel.g_ModelId)
            {
                if (m_XIncModel != null)
                    BuildingModel.ReleaseBuilding<BuildingModel>(m_XIncModel.m_MyObj);
                m_XIncModel = BuildingModel.CreateBuilding<BuildingModel>(goXInc, strPath, "Building");
                m_XIncModel.g_Type = type;
                m_XIncModel.g_ModelId = modelId;
                m_XIncModel.transform.localPosition = Vector3.zero;
                m_XIncModel.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            }
            if (m_ZIncModel == null ||
                type != m_ZIncModel.g_Type || modelId != m_ZIncModel.g_ModelId)
            {
                if (m_ZIncModel != null)
                    BuildingModel.ReleaseBuilding<BuildingModel>(m_ZIncModel.m_MyObj);
                m_ZIncModel = BuildingModel.CreateBuilding<BuildingModel>(goZInc, strPath, "Building");
                m_ZIncModel.g_Type = type;
                m_ZIncModel.g_ModelId = modelId;
                m_ZIncModel.transform.localPosition = Vector3.zero;
                m_ZIncModel.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
            }
        }
        else
        {
            ReleaseBuildingNeighbor();
        }
    }

    /// <summary>
    /// 加载建筑模型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="modelId"></param>
    protected void CreateBuildingModel(int type, string modelId)
    {
        // The model is rebuilt only when type or model id change, so applying the same tid again
        // keeps the current instance.
        if (m_BuildingModel == null ||
            type != m_BuildingModel.g_Type || modelId != m_BuildingModel.g_ModelId)
        {
            Quaternion qRota = Quaternion.identity;
            Vector3 vPos = Vector3.zero;
            Vector3 scale = Vector3.one;
            // The old model's transform is saved before release so that a rotated building keeps
            // its facing after a model swap.
            if (m_BuildingModel != null)
            {
                qRota = m_BuildingModel.transform.localRotation;
                vPos = m_BuildingModel.transform.localPosition;
                scale = m_BuildingModel.transform.localScale;
            }
            ReleaseBuildingModel();
			string strPath = "" + modelId;
			m_BuildingModel     = BuildingModel.CreateBuilding<BuildingModel>( goCenter, strPath, "Building/Model" );
            m_BuildingModel.g_Type      = type;
            m_BuildingModel.g_ModelId   = modelId;
            m_BuildingModel.m_MyTran.localPosition
                                    = Vector3.zero;
            // Saved values are restored only when the saved rotation is not identity; a new
            // building, or one facing North with rotation zero, keeps the zero position and
            // default scale.
            if (!qRota.Equals(Quaternion.identity))
            {
                m_BuildingModel.m_MyTran.localRotation = qRota;
                m_BuildingModel.m_MyTran.localPosition = vPos;
                m_BuildingModel.m_MyTran.localScale = scale;
            }
        }
    }
    void ReleaseGridModel()
    {
        if (m_GridModel != null)
            GridModel.ReleaseGrid<GridModel>(m_GridModel.m_MyObj);
    }
    void ReleaseBuildingModel()
    {
        if (m_BuildingModel != null)
            BuildingModel.ReleaseBuilding<BuildingModel>(m_BuildingModel.m_MyObj);
    }
    void ReleaseBuildingNeighbor()
    {
        if (m_XIncModel != null)
            BuildingModel.ReleaseBuilding<BuildingModel>(m_XIncModel.m_MyObj);
        if (m_ZIncModel != null)
            BuildingModel.ReleaseBuilding<BuildingModel>(m_ZIncModel.m_MyObj);
    }
    #endregion

    /// <summary>
    /// Stores the vacancy result in g_Landable, tints the grid half-transparent green or red, and
    /// shows either the confirm or the unqualified button; m_GridModel must already exist, which
    /// ChangeDir ensures.
    /// </summary>
    public override void CheckLandable(bool isInit = false)
    {
        g_Landable = IsVacant(isInit);

        //------------------------------
        Color c     = g_Landable ? new Color(0, 1, 0, 0.5f) : new Color(1, 0, 0, 0.5f);
        Util.SetObjectColor(m_GridModel.g_Renderer, "_TintColor", c);
        g_ComfirmBtn.SetActive(g_Landable);
        g_UnqualifiedBtn.SetActive(!g_Landable);
    }

    protected virtual bool IsVacant(bool isInit = false)
    {
        bool vacant;
        if (!isInit)
        {
            // The ground check receives the unrotated base width and height together with the
            // direction, and the building's own id and type.
            vacant      = g_Ground.IsVacant(tilePos,
                                 new Vector2(g_BaseData.g_Width, g_BaseData.g_Height),
                                 (int)m_Dir, g_BuildingId, GetBuildingType());
        }
        else
        {
            // During initial loading, the stored position is accepted without a ground check.
            vacant = true;
        }

        return vacant;
    }

    public override void Load(BuildingNetData data, bool isInit = false)
    {
        // CNetObject.Load is empty, so placement comes from tilePos and tileSize set before this
        // call, as CObstacle sets them.
        base.Load(data, false);
        g_Ground.Move(m_MyObj, tilePos, tileSize);

        CheckLandable(isInit);
        // Land returns at once when the building is already landed, so reloading a landed building
        // only moves and rechecks it.
        Land(true, false);
    }

    public void ChangeDir()
    {
        // Cycles through direction values 1 to 4; for example, 4 becomes 5, which wraps to 1.
        int dir = (int)m_Dir + 1;
        if (dir > 4)
        {
            dir = 1;
        }
        ChangeDir(dir);
    }

    public int GetCurDir()
    {
        return (int)m_Dir;
    }

    public override void ChangeDir(int dir)
    {
        // The early return keeps an unchanged direction from recreating the grid or touching the
        // model.
        if ((int)m_Dir == dir)
        {
            return;
        }

        m_Dir = (BuildingDir)dir;
        if (dir == (int)BuildingDir.North)//朝北方向
        {
            m_BuildingModel.m_MyTran.localRotation  = Quaternion.Euler(0f, 0f, 0f);
            // North and West swap base width and height into tileSize, while East and South keep
            // them, so a 3 by 2 building covers 2 by 3 tiles facing North.
            tileSize = new Vector2(g_BaseData.g_Height, g_BaseData.g_Width);
        }
        else if (dir == (int)BuildingDir.West)//朝西
        {
            m_BuildingModel.m_MyTran.localRotation  = Quaternion.Euler(0f, -180f, 0f);
            tileSize = new Vector2(g_BaseData.g_Height, g_BaseData.g_Width);
        }
        else if (dir == (int)BuildingDir.East)//朝东
        {
            m_BuildingModel.m_MyTran.localRotation  = Quaternion.Euler(0f, -270f, 0f);
            tileSize = new Vector2(g_BaseData.g_Width, g_BaseData.g_Height);
        }
        else //朝南，默认
        {
            m_BuildingModel.m_MyTran.localRotation  = Quaternion.Euler(0f, -90f, 0f);
            tileSize = new Vector2(g_BaseData.g_Width, g_BaseData.g_Height);
        }

        // Grid, arrows, area and collider are all sized from the new tileSize; for the grid, tile
        // counts are multiplied by the ground's unit size and truncated to int.
        CreateGridModel((int)(tileSize.x * g_Ground.UnitSize.x),
        (int)(tileSize.y * g_Ground.UnitSize.y));

        if( goArrowRoot != null )
        {
            // Arrows sit 1.5 units plus 0.7 per tile outside the centre: for tileSize (3, 2), the
            // X arrows are at plus and minus 3.6 and the Z arrows at plus and minus 2.9.
            goArrowXMinus.transform.localPosition
                = new Vector3(-(1.5f + tileSize.x * 0.7f), 0.01f, 0);
            goArrowXPlus.transform.localPosition
                = new Vector3(1.5f + tileSize.x * 0.7f, 0.01f, 0);
            goArrowZMinus.transform.localPosition
                = new Vector3(0, 0.01f, -(1.5f + tileSize.y * 0.7f));
            goArrowZPlus.transform.localPosition
                = new Vector3(0, 0.01f, 1.5f + tileSize.y * 0.7f);
        }

        goArea.transform.localScale = new Vector3(tileSize.x * g_Ground.UnitSize.x,
            1, tileSize.y * g_Ground.UnitSize.y);

		// The click collider is 2 units high and covers the footprint in world units.
		g_Box.size		= new Vector3(tileSize.x * g_Ground.UnitSize.x, 2, tileSize.y * g_Ground.UnitSize.y);
    }

    /// <summary>
    /// Landing tries to place the building; when the spot is blocked, it falls back to the last
    /// saved position and direction, and gives up if there is none or that spot is blocked too.
    /// </summary>
    public override void Land(bool landed, bool showUIInfo)
    {
        if (g_Landed == landed)
        {
            return;
        }

        if (landed && !g_Landable)
        {
            // A saved position of (-1, -1) means no earlier placement exists to fall back to.
            if ((int)tilePosOld.x == -1 && (int)tilePosOld.y == -1)
            {
                return;
            }

            tilePos    = tilePosOld;
            ChangeDir((int)m_DirOld);
            g_Ground.Move(this.gameObject, tilePos, tileSize);
            CheckLandable();

            if (!g_Landable)
            {
                return;
            }
        }

        g_Landed        = landed;
        g_Ground.OccupySet(this);

        if (!g_Landed)
        {
            // Lifting saves the current position and direction so that a later failed landing can
            // return the building there.
            tilePosOld      = tilePos;
            m_DirOld        = m_Dir;
        }
        else
        {
            if (!g_OnceLanded)
            {
                g_OnceLanded = true;
            }
        }

        CheckLandable();
        // Grid and move arrows show only while the building is lifted.
        goGrid.SetActive(g_Landed ? false : true);
        if (goArrowRoot != null)
            goArrowRoot.SetActive(g_Landed ? false : true);
        ShowUIInfo(showUIInfo, true);

        // A lifted building is raised 0.1 units, and a landed one sits at height 0.
        UpjustYByState();
    }

    public bool HasCompletedWork()//完成了升级操作，改变建筑状态为***
    {
        // Returns true only once, because UpgradeEnd clears g_UpgradeCompleted and a second call
        // then returns false.
        if (g_UpgradeCompleted)
        {
            UpgradeEnd();
            return true;
        }
        
        return false;
    }
    public void Collect()//收集时的操作
    {
        if (m_TimeUp)//发生建造时后已经有收取了
        {
            // A collect with no finished work changes nothing.
            uiInfo.groupProgress.gameObject.SetActive(false);
            m_TimeUp = false;
        }
    }
    /// <summary>
    /// 升级
    /// </summary>
    public void Upgrade()
    {
        // Calls made while work runs are ignored, so the countdown is never restarted.
        if (g_InUpgrade)
        {
            return;
        }

        m_UpgradeTimeTotal = GetUpgradeTotalTime();
        _Upgrade((int)global::BuildingState.Upgrading);
    }
    /// <summary>
    /// 拆除
    /// </summary>
    public void Remove()
    {
        if (g_InUpgrade)
        {
            return;
        }

        // Removal is timed with the upgrade duration and runs in the Clear state.
        m_UpgradeTimeTotal = GetUpgradeTotalTime();
        _Upgrade((int)global::BuildingState.Clear);
    }
    /// <summary>
    /// Subclasses supply the duration; the base value 0 makes _Upgrade finish the work at once.
    /// </summary>
    protected virtual float GetUpgradeTotalTime()
    {
        return 0;
    }
    public void Create()
    {
        // Unlike Upgrade and Remove, Create does not check g_InUpgrade, so it restarts any running
        // countdown.
        m_UpgradeTimeTotal = GetCreateTime();
        _Upgrade((int)global::BuildingState.Create);
    }
    protected virtual float GetCreateTime()
    {
        return 0;
    }
    //-----------------
    private void _Upgrade(int state)//具体执行
    {
        // Without a game object nothing happens, and the flags stay as they were.
        if (m_MyObj == null)
        {
            return;
        }
        g_UpgradeCompleted          = false;
        g_InUpgrade                 = true;

        // A zero or negative duration finishes at once through UpgradeEnd, so the state stays
        // Normal and g_InUpgrade ends false.
        if (m_UpgradeTimeTotal <= 0)
        {
            UpgradeEnd();
        }
        else
        {
            m_BuildingState             = state;//设置建筑状态
            g_UpgradeTimeLeft            = m_UpgradeTimeTotal;//设置执行时间
            uiInfo.TimeLeft.text       = CNumber.SecToString(Mathf.CeilToInt(g_UpgradeTimeLeft));
            // The bar starts empty because time left equals the total.
            uiInfo.Progress.fillAmount = (m_UpgradeTimeTotal - g_UpgradeTimeLeft) / m_UpgradeTimeTotal;
        }
    }

	public virtual void UpgradeEnd()//处理不同状态时建造结束
    {
        m_BuildingState             = (int)global::BuildingState.Normal;
        g_InUpgrade                 = false;
        g_UpgradeCompleted          = false;
        // Setting m_TimeUp lets the next Collect hide the progress group.
        m_TimeUp                    = true;
    }

    public virtual void ShowArrow(bool toShow)
    {

    }

    public virtual void ShowBox(bool toShow)
    {
        // The model's own collider is always turned off; only g_Box follows toShow.
        if (m_BuildingModel != null)
            m_BuildingModel.ShowBoxCollider(false);

        g_Box.enabled = toShow;
    }

    public virtual void RefElectricityState(bool connect)
    {

    }

    public void ShowUIInfo(bool showUI, bool checkLand = false)
    {
        if (uiInfo != null)
        {
            if (showUI)
            {
                if (checkLand && g_Landed)
                {
                    CTween.alpha(uiInfo.groupInfo.gameObject, 0.1f, 1, 0);
                    CTween.enable(uiInfo.groupInfo.gameObject, 0.1f, true);
                }
                else
                {
                    CTween.alpha(uiInfo.groupInfo.gameObject, 0.1f, 0, 1);
                    uiInfo.groupInfo.gameObject.SetActive(true);
                }
            }
            else
            {
                // When hidden, the info panel stays visible for a lifted building and is hidden
                // for a landed one.
                uiInfo.groupInfo.alpha = g_Landed ? 0 : 1;
                uiInfo.groupInfo.gameObject.SetActive(g_Landed ? false : true);
            }
        }
    }

    public void ShowEditInfo(bool show)
    {
    }
    
    public void ShowArea(bool show)
    {
        goGrid.SetActive(show);
    }

    public virtual void ReLoadStateUIInfo()//重新加载建筑状态Info，根据重写不同
    {

    }

    public virtual bool IsNeedElectricity()//根据建筑类型判断，是不是需要电来工作
    {
        if (g_BaseData == null)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < NoElectricityBuildArray.Array.Length; ++i)
            {
                if (g_BaseData.g_Type == NoElectricityBuildArray.Array[i])
                {
                    return true;
                }
            }

            return false;
        }
    }
}
