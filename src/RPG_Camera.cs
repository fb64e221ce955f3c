using UnityEngine;

/// <summary>
/// An orbit camera around a target: touch moves turn it around the target (X: yaw, Y: pitch),
/// MoveTouch moves it closer or farther, UpdateFloorCamera places it on its orbit and keeps it
/// above the floor, LookAtWithCamera turns it to the target.
/// </summary>
public class RPG_Camera : MonoBehaviour
{
    public Transform target;
    public float camDistanceSpeed = 1f;
    public float distance = 40f;
    public float minDistance = 10f;
    public float maxDistance = 120f;
    public float rotateSpeedX = 0.2f;
    public float rotateSpeedY = 0.2f;
    public float minAngleY = 10f;
    public float maxAngleY = 80f;
    public float floorHeight = 1f;

    float m_AngleX;
    [SerializeField]
    float m_AngleY = 45f;

    public void RotateTouchX(Vector2 screenpos, Vector2 move)
    {
        m_AngleX += move.x * rotateSpeedX;
    }

    public void RotateTouchY(Vector2 screenpos, Vector2 move)
    {
        m_AngleY = Mathf.Clamp(m_AngleY - move.y * rotateSpeedY, minAngleY, maxAngleY);
    }

    /// <summary>
    /// A positive dis moves the camera closer.
    /// </summary>
    public void MoveTouch(float dis)
    {
        distance = Mathf.Clamp(distance - dis, minDistance, maxDistance);
    }

    public void UpdateFloorCamera()
    {
        Vector3 center = target != null ? target.position : Vector3.zero;
        Vector3 pos = center + Quaternion.Euler(m_AngleY, m_AngleX, 0f) * new Vector3(0f, 0f, -distance);
        if (pos.y < floorHeight)
        {
            pos.y = floorHeight;
        }
        transform.position = pos;
    }

    public void LookAtWithCamera()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
    }
}
