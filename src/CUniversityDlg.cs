/*
 * Drives a screen where the player picks three employee cards of one level into lock slots and
 * asks the server to merge them. Placing a card sets the static level filter. It then empties any
 * slot holding a different level and queues it as free, and fills the lowest free slot or else the
 * next slot in sequence. After that it rebuilds the scroll list from Employee data, leaving out
 * locked ids. The filter m_Level, the slot list and the pooled list items are shared by every
 * refresh path. InitAll must run before any placement or clear, because several methods index
 * slots 0 to 2 directly.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using XLua;
using System;
using UnityEngine;

[LuaCallCSharp(GenFlag.No)]
public class CUniversityDlg : CUnityDialog,IEventListener
{
    /// <summary>
    /// Set in InitAll and cleared in DeleteAll, so Instance() returns null whenever the dialog is
    /// not initialised.
    /// </summary>
    private static CUniversityDlg m_Instance = null;

    /// <summary>
    /// Cards currently listed; each filter method rebuilds it and ShowCardItem reads it.
    /// </summary>
    private List<EmployeData> m_ShowData = new List<EmployeData>();
    /// <summary>
    /// Pool of list items reused across refreshes; items past the current card count are hidden,
    /// not destroyed.
    /// </summary>
    private List<CMainPersonItem> m_PersonItemList = new List<CMainPersonItem>();
    private List<CLockPersonItem> m_LockPersonList = new List<CLockPersonItem>();
    public GameObject LockCardParent;
    public GameObject CardParent;
    public RectTransform CardRect;
    public GameObject MergeParent;
    public GameObject MergeScoll;
    public GameObject ScrollView;
    private CPersonItem m_MergeCardItem;
    /// <summary>
    /// Index of the last slot filled in sequence; -1 means none. PlaceCard caps it at 2, so once
    /// three cards are placed, each further new card overwrites slot 2.
    /// </summary>
    private int nLockCardindex = -1;
    /// <summary>
    /// Ascending indexes of slots emptied by FindLockData; LockOrderPlace refills the smallest
    /// first.
    /// </summary>
    private List<int> m_orderList = new List<int>();
    private Vector3 VecZero = new Vector3(0,0,0);
    private Vector2 vec;
    public int Width;

    public CUniversityDlg()
    {
    
    }

    public static CUniversityDlg Instance()
    {
        return m_Instance;
    }

    /// <summary>
    /// Empties all three slots with zero attributes and forgets the free-slot queue; the card list
    /// is not refreshed here.
    /// </summary>
    public void ClearLockCard()
    {
        nLockCardindex = -1;
        for (int i = 0; i < 3; i++)
        {
            CLockPersonItem slot = m_LockPersonList[i];
            slot.LockItem.SetActive(true);
            slot.PersonItem.SetActive(false);
            slot.UpdateAttr(0,0,0,0,0);
        }
        m_orderList.Clear();
    }

    public bool FindLockData(EmployeData data)
    {
        int count = m_LockPersonList.Count;
        for (int k = 0; k < count; k++)
        {
            CLockPersonItem slot = m_LockPersonList[k];
            if (slot == null)
                continue;
            // A nonzero slot level that differs from the new card's level would mix levels, so
            // that slot is emptied and queued as free. Example: slots hold levels 2, 2, 0 and a
            // level 3 card arrives, so slots 0 and 1 are emptied and m_orderList becomes [0, 1].
            if ((slot.GetLevel() != data.nLevel) && (slot.GetLevel() != 0))
            {
                slot.PersonItem.SetActive(false);
                slot.LockItem.SetActive(true);
                slot.UpdateAttr();
                LockCardPlace(k);
            }
            // Returning true stops PlaceCard, so a card already in a slot is not placed twice.
            if (slot.GetId() == data.nId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Filter for List.FindAll that keeps only cards whose id is in none of the three slots; at
    /// least three slots must exist.
    /// </summary>
    public bool FindNotLockData(EmployeData data)
    {
        if ((m_LockPersonList[0].GetId() != data.nId) && (m_LockPersonList[1].GetId() != data.nId) && (m_LockPersonList[2].GetId() != data.nId))
        {
            return true;
        }
        return false;
    }

    public void LockCardPlace(int order)
    {
        // Ignores indexes outside 0 to 2 and duplicates; sorting keeps the lowest free index at
        // the front. The list is rebuilt even when nothing was added.
        if (order >= 0 && order <3 && (!m_orderList.Contains(order)))
        {
            m_orderList.Add(order);
            m_orderList.Sort();
        }
        ShowCardLockChange();
    }

    /// <summary>
    /// Puts the card in the lowest freed slot and removes that index from the queue. Returns false
    /// when no slot was freed, so PlaceCard falls back to sequential order.
    /// </summary>
    public bool LockOrderPlace(EmployeData data)
    {
        if (m_orderList.Count > 0)
        {
            int order = m_orderList[0];
            CLockPersonItem slot = m_LockPersonList[order];
            if (slot!= null)
            {
                slot.LockItem.SetActive(false);
                slot.PersonItem.SetActive(true);
                slot.UpdateAttr(data.nId,data.nLevel,data.nTech,data.nAdmini,data.nBusiness);
            }
            m_orderList.Remove(order);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lists idle cards of the current filter level that are not locked.
    /// </summary>
    public void HideSelectCard()
    {
        m_ShowData = Employee.Instance().GetEmplpyeAllData().FindAll(FindLevel);
        m_ShowData = m_ShowData.FindAll(FindNotLockData);
    }

    public void PlaceCard(EmployeData data)
    {
        if (data == null)
            return;
        // The placed card's level becomes the filter, so afterwards the list shows only cards of
        // that level.
        m_Level = data.nLevel;
        if (FindLockData(data))
            return;
        if (LockOrderPlace(data))
        {
            ShowCardLockChange();
            return;
        }

        nLockCardindex++;
        if (nLockCardindex > 2)
            nLockCardindex = 2;

        CLockPersonItem slot = m_LockPersonList[nLockCardindex];
        if (slot != null)
        {
            slot.LockItem.SetActive(false);
            slot.PersonItem.SetActive(true);
            slot.UpdateAttr(data.nId, data.nLevel, data.nTech, data.nAdmini, data.nBusiness);
        }       
        ShowCardLockChange();
    }

    public void ShowCardLockChange()
    {
        HideSelectCard();
        ShowCardItem();
    }

    public void ShowCardItem()
    {
        ScrollView.SetActive(false);
        int showCount = m_ShowData.Count;

        for (int i = 0; i < showCount; i++)
        {
            EmployeData data = m_ShowData[i];
            CMainPersonItem info = null;
            // The pool grows only when there are more cards than pooled items; otherwise item i is
            // reused with the new data.
            if (m_PersonItemList.Count <= i)
            {
                info = CMainPersonItem.CreateItem(data, CardParent);
                if (info != null)
                {
                    m_PersonItemList.Add(info);
                }
            }
            else
            {
                info = m_PersonItemList[i];
                info.SetActive(true);
                if (info != null)
                {
                    info.UpdateAttr(data);
                }
            }
        }

        // Hides pooled items left over from an earlier, longer list.
        for (int i = showCount; i < m_PersonItemList.Count; i++)
        {
            CMainPersonItem info = m_PersonItemList[i];
            info.SetActive(false);
        }
        vec.x = CardRect.sizeDelta.x;
        vec.y = CardRect.sizeDelta.y;
        // Content width is one card width per card, e.g. 5 cards with Width 200 give 1000. With no
        // cards the previous width is kept, and the position is reset to the origin.
        if (m_ShowData.Count > 0)
            vec.x = Width * m_ShowData.Count;
        CardRect.sizeDelta = vec;
        CardRect.localPosition = VecZero;
        ScrollView.SetActive(true);
    }

    /// <summary>
    /// Static level filter in which 0 matches every level; all list-building methods share it
    /// through FindLevel.
    /// </summary>
    private static int m_Level;
    private bool FindLevel(EmployeData data)
    {
        // Passes cards at the filter level, or at any level when the filter is 0, but only when
        // nState is 0.
        if ((data.nLevel == m_Level) || (m_Level == 0))
        {
            if (data.nState == 0)
            {
                return true;
            }
        }
        return false;
    }

    public void FindListData()
    {
        m_ShowData = Employee.Instance().GetEmplpyeAllData().FindAll(FindLevel);
    }

    /// <summary>
    /// Sets the filter to the level of the first occupied slot, or to 0 when every slot is empty.
    /// </summary>
    public void FiliterLevel()
    {
        for (int i = 0; i < m_LockPersonList.Count; i++)
        {
            if (m_LockPersonList[i] != null && m_LockPersonList[i].GetId()!= 0)
            {
                m_Level = m_LockPersonList[i].GetLevel();
                return;
            }
                
        }
        m_Level = 0;
        return;
    }

    public void ShowAllData()
    {
        ShowLevelCards();
    }

    /// <summary>
    /// Registers the event listener and builds the slots; DeleteAll clears the instance and removes
    /// the listener.
    /// </summary>
    public override void InitAll()
    {
        base.InitAll();
        m_Instance = this;
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        InitLockCard();
    }

    public void InitLockCard()
    {
        // The merge result card and the three slots are each created once; the Count check keeps
        // later calls from adding more slots.
        if (m_MergeCardItem == null)
        {
            m_MergeCardItem = CPersonItem.CreateItem(0, 0, 0, 0, 0, 0, MergeParent);
        }
        if (m_LockPersonList.Count > 0)
            return;
        for (int i = 0; i < 3; i++)
        {
            CLockPersonItem slot = CLockPersonItem.CreateItem(0, 0, 0, 0, 0, i, LockCardParent);
            if (slot != null)
                m_LockPersonList.Add(slot);
        }

    }

    public override void Reload()
    {
        base.Reload();
        InitLockCard();
        // Requests the employee list from the server once the slots exist.
        NetPlayer.C2S_ShowAllEmployee();
    }

    /// <summary>
    /// Walks levels 4 down to 1 and stops at the highest level that has idle cards. If no level has
    /// any, the loop ends showing an empty level 1 list with m_Level left at 1.
    /// </summary>
    public void ShowLevelCards()
    {
        for (int i = 4; i >= 1; i--)
        {
            m_Level = i;
            m_ShowData = Employee.Instance().GetEmplpyeAllData().FindAll(FindLevel);
            ShowCardItem();            
            if (m_ShowData.Count > 0)
                return;
        }
     
    }

    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog)
            return;
        if (state == GEventTypeState.ShowItemList)
        {
            ShowLevelCards();
        }
        // The merge view is closed before placing; if it was open, this also relists cards through
        // ShowAllData.
        if (state == GEventTypeState.PlaceCard)
        {
            HideMergeScroll();
            EmployeData data = (EmployeData)objects[0];
            PlaceCard(data);
        }
        // objects[0] carries the message box type and objects[1] the text, and only merge boxes
        // are handled. Confirming sends the merge with state 1, while button 4 sends state 0.
        if (state == GEventTypeState.ShowMessBox && (int)objects[0] == (int)GEventMessageBoxType.MergeCard)
        {
            CMessageBox.Instance().ShowMessageBox((string)objects[1], (int)GEventMessageBoxType.MergeCard);
        }
        if (state == GEventTypeState.MessageBoxOK && (int)objects[0] == (int)GEventMessageBoxType.MergeCard)
        {

            SendAdvance(1);
        }
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
        for (int i = 0; i < m_LockPersonList.Count; i++)
		{
            if (m_LockPersonList[i] != null)
            {
                m_LockPersonList[i].ReleaseAll();
            }
		}
        for (int i = 0; i < m_PersonItemList.Count; i++)
        {
            if (m_PersonItemList[i] != null)
            {
                m_PersonItemList[i].ReleaseAll();
            }
        }
    }

    /// <summary>
    /// Takes the merge result. The locked employees are removed from local data first, because the
    /// ClearLockCard call afterwards zeroes the slot ids that RemoveMergeCard reads.
    /// </summary>
    public void ShowMergeCard(EmployeData data)
    {
        RemoveMergeCard();
        MergeScoll.SetActive(true);
        if (m_MergeCardItem != null)
        {
            m_MergeCardItem.UpdateAttr(data.nId, data.nLevel, data.nTech, data.nAdmini, data.nBusiness, 0);
        }
        ClearLockCard();
    }

    /// <summary>
    /// Empty slots are looked up too, and only ids found in Employee data are removed.
    /// </summary>
    public void RemoveMergeCard()
    {
        for (int i = 0; i < m_LockPersonList.Count; i++)
        {
            int id = m_LockPersonList[i].GetId();
            EmployeData data = Employee.Instance().FindDataByID(id);
            if (data != null)
            {
                Employee.Instance().RemoveEmployData(data);
            }
        }
    }

    /// <summary>
    /// Acts only while the merge view is open; closing it relists the highest level that has idle
    /// cards.
    /// </summary>
    public void HideMergeScroll()
    {
        if (MergeScoll.activeSelf)
        {
            MergeScoll.SetActive(false);
            ShowAllData();
        }
    }
    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 0://移除高星级显示
                HideMergeScroll();
                break;
            case 1://返回按钮
                SetShow(false);
                HideMergeScroll();
                CPersonCenterDlg.SetShow(true);
                break;
            case 2://人员
                SetShow(false);
                HideMergeScroll();
                CPersonListDlg.SetShow(true);
                break;
            case 3://关闭按钮
                ClearLockCard();
                HideMergeScroll();
                SetShow(false);
                break;
            case 4://1级进阶
                SendAdvance(0);
                break;
            case 5://普通
                ClearLockCard();
                ShowAllData();
                break;
            case 6://职员
            case 7://工程师
            case 8://专家
            case 9://高管
                HideMergeScroll();
                SortByType(msgid);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Message ids 6 to 9 map to levels 1 to 4, e.g. 8 gives level 3. This list is filtered by
    /// level only and does not leave out locked cards.
    /// </summary>
    public void SortByType(int type)
    {
        m_Level = type -5;
        m_ShowData = Employee.Instance().GetEmplpyeAllData().FindAll(FindLevel);
        ShowCardItem();
    }
    /// <summary>
    /// Counts slots whose id is nonzero.
    /// </summary>
    public int GetLockCount()
    {
        int count = 0;
        for (int i = 0; i < m_LockPersonList.Count; i++)
        {
            if (m_LockPersonList[i] != null && m_LockPersonList[i].GetId() != 0)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Sends nothing until all three slots are filled; the ids are sent in slot order.
    /// </summary>
    public void SendAdvance(int state = 0)
    {
        if (GetLockCount() < 3)
            return;
        NetPlayer.C2S_Merge(state, m_LockPersonList[0].GetId(), m_LockPersonList[1].GetId(), m_LockPersonList[2].GetId());
    }
    /// <summary>
    /// Visibility is set through the Lua global function showUniversityDlg.
    /// </summary>
    public static void SetShow(bool show)
    {
        CGame.Instance().luaenv.Global.Get<LuaFunction>("showUniversityDlg").Call(show);
    }
}
