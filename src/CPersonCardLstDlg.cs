/*
 * Shows a list of staff cards in one of three modes and turns a placed card into a rent request, a
 * Lua guild hire prompt or a selection mark. SetShow keeps one dialog in g_Instance. InitAll
 * subscribes to events, requests all staff and turns on the toggle for the sort type saved in
 * PersonCardLstData. ShowAllData fills m_ShowData from Employee according to the mode, and
 * ShowCardItem draws it onto a pool of CMainPersonItem views. The static m_PersonId, set by
 * ShowOrClose, pins one staff member to the top of the own-staff list until DeleteAll or Refresh
 * clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CPersonCardLstDlg : CUnityDialog, IEventListener
{
    public static CPersonCardLstDlg g_Instance;
    /// <summary>
    /// Values for m_Type. MyPersonLst filters the player's free staff and pins m_PersonId, and
    /// GuildLst keeps only EMPLOYEE_STATE_FREE. Any other value, HireLst included, lists
    /// Employee.GetGrade(m_Grade).
    /// </summary>
    public static int HireLst = 1;
    public static int GuildLst = 2;
    public static int MyPersonLst = 0;

    private List<EmployeData> m_ShowData = new List<EmployeData>();
    /// <summary>
    /// Only grows; entries past the current row count are hidden, not removed.
    /// </summary>
    private List<CMainPersonItem> m_PersonItemList = new List<CMainPersonItem>();
    public GameObject g_CardParent;
    public RectTransform g_CardRect;
    public Scrollbar g_Scrollbar;

    private Vector2 m_Vec = new Vector2();
    /// <summary>
    /// Static so ShowOrClose can set it before a dialog exists; -1 means nothing is pinned.
    /// </summary>
    private static int m_PersonId;
    private int m_Type = MyPersonLst;
    /// <summary>
    /// Set only by SetType; in hire mode the id and the chat text are sent with the rent request.
    /// </summary>
    private int m_PlayerId;
    private string m_Chat;
    private int m_Grade;
    public int Width = 240;
    public CToggle[] g_ToggleButtons;

    public override void InitAll()
    {
        base.InitAll();
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        NetPlayer.C2S_ShowAllEmployee();
        SetToggleAwake(true);

        int selectType = PersonCardLstData.getInstance().m_selectType;
        // m_selectType holds a sort type from 1 to 3, the values OnMessage passes to SortByType,
        // so it is shifted down by one to index the toggle array.
        g_ToggleButtons[selectType - 1].g_Toggle.isOn = true;
    }

    public override void DeleteAll()
    {
        SetToggleAwake(false);

        m_Type = MyPersonLst;

        m_PlayerId = 0;
        m_Chat = String.Empty;

        m_PersonId = -1;

        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
        // Drops a scrollbar reset that ShowCardItem may still have queued, so it cannot fire after
        // the dialog closes.
        CTimer.g_Instance.RemoveLateUpdateFun((int)CTimer.LateUpdateFuncType.CORRECT_SCROLL_BAR_POSE);
        base.DeleteAll();
        g_Instance = null;
    }

    void SetToggleAwake(bool awake)
    {
        for (int btnIndex=0; btnIndex < g_ToggleButtons.Length; ++btnIndex)
        {
            CToggle toggle = g_ToggleButtons[btnIndex];
            if (awake)
            {
                toggle.SetAwake();
            }
            else
            {
                toggle.Release();
            }
        }
    }

    public void SetType(int type, int playerId, string chat, int grade)
    {
        m_Type = type;
        m_PlayerId = playerId;
        m_Chat = chat;
        m_Grade = grade;
        ShowAllData();
    }

    /// <summary>
    /// Keeps the last player, chat and grade, so switching to the grade list reuses m_Grade.
    /// </summary>
    public void SetLstType(int type)
    {
        m_Type = type;
        ShowAllData();
    }

    void ShowAllData()
    {
        if (m_Type == MyPersonLst)
        {
            m_ShowData = Employee.Instance().GetEmplpyeAllData();
            m_ShowData = m_ShowData.FindAll(FindState);
            // The pinned staff member is put at index 0 even if its state failed the filter; when
            // it passed, it is moved there, so it appears once.
            EmployeData data = Employee.Instance().FindDataByID(m_PersonId);
            if(data != null)
            {
                m_ShowData.Remove(data);
                m_ShowData.Insert(0, data);
            }
        }
        else if(m_Type == GuildLst)
        {
            m_ShowData = Employee.Instance().GetEmplpyeAllData();
            m_ShowData = m_ShowData.FindAll(FindGuildState);
        }
        else
        {
            m_ShowData = Employee.Instance().GetGrade(m_Grade);
        }
        ShowCardItem();
    }

    /// <summary>
    /// Ranks the entry whose nId equals m_PersonId first and leaves every other pair equal; e.g.
    /// ids 5 and 9 with 9 pinned returns 1.
    /// </summary>
    public int Compare(EmployeData data1, EmployeData data2)
    {
        if(data1.nId == m_PersonId && data2.nId != m_PersonId)
        {
            return -1;
        }
        else if(data2.nId == m_PersonId && data1.nId != m_PersonId)
        {
            return 1;
        }
        return 0;
    }

    bool FindState(EmployeData data)
    {
        if(data.nState == EmployeData.EMPLOYEE_STATE_FREE || data.nState == EmployeData.EMPLOYEE_STATE_GUILD_FREE)
        {
            return true;
        }
        return false;
    }

    bool FindGuildState(EmployeData data)
    {
        if (data.nState == EmployeData.EMPLOYEE_STATE_FREE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Row i reuses pooled item i or creates a new one. E.g. with 7 pooled items, 4 rows update
    /// items 0 to 3 and hide items 4 to 6, while 9 rows update all 7 and create 2 more.
    /// </summary>
    public void ShowCardItem()
    {
        int count = m_ShowData.Count;

        for (int i = 0; i < count; i++)
        {
            EmployeData data = m_ShowData[i];
            CMainPersonItem item = null;
            if (m_PersonItemList.Count <= i)
            {
                item = CMainPersonItem.CreateItem(data, g_CardParent);
                if (item != null)
                {
                    m_PersonItemList.Add(item);
                }
            }
            else
            {
                item = m_PersonItemList[i];
                item.SetActive(true);
                if (item != null)
                {
                    item.UpdateAttr(data);
                }
            }
        }

        for (int i = count; i < m_PersonItemList.Count; i++)
        {
            CMainPersonItem item = m_PersonItemList[i];
            item.SetActive(false);
        }

        // Queued on the CORRECT_SCROLL_BAR_POSE late-update slot, which DeleteAll removes; 0.2f, 0
        // and null go to the timer as they stand.
        CTimer.g_Instance.AddLateUpdateFun((int)CTimer.LateUpdateFuncType.CORRECT_SCROLL_BAR_POSE, 0.2f, 0, null, completeFun);
    }

    void completeFun(object[] args)
    {
        g_Scrollbar.value = 1f;
    }

    /// <summary>
    /// Saving the type first lets the next InitAll turn on the same toggle.
    /// </summary>
    public void SortByType(int type)
    {
        PersonCardLstData.getInstance().m_selectType = type;
        Employee.Instance().SortByType(type);
        ShowAllData();
    }

    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 0:
                SetShow(false);
                break;
            case 1:
            case 2:
            case 3:
                SortByType(msgid);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only Dialog events matter. ShowItemList re-sorts with the saved type, and PlaceCard carries
    /// the placed EmployeData in objects[0] and acts according to the mode.
    /// </summary>
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog)
        {
            return;
        }
        if(state == GEventTypeState.ShowItemList)
        {
            SortByType(PersonCardLstData.getInstance().m_selectType);
        }
        else if(state == GEventTypeState.PlaceCard)
        {
            EmployeData data = (EmployeData)objects[0];
            if (data == null)
            {
                return;
            }
            if (m_Type == HireLst)
            {
                // In hire and guild modes, staff whose nState is anything other than 0 are
                // ignored.
                if (data.nState == 0)
                {
                    NetPlayer.C2S_RentEmployeeRes(m_PlayerId, data.nId, m_Chat);
                    SetShow(false);
                }
            }
            else if (m_Type == GuildLst)
            {
                if (data.nState == 0)
                {
                    LuaEnv luaEnv = CGame.Instance().luaenv;
                    // The guild hire prompt is a Lua global; if it is not defined, showGuildHireDlg
                    // is null and Call throws.
                    LuaFunction showGuildHireDlg = luaEnv.Global.Get<LuaFunction>("showGuildHireDlg");
                    showGuildHireDlg.Call(data);
                }
            }
            else
            {
                SetSelData(data);
            }
        }
    }

    void SetSelData(EmployeData data)
    {
        CMainPersonItem item = null;
        for (int i = 0; i < m_PersonItemList.Count; i++)
        {
            item = m_PersonItemList[i];
            item.SetSelData(data);
        }
    }

    /// <summary>
    /// Hiding does not clear g_Instance here; DeleteAll does. The CCommandDlg buttons are set to
    /// the opposite of show even when no dialog was open.
    /// </summary>
    public static void SetShow(bool show)
    {
        if (show)
        {
            if (g_Instance == null)
            {
                g_Instance = CDialogBase.CreateDialog<CPersonCardLstDlg>(CGame._instance.m_BottomUI, "Personnel/PersonCardLstDlg");
                DialogManager._instance.AddDlg(g_Instance);
            }
        }
        else
        {
            if (g_Instance != null)
            {
                DialogManager._instance.DelDlg(g_Instance);
            }
        }

        CCommandDlg.ShowOrHideBtn(!show);
    }

    /// <summary>
    /// The pin is stored before toggling, so InitAll and the first rebuild already see it.
    /// </summary>
    public static void ShowOrClose(int personId)
    {
        m_PersonId = personId;
        bool show = g_Instance == null;
        SetShow(show);
    }

    void DelPerson()
    {
        m_PersonId = -1;
        ShowAllData();
    }

    public static void Refresh()
    {
        if(g_Instance != null)
        {
            g_Instance.DelPerson();
        }
    }
}
