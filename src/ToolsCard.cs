using System.Collections.Generic;
using XLua;

/// <summary>
/// Cache of the bag, rebuilt from s2cGetBagInfo. One item id may have several stacks.
/// </summary>
[LuaCallCSharp]
public class ToolsCard
{
    private static ToolsCard m_Instance = null;
    private List<ToolsCardData> m_ListData = new List<ToolsCardData>();

    public static ToolsCard Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ToolsCard();
        }
        return m_Instance;
    }

    public List<ToolsCardData> GetToolsCardAllData()
    {
        return m_ListData;
    }

    public void AddToolsCardData(ToolsCardData data)
    {
        if (data != null)
        {
            m_ListData.Add(data);
        }
    }

    public void RemoveToolsCardData(ToolsCardData data)
    {
        if (data != null)
        {
            m_ListData.Remove(data);
        }
    }

    public void ClearToolsCardData()
    {
        m_ListData.Clear();
    }

    public int GetCount()
    {
        return m_ListData.Count;
    }

    /// <summary>
    /// The first stack of this item id, or null.
    /// </summary>
    public ToolsCardData FindDataByID(int id)
    {
        return m_ListData.Find(d => d.nId == id);
    }

    /// <summary>
    /// The first non-empty stack of a kind of card, or null. key is the buff id when type2 is 3
    /// (e.g. 10111 production, 10201 CD) and the quality (employee level) otherwise; 0 matches
    /// any.
    /// </summary>
    public ToolsCardData FindDataByType(int type, int type2, int key)
    {
        return m_ListData.Find(d => d.nType == type && d.nType2 == type2 && d.nNum > 0
            && (key == 0 || key == (type2 == 3 ? d.nBuff : d.nQuality)));
    }
}
