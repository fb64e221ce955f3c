using System.Collections.Generic;
using System.Text;
using UnityEngine;

// What the 3D view shows, as text for `show`: the town on screen, its buildings and road pieces
// (grid cell = the lower-left cell of the footprint; a building being placed or moved shows its
// Confirm or Unqualified sign), the ground cell under the camera and the camera's distance.
public static class TownScreen
{
    public static string Text()
    {
        CTown town = CTown.instance;
        CGround ground = CGround.g_Instance;
        if (town == null || !town.gameObject.activeInHierarchy || ground == null)
            return "";
        StringBuilder sb = new StringBuilder();
        string at = "";
        if (town.TownCamera != null)
        {
            Vector2 c = ground.GetTilePos(town.TownCamera.m_MyTran.position, Vector2.zero);
            at = ", camera over " + c.x + "," + c.y;
            RPG_Camera orbit = town.TownCamera.GetComponentInChildren<RPG_Camera>();
            if (orbit != null)
                at += " at distance " + orbit.distance.ToString("0.##");
        }
        sb.AppendFormat("[Town {0}: scene {1} of player {2}{3}]\n", town.name, town.TownID, town.g_PlayerId, at);
        List<string> roads = new List<string>();
        foreach (CBuilding b in town.GetComponentsInChildren<CBuilding>())
        {
            if (b.g_BaseData == null)
                continue;
            BuildingModel model = b.GetComponentInChildren<BuildingModel>();
            string cell = b.tilePos.x + "," + b.tilePos.y;
            if (b is CRoad && b.g_Landed)
            {
                roads.Add(cell + " " + (model != null ? model.g_ModelId : ""));
                continue;
            }
            sb.AppendFormat("  {0} \"{1}\" Lv{2} id {3} grid {4} size {5}x{6}", model != null ? model.g_ModelId : "-", b.g_BaseData.g_Name,
                b.g_BaseData.g_Level, b.g_BuildingId, cell, b.tileSize.x, b.tileSize.y);
            if (!b.g_Landed)
                sb.Append(b.g_Landable ? " placing (free): Confirm" : " placing (blocked): Unqualified");
            else if (!b.IsNeedElectricity())
                sb.Append(b.m_ElectricityState ? " powered" : " no power");
            if (b.InUpgrading())
                sb.AppendFormat(" {0} {1}s left", b.m_BuildingState == 3 ? "building" : "upgrading", Mathf.CeilToInt(b.g_UpgradeTimeLeft));
            if (b == town.SelBuilding)
                sb.Append(" (selected)");
            sb.Append('\n');
        }
        if (roads.Count > 0)
            sb.Append("  roads: ").Append(string.Join("; ", roads.ToArray())).Append('\n');
        return sb.ToString();
    }
}
