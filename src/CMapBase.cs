/*
 * Map component that owns a NavWorldManager and a list of walking players. On each FixedUpdate it
 * advances every listed player by the real time since the previous step, adjusted by an offset set
 * through SetDiffTime. Reload creates the list and the manager, so it must run before AddPlayer,
 * OpenArea or FixedUpdate; ReleaseAll sets both to null again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMapBase : CObjectBase
{
    public int ShapeId;
    public int m_MaxAgents;
    [HideInInspector]
    public float m_DiffTime;
    private NavWorldManager __NWManager;
    private List<CPlayerBase> m_WalkPlayers;
    [SerializeField, HideInInspector]
    private byte[] data;
    private int m_iWidth;
    private int m_iHeight;
    private int m_iCenterX;
    private int m_iCenterY;
    private int m_iOpenDis;
    /// <summary>
    /// realtimeSinceStartup at the previous FixedUpdate or at InitMesh, so steps follow wall-clock
    /// time rather than the fixed timestep.
    /// </summary>
    private float m_UpdateLatetime;
    /// <summary>
    /// Number of further steps that still add m_DiffMiniTime; SetDiffTime sets it to 100.
    /// </summary>
    private float m_Count;
    private float m_DiffMiniTime;

    public byte[] Data
    {
        get
        {
            return this.data;
        }
        private set
        {
            this.data = value;
        }
    }

    public NavWorldManager m_NWManager
    {
        get
        {
            return this.__NWManager;
        }
        set
        {
            this.__NWManager = value;
        }
    }

    /// <summary>
    /// Stores the grid size, centre and open distance, then restarts the step clock so the first
    /// FixedUpdate measures from this call.
    /// </summary>
    public void InitMesh(char[] data, int width, int height, int centerX, int centerY, int opendis)
    {
        this.m_iWidth = width;
        this.m_iHeight = height;
        this.m_iCenterX = centerX;
        this.m_iCenterY = centerY;
        this.m_iOpenDis = opendis;
        UnityEngine.MonoBehaviour.print("Load Mesh!!");
        UnityEngine.MonoBehaviour.print("load Mesh success!!");
        this.m_UpdateLatetime = Time.realtimeSinceStartup;
    }

    public void OpenArea(int openDis)
    {
        this.m_iOpenDis = openDis;
        this.m_NWManager.OpenArea(this.m_iOpenDis);
    }

    public override void Reload()
    {
        base.Reload();
        this.m_NWManager = new NavWorldManager();
        // The argument is only the starting capacity; the list can grow past m_MaxAgents.
        this.m_WalkPlayers = new List<CPlayerBase>(this.m_MaxAgents);
    }

    public override void ReleaseAll()
    {
        this.m_iOpenDis = 0;
        this.m_WalkPlayers = null;
        // ReleaseMesh must run before the reference is cleared. A second ReleaseAll then fails,
        // because m_NWManager is null.
        this.m_NWManager.ReleaseMesh();
        this.m_NWManager = null;
        base.ReleaseAll();
    }

    public void AddPlayer(CPlayerBase player)
    {
        this.m_WalkPlayers.Add(player);
    }

    public void DelPlayer(CPlayerBase player)
    {
        // Removes only the first match. AddPlayer does not reject duplicates, so a player added
        // twice stays listed once after one call.
        int index = this.m_WalkPlayers.IndexOf(player);
        if (index >= 0)
        {
            this.m_WalkPlayers.RemoveAt(index);
        }
    }

    public void DelAllPlayer()
    {
        this.m_WalkPlayers.Clear();
    }

    /// <summary>
    /// time is in hundredths. For example, 250 gives m_DiffTime 2.5 and m_DiffMiniTime 0.025, which
    /// is added to each of the next 100 steps.
    /// </summary>
    public void SetDiffTime(int time)
    {
        this.m_DiffTime = time / 100f;
        this.m_DiffMiniTime = this.m_DiffTime / 100f;
        this.m_Count = 100f;
    }

    public virtual void UpdatePlayer()
    {
    }

    /// <summary>
    /// Example: elapsed 0.02 with m_DiffMiniTime 0.025 gives a step of 0.045 and lowers m_Count by
    /// one. Once m_Count reaches 0, the offset is cleared. With m_DiffMiniTime -0.03, the step is
    /// clamped to 0 and the offset becomes -0.01, to be taken from later steps.
    /// </summary>
    private void FixedUpdate()
    {
        float elapsed = Time.realtimeSinceStartup - this.m_UpdateLatetime;
        this.m_UpdateLatetime = Time.realtimeSinceStartup;
        float stepTime = elapsed + this.m_DiffMiniTime;
        if (stepTime < 0f)
        {
            stepTime = 0f;
            this.m_DiffMiniTime += elapsed;
        }
        else
        {
            if (this.m_Count > 0f)
            {
                this.m_Count -= 1f;
            }
            else
            {
                this.m_DiffMiniTime = 0f;
            }
            this.m_DiffTime = 0f;
        }
        // Players move before the UpdatePlayer hook, so subclasses see their updated state.
        for (int i = 0; i < this.m_WalkPlayers.Count; i++)
        {
            this.m_WalkPlayers[i].UpdateMy(stepTime);
        }
        this.UpdatePlayer();
    }
}
