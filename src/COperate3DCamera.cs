using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Touch-routing operator that reports whether a screen point lands on any of the game's UI layers.
/// </summary>
public class COperate3DCamera : OperateBase
{
	public Camera camera3d;
	private Camera uicamera3d;
	public Camera bottomcamera2d;
	public Camera midcamera2d;
	public Camera topcamera2d;
	private GameObject m_NowObject;
	private RaycastHit hit;
	private bool m_IsMouseClick;
	private TouchStyle m_TouchStyle;
	private float m_DeltaX;
	private float m_DeltaY;
	private int m_BottomUILayer;
	private int m_MidUILayer;
	private int m_TopUILayer;
	private int m_MaskUILayer;
	private int m_MapLayer;

	private float m_DragrateX;
	private float m_DragrateY;
	//首先被点击的物体
	private CObjectBase firstevent;
	EventSystem eventSystem;

	private const int LAYER_NPC = 11;
	private const int LAYER_PLAYER = 12;
	private const int LAYER_MONSTER = 13;
	private const int LAYER_MAPOTHER = 14;
	public const int LAYER_MAP = 15;
	/// <summary>
	/// Returns the shared OperateBase instance, which is set in Awake, so it is null before this
	/// component wakes.
	/// </summary>
	public static OperateBase Instance()
	{
		return OperateBase.s_Instance; //返回单例对象
	}

	void Awake()
	{
		OperateBase.s_Instance = this;
		m_BottomUILayer = LayerMask.NameToLayer("BottomUI");
		m_MidUILayer = LayerMask.NameToLayer("MiddleUI");
		m_TopUILayer = LayerMask.NameToLayer("TopUI");
		m_MapLayer = LayerMask.NameToLayer("Map");
		m_MaskUILayer = LayerMask.NameToLayer("MaskUI");
	}

