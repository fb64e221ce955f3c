/*
 * Keeps a town camera's view of the ground inside a fixed rectangle for the current map. CCamera
 * holds zoom and move tuning and turns its zoom range into line coefficients in Awake.
 * IniCameramotion builds a CCamaraMotion and must run before UpdateAction. Each check projects the
 * four viewport corners onto the y = 0 plane and compares the hit rectangle with the map's
 * boundary table. When an edge overshoots, it shifts the camera transform back along x or z by
 * that amount, and the public back flags and distances are cleared at the start of every check.
 */
using UnityEngine;
using U3D_Render;

public class CCamaraMotion
{

	Camera g_viewCamera;


	CCamera m_TownCamera;
	/// <summary>
	/// Boundary table from IniBoundary: map id 0 picks the ±225 by ±127 city rectangle, and any
	/// other id picks the ±56 square.
	/// </summary>
	Vector3[] m_list;
	/// <summary>
	/// X1/Z1 mark a pass over the low edge and X2/Z2 the high edge; backDisX and backDisY hold the
	/// overshoot on x and z.
	/// </summary>
	public bool backX1 = false;
	public bool backX2 = false;
	public bool backZ1 = false;
	public bool backZ2 = false;
	public float backDisX;
	public float backDisY;
	Plane plane;

	// 边界点，非视野边界，现在需要与地图尺寸调整过后一致
	private readonly Vector3[] m_cityFild = new Vector3[]{new Vector3(-225f, 0f, -127), new Vector3(225f, 0f,-127),
																 		new Vector3(-225f,0f,127), new Vector3(225f,0f,127) };
	/// <summary>
	/// Corners run min-x/min-z, max-x/min-z, min-x/max-z, max-x/max-z; CheckBoundary reads min x
	/// and min z from [0], max x from [1] and max z from [2].
	/// </summary>
	private readonly Vector3[] m_oilFild = new Vector3[]{new Vector3(-56f, 0f,-56f), new Vector3(56f, 0f,-56f),
																 new Vector3(-56f, 0f,56f),new Vector3(56f,0f,56f)};

	public CCamaraMotion(CCamera camera, int mapid)
	{
		Ini(camera, mapid);
	}

	//初始
	void Ini(CCamera camera, int mapid)
	{
		m_TownCamera = camera;
		g_viewCamera = m_TownCamera.m_Camera.GetComponent<Camera>();
		plane = new Plane(Vector3.up, Vector3.zero);
		Reset();
		IniBoundary(mapid);
	}

	void IniBoundary(int mapid)
	{
		if (mapid == 0)
		{
			m_list = m_cityFild;
		}
		else
		{
			m_list = m_oilFild;
		}
	}


	void Reset()
	{
		backX1 = false;
		backX2 = false;
		backZ1 = false;
		backZ2 = false;
		backDisX = 0;
		backDisY = 0;
	}

	public void CheckBoundary()
	{
		Reset();
		Vector3[] corners;

		if (GetPlaneCorners(g_viewCamera, out corners))
		{
			float minViewPointX = corners[0].x;
			float maxViewPointX = corners[1].x;
			float minViewPointZ = corners[0].z;
			float maxViewPointZ = corners[2].z;



			// At most one X flag and one Z flag is set per check. Example: a bottom-left hit at x
			// = -230 against the city's -225 sets backX1 with backDisX = 5.
			if (minViewPointX < m_list[0].x)
			{
				backX1 = true;
				backDisX = m_list[0].x - minViewPointX;
			}
			else if (maxViewPointX > m_list[1].x)
			{
				backX2 = true;
				backDisX = maxViewPointX - m_list[1].x;
			}
			if (minViewPointZ < m_list[0].z)
			{
				backZ1 = true;
				backDisY = m_list[0].z - minViewPointZ;
			}
			else if (maxViewPointZ > m_list[2].z)
			{
				backZ2 = true;
				backDisY = maxViewPointZ - m_list[2].z;
			}


			if (backZ2 || backZ1 || backX1 || backX2)
			{
				AdjustCameraPos();
			}
		}

	}
	/// <summary>
	/// 由于摄像机离地心的距离只会越来越近所以，应该不会出现回弹后第二次运动问题
	/// </summary>
	void AdjustCameraPos()
	{
		Vector3 adjustpos = m_TownCamera.m_MyTran.position;
		float xzero = Vector3.Distance(new Vector3(adjustpos.x, 0, 0), Vector3.zero);
		float zzero = Vector3.Distance(new Vector3(0, 0, adjustpos.z), Vector3.zero);


		if (backX1 || backX2)
		{
			// A unit vector scaled by backDisX has length backDisX, so xd equals the overshoot
			// unless the camera sits exactly at the origin, where it is 0. For the -230 example x
			// grows by 5; after a high-edge pass it shrinks instead. Height is untouched.
			float xd = ((adjustpos - Vector3.zero).normalized * backDisX).magnitude;
			int type = backX2 ? -1 : 1;
			adjustpos.x = adjustpos.x + xd * type;

			backX1 = false;
			backX2 = false;
		}
		if (backZ1 || backZ2)
		{
			float zd = ((adjustpos - Vector3.zero).normalized * backDisY).magnitude;
			int type = backZ2 ? -1 : 1;
			adjustpos.z = adjustpos.z + zd * type;
			backZ1 = false;
			backZ2 = false;
		}

		m_TownCamera.m_MyTran.position = adjustpos;
	}


