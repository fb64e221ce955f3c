/*
 * Builds a dialog's UI bindings from the names of its children and drives them by tab. ReadAttr
 * walks the children once, groups those whose names start with "m_" or "l_" by a tab key taken
 * from the name, and registers their data components. ChangeTab hides every group except "common",
 * shows the chosen tab's groups, updates the CTab buttons and calls CallService. CallService feeds
 * data from the CDataManager cache, a one-shot listener or an empty dictionary into UpdateUIData.
 * UpdateUIData refreshes the common group once per activation and the current tab's group every
 * time. The lifecycle overrides pass each call on to every registered component.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class CDialog : CUnityDialog
{
    //私有  
    private Dictionary<string, Dictionary<string, GameObject>> m_GameObjs;
    /// <summary>
    /// Maps each registered child GameObject to its one data component. If a child carried two of
    /// the scanned component types, Add would throw on the repeated key.
    /// </summary>
    private Dictionary<GameObject, CComponentBase> m_Comps;
    private List<CTab> m_Tabs;
    /// <summary>
    /// Key of the tab group on show, such as "2" or "2_1". It is also the suffix of the data key
    /// m_DlgId_tab used with CDataManager.
    /// </summary>
    protected string m_CurrentTab;
    /// <summary>
    /// While true, the next UpdateUIData also refreshes the "common" group. It is cleared after
    /// that refresh and set again by ReadAttr, SetActive(true) and DeleteAll.
    /// </summary>
    private bool m_UpdateCommon = true;
    //公共  
    public bool m_CacheResult;
    /// <summary>
    /// Chooses how CallService gets data when no cached result is used.
    /// </summary>
    public ServiceCallBack m_CallBackType;
    public CDialog()
    {

    }

    /// <summary>
    /// One-shot listener callback. The registration for tableKey is removed first, and the result
    /// is applied only if tableKey still names the current tab, so a late reply for a tab already
    /// left is dropped. Example: with m_DlgId 5 and m_CurrentTab "2_1", only "5_2_1" is accepted.
    /// </summary>
    private void UpdateData(string tableKey, Dictionary<string, object> result)
    {
        CDataManager.Instance().RemoveServiceCB(m_DlgId, tableKey);
        string currentKey = m_DlgId + "_" + m_CurrentTab;
        if(currentKey == tableKey)
        {
            UpdateUIData(result);
        }
    }

    public void UpdateUIData(Dictionary<string, object> result)
    {
        if(m_UpdateCommon)
        {
            _UpdateUIData(result, "common");
            m_UpdateCommon = false;
        }
        _UpdateUIData(result, m_CurrentTab);
    }

    /// <summary>
    /// Passes the whole result dictionary to every registered component of the tabName group.
    /// Objects with no component are skipped, and an unknown group does nothing.
    /// </summary>
    private void _UpdateUIData(Dictionary<string, object> result,string tabName)
    {
        Dictionary<string, GameObject> gameObjs;
        if(m_GameObjs.TryGetValue(tabName, out gameObjs))
        {
            CComponentBase comp;
            foreach (GameObject obj in gameObjs.Values)
            {
                if (m_Comps.TryGetValue(obj, out comp))
                {
                    comp.UpdateData(result);
                }
            }
        } 
    }

    public override void ReadAttr()
    {
        // Reset even on the early return below, so the next data fill redraws the shared group.
        m_UpdateCommon = true;
        // The hierarchy is scanned only once. DeleteAll nulls m_GameObjs, so the next call scans
        // again.
        if (m_GameObjs != null)
        {
            return;
        }
        m_AllAttr = new Dictionary<string, GameObject>();
        m_GameObjs = new Dictionary<string, Dictionary<string, GameObject>>();
        m_Comps = new Dictionary<GameObject, CComponentBase>();
        m_Tabs = new List<CTab>();
        // GetComponentsInChildren includes m_MyTran itself and, with no argument, skips inactive
        // children, so children that are inactive at this moment are never bound.
        Transform[] allchildren = m_MyTran.GetComponentsInChildren<Transform>();
        foreach (Transform child in allchildren)
        {
            // A child's name doubles as its group key. The third underscore part, plus the fourth
            // when present, picks the tab: "m_icon_2_1" goes to "2_1", "m_icon_2" to "2", and
            // "m_icon" to "common". Parts beyond the fourth are ignored.
            if (child.name.StartsWith("m_") || child.name.StartsWith("l_"))
            {
                // Bound child names must be unique, since Dictionary.Add throws on a repeated key.
                m_AllAttr.Add(child.name, child.gameObject);
                string[] strs = child.name.Split('_');
                string tabKey = string.Empty;
                if (strs.Length > 2)
                {
                    tabKey += strs[2];
                    if(strs.Length > 3)
                    {
                        tabKey += "_" + strs[3];
                    }                    
                }else
                {
                    tabKey = "common";
                }
                Dictionary<string, GameObject> gameObjs;
                if (!m_GameObjs.TryGetValue(tabKey, out gameObjs))
                {
                    gameObjs = new Dictionary<string, GameObject>();
                    m_GameObjs.Add(tabKey, gameObjs);
                }
                gameObjs.Add(child.name, child.gameObject);
                // text
                CText text = child.GetComponent<CText>();
                // Each component found is registered under its GameObject and initialised once
                // here.
                if (text != null)
                {
                    m_Comps.Add(child.gameObject, text);
                    text.InitAll();
                }
                //image
                CImage img = child.GetComponent<CImage>();
                if (img != null)
                {
                    img.SetName(child.name);
                    m_Comps.Add(child.gameObject, img);
                    img.InitAll();
                }
                //button,toggle 本身就是button
                CButton btn = child.GetComponent<CButton>();
                if (btn != null)
                {
                    btn.SetName(child.name);
                    m_Comps.Add(child.gameObject, btn);
                    btn.InitAll();
                }
                //list
                CList list = child.GetComponent<CList>();
                if (list != null)
                {
                    list.SetName(child.name);
                    m_Comps.Add(child.gameObject, list);
                    list.InitAll();
                }
                CEffectNum effectNum = child.GetComponent<CEffectNum>();
                if (effectNum != null)
                {
                    effectNum.SetName(child.name);
                    m_Comps.Add(child.gameObject, effectNum);
                    effectNum.InitAll();
                }
                CRoleModel modle = child.GetComponent<CRoleModel>();
                if (modle != null)
                {
                    modle.SetName(child.name);
                    m_Comps.Add(child.gameObject, modle);
                    modle.InitAll();
                }
                CBar bar = child.GetComponent<CBar>();
                if (bar != null)
                {
                    bar.SetName(child.name);
                    m_Comps.Add(child.gameObject, bar);
                    bar.InitAll();
                }
            }else if (child.name.StartsWith("t_"))
            {
                CTab tab = child.GetComponent<CTab>();
                if(tab != null)
                {
                    tab.InitAll();
                    m_Tabs.Add(tab);
                }
            }
        }
        m_AllAttr.Add("self", m_MyObj);
    }

    /// <summary>
    /// Takes tab indices as strings and parses the first as an int. For {"2","1"}, every non-common
    /// group is hidden, groups "2" and then "2_1" are shown, and "2_1" becomes current. A first
    /// index of 0 or below shows no tab group and sets m_CurrentTab to that number as text, such as
    /// "0". ReadAttr must run first.
    /// </summary>
    public virtual void ChangeTab(string[] tabIndexs)
    {
        string tabKey = string.Empty;
        int tab = int.Parse(tabIndexs[0]);
        tabKey = string.Empty + tab;
        // Passing "common" hides every tab group, because that is the only key skipped.
        CloseOtherTabCompent("common");
        if (tab > 0)
        {
            ShowTabCompent(tabKey);
            if (tabIndexs.Length > 1)
            {
                // Every later index extends the key: {"2","1","3"} gives "2_1_3", while ReadAttr
                // builds keys of at most two parts.
                for (int i = 1; i < tabIndexs.Length; i++)
                {
                    tabKey = string.Empty + tabKey + '_'+ tabIndexs[i];
                }
                ShowTabCompent(tabKey);
            }
            m_CurrentTab = tabKey;
        }else
        {
            m_CurrentTab = tabKey;
        }
        if (m_Tabs != null && m_Tabs.Count > 0)
        {
            foreach (CTab tt in m_Tabs)
            {
                tt.ChangeTab(m_CurrentTab);
            }
        }
        // At this point tabKey equals m_CurrentTab in both branches.
        CallService(tabKey);
    }

    /// <summary>
    /// Fills the tab from the first source that applies. That is the cached result for
    /// m_DlgId_tabkey when m_CacheResult is set; otherwise a one-shot UpdateData listener for
    /// AddListen, nothing for ExternalSetting, and in any other case an empty dictionary passed
    /// straight to UpdateUIData.
    /// </summary>
    private void CallService(string tabkey)
    {
        if (m_CacheResult && CDataManager.Instance().CheckServiceData(m_DlgId + "_" + tabkey))
        {
            UpdateUIData(CDataManager.Instance().GetCacheServiceData(m_DlgId + "_" + tabkey));
        }
        else if (m_CallBackType == ServiceCallBack.AddListen)
        {
            // The listener is keyed by m_CurrentTab, and both callers pass that same value as
            // tabkey.
            CDataManager.Instance().AddSericeCB(m_DlgId, m_CurrentTab, UpdateData);
        }else if(m_CallBackType == ServiceCallBack.ExternalSetting)
        {

        }else
        {
            UpdateUIData(new Dictionary<string, object>());
        }
    }

    //当改变Tab 要显示的被隐藏tab相对应控件组
    private void ShowTabCompent(string tabKey)
    {
         // Unlike CloseOtherTabCompent, this returns quietly when the children were never read.
         if (m_GameObjs == null)
        {
            return;
        }
        Dictionary<string, GameObject> gameObjs;
        if (m_GameObjs.TryGetValue(tabKey, out gameObjs))
        {
            CComponentBase comp;
            foreach (GameObject obj in gameObjs.Values)
            {
                obj.SetActive(true);
                if (m_Comps.TryGetValue(obj, out comp))
                {
                    comp.Reload();//初始化td图片资源
                }
            }
        }
    }

    //当改变Tab 要隐藏的被隐藏tab相对应控件组
    private void CloseOtherTabCompent(string tabKey)
    {
        // m_GameObjs is read without a null check, so ReadAttr must have run. Hidden groups keep
        // their entries, and ShowTabCompent shows them again.
        foreach (string key in m_GameObjs.Keys)
        {
            if (key.Equals(tabKey)||key.Equals("common"))
            {
                continue;
            }
            Dictionary<string, GameObject> gameObjs = m_GameObjs[key];
            CComponentBase comp;
            foreach (GameObject obj in gameObjs.Values)
            {
                if (m_Comps.TryGetValue(obj, out comp))
                {
                    comp.ReleaseAll();//已经隐藏了的任然作为key存在 为了之后需要隐藏的界面增加简单性
                }
                obj.SetActive(false);
            }
        }
    }

    public override void SetActive(bool active)
    {
        base.SetActive(active);
        // Activation reloads every component, forces the common group to refresh and asks again
        // for the current tab's data. Deactivation releases every component. Neither does this
        // extra work before ReadAttr has run.
        if (active)
        {
            if (m_Comps != null)
            {
                foreach (CComponentBase comp in m_Comps.Values)
                {
                    comp.Reload();
                }
                m_UpdateCommon = true;
                CallService(m_CurrentTab);
            }
        }
        else
        {
            if (m_Comps != null)
            {
                foreach (CComponentBase comp in m_Comps.Values)
                {
                    comp.ReleaseAll();
                }
            }
        }
    }

    public override void Reload()
    {
        base.Reload();
        if (m_Comps != null)
        {
            foreach (CComponentBase comp in m_Comps.Values)
            {
                comp.Reload();
            }
        }
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
        if (m_Comps != null)
        {
            foreach (CComponentBase comp in m_Comps.Values)
            {
                comp.ReleaseAll();
            }
        }
    }

    public override void DeleteAll()
    {
        // Listener registrations are removed first, so no later reply calls UpdateData after the
        // maps are dropped.
        CDataManager.Instance().RemoveDlgServiceCB(m_DlgId);
        if (m_Comps != null)
        {
            foreach (CComponentBase comp in m_Comps.Values)
            {
                comp.DeleteAll();
            }
            m_Comps.Clear();
        }
        if(m_GameObjs!=null)
        {
            foreach (Dictionary<string, GameObject> go in m_GameObjs.Values)
            {
                go.Clear();
            }
            m_GameObjs.Clear();
        }
        // Nulling both maps makes the next ReadAttr rebuild everything.
        m_Comps = null;
        m_GameObjs = null;
        // Cached service data outlives deletion only when m_CacheResult is set.
        if (!m_CacheResult)
        {
            CDataManager.Instance().ClearServiceData(m_DlgId.ToString());
        }
        m_UpdateCommon = true;
        base.DeleteAll();
    }

    //重写 关闭时候的处理办法 别动
    override public void CloseDlg()
    {
        base.CloseDlg();
    }

    /// <summary>
    /// Hands val to each current-tab component flagged m_WaitForSetUp, then calls RefreshData on
    /// it. The flag is cleared first, so each component receives the value once. Unflagged
    /// components are skipped, and a current tab with no group does nothing.
    /// </summary>
    public void SetContrastVal(string val)
    {
        Dictionary<string, GameObject> gameObjs;
        if (m_GameObjs.TryGetValue(m_CurrentTab, out gameObjs))
        {
            CComponentBase comp;
            foreach (GameObject obj in gameObjs.Values)
            {
                if (m_Comps.TryGetValue(obj, out comp)){
                    if (!comp.m_WaitForSetUp)
                    {
                        continue;
                    }
                    comp.m_WaitForSetUp = false;
                    comp.m_ContrastVal = val;
                    comp.RefreshData();
                    
                }   
            }
        }
    }
}
