using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat pane of the friends panel: the conversation with one friend at a time. Sent lines are
/// not shown until the server echoes them back as a new chat from the local player.
/// </summary>
public class CChatDlg : CUnityDialog
{
    public Text g_FriendName;
    public Text g_ChatTxt;
    public InputField g_InputTxt;

    public bool g_HasChat = false;

    private FriendData m_Friend;
    private List<ChatData> m_Chats = new List<ChatData>();

    /// <summary>
    /// Opens the conversation with a friend: its unread marks are cleared and the history is
    /// requested.
    /// </summary>
    public void InitAll(FriendData data)
    {
        base.InitAll();
        if (data == null)
        {
            return;
        }
        m_Friend = data;
        g_HasChat = true;
        m_Chats.Clear();
        ShowChats();
        if (g_FriendName != null)
        {
            g_FriendName.text = data.g_Name;
        }
        data.g_MsgNum = 0;
        CFriendChatTag.Instance().RemoveChatTag(data.g_ID);
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.RefreshChatTag, data.g_ID);
        NetFriend.C2S_LoadChat(data.g_ID);
    }

    public override void DeleteAll()
    {
        Close();
        base.DeleteAll();
    }

    private void Close()
    {
        m_Friend = null;
        g_HasChat = false;
        m_Chats.Clear();
        ShowChats();
        if (g_FriendName != null)
        {
            g_FriendName.text = string.Empty;
        }
    }

    /// <summary>
    /// 1 sends the typed text; 2 answers the friend's latest rent request by asking the server
    /// which employees may be lent.
    /// </summary>
    public override void OnMessage(int msgid)
    {
        if (m_Friend == null)
        {
            return;
        }
        if (msgid == 1)
        {
            string chat = g_InputTxt != null ? g_InputTxt.text : string.Empty;
            if (string.IsNullOrEmpty(chat))
            {
                return;
            }
            NetFriend.C2S_FriendChat(m_Friend.g_ID, 0, chat);
            g_InputTxt.text = string.Empty;
        }
        else if (msgid == 2)
        {
            for (int i = m_Chats.Count - 1; i >= 0; i--)
            {
                ChatData data = m_Chats[i];
                if (data.g_Id == m_Friend.g_ID && data.g_Type > 0)
                {
                    NetFriend.C2S_FindFriendChat(m_Friend.g_ID, data.g_Chat, data.g_Type);
                    return;
                }
            }
            CTipsManager.ShowNormalTips("没有租借请求");
        }
    }

    /// <summary>
    /// A line from the local player joins the conversation; one from the open friend is read by
    /// loading the history again (so the server counts it read); a line from another friend marks
    /// that friend's row instead.
    /// </summary>
    public void NewFriendChat(ChatData data)
    {
        if (m_Friend != null && IsMine(data))
        {
            m_Chats.Add(data);
            ShowChats();
            return;
        }
        if (m_Friend != null && data.g_Id == m_Friend.g_ID)
        {
            NetFriend.C2S_LoadChat(m_Friend.g_ID);
            return;
        }
        if (!IsMine(data))
        {
            CFriendChatTag.Instance().NewChat(data.g_Id);
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.RefreshChatTag, data.g_Id);
        }
    }

    /// <summary>
    /// The loaded history replaces the lines shown.
    /// </summary>
    public void FriendChatinfo(List<ChatData> datalst)
    {
        m_Chats.Clear();
        if (datalst != null)
        {
            m_Chats.AddRange(datalst);
        }
        ShowChats();
    }

    /// <summary>
    /// Closes the conversation when its friend has been deleted.
    /// </summary>
    public void CheckDelMsg(int friendId)
    {
        if (m_Friend != null && m_Friend.g_ID == friendId)
        {
            Close();
        }
    }

    private bool IsMine(ChatData data)
    {
        return CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null
            && CWorld.g_instance.g_MyPlayerData.g_PlayerID == data.g_Id;
    }

    private void ShowChats()
    {
        if (g_ChatTxt == null)
        {
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < m_Chats.Count; i++)
        {
            ChatData data = m_Chats[i];
            string who = IsMine(data) ? "我" : (m_Friend != null ? m_Friend.g_Name : data.g_Id.ToString());
            sb.Append(who).Append(": ").Append(data.g_Chat).Append('\n');
        }
        g_ChatTxt.text = sb.ToString();
    }
}
