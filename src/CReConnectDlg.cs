/*
 * Connection-status overlay on the top UI layer, with five panels: connection lost, reconnecting,
 * match connection, reconnect attempt and room connection. Each Show* call hides all five through
 * AllHide before enabling one, so at most one panel is visible after any call. ConnectLostClick
 * rebuilds the world and returns to a login dialog. The dialog listens on CEventMessageManager
 * from Reload until ReleaseAll. Unlike the other dialogs, neither Instance() nor SetShow registers
 * it with DialogManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CReConnectDlg : CUnityDialog, IEventListener
{
    /// <summary>
    /// Lazily creates the overlay on the top UI layer, without adding it to DialogManager.
    /// </summary>
    static public CReConnectDlg Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = CDialogBase.CreateDialog<CReConnectDlg>(CGame._instance.m_TopUI, "Main/ReconnectDlg");          
        }
        return m_Instance;
    }
    static CReConnectDlg m_Instance = null;
    public GameObject ConnectLost;
    public GameObject ReConnect;
    public GameObject ConneMatch;
    public GameObject ConneAttampt;
    public GameObject RoomConnect;

    UnityEngine.UI.Image m_CountImage;

    public CImageAsset m_CountImageAssets;
	public List<Sprite> num = new List<Sprite>();
    public override void InitAll()
    {
        base.InitAll();
    }

    public void AllHide()
    {
        ConnectLost.SetActive(false);
        ReConnect.SetActive(false);
        ConneMatch.SetActive(false);
        ConneAttampt.SetActive(false);
        RoomConnect.SetActive(false);
    }

    /// <summary>
    /// The order matters here: resources are collected and the world is destroyed and recreated
    /// before a login dialog is shown on top of the fresh world.
    /// </summary>
    public void ConnectLostClick()
    {
        CGame.Instance().ChangeMusicListener(true);
        CResources.Instance().CollectRelease();
        CWorld.Destroy();
        CWorld.Instance();
        // Debug builds return to the name/password login dialog. Other builds return to the
        // central-server dialog.
        if (CTool.DebugVersion())
        {
            CLoginDlg.SetShow(true);
        }
        else
        {
            CLandServerDlg.SetShow(true);
        }
        AllHide();
    }

    public void ShowRoomConnect()
    {
        AllHide();
        RoomConnect.SetActive(true);
    }

    public void ShowReConnect()
    {
        AllHide();
        ReConnect.SetActive(true);
    }

    public void ShowConnectLost()
    {
        AllHide();
        ConnectLost.SetActive(true);
    }

    public void ShowConnMatch()
    {
        AllHide();
        ConneMatch.SetActive(true);
    }

    public void ExitBattleBtn()
    {
        AllHide();
    }

    public void ReconnectBtn()
    {
        AllHide();
    }

    /// <summary>
    /// The count is turned into an image name, so 3 loads the image named "3".
    /// </summary>
    public void ShowConneAttampt(int count)
    {
        AllHide();
        m_CountImageAssets.UpdateImage(count.ToString());
        ConneAttampt.SetActive(true);
    }

    public override void Reload()
    {
        // Panels are hidden before the base reload, so the overlay reappears with nothing showing.
        AllHide();
        base.Reload();
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
    }
   
    public override void ReleaseAll()
    {
        base.ReleaseAll();
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
    }

    public override void OnMessage(int msgid)
    {

    }
    
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        
    }

    /// <summary>
    /// Hiding only deactivates the overlay and keeps m_Instance, so the next show reuses the same
    /// object.
    /// </summary>
    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CReConnectDlg>(CGame._instance.m_TopUI, "Main/ReconnectDlg");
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
                m_Instance.SetActive(false);
            }
        }
    }
}
