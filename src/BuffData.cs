using SimpleJson;

/// <summary>
/// One buff row; g_BuffClearPercentage is the percent of the building's price that clearing the
/// debuff costs (CCommandDlg.GetBuffConsume).
/// </summary>
public class BuffData
{
    public int g_ID;
    public float g_BuffClearPercentage;

    public BuffData()
    {

    }
    /// <summary>
    /// Each key must be present and numeric, or an exception is thrown.
    /// </summary>
    public void Init(JsonObject jdata)
    {
        g_ID = int.Parse(jdata["int_id"].ToString());
        g_BuffClearPercentage = float.Parse(jdata["float_clearPercentage"].ToString());
    }
}
