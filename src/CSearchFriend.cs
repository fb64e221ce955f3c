/*
 * Search panel of the friends window. The search button parses the typed id and sends a find
 * request. The reply comes back through SetFindFriendData, which shows either the found player's
 * head or a "not found" view and keeps the result in m_Data. The add button then sends a friend
 * request for that stored result, unless it is the local player.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSearchFriend:MonoBehaviour
{
    public GameObject g_SearchFriend;
    public GameObject g_SearchNull;
    public CHead g_Head;
    public InputField g_IdTxt;

    private ApplyFriendData m_Data;

    public void InitAll()
    {
        g_SearchNull.SetActive(false);
        g_SearchFriend.SetActive(false);
    }

    public void SetFindFriendData(ApplyFriendData data)
    {
        m_Data = data;
        // A null result or an id below 1 counts as "not found". m_Data is still overwritten, so
        // the add button then does nothing for a null result.
        if (data == null || data.g_ID < 1)
        {
            g_SearchFriend.SetActive(false);
            g_SearchNull.SetActive(true);
            return;
        }
        g_SearchNull.SetActive(false);
        g_SearchFriend.SetActive(true);
        g_Head.InitAll(data);
    }

    public void DeleteAll()
    {
        g_Head.DeleteAll();
        m_Data = null;
    }

    public void OnMessage(int msgid)
    {
        if(msgid == Cmsgid_Friend.SEARCH_FRIEND)
        {
            //搜索好友
            int id;
            // A failed parse leaves id at 0, so non-numeric input falls into the tip branch below.
            int.TryParse(g_IdTxt.text, out id);
            if(id > 0)
            {
                NetFriend.C2S_FindFriend(id);
            }
            else
            {
                CTipsManager.ShowNormalTips("请输入好友ID");
            }
        }
        else if(msgid == Cmsgid_Friend.ADD_FRIEND)
        {
            //添加好友
            if (m_Data != null)
            {
                // Adding yourself is refused locally before any request is sent.
                if (m_Data.g_ID == CWorld.g_instance.g_MyPlayerData.g_PlayerID)
                {
                    CTipsManager.ShowNormalTips("不能添加自己为好友");
                    return;
                }
                NetFriend.C2S_AddFriend(m_Data.g_ID);
            }
        }
    }
}
