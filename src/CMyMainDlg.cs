/*
 * Runs the header panel for the player's own town. It shows gold, dollars, oil, ID, level and head
 * image, drives red-dot tags from the hint bit field, and routes menu button ids to dialogs and
 * Lua functions. InitAll reads the current values and subscribes change callbacks on the player
 * data fields, and DeleteAll unsubscribes them, so the two must be called in pairs. Rises in
 * dollars and oil count up over time: the change callbacks set a target and a per-call step, and
 * UpdateMy, which the town dialog forwards for the player's own town, adds that step until the
 * target is reached.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using DG.Tweening;
using XLua;
using UnityEngine.UI;

[CSharpCallLua]
public class CMyMainDlg : MonoBehaviour
{
    public Text m_DimondTxt;
    public Text m_DollarTxt;
    public Text m_OilTxt;
    public Text m_IDTxt;
    public Text m_Lv;
    public CImageAsset g_MainHead;
    public GameObject m_Info;
    public GameObject g_FriendTag;
    public GameObject g_GiftTag;
    public GameObject g_AchTag;
    public GameObject g_PersonTag;
    public GameObject g_MailTag;
    public GameObject g_MissionTag;
    public GameObject g_TouXTag;

    /// <summary>
    /// Displayed oil value, kept as a float so fractional steps accumulate; -1 until InitAll reads
    /// the live value.
    /// </summary>
    private float m_CurOil = -1;
    /// <summary>
    /// Target of the running oil count-up; a negative value means no count-up has started since the
    /// last reset.
    /// </summary>
    private float m_NextOil = -1;
    /// <summary>
    /// Amount added to m_CurOil on each UpdateMy call: the gap to the target divided by 600.
    /// </summary>
    private float m_OilValue = 0;

    /// <summary>
    /// The dollar counterparts of the three oil fields above, with the same meanings.
    /// </summary>
    private float m_CurDollar = -1;
    private float m_NextDollar = -1;
    private float m_DollarValue = 0;

    public void InitAll()
    {
        m_NextOil = -1;
        // Seeds the display counters from the live values, so the first change callback counts up
        // from the number already shown.
        m_CurOil = CWorld.g_instance.g_MyPlayerData.g_Oil.m_Value;
        m_OilValue = 0;

        m_NextDollar = -1;
        m_CurDollar = CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value;
        m_DollarValue = 0;

        m_DimondTxt.text = CTool.GetCoin(CWorld.g_instance.g_MyPlayerData.g_Gold.m_Value);
        m_DollarTxt.text = CTool.GetCoin(CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value);
        m_OilTxt.text = CTool.GetCoin(CWorld.g_instance.g_MyPlayerData.g_Oil.m_Value);
        m_IDTxt.text = "ID:" + CWorld.g_instance.g_MyPlayerData.g_PlayerID;
        m_Lv.text = CWorld.g_instance.g_MyPlayerData.g_Lv.m_Value.ToString();
        if (g_MainHead != null)
        {
            g_MainHead.UpdateImage(CWorld.g_instance.g_MyPlayerData.g_Head.m_Value);
        }
        m_Info.SetActive(true);
        // Applies the current hint bits once right away, because the hint callback only fires on
        // later changes.
        ChangeHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeGiftRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeAchRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangePersonRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeMailRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeMissionRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        ChangeTouXRedPointHint(CWorld.g_instance.g_MyPlayerData.g_Hint.m_Value);
        // Each callback registered here is removed in DeleteAll, which the town dialog calls
        // before every InitAll.
        CWorld.g_instance.g_MyPlayerData.g_Gold.AddLateCB(ChangeDimond);
        CWorld.g_instance.g_MyPlayerData.g_Dollar.AddLateCB(ChangeDollar);
        CWorld.g_instance.g_MyPlayerData.g_Oil.AddLateCB(ChangeOil);
        CWorld.g_instance.g_MyPlayerData.g_Hint.AddLateCB(ChangeHint);
        CWorld.g_instance.g_MyPlayerData.g_Lv.AddLateCB(ChangeLv);
        CWorld.g_instance.g_MyPlayerData.g_Head.AddLateCB(ChangeHead);
    }

    /// <summary>
    /// Hint callback: passes the new bit field to every red-dot updater.
    /// </summary>
    private void ChangeHint(int oldV, int newV)
    {
        ChangeHint(newV);
        ChangeGiftRedPointHint(newV);
        ChangeAchRedPointHint(newV);
        ChangePersonRedPointHint(newV);
        ChangeMailRedPointHint(newV);
        ChangeMissionRedPointHint(newV);
        ChangeTouXRedPointHint(newV);
    }

    private void ChangeLv(int oldV, int newV)
    {
        m_Lv.text = "LV:" + newV;
    }

    private void ChangeHead(string oldV, string newV)
    {
        if (g_MainHead != null)
        {
            g_MainHead.UpdateImage(newV);
        }
    }

    private void ChangeHint(int newV)
    {
    }

    /// <summary>
    /// Each red-dot updater tests its HintType flag with a bitwise AND, so one int carries every
    /// tag's state; e.g. if Mail's bit is set in newV, the mail tag shows regardless of the other
    /// bits.
    /// </summary>
    private void ChangeMailRedPointHint(int newV)
    {
        if ((newV & (int)HintType.Mail) != 0)
        {
            g_MailTag.SetActive(true);
        }
        else
        {
            g_MailTag.SetActive(false);
        }
    }

    private void ChangePersonRedPointHint(int newV)
    {
        // The person tag shows if either of the two person flags is set.
        if ((newV & (int)(HintType.Person)) != 0 || (newV & (int)(HintType.My_Person)) != 0)
        {
            g_PersonTag.SetActive(true);
        }
        else
        {
            g_PersonTag.SetActive(false);
        }
    }

    private void ChangeGiftRedPointHint(int newV)
    {
        if ((newV & (int)(HintType.Gift_Tip)) != 0)
        {
            g_GiftTag.SetActive(true);
        }
        else
        {
            g_GiftTag.SetActive(false);
        }
    }

    private void ChangeAchRedPointHint(int newV)
    {
        if ((newV & (int)(HintType.Achievement)) != 0)
        {
            g_AchTag.SetActive(true);
        }
        else
        {
            g_AchTag.SetActive(false);
        }
    }

    private void ChangeMissionRedPointHint(int newV)
    {
        if ((newV & (int)(HintType.Mission)) != 0)
        {
            g_MissionTag.SetActive(true);
        }
        else
        {
            g_MissionTag.SetActive(false);
        }
    }

    private void ChangeTouXRedPointHint(int newV)
    {
        // This tag shows if either the Vip flag or the Invest flag is set.
        if ((newV & (int)(HintType.Vip)) != 0 || (newV & (int)(HintType.Invest)) != 0)
        {
            g_TouXTag.SetActive(true);
        }
        else
        {
            g_TouXTag.SetActive(false);
        }
    }

    /// <summary>
    /// Advances each count-up by one step per call. leftTime is not read, so a full count-up takes
    /// about 600 calls whatever the frame time.
    /// </summary>
    public void UpdateMy(float leftTime)
    {
        bool isChange = false;
        m_CurOil += m_OilValue;
        if (m_OilValue > 0.00000001f)
        {
            isChange = true;
        }
        // When the step carries the value past the target, it is clamped to the target and the
        // step is zeroed. E.g. from 1000 toward 1600 the step is 1: after 600 calls the value is
        // 1600, and the 601st call reaches 1601 and is clamped back. m_NextOil keeps the reached
        // target.
        if (m_NextOil > -1 && m_NextOil < m_CurOil)
        {
            m_CurOil = m_NextOil;
            m_OilValue = 0;
            isChange = true;
        }
        if (isChange)
        {
            // Oil is shown as a plain truncated integer, while dollars below go through
            // CTool.GetCoin.
            m_OilTxt.text = ((long)m_CurOil).ToString();
        }


        isChange = false;
        m_CurDollar += m_DollarValue;
        if (m_DollarValue > 0.00000001f)
        {
            isChange = true;
        }
        if (m_NextDollar > -1 && m_NextDollar < m_CurDollar)
        {
            m_CurDollar = m_NextDollar;
            m_DollarValue = 0;
            isChange = true;
        }
        if (isChange)
        {
            m_DollarTxt.text = CTool.GetCoin((long)m_CurDollar);
        }
    }

    public void DeleteAll()
    {
        if (CWorld.g_instance != null && CWorld.g_instance.g_MyPlayerData != null)
        {
            CWorld.g_instance.g_MyPlayerData.g_Gold.RemoveLateCB(ChangeDimond);
            CWorld.g_instance.g_MyPlayerData.g_Dollar.RemoveLateCB(ChangeDollar);
            CWorld.g_instance.g_MyPlayerData.g_Oil.RemoveLateCB(ChangeOil);
            CWorld.g_instance.g_MyPlayerData.g_Hint.RemoveLateCB(ChangeHint);
            CWorld.g_instance.g_MyPlayerData.g_Lv.RemoveLateCB(ChangeLv);
            CWorld.g_instance.g_MyPlayerData.g_Head.RemoveLateCB(ChangeHead);
        }
        // The tag and oil counters are reset even when there was no player data to unsubscribe
        // from. The dollar counters keep their values until InitAll reseeds them.
        m_Info.SetActive(false);
        m_CurOil = -1;
        m_NextOil = -1;
        m_OilValue = 0;
    }

    /// <summary>
    /// Starts or extends a dollar count-up. With no target set, a value below the displayed one is
    /// shown at once. Otherwise newV becomes the target, with step (target - current) / 600; e.g.
    /// 1000 to 1600 adds 1 per UpdateMy.
    /// </summary>
    private void ChangeDollar(long oldV, long newV)
    {
        if (m_NextDollar < 0)
        {
            if (newV < m_CurDollar)
            {
                m_CurDollar = newV;
                m_DollarValue = 0;
                m_NextDollar = -1;
                m_DollarTxt.text = "" + CTool.GetCoin((long)m_CurDollar);
                return;
            }
            m_NextDollar = newV;
            m_DollarValue = (m_NextDollar - m_CurDollar) / 600f;
            return;
        }
        // A target is already set, either running or left behind by UpdateMy's clamp. A value at
        // or below it is shown at once and clears the target; e.g. newV 1500 against target 1600
        // shows 1500.
        if (newV <= m_NextDollar)
        {
            m_NextDollar = -1;
            m_CurDollar = newV;
            m_DollarValue = 0;
            m_DollarTxt.text = "" + CTool.GetCoin((long)m_CurDollar);
            return;
        }
        // A higher value makes the display jump to the old target and count on from there; e.g.
        // target 1600 and newV 2200 shows 1600, then steps 1 per call toward 2200.
        m_CurDollar = m_NextDollar;
        m_NextDollar = newV;
        m_DollarValue = (m_NextDollar - m_CurDollar) / 600f;
        m_DollarTxt.text = "" + CTool.GetCoin((long)m_CurDollar);
    }

    /// <summary>
    /// Gold changes are shown at once as the raw number, with no count-up and no CTool.GetCoin
    /// formatting.
    /// </summary>
    private void ChangeDimond(long oldV, long newV)
    {
        m_DimondTxt.text = "" + newV;
    }

    /// <summary>
    /// Same count-up rules as ChangeDollar, applied to oil with m_OilValue as the step.
    /// </summary>
    private void ChangeOil(long oldV, long newV)
    {
        if (m_NextOil < 0)
        {
            if (newV < m_CurOil)
            {
                m_CurOil = newV;
                m_OilValue = 0;
                m_NextOil = -1;
                // Unlike the dollar version, the oil text here is the truncated integer rather
                // than CTool.GetCoin output.
                m_OilTxt.text = "" + (long)m_CurOil;
                return;
            }
            m_NextOil = newV;
            m_OilValue = (m_NextOil - m_CurOil) / 600f;
            return;
        }
        if (newV <= m_NextOil)
        {
            m_NextOil = -1;
            m_CurOil = newV;
            m_OilValue = 0;
            m_OilTxt.text = "" + (long)m_CurOil;
            return;
        }
        m_CurOil = m_NextOil;
        m_NextOil = newV;
        m_OilValue = (m_NextOil - m_CurOil) / 600f;
        m_OilTxt.text = "" + (long)m_CurOil;
    }

    /// <summary>
    /// Maps menu button ids to actions. Ids 1 and 11 send requests through NetPlayer, and ids 4, 5
    /// and 8 open C# dialogs. The other handled ids fetch a Lua global function by name when
    /// pressed and call it, most with true. Ids not listed do nothing.
    /// </summary>
    public void OnMessage(int msgid)
    {
        if (msgid == 1)//签到
        {
            NetPlayer.C2S_GetExtra();
            return;
        }
        if (msgid == 4)//交易所
        {
            CTradeDlg.SetShow(true);
            return;
        }
        if(msgid == 5)//人物
        {
            CPersonListDlg.SetShow(true);
            return;
        }
        if(msgid == 6)//城市
        {
            // While the town is fading, the city button is ignored; otherwise town edit mode is
            // switched off before the town list opens.
            if (CTown.instance != null)
            {
                if (CTown.instance.g_InFade)
                {
                    return;
                }
                CTown.instance.SetEditModel(TownEditMode.None);
            }
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showTownLstDlg");
            func.Call(true);
            return;
        }
        if(msgid == 7)//道具
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showToolsListDlg");
            func.Call(true);
            return;
        }
        if(msgid == 8)//好友
        {
            CFriendDlg.SetShow(true);
            return;
        }
        if (msgid == 9)//排行榜
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showRankingListDlg");
            func.Call(true);
            return;
        }
        if (msgid == 10)//成就
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showAchievementDlg");
            func.Call(true);
            return;
        }
        if (msgid == 11)//礼包
        {
            NetPlayer.C2S_GetGift();
            return;
        }
        if (msgid == 12)//订阅
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showAgoraDlg");
            func.Call(true);
            return;
        }
        if (msgid == 13)//邮件
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showMailDlg");
            func.Call();
            return;
        }
        if (msgid == 14)//银行
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showBankDlg");
            func.Call(true);
            return;
        }
        if (msgid == 15)//公会
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showGuildDlg");
            func.Call(true);
            return;
        }
        if (msgid == 16)//超级施工队
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showSignDlg");
            func.Call(true);
            return;
        }
        if (msgid == 17)//超级拉力赛
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showCamelGameDlg");
            func.Call(true);
            return;
        }
        if (msgid == 18)//炼油厂
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showOilInfoDlg");
            func.Call();
            return;
        }
        if (msgid == 19)//油王会馆
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showHomePageDlg");
            func.Call(true);
            return;
        }
        if (msgid == 20)//设置
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showSettingDlg");
            func.Call(true);
            return;
        }
        if (msgid == 21)//商城
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showRechargeDlg");
            func.Call(true);
            return;
        }
    }
}
