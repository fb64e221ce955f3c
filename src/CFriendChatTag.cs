/*
 * Lazily created shared registry of friend IDs with unread chat. NewChat adds an ID at most once,
 * RemoveChatTag drops it, and CheckTag tells CFriend whether to show the tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFriendChatTag
{
    private static CFriendChatTag m_Instance;
    private List<int> m_FriendIds = new List<int>();

    public static CFriendChatTag Instance()
    {
        if(m_Instance == null)
        {
            m_Instance = new CFriendChatTag();
        }
        return m_Instance;
    }

    public void NewChat(int id)
    {
        if(m_FriendIds.IndexOf(id) < 0)
        {
            m_FriendIds.Add(id);
        }
    }

    public void RemoveChatTag(int id)
    {
        m_FriendIds.Remove(id);
    }

    public bool CheckTag(int id)
    {
        return m_FriendIds.IndexOf(id) >= 0;
    }
}
