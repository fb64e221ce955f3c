/*
 * A single staff card view. CreateItem loads the card prefab under a parent and fills it through
 * UpdateAttr, which rewrites the stat, id and level labels. Message 0 reports the card's id and
 * slot order through the event manager to whichever dialog is listening.
 */
using UnityEngine;

public class CPersonItem:CUnityDialog
{
    public static CPersonItem CreateItem(int eId, int level, int tech, int manage, int business, int order, GameObject parent)
    {
        CPersonItem item = CDialogBase.CreateDialog<CPersonItem>(parent, "Personnel/PersonItem");
        if (item != null)
        {
            item.UpdateAttr(eId, level, tech, manage, business, order);
        }
        return item;
    }

    /// <summary>
    /// A negative stat or id leaves its label untouched, and a level outside 0 to 5 leaves the
    /// level label as it was. The id is written into the name text.
    /// </summary>
    public void UpdateAttr(int id, int level, int tech, int manage, int business, int order = 0)
    {
        m_Order = order;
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
        if (level >= 0 && level <= 5)
        {
            string levelStr = Employee.Instance().Level[level];
            SetAttrVal("m_Level", "Text", levelStr);
        }
    }

    public void UpdateUpGrade(int tech, int manage, int business, int level)
    {
        // The badge shows when the three stats total under 210 and an attribute card exists for
        // this level; otherwise it is hidden, since the card may have shown another employee.
        ToolsCardData data = ToolsCard.Instance().FindDataByType(2, 4, level);
        if ((tech + manage + business) < 210 && data != null)
        {
            g_ImageUp.SetActive(true);
        }
        else
        {
            g_ImageUp.SetActive(false);
        }
    }

    private int m_PersonId;
    private int m_PersonLevel;
    public GameObject g_ImageUp;
    private int m_Order;
    public override void InitAll()
    {
        base.InitAll();
        g_ImageUp.SetActive(false);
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

    public override void OnMessage(int msgid)
    {
        switch (msgid)
        {
            case 0:
                {
                    // CPersonListDlg uses the order as an index into its card pool to place its
                    // detail panel over this card.
                    CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowCardState, m_PersonId, m_Order);
                }
                break;
            default:
                break;
        }
    }
}
