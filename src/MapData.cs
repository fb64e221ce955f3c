using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// One town map of cfg_map.json: its size, centre, editable area, the per-cell grid handed to the
/// native grid (one character per cell, '0' free, row by row) and, per main building level, how
/// far from the centre the ground is open (len_opendis) and where the marked border is drawn
/// (len_delinedis).
/// </summary>
public class MapData
{
    public int g_ID;
    public string g_Name;
    public int g_Width;
    public int g_Height;
    public int g_CenterX;
    public int g_CenterY;
    public int g_EditableWidth;
    public int g_EditableHeight;
    string m_Grid;
    List<int> m_OpenDis = new List<int>();
    List<int> m_DelineDis = new List<int>();

    public MapData()
    {

    }

    /// <summary>
    /// int_id, str_name, int_width and int_height must be present; the rest are optional.
    /// </summary>
    public void Init(JsonObject jdata)
    {
        g_ID = int.Parse(jdata["int_id"].ToString());
        g_Name = jdata["str_name"].ToString();
        g_Width = int.Parse(jdata["int_width"].ToString());
        g_Height = int.Parse(jdata["int_height"].ToString());
        g_CenterX = TBDatabase.ReadInt(jdata, "int_centerx");
        g_CenterY = TBDatabase.ReadInt(jdata, "int_centery");
        g_EditableWidth = TBDatabase.ReadInt(jdata, "int_editwidth");
        g_EditableHeight = TBDatabase.ReadInt(jdata, "int_editheight");
        object val;
        m_Grid = jdata.TryGetValue("str_grid", out val) && val != null ? val.ToString() : string.Empty;
        ReadList(jdata, "len_opendis", m_OpenDis);
        ReadList(jdata, "len_delinedis", m_DelineDis);
    }

    static void ReadList(JsonObject jdata, string key, List<int> lst)
    {
        object val;
        JsonArray arr = jdata.TryGetValue(key, out val) ? val as JsonArray : null;
        if (arr != null)
        {
            foreach (object v in arr)
            {
                lst.Add(int.Parse(v.ToString()));
            }
        }
    }

    /// <summary>
    /// One byte per cell; a map without a grid is all free ('0').
    /// </summary>
    public byte[] GetMapData()
    {
        string grid = m_Grid;
        if (grid.Length < g_Width * g_Height)
        {
            grid = grid.PadRight(g_Width * g_Height, '0');
        }
        return System.Text.Encoding.Default.GetBytes(grid);
    }

    /// <summary>
    /// Level 1 is the first entry; levels past the list keep the last entry. Without a list the
    /// whole map is open.
    /// </summary>
    public int GetOpenDis(int lv)
    {
        return ByLevel(m_OpenDis, lv, g_Width > g_Height ? g_Width : g_Height);
    }

    public int GetDelineDis(int lv)
    {
        return ByLevel(m_DelineDis, lv, GetOpenDis(lv));
    }

    static int ByLevel(List<int> lst, int lv, int defaultVal)
    {
        if (lst.Count == 0)
        {
            return defaultVal;
        }
        int idx = lv - 1;
        if (idx < 0)
        {
            idx = 0;
        }
        if (idx >= lst.Count)
        {
            idx = lst.Count - 1;
        }
        return lst[idx];
    }
}
