using System.Collections.Generic;

/// <summary>
/// What a friend row, a request row and a search result share: the player and the levels of
/// their oil fields, one entry per field in the server's order.
/// </summary>
public class FriendBaseData
{
    public int g_ID;
    public string g_Name;
    public int g_Vip;
    //头像图片名
    public string g_Head;
    public List<int> g_OilLv = new List<int>();

    public FriendBaseData()
    {
    }
}
