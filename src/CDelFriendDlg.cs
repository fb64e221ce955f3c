/*
 * Confirmation dialog for deleting a friend, kept as one static instance. SetShow(true) creates it
 * under the bottom UI and registers it with DialogManager, or reactivates the existing one.
 * SetDelFriend must come after that call to fill in the friend data and head. Message 1 sends the
 * delete and raises DelFriend with the ID, and every message then closes the dialog through
 * DialogManager.DelDlg.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class CDelFriendDlg : CUnityDialog
{
    private static CDelFriendDlg m_Instance;
    public CHead g_Head;
    public FriendData m_Data;

    /// <summary>
    /// With no open dialog the data is dropped, so SetShow(true) has to run first.
    /// </summary>
    public static void SetDelFriend(FriendData data)
    {
        if (m_Instance != null)
        {
            m_Instance.SetData(data);
        }
    }

    private void SetData(FriendData data)
    {
        m_Data = data;
        g_Head.InitAll(m_Data);
    }

    public override void DeleteAll()
    {
        m_Data = null;
        g_Head.DeleteAll();
        base.DeleteAll();
        // Clearing the static makes the next SetShow(true) create the dialog again instead of
        // reactivating it.
        m_Instance = null;
    }
    public override void ReleaseAll()
    {
        DeleteAll();
        base.ReleaseAll();
    }

    public override void OnMessage(int msgid)
    {
        if (msgid == 1)
        {
            // m_Data must have been set through SetDelFriend before a confirm arrives.
            NetFriend.C2S_DelFriend(m_Data.g_ID);
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.DelFriend, new object[] { m_Data.g_ID });
        }
        SetShow(false);
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CreateDialog<CDelFriendDlg>(CGame._instance.m_BottomUI, "Friend/DelFriendDlg");
                DialogManager._instance.AddDlg(m_Instance);
            }
            else
            {
                m_Instance.SetActive(true);
            }
        }
        else
        {
            if(m_Instance != null)
            {
                DialogManager._instance.DelDlg(m_Instance);
            }
        }
    }
}
