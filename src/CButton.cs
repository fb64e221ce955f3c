/*
 * Drives a Button from bound data and from its click configuration. DataCB compares the bound
 * value's text with m_BtnShowStep.FunAgr to show or enable the button. On a click, OnMessage runs
 * m_BtnOrderStep: it either opens or closes a dialog, or sends a network message whose arguments
 * are read from the data UpdateData kept. For that message, m_OrderArgStep is cut into groups at
 * End markers, each group is handed to m_DataCoroutinue, and ServiceDataCB stores each value it
 * yields in the next argument slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//	按钮 显示逻辑 调用消息， 直接发送消息对话框不方便
public class CButton : CComponentBase
{
    public enum BtnClickOrder
    {
        OpenDlg,
        CallService,
        OpenOrCloseDlg,
        CloseDlg,
    }

    public enum BtnShowOrder
    {
        SetVisible,
        SetClickable,

        Null,
    }

    [System.Serializable]
    public class CBtnShowOrder
    {
        public BtnShowOrder FunName;
        public string FunAgr;
    }

    [System.Serializable]
    public class CBtnClickOrder
    {
        public BtnClickOrder OrderName;
        public string OrderAgr;
    }

    Button m_Btn;

    //按钮显示命令
    public CBtnShowOrder m_BtnShowStep;
    //按钮点击命令
    public CBtnClickOrder m_BtnOrderStep;

    // 发送消息 参数 配置
    public CUIOrder[] m_OrderArgStep;
    /// <summary>
    /// Message arguments: slot 0 holds the message id, and later slots hold the values
    /// ServiceDataCB receives, in the order they arrive.
    /// </summary>
    object[] m_CallServiceArgs;
    int m_ArgIndex = 1;

    protected override void Init()
    {
        if (m_Btn != null)
            return;
        m_Btn = GetComponent<Button>();
        if (m_Btn == null)
        {

            Utility.Log("-----------------------    " + m_Name + "   找不到Button ！！！！！");
        }
    }

    public override void UpdateData(Dictionary<string, object> result)
    {
        // Kept for OnMessage, which sends nothing while this is null.
        m_Result = result;
        base.UpdateData(result);
    }

    protected override void DataCB(object result)
    {
        if (m_BtnShowStep.FunName == BtnShowOrder.Null)
        {
            return;
        }

        if (m_BtnShowStep.FunName == BtnShowOrder.SetVisible)
        {
            // For example, with FunAgr "1" the object is shown when the bound value prints as "1"
            // and hidden for anything else.
            m_MyObj.SetActive(result.ToString().Equals(m_BtnShowStep.FunAgr));
        }
        else if (m_BtnShowStep.FunName == BtnShowOrder.SetClickable)
        {
            m_Btn.interactable = (result.ToString().Equals(m_BtnShowStep.FunAgr));
        }
    }

    //按钮被点击回调
    public override void OnMessage(int msgid)
    {
        // For CallService, the click needs data from UpdateData and a non-empty OrderAgr; without
        // them it returns without sending.
        if (m_BtnOrderStep.OrderName == BtnClickOrder.CallService)
        {
            if (m_Result == null)
                return;

            var str = m_BtnOrderStep.OrderAgr;

            if (str == null || str == string.Empty)
                return;

            // OrderAgr is "name,id", so "Bag,12" sends to "Bag" with id 12; a missing or
            // non-numeric second field throws.
            string[] orders = str.Split(',');
            string name = orders[0];

            int msg = int.Parse(orders[1]);

            //需要提取的服务器请求数据
            List<CUIOrder[]> ListCUIOrders = new List<CUIOrder[]>();
            //临时
            List<CUIOrder> cs = new List<CUIOrder>();

            // The orders up to each End marker form one group, and orders after the last End are
            // not used.
            foreach (CUIOrder item in m_OrderArgStep)
            {
                if (item.OrderName != UIDataOrder.End)
                {
                    cs.Add(item);
                }
                else
                {
                    ListCUIOrders.Add(cs.ToArray());
                    cs = new List<CUIOrder>();
                }
            }

            // Each click gets a fresh array, one slot per group plus the id (two groups give
            // length 3), and m_ArgIndex is reset to 1 so values fill it from the first slot after
            // the id.
            m_CallServiceArgs = new object[ListCUIOrders.Count + 1];
            m_ArgIndex = 1;
            m_CallServiceArgs[0] = msg;
            //取出服务器请求数据中的参数
            foreach (CUIOrder[] item in ListCUIOrders)
            {
                GetServiceData(item, m_Result);
            }

            // Sent right after the Start calls return, carrying whatever ServiceDataCB has written
            // by then.
            SGNetWork.Instance().SendObject(name, m_CallServiceArgs);
        }
        else if (m_BtnOrderStep.OrderName == BtnClickOrder.OpenDlg
            || m_BtnOrderStep.OrderName == BtnClickOrder.OpenOrCloseDlg
            || m_BtnOrderStep.OrderName == BtnClickOrder.CloseDlg)
        {
            // The first field is the dialog type. OpenDlg and ShowOrCloseDlg get the remaining
            // fields as the tab indices.
            string[] orders = m_BtnOrderStep.OrderAgr.Split(',');

            int dlgtype = int.Parse(orders[0]);
            string[] args;
            // For example, "5,0,2" gives dialog type 5 with args {"0","2"}, while "5" alone gives
            // an empty array; CloseDlg ignores the args.
            if (orders.Length > 1)
            {
                args = new string[orders.Length - 1];
                for (int i = 1; i < orders.Length; i++)
                {
                    args[i - 1] = orders[i];
                }
            }
            else
            {
                args = new string[0];
            }

            if (m_BtnOrderStep.OrderName == BtnClickOrder.OpenDlg)
            {
                DialogManager._instance.ShowDlg(dlgtype, args);
            }
            else if (m_BtnOrderStep.OrderName == BtnClickOrder.CloseDlg)
            {
                DialogManager._instance.CloseDlg(dlgtype);
            }
            else
            {
                DialogManager._instance.ShowOrCloseDlg(dlgtype, args);
            }
        }
    }

    protected void ServiceDataCB(object result)
    {
        m_CallServiceArgs[m_ArgIndex] = result;
        m_ArgIndex++;
    }

    private void GetServiceData(CUIOrder[] argOrders, Dictionary<string, object> result)
    {
        // An empty group, from two End markers in a row, starts no request and fills no slot.
        if (argOrders == null || argOrders.Length <= 0)
            return;

        m_DataCoroutinue.Start(result, argOrders, ServiceDataCB,m_Index,m_ContrastVal);
    }

    public override void DeleteAll()
    {
        // Clears the stored data, so CallService clicks do nothing until UpdateData runs again.
        m_Result = null;
        base.DeleteAll();
        
    }
}
