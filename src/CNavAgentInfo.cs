using UnityEngine;

/// <summary>
/// Crowd-agent settings of a walker (set in its prefab): arrival radius, turn speed, walking speed
/// range, height offset over the ground and how it faces.
/// </summary>
public class CNavAgentInfo : MonoBehaviour
{
    public float m_StoppingRadius = 0.5f;
    public float m_DriveSpeed = 360f;
    public float m_MaxSpeed = 3f;
    public float m_MinSpeed = 3f;
    public float m_YOffset;
    public OrientationBehavior m_OrientationBehavior = OrientationBehavior.MOVEMENT_DIRECTION;
    public OrientationQuality m_OrientationQuality = OrientationQuality.High;
}
