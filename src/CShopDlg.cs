using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

/// <summary>
/// Building shop (prefab "Shop/ShopDlg", opened by NetPlayer.S2C_ExtraBuilding): lists the shop
/// rows of one tab that ShopData.IsQualifiedScene allows in the current town; buying one closes
/// the shop and starts placing that building.
/// </summary>
public class CShopDlg : CUnityDialog
{
    private static CShopDlg m_Instance = null;
    /// <summary>
    /// Shop table rows, read once from PATH_Shop ("data" array of ShopData rows).
    /// </summary>
    private static List<ShopData> s_ShopLst = null;
    const string PATH_Shop = "cfg_shop.json";

    public GameObject g_Content;

    private List<CShopItem> m_Items = new List<CShopItem>();
    /// <summary>
    /// Extra buildings the player may buy from the black market, by building id and count.
    /// </summary>
    private Dictionary<int, int> m_Extra = new Dictionary<int, int>();

    public static CShopDlg Instance()
    {
        return m_Instance;
    }

    public static void Show(ShopType type, Dictionary<int, int> extra)
    {
        // The shop lists what fits the current town, so there is nothing to show outside one.
        if (CTown.instance == null)
        {
            Utility.Log("CShopDlg.Show: no town");
            return;
        }
        if (m_Instance == null)
        {
            m_Instance = CreateDialog<CShopDlg>(CGame.Instance().m_MiddleUI, "Shop/ShopDlg");
            DialogManager._instance.AddDlg(m_Instance);
        }
        m_Instance.m_Extra = extra != null ? extra : new Dictionary<int, int>();
        m_Instance.ShowTab(1);
    }

    public static void Hide()
    {
        if (m_Instance != null)
        {
            DialogManager._instance.DelDlg(m_Instance);
        }
    }

    static List<ShopData> GetShopLst()
    {
        if (s_ShopLst == null)
        {
            s_ShopLst = new List<ShopData>();
            JsonObject obj = CPackage.LoadJson(PATH_Shop);
            JsonArray arrData = obj["data"] as JsonArray;
            foreach (JsonObject jdata in arrData)
            {
                s_ShopLst.Add(new ShopData(jdata));
            }
        }
        return s_ShopLst;
    }

    /// <summary>
    /// Rebuilds the item list with the qualified rows of one tab.
    /// </summary>
    public void ShowTab(int tab)
    {
        ReleaseItems();
        List<ShopData> lst = GetShopLst();
        for (int i = 0; i < lst.Count; i++)
        {
            ShopData row = lst[i];
            if (row.g_TabIndex != tab || !row.IsQualifiedScene(CTown.instance.TownID, m_Extra))
            {
                continue;
            }
            BuildingBaseData data = TBDatabase.GetBuildingData(row.g_BuildingId);
            if (data == null)
            {
                Utility.Log("CShopDlg: no building " + row.g_BuildingId);
                continue;
            }
            CShopItem item = CreateDialog<CShopItem>(g_Content, "Shop/ShopItem");
            item.SetData(data);
            m_Items.Add(item);
        }
    }

    /// <summary>
    /// Closes the shop and puts a placement preview of the building on the nearest free cell;
    /// the command bar of the selected preview then confirms or cancels it.
    /// </summary>
    public void Buy(int tid)
    {
        Hide();
        CBuilding script = CGround.g_Instance.BuildingAdd(tid);
        if (!CGround.g_Instance.MoveToVacantTilePos(script))
        {
            CTipsManager.ShowNormalTips("没有空地");
        }
        script.CheckLandable();
        CTown.instance.BuildingSelect(script);
    }

    /// <summary>
    /// Button 0 closes the shop; buttons 1 and up open that tab.
    /// </summary>
    public override void OnMessage(int msgid)
    {
        if (msgid == 0)
        {
            Hide();
        }
        else
        {
            ShowTab(msgid);
        }
    }

    void ReleaseItems()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i] != null)
            {
                ReleaseDialog<CShopItem>(m_Items[i].m_MyObj);
            }
        }
        m_Items.Clear();
    }

    public override void ReleaseAll()
    {
        ReleaseItems();
        base.ReleaseAll();
        m_Instance = null;
    }
}
