/// <summary>
/// Waiting overlay on the top UI layer, shown while a server connection is being made.
/// </summary>
public class CWaitingDlg : CUnityDialog
{
    static CWaitingDlg m_Instance = null;

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CWaitingDlg>(CGame._instance.m_TopUI, "Main/WaitingDlg");
            }
            else
            {
                m_Instance.SetActive(true);
            }
        }
        else
        {
            // Hiding keeps the instance, so later shows reuse it.
            if (m_Instance != null)
            {
                m_Instance.SetActive(false);
            }
        }
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
    }
}
