/*
 * Drives one employee card in the employee list, filling portrait, level frame, a name coloured
 * from the employee's RGB data, and three attribute numbers. A card remembers its EmployeData so
 * it can show a raised, selected pose and raise events. Clicking a card whose employee is free or
 * guild-free notifies GEventType.Dialog with PlaceCard and the data, which listeners such as
 * CMainPersonDlg use to choose it. Other states ignore the click.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class CMainPersonItem : CUnityDialog   {

	int m_PersonId;                       //人物ID
	int m_PersonLevel;                    //人物等级
	
	//技巧、管理、商务 
	//解锁图片 、 雇员人物图
	public Text m_Tec;
	public Text m_ShowName;
	public Text m_Adm;
	public Text m_Bus;
	public CImageAsset m_Level;
	public CImageAsset m_EmployeeImg;
	public CImageAsset m_EmployeeBg;
    public GameObject g_Person;
    public GameObject g_Choice;
    public Text g_Belong;
    /// <summary>
    /// Cleared in DeleteAll, after which SetSelData and clicks do nothing.
    /// </summary>
    EmployeData m_Data;


    static public CMainPersonItem CreateItem(EmployeData data, GameObject parent)
    {
        CMainPersonItem dlg = CDialogBase.CreateDialog<CMainPersonItem>(parent, "Personnel/MainPersonItem");
        if (dlg != null)
        {
            dlg.UpdateAttr(data);
            return dlg;
        }
        return null;
    }

    public void UpdateAttr(EmployeData data)
    {
        m_Data = data;
        // g_Choice is shown for every state except 0.
        if (data.nState == 0)
        {
            g_Choice.SetActive(false);
        }
        else
        {
            g_Choice.SetActive(true);
        }

        // The owning player is written only for employees in state 2.
        g_Belong.text = data.nState == 2 ? (string.Empty + data.g_BelongPlayer) : string.Empty;
        m_EmployeeImg.UpdateImage(data.g_Icon);
        m_EmployeeBg.UpdateImage("k-" + data.nLevel);


        // GetColor is expected to give at least three integer strings from 0 to 255. For example
        // "255","128","0" becomes (1.0, about 0.502, 0.0). int.Parse throws on anything else.
        string[] cArray = data.GetColor();

        int colorR = int.Parse(cArray[0]);
        int colorG = int.Parse(cArray[1]);
        int colorB = int.Parse(cArray[2]);
        m_ShowName.color = new Color(colorR / 255f, colorG / 255f, colorB / 255f, 1);

        m_ShowName.text = data.sName;
        SetSelected(false);
        // The id, level and attributes go through the overload below, which applies its own range
        // checks.
        UpdateAttr(data.nId, data.nLevel, data.nTech, data.nAdmini, data.nBusiness);
    }

    /// <summary>
    /// Raises this card only when the given employee has the same id; every other card lowers.
    /// </summary>
    public void SetSelData(EmployeData data)
    {
        if (m_Data == null)
        {
            return;
        }
        SetSelected(data.nId == m_Data.nId);
    }

    /// <summary>
    /// Selection is shown only by position: the portrait sits 24 units higher when selected (y -95
    /// against -119).
    /// </summary>
    public void SetSelected(bool sel)
    {
        if (sel)
        {
            g_Person.GetComponent<RectTransform>().anchoredPosition = new Vector2(-74, -95);
        }
        else
        {
            g_Person.GetComponent<RectTransform>().anchoredPosition = new Vector2(-74, -119);
        }
    }

	public void UpdateAttr(int id, int level,int tech, int manage, int business)
	{		
        m_PersonId = id;
        m_PersonLevel = level;

        // Values of -1 or below keep the previous text.
        if (tech > -1)
        {
            m_Tec.text = tech.ToString();
        }

        if (manage > -1)
        {
            m_Adm.text = manage.ToString();
        }

        if (business > -1)
        {
            m_Bus.text = business.ToString();
        }

		// Only levels 0 to 5 have a grade image; other levels keep the old one.
		if(level >=0 && level <= 5)
		{
			m_Level.UpdateImage("grade_f_" + level);
		}
	}

	public override void InitAll()
	{
		base.InitAll();
	}
	
	public override void Reload()
	{
		base.Reload ();
	}
	
	public override void DeleteAll()
	{
        m_Data = null;
		base.DeleteAll ();
	}
	
	public override void ReleaseAll()
	{
		base.ReleaseAll ();
	}

	public override void OnMessage(int msgid)
	{
		switch(msgid)
		{
		case 0:
            if(m_Data != null)
            {
                if(m_Data.nState == EmployeData.EMPLOYEE_STATE_FREE || m_Data.nState == EmployeData.EMPLOYEE_STATE_GUILD_FREE)
                CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.PlaceCard, m_Data);
            }
			break;
		default:
			break;
		}
	}
}
