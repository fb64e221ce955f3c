/// <summary>
/// Message ids the server picker's buttons send to CChoceServiceDlg.OnMessage; any other id enters.
/// </summary>
public static class Cmsgid_Choce
{
    public const int EXIT = 1;      //返回
}
