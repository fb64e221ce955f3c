/// <summary>
/// Map shape settings: overall size, cell size and the cell counts derived from them.
/// </summary>
public class MapThingData
{
    public int m_MapShapeId;
    public float m_Height;
    public float m_Width;
    public float m_CellWidth;
    public float m_CellHeight;
    public int m_MaxWidthCount;
    public int m_MaxHeightCount;
}