	void Start()
	{

		Input.multiTouchEnabled = true;
		m_IsMouseClick = false;
		m_DeltaX = 0;
		m_DeltaY = 0;
		m_NowObject = null;
		// Scales screen pixels to a 1334x750 reference, e.g. a 667-pixel-wide screen gives a rate
		// of 2.0.
		m_DragrateX = 1334.0f / Screen.width;
		m_DragrateY = 750.0f / Screen.height;
	}
	/// <summary>
	/// Returns false when the bottom 2D camera or the game instance is missing.
	/// </summary>
	public bool OnFindObject(Vector3 screenpos)
	{
		int uiLayer = m_BottomUILayer;
		if (bottomcamera2d == null || CGame._instance == null)
		{
			return false;
		}
		else
		{
			Ray ray = bottomcamera2d.ScreenPointToRay(screenpos);//generate ray
			GraphicRaycaster raycaster;
			// Checks the top, middle, bottom and then mask layers, stopping at the first one that
			// has a UI element under the point.
			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					uiLayer = m_TopUILayer;
					raycaster = CGame._instance.m_TopUI.GetComponent<GraphicRaycaster>();
				}
				else if (i == 1)
				{
					uiLayer = m_MidUILayer;
					raycaster = CGame._instance.m_MiddleUI.GetComponent<GraphicRaycaster>();
				}
				else if (i == 2)
				{
					uiLayer = m_BottomUILayer;
					raycaster = CGame._instance.m_BottomUI.GetComponent<GraphicRaycaster>();
				}
				else
				{
					uiLayer = m_MaskUILayer;
					// The mask layer's raycaster sits on the mask object's parent, not on the mask
					// object itself.
					raycaster = CGame._instance.m_MaskObj.transform.parent.GetComponent<GraphicRaycaster>();
				}
				if (CheckGuiRaycastObjects(screenpos, raycaster))
				{
					return true;
				}
			}
		}
		return false;

	}
	/// <summary>
	/// Builds a pointer event at the given position and reports whether the raycaster hits any
	/// graphic there.
	/// </summary>
	private bool CheckGuiRaycastObjects(Vector3 pos, GraphicRaycaster raycaster)
	{
		PointerEventData eventData = new PointerEventData(eventSystem);
		eventData.pressPosition = pos;
		eventData.position = pos;
		List<RaycastResult> list = new List<RaycastResult>();
		raycaster.Raycast(eventData, list);
		return list.Count > 0;
	}

	// From the ground point pressed to the centre of the building pressed: a dragged building keeps it.
	private Vector3 m_GrabOffset;

	/// <summary>
	/// Routes the pointer in the town (points over UI are left to the UI): a tap picks the building
	/// under it (CTown.BuildingSelect, null on bare ground); a drag moves the selected own building
	/// that can be moved, or else pans the camera root over the ground (CTown keeps it in the map's
	/// bounds); the wheel and two fingers go to CClickCamera.
	/// </summary>
	void Update()
	{
		CTown town = CTown.instance;
		if (town == null || town.TownCamera == null || camera3d == null || CGround.g_Instance == null)
		{
			return;
		}
		if (Input.touchCount >= 2)
		{
			Touch t0 = Input.GetTouch(0);
			Touch t1 = Input.GetTouch(1);
			CClickCamera.Instance().ClickCamera(new Vector3(t0.position.x, 0, t0.position.y), new Vector3(t1.position.x, 0, t1.position.y),
				new Vector3(t0.deltaPosition.x, 0, t0.deltaPosition.y), new Vector3(t1.deltaPosition.x, 0, t1.deltaPosition.y), 0);
			m_IsMouseClick = false;
			return;
		}
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel != 0)
		{
			CClickCamera.Instance().ClickCamera(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, wheel);
		}
		Vector3 screenpos = Input.mousePosition;
		if (m_NowObject == null)
		{
			firstevent = null;
		}
		if (Input.GetMouseButtonDown(0))
		{
			m_IsMouseClick = !OnFindObject(screenpos);
			m_DeltaX = 0;
			m_DeltaY = 0;
			m_LastPos = screenpos;
			firstevent = m_IsMouseClick ? PickBuilding(screenpos) : null;
			m_NowObject = firstevent != null ? firstevent.gameObject : null;
			if (firstevent != null)
			{
				Vector3 pos;
				PickMap(screenpos, out pos);
				m_GrabOffset = firstevent.transform.position - pos;
				firstevent.ClickDown();
			}
		}
		else if (m_IsMouseClick && Input.GetMouseButton(0) && screenpos != m_LastPos)
		{
			// Moves are counted in reference pixels (1334x750), so a tap is told from a drag alike on any screen.
			m_DeltaX += (screenpos.x - m_LastPos.x) * m_DragrateX;
			m_DeltaY += (screenpos.y - m_LastPos.y) * m_DragrateY;
			Vector3 from, to;
			PickMap(m_LastPos, out from);
			PickMap(screenpos, out to);
			CBuilding building = firstevent as CBuilding;
			if (building != null && building == town.SelBuilding && town.g_IsMy && building.Dragable())
			{
				// A built building is lifted off its cell first; its Confirm sign then sends the move.
				building.Land(false, false);
				building.Move(to + m_GrabOffset);
			}
			else
			{
				// The ground point under the finger stays under it.
				town.TownCamera.m_MyTran.position += from - to;
			}
			m_LastPos = screenpos;
		}
		if (Input.GetMouseButtonUp(0) && m_IsMouseClick)
		{
			m_IsMouseClick = false;
			if (Mathf.Abs(m_DeltaX) + Mathf.Abs(m_DeltaY) < 10)
			{
				town.BuildingSelect(firstevent as CBuilding);
			}
			if (firstevent != null)
			{
				firstevent.ClickUp();
			}
			firstevent = null;
			m_NowObject = null;
		}
	}

	/// <summary>
	/// The point of the town's ground plane under the screen point.
	/// </summary>
	public override void PickMap(Vector3 screenpos, out Vector3 pos)
	{
		Ray ray = camera3d.ScreenPointToRay(screenpos);
		float enter;
		CTown.instance.g_XZPlane.Raycast(ray, out enter);
		pos = ray.GetPoint(enter);
	}

	/// <summary>
	/// The building on the ground cell under the screen point: the selected one that has not landed
	/// (it is not on the grid yet), else the building or road the grid holds there.
	/// </summary>
	CBuilding PickBuilding(Vector3 screenpos)
	{
		Vector3 pos;
		PickMap(screenpos, out pos);
		CGround ground = CGround.g_Instance;
		Vector2 cell = ground.GetTilePos(pos, Vector2.zero);
		CBuilding sel = CTown.instance.SelBuilding;
		if (sel != null && !sel.g_Landed && cell.x >= sel.tilePos.x && cell.y >= sel.tilePos.y
			&& cell.x < sel.tilePos.x + sel.tileSize.x && cell.y < sel.tilePos.y + sel.tileSize.y)
		{
			return sel;
		}
		int grid = ground.GetGridIdx((int)cell.x, (int)cell.y);
		CBuilding building = ground.GetBuilding(grid);
		return building != null ? building : ground.GetRoad(grid);
	}

    /// <summary>
    /// Drops the current object only if it is the one being released, so releasing any other object
    /// leaves it in place.
    /// </summary>
    public override void CheckRelease(GameObject obj)
    {
        if (obj == m_NowObject)
        {
            m_NowObject = null;
        }
    }
	public override void Set3DCamera(Camera cobj)
	{
		camera3d = cobj;
	}
	public override Camera Get3DCamera()
	{
		return camera3d;
	}
	public override Camera Get2DCamera()
	{
		return bottomcamera2d;
	}
	public void SetUI3DCamera(Camera cobj)
	{
		uicamera3d = cobj;
	}
	public void SetFirstEvent(CObjectBase obj)
	{
		firstevent = obj;
	}


}
