/*
 * Account login dialog with login and register buttons, shown on the bottom UI layer. Both buttons
 * send a message that first checks for a non-empty name and password before calling NetLogin. A
 * successful login request also stores the name in PlayerPrefs, and SetShow pre-fills the name
 * field from there when it first creates the dialog. ConnectService enables or disables both
 * buttons according to the server connection.
 */
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CLoginDlg : CUnityDialog
{
    public static CLoginDlg g_LoginDlg = null;
    public CLoginDlg()
        : base()
    {
    }

    public override void InitAll()
    {
        base.InitAll();
        this.m_Layer = 2;
        this.m_DelOther = 0;
        this.m_HideOther = 1;
    }

    public override void Reload()
    {
        base.Reload();
        // The dialog is placed at the world origin each time it reloads.
        this.m_MyTran.position = Vector3.zero;
        g_LoginDlg = this;
        SetAttrVal("m_Tips", "Text", "");
    }

    public override void ReleaseAll()
    {
        g_LoginDlg = null;
        base.ReleaseAll();
    }

    public override void OnMessage(int msgid)
    {
        // The name is checked first, then the password. Either one being empty shows a tip and
        // returns before any network call for both login and register.
        string loginName = (string)GetAttrVal("m_LoginName", "InputField");
        if (loginName.Length <= 0)
        {
            SetAttrVal("m_Tips", "Text", "Please Enter Your Name");            
            return;
        }

        string pass = (string)GetAttrVal("m_Pwd", "InputField");
        if (pass.Length <= 0)
        {
            SetAttrVal("m_Tips", "Text", "Password is 123456");
            return;
        }
        SetAttrVal("m_Tips", "Text", "Please Wait For Connect");
        // The "please wait" tip is set before the message id is checked, so it shows even for an
        // id that matches neither branch.
        if (msgid == Cmsgid_Login.LOGIN)
        {
            // The name is saved before the request is sent, so it is remembered whether or not the
            // login succeeds.
            PlayerPrefs.SetString("LoginUserName", loginName);

             NetLogin.C2S_FastLogin(loginName, pass);
        }
        else if (msgid == Cmsgid_Login.REGISTER)
        {
            NetLogin.C2S_Rregister(loginName, pass);
        }       
    }

    public void ConnectService(bool succ)
    {
        SetAttrEnable("m_LoginBtn", "Button", succ);
        SetAttrEnable("m_RregisterBtn", "Button", succ);
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (!g_LoginDlg)
            {
                g_LoginDlg = CDialogBase.CreateDialog<CLoginDlg>(CGame.Instance().m_BottomUI, "Login/LoginDlg");
                DialogManager.Instance().AddDlg(g_LoginDlg);
                // PlayerPrefs.GetString returns an empty string for a missing key, so the field is
                // filled with "" on first run.
                string loginUserName = PlayerPrefs.GetString("LoginUserName");
                if(loginUserName != null)
                {
                    g_LoginDlg.SetAttrVal("m_LoginName", "InputField", loginUserName);
                }
            }
            else
            {
                if (!g_LoginDlg.m_MyObj.activeSelf)
                {
                    g_LoginDlg.m_MyObj.SetActive(true);
                }
            }
        }
        else
        {
            if (g_LoginDlg)
            {
                DialogManager.Instance().DelDlg(g_LoginDlg);
                g_LoginDlg = null;
            }
        }
    }
}
