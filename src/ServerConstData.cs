using SimpleJson;
using XLua;

/// <summary>
/// One server constant of cfg_serverconst.json: its key and numeric value.
/// </summary>
[LuaCallCSharp]
public class ServerConstData
{
    public string g_Key;
    public float g_Value;

    public ServerConstData()
    {

    }

    /// <summary>
    /// Both keys must be present and the value numeric, or an exception is thrown.
    /// </summary>
    public void Init(JsonObject jdata)
    {
        g_Key = jdata["str_key"].ToString();
        g_Value = (float)double.Parse(jdata["num_value"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
    }
}