	/// <summary>
	/// 获取
	/// </summary>
	public bool GetPlaneCorners(Camera camera, out Vector3[] corners)
	{
		return GetPlaneCorners(ref plane, camera, out corners);
	}

	public bool GetPlaneCorners(ref Plane plane, Camera camera, out Vector3[] corners)
	{
		Ray bottomLeftRay = camera.ViewportPointToRay(new Vector3(0, 0, 1));
		Ray bottomRightRay = camera.ViewportPointToRay(new Vector3(1, 0, 1));
		Ray topLeftRay = camera.ViewportPointToRay(new Vector3(0, 1, 1));
		Ray topRightRay = camera.ViewportPointToRay(new Vector3(1, 1, 1));

		corners = new Vector3[4];

		// If one corner misses the plane, as a ray at or above the horizon would, the query stops
		// and CheckBoundary moves nothing.
		if (!GetRayPlaneIntersection(ref plane, bottomLeftRay, out corners[0]))
			return false;
		if (!GetRayPlaneIntersection(ref plane, bottomRightRay, out corners[1]))
			return false;
		if (!GetRayPlaneIntersection(ref plane, topRightRay, out corners[2]))
			return false;
		if (!GetRayPlaneIntersection(ref plane, topLeftRay, out corners[3]))
			return false;

		return true;
	}

	//获取射线与平面的位置交点
	public bool GetRayPlaneIntersection(ref Plane plane, Ray ray, out Vector3 intersection)
	{
		float distance;

		if (!plane.Raycast(ray, out distance))
		{
			intersection = Vector3.zero;
			return false;
		}

		if (distance >= 0f)
		{
			intersection = ray.origin + distance * ray.direction.normalized;
			return true;
		}
		else
		{
			intersection = Vector3.zero;
			return false;
		}
	}
}


public class CCamera : CCameraBase
{
	public Transform m_Camera;

	public float g_ZoomMax = 128;
	public float g_ZoomMin = 30;
	public float g_ZoomCurrent = 64;
	public float g_PlayerZoom = 64;
	public float g_ZoomSpeed = 4;
	public float g_MaxMoveSpeed = 0.02f;
	public float g_MinMoveSpeed = 0.008f;
	//选中动画于地面的距离
	public float g_SelBdDis = 35;
	//开场地面的初始距离
	public float g_DefaultDis = 40;
	public float g_Defaultx = -130;
	public float g_DefaultZ = -25;
	public float g_IntX = 10;
	public float g_IntZ = 10;

	public float g_OilX = -5.5f;
	public float g_OilZ = -5;

	public float g_OildFinalX = -1;
	public float g_OildFinalZ = -3;
	//摄像机最远(单方向上面)能移动多远的距离
	[HideInInspector]
	public float g_MaxMoveDis = 0;

	//自定义的摄像机最远(单方向上面)能移动多远的距离
	public float g_MaxMoveDisX = 0;
	//自定义的摄像机最远(单方向上面)能移动多远的距离
	public float g_MaxMoveDisZ = 0;

	[HideInInspector]
	public float g_CameraB;
	[HideInInspector]
	public float g_CameraK;

	[HideInInspector]
	public float g_CameraMoveDisB;
	[HideInInspector]
	public float g_CameraMoveDisK;

	CCamaraMotion m_cameramotion;

	public Vector3 g_CityRotation = new Vector3(60, 0, 0);
	public Vector3 g_OilRotation = new Vector3(60, 0, 0);

	public float g_PerspectiveZoomSpeed = 0.1f;
	public float g_MaxMoveDisPercent = 1.0f;
	public float g_MinMoveDisPercent = 0.5f;

	public Vector3 CenterPos = Vector3.zero;

	public void Awake()
	{
		// Line through (g_ZoomMin, g_MaxMoveSpeed) and (g_ZoomMax, g_MinMoveSpeed). With the
		// defaults K ≈ -0.000122 and B ≈ 0.0237, so K*zoom + B gives 0.02 at zoom 30 and 0.008 at
		// zoom 128.
		g_CameraK = (g_MaxMoveSpeed - g_MinMoveSpeed) / (g_ZoomMin - g_ZoomMax);
		g_CameraB = g_MaxMoveSpeed - (g_CameraK * g_ZoomMin);

		// Same fit for the move-distance percent: 1.0 at zoom 30 down to 0.5 at zoom 128.
		g_CameraMoveDisK = (g_MaxMoveDisPercent - g_MinMoveDisPercent) / (g_ZoomMin - g_ZoomMax);
		g_CameraMoveDisB = g_MaxMoveDisPercent - (g_CameraMoveDisK * g_ZoomMin);
	}

	public void IniCameramotion(int mapid)
	{
		m_cameramotion = new CCamaraMotion(this, mapid);
	}

	public void UpdateAction()
	{
		m_cameramotion.CheckBoundary();
	}
}
