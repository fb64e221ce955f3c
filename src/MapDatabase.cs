/*
 * Loads the map table once into a dictionary keyed by map id and serves lookups through a static
 * instance; Init builds the instance only when none exists, and GetData returns null before that.
 */
using System.Collections.Generic;
using SimpleJson;
using XLua;

/// <summary>
/// The town maps of cfg_map.json ({"data":[row, ...]}), keyed by map id (CTownData.g_TID).
/// </summary>
[LuaCallCSharp]
public class MapDatabase
{
    public static MapDatabase instance;

    Dictionary<int, MapData> m_Maps = new Dictionary<int, MapData>();
    const string PATH_Map = "cfg_map.json";

    public MapDatabase()
    {
        Load();
    }

    public static void Init()
    {
        if (instance == null)
        {
            instance = new MapDatabase();
        }
    }

    public void Load()
    {
        JsonObject obj = CPackage.LoadJson(PATH_Map);
        object arr = null;
        // A missing file or a missing or non-array "data" is logged and leaves the table empty
        // instead of throwing.
        if (obj == null || !obj.TryGetValue("data", out arr) || !(arr is JsonArray))
        {
            Utility.LogError("table not found: " + PATH_Map);
            return;
        }
        foreach (object row in (JsonArray)arr)
        {
            MapData data = new MapData();
            data.Init((JsonObject)row);
            // Rows sharing a g_ID overwrite each other, so the last one wins; Load never clears,
            // so calling it again merges.
            m_Maps[data.g_ID] = data;
        }
    }

    /// <summary>
    /// Returns null for an unknown map id.
    /// </summary>
    public static MapData GetData(int id)
    {
        MapData data = null;
        if (instance != null)
        {
            instance.m_Maps.TryGetValue(id, out data);
        }
        return data;
    }
}
