/*
 * Keeps a shared list of AchievementData behind a lazily created singleton, where callers add,
 * remove, count, clear, sort and look up entries. Sort orders entries by descending id.
 * FindDataByID stores the wanted id in a field that its Find predicate reads.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using XLua;
using SimpleJson;

[LuaCallCSharp]
public class Achievement
{

    private static Achievement m_Instance = null;
    /// <summary>
    /// The list is static, so every Achievement object, including ones built with the public
    /// constructor, sees the same entries.
    /// </summary>
    private static List<AchievementData> m_ListData = new List<AchievementData>(); //成就列表数据

    /// <summary>
    /// FindDataByID writes this just before List.Find calls FindData with each entry.
    /// </summary>
    private int m_findId;


    public Achievement()
    {

    }
    public static Achievement Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new Achievement();
        }
        return m_Instance;
    }

    public List<AchievementData> GetAchievementAllData()
    {
        return m_ListData;
    }

    public void AddAchievementData(AchievementData data)
    {
        if (data != null)
        {
            m_ListData.Add(data);
        }
    }
    /// <summary>
    /// Returns 1 when data1 has the smaller id, so Sort puts higher ids first; ids 3 and 7 end up
    /// as 7, 3.
    /// </summary>
    public int Compare(AchievementData data1, AchievementData data2)
    {
        if (data1.g_AchievementId < data2.g_AchievementId)
            return 1;
        else if (data1.g_AchievementId > data2.g_AchievementId)
            return -1;
        return 0;
    }

    public void Sort()
    {
        m_ListData.Sort(Compare);
    }

    public bool FindData(AchievementData data)
    {
        if (data.g_AchievementId == m_findId)
        {
            return true;
        }
        return false;
    }

    public AchievementData FindDataByID(int Id)
    {
        m_findId = Id;
        // Find returns the first matching entry in list order, or null if none matches.
        return m_ListData.Find(FindData);

    }
    public void RemoveAchievementData(AchievementData data)
    {
        // Remove drops only the first entry equal to data.
        if (data != null)
        {
            m_ListData.Remove(data);
        }
    }

    public void ClearAchievementData()
    {
        for (int i = 0; i < m_ListData.Count; i++)
        {
            m_ListData[i] = null;
        }
        m_ListData.Clear();
    }

    public int GetCount()
    {
        return m_ListData.Count;
    }

}
