/*
 * Defines a road with a fixed default tid that cannot be dragged, keeps every collider off and
 * ignores messages.
 */
using UnityEngine;

public class CDefaultRoad : CRoad
{
    public const int DEFAULT_ROAD = 1151;//默认的道路tid

    public override void ShowBox(bool toShow)
    {
        if (m_BuildingModel != null)
            m_BuildingModel.ShowBoxCollider(false);

        g_Box.enabled = false;
    }

    public override bool Dragable()
    {
        return false;
    }

    public override void OnMessage(int msgid)
    {
    }
}
