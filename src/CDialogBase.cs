/*
 * Base class for UI dialogs driven from Lua. Static helpers create or release dialog objects
 * through CGObjManager, using the game root when no parent is given. InitAll indexes the prefab's
 * named children into m_AllAttr. The virtual attribute methods take an attribute name plus a class
 * or style string, and here they do nothing or return defaults; subclasses such as CUnityDialog
 * give them behaviour on top of m_AllAttr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

//界面父类
[LuaCallCSharp(GenFlag.No)]
public class CDialogBase : CObjectBase
{
    /// <summary>
    /// Maps the names of children beginning with "m_", plus the key "self" for the root object, to
    /// their GameObjects.
    /// </summary>
    public Dictionary<string, GameObject> m_AllAttr;

    //---Lua使用
    public enum EM_EVENTTYPE
    {
        Evt_2DFirst = 0,
        Evt_3DFirst = 1,
    }
    //Lua调用---key
    public EM_EVENTTYPE m_EvtType;
    //Lua调用---唯一ID
    public int m_DlgId;

    /// <summary>
    /// Stays -1 until a value is assigned through DLG_IDX.
    /// </summary>
    private int _DLG_IDX = -1;
    public int DLG_IDX
    {
        get
        {
            return _DLG_IDX;
        }

        set
        {
            _DLG_IDX = value;
        }
    }
    /// <summary>
    /// These three stay -1 until other code assigns them.
    /// </summary>
    public int m_Layer = -1;
    public int m_DelOther = -1;
    public int m_HideOther = -1;
    private int m_ParentType = -1;//层级 1父级 2/3二级目录

    private string m_Url;//prefab路径

    #region static
    /// <summary>
    /// 创建界面
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static T CreateDialog<T>(GameObject parent, string fileName) where T : CDialogBase
    {
        if (null == parent)
        {
            // A null parent falls back to the game root; CreateLuaDialog uses the same rule.
            parent = CResources.Instance().GameRoot;
        }
        T tLogic = CGObjManager<T>.CreateDialog(parent, fileName, "Dialog");
        return tLogic;
    }
    public static CDialogBase CreateLuaDialog(GameObject parent, string prefabName)
    {
        if (null == parent)
        {
            parent = CResources.Instance().GameRoot;
        }
        CDialogBase tLogic = CGObjManager<CDialogBase>.CreateLuaDialog(parent, prefabName, "Dialog");
        return tLogic;
    }

    /// <summary>
    /// 释放界面
    /// </summary>
    /// <param name="obj"></param>
    public static void ReleaseLuaDialog(GameObject obj)
    {
        CGObjManager<CDialogBase>.Release(obj);
    }

    public static void ReleaseDialog<T>(GameObject obj) where T : CDialogBase
    {
        CGObjManager<T>.Release(obj);
    }

    #endregion
    /// <summary>
    /// 外部主动释放自己
    /// </summary>
    public virtual void CloseDlg()
    {
        // Releases through the CDialogBase pool type, whatever the runtime subclass is.
        ReleaseDialog<CDialogBase>(m_MyObj);
    }

    public override void InitAll()
    {
        base.InitAll();
        // ReadAttr reads m_MyTran and m_MyObj, so it runs after base.InitAll.
        ReadAttr();
    }

    public virtual void ReadAttr()
    {
        // Built only once; DeleteAll clears but does not null the dictionary, so a later call
        // finds it non-null and leaves it empty.
        if (null != m_AllAttr)
        {
            return;
        }
        m_AllAttr = new Dictionary<string, GameObject>();

        // Without the includeInactive argument Unity skips inactive children, and the result
        // includes this root Transform itself.
        Transform[] tAllChild = m_MyTran.GetComponentsInChildren<Transform>();
        foreach (Transform tTran in tAllChild)
        {
            if (tTran.name.StartsWith("m_"))
            {
                // Add throws on a repeated name, so two active children with the same name, e.g.
                // m_Title, stop the indexing.
                m_AllAttr.Add(tTran.name, tTran.gameObject);
            }
        }

        // "self" cannot collide with the indexed names, since those all begin with "m_".
        m_AllAttr.Add("self", m_MyObj);
    }

    //绑定数据到界面控件上
    public virtual void SetAttrVal(string attrname, string classname, object val)
    {

    }

    public virtual void AddToAttr(string attrname, string classname, CObjectBase target, object val)
    {

    }

    public override void DeleteAll()
    {
        if (null != m_AllAttr)
        {
            m_AllAttr.Clear();
        }
        base.DeleteAll();
    }


    public virtual void SetActive(bool active)
    {
        m_MyObj.SetActive(active);
    }

    public virtual void DelToAttr(string attrname, string classname, CObjectBase luaobj)
    {

    }

    public virtual void ExecutiveStep(string stepname, object val)
    {

    }

    public virtual Vector3 GetAttrPos(string attrname, string posstyle)
    {
        // These base results, a zero vector, a new object or null, are what callers get when a
        // subclass does not handle the request.
        return Vector3.zero;
    }

    public virtual Vector2 GetAttrSize(string attrname, string classname)
    {
        return Vector2.zero;
    }

    public virtual object GetAttrVal(string attrname, string classname)
    {
        return new object();
    }

    public virtual void GoToPos(string posname, Transform root = null)
    {

    }



    public virtual void SetAttrEnable(string attrname, string classname, bool val)
    {

    }

    public virtual void SetAttrPos(string attrname, string posstyle, float x, float y, float z)
    {

    }


    public virtual void SetAttrShow(string attrname, bool val)
    {
    }

    public virtual void SetAttrSize(string attrname, string classname, float x, float y)
    {
    }

    public virtual void RefrashData()
    {

    }

    public virtual GameObject GetGameObj(string attrname)
    {
        return null;
    }

    public virtual CImageAsset GetImageAsset(string objName)
    {
        return null;
    }
}
