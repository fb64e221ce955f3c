/*
 * Drives a single-instance dialog where the player picks an employee grade for a building and
 * sends a rental request. SetShow(true) creates and registers the instance and SetData fills in
 * the building. In OnMessage, button ids 2 to 5 choose the grade and rebuild the request text, and
 * id 11 sends the request if a grade was chosen and then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class CBorrowPersonDlg : CUnityDialog
{
    private static CBorrowPersonDlg m_Instance = null;
    public Text g_Content;
    private int m_BuildingID;
    private int m_Grade;

    public override void InitAll()
    {
        base.InitAll();
        // 0 means no grade chosen yet, so the text stays empty and the send button only shows a
        // tip until a grade id arrives.
        m_Grade = 0;
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        // Clearing the static instance lets the next SetShow(true) create a fresh dialog.
        m_Instance = null;
    }

    /// <summary>
    /// Does nothing unless SetShow(true) has created the dialog first.
    /// </summary>
    public static void SetData(int buildingId)
    {
        if (m_Instance!=null)
        {
            m_Instance.SetInfo(buildingId);
        }
    }

    private void SetInfo(int buildingId)
    {
        // If the building or its table entry is not found, m_BuildingID and the text are left as
        // they were.
        BuildingNetData pNetData = CWorld.g_instance.GetBuildingData(CTown.instance.g_PlayerId, CTown.instance.TownID, buildingId);
        if (pNetData != null)
        {
            BuildingData pData = TBDatabase.GetBuildingData(pNetData.g_Tid.m_Value) as BuildingData;
            if (pData != null)
            {
                m_BuildingID = buildingId;
                if (m_Grade > 0)
                {
                    string gradeName = Employee.Instance().Level[m_Grade];
                    g_Content.text = string.Format("请租给我{0}级{1}一个{2}品质的雇员，谢谢", pNetData.g_Lv.m_Value, pData.g_Name, gradeName);
                }
                else
                {
                    g_Content.text = string.Empty;
                }
            }
        }
    }

    public override void OnMessage(int msgid)
    {
        // The message id itself is stored as the grade and used as the index into Employee's Level
        // names; e.g. id 3 reads Level[3].
        if (msgid == 2 || msgid == 3 || msgid == 4 || msgid == 5)
        {
            m_Grade = msgid;
            SetInfo(m_BuildingID);
        }
        //关闭界面
        else if (msgid == 11)
        {
            if(m_Grade < 1)
            {
                CTipsManager.ShowNormalTips("未选择租用雇员品质");
            }else
            {
                NetPlayer.C2S_RentEmployee(CTown.instance.TownID, m_BuildingID, m_Grade);
            }
            // The dialog closes whether or not the request was sent.
            SetShow(false);
        }
        //关闭界面
        else if (msgid == 12)
        {
            SetShow(false);
        }
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CBorrowPersonDlg>(CGame._instance.m_MiddleUI, "Personnel/BorrowPersonDlg");
                DialogManager._instance.AddDlg(m_Instance);
            }
        }
        else
        {
            if (m_Instance != null)
            {
                DialogManager._instance.DelDlg(m_Instance);
            }
        }
    }
}
