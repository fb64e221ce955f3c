/// <summary>
/// Message ids the login dialog's buttons send to CLoginDlg.OnMessage.
/// </summary>
public static class Cmsgid_Login
{
    public const int LOGIN = 1;     //登录
    public const int REGISTER = 2;  //注册
}
