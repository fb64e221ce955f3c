/// <summary>
/// Message ids the friend panel's buttons send to CFriendDlg.OnMessage (201 is the chat send
/// button, handled there by number).
/// </summary>
public static class Cmsgid_Friend
{
    public const int EXIT = 1;              //关闭
    public const int SEARCH_FRIEND = 2;     //查找
    public const int ADD_FRIEND = 3;        //添加
    public const int TAB_Search = 4;        //查找页
    public const int TAB_Friend = 5;        //好友页
    public const int TAB_ApplyFriend = 6;   //申请页
}
