/*
 * Holds one shop entry's tab, building id, scene type and black-market flag read from JSON, and
 * decides whether the entry can be offered in a given town. A normal entry must pass CTown's count
 * check for its building. A black-market entry needs a positive count for its building in the
 * supplied dictionary. Both then match the scene type against the town id.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShopData
{
    /// <summary>
    /// Values that g_Scenes is compared against.
    /// </summary>
    private enum ShopBuildingType
    {
        OilField    = 1,//油田
        City        = 2,//城市
        All         = 3,//通用，油田与城市

    }
    public int g_TabIndex;      //Tab索引
    public int g_BuildingId;    //建筑Id
    public int g_Scenes;        //建筑场景
    public int g_IsBlackShopBuy;//是否为黑市购买
    /// <summary>
    /// Each field must parse as an int, or int.Parse throws.
    /// </summary>
    public ShopData(SimpleJson.JsonObject jdata)
    {
        g_TabIndex = int.Parse(jdata["int_tableid"].ToString());
        g_BuildingId = int.Parse(jdata["int_buildingid"].ToString());
        g_Scenes = int.Parse(jdata["int_scenes"].ToString());
        g_IsBlackShopBuy =int.Parse(jdata["int_isBlackShopBug"].ToString()); 

    }
    //建筑是否与当前场景一致
    public bool IsQualifiedScene(int townId,Dictionary<int, int> Data)
    {
        //不是黑市购买
        if (g_IsBlackShopBuy == 0 && CTown.instance.IsQualifiedCount(g_BuildingId) )
        {
            //通用
            if ( g_Scenes == (int)ShopBuildingType.All)
            {
                // All matches any town, City matches only town 0 and OilField only towns above 0;
                // e.g. g_Scenes 2 is accepted for townId 0 but not for townId 3.
                return true;
            }
            //是第一田并且是城市
            if (townId == 0 && g_Scenes == (int)ShopBuildingType.City)
            {
                return true;
            }
            //不是第一田并且是油田
            if (townId > 0 && g_Scenes == (int)ShopBuildingType.OilField)
            {
                return true;
            }
        }
        
        else if(g_IsBlackShopBuy == 1) 
        {
            // The dictionary entry for g_BuildingId must hold a count above 0 before the scene
            // rules are applied.
            foreach (KeyValuePair<int, int> kvp in Data)
            {
                if (kvp.Key == g_BuildingId && kvp.Value > 0)
                {
                    //通用
                    if (g_Scenes == (int)ShopBuildingType.All)
                    {
                        return true;
                    }
                    //是第一田并且是城市
                    if (townId == 0 && g_Scenes == (int)ShopBuildingType.City)
                    {
                        return true;
                    }
                    //不是第一田并且是油田
                    if (townId > 0 && g_Scenes == (int)ShopBuildingType.OilField)
                    {
                        return true;
                    }
                }
            }
        }
        // Also reached for flag values other than 0 and 1, and for normal entries that fail the
        // count check.
        return false;

    }
}
