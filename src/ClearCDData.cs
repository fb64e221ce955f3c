using SimpleJson;

/// <summary>
/// One price tier for finishing a build or upgrade timer with gems (read by
/// CCommandDlg.GetClearCDPrice): above g_ClearCDMin minutes the price is g_ClearCDValue plus
/// g_ClearCDGold per minute over the minimum.
/// </summary>
public class ClearCDData
{
    public int g_ID;
    public int g_ClearCDMin;
    public float g_ClearCDGold;
    public float g_ClearCDValue;

    public ClearCDData()
    {

    }
    /// <summary>
    /// Each key must be present and numeric, or an exception is thrown.
    /// </summary>
    public void Init(JsonObject jdata)
    {
        g_ID = int.Parse(jdata["int_id"].ToString());
        g_ClearCDMin = int.Parse(jdata["int_min"].ToString());
        g_ClearCDGold = float.Parse(jdata["float_gold"].ToString());
        g_ClearCDValue = float.Parse(jdata["float_value"].ToString());
    }
}
