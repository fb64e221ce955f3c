/*
 * Holds one lazily created list of trades; adding only appends, so a refresh must call
 * ClearFuCardDealData before adding the new trades.
 */
using System.Collections.Generic;
using XLua;

/// <summary>
/// Cache of the futures card exchange's trade list, replaced by each s2cEnterFuCardDeal.
/// </summary>
[LuaCallCSharp]
public class FuCardDeal
{
    private static FuCardDeal m_Instance = null;
    private List<FuCardDealData> m_ListData = new List<FuCardDealData>();

    public static FuCardDeal Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new FuCardDeal();
        }
        return m_Instance;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later changes.
    /// </summary>
    public List<FuCardDealData> GetFuCardDealAllData()
    {
        return m_ListData;
    }

    /// <summary>
    /// Duplicates are kept; null is skipped.
    /// </summary>
    public void AddFuCardDealData(FuCardDealData data)
    {
        if (data != null)
        {
            m_ListData.Add(data);
        }
    }

    public void ClearFuCardDealData()
    {
        m_ListData.Clear();
    }
}
