/*
 * Base for navigation-driven characters built on CObjectBase. It keeps movement state (last and
 * target positions, area position, attached flag and an agent action) alongside a CNavAgentInfo
 * taken from the object in Reload. The movement methods are left as empty virtual hooks for
 * subclasses to fill. Arrival needs both closeness to the target and the stand action, and
 * changing m_AgentAction calls CheckState. The static CreatePlayer methods build an instance
 * through CGObjManager and set its id; when given a map, they also set its position, nav manager
 * and speed. ReleasePlayer removes the instance from its map and releases it.
 */
using System;
using UnityEngine;

public class CPlayerBase : CObjectBase
{
    [HideInInspector]
    public int m_AgentId = -1;
    protected NavWorldManager m_Manager;

    public virtual Vector3 m_LastPosition
    {
        get
        {
            return this.lastPosition;
        }
        set
        {
            this.lastPosition = value;
        }
    }

    public virtual IVector3 m_AreaPos
    {
        get
        {
            return this.areapos;
        }
        set
        {
            this.areapos = value;
        }
    }

    public virtual bool m_Attached
    {
        get
        {
            return this.attached;
        }
        set
        {
            this.attached = value;
        }
    }

    public Vector3 m_TargetPosition
    {
        get
        {
            return this.targetPositon;
        }
        set
        {
            this.targetPositon = value;
        }
    }

    /// <summary>
    /// The move from lastPosition to the transform's position over the frame time.
    /// </summary>
    public Vector3 m_Velocity
    {
        get
        {
            Vector3 direction = this.m_MyTran.position - this.lastPosition;
            // e.g. a move of (0.04,0,0.08) at deltaTime 0.02 gives (2,0,4).
            return direction / Time.deltaTime;
        }
    }

    public virtual void Stop(bool sticky = true)
    {
    }
    public virtual bool IsAtTarget()
    {
        // Measures straight-line distance, height included. For example, a target 0.3 away with a
        // stopping radius of 0.5 counts as reached.
        return (this.m_MyTran.position - this.targetPositon).magnitude <= this.m_NavInfo.m_StoppingRadius;
    }

    public virtual bool IsStopped()
    {
        return this.m_AgentAction == AgentAction.DT_CROWDAGENT_ACTION_STAND;
    }

    public virtual bool HasArrived()
    {
        // Both must hold, so an agent that is on its target but not in the stand action has not
        // arrived.
        return this.IsAtTarget() && this.IsStopped();
    }

    public void SetNavManager(NavWorldManager m)
    {
        this.m_Manager = m;
    }

    public void AddToNavi()
    {
    }

    public void DelFormNavi()
    {
        this.m_Manager = null;
    }

    public virtual void UpdateLookAt(Vector3 la)
    {
        // Only MOVEMENT_DIRECTION mode follows the look direction, and an unchanged direction
        // skips rebuilding the rotation.
        if ((this.m_LookAt != la) && (this.m_NavInfo.m_OrientationBehavior == OrientationBehavior.MOVEMENT_DIRECTION))
        {
            // A zero vector becomes (1,0,0) so that LookRotation always gets a direction to face.
            if (la == Vector3.zero)
            {
                la.x = 1f;
            }

            this.m_LookAt = la;
            this.m_DesiredOrientation = Quaternion.LookRotation(this.m_LookAt);
        }
    }

    public void SetLookAt(Vector3 la)
    {
    }

    protected virtual void UpdatePos()
    {
    }

    protected void HandleOrientation(float fixedtime)
    {
        // Low snaps straight to the desired rotation. High turns at most m_DriveSpeed times
        // fixedtime degrees per call, for example 180 times 0.02 gives 3.6. Any other value leaves
        // the rotation alone.
        switch (this.m_NavInfo.m_OrientationQuality)
        {
            case OrientationQuality.Low:
                this.m_MyTran.rotation = this.m_DesiredOrientation;
                break;

            case OrientationQuality.High:
                this.m_MyTran.rotation = Quaternion.RotateTowards(this.m_MyTran.rotation, this.m_DesiredOrientation, this.m_NavInfo.m_DriveSpeed * fixedtime);
                break;
        }
    }

    public virtual void UpdateMy(float fixedtime)
    {
    }

    public virtual ModelType GetModelType()
    {
        return ModelType.MODEL;
    }

