using System.Collections.Generic;
using XLua;

/// <summary>
/// Cache of the local player's employees, filled from the server's employee replies. Lists handed
/// out by GetEmplpyeAllData are the cache itself; GetGrade returns a new list.
/// </summary>
[LuaCallCSharp]
public class Employee
{
    private static Employee m_Instance = null;
    private List<EmployeData> m_ListData = new List<EmployeData>(); //雇员列表数据

    //Level names by nLevel (1 职员 .. 4 高管, as CUniversityDlg's buttons name them)
    public string[] Level = new string[] { "", "职员", "工程师", "专家", "高管", "总监" };

    public static Employee Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new Employee();
        }
        return m_Instance;
    }

    public List<EmployeData> GetEmplpyeAllData()
    {
        return m_ListData;
    }

    /// <summary>
    /// An employee already cached under the same id is replaced, so a repeated add does not show
    /// the card twice.
    /// </summary>
    public void AddEmployData(EmployeData data)
    {
        if (data == null)
        {
            return;
        }
        int idx = m_ListData.FindIndex(d => d.nId == data.nId);
        if (idx >= 0)
        {
            m_ListData[idx] = data;
        }
        else
        {
            m_ListData.Add(data);
        }
    }

    public void RemoveEmployData(EmployeData data)
    {
        if (data != null)
        {
            m_ListData.Remove(data);
        }
    }

    public void RemoveEmployData(int id)
    {
        RemoveEmployData(FindDataByID(id));
    }

    public void ClearEmployData()
    {
        m_ListData.Clear();
    }

    public int GetCount()
    {
        return m_ListData.Count;
    }

    /// <summary>
    /// Returns null when no employee has this id.
    /// </summary>
    public EmployeData FindDataByID(int id)
    {
        return m_ListData.Find(d => d.nId == id);
    }

    /// <summary>
    /// The first employee that can be placed: free, or free in the guild (the same states the own
    /// card list shows). Null when there is none.
    /// </summary>
    public EmployeData FindFreeEmplpyee()
    {
        return m_ListData.Find(d => d.nState == EmployeData.EMPLOYEE_STATE_FREE
            || d.nState == EmployeData.EMPLOYEE_STATE_GUILD_FREE);
    }

    /// <summary>
    /// Employees of one grade (nLevel), in cache order.
    /// </summary>
    public List<EmployeData> GetGrade(int grade)
    {
        return m_ListData.FindAll(d => d.nLevel == grade);
    }

    public void UpdateEmployDataState(int id, int state)
    {
        EmployeData data = FindDataByID(id);
        if (data != null)
        {
            data.nState = state;
        }
    }

    /// <summary>
    /// Highest level first, then lower id first, e.g. (lv 2, id 5), (lv 3, id 9), (lv 3, id 4)
    /// sort to (3, 4), (3, 9), (2, 5).
    /// </summary>
    public int Compare(EmployeData data1, EmployeData data2)
    {
        if (data1.nLevel != data2.nLevel)
        {
            return data2.nLevel.CompareTo(data1.nLevel);
        }
        return data1.nId.CompareTo(data2.nId);
    }

    public void Sort()
    {
        m_ListData.Sort(Compare);
    }

    /// <summary>
    /// Sort keys of the card list's three toggles: 1 technique, 2 management, 3 business, each
    /// highest first with ties kept in Sort's order. Any other type sorts as Sort does.
    /// </summary>
    public void SortByType(int type)
    {
        m_ListData.Sort((data1, data2) =>
        {
            int ret = 0;
            if (type == 1)
            {
                ret = data2.nTech.CompareTo(data1.nTech);
            }
            else if (type == 2)
            {
                ret = data2.nAdmini.CompareTo(data1.nAdmini);
            }
            else if (type == 3)
            {
                ret = data2.nBusiness.CompareTo(data1.nBusiness);
            }
            return ret != 0 ? ret : Compare(data1, data2);
        });
    }
}
