using System.Collections.Generic;
using SimpleJson;
using XLua;

/// <summary>
/// Server constants (daily hire limit, gift limits, speed-up costs ...) from cfg_serverconst.json
/// ({"data":[{"str_key":..., "num_value":...}, ...]}), looked up by key. Release drops the table;
/// the next Init loads it again.
/// </summary>
[LuaCallCSharp]
public class ServerConstDB
{
    public static ServerConstDB g_Instance;

    Dictionary<string, ServerConstData> m_Datas = new Dictionary<string, ServerConstData>();
    const string PATH_ServerConst = "cfg_serverconst.json";

    public ServerConstDB()
    {

    }

    public static void Init()
    {
        if (g_Instance == null)
        {
            g_Instance = new ServerConstDB();
            g_Instance.Load();
        }
    }

    public void Load()
    {
        m_Datas.Clear();
        JsonObject obj = CPackage.LoadJson(PATH_ServerConst);
        object arr = null;
        if (obj == null || !obj.TryGetValue("data", out arr) || !(arr is JsonArray))
        {
            Utility.LogError("table not found: " + PATH_ServerConst);
            return;
        }
        foreach (object row in (JsonArray)arr)
        {
            ServerConstData data = new ServerConstData();
            data.Init((JsonObject)row);
            m_Datas[data.g_Key] = data;
        }
    }

    /// <summary>
    /// Returns null for an unknown key or before Init.
    /// </summary>
    public static ServerConstData GetData(string key)
    {
        ServerConstData data = null;
        if (g_Instance != null && key != null)
        {
            g_Instance.m_Datas.TryGetValue(key, out data);
        }
        return data;
    }

    public static void Release()
    {
        if (g_Instance != null)
        {
            g_Instance.m_Datas.Clear();
            g_Instance = null;
        }
    }
}
