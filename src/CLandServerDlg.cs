/*
 * Login dialog for the central server. Its land button asks CGame to connect to the login server,
 * and a failed login simply triggers another connect. It listens on CEventMessageManager for
 * connection events from registration in InitAll until DeleteAll: an unsuccessful ConnetServerInf
 * re-enables the land and sign buttons, and ConnetServerFail re-enables the land button. The
 * dialog lives on the middle UI layer, created through Instance() or SetShow, and m_Instance is
 * cleared by both DeleteAll and SetShow(false).
 */
using UnityEngine;
using System.Security.Cryptography;
using Ionic.Zip;
using System.Timers;
using System.Runtime.CompilerServices;

//中心服务器登陆界面，连接上后直接连服务器获取数据
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CLandServerDlg : CUnityDialog,IEventListener
{
    static CLandServerDlg m_Instance = null;

    public UnityEngine.UI.Button g_bLandBtn;
    public UnityEngine.UI.Button g_bSignBtn;
    int m_iLoginIndex = 0;

    /// <summary>
    /// Lazily creates and registers the dialog, so calling Instance() alone makes it appear.
    /// </summary>
    public static CLandServerDlg Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = CDialogBase.CreateDialog<CLandServerDlg>(CGame._instance.m_MiddleUI, "Login/LandServerDlg");
            DialogManager.Instance().AddDlg(m_Instance);    
        }

        return m_Instance;
    }

    public override void InitAll()
    {
        base.InitAll();
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
    }

    public override void Reload()
    {
        base.Reload();

        // Both buttons are usable whenever the dialog reloads.
        g_bLandBtn.enabled = true;
        g_bSignBtn.enabled = true;
    }

    public void ConnectLogin()
    {
        CGame.Instance().ConnectLogin();
    }

    public void LoginConnectFail() //登陆游戏服务器失败
    {
        ConnectLogin(); //重连服务器
    }

    public override void DeleteAll()
    {
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
        base.DeleteAll();
        m_Instance = null;
    }

    public override void OnMessage(int msgid)
    {
        // LAND starts a login-server connection. SIGN has no handling here.
        if (msgid == Cmsgid_Land.LAND)
        {

            Utility.Log("=====Login In=====");
            this.ConnectLogin();
        }
        else if (msgid == Cmsgid_Land.SIGN)
        {
            
        }
    }

    public void ConnectService(bool succ)
    {
        // Only a failed connection touches the buttons. Success leaves them in their current
        // state.
        if (!succ)
        {
            g_bLandBtn.enabled = true;
            g_bSignBtn.enabled = true;
        }
    }

    public void ConnectFail()
    {
        g_bLandBtn.enabled = true;
    }

    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type == GEventType.ConnetServer)
        {
            // objects[0] is cast to bool for every ConnetServer event, including the failure
            // state, where the value is not used.
            bool isSucc = (bool)objects[0];
            switch (state)
            {
                case GEventTypeState.ConnetServerInf:
                    ConnectService(isSucc);
                    break;
                case GEventTypeState.ConnetServerFail:
                    ConnectFail();
                    break;
            }
        }
    }

    public static void SetShow(bool show)
    {
        if(show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CLandServerDlg>(CGame._instance.m_MiddleUI, "Login/LandServerDlg");
                DialogManager.Instance().AddDlg(m_Instance);
            }
            else
            {
                m_Instance.SetActive(true);
            }
        }
        else
        {
            if (m_Instance != null)
            {
                DialogManager.Instance().DelDlg(m_Instance);  
            }
            // The reference is cleared even when nothing was open, and DeleteAll clears it again.
            m_Instance = null;
        }
    }
}
