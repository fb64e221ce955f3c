/*
 * Drives the recruitment screen. Its buttons send recruit and exit requests or switch to other
 * dialogs, and its card methods write staff stats into one single-draw card and ten multi-draw
 * cards that InitCard builds once. SetShow keeps one instance in m_Instance and sends
 * C2S_EnterEmployee on each show. Two cooldowns are held as hour, minute and second fields in
 * TimeData. The Update methods parse a second count into these fields and restart a coroutine that
 * ticks once per second until zero, and ReleaseAll stops both coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CPersonCenterDlg : CUnityDialog
{
    /// <summary>
    /// Set by SetShow, and cleared both by SetShow on hide and by DeleteAll.
    /// </summary>
    private static CPersonCenterDlg m_Instance = null;

    public GameObject m_TenScroll;	//十连抽滚动视图
    public GameObject m_OneScorll;	//单抽滚动视图
    public GameObject m_TenCard;	//十连抽卡片父窗口
    public GameObject m_OneCard;	//单抽片父窗口

    /// <summary>
    /// InitCard fills these with one single-draw card and ten multi-draw cards; the index checks
    /// below rely on those sizes.
    /// </summary>
    private List<CPersonItem> m_OneCardList = new List<CPersonItem>();
    private List<CPersonItem> m_TenCardList = new List<CPersonItem>();

    /// <summary>
    /// Filled by ToParseTime and counted down in place by the coroutines.
    /// </summary>
    private TimeData m_SeniorTime = new TimeData();
    private TimeData m_EliteTime = new TimeData();

    public GameObject m_SeniorOneBtn;
    public GameObject m_SeniorTenBtn;
    public GameObject m_EliteOneBtn;
    public GameObject m_EliteTenBtn;

    public override void InitAll()
    {
        base.InitAll();
        InitCard();
    }

    public override void Reload()
    {
        base.Reload();
    }
    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
    }

    /// <summary>
    /// StopCoroutine by name only stops coroutines started with the same string, which is how both
    /// countdowns are started.
    /// </summary>
    public override void ReleaseAll()
    {
        base.ReleaseAll();
        for (int i = 0; i < m_OneCardList.Count; ++i )
        {
            CPersonItem itemCard = m_OneCardList[i];
            if (itemCard != null)
            {
                itemCard.ReleaseAll();
            }
        }
        for (int i = 0; i < m_TenCardList.Count; ++i )
        {
            CPersonItem itemCard = m_TenCardList[i];
            if (itemCard != null)
            {
                itemCard.ReleaseAll();
            }
        }

        StopCoroutine("CountDownSenior");
        StopCoroutine("CountDownElite");
    }

    public override void OnMessage(int msgid)
    {
        // Messages 1 to 4 are passed unchanged to C2S_Recruit.
        switch(msgid)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                NetPlayer.C2S_Recruit(msgid);
                break;
            case 5:
                SetShow(false);
                NetPlayer.C2S_ExitRecruit();
                break;
            case 6://隐藏单抽+十连抽面板
                m_OneScorll.SetActive(false);
                m_TenScroll.SetActive(false);
                break;
            case 7://打开雇员列表
                SetShow(false);
                CPersonListDlg.SetShow(true);
                break;
            case 8://打开大学面板
                SetShow(false);
                CUniversityDlg.SetShow(true);
                break;
            default:
                break;
        }
    }

    public static CPersonCenterDlg Instance()
    {
        return m_Instance;
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            // Sent on every show, even when the dialog already exists.
            NetPlayer.C2S_EnterEmployee();
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CPersonCenterDlg>(CGame.Instance().m_MiddleUI, "Personnel/PersonCenter");
                DialogManager.Instance().AddDlg(m_Instance);
            }
            else
            {
                // An existing hidden dialog is shown again rather than created a second time.
                if (m_Instance.m_MyObj.activeSelf == false)
                {
                    m_Instance.m_MyObj.SetActive(true);
                }
            }
        }
        else
        {
            // Uses Unity's object bool check, so a destroyed instance also counts as absent.
            if (m_Instance)
            {
                DialogManager.Instance().DelDlg(m_Instance);
                m_Instance = null;
            }
        }
    }

    //创建单抽卡item
    public void CreateOneCardItem(int eId, int level, int tech, int manage, int business, int index)
    {
        // The panels switch before the index check, so a rejected index still shows the
        // single-draw panel.
        m_OneScorll.SetActive(true);
        m_TenScroll.SetActive(false);
        // Only index 0 passes, which matches the one-card pool.
        if (index > 0 || index < 0)
        {
            return;
        }
        CPersonItem newCard = m_OneCardList[index];
        if (newCard != null)
        {
            newCard.UpdateAttr(eId, level, tech, manage, business);
        }
    }

    //初始化卡片
    public void InitCard()
    {
        // Each pool is filled only while it is empty, so a repeated InitAll keeps the existing
        // cards. New cards start with zero stats and take their loop index as their order.
        if (m_OneCardList.Count <= 0)
        {
            for (int i = 0; i < 1; i++)
            {
                CPersonItem newcard = CPersonItem.CreateItem(0, 0, 0, 0, 0,i, m_OneCard);
                if(newcard != null)
                {
                    m_OneCardList.Add(newcard);
                }
            }
        }
        if (m_TenCardList.Count <= 0)
        {
            for (int i = 0; i < 10; i++)
            {
                CPersonItem newcard = CPersonItem.CreateItem(0, 0, 0, 0, 0,i, m_TenCard);
                if(newcard != null)
                {
                    m_TenCardList.Add(newcard);
                }
            }
        }
    }


    //显示十连滚动条
    public void ShowTenCard()
    {
        m_OneScorll.SetActive(false);
        m_TenScroll.SetActive(true);
    }

    //创建十连抽item	
    public void CreateTenCardItem(int eId, int level, int tech, int manage, int business, int index)
    {
        // Accepts 0 to 9, the size of the multi-draw pool.
        if (index >=10 || index<0)
        {
            return;
        }
        CPersonItem card = m_TenCardList[index];
        if (card != null)
        {
            card.SetActive(true);
            card.UpdateAttr(eId, level, tech, manage, business);
        }
    }

    //隐藏十连抽单张卡片
    public void HideTenCard(int index)
    {
        if (index >=10 || index<0)
        {
            return;
        }
        CPersonItem card = m_TenCardList[index];
        if (card != null)
        {
            card.SetActive(false);
        }
    }

    //更新倒计时
    public void UpdateCDTime(int dollartag, int dollarCD, int goldtag, int goldCd)
    {
        UpdateSeniorTime(dollarCD);
        UpdateEliteTime(goldCd);
    }

    //更新资深倒计时
    public void UpdateSeniorTime(int seconds)
    {
        ToParseTime(seconds,ref m_SeniorTime);
        // A running chain is stopped first, so only one ticks the TimeData.
        StopCoroutine("CountDownSenior");
        StartCoroutine("CountDownSenior");
    }
    //更新精英倒计时
    public void UpdateEliteTime(int seconds)
    {
        ToParseTime(seconds, ref m_EliteTime);
        StopCoroutine("CountDownElite");
        StartCoroutine("CountDownElite");
    }

    //显示时间格式
    public void ShowTime(TimeData time, int type)
    {
        string hour = time.m_Hour.ToString();
        if (time.m_Hour < 10)
        {
            hour = "0" + hour;
        }
        string minute = time.m_Minute.ToString();
        if (time.m_Minute < 10)
        {
            minute = "0" + minute;
        }
        string second = time.m_Second.ToString();
        if (time.m_Second < 10)
        {
            second = "0" + second;
        }

        string str = hour + ":" + minute + ":" + second;
        if (type == 1)
        {
            SetAttrVal("m_Time", "Text", str);
        }
        else if (type == 2)
        {
            SetAttrVal("m_EliteTime", "Text", str);
        }
    }

    /// <summary>
    /// Each run waits one second, takes a second off (borrowing from minutes, then hours), redraws
    /// and starts a new run; at zero it simply ends. The parsed value is first shown one second
    /// later and already one lower, e.g. 3600 first shows 00:59:59.
    /// </summary>
    IEnumerator CountDownSenior()
    {
        yield return new WaitForSeconds(1f);
        if (m_SeniorTime.m_Second > 0)
        {
            m_SeniorTime.m_Second -= 1;
            ShowTime(m_SeniorTime, 1);
            StartCoroutine("CountDownSenior");
        }
        else if (m_SeniorTime.m_Minute > 0)
        {
            m_SeniorTime.m_Minute -= 1;
            m_SeniorTime.m_Second = 59;
            ShowTime(m_SeniorTime, 1);
            StartCoroutine("CountDownSenior");
        }
        else if (m_SeniorTime.m_Hour > 0)
        {
            m_SeniorTime.m_Hour -= 1;
            m_SeniorTime.m_Minute = 59;
            m_SeniorTime.m_Second = 59;
            ShowTime(m_SeniorTime, 1);
            StartCoroutine("CountDownSenior");
        }
        else
        {
            StopCoroutine("CountDownSenior");
        }
    }

    /// <summary>
    /// Same steps as CountDownSenior, applied to m_EliteTime and drawn with type 2.
    /// </summary>
    IEnumerator CountDownElite()
    {
        yield return new WaitForSeconds(1f);
        if (m_EliteTime.m_Second > 0)
        {
            m_EliteTime.m_Second -= 1;
            ShowTime(m_EliteTime, 2);
            StartCoroutine("CountDownElite");
        }
        else if (m_EliteTime.m_Minute > 0)
        {
            m_EliteTime.m_Minute -= 1;
            m_EliteTime.m_Second = 59;
            ShowTime(m_EliteTime, 2);
            StartCoroutine("CountDownElite");
        }
        else if (m_EliteTime.m_Hour > 0)
        {
            m_EliteTime.m_Hour -= 1;
            m_EliteTime.m_Minute = 59;
            m_EliteTime.m_Second = 59;
            ShowTime(m_EliteTime, 2);
            StartCoroutine("CountDownElite");
        }
        else
        {
            StopCoroutine("CountDownElite");
        }
    }

    /// <summary>
    /// E.g. 3725 gives 1 h, 2 m, 5 s. Hours are not capped, so 90000 gives 25 h. A negative input
    /// gives fields that the countdown treats as finished at once.
    /// </summary>
    void ToParseTime(int seconds, ref TimeData timeData)
    {
        timeData.m_Hour = seconds / 3600;
        timeData.m_Minute = (seconds % 3600) / 60;
        timeData.m_Second = (seconds % 3600) % 60;
    }
}
