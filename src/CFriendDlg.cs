/*
 * Friends window with three tabs: search, friend list and friend applications, plus a chat panel.
 * m_Instance is set only while the window exists, and m_TabIdx (-1 when none) gates which server
 * responses reach which child panel. The static setters are called with network results and
 * silently drop data for a closed window or an inactive tab. The window also receives hint-bit
 * changes from the player's g_Hint value and dialog events from CEventMessageManager, which drive
 * the red points and the list and chat refreshes. Both subscriptions are added in InitAll and
 * removed in DeleteAll.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CFriendDlg:CUnityDialog,IEventListener
{
    /// <summary>
    /// Set only by SetShow and cleared in DeleteAll, so every static entry point can use a null
    /// check to tell whether the window is open.
    /// </summary>
    private static CFriendDlg m_Instance;
    public GameObject g_SearchObj;
    public GameObject g_FriendObj;
    public GameObject g_ApplyObj;
    public GameObject g_ChatObj;

    public GameObject g_ApplyRedPoint;
    public GameObject g_ChatRedPoint;
    public CSearchFriend g_SearchFriend;
    public CFriendList g_FriendLst;
    public CChatDlg g_ChatDlg;
    public List<FriendData> friendDatas;
    public CImageAsset friends;
    public CImageAsset search;
    public CImageAsset apply;
    /// <summary>
    /// 0 = search, 1 = friends, 2 = applications, -1 = none selected. SelTab compares against it to
    /// skip re-selecting the current tab.
    /// </summary>
    private int m_TabIdx = -1;

    /// <summary>
    /// With the window open the message goes to the chat panel. Otherwise it is recorded in
    /// CFriendChatTag, but only when the sender id differs from the local player's id.
    /// </summary>
    public static void NewFriendChat(ChatData data)
    {
        if (m_Instance != null)
        {
            m_Instance.g_ChatDlg.NewFriendChat(data);
        }
        else if (CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null &&
            CWorld.g_instance.g_MyPlayerData.g_PlayerID != data.g_Id)
        {
            CFriendChatTag.Instance().NewChat(data.g_Id);
        }
    }
    public static void FriendChatinfo(List<ChatData> datalst)
    {
        if (m_Instance != null)
        {
            m_Instance.g_ChatDlg.FriendChatinfo(datalst);
        }
        
    }

    /// <summary>
    /// Search results are applied only while the search tab (0) is showing.
    /// </summary>
    public static void SetSearchData(ApplyFriendData data)
    {
        if (m_Instance != null && m_Instance.m_TabIdx == 0)
        {
            m_Instance.g_SearchFriend.SetFindFriendData(data);
        }
    }

    /// <summary>
    /// A refreshed application list always restarts at page 0 with a forced rebuild.
    /// </summary>
    public static void SetApplyDatas(List<ApplyFriendData> data)
    {
        if (m_Instance != null && m_Instance.m_TabIdx == 2)
        {
            m_Instance.g_FriendLst.SetApplyLst(0, data, true);
        }
    }

    /// <summary>
    /// Only applies while the friends tab is active. The list is kept in friendDatas, so
    /// RefreshChatHint can total unread messages.
    /// </summary>
    public static void SetFriendDatas(int curPage, int count,List<FriendData> data)
    {
        if (m_Instance != null && m_Instance.m_TabIdx == 1)
        {
            m_Instance.friendDatas = data;
            m_Instance.g_FriendLst.SetFriendLst(curPage, count, data);
            // When no chat is open yet, the first friend in the received list becomes the chat
            // target and is highlighted. The chat hint is then re-evaluated.
            if (!m_Instance.g_ChatDlg.g_HasChat && data.Count > 0)
            {
                m_Instance.g_ChatDlg.InitAll(data[0]);
                m_Instance.g_FriendLst.SelectFirst();
                m_Instance.RefreshChatHint();
            }
        }
    }

    /// <summary>
    /// Returns true exactly when the window is closed.
    /// </summary>
    public static bool CheckShowRedPoint()
    {
        if (m_Instance == null)
        {
            return true;
        }
        return false;
    }

    public override void InitAll()
    {
        base.InitAll();

        this.Init();
        search.UpdateImage("di");
        friends.UpdateImage("qipao_2");
        apply.UpdateImage("di");
        // Both subscriptions made here are undone at the start of DeleteAll.
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        CWorld.g_instance.g_MyPlayerData.g_Hint.AddLateCB(ChangeHint);
    }
    public override void DeleteAll()
    {
        // The world or player data may already be gone during teardown. Without this guard the
        // hint callback removal would dereference null.
        if (CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null)
        {
            CWorld.g_instance.g_MyPlayerData.g_Hint.RemoveLateCB(ChangeHint);
        }
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);

        // Resetting to -1 makes the next SelTab(1) in Init run fully instead of returning early.
        m_TabIdx = -1;
        g_ApplyRedPoint.SetActive(false);
        g_FriendLst.DeleteAll();
        g_SearchFriend.DeleteAll();
        g_ChatDlg.DeleteAll();
        if (friendDatas != null)
        {
            friendDatas.Clear();
        }
        base.DeleteAll();
        m_Instance = null;
    }
    public override void ReleaseAll()
    {
        // DeleteAll runs before the base release, so listeners and child panels are cleaned up
        // while their objects still exist.
        DeleteAll();
        base.ReleaseAll();
    }

    void ChangeHint(int oldV,int newV)
    {
        ChangeHint(newV);
    }

    /// <summary>
    /// The current hint value is applied before the tab is selected. The application request is
    /// sent even though the friends tab is the one selected.
    /// </summary>
    private void Init()
    {
        ChangeHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        g_ChatDlg.DeleteAll();
        this.SelTab(1);
        NetFriend.C2S_GetFriendApply();
    }

    /// <summary>
    /// Both red points are cleared first, then at most one is turned on. The application bit takes
    /// precedence: when it is set, the chat bit is not checked at all.
    /// </summary>
    void ChangeHint(int newV)
    {
        g_ApplyRedPoint.SetActive(false);
        g_ChatRedPoint.SetActive(false);
        if ((newV & GeTipsRedType.Gt_FriendAdd) != 0)
        {
            // While the application tab is open the list is re-fetched instead of showing a red
            // point.
            if (m_TabIdx == 2)
            {
                NetFriend.C2S_GetFriendApply();
            }
            else
            {
                g_ApplyRedPoint.SetActive(true);
            }
        }
        else if ((newV & GeTipsRedType.Gt_FriendCat) != 0)
        {
            // On the friends tab the chat is already visible, so no chat red point is shown.
            if (m_TabIdx != 1)
            {
                g_ChatRedPoint.SetActive(true);
            }
        }  
    }

    private void SelTab(int tabIdx)
    {
        // Re-selecting the active tab does nothing, which avoids wiping and re-requesting the
        // list.
        if (m_TabIdx == tabIdx)
        {
            return;
        }

        m_TabIdx = tabIdx;
        // Both panels are cleared on every real tab switch, before the new tab's panel is set up.
        this.g_FriendLst.DeleteAll();
        this.g_SearchFriend.DeleteAll();
        if (tabIdx == 0)
        {
            //搜索好友
            this.g_SearchObj.SetActive(true);
            this.g_ChatObj.SetActive(false);
            this.g_SearchFriend.InitAll();
            this.g_FriendObj.SetActive(false);
        }
        else if (tabIdx == 1)
        {
            //好友
            g_SearchObj.SetActive(false);
            g_ChatObj.SetActive(true);
            g_FriendLst.InitAll(1);
            g_FriendObj.SetActive(true);
            g_ChatRedPoint.SetActive(false);
            NetFriend.C2S_GetFriend(1);
        }
        else if (tabIdx == 2)
        {
            //好友申请
            g_SearchObj.SetActive(false);
            g_ChatObj.SetActive(true);
            g_FriendLst.InitAll(2);
            g_FriendObj.SetActive(true);
            NetFriend.C2S_GetFriendApply();
        }   
    }

    public override void OnMessage(int msgid)
    {
        if (msgid==Cmsgid_Friend.EXIT)
        {
            SetShow(false);
        }
        else if (msgid == Cmsgid_Friend.SEARCH_FRIEND || msgid == Cmsgid_Friend.ADD_FRIEND)
        {
            this.g_SearchFriend.OnMessage(msgid);
        }
        else if (msgid == 201)
        {
            g_ChatDlg.OnMessage(1);
        }
        else if (msgid == Cmsgid_Friend.TAB_Search)
        {
            // The "qipao_2" image marks the selected tab button and "di" marks the others. The
            // same pattern repeats for each tab.
            search.UpdateImage("qipao_2");
            friends.UpdateImage("di");
            apply.UpdateImage("di");
            SelTab(0);
        }
        else if (msgid == Cmsgid_Friend.TAB_Friend)
        {
            search.UpdateImage("di");
            friends.UpdateImage("qipao_2");
            apply.UpdateImage("di");
            SelTab(1);
        }
        else if (msgid == Cmsgid_Friend.TAB_ApplyFriend)
        {
            search.UpdateImage("di");
            friends.UpdateImage("di");
            apply.UpdateImage("qipao_2");
            SelTab(2);
        }
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CFriendDlg>(CGame._instance.m_BottomUI, "Friend/FriendDlg");  
                DialogManager._instance.AddDlg(m_Instance);            
            }
            else
            {
                m_Instance.SetActive(true);
            }
        }
        else
        {
            // Only removal from DialogManager happens here. m_Instance is cleared later, when
            // DeleteAll runs.
            if (m_Instance != null)
            {
                DialogManager._instance.DelDlg(m_Instance);
            }
        }
    }

    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog) return;

        if(state == GEventTypeState.DelFriend)
        {
            // Chat messages for a deleted friend are checked even when the friends tab is not
            // active. Only the list row removal depends on the tab.
            this.g_ChatDlg.CheckDelMsg((int)objects[0]);
            if(m_Instance.m_TabIdx == 1)
            {
                m_Instance.g_FriendLst.DelItemById((int)objects[0]);
            }           
        }
        else if (state == GEventTypeState.DelApplyFriend)
        {
            if (m_Instance.m_TabIdx == 2)
            {
                m_Instance.g_FriendLst.DelItemById((int)objects[0]);
            }
        }
        else if(state == GEventTypeState.ChatFriend)
        {
            if (m_Instance.m_TabIdx == 1)
            {
                // objects[0] is expected to be a FriendData for this state, and is cast directly.
                m_Instance.g_ChatDlg.InitAll((FriendData)objects[0]);
                m_Instance.g_FriendLst.RefreshSel(((FriendData)objects[0]).g_ID);
                RefreshChatHint();
            }
        }
        else if(state == GEventTypeState.RefreshChatTag)
        {
            if (m_Instance.m_TabIdx == 1)
            {
                m_Instance.g_FriendLst.RefreshChatTag((int)objects[0]);
            }           
        }
    }
    /// <summary>
    /// Sums g_MsgNum over the stored friends, skipping null entries. The chat hint is cleared on
    /// the server only when the total is zero, for example when three friends have 0, 0 and 0
    /// unread messages. A single unread message anywhere keeps the hint.
    /// </summary>
    public void RefreshChatHint()
    {
        if (friendDatas == null)
        {
            return;
        }
        int tot = 0;
        for (int i = 0; i < friendDatas.Count; i++)
        {
            FriendData data = friendDatas[i];
            if (data == null)
            {
                continue;
            }
            tot += data.g_MsgNum;
        }
        if (tot == 0)
        {
            NetPlayer.C2S_DelHint(GeTipsRedType.Gt_FriendCat);
        }
    }
}
