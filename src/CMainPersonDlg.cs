/*
 * Runs the panel for a single building's employee. The right card shows the employee placed in the
 * building and up to three of the building's stats. The left card previews another employee and
 * how each stat would change under them. Building data arrives from the server through
 * S2C_BuildingInfo, which calls SetData, then SetRightAttr (labels and keys for the stat slots),
 * then SetInfo (current and base values). UpdateLeftAttr later reads all of that. Picking a card
 * in the list raises a PlaceCard event that this panel receives as an IEventListener. Daily hire
 * limits and the hire cooldown are tracked through late callbacks on the player's rent counters,
 * which RefreshHire adds and RemoveCB clears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;
[CSharpCallLua]
public class CMainPersonDlg : CUnityDialog, IEventListener
{
    private static CMainPersonDlg m_Instance;
    public GameObject LeftCard;
    public GameObject RightCard;

    EmployeData m_SelectData;

    public GameObject g_CDObj;
    public Text g_CDTime;
    public CImageAssetList g_HireBtn;
    public GameObject g_RBtnOk;


    public GameObject g_HireInfo;

    public CPerson g_LPerson;
    public CPerson g_RPerson;
    public GameObject g_LBtnOK;
    public GameObject g_LCancel;

    public List<CImageAsset> g_RIcon;
    public List<Text> g_RVal;
    public List<CImageAsset> g_LIcon;
    public List<Text> g_LVal;
    public Text g_BuildingName;

    public GameObject g_AddPersonBtn;
    public GameObject g_AddPersonBtnBg;
    /// <summary>
    /// Base value per stat key from the server, used as a multiplier when estimating the left
    /// card's stats.
    /// </summary>
    Dictionary<int, int> m_BaseInfo;
    /// <summary>
    /// Current value per stat key from the server, subtracted to turn an estimate into a
    /// difference.
    /// </summary>
    Dictionary<int, int> m_CurInfo;
    /// <summary>
    /// Stat names for the three display slots; an empty entry marks an unused slot. It is kept in
    /// step with m_InfoKeyLst by index.
    /// </summary>
    List<string> m_DescList = new List<string>();
    List<int> m_InfoKeyLst = new List<int>();

    /// <summary>
    /// Placeholder shown when no real employee is placed or when viewing another player's town.
    /// SetData overwrites its fields in place each time it is used.
    /// </summary>
    EmployeData m_ZeroData = new EmployeData(0, 0, string.Empty, string.Empty, 0, 0, 0, 0, 0, 0, string.Empty, 0);

    // 能力不足，工作赚取 财富。
    public GameObject g_PowerShortage;

    public GameObject g_InhatiantShortage;

    public GameObject g_InfoObj;

    
    int m_BuildId;//当前建筑ID

    /// <summary>
    /// 1 when the building accepts staff, -1 when it does not. Set only by RefreshEmployeFlag.
    /// </summary>
    int m_ExistEmployeFlag;//是否需要雇员标志

    /// <summary>
    /// Id of the employee chosen in the left card. SetData fills it only while it is still 0, so a
    /// choice survives server refreshes.
    /// </summary>
    int m_SelectId;

    public CMainPersonDlg()
    {

    }

    static public CMainPersonDlg Instance()
    {
        return m_Instance;
    }

    /// <summary>
    /// Only toggles visibility; the instance and its callbacks stay alive, unlike SetShow(false).
    /// </summary>
    static public void SetAcivite(bool active)
    {
        if (m_Instance != null)
            m_Instance.SetActive(active);
    }

    static public bool IsShowing()
    {
        if (m_Instance != null)
        {
            return m_Instance.m_MyObj.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// The confirm button on the right card is shown only in the player's own town. Registering the
    /// listener here pairs with the removal in DeleteAll.
    /// </summary>
    public override void InitAll()
    {
        base.InitAll();

        LeftCard.SetActive(false);

        g_HireInfo.SetActive(false);

        g_RBtnOk.SetActive(CTown.instance.g_IsMy);

        CSingleton<CEventMessageManager>.Instance.AddListener(this);
        NetPlayer.C2S_ShowAllEmployee();
    }

    public override void DeleteAll()
    {
        m_SelectId = 0;
        RemoveCB();
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);
        base.DeleteAll();
    }

    void RemoveCB()
    {
        if (CWorld.g_instance != null &&
            CWorld.g_instance.g_MyPlayerData != null)
        {
            CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.RemoveLateCB(UpdateHireCount);
            CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.RemoveLateCB(UpdateHireCD);
        }
    }

    /// <summary>
    /// The count callback is removed first so that the re-add further down never registers it
    /// twice. If the daily hire count has reached hireTimesPerDay, the cooldown is ignored and the
    /// button shows image 1. Otherwise a positive cooldown hides the button and shows a minutes
    /// countdown that refreshes on every cooldown change. When there is no cooldown, image 1 marks
    /// a placed employee in state 2 and image 0 everything else.
    /// </summary>
    void RefreshHire()
    {
        CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.RemoveLateCB(UpdateHireCount);
        if (CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.m_Value >= ServerConstDB.GetData("hireTimesPerDay").g_Value)
        {
            g_CDObj.SetActive(false);
            g_HireBtn.gameObject.SetActive(true);
            // should set ok image
            g_HireBtn.UpdateImage(1);
            CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.RemoveLateCB(UpdateHireCD);
        }
        else
        {
            g_HireBtn.UpdateImage(0);
            CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.AddLateCB(UpdateHireCount);
            CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.RemoveLateCB(UpdateHireCD);
            if (CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.m_Value > 0)
            {
                g_HireBtn.gameObject.SetActive(false);
                g_CDTime.text = CTool.SecToNumStr(CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.m_Value,
                                                    ":-:-:-",
                                                    true,
                                                    CTool.SecType.Min);

                g_CDObj.SetActive(true);
                CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCD.AddLateCB(UpdateHireCD);
            }
            else
            {
                g_HireBtn.gameObject.SetActive(true);
                g_CDObj.SetActive(false);
                if (m_SelectData != null)
                {
                    if (m_SelectData.nState == 2)
                    {
                        g_HireBtn.UpdateImage(1);
                        return;
                    }
                }
                g_HireBtn.UpdateImage(0);
            }
        }
    }

    void UpdateHireCount(int oldV, int newV)
    {
        RefreshHire();
    }

    void UpdateHireCD(int oldV, int newV)
    {
        RefreshHire();
    }

    /// <summary>
    /// The info block is always moved to x = 144, whether the add-employee controls are shown or
    /// hidden. The add button appears only in the player's own town.
    /// </summary>
    public void HideImage(bool hide)
    {
        g_AddPersonBtnBg.SetActive(!hide);
        if (!hide)
        {
            g_AddPersonBtn.SetActive(CTown.instance.g_IsMy);
        }
        else
        {
            g_AddPersonBtn.SetActive(false);
        }

        Vector2 pos = g_InfoObj.transform.GetComponent<RectTransform>().anchoredPosition;
        pos.x = 144;
        g_InfoObj.transform.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    public void RequestBuildInfo()
    {

        NetTown.C2S_GetBuildingInfo(CTown.instance.g_PlayerId, CTown.instance.TownID, m_BuildId);
    }

    /// <summary>
    /// Handles the add-employee button. With no employees, or none free, the building is deselected
    /// and the Lua global showEmployee is called with true. Otherwise the card list is toggled with
    /// the placed employee's id, or 0 when none is placed.
    /// </summary>
    public void ShowOrHideCard()
    {
        if (!CTown.instance.g_IsMy)
        {
            return;
        }

        if (m_ExistEmployeFlag == -1)
        {
            CTipsManager.ShowNormalTips(DescData.NotPlaceEmploye);
            return;
        }else if (Employee.Instance().GetCount() <= 0
                  || Employee.Instance().FindFreeEmplpyee() == null)
        {
            if (CTown.instance != null)
            {
                CTown.instance.BuildingSelect(null);
            }
            var showEmployee = CGame.Instance().luaenv.Global.Get<LuaFunction>("showEmployee");
            showEmployee.Call(true);
            return;
        }
        int eId = 0;
        if (m_SelectData != null)
        {
            eId = m_SelectData.nId;
        }
        CPersonCardLstDlg.ShowOrClose(eId);
    }


    /// <summary>
    /// A building accepts staff only when its template does not need electricity and has a
    /// g_MaxStaff above 0. A building missing from the world data counts as not accepting staff.
    /// The template is cast to BuildingData to read g_MaxStaff.
    /// </summary>
    private bool RefreshEmployeFlag()
    {
        BuildingNetData data = CWorld.g_instance.GetBuildingData(CTown.instance.g_PlayerId, CTown.instance.TownID, m_BuildId);
        BuildingBaseData BBData = null;
        if (data != null)
        {
            BBData = TBDatabase.GetBuildingData(data.g_Tid.m_Value);
            if(!BBData.IsNeedElectricity() && ((BuildingData)BBData).g_MaxStaff > 0)
            {
                m_ExistEmployeFlag = 1;
                HideImage(false);
                g_HireInfo.SetActive(CTown.instance.g_IsMy);
                return true;
            }
        }
        m_ExistEmployeFlag = -1;
        HideImage(true);
        g_HireInfo.SetActive(false);
        return false;
    }
    public void SetFriend()
    {

    }

    /// <summary>
    /// In another player's town the local employee list is not consulted, so the placeholder is
    /// always shown there.
    /// </summary>
    public void SetData(int emId, int buildId, string name, string icon, int level)
    {
        if (CTown.instance.g_IsMy)
        {
            m_SelectData = Employee.Instance().FindDataByID(emId);
        }else
        {
            m_SelectData = null;
        }
        // The placeholder id is set to 1 for any nonzero level because CPerson.SetEmployee only
        // shows a card whose nId is above 0. An empty slot (level 0) stays hidden.
        if (m_SelectData == null)
        {
            m_SelectData = m_ZeroData;
            m_SelectData.g_Icon = icon;
            m_SelectData.sName = name;
            m_SelectData.nLevel = level;
            m_SelectData.nId = 0;
            if (level != 0)
            {
                m_SelectData.nId = 1;
            }
            g_RPerson.SetEmployee(m_SelectData);
            m_BuildId = buildId;
            if (m_SelectId == 0)
            {
                m_SelectId = emId;
            }
            // Hire callbacks stay only for a staffable building in the player's own town; every
            // other case removes them.
            if (RefreshEmployeFlag())
            {
                if (CTown.instance.g_IsMy)
                {
                    RefreshHire();
                }
                else
                {
                    RemoveCB();
                }
            }
            else
            {
                RemoveCB();
            }
            // The placeholder cannot be confirmed, so its button is hidden.
            g_RBtnOk.SetActive(false);
            return;
        }
        g_RPerson.SetEmployee(m_SelectData);
        g_RBtnOk.SetActive(CTown.instance.g_IsMy);
        m_BuildId = buildId;
        if (m_SelectId == 0)
        {
            m_SelectId = emId;
        }

        if (RefreshEmployeFlag())
        {
            if (CTown.instance.g_IsMy)
            {
                RefreshHire();
            }
            else
            {
                RemoveCB();
            }
        }
        else
        {
            RemoveCB();
        }
        // A real employee is now placed, so the card list is closed.
        CPersonCardLstDlg.SetShow(false);
    }

    public void RBtnClick()
    {
        if (m_ExistEmployeFlag == 1)
        {
            // Sent only for staffable buildings: a replace request for this building with 0 in
            // both employee arguments.
            NetPlayer.C2S_EmReplace(CTown.instance.TownID, m_BuildId, 0, 0);
        }
    }

    /// <summary>
    /// For each filled stat slot, the building's formula for that key gives a factor from the
    /// candidate's level and attributes. The factor is scaled by the base value, cut to an integer,
    /// and reduced by the current value. Example: factor 1.5, base 200, current 250 gives 300 - 250
    /// = 50, shown as "+50". Without a formula or a building template the estimate starts at 0.
    /// Negative results show their own minus sign.
    /// </summary>
    public void UpdateLeftAttr(EmployeData data)
    {
     
        g_LPerson.SetEmployee(data);
        int tech = data.nTech;
        int admin = data.nAdmini;
        int busi = data.nBusiness;
        int level = data.nLevel;

        int keyI;
        BuildingNetData bnData = CWorld.g_instance.GetBuildingData(CTown.instance.g_PlayerId, CTown.instance.TownID, m_BuildId);
        BuildingData bData = null;
        if (bnData != null)
        {
            bData = (BuildingData)TBDatabase.GetBuildingData(bnData.g_Tid.m_Value);
        }

        for (int i = 0; i < m_DescList.Count; ++i)
        {
            if (m_DescList[i] != string.Empty)
            {
                keyI = m_InfoKeyLst[i];
                BuildingInfoDB.BuildingInfoOrderFun mathOrder;
                float buildUpdateV = 0;
                if (bData != null && BuildingInfoDB.s_AllOrder.TryGetValue(keyI, out mathOrder))
                {
                    buildUpdateV = mathOrder(bData, level, tech, admin, busi);
                }

                int baseValue;
                if (m_BaseInfo.TryGetValue(keyI, out baseValue))
                {
                    buildUpdateV = (int)(buildUpdateV * baseValue);
                }

                int curValue;
                if (m_CurInfo.TryGetValue(keyI, out curValue))
                {
                    buildUpdateV = buildUpdateV - curValue;
                }

                string leftStr = buildUpdateV > 0 ? "+" : string.Empty;

                g_LVal[i].text = leftStr + buildUpdateV;
                g_LIcon[i].UpdateImage(m_DescList[i]);
                g_LIcon[i].m_Img.SetNativeSize();
                g_LIcon[i].m_Img.gameObject.SetActive(true);
            }
        }
    }

    static public void RefreshHireCD()
    {
        if(m_Instance != null)
        {
            m_Instance.RefreshHire();
        }

    }
    /// <summary>
    /// Asks the server again only when this panel shows that building in the current town.
    /// </summary>
    static public void RefreshInfo(int townId,int bId)
    {
        if(m_Instance != null)
        {
            if (m_Instance.m_BuildId == bId && CTown.instance.TownID == townId)
            {
                NetTown.C2S_GetBuildingInfo(CTown.instance.g_PlayerId, CTown.instance.TownID, bId);
            }
        }
    }
    private void _FireEmployee()
    {
        SetData(0,m_BuildId,string.Empty,string.Empty,0);
        // As after a replace: the dismissed card leaves the picker, and the candidate is chosen anew.
        LeftCard.SetActive(false);
        CPersonCardLstDlg.Refresh();
    }

    static public void FireEmployee()
    {
        if(m_Instance != null)
        {
            m_Instance._FireEmployee();
        }
    }

    /// <summary>
    /// Ignored unless the town being viewed belongs to playerId. It also needs the building to
    /// match this panel, or no building to be set yet (0). Only the first employee in the list is
    /// shown. SetRightAttr must run before UpdateLeftAttr can show anything, since it fills the
    /// slot names and keys.
    /// </summary>
    static public void S2C_BuildingInfo(int playerId,List<BuildingEmployee> emplst,int buildId, Dictionary<int, int> info, 
                                        Dictionary<int, int> baseInfo)
    {
        
        if (m_Instance != null && CTown.instance.g_PlayerId == playerId)
        {
            if (m_Instance.m_BuildId == buildId || (m_Instance.m_BuildId == 0))
            {
                if (emplst.Count > 0)
                {
                    m_Instance.SetData(emplst[0].emId,buildId, emplst[0].ename, emplst[0].eicon, emplst[0].elevel);
                }
                else
                {
                    m_Instance.SetData(0,buildId,string.Empty,string.Empty,0);
                }

                m_Instance.SetRightAttr(info);
                m_Instance.SetInfo(info,baseInfo);
                
            }
        }
        
    }

    void SetInfo(Dictionary<int, int> info, Dictionary<int, int> baseInfo)
    {
        m_CurInfo = info;
        m_BaseInfo = baseInfo;
    }

    /// <summary>
    /// Stats are laid out in the order BuildingInfoBase lists them for the building type. A key
    /// absent from info shows 0. Slots stay cleared when the world, town or building data is
    /// missing.
    /// </summary>
    void SetRightAttr(Dictionary<int, int> info)
    {
        ClearRightAttr();
        if (CWorld.g_instance == null || CTown.instance == null)
        {
            return;
        }
        BuildingNetData data = CWorld.g_instance.GetBuildingData(CTown.instance.g_PlayerId, CTown.instance.TownID, m_BuildId);
        if (data == null)
        {
            return;
        }
        BuildingData BBData = (BuildingData)TBDatabase.GetBuildingData(data.g_Tid.m_Value);
        g_BuildingName.text = BBData.g_Name;
        List<int> lst = BuildingInfoBase.GetData(BBData.g_Type);
        if (lst == null)
            return;
        int keyI;
        int orderDBVal;
        string descCN;
        int i = 0;
       
        for (; i < lst.Count; ++i )
        {
            keyI = lst[i];
            if (!info.TryGetValue(keyI, out orderDBVal))
            {
                orderDBVal = 0;
            }
            descCN = BuildingInfoBase.GetName(keyI);
            UpdateRightAttr(descCN, orderDBVal.ToString(), i,keyI);
        }
    }

    /// <summary>
    /// Indexes outside 0 to 2 are dropped, so at most three stats are shown.
    /// </summary>
    void UpdateRightAttr(string name, string value, int index,int key)
    {
        if (index < 0 || index > 2)
        {
            return;
        }
        m_DescList[index] = name;
        m_InfoKeyLst[index] = key;
        g_RVal[index].text = value;
        g_RIcon[index].UpdateImage(name);
        g_RIcon[index].m_Img.SetNativeSize();
        g_RIcon[index].m_Img.gameObject.SetActive(true);
    }

    void ClearLeftAttr()
    {
        for (int i = 0; i < 3; ++i)
        {
            g_LVal[i].text = string.Empty;
            g_LIcon[i].m_Img.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds exactly three empty slots, so UpdateRightAttr and UpdateLeftAttr can index 0 to 2
    /// safely after any refresh.
    /// </summary>
    void ClearRightAttr()
    {
        m_DescList.Clear();
        m_InfoKeyLst.Clear();
        for (int i = 0; i < 3; ++i)
        {

            m_DescList.Add(string.Empty);
            m_InfoKeyLst.Add(1001);
            g_RVal[i].text = string.Empty;
            g_RIcon[i].m_Img.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reached through the PlaceCard event. Choosing the employee already placed shows the cancel
    /// button instead of the confirm button.
    /// </summary>
    void SelectCard(EmployeData data)
    {
        LeftCard.SetActive(true);
        ClearLeftAttr();
        UpdateLeftAttr(data);
        m_SelectId = data.nId;
        if (m_SelectData != null && m_SelectId == m_SelectData.nId)
        {
            g_LBtnOK.SetActive(false);
            g_LCancel.SetActive(true);
        }
        else
        {
            g_LCancel.SetActive(false);
            g_LBtnOK.SetActive(true);
        }
    }

    /// <summary>
    /// A placed employee in state 2 with time left opens the dismissal dialog; with no time left
    /// nothing happens. SetShow(true) must precede SetData, since SetData needs the instance.
    /// Otherwise, re-choosing the placed employee turns the selection into 0 before the replace
    /// request is sent.
    /// </summary>
    void PlaceLeftCard()
    {
		if (m_SelectData == null)
		{
			CTipsManager.ShowNormalTips("请先选择你要放入的雇员");
			return ;
		}
        if (m_SelectData.nState == 2)
        {
            if (m_SelectData.g_GiveBackCD <= 0)
            {
                return;
            }
            CFirePersonDlg.SetShow(true);
            CFirePersonDlg.SetData(m_BuildId, m_SelectData);
        }
        else
        {
            if (m_SelectId == m_SelectData.nId)
            {
                m_SelectId = 0;
            }
            NetPlayer.C2S_EmReplace(CTown.instance.TownID, m_BuildId, m_SelectId, 0);
            LeftCard.SetActive(false);
        }
    }

    void ShowBorrowPersonDlg()
    {
        if (CTown.instance == null || !CTown.instance.g_IsMy)
        {
            return;
        }
        // Borrowing is blocked once the daily hire count reaches hireTimesPerDay; the tip says the
        // limit of three has been reached. It is also blocked while the placed employee is in
        // state 2 and not yet expired.
        if (CWorld.g_instance.g_MyPlayerData.g_RentEmployeeCount.m_Value >=
            ServerConstDB.GetData("hireTimesPerDay").g_Value)
        {
            CTipsManager.ShowNormalTips("今天租借好友的雇员已达三次");
            return;
        }
        if (m_SelectData != null && m_SelectData.nState == 2)
        {
            CTipsManager.ShowNormalTips("该雇员尚未到期，请先解雇该雇员");
            return;
        }
        CBorrowPersonDlg.SetShow(true);
        CBorrowPersonDlg.SetData(m_BuildId);
    }

    public override void OnMessage(int msgid)
    {

        switch (msgid)
        {
            case 0:
                break;
            case 1:
                ShowOrHideCard();
                break;
            case 2:
                RBtnClick();
                break;
            case 3:
                break;
            case 4:
                PlaceLeftCard();
                break;
            case 5:
                ShowBorrowPersonDlg();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Only Dialog and Building events are handled. PlaceCard carries an EmployeData in objects[0],
    /// and Upgrade carries a building id as an int in objects[0].
    /// </summary>
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Dialog && type != GEventType.Building)
        {
            return;
        }
        if (state == GEventTypeState.PlaceCard)
        {
            EmployeData data = (EmployeData)objects[0];
            SelectCard(data);
        }
        if (state == GEventTypeState.Upgrade)
        {
            NetTown.C2S_GetBuildingInfo(CTown.instance.g_PlayerId, CTown.instance.TownID, (int)objects[0]);
        }else if(state == GEventTypeState.BuildConnInf)
        {
            RequestBuildInfo();
        }

    }

    /// <summary>
    /// Creating the dialog loads BuildingInfoDB's formula table, which UpdateLeftAttr reads.
    /// Closing releases the table and destroys the dialog, so the next show starts fresh.
    /// </summary>
    static public void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                BuildingInfoDB.InitOrderLst();
                m_Instance = CDialogBase.CreateDialog<CMainPersonDlg>(CGame.Instance().m_MiddleUI, "Personnel/MainPerson");
            }
            else if(!m_Instance.m_MyObj.activeSelf)
            {               
                m_Instance.m_MyObj.SetActive(true);             
            }
        }
        else
        {
            
            if (m_Instance != null)
            {
                BuildingInfoDB.ReleaseOrderLst();
                CDialogBase.ReleaseDialog<CMainPersonDlg>(m_Instance.m_MyObj);
                m_Instance = null;
            }
        }
    }

}
