/// <summary>
/// Asks whether to use a tool card on the exchange (CTradeDlg price refresh: card (2,1,0);
/// CTradeItem trade cooldown: card (2,2,0)); Yes sends the card use for that key.
/// </summary>
public class CDealMessage
{
    private static CDealMessage m_Instance = null;
    private int m_Type;
    private int m_Type2;
    private int m_Type3;

    public static CDealMessage Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CDealMessage();
        }
        return m_Instance;
    }

    public void ShowDealMessage(string content, int type, int type2, int type3)
    {
        m_Type = type;
        m_Type2 = type2;
        m_Type3 = type3;
        CTipsWindow.Show(content, "Yes,No", "道具卡",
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
        // The card may have been used up while the prompt was open.
        if (ToolsCard.Instance().FindDataByType(m_Type, m_Type2, m_Type3) == null)
        {
            CTipsManager.ShowNormalTips("没有卡!");
            return;
        }
        NetPlayer.C2S_UseSubItemByType(m_Type, m_Type2, m_Type3, 0, 0);
    }
}
