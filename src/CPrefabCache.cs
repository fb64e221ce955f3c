/*
 * Pools the instances of one prefab file. m_ActiveLst holds objects in use, and m_DestroyLst holds
 * released ones kept inactive for reuse when m_CanCache is true. m_NowCount counts objects
 * registered and not yet destroyed. AddNewObj registers a fresh instance, ReleaseObj and
 * GetReleaseObj move objects between the lists, and DestroyDes and DestroyAll destroy the kept
 * objects or all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPrefabCache
{
    public PrefabStyle m_PrefabStyle;
    public List<GameObject> m_ActiveLst;            //正在使用的对应
    public List<GameObject> m_DestroyLst;           //不用的对象 
    public bool m_CanCache = false;                 //可cache， 看是否是prefab cache
    public int m_NowCount;							//现在用了多少
    public string m_Filename;  		
    public CPrefabCache(PrefabStyle prefabstyle, bool cancache, string filename)
    {
        m_NowCount = 0;
        m_PrefabStyle = prefabstyle;
        m_CanCache = cancache;
        m_Filename = filename;
        m_ActiveLst = new List<GameObject>();
        m_DestroyLst = new List<GameObject>();
    }
    /// <summary>
    /// AddNewObj
    /// 新对象
    /// </summary>
    /// <param name="obj"></param>
    public void AddNewObj(GameObject obj)
    {
        m_ActiveLst.Add(obj);
        m_NowCount++;
    }

    /// <summary>
    /// ReleaseObj
    /// 释放对象,如果有cache则保存，没有截断处理
    /// </summary>
    /// <param name="obj"></param>
    public void ReleaseObj(GameObject obj)
    {
        //先从激活移除
        int ret = m_ActiveLst.IndexOf(obj);
        // An object not found is logged but is still cached or destroyed below.
        if (ret >= 0)
        {
            m_ActiveLst.RemoveAt(ret);
        }
        else
        {
            Utility.Log("Error in CPrefabCache.DestroyObj:obj not in ActiveLst!!!");
        }
        //再看是否加入待用队列
        if (m_CanCache)
        {
            // Deactivated and kept; m_NowCount is unchanged because the object still exists.
            obj.SetActive(false);
            m_DestroyLst.Add(obj);
        }
        else
        {
            GameObject.Destroy(obj);
            m_NowCount--;
        }
    }
    /// <summary>
    /// GetReleaseObj 
    /// 取释放对象
    /// </summary>
    /// <returns></returns>
    public GameObject GetReleaseObj()
    {
        // Reuse is first in, first out: the oldest released object is reactivated and returned.
        // Null means caching is off or nothing is kept.
        if (!m_CanCache) return null;
        GameObject ret = null;
        if (m_DestroyLst.Count > 0)
        {
            ret = m_DestroyLst[0];
            m_DestroyLst.RemoveAt(0);
            ret.SetActive(true);
            m_ActiveLst.Add(ret);
        }
        return ret;
    }
    /// <summary>
    /// DestroyAll
    /// 把所有的都删除 场景切换时处理，切换场景时候处理。
    /// </summary>
    public void DestroyAll()
    {
        GameObject tp;
        for (int i = 0; i < m_ActiveLst.Count; i++)
        {
            tp = m_ActiveLst[i];
            GameObject.Destroy(tp);
        }
        m_ActiveLst.Clear();
        for (int i = 0; i < m_DestroyLst.Count; i++)
        {
            tp = m_DestroyLst[i];
            GameObject.Destroy(tp);
        }
        m_DestroyLst.Clear();
        // Both lists are now empty, so no object remains counted.
        m_NowCount = 0;
    }
    /// <summary>
    /// DestroyDes 
    /// 定时源删除些不用到，只删除不用的。 其他函数自调
    /// </summary>
    public void DestroyDes()
    {
        GameObject tp;
        for (int i = 0; i < m_DestroyLst.Count; i++)
        {
            tp = m_DestroyLst[i];
            GameObject.Destroy(tp);
            // Each destroyed cached object lowers the count, while objects in use are left alone.
            m_NowCount--;
        }
        m_DestroyLst.Clear();
    }
}
