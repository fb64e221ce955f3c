/// <summary>
/// Asks whether to use an attribute card on an employee (CPersonListDlg.UpPersonAbility). Mode 2
/// means a card (2,4,employee level) is held and Yes uses it on the employee; mode 3 means none
/// is held.
/// </summary>
public class CPersonMessage
{
    public enum Type
    {
        TYPE_DLG_BUTTON = 1,    //是/否按钮
    }

    private static CPersonMessage m_Instance = null;
    private int m_PersonId;
    private int m_Mode;

    public static CPersonMessage Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CPersonMessage();
        }
        return m_Instance;
    }

    public void ShowPersonMessage(string content, int type, int personId, int mode)
    {
        m_PersonId = personId;
        m_Mode = mode;
        string buttons = type == (int)Type.TYPE_DLG_BUTTON ? "Yes,No" : "Yes";
        CTipsWindow.Show(content, buttons, "属性卡",
            delegate(int result) {
                OnResult(result);
            }
        );
    }

    private void OnResult(int result)
    {
        if (result != 1)
        {
            return;
        }
        EmployeData data = Employee.Instance().FindDataByID(m_PersonId);
        if (m_Mode == 2 && data != null)
        {
            NetPlayer.C2S_UseSubItemByType(2, 4, data.nLevel, m_PersonId, 0);
        }
        else
        {
            CTipsManager.ShowNormalTips("没有卡!");
        }
    }
}
