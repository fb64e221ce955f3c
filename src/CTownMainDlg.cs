/*
 * Hosts the town screen's heads-up display as a dialog. It owns a panel for the player's own town
 * and a panel for visiting, chooses between them by the town owner in InitTown, and forwards
 * button ids and UpdateMy calls to them. It also runs a sliding sidebar menu: when the menu is
 * open, hint red dots appear on the individual tags, and when it is closed they appear on one
 * combined tag. A GM command box is shown only in debug builds, and its result text is copied
 * every frame from a static string.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using DG.Tweening;
using XLua;
using UnityEngine.UI;

public class CTownMainDlg : CUnityDialog
{
    public Text g_SerArgTxt;
    public InputField g_SerArgInput;
    public Text GMRes;
    public Button ResVisible;
    /// <summary>
    /// Static so it can be set without a dialog instance; Update copies it into GMRes every frame.
    /// </summary>
    public static string gmres;
    public Transform ResTransform;

    public CMyMainDlg g_MyMain;
    public CFriendMainDlg g_Friend;
    public GameObject g_LeftTop;
    public GameObject g_RightTop;
    public Transform SidebarTransform;
    public GameObject CloseBtn;
    public GameObject OpenBtn;
    public GameObject AllTagObj;

    private bool PersonBool=false;
    private bool FriendBool=false;
    private bool GiftBool=false;

    /// <summary>
    /// Map table id of the shown town; 0 makes the next InitTownBaseData call refresh the title.
    /// </summary>
    private int m_Tid = 0;
    private int m_TownId = 0;
    private int m_PlayerId = 0;
    private bool FB;
    private bool GB;
    /// <summary>
    /// True when the shown town belongs to the local player. It decides which panel InitTown
    /// activates and whether UpdateMy forwards.
    /// </summary>
    private bool m_IsMyTown;

    public override void InitAll()
    {
        base.InitAll();
        // The GM panel is active only in debug builds and starts at x 150, which ChangeResVisible
        // treats as the shown position.
        ResTransform.gameObject.SetActive(Global.g_DebugVer);


        ResTransform.localPosition = new Vector3(150,ResTransform.localPosition.y,ResTransform.localPosition.z);
        SidebarTransform.localPosition = new Vector3(-1055, SidebarTransform.localPosition.y, SidebarTransform.localPosition.z);
        CloseBtn.SetActive(false);
        OpenBtn.SetActive(true);
        // InitAll always starts with the sidebar collapsed, so dots go to the combined tag.
        m_MenuOpen = false;

        // The combined tag shows if any of the friend-apply, chat or gift flags is set.
        AllTagObj.SetActive(_CheckAllHasHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value));

        // Removed again in DeleteAll.
        CWorld.g_instance.g_MyPlayerData.g_Hint.AddLateCB(ChangeHint);
    }

    private bool _CheckHasHint(int val , HintType tp)
    {
        return (val & (int)tp) != 0;
    }

    private bool _CheckAllHasHint(int val)
    {
        return _CheckHasHint(val, HintType.ApplyFriend) || _CheckHasHint(val, HintType.Chat) || _CheckHasHint(val, HintType.Gift_Tip);
    }

    private void RefreshHints()
    {
        ChangeHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeGiftRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);

    }

    private void ChangeHint(int oldV, int newV)
    {
        ChangeHint(newV);
        ChangeGiftRedPointHint(newV);
    }

    /// <summary>
    /// With the menu open, the friend tag gets the dot; with it closed, the combined tag does. A
    /// cleared flag hides only the friend tag; the combined tag keeps its state until the menu is
    /// toggled.
    /// </summary>
    private void ChangeHint(int newV)
    {
        if(g_MyMain.g_FriendTag == null)
        {
            return;
        }
        if (_CheckHasHint(newV, HintType.Chat) || _CheckHasHint(newV, HintType.ApplyFriend))
        {
            if(m_MenuOpen)
            {
                g_MyMain.g_FriendTag.SetActive(true);
            }
            else
            {
                AllTagObj.SetActive(true);
            }
        }
        else
        {
            g_MyMain.g_FriendTag.SetActive(false);
        }
    }

    /// <summary>
    /// The same open/closed routing as the friend tag, for the gift flag.
    /// </summary>
    private void ChangeGiftRedPointHint(int newV)
    {
        if(g_MyMain.g_GiftTag == null)
        {
            return;
        }
        if (_CheckHasHint(newV, HintType.Gift_Tip))
        {
            if (m_MenuOpen)
            {
                g_MyMain.g_GiftTag.SetActive(true);
            }
            else
            {
                AllTagObj.SetActive(true);
            }
        }
        else
        {
            g_MyMain.g_GiftTag.SetActive(false);
        }
    }

    public override void DeleteAll()
    {
        m_TownId = 0;
        m_Tid = 0;
        m_PlayerId = 0;
        // Both child panels are torn down before the base cleanup, and CMyMainDlg drops its own
        // player-data callbacks there.
        g_Friend.DeleteAll();
        g_MyMain.DeleteAll();
        if (CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null)
        {
            CWorld.g_instance.g_MyPlayerData.g_Hint.RemoveLateCB(ChangeHint);
        }
        base.DeleteAll();
    }

    /// <summary>
    /// Retitles the visiting panel only when the map id changes and the town is not the player's
    /// own; InitTown resets m_Tid to 0, so a new town always passes this check.
    /// </summary>
    public void InitTownBaseData(int tid)
    {
        if (m_Tid != tid)
        {
            m_Tid = tid;
            if (!m_IsMyTown)
            {
                g_Friend.InitTownBaseData(tid, CWorld.g_instance.g_OtherPlayerData.g_Name);
            }
        }
    }

    public void InitTown(int playerId, int id,int tid)
    {
        // The panel swap runs only when the town or its owner changes; repeated calls for the same
        // town only reach InitTownBaseData.
        if (m_TownId != id || m_PlayerId != playerId)
        {
            m_TownId = id;
            m_PlayerId = playerId;
            m_Tid = 0;
            if (m_PlayerId == CWorld.g_instance.g_MyPlayerData.g_PlayerID)
            {
                m_IsMyTown = true;
                if (g_LeftTop!=null)
                {
                    g_LeftTop.SetActive(true);
                }
                if(g_RightTop!=null)
                {
                    g_RightTop.SetActive(true);
                }
                // The home panel is torn down before InitAll so its callbacks are not registered a
                // second time.
                g_Friend.DeleteAll();
                g_MyMain.DeleteAll();
                g_MyMain.InitAll();
            }
            else
            {
                m_IsMyTown = false;
                if (g_LeftTop != null)
                {
                    g_LeftTop.SetActive(false);
                }
                if (g_RightTop != null)
                {
                    g_RightTop.SetActive(false);
                }
                g_MyMain.DeleteAll();
                g_Friend.InitAll();
            }
        }
        InitTownBaseData(tid);
    }

    public void UpdateMy(float leftTime)
    {
        if (m_IsMyTown)
        {
            g_MyMain.UpdateMy(leftTime);
        }
    }

    /// <summary>
    /// Id 10000 sends the input text as a GM command if it is not empty. Menu ids go to the home
    /// panel and 202 and 203 go to the visiting panel; any other id is ignored.
    /// </summary>
    public override void OnMessage(int msgid)
    {
        if (msgid == 10000)
        {
            if (g_SerArgInput.text.Length > 0)
            {
                NetPlayer.C2S_GM(g_SerArgInput.text);
            }
            return;
        }
        else if (msgid == 1 || msgid == 4 || msgid == 5 || msgid == 6 || msgid == 7 || msgid == 8
        || msgid == 9 || msgid == 10 || msgid == 11 || msgid == 12 || msgid == 13 || msgid == 14 ||msgid == 15 || msgid == 16 || msgid == 17 || msgid == 18 || msgid == 19 || msgid == 20 || msgid == 21)
        {
            g_MyMain.OnMessage(msgid);
            return;
        }

        if (msgid == 202 || msgid == 203)
        {
            g_Friend.OnMessage(msgid);
            return;
        }
    }

    /// <summary>
    /// Slides the GM panel between x 150 and -175; any positive x counts as shown.
    /// </summary>
    public void ChangeResVisible()
    {
        if(ResTransform.localPosition.x>0)
        {
            ResTransform.localPosition = new Vector3(-175,ResTransform.localPosition.y,ResTransform.localPosition.z);
        }else
        {
            ResTransform.localPosition = new Vector3(150, ResTransform.localPosition.y, ResTransform.localPosition.z);
        }
    }

    bool m_MenuOpen = false;
    /// <summary>
    /// 显示/隐藏菜单键
    /// </summary>
    public void ChangeSidebarTransform()
    {
        // Opening moves the sidebar to x 28 and lets RefreshHints put dots on the individual tags.
        // Closing moves it to x -93, hides those tags and recomputes the combined tag from the
        // current hints.
        m_MenuOpen = !m_MenuOpen;
        if (m_MenuOpen)
        {
            SidebarTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(28, -150);
            CloseBtn.SetActive(true);
            OpenBtn.SetActive(false);
            AllTagObj.SetActive(false);
            RefreshHints();
        }else
        {
            SidebarTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-93, -150);
            CloseBtn.SetActive(false);
            OpenBtn.SetActive(true);
            g_MyMain.g_FriendTag.SetActive(false);
            g_MyMain.g_GiftTag.SetActive(false);
            AllTagObj.SetActive(_CheckAllHasHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value));
        }
    }

    public void Update()
    {
        GMRes.text = gmres;
    }
}
