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
		int m_TempUILayer = m_BottomUILayer;
		if (bottomcamera2d == null || CGame._instance == null)
		{
			return false;
		}
		else
		{
			Ray ray = bottomcamera2d.ScreenPointToRay(screenpos);//generate ray
			GraphicRaycaster m_Raycaster;
			// Checks the top, middle, bottom and then mask layers, stopping at the first one that
			// has a UI element under the point.
			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					m_TempUILayer = m_TopUILayer;
					m_Raycaster = CGame._instance.m_TopUI.GetComponent<GraphicRaycaster>();
				}
				else if (i == 1)
				{
					m_TempUILayer = m_MidUILayer;
					m_Raycaster = CGame._instance.m_MiddleUI.GetComponent<GraphicRaycaster>();
				}
				else if (i == 2)
				{
					m_TempUILayer = m_BottomUILayer;
					m_Raycaster = CGame._instance.m_BottomUI.GetComponent<GraphicRaycaster>();
				}
				else
				{
					m_TempUILayer = m_MaskUILayer;
					// The mask layer's raycaster sits on the mask object's parent, not on the mask
					// object itself.
					m_Raycaster = CGame._instance.m_MaskObj.transform.parent.GetComponent<GraphicRaycaster>();
				}
				if (CheckGuiRaycastObjects(screenpos, m_Raycaster))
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
