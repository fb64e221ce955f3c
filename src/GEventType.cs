/// <summary>
/// Event groups sent through CEventMessageManager.
/// </summary>
public enum GEventType
{
    ConnetServer = 1,   //连接服务器
    Dialog = 2,         //界面
    Building = 3,       //建筑
    Xlua = 4,           //Lua层
    Employe = 5,        //员工
    OnFriendEvent = 6,  //好友
}
