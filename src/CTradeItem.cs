/*
 * One trade row for an oil ID, showing its name, stock, deal cap and a cooldown countdown, and
 * sending deals for the amount typed into m_TradeNum. CTradeDlg creates rows through CreateItem
 * and updates them with UpdateAttr, UpdateOilAttr and UpdateBtnColor. A red sell button marks the
 * row as cooling down, which decides whether selling first offers a refresh card. The static
 * s_DealItem holds the last row that sent a deal, so an accepted type 2 confirmation resends only
 * that row's deal, with state 1.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using XMLConfig;

public class CTradeItem : CUnityDialog, IEventListener
{
    public GameObject m_SaleBtn;
    public InputField m_Input;
    public Text m_MaxInput;
    private int m_OilID = 0;
    private int m_MaxCount = 0;
    public int m_CountTime = 0;
    private int m_CDTimeFlag = 0;
    /// <summary>
    /// Shared by all rows; SendDeal sets it so that a later confirmation reaches the sending row.
    /// </summary>
    private static CTradeItem s_DealItem = null;

    public static CTradeItem CreateItem(int oilId, int cdTime, int maxDealCount, int oilCount, Color color, GameObject parent)
    {
        CTradeItem tradeItem = CDialogBase.CreateDialog<CTradeItem>(parent, "Exchange/TradeItem");
        if (tradeItem != null)
        {
            tradeItem.UpdateAttr(oilId, cdTime, maxDealCount, oilCount, color);
            return tradeItem;
        }
        return null;
    }

    //倒计刷新时间
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(1);
        // Same one-second countdown as the dialog's, but reaching zero leaves the button color
        // alone.
        if (m_CountTime > 0)
        {
            m_CountTime--;
            SetAttrVal("m_Time", "Text", CNumber.SecToString(m_CountTime));
            StartCoroutine("CountDown");
        }
        else
        {
            StopCoroutine("CountDown");
        }
    }

    public void ChangeColorByObj(GameObject obj, Color color)
    {
        if (obj == null)
        {
            return;
        }
        Image img = obj.GetComponent<Image>();
        if (img == null)
        {
            return;
        }
        img.color = color;
        // Only exact red sets the cooldown flag; every other color clears it.
        if (color == Color.red)
        {
            m_CDTimeFlag = 1;
        }
        else
        {
            m_CDTimeFlag = 0;
        }
    }

    public void ChangeColor(Color color)
    {
        ChangeColorByObj(m_SaleBtn, color);
    }

    public void UpdateBtnColor(Color color)
    {
        ChangeColorByObj(m_SaleBtn, color);
        SetAttrVal("m_Time", "Text", "0");
    }

    public void UpdateOilAttr(int oilId, int oilCount)
    {
        // Values of -1 or lower leave a field as it is, so callers can update just the stock.
        if (oilId > -1)
        {
            m_OilID = oilId;
            SetAttrVal("m_OliName", "Text", oilId.ToString());
        }
        if (oilCount > -1)
        {
            SetAttrVal("m_OilNum", "Text", oilCount.ToString());
        }
    }

    public void UpdateAttr(int oilId, int cdTime, int maxDealCount, int oilCount, Color color)
    {
        if (oilId > -1)
        {
            m_OilID = oilId;
            SetAttrVal("m_OliName", "Text", oilId.ToString());
        }
        // -1 keeps the old cap, which UpdateItem relies on; the typed amount resets to 0 on every
        // call.
        if (maxDealCount > -1)
        {
            m_MaxCount = maxDealCount;
            SetAttrVal("m_MaxTradeNum", "Text", "上限:" + maxDealCount.ToString());
        }
        SetAttrVal("m_TradeNum", "InputField", "0");

        if (cdTime > -1)
        {
            SetAttrVal("m_Time", "Text", cdTime.ToString());
        }
        if (oilCount > -1)
        {
            SetAttrVal("m_OilNum", "Text", oilCount.ToString());
        }
        // The countdown takes cdTime even when it is -1, and any value of 0 or less stops at the
        // first tick.
        m_CountTime = cdTime;
        ChangeColor(color);
        // Restarting by name replaces any countdown already running for this row.
        StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }
    public override void InitAll()
    {
        base.InitAll();
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
    }
    public override void Reload()
    {
        base.Reload();
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
    }

    public void Deal()
    {
        SendDeal();
    }

    public void SendDeal(int state = 0)
    {
        string inputStr = (string)GetAttrVal("m_TradeNum", "InputField");

        // int.Parse throws on empty or non-numeric text. The row is recorded before sending so
        // that a confirmation can resend its deal.
        int curInput = int.Parse(inputStr);
        s_DealItem = this;
        NetPlayer.C2S_Deal(m_OilID, curInput, state);
    }

    public void SetAttrMax()
    {
        string oilNumStr = (string)GetAttrVal("m_OilNum", "Text");
        // The smaller of stock and cap is filled in; stock 80 and cap 50 give 50.
        int setNum = Mathf.Min(int.Parse(oilNumStr), m_MaxCount);

        SetAttrVal("m_TradeNum", "InputField", setNum.ToString());
    }

    public void InputChangeValue()
    {
        // An empty field is left empty and not corrected.
        if (m_Input.text.Length <= 0)
        {
            return;
        }
        string inputStr = m_Input.text;

        int num = 0;
        // Input longer than 10 characters is treated as invalid without parsing. Anything below 0
        // or above min(cap, stock) is replaced by that limit, so cap 50, stock 30 and input 45
        // become 30.
        if (inputStr.Length > 10)
        {
            num = -1;
        }
        else
        {
            num = int.Parse(inputStr);
        }

        string oilNumStr = (string)GetAttrVal("m_OilNum", "Text");
        int oilNum = int.Parse(oilNumStr);

        int val = Mathf.Min(m_MaxCount, oilNum);
        if (num < 0 || num > val)
        {
            SetAttrVal("m_TradeNum", "InputField", val.ToString());
        }
    }

    #region IEventListener implementation
    /// <summary>
    /// Handles only message boxes of type 2, the trade confirmation; only the row that sent the deal confirms it.
    /// </summary>
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog)
        {
            return;
        }
        if (state == GEventTypeState.ShowMessBox)
        {
            int nType = (int)objects[0];
            if (nType == 2)
            {
                CMessageBox.Instance().ShowMessageBox((string)objects[1], 2);
            }
        }
        if (state == GEventTypeState.MessageBoxOK)
        {
            int nType = (int)objects[0];
            if (nType == 2 && s_DealItem == this)
            {
                SendDeal(1);
            }
        }
    }
    #endregion

    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 1:
                ToolsCardData tool = ToolsCard.Instance().FindDataByType(2, 2, 0);
                // The card is offered only while this row cools down; otherwise the deal goes on.
                if (tool != null && m_CDTimeFlag == 1)
                {
                    CDealMessage.Instance().ShowDealMessage("是否使用一张刷新CD卡来刷新交易？", 2, 2, 0);
                    CTradeDlg.SetShow(true);
                }
                else
                {
                    Deal();
                }
                break;
            case 2:
                // Fills the input with the largest allowed amount.
                SetAttrMax();
                break;
            default:
                break;
        }
    }
}
