/*
 * Turns one- or two-finger input, or a wheel value, into rotation and zoom calls on the scene's
 * RPG_Camera. What it does is gated by static CameraState bit flags. Both public entry points
 * first fetch the camera from CWorld. CameraControl picks one screen position and move, or turns a
 * two-finger gesture into a zoom. UpdateAll applies rotation and zoom, then _UpdateCamera runs the
 * floor and follow passes.
 */
using UnityEngine;

public class CClickCamera
{
    /// <summary>
    /// Created on the first Instance() call and reused after that.
    /// </summary>
    private static CClickCamera m_Instance;
    /// <summary>
    /// Fetched again at the start of each public entry point, so the private methods use the
    /// current camera.
    /// </summary>
    private RPG_Camera m_MyCamera;

    public static CClickCamera Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CClickCamera();
        }
        return m_Instance;
    }

    /// <summary>
    /// Shared by every instance and starts with only FloorForce set. At 0, CameraControl ignores
    /// all input.
    /// </summary>
    private static int m_State = (int)CameraState.FloorForce;

    private Vector2 pcScreenpos;
    private Vector2 pcMove;
    TouchState[] m_TouchState = new TouchState[2];

    /// <summary>
    /// Adds the value only when none of its bits are already set, so a repeated call does not add
    /// it twice.
    /// </summary>
    public static void AddState(CameraState state)
    {
        if ((m_State & (int)state) == 0)
        {
            m_State += (int)state;
        }
    }

    /// <summary>
    /// Subtracts only when all of its bits are set, so removing an absent flag leaves the state
    /// unchanged.
    /// </summary>
    public static void DelState(CameraState state)
    {
        if ((m_State & (int)state) == (int)state)
        {
            m_State -= (int)state;
        }
    }

    public void UpdateCamera()
    {
        if (CWorld.g_instance == null || CWorld.g_instance.m_MyCamera == null)
            return;
        m_MyCamera = CWorld.g_instance.m_MyCamera.GetComponentInChildren<RPG_Camera>();
        _UpdateCamera();
    }

    public void ClickCamera(Vector3 finger0, Vector3 finger1, Vector3 movelen0, Vector3 movelen1, float wheel)
    {
        if (CWorld.g_instance == null || CWorld.g_instance.m_MyCamera == null)
            return;
        m_MyCamera = CWorld.g_instance.m_MyCamera.GetComponentInChildren<RPG_Camera>();

        CameraControl(finger0, finger1, movelen0, movelen1, wheel);

    }

    /// <summary>
    /// 手指数量
    /// </summary>
    /// <param name="finger0">First finger.</param>
    /// <param name="finger1">Finger1.</param>
    private void CameraControl(Vector3 finger0, Vector3 finger1, Vector3 movelen0, Vector3 movelen1, float wheel)
    {
        // A zero vector means the finger is absent, and fingervalid ends as the index of the last
        // finger present.
        int fingercount = 0;
        int fingervalid = -1;
        if (finger0 != Vector3.zero)
        {
            fingervalid = 0;
            fingercount = fingercount + 1;
        }
        if (finger1 != Vector3.zero)
        {
            fingervalid = 1;
            fingercount = fingercount + 1;
        }
        if (LockAllState())
            return;



        // Defaults to finger0. With no fingers, the zero finger0 and movelen0 pass through with
        // the given wheel.
        Vector3 screenpos = finger0;
        Vector3 move = movelen0;
        if (fingercount == 1)
        {
            if (fingervalid == 1)
            {
                screenpos = finger1;
                move = movelen1;
            }
        }
        else if (fingercount == 2)
        {
            // Fingers under 300 apart moving within 10 degrees of each other zoom by movelen0.z.
            // Fingers moving more than 160 degrees apart zoom by movelen0.x. Any other pair
            // rotates using finger0.
            float distance = Vector3.Distance(finger0, finger1);
            float mindegree = Vector3.Angle(movelen0, movelen1);
            if (distance < 300 && mindegree < 10)
            {
                wheel = movelen0.z;
                screenpos = Vector3.zero;
                move = Vector3.zero;
            }
            else if (mindegree > 160)
            {
                wheel = movelen0.x;
                screenpos = Vector3.zero;
                move = Vector3.zero;
            }


        }

        // The x and z components of the Vector3 become the x and y of the Vector2, and y is
        // dropped.
        pcScreenpos.x = screenpos.x;
        pcScreenpos.y = screenpos.z;
        pcMove.x = move.x;
        pcMove.y = move.z;
        UpdateAll(pcScreenpos, pcMove, wheel * m_MyCamera.camDistanceSpeed);
    }

    /// <summary>
    /// 更新摄像机 config状态
    /// </summary>
    /// <param name="pos"></param>
    void UpdateAll(Vector2 screenpos, Vector2 move, float dis)
    {
        // UnUpdate skips rotation, zoom and the floor and follow pass.
        if ((m_State & (int)CameraState.UnUpdate) == (int)CameraState.UnUpdate)
        {
            return;
        }

        // Rotation needs a nonzero move, and each axis also needs its own flag.
        if (NeedRotate(screenpos, move))
        {
            if ((m_State & (int)CameraState.RotateAroundX) == (int)CameraState.RotateAroundX)
            {
                m_MyCamera.RotateTouchX(screenpos, move);
            }
            if ((m_State & (int)CameraState.RotateAroundY) == (int)CameraState.RotateAroundY)
            {
                m_MyCamera.RotateTouchY(screenpos, move);
            }
        }
        if (dis != 0)
        {
            if ((m_State & (int)CameraState.Zoom) == (int)CameraState.Zoom)
                m_MyCamera.MoveTouch(dis);
        }

        _UpdateCamera();
    }


    /// <summary>
    /// Runs FloorForce and then Following, each only when its flag is set, on the camera assigned
    /// by an entry point.
    /// </summary>
    void _UpdateCamera()
    {
        if ((m_State & (int)CameraState.FloorForce) == (int)CameraState.FloorForce)
        {
            m_MyCamera.UpdateFloorCamera();
        }
        if ((m_State & (int)CameraState.Following) == (int)CameraState.Following)
        {
            m_MyCamera.LookAtWithCamera();
        }
    }


    /// <summary>
    /// 触摸是否可旋转
    /// </summary>
    /// <returns><c>true</c> if the touch can rotate, <c>false</c> otherwise.</returns>
    /// <param name="screenpos">Screenpos.</param>
    /// <param name="move">Move.</param>
    bool NeedRotate(Vector2 screenpos, Vector2 move)
    {
        if (move == Vector2.zero)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否锁定移动
    /// </summary>
    /// <returns></returns>
    bool LockAllState()
    {
        return m_State == 0;
    }
}
