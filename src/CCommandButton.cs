using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button of the building command bar (prefab "Tips/CommandButton", created by
/// CCommandDlg.AddButton): a label, an optional price and the command it runs when clicked.
/// </summary>
public class CCommandButton : CUnityDialog
{
    public Text g_Text;
    public Text g_Price;
    /// <summary>
    /// Price row, hidden for commands that cost nothing (PayType.None).
    /// </summary>
    public GameObject g_PriceObj;
    /// <summary>
    /// Currency icon: image 0 is dollars, image 1 is gems.
    /// </summary>
    public CImageAssetList g_PayIcon;

    public CommandType g_CommandType;

    private PayType m_PayType = PayType.None;
    private long m_Price = 0;
    private Action<CommandType> m_OnClick;

    public void SetData(string text, PayType payType, long price, CommandType ct, Action<CommandType> onClick)
    {
        g_CommandType = ct;
        m_PayType = payType;
        m_Price = price;
        m_OnClick = onClick;
        // Every button of the bar comes from one prefab; named after its command, each can be
        // told apart by name (e.g. "Upgrade", "Return").
        m_MyObj.name = ct.ToString();
        SetText(text);
        if (g_PriceObj != null)
        {
            g_PriceObj.SetActive(m_PayType != PayType.None);
        }
        if (g_PayIcon != null && m_PayType != PayType.None)
        {
            g_PayIcon.UpdateImage(m_PayType == PayType.Gold ? 0 : 1);
        }
        UpdatePrice();
    }

    public void SetText(string text)
    {
        g_Text.text = text;
    }

    /// <summary>
    /// Redraws the price; it turns red while the player cannot pay it. Gold prices are checked
    /// against dollars and Dimond prices against gems.
    /// </summary>
    public void UpdatePrice()
    {
        if (g_Price == null || m_PayType == PayType.None)
        {
            return;
        }
        g_Price.text = CTool.GetCoin(m_Price);
        PlayerData player = CWorld.g_instance.g_MyPlayerData;
        long have = m_PayType == PayType.Gold ? player.g_Dollar.m_Value : player.g_Gold.m_Value;
        g_Price.color = have >= m_Price ? Color.white : Color.red;
    }

    /// <summary>
    /// Any button id runs the command; the prefab's button sends 0.
    /// </summary>
    public override void OnMessage(int msgid)
    {
        if (m_OnClick != null)
        {
            m_OnClick(g_CommandType);
        }
    }
}
