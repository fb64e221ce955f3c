/// <summary>
/// A town worker: stands on an A* tile and works on one building until its build or upgrade is
/// over, then is free again.
/// </summary>
public class CWorker
{
    public int m_TileX;
    public int m_TileY;
    public CBuilding m_Building;

    public bool IsFree()
    {
        return m_Building == null;
    }

    public void SetPosition(int tileX, int tileY)
    {
        m_TileX = tileX;
        m_TileY = tileY;
    }

    public void SetWork(CBuilding building)
    {
        m_Building = building;
    }

    public void UpdateMy(float leftTime)
    {
        // A building that finished, or went back to the pool, frees its worker.
        if (m_Building != null && (m_Building.m_MyObj == null || !m_Building.InUpgrading()))
        {
            m_Building = null;
        }
    }
}
