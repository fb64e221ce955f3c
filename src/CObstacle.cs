/*
 * Loads an obstacle from network data at its grid cell and direction, lands it and ends any timed
 * work; obstacles cannot be dragged.
 */
using UnityEngine;

public class CObstacle : CBuilding
{
    public override void Load(BuildingNetData data, bool isInit = false)
    {
        g_BuildingId            = data.g_ID;

        IVector2 vector         = g_Ground.GetGridVector2(data.g_Grid);
        tilePos.x               = vector.x;//网格x
        tilePos.y               = vector.y;//网格y

        ChangeDir(data.g_Dir.m_Value);
        m_DirOld                = (BuildingDir)data.g_Dir.m_Value;

        base.Load(data, isInit);

        UpgradeEnd();
    }

    public override bool Dragable()
    {
        return false;
    }
}
