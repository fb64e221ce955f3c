/*
 * Shows the player's staff ten at a time on a fixed pool of ten CPersonItem views. It also offers
 * paging, level filters, one merge-result card and a detail panel placed over a clicked card.
 * SetAllShowData sorts Employee and takes all staff, while FindListData keeps only one level; both
 * set TotalPage before PageShowCard draws a page. A card click arrives as a ShowCardState event,
 * which stores the id, requests that staff member's details and moves m_DescObj onto the card.
 * Showing and hiding run through Lua, and m_Instance lives from InitAll to DeleteAll.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CPersonListDlg : CUnityDialog,IEventListener
{
    private static CPersonListDlg m_Instance;

    private int m_PersonId;

    public GameObject CardParent;
    public GameObject m_DescObj;

    private List<CPersonItem> m_PersonItemList = new List<CPersonItem>();
    private List<EmployeData> m_ListData = new List<EmployeData>();
    private List<EmployeData> m_ShowData = new List<EmployeData>();

    public GameObject MergeScoll;
    public GameObject MergeParent;

    private CPersonItem m_MergeCardItem;

    /// <summary>
    /// Pages are 1-based and kept between 1 and m_nTotalPage; the page counts never set
    /// m_nTotalPage below 1.
    /// </summary>
    private int m_nTotalPage = 1;
    private int m_nIndexPage = 1;

    /// <summary>
    /// Static and read by the static FindLevel, so the last level filter is kept between openings.
    /// </summary>
    private static int m_Level = (int)LEVEL.C;

    /// <summary>
    /// Compared directly with EmployeData.nLevel: C is 1, rising to SS at 5.
    /// </summary>
    enum LEVEL
    {
        C = 1,
        B,
        A,
        S,
        SS
    }

    public static CPersonListDlg Instance()
    {
        return m_Instance;
    }

    public void SetAllShowData()
    {
        Employee.Instance().Sort();
        m_ListData = Employee.Instance().GetEmplpyeAllData();

        // Ceiling division by the page size of 10, never below 1: 0 staff give 1 page, 20 give 2
        // and 21 give 3.
        int total = m_ListData.Count / 10;
        if (m_ListData.Count % 10 != 0)
        {
            total++;
        }
        total = total <= 0 ? 1 : total;

        TotalPage = total;

        m_ShowData = m_ListData;
    }

    public void PageShowCard(int start)
    {
        // Clamps the page, then maps rows (page - 1) * 10 to (page - 1) * 10 + 9 onto pool slots 0
        // to 9. E.g. page 3 of 25 staff fills slots 0 to 4 with rows 20 to 24 and hides slots 5 to
        // 9.
        if (start <= 0)
        {
            start = 1;
        }
        else if (start >= m_nTotalPage)
        {
            start = m_nTotalPage;
        }

        m_nIndexPage = start;
        SetAttrVal("m_TextL", "Text", start.ToString());
        start = (start - 1) * 10;
        int index = 0;
        for (int i = start; i < start + 10; i++)
        {
            CPersonItem item = m_PersonItemList[index++];
            if (i >= m_ShowData.Count)
            {
                item.SetActive(false);
                continue;
            }
            EmployeData data = m_ShowData[i];
            if (data == null)
            {
                item.SetActive(false);
                continue;
            }
            item.SetActive(true);
            // index has already moved on, so index - 1 is this card's slot; it becomes the order
            // that a click on the card reports back.
            item.UpdateAttr(data.nId, data.nLevel, data.nTech, data.nAdmini, data.nBusiness, index - 1);
            item.UpdateUpGrade(data.nTech, data.nAdmini, data.nBusiness, data.nLevel);
        }
    }
    //初始化卡片
    public void InitCard()
    {
        // The pool is built only once, and its cards stay hidden until a page is drawn.
        if (m_PersonItemList.Count > 0)
        {
            return;
        }
        for (int i = 0; i < 10; i++)
        {
            CPersonItem item = CPersonItem.CreateItem(0, 0, 0, 0, 0, i, CardParent);
            if (item != null)
            {
                item.SetActive(false);
                m_PersonItemList.Add(item);
            }
        }
    }

    public void InitMergeCard()
    {
        if (m_MergeCardItem == null)
        {
            m_MergeCardItem = CPersonItem.CreateItem(0, 0, 0, 0, 0, 0, MergeParent);
        }
    }

    static bool FindLevel(EmployeData data)
    {
        if (data.nLevel == m_Level)
        {
            return true;
        }
        return false;
    }

    public void FindListData()
    {
        m_ListData = Employee.Instance().GetEmplpyeAllData();
        m_ShowData = m_ListData.FindAll(FindLevel);
        // Computes the page count the same way as SetAllShowData, but over the filtered list and
        // without sorting; then page 1 is drawn.
        int total = m_ShowData.Count / 10;
        if (m_ShowData.Count % 10 != 0)
        {
            total++;
        }
        total = total <= 0 ? 1 : total;
        TotalPage = total;
        PageShowCard(1);
    }

    public override void InitAll()
    {
        base.InitAll();
        // m_Instance is set here; SetShow goes through Lua and never touches it.
        m_Instance = this;
        InitCard();
        InitMergeCard();
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        
    }

    public override void Reload()
    {
        base.Reload();
        m_DescObj.SetActive(false);
        // Each reload hides the detail panel and requests all staff again; onState draws page 1
        // when ShowItemList arrives.
        NetPlayer.C2S_ShowAllEmployee();
    }
    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
    }

    public override void ReleaseAll()
    {
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
        base.ReleaseAll();

        for (int i = 0; i < 10; i++)
        {
            CPersonItem item = m_PersonItemList[i];
            if (item != null)
            {
                item.ReleaseAll();
            }
        }
    }

    public void ShowMergeCard(EmployeData data)
    {
        // data is read here, before any null check.
        int id = data.nId;
        EmployeData delete = Employee.Instance().FindDataByID(id);
        if (delete != null && delete != data)
        {
            // An older copy under the same id is taken out of the local staff data, so the list
            // shows the card once.
            Employee.Instance().RemoveEmployData(delete);
        }
        // The merge panel stays open until message 11 closes it and redraws the full list from
        // page 1.
        MergeScoll.SetActive(true);
        if (m_MergeCardItem != null)
        {
            m_MergeCardItem.UpdateAttr(data.nId, data.nLevel, data.nTech, data.nAdmini, data.nBusiness);
        }
    }

    /// <summary>
    /// Uses the same FindDataByType(2, 4, level) lookup as UpdateUpGrade. It opens the confirm
    /// message with a last argument of 2 when a card is found and 3 when none is, and shows the
    /// list through Lua either way.
    /// </summary>
    public void UpPersonAbility(int personId)
    {
        EmployeData emData = Employee.Instance().FindDataByID(personId);

        ToolsCardData cardData = ToolsCard.Instance().FindDataByType(2, 4, emData.nLevel);
        if (cardData != null)
        {
            CTipsManager.ShowNormalTips("有符合的属性卡!");
            CPersonMessage.Instance().ShowPersonMessage("是否使用一张属性卡来提升该雇员的属性？", (int)CPersonMessage.Type.TYPE_DLG_BUTTON, personId, 2);
            SetShow(true);
        }
        else
        {
            CTipsManager.ShowNormalTips("没有卡!");
            CPersonMessage.Instance().ShowPersonMessage("是否使用一张属性卡来提升该雇员的属性？", (int)CPersonMessage.Type.TYPE_DLG_BUTTON, personId, 3);
            SetShow(true);
        }
    }

    public override void OnMessage(int msgid)
    {
        // 3 and 4 step the page with clamping, and 5 shows all staff. 6 to 10 filter by level from
        // SS down to C. 11 closes the merge and detail panels, and 12 hides the detail panel and
        // runs the upgrade check for the last clicked staff member.
        switch (msgid)
        {
            case (int)CNormalBtns.P2B.BTN_CLOSE:
                SetShow(false);
                break;
            case (int)CNormalBtns.P2B.BTN_PERSON_PAGE:
                SetShow(false);
                LuaEnv luaEnv = CGame.Instance().luaenv;
                LuaFunction showEmployee = luaEnv.Global.Get<LuaFunction>("showEmployee");
                showEmployee.Call(true);
                break;
            case (int)CNormalBtns.P2B.BTN_UNIVERSITY_PAGE:
                SetShow(false);
                CUniversityDlg.SetShow(true);
                break;
            case 3:
                m_nIndexPage--;
                m_nIndexPage = m_nIndexPage < 1 ? 1 : m_nIndexPage;
                PageShowCard(m_nIndexPage);
                break;
            case 4:
                m_nIndexPage++;
                m_nIndexPage = m_nIndexPage > m_nTotalPage ? m_nTotalPage : m_nIndexPage;
                PageShowCard(m_nIndexPage);
                break;
            case 5:
                SetAllShowData();
                PageShowCard(1);
                break;
            case 6:
                m_Level = (int)LEVEL.SS;
                FindListData();
                break;
            case 7:
                m_Level = (int)LEVEL.S;
                FindListData();
                break;
            case 8:
                m_Level = (int)LEVEL.A;
                FindListData();
                break;
            case 9:
                m_Level = (int)LEVEL.B;
                FindListData();
                break;
            case 10:
                m_Level = (int)LEVEL.C;
                FindListData();
                break;
            case 11:
                if (MergeScoll.activeSelf)
                {
                    MergeScoll.SetActive(false);
                    SetAllShowData();
                    PageShowCard(1);
                }
                m_DescObj.SetActive(false);
                break;
            case 12:
                m_DescObj.SetActive(false);
                UpPersonAbility(m_PersonId);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The setter keeps the m_TextR label in step, while PageShowCard writes the current page into
    /// m_TextL.
    /// </summary>
    public int TotalPage
    {
        get
        {
            return m_nTotalPage;
        }
        set
        {
            m_nTotalPage = value;
            SetAttrVal("m_TextR", "Text", m_nTotalPage.ToString());
        }
    }

    /// <summary>
    /// Visibility is handled by the Lua global showEmployeListDlg, which receives show unchanged.
    /// </summary>
    public static void SetShow(bool show)
    {
        LuaEnv luaEnv = CGame.Instance().luaenv;
        LuaFunction showEmployeListDlg = luaEnv.Global.Get<LuaFunction>("showEmployeListDlg");
        showEmployeListDlg.Call(show);
    }

    public void UpdateDescAttr(int sceneId, int buildId, int abilityId)
    {
        SetAttrVal("m_OilValue", "Text", sceneId.ToString());
        SetAttrVal("m_BuildValue", "Text", buildId.ToString());
        SetAttrVal("m_AbilityValue", "Text", abilityId.ToString());
    }

    /// <summary>
    /// Maps the mouse position into the local space of the bottom UI canvas, using that canvas's
    /// world camera.
    /// </summary>
    public Vector2 ConvertToUIPos()
    {
        Vector2 pos = new Vector2();
        Canvas canvas = CGame.Instance().m_BottomUI.GetComponent<Canvas>();
        RectTransform rt = canvas.transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, Input.mousePosition, canvas.worldCamera, out pos);
        return pos;
    }

    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog)
        {
            return;
        }
        if (state == GEventTypeState.ShowItemList)
        {
            SetAllShowData();
            PageShowCard(1);
        }
        if (state == GEventTypeState.ShowCardState)
        {
            // objects[0] is the staff id and objects[1] is the pool slot, in the order CPersonItem
            // sends them; the slot is used to place the detail panel over that card.
            m_PersonId = (int)objects[0];
            NetPlayer.C2S_SingleInfo((int)objects[0]);
            int index = (int)objects[1];
            m_DescObj.SetActive(true);
            m_DescObj.transform.position = m_PersonItemList[index].transform.position;
        }
    }
}
