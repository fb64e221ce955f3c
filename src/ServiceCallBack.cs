/// <summary>
/// How a CDialog gets its tab data: Normal fills at once with an empty result, AddListen waits for
/// the service data of "dlgId_tab", ExternalSetting leaves it to outside code.
/// </summary>
public enum ServiceCallBack
{
    Normal = 0,
    AddListen = 1,
    ExternalSetting = 2,
}
