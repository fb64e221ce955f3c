/*
 * Holds one pending friend application and answers it. Message 1 accepts and message 2 declines;
 * each sends the applicant's ID with flag 1 or 0, shows a tip and raises DelApplyFriend with that
 * ID.
 */
using UnityEngine;
using XLua;

public class CApplyFriend : MonoBehaviour
{
    private ApplyFriendData m_Data;

    public void InitAll(ApplyFriendData data)
    {
        m_Data = data;
    }

    public void DeleteAll()
    {
        m_Data = null;
    }

    public void OnMessage(int msgid)
    {
        // Before InitAll or after DeleteAll there is no data, so messages are ignored.
        if(m_Data == null)
        {
            return;
        }
        if(msgid == 1)
        {
            NetFriend.C2S_AddFriendRes(m_Data.g_ID, 1);
            CTipsManager.ShowNormalTips("已发送同意请求");
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.DelApplyFriend, new object[] { m_Data.g_ID });
        }
        else if(msgid == 2)
        {
            NetFriend.C2S_AddFriendRes(m_Data.g_ID, 0);
            CTipsManager.ShowNormalTips("已发送拒绝请求");
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.DelApplyFriend, new object[] { m_Data.g_ID });
        }
    }
}
