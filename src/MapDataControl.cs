/*
 * Lazily created singleton that loads map shape settings from Data/MapData/MapThing<id>.json
 * through CPackage and caches them by shape id.
 */
using System.Collections.Generic;
using Client.LuaSystem;
using UnityEngine;
using SimpleJson;

public class MapDataControl
{
    private static MapDataControl m_Instance;

    public Dictionary<int, MapThingData> m_MapThingDataDic = new Dictionary<int, MapThingData>();

    public static MapDataControl Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new MapDataControl();
        }
        return m_Instance;
    }

    public bool TryLoadMapThingData(int shapeId, out MapThingData data)
    {
        if (m_MapThingDataDic.TryGetValue(shapeId, out data) == true)
        {
            return true;
        }
        // On a missing or unreadable file the out value is a new, empty MapThingData and nothing
        // is cached, so a later call tries the file again.
        data = new MapThingData();
        string mapdatapath = "Data/MapData/MapThing" + shapeId + ".json";
        if(!CPackage.Instance().CheckFileExists(mapdatapath))
        {
            Utility.Log("---------------------   Not Exist MapThing " + shapeId + "  json ");
            return false;
        }
        JsonObject json = CPackage.LoadJson(mapdatapath);
        if (json == null)
        {
            Utility.Log("---------------------   Cann't load json " + mapdatapath);
            return false;
        }
        // Values are parsed from their string form, so a non-numeric entry throws and nothing is
        // cached.
        data.m_MapShapeId = int.Parse(json["mapshape"].ToString());
        data.m_Height = float.Parse(json["mapHeight"].ToString());
        data.m_Width = float.Parse(json["mapWidth"].ToString());
        data.m_CellHeight = float.Parse(json["cellHeight"].ToString());
        data.m_CellWidth = float.Parse(json["cellWidth"].ToString());
        // Cell counts round up: width 100 with cell width 30 gives 3.33, so 4 columns.
        data.m_MaxWidthCount = int.Parse(Mathf.Ceil(data.m_Width / data.m_CellWidth).ToString());
        data.m_MaxHeightCount = int.Parse(Mathf.Ceil(data.m_Height / data.m_CellHeight).ToString());
        m_MapThingDataDic.Add(shapeId, data);
        return true;
    }
}
