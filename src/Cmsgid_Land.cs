/// <summary>
/// Message ids the central-server login screen's buttons send to CLandServerDlg.OnMessage.
/// </summary>
public static class Cmsgid_Land
{
    public const int LAND = 1;      //登录
    public const int SIGN = 2;      //注册
}
