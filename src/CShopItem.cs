using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One building in the shop (prefab "Shop/ShopItem"): name, price and currency icon; a click
/// buys it through CShopDlg.Buy.
/// </summary>
public class CShopItem : CUnityDialog
{
    public Text g_Name;
    public Text g_Price;
    /// <summary>
    /// Currency icon: image 0 is dollars (cost type 1), image 1 is gems (cost type 2).
    /// </summary>
    public CImageAssetList g_PayIcon;

    private int m_Tid;

    public void SetData(BuildingBaseData data)
    {
        m_Tid = data.g_ID;
        // Every item comes from one prefab; named after its table row, each can be told apart.
        m_MyObj.name = "Buy" + data.g_ID;
        g_Name.text = data.g_Name;
        g_Price.text = CTool.GetCoin(data.g_Coin);
        if (g_PayIcon != null)
        {
            g_PayIcon.UpdateImage(data.g_CostType == (int)BuildPriceType.dimond ? 1 : 0);
        }
    }

    public override void OnMessage(int msgid)
    {
        if (CShopDlg.Instance() != null)
        {
            CShopDlg.Instance().Buy(m_Tid);
        }
    }
}
