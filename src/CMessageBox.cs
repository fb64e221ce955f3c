/// <summary>
/// Confirm box on the top UI layer for a numbered request (GEventMessageBoxType or the exchange's
/// 1/2). Its OK button sends 1 to OnMessage, which sends Notify(Dialog, MessageBoxOK, boxType);
/// any other id only closes it. Children: m_Content, m_OkBtn, m_CancelBtn.
/// </summary>
public class CMessageBox : CUnityDialog
{
    static CMessageBox m_Instance = null;
    private int m_BoxType;

    public static CMessageBox Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = CDialogBase.CreateDialog<CMessageBox>(CGame._instance.m_TopUI, "Main/MessageBox");
            m_Instance.SetActive(false);
        }
        return m_Instance;
    }

    public void ShowMessageBox(string text, int boxType)
    {
        m_BoxType = boxType;
        SetActive(true);
        SetAttrVal("m_Content", "Text", text);
    }

    public override void OnMessage(int msgid)
    {
        SetActive(false);
        if (msgid == 1)
        {
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.MessageBoxOK, m_BoxType);
        }
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
    }
}