    public static T CreatePlayer<T>(CMapBase map, int id, int shapeid, Vector3 pos, float speed) where T : CPlayerBase
    {
        GameObject parent = map.m_MyObj;
        // Shape id 5 gives the path "player5/player5", created under the map's object.
        T tmpObj = CGObjManager<T>.CreatePlayer(parent, "player" + shapeid.ToString() + "/player" + shapeid.ToString(), "Char");
        tmpObj.m_MyTran.transform.position = pos;
        tmpObj.m_ID = id;
        tmpObj.SetNavManager(map.m_NWManager);
        tmpObj.ChangeSpeed(speed);
        return tmpObj;
    }

    public static T CreatePlayer<T>(CMapBase map, int id, string path, Vector3 pos, float speed) where T : CPlayerBase
    {
        GameObject parent = map.m_MyObj;
        T tmpObj = CGObjManager<T>.CreatePlayer(parent, path, "Char");
        tmpObj.m_MyTran.transform.position = pos;
        tmpObj.m_ID = id;
        tmpObj.SetNavManager(map.m_NWManager);
        tmpObj.ChangeSpeed(speed);
        return tmpObj;
    }

    /// <summary>
    /// This overload sets only the id: no position, nav manager or speed.
    /// </summary>
    public static T CreatePlayer<T>(GameObject parent, int id, int shapeid) where T : CPlayerBase
    {
        T tmpObj = CGObjManager<T>.CreatePlayer(parent, "player" + shapeid.ToString() + "/player" + shapeid.ToString(), "Char");
        tmpObj.m_ID = id;
        return tmpObj;
    }

    public static void ReleasePlayer<T>(GameObject obj) where T : CPlayerBase
    {
        // obj must have a parent; a parent without a CMapBase only skips the removal from the map.
        var map = obj.transform.parent.GetComponent<CMapBase>();
        if (map != null)
        {
            map.DelPlayer(obj.GetComponent<T>());
        }

        T player = obj.GetComponent<T>();
        CGObjManager<T>.Release(obj);
        // Destroy on a component removes only that T script, while the GameObject itself goes
        // through CGObjManager.Release.
        GameObject.Destroy(player);
    }

    public virtual void ChangeSpeed(float speed)
    {
        // Equal minimum and maximum keep the agent at one fixed speed.
        this.m_NavInfo.m_MaxSpeed = speed;
        this.m_NavInfo.m_MinSpeed = speed;
    }

    public virtual void NewTarget(Vector3 pos, Quaternion orientation)
    {
    }

    public virtual void NewTarget(Vector3 pos)
    {
    }

    public virtual void SetWalkTo(int time, uint[] path, IVector3 pos)
    {
    }

    public virtual void MoveTo(Vector3 tarpos)
    {
    }

    public AgentAction m_AgentAction
    {
        get
        {
            return this._state;
        }
        set
        {
            // Setting the current action again does not call CheckState.
            if (this._state != value)
            {
                this._state = value;
                this.CheckState();
            }
        }
    }

    public virtual bool InMagic()
    {
        return false;
    }

    protected virtual void CheckState()
    {
    }

    public Vector3 GetTranPosition()
    {
        // Works on a copy, so lowering y does not move the transform. For example, y 1.5 with
        // m_YOffset 0.5 gives 1.0.
        Vector3 trueP = new Vector3(this.m_MyTran.position.x, this.m_MyTran.position.y, this.m_MyTran.position.z);
        trueP.y -= this.m_NavInfo.m_YOffset;
        return trueP;
    }

    public override void Reload()
    {
        base.Reload();
        // Fetched again on each reload so that m_NavInfo follows the object's current component.
        this.m_NavInfo = this.m_MyObj.GetComponent<CNavAgentInfo>();
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
    }

    protected Vector3 lastPosition = Vector3.zero;

    protected Vector3 targetPositon = Vector3.zero;

    protected Vector3 steerPos = Vector3.zero;

    /// <summary>
    /// Starts as stand, so a new agent counts as stopped.
    /// </summary>
    private AgentAction _state = AgentAction.DT_CROWDAGENT_ACTION_STAND;

    protected static readonly float STOP_EPSILON = 0.1f;

    public bool StickyStopping = true;

    public CNavAgentInfo m_NavInfo;

    protected IVector3 areapos = new IVector3(-1, -1, -1);

    protected bool attached = true;

    [HideInInspector]
    public Quaternion m_DesiredOrientation = Quaternion.identity;

    /// <summary>
    /// Defaults to facing +z, and UpdateLookAt compares new directions against this value.
    /// </summary>
    [HideInInspector]
    public Vector3 m_LookAt = new Vector3(0, 0, 1);

    public bool m_IsDead = false;
}
