/*
 * One row in the friend list. It shows either a friend or a friend application, toggling between
 * two child objects that share one head display. Set*Data fills the head and the matching panel
 * and records the data in g_Data, which CFriendList uses to find rows by id. Incoming button
 * messages are routed to the application panel or the friend panel by id range.
 */
using UnityEngine;

public class CFriendItem : CUnityDialog
{
    public GameObject g_ApplyObj;
    public GameObject g_FriendObj;

    public CHead g_HeadItem;
    public CFriend g_Friend;
    public CApplyFriend g_ApplyFriend;

    public FriendBaseData g_Data;

    public void SetFriendData(FriendData data)
    {
        g_Data = data;
        g_HeadItem.InitAll(data);
        g_Friend.InitAll(data);
        g_ApplyObj.SetActive(false);
        g_FriendObj.SetActive(true);
        // Friend rows start unselected. CFriendList then sets the real selection right after.
        SetSelected(false);
    }

    public void SetApplyData(ApplyFriendData data)
    {
        g_Data = data;
        g_HeadItem.InitAll(data);
        g_ApplyFriend.InitAll(data);
        g_FriendObj.SetActive(false);
        g_ApplyObj.SetActive(true);
    }

    public void RefreshTag()
    {
        g_Friend.RefreshTag();
    }

    public void SetSelected(bool sel)
    {
        g_HeadItem.SetSelected(sel);
    }

    /// <summary>
    /// Ids 1–2 belong to the application panel and 3–7 to the friend panel. Any other id is
    /// ignored.
    /// </summary>
    public override void OnMessage(int msgid)
    {
        if(msgid == 1 || msgid == 2)
        {
            g_ApplyFriend.OnMessage(msgid);
        }
        else if (msgid >= 3 && msgid <= 7)
        {
            g_Friend.OnMessage(msgid);
        }     
    }

    public override void DeleteAll()
    {
        g_Data = null;
        g_HeadItem.DeleteAll();
        g_Friend.DeleteAll();
        g_ApplyFriend.DeleteAll();
        base.DeleteAll();
    }
}
