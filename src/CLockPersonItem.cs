/*
 * Drives one card slot in a list of employee cards that starts in its locked state. CreateItem
 * loads the card prefab, records its position in the list and writes the given id, level and three
 * attribute values into named text children. The card keeps the id so FindEmployeData can look up
 * the matching employee in Employee's full list. Message 0 resets the card to locked and blank and
 * asks the open CUniversityDlg to lock the slot at this card's order.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLockPersonItem : CUnityDialog {

    int m_PersonId;                       //人物ID
    int m_PersonLevel;                    //人物等级

    //技巧、管理、商务 
    //解锁图片 、 雇员人物图
    int m_order;
    public GameObject LockItem;
    public GameObject PersonItem;

    /// <summary>
    /// Returns null when the prefab cannot be created, so callers must check the result.
    /// </summary>
    static public CLockPersonItem CreateItem(int eId, int level, int tech,
                                           int manage, int business, int order, GameObject parent)
    {
        CLockPersonItem dlg = CDialogBase.CreateDialog<CLockPersonItem>(parent, "Personnel/LockCardItem");
        if (dlg != null)
        {
           
            dlg.SetOrder(order);
            dlg.UpdateAttr(eId, level, tech, manage, business);
            return dlg;
        }
        return null;


    }
    public int GetId()
    {
        return m_PersonId;
    }

    public int GetLevel()
    {
        return m_PersonLevel;
    }

    public void SetOrder(int order)
    {
        m_order = order;
    }

    /// <summary>
    /// Any attribute value of -1 or below leaves its text unchanged. The defaults of 0 still
    /// overwrite every field with "0", which is how the no-argument call in OnMessage blanks the
    /// card. The name field shows the numeric id, not a name.
    /// </summary>
    public void UpdateAttr(int id = 0, int level = 0, int tech = 0, int manage = 0, int business = 0)
    {
        m_PersonId = id;
        m_PersonLevel = level;
        if (tech > -1)
        {
            SetAttrVal("m_TEC", "Text", tech.ToString());
        }

        if (manage > -1)
        {
            SetAttrVal("m_ADM", "Text", manage.ToString());
        }

        if (business > -1)
        {
            SetAttrVal("m_BUS", "Text", business.ToString());
        }

        if (id > -1)
        {
            SetAttrVal("m_Name", "Text", id.ToString());
        }

        // Level text is looked up in Employee.Instance().Level, and only levels 0 to 5 are used;
        // other levels keep the old text.
        if (level >= 0 && level <= 5)
        {
            string levelStr = Employee.Instance().Level[level];
            SetAttrVal("m_Level", "Text", levelStr);
        }
    }

    public override void InitAll()
    {
        base.InitAll();
        LockItem.SetActive(true);
        PersonItem.SetActive(false);
    }

    public override void Reload()
    {
        base.Reload();
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
    }
    /// <summary>
    /// Predicate for List.Find: matches an employee whose nId equals this card's id.
    /// </summary>
    public bool FindData(EmployeData data)
    {
        if (data.nId == m_PersonId)
        {
            return true;
        }
        return false;
    }

    public EmployeData FindEmployeData()
    {
        // Returns the first employee with this card's id, or null when none matches, such as after
        // a reset to id 0 with no id-0 employee.
        return Employee.Instance().GetEmplpyeAllData().Find(FindData);
    }
    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 0:
                
                
                LockItem.SetActive(true);
                PersonItem.SetActive(false);
                UpdateAttr();
                // CUniversityDlg may not be open. In that case the card resets but no slot is
                // locked.
                if (CUniversityDlg.Instance() != null)
                {
                    CUniversityDlg.Instance().LockCardPlace(m_order);
                }
                break;
            default:
                break;
        }
    }
}
