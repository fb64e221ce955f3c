/*
 * Inspector component holding activity, map and map shape ids.
 */
using UnityEngine;

public class ActivityPosInfo : MonoBehaviour
{

    public int m_ActivityId;
    public int m_MapId;
    public int m_MapShapeId;
}
