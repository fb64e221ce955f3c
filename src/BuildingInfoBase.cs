using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// The building attributes of cfg_buildinginfo.json: each row is one attribute key (1000+output
/// type or 2000+consumption type) with its icon name, the building kinds (g_Type) that show it, in
/// file order, and how much an employee's level, tech, admin and business points raise it, in
/// percent per point (read by BuildingInfoDB).
/// </summary>
public class BuildingInfoBase
{
    static BuildingInfoBase m_Instance;

    Dictionary<int, string> m_Names = new Dictionary<int, string>();
    Dictionary<int, List<int>> m_TypeKeys = new Dictionary<int, List<int>>();
    Dictionary<int, float[]> m_Rates = new Dictionary<int, float[]>();
    const string PATH_BuildingInfo = "cfg_buildinginfo.json";

    public BuildingInfoBase()
    {

    }

    public static void Init()
    {
        if (m_Instance == null)
        {
            m_Instance = new BuildingInfoBase();
            m_Instance.Load();
        }
    }

    public static void Release()
    {
        m_Instance = null;
    }

    void Load()
    {
        JsonObject obj = CPackage.LoadJson(PATH_BuildingInfo);
        object arr = null;
        if (obj == null || !obj.TryGetValue("data", out arr) || !(arr is JsonArray))
        {
            Utility.LogError("table not found: " + PATH_BuildingInfo);
            return;
        }
        foreach (object row in (JsonArray)arr)
        {
            JsonObject jdata = (JsonObject)row;
            int key = int.Parse(jdata["int_key"].ToString());
            m_Names[key] = jdata["str_name"].ToString();
            m_Rates[key] = new float[] { ReadFloat(jdata, "num_lv"), ReadFloat(jdata, "num_tech"), ReadFloat(jdata, "num_admin"), ReadFloat(jdata, "num_busi") };
            object types;
            if (jdata.TryGetValue("len_types", out types) && types is JsonArray)
            {
                foreach (object t in (JsonArray)types)
                {
                    int type = int.Parse(t.ToString());
                    List<int> keys;
                    if (!m_TypeKeys.TryGetValue(type, out keys))
                    {
                        keys = new List<int>();
                        m_TypeKeys[type] = keys;
                    }
                    keys.Add(key);
                }
            }
        }
    }

    static float ReadFloat(JsonObject jdata, string key)
    {
        object val;
        if (jdata.TryGetValue(key, out val) && val != null)
        {
            return (float)double.Parse(val.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }
        return 0f;
    }

    /// <summary>
    /// The attribute keys a building kind shows; null when it shows none.
    /// </summary>
    public static List<int> GetData(int buildingType)
    {
        List<int> keys = null;
        if (m_Instance != null)
        {
            m_Instance.m_TypeKeys.TryGetValue(buildingType, out keys);
        }
        return keys;
    }

    /// <summary>
    /// The icon name of an attribute key; empty when unknown.
    /// </summary>
    public static string GetName(int key)
    {
        string name;
        if (m_Instance != null && m_Instance.m_Names.TryGetValue(key, out name))
        {
            return name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Percent per point of level, tech, admin and business for an attribute key; null when unknown.
    /// </summary>
    public static float[] GetRates(int key)
    {
        float[] rates = null;
        if (m_Instance != null)
        {
            m_Instance.m_Rates.TryGetValue(key, out rates);
        }
        return rates;
    }

    /// <summary>
    /// Every attribute key of the table.
    /// </summary>
    public static List<int> GetKeys()
    {
        return m_Instance != null ? new List<int>(m_Instance.m_Names.Keys) : new List<int>();
    }
}
