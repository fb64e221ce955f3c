/*
 * One row of the friend list, driven by a FriendData record. InitAll shows the give button while
 * the gift is not yet given and the receive button when g_Begive is 1. It shows the chat tag when
 * there are unread messages or CFriendChatTag has flagged the friend; RefreshTag repeats only that
 * check. Button messages 3 to 7 give, collect, view the friend, open the delete dialog and open
 * chat.
 */
using UnityEngine;
using XLua;
using XMLConfig;

public class CFriend : MonoBehaviour
{
    public GameObject g_GiveGift;
    public GameObject g_Receive;
    public GameObject g_ChatTag;
    private FriendData m_Data;

    public void InitAll(FriendData data)
    {
        m_Data = data;
        g_GiveGift.SetActive(!m_Data.g_Give);
        g_Receive.SetActive(m_Data.g_Begive == 1);
        g_ChatTag.SetActive(m_Data.g_MsgNum > 0 || CFriendChatTag.Instance().CheckTag(m_Data.g_ID));
    }

    public void RefreshTag()
    {
        g_ChatTag.SetActive(m_Data.g_MsgNum > 0 || CFriendChatTag.Instance().CheckTag(m_Data.g_ID));
    }

    public void DeleteAll()
    {
        m_Data = null;
    }

    public void OnMessage(int msgid)
    {
        if(m_Data == null)
        {
            return;
        }
        if(msgid == 3)
        {
            // The player's counter is compared with a server constant; with a limit of 5, a count
            // of 4 still sends and 5 shows the limit tip. The button hides locally right after
            // sending.
            if (CWorld.g_instance.g_MyPlayerData.g_GiveFriend < ServerConstDB.GetData("giveFriendsCoinsTimes").g_Value)
            {
                NetFriend.C2S_GiveFriend(m_Data.g_ID);
                g_GiveGift.SetActive(false);
            }
            else
            {
                CTipsManager.ShowNormalTips("已达到赠送上限");
            }
        }
        else if(msgid == 4)
        {
            if (CWorld.g_instance.g_MyPlayerData.g_DrawGiveFriend < ServerConstDB.GetData("recieveFriendCoinsTimes").g_Value)
            {
                NetFriend.C2S_DrawFriendGive(m_Data.g_ID);
                g_Receive.SetActive(false);
            }
            else
            {
                CTipsManager.ShowNormalTips("已达到领取上限");
            }
        }
        else if(msgid == 5)
        {
            NetTown.C2S_GetOtherList(m_Data.g_ID);
        }
        else if(msgid == 6)
        {
            // Show comes first because SetDelFriend ignores the data while no dialog exists.
            CDelFriendDlg.SetShow(true);
            CDelFriendDlg.SetDelFriend(m_Data);
        }
        else if(msgid == 7)
        {
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ChatFriend, new object[] { m_Data });
        }
    }
}
