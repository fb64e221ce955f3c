/*
 * Each test builds its own setup in the constructor, in order: Host.Init on a fresh temp folder,
 * the bundled package unpacked into that folder's Assets, a CResources and the data orders added
 * only when absent, and a new DialogManager whose three UI roots hang under one canvas. Dispose
 * undoes these steps and restores the saved manager. Tests push CDialogs through that manager with
 * the Stack and Has helpers. They read rows with RowTexts and press buttons with Click. The socket
 * test reads a request frame off a loopback listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

// Table-driven dialogs: DialogManager's stacking, CDialog's tabs and widgets fed from the package's
// data tables, CButton's actions. Each test gets its own dialog manager, UI roots and data folder
// (the bundled package unpacked there) and leaves the engine as it found it.
[Collection("Engine")]
public class DialogTests : IDisposable
{
    /// <summary>
    /// ShowDlg and CButton reach this dialog by id through its table row, while Stack passes the
    /// prefab path directly and gives its dialogs their own ids (901–905).
    /// </summary>
    const int AchievementDlg = 10;
    const string AchievementUrl = "Achievement/AchievementDlg";

    /// <summary>
    /// The "N" format gives 32 hex digits with no dashes, so every instance gets its own folder;
    /// Dispose deletes it recursively.
    /// </summary>
    readonly string m_Data = Path.Combine(Path.GetTempPath(), "dialogs_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Saved so Dispose can put back whatever manager existed before this test.
    /// </summary>
    readonly DialogManager m_OldManager = DialogManager._instance;
    readonly DialogManager m_Dlgs;
    readonly GameObject m_Canvas;
    readonly CResources m_MyResources;
    /// <summary>
    /// Read through reflection on a private static field; this one dictionary reference serves both
    /// the Count check and the Clear in Dispose.
    /// </summary>
    readonly IDictionary m_Orders = (IDictionary)typeof(CDataCoroutinue)
        .GetField("s_AllOrder", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    /// <summary>
    /// True only when this instance registered the orders, so Dispose clears only what it added.
    /// </summary>
    readonly bool m_MyOrders;

    public DialogTests()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        Host.Init(m_Data, dir, dir);
        Host.RealTime = false;
        // The dialog prefabs and cfg tables the tests read are loaded from this unpacked copy
        // under the temp folder.
        ZipUtil.Unzip(Path.Combine(dir, "assets/Assets_0_0_0.pak"), Path.Combine(m_Data, "Assets"));
        // A CResources made here is remembered and destroyed in Dispose; when one already exists,
        // m_MyResources stays null and the existing one is left alone.
        if (CResources.Instance() == null)
        {
            m_MyResources = new GameObject("Resources").AddComponent<CResources>();
        }
        // CGame.Init registers the data orders once per process; a boot in another test may have.
        m_MyOrders = m_Orders.Count == 0;
        if (m_MyOrders)
        {
            CDataCoroutinue.InitOrder();
        }
        // Cleared before Instance() so the tests work on their own manager; the saved one returns
        // in Dispose.
        DialogManager._instance = null;
        m_Dlgs = DialogManager.Instance();
        // All three roots are children of this canvas, so destroying it in Dispose removes them
        // and any dialog left under them.
        m_Canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        m_Dlgs.m_BottomUI = UIRoot("BottomUI");
        m_Dlgs.m_MiddleUI = UIRoot("MiddleUI");
        m_Dlgs.m_TopUI = UIRoot("TopUI");
    }

    public void Dispose()
    {
        // Runs while the roots still exist and before the old manager is put back.
        m_Dlgs.DelAllDlg();
        DialogManager._instance = m_OldManager;
        if (m_MyOrders)
        {
            m_Orders.Clear();
        }
        Object.Destroy(m_Canvas);
        if (m_MyResources != null)
        {
            Object.Destroy(m_MyResources.gameObject);
        }
        // Object.Destroy is deferred, so one engine step lets the destruction happen before the
        // folder is deleted.
        Host.Step();
        Directory.Delete(m_Data, true);
    }

    GameObject UIRoot(string name)
    {
        // worldPositionStays false keeps the root's local layout under the canvas.
        GameObject root = new GameObject(name, typeof(RectTransform));
        root.transform.SetParent(m_Canvas.transform, false);
        return root;
    }

    /// <summary>
    /// Layer, delete and hide flags are set before AddDlg because AddDlg stacks by them; the tab is
    /// chosen afterwards.
    /// </summary>
    CDialog Stack(int id, int layer, int delOther, int hideOther)
    {
        CDialog dlg = CDialogBase.CreateDialog<CDialog>(m_Dlgs.m_MiddleUI, AchievementUrl);
        dlg.m_DlgId = id;
        dlg.m_Layer = layer;
        dlg.m_DelOther = delOther;
        dlg.m_HideOther = hideOther;
        m_Dlgs.AddDlg(dlg);
        dlg.ChangeTab(new[] { "1" });
        return dlg;
    }

    /// <summary>
    /// Checks identity, not just the id, so a later dialog reusing id 904 does not make an earlier
    /// one count as present.
    /// </summary>
    bool Has(CDialog dlg)
    {
        CDialogBase found;
        return m_Dlgs.TryGetDlg(dlg.m_DlgId, out found) && found == dlg;
    }

    static List<string> RowTexts(CDialogBase dlg, string list, string widget)
    {
        // Asserting the list is shown first makes a hidden tab fail with its name;
        // GetComponentsInChildren skips inactive children by default, so hidden rows are not
        // returned.
        Transform t = dlg.transform.Find(list);
        Assert.True(t.gameObject.activeInHierarchy, list + " is not shown");
        return t.GetComponentsInChildren<Text>().Where(x => x.name == widget).Select(x => x.text).ToList();
    }

    static void Click(Component owner, string name = null)
    {
        Transform t = name == null ? owner.transform : owner.transform.Find(name);
        // Button.OnPointerClick fires onClick only for a left-button event on an active,
        // interactable button; a new PointerEventData defaults to the left button.
        t.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    // A new layer starts a group on top and hides the one below when it hides others; the same layer
    // joins the top group; closing the top group shows the one below again; a dialog that deletes
    // others closes the first group of its layer and every group above it.
    [Fact]
    public void StackingHidesShowsAndDeletesGroups()
    {
        CDialog main = Stack(901, 1, 0, 0);
        CDialog popup = Stack(902, 2, 0, 1);
        CDialog popup2 = Stack(903, 2, 0, 0);
        Assert.False(main.gameObject.activeSelf);
        // Same layer, no hiding, so popup2 joins popup's group index.
        Assert.Equal(popup.DLG_IDX, popup2.DLG_IDX);

        CDialog top = Stack(904, 3, 0, 1);
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(popup2.gameObject.activeSelf);
        m_Dlgs.CloseDlg(904);
        Assert.False(Has(top));
        Assert.True(popup.gameObject.activeSelf && popup2.gameObject.activeSelf);
        Assert.False(main.gameObject.activeSelf);

        top = Stack(904, 3, 0, 0);
        // Layer 2 with delOther set removes popup's group and every group above it (904), leaving
        // main's group, so other lands at index 1.
        CDialog other = Stack(905, 2, 1, 0);
        Assert.False(Has(popup) || Has(popup2) || Has(top));
        Assert.True(Has(main) && Has(other));
        Assert.Equal(1, other.DLG_IDX);

        // Everything is hidden first, so CheckMainDlg alone brings back main while other stays
        // hidden.
        m_Dlgs.SetAllDlgActive(false, false);
        m_Dlgs.CheckMainDlg();
        Assert.True(main.gameObject.activeSelf);
        Assert.False(other.gameObject.activeSelf);
        m_Dlgs.DelTop();
        Assert.False(Has(other));
        m_Dlgs.DelAllDlg();
        Assert.False(Has(main));
    }

    // The achievement dialog opens by id from Lua with its j_DlgPath row: tab 1 lists the achievement
    // table's names and descriptions; its tab button switches to tab 2 with the rewards.
    [Fact]
    public void DialogByIdFillsItsTabsFromTheTable()
    {
        Assert.Equal(string.Empty, m_Dlgs.GetUITabName(AchievementDlg));
        CDialogBase dlg;
        using (XLua.LuaEnv lua = new XLua.LuaEnv())
        {
            // The Lua table {'1'} is the tab list; the returned dialog is taken from the first
            // result before the Lua environment is disposed.
            dlg = (CDialogBase)lua.DoString("return CS.DialogManager.Instance():ShowDlg(" + AchievementDlg + ", {'1'})")[0];
        }
        Assert.Same(m_Dlgs.m_MiddleUI.transform, dlg.transform.parent);

        CDataManager data = CDataManager.Instance();
        object[] rows = (object[])data.GetData("cfg_achievement.json", "data");
        Assert.Equal(rows.Select(r => (string)((Dictionary<string, object>)r)["str_name"]), RowTexts(dlg, "m_list_1", "li_name"));
        Assert.Equal(data.GetListIndexData("cfg_achievement.json", "data", 1, "str_dec"), RowTexts(dlg, "m_list_1", "li_dec")[1]);
        Assert.False(dlg.transform.Find("m_list_2").gameObject.activeSelf);

        Click(dlg, "t_tab_2");
        Assert.False(dlg.transform.Find("m_list_1").gameObject.activeSelf);
        // The first reward row shows the label prefix followed by the first table row's int_gold.
        Assert.Equal("金币 +" + data.GetListIndexData("cfg_achievement.json", "data", 0, "int_gold"), RowTexts(dlg, "m_list_2", "li_gold")[0]);

        Click(dlg, "m_close");
        CDialogBase found;
        Assert.False(m_Dlgs.TryGetDlg(AchievementDlg, out found));
    }

    // A CButton enabled by a watched cache value toggles the dialog (its tab from the order) and
    // sends a request built from the dialog's data, as SGNetWork puts it on the wire.
    [Fact]
    public void ButtonTogglesDialogAndSendsRequestFromData()
    {
        GameObject go = new GameObject("m_use", typeof(RectTransform), typeof(Button));
        go.transform.SetParent(m_Dlgs.m_BottomUI.transform, false);
        CButton btn = go.AddComponent<CButton>();
        // Gold is read from the player cache; the ValueChange callback on the same key reruns the
        // show step whenever SetTableValue changes it, so gold 0 leaves the button off and gold 5
        // turns it on.
        btn.m_OrderStep = new[] { Order(UIDataOrder.GetValueByCache, "player,gold") };
        btn.m_CallBack = new[] { new CCallBackOrder { OrderName = CallBackOrder.ValueChange, OrderAgr = "player,gold" } };
        btn.m_BtnShowStep = new CButton.CBtnShowOrder { FunName = CButton.BtnShowOrder.SetClickable, FunAgr = "5" };
        // Argument "10,2" means the dialog with id 10, opened on tab 2; a second click closes it.
        btn.m_BtnOrderStep = new CButton.CBtnClickOrder { OrderName = CButton.BtnClickOrder.OpenOrCloseDlg, OrderAgr = AchievementDlg + ",2" };
        // Two argument groups, each ended by End: int_id from the service data (7, from
        // UpdateData) and gold from the cache (5).
        btn.m_OrderArgStep = new[] { Order(UIDataOrder.GetValueByService, "int_id"), Order(UIDataOrder.End, ""),
            Order(UIDataOrder.GetValueByCache, "player,gold"), Order(UIDataOrder.End, "") };
        go.GetComponent<Button>().onClick.AddListener(() => btn.OnMessage(0));
        btn.InitAll();
        btn.Reload();
        CDataManager.Instance().SetTableValue("player", "gold", 0);
        btn.UpdateData(new Dictionary<string, object> { { "int_id", 7 } });
        Assert.False(go.GetComponent<Button>().interactable);
        CDataManager.Instance().SetTableValue("player", "gold", 5);
        Assert.True(go.GetComponent<Button>().interactable);

        Click(btn);
        CDialogBase dlg;
        Assert.True(m_Dlgs.TryGetShowingDlg(AchievementDlg, out dlg));
        Assert.True(dlg.transform.Find("m_list_2").gameObject.activeSelf);
        Assert.False(dlg.transform.Find("m_list_1").gameObject.activeSelf);
        Click(btn);
        Assert.False(m_Dlgs.TryGetDlg(AchievementDlg, out dlg));

        // The protocol tables are registered only when empty and cleared in finally only in that
        // case.
        bool myProtocol = Netprotocol.Instance().GetS2CProtocol().Count == 0;
        if (myProtocol)
        {
            CNetProtocol.Init();
        }
        // Port 0 lets the system choose a free port, read back from LocalEndpoint.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        SGNetWork net = SGNetWork.Instance();
        try
        {
            net.Closed();
            net.SetIPAndPort("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            Assert.True(net.ConnectionNet());
            using (Socket client = server.AcceptSocket())
            {
                btn.m_BtnOrderStep = new CButton.CBtnClickOrder { OrderName = CButton.BtnClickOrder.CallService, OrderAgr = "c2sUseItem," + (int)EnumProtocol.c2sUseItem };
                Click(btn);
                // A timeout makes a missing frame fail the test instead of blocking.
                client.ReceiveTimeout = 20000;
                // The frame is a 2-byte big-endian length (12) followed by three 4-byte big-endian
                // ints: the protocol id, 7 and 5. Receive may return fewer bytes, hence the loop.
                byte[] frame = new byte[2 + 12];
                for (int got = 0; got < frame.Length; )
                {
                    got += client.Receive(frame, got, frame.Length - got, SocketFlags.None);
                }
                Assert.Equal(new[] { 12, (int)EnumProtocol.c2sUseItem, 7, 5 },
                    new[] { frame[0] << 8 | frame[1], BigEndian(frame, 2), BigEndian(frame, 6), BigEndian(frame, 10) });
            }
        }
        finally
        {
            net.Closed();
            server.Stop();
            if (myProtocol)
            {
                Netprotocol.Instance().GetS2CProtocol().Clear();
            }
        }
    }

    // Service data reaches the callback a dialog tab registered with the tab alone, under the key
    // "dlgId_tab" that the callback removes itself with.
    [Fact]
    public void ServiceDataKeysMeet()
    {
        CDataManager data = CDataManager.Instance();
        List<string> keys = new List<string>();
        // The callback removes itself with the composite key, so the second SetServiceData adds
        // nothing and keys holds one entry.
        data.AddSericeCB(77, "2_1", (key, result) => { keys.Add(key); data.RemoveServiceCB(77, key); });
        data.SetServiceData(77, "2_1", new Dictionary<string, object>());
        data.SetServiceData(77, "2_1", new Dictionary<string, object>());
        Assert.Equal(new[] { "77_2_1" }, keys);
        Assert.True(data.CheckServiceData("77_2_1"));
        // Clearing by the dialog id alone removes the "77_2_1" entry.
        data.ClearServiceData("77");
        Assert.False(data.CheckServiceData("77_2_1"));
    }

    static CUIOrder Order(UIDataOrder name, string arg)
    {
        return new CUIOrder { OrderName = name, OrderAgr = arg };
    }

    static int BigEndian(byte[] b, int i)
    {
        // The first byte is the most significant; bytes 0,0,0,7 give 7.
        return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }
}
