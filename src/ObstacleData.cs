using SimpleJson;
using XLua;

/// <summary>
/// An obstacle row of cfg_building.json (g_Type EBuildingType.Obstacle); g_RemoveCost is the gem
/// price of clearing it.
/// </summary>
[LuaCallCSharp]
public class ObstacleData : BuildingBaseData
{
    public int g_RemoveCost;    // 清除花费

    public ObstacleData()
    {

    }

    public void Init(JsonObject jdata)
    {
        TBDatabase.InitBaseData(this, jdata);
        g_RemoveCost = TBDatabase.ReadInt(jdata, "int_removecost");
    }
}
