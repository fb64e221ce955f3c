/*
 * Shows a confirmation dialog for dismissing an employee who still has time left, counting that
 * time down on screen. It is a single static instance: callers run SetShow(true) first and then
 * SetData, because SetData does nothing while no instance exists. SetEmployeData starts a timer
 * registered under id 3, and each tick redraws the text from the employee's g_GiveBackCD.
 * Confirming sends a dismissal request for the current town and building. Closing, confirming,
 * cancelling and timer completion all remove timer 3.
 */
using UnityEngine.UI;

public class CFirePersonDlg : CUnityDialog
{
    /// <summary>
    /// Set when SetShow(true) creates the dialog and cleared only in DeleteAll, so SetShow(false)
    /// alone leaves it set.
    /// </summary>
    static CFirePersonDlg m_Instance;
    public Text g_Content;
    EmployeData m_Data;
    int m_BuildId;
    
    public override void InitAll()
    {
        base.InitAll();
        
    } 
    public override void DeleteAll()
    {
        m_Data = null;
        m_BuildId = 0;
        base.DeleteAll();
        m_Instance = null;
    }
    public override void OnMessage(int msgid)
    {

        switch (msgid)
        {
            // Confirm button. The request is sent only when a positive building id was given
            // through SetData; the dialog closes either way.
            case 1:
                if (m_BuildId > 0)
                {
                    NetPlayer.C2S_FrindFire(CTown.instance.TownID, m_BuildId);
                }
                SetShow(false);
                break;
            // Cancel button: closes the dialog without a request.
            case 2:
                SetShow(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The timer runs for g_GiveBackCD seconds and ticks every 1.0 second. When the remaining time
    /// is zero or less, no timer starts and the text is drawn once with that value.
    /// </summary>
    void SetEmployeData(int buildId,EmployeData data)
    {
        m_Data = data;
        m_BuildId = buildId;

        int time = m_Data.g_GiveBackCD;
        if (time > 0)
        {
            CTimer.g_Instance.AddLateUpdateFun(3, m_Data.g_GiveBackCD,1.0f, updateFun, completeFun, false);
        }
        UpdateContent(time); 
    }

    /// <summary>
    /// The text is taken from m_Data.g_GiveBackCD, not from leftTime. The value shown therefore
    /// changes only if something else updates the employee data.
    /// </summary>
    void updateFun(float leftTime,object[] args)
    {
        if (m_Data != null)
        {
            int time = m_Data.g_GiveBackCD;
            if (time > 0)
            {
                UpdateContent(time);
            }
            else
            {
                m_Data.g_GiveBackCD = 0;
            }
        }
        else
        {
            // Without data there is nothing to show, so the timer under the shared id 3 is
            // dropped.
            CTimer.g_Instance.RemoveLateUpdateFun(3);
        }
    }

    void UpdateContent(int time)
    {
        // The text reads "the employee's working time has X left, confirm dismissal?". The seconds
        // are formatted up to hours with the ":-:-:-" separator pattern.
        g_Content.text =  string.Format("当前雇员工作时间还剩{0},确定执行解聘操作吗？",
                                    CTool.SecToNumStr(time, ":-:-:-", false, CTool.SecType.Hour));
    }

    /// <summary>
    /// Runs when the countdown ends. The employee's remaining time is zeroed so other screens treat
    /// the contract as expired, and the dialog closes itself.
    /// </summary>
    void completeFun(object[] args)
    {
        m_Data.g_GiveBackCD = 0;
        CTimer.g_Instance.RemoveLateUpdateFun(3);
        SetShow(false);
    }

    public static void SetData(int buildId, EmployeData data)
    {
        if(m_Instance != null)
        {
            m_Instance.SetEmployeData(buildId,data);
        }
    }

    public static void SetShow(bool show)
    {
        if (show)
        {
            if (m_Instance == null)
            {
                m_Instance = CDialogBase.CreateDialog<CFirePersonDlg>(CGame._instance.m_MiddleUI, "Personnel/FirePersongDlg");
                DialogManager._instance.AddDlg(m_Instance);
            }else
            {
                m_Instance.SetActive(true);
            }
        }
        else
        {
            if (m_Instance != null)
            {
                // The timer is removed before the dialog is handed back to DialogManager, so no
                // tick reaches a closed dialog.
                CTimer.g_Instance.RemoveLateUpdateFun(3);
                DialogManager._instance.DelDlg(m_Instance);
            }
        }
    }
}
