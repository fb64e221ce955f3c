/// <summary>
/// One friend in the friend list (s2cFriendinfo).
/// </summary>
public class FriendData : FriendBaseData
{
    //状态, the higher sorts first in the list
    public int g_State;
    //今日已赠送
    public bool g_Give;
    //1: a gift from this friend waits to be collected
    public int g_Begive;
    //未读消息数
    public int g_MsgNum;

    public FriendData()
    {
    }
}
