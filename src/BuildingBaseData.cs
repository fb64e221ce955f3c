/*
 * Holds one building's configuration fields for C# and Lua. It also reports whether the building's
 * type appears in NoElectricityBuildArray.Array.
 */
using SimpleJson;
using System;
using XLua;


[LuaCallCSharp]
public class BuildingBaseData
{	// 建筑信息

    public int g_ID;
    public int g_Level;
    public string g_ModelId;
    public int g_CD;
    public int g_CostType;
    public long g_Coin;
    public string g_Name;
    public int g_Type;
    public int g_Site;
    public int g_Scope;
    public int g_Width;
    public int g_Height;
    public string g_Desc;
    public bool g_Remove;
    public bool g_Move;
    public int g_MaxBuild;  // 可建造数
    public int g_SiteType;  // 场地类型
    public int g_bufferType;    // 存储类型

    public bool g_IsDefault;

    public BuildingBaseData()
    {
        
    }

    /// <summary>
    /// 判断当前建筑是否需要电量
    /// </summary>
    /// <returns></returns>
    public bool IsNeedElectricity()
    {
        // Scans the array linearly and returns true on the first element equal to g_Type. It
        // returns false when none match, including when the array is empty.
        for (int i = 0; i < NoElectricityBuildArray.Array.Length; i++)
        {
            if (g_Type == NoElectricityBuildArray.Array[i])
                return true;
        }
        return false;
    }
}
