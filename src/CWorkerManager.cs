using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The town's workers (set on the ground in the town prefab): g_MaxWorker of them, each working on
/// at most one building that is being built or upgraded.
/// </summary>
public class CWorkerManager : MonoBehaviour
{
    public int g_MaxWorker = 5;
    [HideInInspector]
    public CAStar g_AStar;

    List<CWorker> m_Workers = new List<CWorker>();

    public void Init()
    {
        m_Workers.Clear();
        for (int i = 0; i < g_MaxWorker; i++)
        {
            m_Workers.Add(new CWorker());
        }
    }

    public void UpdateMy(float leftTime)
    {
        for (int i = 0; i < m_Workers.Count; i++)
        {
            m_Workers[i].UpdateMy(leftTime);
        }
    }

    /// <summary>
    /// The first free worker, or null when every worker is busy.
    /// </summary>
    public CWorker GetAvailableWorker()
    {
        for (int i = 0; i < m_Workers.Count; i++)
        {
            if (m_Workers[i].IsFree())
            {
                return m_Workers[i];
            }
        }
        return null;
    }

    public void Release()
    {
        m_Workers.Clear();
        g_AStar = null;
    }
}
