using System.Collections.Generic;
using SimpleJson;
using XLua;

/// <summary>
/// The static building tables: buildings and obstacles (cfg_building.json, keyed by table id; the
/// main city keeps ids 1..10, other rows are tid*100+level, a remould keeping its level, so the
/// next row is id+1), the gem price tiers for clearing a timer (cfg_clearcd.json) and the buffs
/// (cfg_buff.json). Each file is {"data":[row, ...]}.
/// </summary>
[LuaCallCSharp]
public class TBDatabase
{
    public static TBDatabase instance;

    Dictionary<int, BuildingBaseData> m_Buildings = new Dictionary<int, BuildingBaseData>();
    Dictionary<int, ClearCDData> m_ClearCDs = new Dictionary<int, ClearCDData>();
    Dictionary<int, BuffData> m_Buffs = new Dictionary<int, BuffData>();
    const string PATH_Building = "cfg_building.json";
    const string PATH_ClearCD = "cfg_clearcd.json";
    const string PATH_Buff = "cfg_buff.json";

    public TBDatabase()
    {
        Load();
    }

    /// <summary>
    /// Loads once; later calls keep the tables already loaded.
    /// </summary>
    public static void Init()
    {
        if (instance == null)
        {
            instance = new TBDatabase();
        }
    }

    public void Load()
    {
        foreach (JsonObject jdata in LoadRows(PATH_Building))
        {
            BuildingBaseData data = ReadBuilding(jdata);
            m_Buildings[data.g_ID] = data;
        }

        foreach (JsonObject jdata in LoadRows(PATH_ClearCD))
        {
            ClearCDData data = new ClearCDData();
            data.Init(jdata);
            m_ClearCDs[data.g_ID] = data;
        }

        foreach (JsonObject jdata in LoadRows(PATH_Buff))
        {
            BuffData data = new BuffData();
            data.Init(jdata);
            m_Buffs[data.g_ID] = data;
        }
    }

    /// <summary>
    /// One row of the building table: an obstacle or a building, by its type.
    /// </summary>
    public static BuildingBaseData ReadBuilding(JsonObject jdata)
    {
        if (ReadInt(jdata, "int_type") == (int)EBuildingType.Obstacle)
        {
            ObstacleData obstacle = new ObstacleData();
            obstacle.Init(jdata);
            return obstacle;
        }
        BuildingData building = new BuildingData();
        building.Init(jdata);
        return building;
    }

    /// <summary>
    /// The rows of a table file; a missing file or "data" array is logged and gives no rows.
    /// </summary>
    static List<JsonObject> LoadRows(string path)
    {
        List<JsonObject> rows = new List<JsonObject>();
        JsonObject obj = CPackage.LoadJson(path);
        object arr = null;
        if (obj == null || !obj.TryGetValue("data", out arr) || !(arr is JsonArray))
        {
            Utility.LogError("table not found: " + path);
            return rows;
        }
        foreach (object row in (JsonArray)arr)
        {
            JsonObject jdata = row as JsonObject;
            if (jdata != null)
            {
                rows.Add(jdata);
            }
        }
        return rows;
    }

    /// <summary>
    /// An optional integer key; 0 when it is missing.
    /// </summary>
    public static int ReadInt(JsonObject jdata, string key)
    {
        object val;
        if (jdata.TryGetValue(key, out val) && val != null)
        {
            return (int)double.Parse(val.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }
        return 0;
    }

    /// <summary>
    /// Fills the settings every building row has. int_id, int_type, int_width, int_height and
    /// str_name must be present; the flags are 0/1 integers.
    /// </summary>
    public static void InitBaseData(BuildingBaseData data, JsonObject jdata)
    {
        data.g_ID = int.Parse(jdata["int_id"].ToString());
        data.g_Type = int.Parse(jdata["int_type"].ToString());
        data.g_Width = int.Parse(jdata["int_width"].ToString());
        data.g_Height = int.Parse(jdata["int_height"].ToString());
        data.g_Name = jdata["str_name"].ToString();
        data.g_Level = ReadInt(jdata, "int_level");
        object val;
        data.g_ModelId = jdata.TryGetValue("str_model", out val) && val != null ? val.ToString() : string.Empty;
        data.g_Desc = jdata.TryGetValue("str_desc", out val) && val != null ? val.ToString() : string.Empty;
        data.g_CD = ReadInt(jdata, "int_cd");
        data.g_CostType = ReadInt(jdata, "int_costtype");
        data.g_Coin = jdata.TryGetValue("long_coin", out val) && val != null ? long.Parse(val.ToString()) : 0;
        data.g_Site = ReadInt(jdata, "int_site");
        data.g_Scope = ReadInt(jdata, "int_scope");
        data.g_Remove = ReadInt(jdata, "int_remove") != 0;
        data.g_Move = ReadInt(jdata, "int_move") != 0;
        data.g_MaxBuild = ReadInt(jdata, "int_maxbuild");
        data.g_SiteType = ReadInt(jdata, "int_sitetype");
        data.g_bufferType = ReadInt(jdata, "int_buffertype");
        data.g_IsDefault = ReadInt(jdata, "int_default") != 0;
    }

    /// <summary>
    /// Returns null for an unknown id, so callers can test for a next level with id+1.
    /// </summary>
    public static BuildingBaseData GetBuildingData(int id)
    {
        BuildingBaseData data = null;
        if (instance != null)
        {
            instance.m_Buildings.TryGetValue(id, out data);
        }
        return data;
    }

    public static ClearCDData GetClearCDData(int id)
    {
        ClearCDData data = null;
        if (instance != null)
        {
            instance.m_ClearCDs.TryGetValue(id, out data);
        }
        return data;
    }

    public static BuffData GetBuffData(int id)
    {
        BuffData data = null;
        if (instance != null)
        {
            instance.m_Buffs.TryGetValue(id, out data);
        }
        return data;
    }
}
