using System.Text;
using XLua;

/// <summary>
/// Futures card exchange screen: the current price, the traded and total counts, and the progress
/// of the player's trade. Instance() is set while the dialog exists, so replies arriving when it
/// is closed are dropped by their handlers. The contracts (FuCardDeal) are listed in m_List
/// when the cache is refilled (Dialog, ShowItemList); button 1 closes.
/// </summary>
public class CFuturesCardDealDlg : CUnityDialog, IEventListener
{
    private static CFuturesCardDealDlg m_Instance = null;

    public static CFuturesCardDealDlg Instance()
    {
        return m_Instance;
    }

    /// <summary>
    /// Entering asks the server for the exchange state (s2cEnterFuCardDeal).
    /// </summary>
    public override void InitAll()
    {
        base.InitAll();
        m_Instance = this;
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        NetPlayer.C2S_EnterFuCardDeal();
    }

    public override void DeleteAll()
    {
        if (m_Instance == this)
        {
            NetPlayer.C2S_ExitFuCardDeal();
            CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
            m_Instance = null;
        }
        base.DeleteAll();
    }

    public void UpdateFuData(int price, int dealCount, int allCount)
    {
        SetAttrVal("m_Price", "Text", price.ToString());
        SetAttrVal("m_DealCount", "Text", dealCount.ToString());
        SetAttrVal("m_AllCount", "Text", allCount.ToString());
    }

    /// <summary>
    /// Shows the trade progress as done/all, e.g. 3/10.
    /// </summary>
    public void UpdateSliderData(int haveDone, int allCount)
    {
        SetAttrVal("m_Process", "Text", haveDone + "/" + allCount);
    }

    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog || state != GEventTypeState.ShowItemList)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        foreach (FuCardDealData data in FuCardDeal.Instance().GetFuCardDealAllData())
        {
            sb.AppendLine("#" + data.nId + " $" + data.nPrice + " x" + data.nCount + " " + CNumber.SecToString(data.nTime));
        }
        SetAttrVal("m_List", "Text", sb.ToString());
    }

    public override void OnMessage(int msgid)
    {
        if (msgid == 1)
        {
            SetShow(false);
        }
    }

    /// <summary>
    /// Visibility is handled by the Lua global showFuExchange, as the command bar opens it.
    /// </summary>
    public static void SetShow(bool show)
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction exchange = luaenv.Global.Get<LuaFunction>("showFuExchange");
        exchange.Call(show);
    }
}
