/*
 * Adds static base data and timed-work totals to a building. Init loads g_BaseData from TBDatabase
 * by tid, and most getters read it, falling back to false or 0 when it is missing. State changes
 * on a network record reach ChangeState through AddCB and then _CheckState, which subclasses fill
 * in.
 */
using UnityEngine;
using System.Xml;

public class CNetObject : CBuildingBase//所有正常建筑的基类
{
    [HideInInspector]
    public BuildingBaseData g_BaseData;
    /// <summary>
    /// Duration of the current build, upgrade or removal in seconds; CBuilding divides by it to
    /// fill the progress bar.
    /// </summary>
    protected float m_UpgradeTimeTotal;
    public override void Init(int id)
    {
        base.Init(id);
        InitBaseData(id);
    }
    public virtual void InitBaseData(int id)
    {
        g_BaseData = TBDatabase.GetBuildingData(id);
    }
    public override void DeleteAll()
    {
        ClearCB();

        m_UpgradeTimeTotal = 0f;

        g_BuildingId = 0;
        g_BaseData = null;

        base.DeleteAll();
    }
    public virtual void Load(BuildingNetData data, bool isInit = false)//根据network加载建筑的数据
    {
    }
    public virtual void ChangeDir(int dir)
    {
        
    }
    //-----------------
    protected virtual void AddCB(BuildingNetData data)// 载入时，为建筑物的status变化，为回调函数赋值
    {
        // Registers ChangeState on the record's state value so that each change passes the new
        // state to _CheckState.
        data.g_State.AddLateCB(ChangeState);
    }
    protected virtual void ChangeState(int oldState, int newState)//从旧到新 建筑的状态变换
    {
        _CheckState(newState);
    }
    protected virtual void _CheckState(int state)
    {

    }
    protected virtual void ClearCB()
    {

    }

    public virtual int GetFinishGemCount()
    {
        return 0;
    }

    public virtual int GetBuildCostType()
    {
        return 0;
    }

    public virtual long GetUpgradeGold()
    {
        return 0;
    }

    public virtual long GetSellPrice()
    {
        return 0;
    }

    public virtual int GetUpgradeType()
    {
        return -1;
    }

    public virtual int NextLvBuildingID()
    {
        return -1;
    }
    //-----------------
    public virtual int GetLv()
    {
        // Reads the level from static base data, whereas CBuilding.GetLevel reads the live network
        // level.
        if (g_BaseData != null)
        {
            return g_BaseData.g_Level;

        }
        return 0;
    }
    
    public virtual bool Dragable()//初始化的时候判断是否可以移动建筑物
    {
        if (g_BaseData != null)
        {
            return g_BaseData.g_Move;
        }

        return false;
    }

    public bool Removable()//初始化的时候判断是否可以移动建筑物
    {
        if (g_BaseData != null)
        {
            return g_BaseData.g_Remove;
        }

        return false;
    }

    public virtual bool IsRemoving()
    {
        return false;
    }

    public virtual bool ChangeDirEnable()
    {
        return false;
    }

    public override int GetBuildingType()
    {
        // g_BaseData is read without a null check, so InitBaseData must have run first.
        return g_BaseData.g_Type;
    }

    public virtual void ResetPos()
    {
        // Reloads position and state from the town's network record; with no record, the building
        // stays where it is.
        BuildingNetData data = CTown.instance.GetBuildingData(g_BuildingId);
        if (data != null)
        {
            Load(data);
        }
    }

    public void Save(XmlDocument d)
    {
    }
    public virtual void Load(XmlElement e)
    {
    }
}
