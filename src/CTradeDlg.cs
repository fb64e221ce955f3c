/*
 * Trade window listing one CTradeItem row per oil ID, with the current price, its refresh
 * countdown and a price history graph. Rows live in m_Dictionary keyed by oil ID, so a repeated
 * CreateItem updates a row instead of adding one, and the scroll content grows by m_Height per
 * row. Prices collect in m_HistoryPriceList, which is copied point by point into the graph series.
 * InitAll publishes the static instance and subscribes to dialog events, and DeleteAll undoes
 * both. Showing and hiding goes through the Lua global showExchange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using XMLConfig;

public class CTradeDlg : CUnityDialog, IEventListener
{
    private static CTradeDlg m_Instance = null;

    public GameObject m_ScrollObj;
    public GameObject m_LineGraphObj;
    public RectTransform m_ScrollRect;
    public GameObject m_panelParent;
    public GameObject m_RefreshBtn;
    public WMG_Series m_Serises;
    public int m_Height;
    /// <summary>
    /// 1 while the refresh button is green and clickable, 0 otherwise; only ChangeBtnColor sets it.
    /// </summary>
    public int m_CDTiemFlag;
    /// <summary>
    /// Each oil ID maps to one row, and only rows that were created are stored.
    /// </summary>
    public Dictionary<int,CTradeItem> m_Dictionary = new Dictionary<int, CTradeItem>();

    /// <summary>
    /// Flipped by ShowHistoryPrice; true while the graph replaces the list.
    /// </summary>
    private bool m_showHistoryFlag;
    private List<int> m_HistoryPriceList = new List<int>();
    private int m_CountDown;
    /// <summary>
    /// Scratch values reused by ChangeRectHeight and ShowGrapPrice.
    /// </summary>
    Vector2 vec = new Vector2();
    Vector2 vecPrice = new Vector2();

    public void CreateItem(int oilId, int cdTime, int maxDealCount, int oilCount, Color color)
    {
        CTradeItem tradeItem = null;
        // An existing row is updated in place, so the same ID never gets a second row.
        if(m_Dictionary.ContainsKey(oilId))
        {
            tradeItem = m_Dictionary[oilId];
            tradeItem.UpdateAttr(oilId, cdTime, maxDealCount, oilCount, color);
        }
        else
        {
            tradeItem = CTradeItem.CreateItem(oilId, cdTime, maxDealCount, oilCount, color, m_panelParent);
            // A failed creation is not stored, so the height below counts only stored rows.
            if (tradeItem != null)
            {
                m_Dictionary[oilId] = tradeItem;
            }
        }

        ChangeRectHeight();
    }

    public void UpdateOilInfo(int oilId, int oilCount)
    {
        CTradeItem tradeItem = null;
        if (m_Dictionary.ContainsKey(oilId))
        {
            tradeItem = m_Dictionary[oilId];
            tradeItem.UpdateOilAttr(oilId, oilCount);
        }
    }

    public void ChangeRectHeight()
    {
        vec.x = m_ScrollRect.sizeDelta.x;
        vec.y = m_ScrollRect.sizeDelta.y;
        // With no rows the current height stays; otherwise, for example, m_Height 120 and 3 rows
        // give 360.
        if (m_Dictionary.Count > 0)
        {
            vec.y = (m_Height * m_Dictionary.Count);
        }
        m_ScrollRect.sizeDelta = vec;
    }

    public void ChangeBtnColor(Color color)
    {
        if (m_RefreshBtn == null)
        {
            return;
        }
        Image img = m_RefreshBtn.GetComponent<Image>();
        if (img == null)
        {
            return;
        }
        // Only exact green enables the button; any other color, such as the gray set when the
        // countdown ends, disables it.
        if (color == Color.green)
        {
            m_RefreshBtn.GetComponent<Button>().interactable = true;
            img.color = color;
            m_CDTiemFlag = 1;
        }
        else
        {
            m_RefreshBtn.GetComponent<Button>().interactable = false;
            img.color = color;
            m_CDTiemFlag = 0;
        }
    }

    public void UpdatePoints(int index, int price)
    {
        // Negative indexes are dropped and index 0 starts a fresh history. Later prices are
        // appended in call order, not written at their index.
        if (index < 0)
        {
            return;
        }
        if (index == 0)
        {
            m_HistoryPriceList.Clear();
        }
        m_HistoryPriceList.Add(price);
    }

    public void ShowGrapPrice()
    {
        // Nothing is drawn until the series holds at least 10 points. Existing points keep their x
        // and take the new price as y, and missing ones are added at x 0.
        if (m_Serises.pointValues.Count < 10)
        {
            return;
        }
        int count = m_HistoryPriceList.Count;
        for (int i = 0; i < count; i++)
        {
            if(m_Serises.pointValues.Count <= i)
            {

                m_Serises.pointValues.Add(new Vector2(0, m_HistoryPriceList[i]));
                continue;
            }
            vecPrice = m_Serises.pointValues[i];
            vecPrice.y = m_HistoryPriceList[i];
            m_Serises.pointValues[i] = vecPrice;
        }
    }

    public void UpdatePrice(int price)
    {
        // Below 10 prices the new one is appended. After that the list is a fixed-length window:
        // each value moves one slot left, the oldest drops out and the new price takes the last
        // slot, so [5..14] with 15 becomes [6..15].
        if (m_HistoryPriceList.Count < 10)
        {
            m_HistoryPriceList.Add(price);
            ShowGrapPrice();
            return;
        }
        int count = m_HistoryPriceList.Count;
        for (int i = 1; i < count; i++)
        {
            m_HistoryPriceList[i - 1] = m_HistoryPriceList[i];
        }
        m_HistoryPriceList[m_HistoryPriceList.Count - 1] = price;
        ShowGrapPrice();
    }

    public void UpdateItemBtnColor(int oilId)
    {
        CTradeItem tradeItem = null;
        if (m_Dictionary.ContainsKey(oilId))
        {
            tradeItem = m_Dictionary[oilId];
            // Green clears the row's cooldown flag, since only red sets it.
            tradeItem.UpdateBtnColor(Color.green);
        }
    }

    public void UpdateItem(int oilId, int cdTime, int oilCount, Color color)
    {
        CTradeItem tradeItem = null;
        if (m_Dictionary.ContainsKey(oilId))
        {
            tradeItem = m_Dictionary[oilId];
            // -1 for the deal cap keeps the row's current maximum, while the countdown still
            // restarts with cdTime.
            tradeItem.UpdateAttr(oilId, cdTime, -1, oilCount, color);
        }
    }

    /// <summary>
    /// Returns the open dialog, which InitAll assigns and DeleteAll clears.
    /// </summary>
    public static CTradeDlg Instance()
    {
        return m_Instance;
    }

    public override void InitAll()
    {
        base.InitAll();        
        m_Instance = this;
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
    }
    public override void Reload()
    {
        base.Reload();
        // Reload refreshes the player's dollar total in m_Total.
        SetAttrTotalMoney();
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
        // Rows are released but stay in m_Dictionary; null entries are skipped.
        foreach (var item in m_Dictionary)
        {
            if (item.Value == null)
            {
                continue;
            }
            item.Value.ReleaseAll();
        }
    }

    public void RequestRefresh()
    {
        // 0 is the plain request; the confirmed request sends 1 from onState.
        NetPlayer.C2S_Pay2GetPrice(0);
    }

    public void Refresh()
    {
        RequestRefresh();
    }

    public void ShowHistoryPrice()
    {
        m_showHistoryFlag = !m_showHistoryFlag;
        if(m_showHistoryFlag)
        {
            NetPlayer.C2S_GetHistoryPrice();
            m_ScrollObj.gameObject.SetActive(false);
            m_LineGraphObj.gameObject.SetActive(true);
        }
        else
        {
            m_ScrollObj.gameObject.SetActive(true);
            m_LineGraphObj.gameObject.SetActive(false);
        }
    }

    #region IEventListener implementation   
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if(type != GEventType.Dialog)
        {
            return;
        }
        // Message boxes of type 1 belong to this dialog, and type 2 is left to the CTradeItem
        // rows.
        if (state == GEventTypeState.ShowMessBox)
        {
            // objects[0] must be a boxed int and objects[1] a string, or the casts throw.
            int nType = (int)objects[0];
            if (nType == 1)
            {
                CMessageBox.Instance().ShowMessageBox((string)objects[1], 1);
            }
        }
        if (state == GEventTypeState.MessageBoxOK)
        {
            int nType = (int)objects[0];
            if (nType == 1)
            {
                // Accepting a type 1 box repeats the price request with 1.
                NetPlayer.C2S_Pay2GetPrice(1);
            }
        }
    }
#endregion

    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 1:
                SetShow(false);
                NetPlayer.C2S_ExitDeal();
                break;
            case 2:
                // If the player holds the card found for 2, 1, 0, a confirmation is shown instead
                // of refreshing at once.
                ToolsCardData tool = ToolsCard.Instance().FindDataByType(2, 1, 0);
                if(tool != null)
                {
                    CDealMessage.Instance().ShowDealMessage("是否使用一张刷新CD卡来刷新价格？", 2, 1, 0);
                    SetShow(true);
                }
                else
                {
                    Refresh();
                }
                break;
            case 3:
                NetPlayer.C2S_Deal(1, 100, 0);
                break;
            case 4:
                ShowHistoryPrice();
                break;
            default:
                break;
        }
    }

    //倒计刷新时间
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(1);
        // Each tick waits a second, decrements and restarts itself by name. With updatetime 3 the
        // text reads 2, 1 and 0 over three seconds, and the button turns gray a second later.
        if (m_CountDown > 0)
        {
            m_CountDown--;
            SetAttrVal("m_Time", "Text", CNumber.SecToString(m_CountDown));
            StartCoroutine("CountDown");
        }
        else
        {
            ChangeBtnColor(Color.gray);
            StopCoroutine("CountDown");
        }
    }

    public void SetAttrTotalMoney()
    {
        SetAttrVal("m_Total", "Text", CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value.ToString());
    }

    public void SetAttrPrice(int price, int updatetime)
    {
        SetAttrVal("m_Money", "Text", "$" + price.ToString());
        SetAttrVal("m_Time", "Text", CNumber.SecToString(updatetime));
        m_CountDown = updatetime;
        // Stopping by name first keeps a new price from running a second countdown beside the old
        // one.
        StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }

    public static void SetShow(bool show)
    {
        // The flag is passed unchanged to the Lua global showExchange, which does the showing and
        // hiding.
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction exchange = luaenv.Global.Get<LuaFunction>("showExchange");
        if (show)
        {
            exchange.Call(true);
        }
        else
        {
            exchange.Call(false);
        }
    }
}
