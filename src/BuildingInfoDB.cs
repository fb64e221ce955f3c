using System.Collections.Generic;

/// <summary>
/// Per attribute key, the factor that an employee puts on a building's base value: 1 plus the
/// table's percent per point of level, tech, admin and business (BuildingInfoBase.GetRates).
/// Built while the staff dialog is open.
/// </summary>
public class BuildingInfoDB
{
    public delegate float BuildingInfoOrderFun(BuildingData data, int level, int tech, int admin, int busi);

    public static Dictionary<int, BuildingInfoOrderFun> s_AllOrder = new Dictionary<int, BuildingInfoOrderFun>();

    public static void InitOrderLst()
    {
        s_AllOrder.Clear();
        foreach (int key in BuildingInfoBase.GetKeys())
        {
            float[] rates = BuildingInfoBase.GetRates(key);
            s_AllOrder[key] = delegate (BuildingData data, int level, int tech, int admin, int busi)
            {
                return 1f + (rates[0] * level + rates[1] * tech + rates[2] * admin + rates[3] * busi) / 100f;
            };
        }
    }

    public static void ReleaseOrderLst()
    {
        s_AllOrder.Clear();
    }
}
