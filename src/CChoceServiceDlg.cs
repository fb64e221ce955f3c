/*
 * Server-selection dialog shown before login. On reload it registers itself as the shared
 * instance, caches the button background image, shows the "connecting" state and asks CGame to
 * connect to the login server. Picking a dropdown entry stores a login address in Global.s_LoginIP
 * and reconnects. ConnectService switches the tip text, image colour and control availability
 * according to the connection outcome. The static SetShow builds the dialog on the bottom UI layer
 * the first time and afterwards only reactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CChoceServiceDlg : CUnityDialog
{
    public static CChoceServiceDlg g_ChoceServiceDlg;
    Image m_Img;
    public CChoceServiceDlg()
        : base()
    {
    }

    public override void InitAll()
    {
        base.InitAll();
        // Same layer and flag values as CLoginDlg.InitAll, so the two login-stage dialogs are set
        // up alike.
        this.m_Layer = 2;
        this.m_DelOther = 0;
        this.m_HideOther = 1;
    }

    public override void Reload()
    {
        base.Reload();
        g_ChoceServiceDlg = this;
        GameObject imgObj = GetGameObj("m_BtnBg");
        m_Img = imgObj.GetComponent<Image>();

        // Controls start disabled, so nothing can be picked until a later ConnectService(true)
        // re-enables them.
        ConnectService(false);
        CGame.Instance().ConnectLogin();
    }

    public override void OnMessage(int msgid)
    {
        // EXIT swaps this dialog for the login dialog. Every other message is treated as a server
        // choice, with the index read from the dropdown.
        if (msgid == Cmsgid_Choce.EXIT)
        {
            SetShow(false);
            CLoginDlg.SetShow(true);
        }
        else
        {
            Dropdown sel = m_AllAttr["m_ServerList"].GetComponent<Dropdown>();
            ChoceService(sel.value);
        }           
    }
    void ChoceService(int idx)
    {
        // Indexes 0 and 2 map to the same address. Any index above 3 leaves s_LoginIP unchanged
        // but still triggers a reconnect.
        if (idx == 0)
        {
            Global.s_LoginIP = "172.16.10.69";
        }
        else if (idx == 1)
        {
            Global.s_LoginIP = "203.0.113.10";
        }
        else if (idx == 2)
        {
            Global.s_LoginIP = "172.16.10.69";
        }
        else if (idx == 3)
        {
            Global.s_LoginIP = "172.16.10.115";
        }

        ConnectService(false);
        CGame.Instance().ConnectLogin();
    }

    /// <summary>
    /// With succ true the tip reads "Complete" and both controls are enabled. With false the tip
    /// shows the connecting text and both controls are disabled.
    /// </summary>
    public void ConnectService(bool succ)
    {
        if (succ)
        {
            SetAttrVal("m_Tips", "Text", "Complete");
            m_Img.color = new Color(255, 255, 255);
        }
        else
        {
            SetAttrVal("m_Tips", "Text", "Connecting...");
            m_Img.color = new Color(0, 0, 0);
        }
        SetAttrEnable("m_EnterBtn", "Button", succ);
        SetAttrEnable("m_ServerList", "DropDown", succ);
    }

    public override void ReleaseAll()
    {
        // Clearing the static reference lets SetShow(true) build a fresh dialog the next time it
        // is called.
        g_ChoceServiceDlg = null;
        base.ReleaseAll();
    }

    public static void SetShow(bool show)
    {
        if(show)
        {
            // UnityEngine.Object's bool conversion treats a destroyed dialog as missing, as well
            // as a null reference.
            if (!g_ChoceServiceDlg)
            {
                g_ChoceServiceDlg = CDialogBase.CreateDialog<CChoceServiceDlg>(CGame.Instance().m_BottomUI, "Login/ChoceServiceDlg");
                DialogManager.Instance().AddDlg(g_ChoceServiceDlg);
            }
            else
            {
                if (!g_ChoceServiceDlg.m_MyObj.activeSelf)
                {
                    g_ChoceServiceDlg.m_MyObj.SetActive(true);
                }
            }
        }
        else
        {
            if (g_ChoceServiceDlg)
            {
                // The static reference is cleared here on hide, and also in ReleaseAll.
                DialogManager.Instance().DelDlg(g_ChoceServiceDlg);

                g_ChoceServiceDlg = null;
            }
        }
    }
}
