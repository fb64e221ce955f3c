using XLua;

/// <summary>
/// Futures card exchange screen: the current price, the traded and total counts, and the progress
/// of the player's trade. Instance() is set while the dialog exists, so replies arriving when it
/// is closed are dropped by their handlers.
/// </summary>
public class CFuturesCardDealDlg : CUnityDialog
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
        NetPlayer.C2S_EnterFuCardDeal();
    }

    public override void DeleteAll()
    {
        if (m_Instance == this)
        {
            NetPlayer.C2S_ExitFuCardDeal();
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
