// Stands in for the platform sign-in SDK (JKSDK). ShowLogin asks for a sign-in; the configured
// user (environment variables JKSDK_NAME and JKSDK_OPENID, defaults "player" and
// "player-openid") is reported to the listener later, on a following frame on the main thread,
// from a hidden object's Update.
// With GAME_DEBUG_LOGIN=1 (the debug build's login, run without the platform) nobody is reported.
using System;
using UnityEngine;

public class JKSDK
{
    static JKSDK s_Instance;
    Action<string, string> m_OnLogin;
    Action m_OnLogout;
    volatile bool m_LoginPending;
    JKSDKAgent m_Agent;

    public static JKSDK Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new JKSDK();
            }
            return s_Instance;
        }
    }

    public void Init()
    {
        if (m_Agent == null)
        {
            GameObject go = new GameObject("[JKSDK]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            m_Agent = go.AddComponent<JKSDKAgent>();
        }
    }

    public void ShowLogin()
    {
        Init();
        // The debug build's login (GAME_DEBUG_LOGIN=1) runs without the platform: no one signs in here.
        m_LoginPending = Environment.GetEnvironmentVariable("GAME_DEBUG_LOGIN") != "1";
    }

    public void SetListener(Action<string, string> onLogin, Action onLogout)
    {
        m_OnLogin = onLogin;
        m_OnLogout = onLogout;
    }

    internal void Tick()
    {
        if (!m_LoginPending || m_OnLogin == null)
        {
            return;
        }
        m_LoginPending = false;
        m_OnLogin(Setting("JKSDK_NAME", "player"), Setting("JKSDK_OPENID", "player-openid"));
    }

    static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }
}

public class JKSDKAgent : MonoBehaviour
{
    void Update()
    {
        JKSDK.Instance.Tick();
    }
}
