/*
 * Base MonoBehaviour for game objects, marked for XLua, holding lifecycle flags, a cached
 * GameObject and Transform, transform and layer helpers, and empty event hooks for subclasses.
 * InitAll runs once and fills m_MyObj and m_MyTran, which most helpers dereference, so it must
 * come before them. Reload and ReleaseAll toggle m_IsRelease, and PushCache stops coroutines
 * before calling ReleaseAll. OnDestroy calls DeleteAll, which passes an active object to
 * OperateBase.
 */
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CObjectBase : MonoBehaviour
{
	public bool m_CanCache = true;

	private int __ID;

	private GameObject __MyObj;

	private Transform __MyTran;

	private bool __Inited;

	private bool __IsRelease;

	private string __PrefabFilename;

	private float __TimerScale = 1f;

	public int m_ID
	{
		get
		{
			return this.__ID;
		}
		set
		{
			this.__ID = value;
		}
	}

	public bool m_Inited
	{
		get
		{
			return this.__Inited;
		}
		set
		{
			this.__Inited = value;
		}
	}

	public bool m_IsRelease
	{
		get
		{
			return this.__IsRelease;
		}
		set
		{
			this.__IsRelease = value;
		}
	}

	public float m_TimerScale
	{
		get
		{
			return this.__TimerScale;
		}
		set
		{
			this.__TimerScale = value;
		}
	}

	public string m_PrefabFilename
	{
		get
		{
			return this.__PrefabFilename;
		}
		set
		{
			this.__PrefabFilename = value;
		}
	}

	public GameObject m_MyObj
	{
		get
		{
			return this.__MyObj;
		}
		set
		{
			this.__MyObj = value;
		}
	}

	public Transform m_MyTran
	{
		get
		{
			return this.__MyTran;
		}
		set
		{
			this.__MyTran = value;
		}
	}

	/// <summary>
	/// Returns early when the root is already on that layer and isforce is false. In that case
	/// children are not touched, even when isall is true.
	/// </summary>
	public virtual void SetLayerByName(string layerName, bool isall = false, bool isforce = false)
	{
		if (this.m_MyObj.layer == LayerMask.NameToLayer(layerName) && !isforce)
		{
			return;
		}
		if (isall)
		{
			this.SetLayer(this.m_MyObj, LayerMask.NameToLayer(layerName));
		}
		else
		{
			this.m_MyObj.layer = LayerMask.NameToLayer(layerName);
		}
	}

	public virtual void SetLayer(GameObject obj, int layidx)
	{
		// The list includes obj itself and its inactive children.
		Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>(true);
		foreach (Transform current in componentsInChildren)
		{
			current.gameObject.layer = layidx;
		}
	}

	/// <summary>
	/// Overrides repeat the m_Inited check before calling base, as CModelBase does, so their own
	/// setup also runs only once.
	/// </summary>
	public virtual void InitAll()
	{
		if (this.m_Inited)
		{
			return;
		}
		this.m_Inited = true;
		this.__MyObj = base.gameObject;
		this.__MyTran = base.transform;
	}

	public virtual void DeleteAll()
	{
		// activeSelf checks only the object's own flag, not its parents'.
		if (this.m_MyObj != null && this.m_MyObj.activeSelf && OperateBase.s_Instance != null)
		{
			OperateBase.s_Instance.CheckRelease(this.m_MyObj);
		}
	}

	private void OnDestroy()
	{
		this.DeleteAll();
	}

	public virtual void Reload()
	{
		this.__IsRelease = false;
	}

	public virtual void ReleaseAll()
	{
		this.__IsRelease = true;
	}

	public virtual void PushCache()
	{
		this.ReloadGameObject(this.m_MyObj);
		this.ReleaseAll();
	}

	private void ReloadGameObject(GameObject gobj)
	{
		base.StopAllCoroutines();
	}

	public void SetRotateYImm(float angle)
	{
		this.m_MyTran.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
	}

	/// <summary>
	/// Rotates by the gap between the target and the current Euler angle; for example, current 30
	/// and target 45 gives 15. The result is exact only when the rotation is about that axis alone.
	/// </summary>
	public void SetRotateX(int angle)
	{
		Vector3 eulerAngles = this.m_MyTran.localRotation.eulerAngles;
		this.m_MyTran.Rotate(Vector3.right, angle - eulerAngles.x);
	}

	/// <summary>
	/// ToAngleAxis returns the angle about whatever axis the rotation has, not just Y, and a
	/// positive angle about -Y for a negative turn, so the angle takes the sign of the axis's Y.
	/// Only a rotation that is purely about Y gets an exact set.
	/// </summary>
	public void SetRotateY(int angle)
	{
		float currentAngle;
		Vector3 axis;
		this.m_MyTran.localRotation.ToAngleAxis(out currentAngle, out axis);
		// Example: 90 degrees about -Y gives currentAngle 90 with axis.y negative, so the current
		// angle is -90, and a target of 30 rotates by 120.
		this.m_MyTran.Rotate(Vector3.up, angle - currentAngle * Mathf.Sign(axis.y));
	}

	public void SetRotateZ(int angle)
	{
		Vector3 eulerAngles = this.m_MyTran.localRotation.eulerAngles;
		this.m_MyTran.Rotate(Vector3.forward, angle - eulerAngles.z);
	}

	public int GetRotateX()
	{
		Vector3 eulerAngles = this.m_MyTran.localRotation.eulerAngles;
		// Euler angles lie in [0, 360), and the cast truncates, so 359.9 returns 359.
		return (int)eulerAngles.x;
	}

	public int GetRotateY()
	{
		Vector3 eulerAngles = this.m_MyTran.localRotation.eulerAngles;
		return (int)eulerAngles.y;
	}

	public int GetRotateZ()
	{
		Vector3 eulerAngles = this.m_MyTran.localRotation.eulerAngles;
		return (int)eulerAngles.z;
	}

	public virtual void ClickDown()
	{
	}

	public virtual void ClickUp()
	{
	}

	public virtual void Enter()
	{
	}

	public virtual void Leave()
	{
	}

	public virtual void ClickMove(float x, float y, float deltaTime)
	{
	}

	public virtual void OnMessage(int msgid)
	{
	}

	public virtual void OnAniOver(string aniName)
	{
	}

	public virtual void OnUIOver(int msgid)
	{
	}

	public virtual GameObject GetBoneObject(string name)
	{
		return null;
	}

	public virtual Vector3 GetBonePos(string name)
	{
		return this.m_MyTran.localPosition;
	}

	/// <summary>
	/// Depth-first search that skips tran itself and ignores inactive children. The first child
	/// with a matching name wins.
	/// </summary>
	public static Transform GetTranForName(Transform tran, string name)
	{
		Transform[] componentsInChildren = tran.GetComponentsInChildren<Transform>();
		int num = componentsInChildren.Length;
		for (int i = 0; i < num; i++)
		{
			Transform child = componentsInChildren[i];
			if (!(tran == child))
			{
				if (child.name == name)
				{
					return child;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Children are listed with the inactive ones, so each one's own flag is set either way.
	/// </summary>
	public void SetAllActive(Transform obj, bool active)
	{
		// The root is set first.
		obj.gameObject.SetActive(active);
		Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>(true);
		int num = componentsInChildren.Length;
		for (int i = 0; i < num; i++)
		{
			componentsInChildren[i].gameObject.SetActive(active);
		}
	}

	public virtual void SetLocalScale(float sx, float sy, float sz)
	{
		this.m_MyTran.localScale = new Vector3(sx, sy, sz);
	}

	public virtual void SetScale(float sx, float sy, float sz)
	{
		// Divides by the parent's world scale. For example, a parent lossy scale of 2 with sx 1
		// gives a local scale of 0.5. m_MyTran must have a parent.
		Vector3 lossyScale = this.m_MyTran.parent.lossyScale;
		this.m_MyTran.localScale = new Vector3(sx / lossyScale.x, sy / lossyScale.y, sz / lossyScale.z);
	}

	private void Start()
	{
	}
}
