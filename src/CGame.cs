/*
 * Drives the client's startup and network lifecycle as one MonoBehaviour, reached through the
 * static _instance. Start either checks resources at once or first unpacks the local package and
 * polls until it is ready. BeginCheckRes then runs HotUpdateManager, whose steps Update follows
 * frame by frame, or it goes straight to FinishCheckRes. FinishCheckRes schedules HideLoading,
 * which runs Init only on success, and Init wires the UI roots, network singletons, heartbeat
 * coroutines and the Lua environment. After that, the connect methods switch SGNetWork's target
 * and callbacks between the login and game servers, and m_isHeart gates the heartbeat, the ping
 * and FixedUpdate's time count.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Ionic.Zlib;
using Assets.GameCSharp.World;
using XLua;

/// <summary>
/// Lets Lua scripts running in luaenv call this class's public members through xLua.
/// </summary>
[XLua.LuaCallCSharp]
public class CGame : MonoBehaviour
{
    public delegate void CheckTime();
    public delegate void SendPing();

    /// <summary>
    /// Set in Awake, so Instance() returns null until a CGame has woken, and a later CGame
    /// overwrites it.
    /// </summary>
    public static CGame _instance;
    // 目标场景是否在加载
    public static bool s_CanLoadLevel = false;
    public static string g_MusicBG = "bg";
    public static string g_MusicDying = "dying";
    /// <summary>
    /// Shared progress value for the loading bar, measured against m_MaxValue. CheckResInitOver
    /// adds 0.1 per poll and Update adds 0.01 per frame during the hot update. Being static, it
    /// keeps its value across CGame instances.
    /// </summary>
    public static float m_Step = 0.5f;
    public static CGame Instance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;

        JKSDK.Instance.Init();
    }
    [HideInInspector]
    public LuaEnv luaenv = new LuaEnv();
    public GameObject m_TopUI;
    public GameObject m_MiddleUI;
    public GameObject m_BottomUI;
    public GameObject m_MaskObj;

    CheckTime m_CheckTime;
    SendPing m_PingFun;
    /// <summary>
    /// Unscaled time already passed to NetServer.AddTime. FixedUpdate advances it in whole
    /// hundredths of a second.
    /// </summary>
    float m_lastTime = 0;
    private bool _isHeart = true;
    /// <summary>
    /// Setting it to true resets m_lastTime to now, so time spent while the flag was off is never
    /// passed to NetServer.AddTime. Setting it to false only pauses the heartbeat, the ping and the
    /// time count.
    /// </summary>
    private bool m_isHeart
    {
        get{
            return _isHeart;
        }
        set
        {
            if (value == true)
            {
                m_lastTime = Time.unscaledTime;
            }
            _isHeart = value;
        }
    }

    void Start()
    {
        print(CPackage.GetFileRoot());
        print(CPackage.GetWWWPackRoot());

        // If the manifest is present, the resources are already unpacked and the check starts at
        // once. Otherwise the local package is unpacked first with version 0.0.0, and
        // CheckResInitOver starts the check once CPackage reports that it is done.
        if (CPackage.Instance().CheckFileExists("Assets/Assets.manifest"))
        {
            BeginCheckRes();
        }
        else
        {
            CPackage.CVerInfo ver = new CPackage.CVerInfo();
            ver.m_Big = 0;
            ver.m_Mid = 0;
            ver.m_Last = 0;
            CLoadingDlg.SetLodingShow(true);
            CLoadingDlg.g_Instance.SetData(0, m_MaxValue);
            CPackage.Instance().DownPackageLocal("Assets", ver);
            StartCoroutine(CheckResInitOver());
        }
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 30;
    }
    /// <summary>
    /// Reached only through HideLoading after FinishCheckRes reported success. m_isHeart starts
    /// false, so the heartbeat and ping loops stay idle until a connect succeeds.
    /// </summary>
    void Init()
    {
        CDataCoroutinue.InitOrder();
        DialogManager.Instance().m_TopUI = m_TopUI;
        DialogManager.Instance().m_MiddleUI = m_MiddleUI;
        DialogManager.Instance().m_BottomUI = m_BottomUI;
        CNetProtocol.Init();
        CWorld.Instance();
        CLogin.Instance();
        SGNetWork.Instance();
        S2CMethodKeygen.init();
        m_isHeart = false;
        StartCoroutine(Heart());
        StartCoroutine(Ping());
        m_CheckTime = NetServer.CheckHeart;
        m_PingFun = NetServer.SendPing;

        m_BgSound = GetComponent<CSound>();
        m_AudioListener = GetComponent<AudioListener>();

        ChangeMusicListener(true);

        // Once this is set, Update stops tracking the hot update on its next run.
        m_InitOver = true;
        luaenv.AddLoader(delegate (ref string filename)
            {
                filename = CPackage.GetFileRoot() + "/Assets/LuaScript/" + filename.Replace('.', '/')+ ".lua";

                if (System.IO.File.Exists(filename))
                {
                    return System.IO.File.ReadAllBytes(filename);
                }
                return null;
            }
        );
        // Runs after AddLoader because require resolves MainUI through that loader.
        luaenv.DoString("require 'MainUI'");

    }

    CSound m_BgSound;
    AudioListener m_AudioListener;

    public void PlayBgMusic(string name)
    {
        if (m_BgSound != null)
        {
            m_BgSound.Play(name);
        }
    }

    /// <summary>
    /// Needs an AudioListener on this GameObject, fetched in Init. Before Init, or without one,
    /// m_AudioListener is null and this throws.
    /// </summary>
    public void ChangeMusicListener(bool enable)
    {
        m_AudioListener.enabled = enable;
    }

    bool m_bUpdateing = false;
    HotUpdateManager m_HotUpdate;

    /// <summary>
    /// When updates are disabled, the check finishes at once as a success. Otherwise the
    /// HotUpdateManager component is added on the first call and reused after that, and
    /// m_bUpdateing lets Update follow its steps.
    /// </summary>
    public void BeginCheckRes()
    {
        CLoadingDlg.SetLodingShow(true);
        CLoadingDlg.g_Instance.SetTipShow(false);
        CLoadingDlg.g_Instance.SetText(@"Update Resource..........");

        if (PlatformHelp.IsEnableUpdate())
        {
            if (m_HotUpdate == null)
            {
                m_HotUpdate = gameObject.AddComponent<HotUpdateManager>();
            }
            if (m_HotUpdate == null)
            {
                Utility.LogError("Add HotUpdateManager Component Error !");
            }
            else
            {
                m_HotUpdate.StartUpdateRes();
                m_bUpdateing = true;
            }
        }
        else
        {

            FinishCheckRes(true);
        }
    }

    /// <summary>
    /// Full value of the loading bar. FinishCheckRes and the FINISH step set progress to this
    /// value.
    /// </summary>
    public float m_MaxValue = 30;
    bool m_bSucess = false;

    /// <summary>
    /// Fills the bar, stops Update's tracking and hides the loading dialog half a second later.
    /// When that happens, HideLoading reads m_bSucess to decide whether to run Init.
    /// </summary>
    public void FinishCheckRes(bool bSucess)
    {
        CLoadingDlg.g_Instance.SetData(m_MaxValue, m_MaxValue);
        m_bUpdateing = false;
        Invoke(@"HideLoading", 0.5f);
        m_bSucess = bSucess;

    }
    /// <summary>
    /// Update calls this when the manager reaches AskIsDonwload, so the download starts without a
    /// prompt.
    /// </summary>
    public void OnDownLoad()
    {
        m_HotUpdate.BeginUpdateRes();
    }
    public Vector2 ScrennToCanvasPos(Vector3 screenPos)
    {
        Vector2 vec;
        // Uses the Canvas on m_MaskObj's direct parent, and passes that canvas's worldCamera to
        // the conversion.
        Canvas canvas = Instance().m_MaskObj.transform.parent.gameObject.GetComponent<Canvas>();

        // 修改UI点击位置的坐标
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform,
            screenPos, canvas.worldCamera, out vec);
        return vec;
    }
    /// <summary>
    /// Projects a world point to the screen through the main camera, then back into the 2D camera's
    /// world space. Returns the zero vector if either camera is missing.
    /// </summary>
    public Vector3 ScrennToUIPos(Vector3 position)
    {
        Vector3 vec;
        vec = new Vector3();
        Camera cam = COperate3DCamera.Instance().Get2DCamera();
        if (cam != null && Camera.main != null)
        {
            vec = Camera.main.WorldToScreenPoint(position);
            vec = cam.ScreenToWorldPoint(vec);
            return vec;
        }
        return vec;
    }

    /// <summary>
    /// Both results call FinishCheckRes(true), so Init still runs after a failed update. Only the
    /// log line and the loading text differ.
    /// </summary>
    public void FinshUpdate()
    {
        if (m_HotUpdate.CurUpdateResult == HotUpdateManager.UpdateResult.Success)
        {
            FinishCheckRes(true);
            Utility.Log("=======Update Success=======");
            CLoadingDlg.g_Instance.SetText(@"Update Resource Success... ...");
        }
        else
        {
            FinishCheckRes(true);
            Utility.Log("=======Update Error=======");
            CLoadingDlg.g_Instance.SetText(@"Update Resource fail... ...");
        }
    }
    /// <summary>
    /// The last step Update acted on. Each step's actions run once, on the first frame the
    /// manager's step differs from this value.
    /// </summary>
    HotUpdateManager.UpdateStep m_lastUpateStep;
    bool m_InitOver = false;

    void Update()
    {
        // Before Init, the bar creeps up by 0.01 each frame. Once m_InitOver is set, tracking
        // stops, though the step switch below still runs on that frame.
        if (m_bUpdateing && null != m_HotUpdate)
        {
            if (!m_InitOver)
            {
                m_Step += 0.01f;
                CLoadingDlg.g_Instance.SetData(m_Step, m_MaxValue);
            }
            else
            {
                m_bUpdateing = false;
            }
            if (m_HotUpdate.CurUpdateStep != m_lastUpateStep)
            {
                switch (m_HotUpdate.CurUpdateStep)
                {
                    case HotUpdateManager.UpdateStep.CheckVersion:
                        Utility.Log("=====CheckVersion========");
                        CLoadingDlg.g_Instance.SetText(@"CheckVersion... ...");
                        break;
                    // Entering GetFileList, CompareRes or AskIsDonwload is where the manager's
                    // next task gets called: StartParseFiles, StartCompareVerInfo or
                    // BeginUpdateRes.
                    case HotUpdateManager.UpdateStep.GetFileList:
                        m_HotUpdate.StartParseFiles();
                        Utility.Log("=====GetFileList==========");
                        CLoadingDlg.g_Instance.SetText(@"GetFileList... ...");
                        break;
                    case HotUpdateManager.UpdateStep.CompareRes:
                        m_HotUpdate.StartCompareVerInfo();
                        Utility.Log("=====CompareRes==========");
                        CLoadingDlg.g_Instance.SetText(@"CompareRes... ...");
                        break;
                    case HotUpdateManager.UpdateStep.AskIsDonwload:
                        OnDownLoad();
                        Utility.Log("======AskIsDonwload=======");
                        CLoadingDlg.g_Instance.SetText(@"AskIsDonwload... ...");
                        break;
                    case HotUpdateManager.UpdateStep.DownloadRes:
                        Utility.Log("======DownLoad Res=========");
                        CLoadingDlg.g_Instance.SetText(@"DownLoad Resource... ...");
                        break;
                    case HotUpdateManager.UpdateStep.CopyRes:
                        Utility.Log("======Copy Res==============");
                        CLoadingDlg.g_Instance.SetText(@"Copy Resource... ...");
                        break;

                    // Fills the bar, and FinshUpdate then picks the message and hands the result
                    // to FinishCheckRes.
                    case HotUpdateManager.UpdateStep.FINISH:
                        CLoadingDlg.g_Instance.SetData(m_MaxValue, m_MaxValue);
                        FinshUpdate();
                        break;
                    default:
                        break;
                }
                m_lastUpateStep = m_HotUpdate.CurUpdateStep;
            }
        }
    }

    /// <summary>
    /// Waits half a second, then polls CPackage every 0.1 s, adding 0.1 to the bar on each poll.
    /// Calls BeginCheckRes once unpacking is done.
    /// </summary>
    IEnumerator CheckResInitOver()
    {
        yield return new WaitForSeconds(0.5f);
        while (!CPackage.Instance().IsInitDone())
        {
            m_Step += 0.1f;
            CLoadingDlg.g_Instance.SetData(m_Step, m_MaxValue);
            yield return new WaitForSeconds(0.1f);
        }
        BeginCheckRes();
    }
    /// <summary>
    /// Called by name through Invoke, 0.5 s after FinishCheckRes.
    /// </summary>
    public void HideLoading()
    {
        CLoadingDlg.SetLodingShow(false);
        if (m_bSucess)
            Init();
    }
    /// <summary>
    /// Sets s_CanLoadLevel before loading, so the next JumpScene destroys this object instead of
    /// keeping it. Always returns 0.
    /// </summary>
    public static int ReloadApp(string scenename)
    {
        s_CanLoadLevel = true;
        Application.LoadLevel(scenename);
        return 0;
    }

    public void SDK_LoginSuccess(string name, string openId)
    {
        CTool.CheckPwd(openId, name);
    }

    public void SDK_Logout()
    {
    }

    /// <summary>
    /// The success callback installed by ConnectLogin. It resets the retry count, notifies
    /// listeners and the Lua ConnectService global, and resumes the heartbeat. m_ServerStatus stays
    /// 0, so losing the login connection triggers no retry.
    /// </summary>
    public void ConnectLoginSucces()
    {
        JKSDK.Instance.ShowLogin();
        JKSDK.Instance.SetListener(SDK_LoginSuccess, SDK_Logout);
        CWaitingDlg.SetShow(false);
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.ConnetServer, GEventTypeState.ConnetServerInf, new object[] { true });
        CReConnectDlg.Instance().AllHide();
        m_ReconnectTimes = 0;
        m_IsConnect = true;
        LuaFunction connectService = luaenv.Global.Get<LuaFunction>("ConnectService");
        connectService.Call(true);
        m_isHeart = true;
    }

    /// <summary>
    /// Drops any open socket, points SGNetWork at the login server and installs the login callbacks
    /// before connecting. Resetting m_ServerStatus to 0 disables ReConnect until a game connection
    /// succeeds.
    /// </summary>
    public void ConnectLogin()
    {
        m_isHeart = false;
        m_ServerStatus = 0;
        CWaitingDlg.SetShow(true);
        CReConnectDlg.SetShow(true);
        if (SGNetWork.Instance().IsConnection())
        {
            SGNetWork.Instance().Release();
        }
        SGNetWork.Instance().SetIPAndPort(Global.s_LoginIP, Global.s_LoginPort);
        SGNetWork.Instance().m_OnConnect = ConnectLoginSucces;
        SGNetWork.Instance().m_ConnectLost = ConnectLost;
        StartCoroutine(ConnectNetCoroutine());
    }
    int m_ReconnectTimes = 0;
    float m_StartTime = 0.0f;
    public int ReConnTimes
    {
        set
        {
            m_ReconnectTimes = value;
        }
    }

    int m_ServerStatus = 0;//0没有连接过 1连接过

    /// <summary>
    /// Counts attempts. Calls 1 to 6 show the attempt number and reconnect; the seventh shows the
    /// connection-lost dialog and sends a failure event; later calls return at once until a
    /// successful connect resets the count. For example, after six failed attempts the next call
    /// makes the count 7 and stops retrying.
    /// </summary>
    public void ReConnect()
    {
        if (m_ServerStatus == 0)
            return;
        m_ReconnectTimes++;
        Debug.Log(m_ReconnectTimes);
        if (m_ReconnectTimes > 7)
        {
            return;
        }
        else if (m_ReconnectTimes >= 7)
        {
            CReConnectDlg.Instance().ShowConnectLost();
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.ConnetServer, GEventTypeState.ConnetServerFail, new object[] { true });
            return;
        }

        CReConnectDlg.Instance().ShowConneAttampt(m_ReconnectTimes);
        // Reuses the address and callbacks last set on SGNetWork, so it retries whichever server
        // was targeted last.
        StartCoroutine(ConnectNetCoroutine());
    }
    /// <summary>
    /// Pauses the heartbeat and closes the socket before ReConnect decides whether to try again.
    /// </summary>
    public void ConnectLost()
    {
        CTipsManager.ShowNormalTips(DescData.NetworkLosing);
        CWaitingDlg.SetShow(false);
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.ConnetServer, GEventTypeState.ConnectServerLost, new object[] { true });
        m_IsConnect = false;
        // The heartbeat stops until a connect succeeds again (ConnectLoginSucces, ConnectGameSuccess).
        m_isHeart = false;
        SGNetWork.Instance().Closed();
        ReConnect();

    }
    /// <summary>
    /// Sends a failure event and then goes through ConnectLost, so a failed game connect also
    /// counts as a reconnect attempt.
    /// </summary>
    public void ConnectGameFail()
    {
        CWaitingDlg.SetShow(false);
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.ConnetServer, GEventTypeState.ConnetServerFail, new object[] { true });
        ConnectLost();
    }

    /// <summary>
    /// Setting m_ServerStatus to 1 is what lets ReConnect retry after a later loss. The retry count
    /// is reset and the heartbeat resumes.
    /// </summary>
    public void ConnectGameSuccess()
    {
        Utility.Log("connect sucess socket fd:" + SGNetWork.Instance().getSocketFD());

        m_ServerStatus = 1;
        CLoginDlg.SetShow(false);
        CLandServerDlg.SetShow(false);
        Assets.GameCSharp.World.CLogin.Instance().CheckSucc(Global.Name, Global.OpenID);
        CWaitingDlg.SetShow(false);
        CReConnectDlg.Instance().AllHide();
        m_ReconnectTimes = 0;
        m_isHeart = true;
    }
    /// <summary>
    /// Unlike ConnectLogin, this also installs m_ConnectFail and leaves m_ServerStatus as it is. A
    /// game connection lost after an earlier success therefore keeps retrying.
    /// </summary>
    public void ConnectGame()
    {
        CWaitingDlg.SetShow(true);
        m_isHeart = false;
        if (SGNetWork.Instance().IsConnection())
        {
            SGNetWork.Instance().Release();
        }
        SGNetWork.Instance().SetIPAndPort(Global.s_GameIP, Global.s_GamePort);
        SGNetWork.Instance().m_OnConnect = ConnectGameSuccess;
        SGNetWork.Instance().m_ConnectLost = ConnectLost;
        SGNetWork.Instance().m_ConnectFail = ConnectGameFail;
        StartCoroutine(ConnectNetCoroutine());
    }
    /// <summary>
    /// The 2-second wait comes before every connect, retries included.
    /// </summary>
    IEnumerator ConnectNetCoroutine()
    {
        yield return new WaitForSeconds(2.0f);
        SGNetWork.Instance().ConnectionNet();
        yield return null;
    }

    bool m_IsConnect = false;

    /// <summary>
    /// Every 10 s, runs NetServer.CheckHeart while m_isHeart is true. The loop never ends; only
    /// StopAllCoroutines in OnDestroy halts it.
    /// </summary>
    IEnumerator Heart()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            if (m_isHeart && m_CheckTime != null)
            {
                m_CheckTime();
            }
        }
    }

    /// <summary>
    /// Every 30 s, runs NetServer.SendPing while m_isHeart is true.
    /// </summary>
    IEnumerator Ping()
    {
        while (true)
        {
            yield return new WaitForSeconds(30);
            if (m_isHeart && m_PingFun != null)
            {
                m_PingFun();
            }
        }
    }

    public void ExcuteReviPack()
    {
        SGNetWork.Instance().ExcuteReviPack();
    }

    /// <summary>
    /// LoadScene completes on the next frame, so the keep-or-destroy choice made after it still
    /// applies to this load.
    /// </summary>
    public void JumpScene(string name)
    {
        SceneManager.LoadScene(name);

        if (!s_CanLoadLevel)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyObject(gameObject);
        }
    }
    void OnApplicationPause(bool pauseState)
    {
    }
    /// <summary>
    /// Handles received packets at the fixed-step rate. While m_isHeart is on, it passes elapsed
    /// time to NetServer in whole hundredths and carries the remainder. Example: last 10.000, now
    /// 10.037 gives dis 3, AddTime(3), leftover 0.007, and m_lastTime becomes 10.030.
    /// </summary>
    void FixedUpdate()
    {
        ExcuteReviPack();
        if (m_isHeart)
        {
            float cur = Time.unscaledTime;
            float disfloat = cur - m_lastTime;
            int dis = (int)(disfloat * 100);
            if (dis > 0)
            {
                NetServer.AddTime(dis);
                disfloat -= dis / 100f;
                m_lastTime = cur - disfloat;
            }
        }
    }
    /// <summary>
    /// Stops the heartbeat and all coroutines, then releases the socket and the world and login
    /// singletons.
    /// </summary>
    void OnDestroy()
    {
        m_BgSound = null;
        m_isHeart = false;
        StopAllCoroutines();
        SGNetWork.Instance().Release();
        CWorld.Destroy();
        CLogin.Destroy();
    }
}
