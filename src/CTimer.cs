/*
 * Runs per-type timed callbacks from Unity's FixedUpdate: each entry, keyed by an int type, has a
 * total time, an interval, an update callback and a completion callback, and each tick subtracts
 * the real time elapsed since the previous tick. New entries are staged in separate dictionaries
 * and merged into the active ones at the start of the next tick. Removals are collected in
 * m_removeList and applied after each pass, so callbacks can add or remove entries while a list is
 * being walked. Ticking starts after Reload or the first SetSerTime, which also records server
 * time.
 */
using UnityEngine;
using XLua;
using System;
using System.Collections.Generic;
/// <summary>
/// 数据类用于保存于执行定时回调
/// </summary>
public class TimeFunData
{
    public Action<float, object[]> g_UpdateFun; //更新回调方法
    public Action<object[]> g_CompleteFun;//完成回调
    public float g_TotalTime;   //总执行时间
    public float g_IntervalTime;//每次执行间隔
    public float g_LeftUpdateTime; //剩余执行间隔时间
    /// <summary>
    /// Copy of the dictionary key, used by UpdateData to queue the entry for removal.
    /// </summary>
    public int g_Type;
    public bool g_Loop; //是否循环执行
    public object[] g_Params; //参数列表
    public bool g_finish;

    /// <summary>
    /// Also sets g_finish, which UpdateData treats as a removal mark; g_Type and g_Params are left
    /// as they were.
    /// </summary>
    public void Release() //还原数据初始值
    {
        g_TotalTime = 0f;
        g_IntervalTime = 0f;
        g_LeftUpdateTime = 0f;
        g_Loop = false;
        g_CompleteFun = null;
        g_UpdateFun = null;
        g_finish = true;
    }
}

/// <summary>
/// 定时器提供指定的时间间隔执行的回调
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class CTimer : CObjectBase
{
    public static CTimer g_Instance;

    // Late-update slots named by callers; the numbered ones in use are 1, 3 and 8.
    public enum LateUpdateFuncType { CORRECT_SCROLL_BAR_POSE = 100 }

    /// <summary>
    /// Active entries keyed by type, so each list holds at most one entry per type; the late list
    /// is walked right after this one in the same tick.
    /// </summary>
    private Dictionary<int, TimeFunData> m_UpdateLst;
    private Dictionary<int, TimeFunData> m_LateUpdateLst;

    private float m_LastTickTime;
    private bool m_bInitialized = false;
    private int m_CurServerTime = 0;
    private int m_OldServerTime = 0;
    private float m_SerSyncTime = 0f;   // CTool.GetCurrentTime() at the last SetSerTime
    /// <summary>
    /// Types to drop after a pass; shared by both lists, cleared at the start of each non-empty
    /// pass and also read by the add methods.
    /// </summary>
    private List<int> m_removeList = new List<int>();
    private Dictionary<int, TimeFunData> m_addUpdateList;
    private Dictionary<int, TimeFunData> m_addLateUpdateList;
    


    //创建定时器
    public static T CreateTimer<T>(GameObject parent, string path, string package) where T : CTimer
    {
        return CGObjManager<T>.Create(parent, path, package);
    }

    //释放定时器
    public static void ReleaseTimer<T>(GameObject obj) where T : CTimer
    {
        CGObjManager<T>.Release(obj);
    }

    //构造
    public override void InitAll()
    {
        base.InitAll();

        // Ticking stays off until Reload or SetSerTime turns it on.
        m_bInitialized = false;
        m_CurServerTime = 0;
        m_OldServerTime = 0;
        m_LastTickTime = 0f;
        g_Instance = this;
        m_UpdateLst = new Dictionary<int, TimeFunData>();
        m_LateUpdateLst = new Dictionary<int, TimeFunData>();
        m_addUpdateList = new Dictionary<int, TimeFunData>();
        m_addLateUpdateList = new Dictionary<int, TimeFunData>();
    }

    //重用
    public override void Reload()
    {
        base.Reload();        

        // Starting the clock now keeps the first tick from counting the time before reuse.
        m_LastTickTime = CTool.GetCurrentTime();
        m_bInitialized = true;
    }

    void FixedUpdate()
    {
        if (m_bInitialized)
        {
            // Staged entries are merged before the update, so an entry added mid-interval is
            // charged this whole elapsed time on its first tick.
            float time = CTool.GetCurrentTime() - m_LastTickTime;
            AddList();
            UpdateData(m_UpdateLst, time);
            UpdateData(m_LateUpdateLst, time);
            
            // Taken after the callbacks, so time spent inside them is not counted in the next
            // tick's elapsed time.
            m_LastTickTime = CTool.GetCurrentTime();
        }
    }

    public float GetLeftTime() {
        return CTool.GetCurrentTime() - m_LastTickTime;
    }

    /// <summary>
    /// 映射每个脚本中的update回调方法
    /// </summary>
    private void UpdateData(Dictionary<int, TimeFunData> lst, float time)
    {
        if (lst.Count > 0)
        {
            // Removals are gathered and applied after the walk because a Dictionary must not
            // change while its enumerator is in use.
            var enumerator = lst.GetEnumerator();
            int key;
            TimeFunData data;
            m_removeList.Clear();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, TimeFunData> item = enumerator.Current;
                key = item.Key;
                data = item.Value;
                if (data != null)
                {
                    // A looping entry's total time is decremented but never checked; a one-shot
                    // entry registered with a total of zero or less goes to the else branch and is
                    // dropped on its first tick with no callback.
                    if (data.g_Loop || data.g_TotalTime > 0f)
                    {
                        data.g_TotalTime = data.g_TotalTime - time;
                        // A one-shot entry that runs out is queued for removal, calls complete once
                        // (which may add the same type afresh), then is released.
                        if (!data.g_Loop && data.g_TotalTime <= 0f)
                        {
                            // Queuing the type before calling complete makes an AddUpdateFun for
                            // this type from inside the callback stage a new entry instead of
                            // reusing this one, which Release then clears.
                            m_removeList.Add(data.g_Type);
                            if (data.g_CompleteFun != null)
                            {
                                data.g_CompleteFun(data.g_Params);
                            }
                            data.Release();
                            data = null;
                        }
                        else
                        {
                            data.g_LeftUpdateTime = data.g_LeftUpdateTime - time;
                            // At most one update call per tick: with interval 0.5 and 0.03 left,
                            // an elapsed 0.05 gives -0.02, one call and 0.48 left, so the
                            // overshoot carries into the next interval.
                            if (data.g_LeftUpdateTime <= 0.0001f)
                            {
                                if (data.g_UpdateFun != null)
                                {
                                    data.g_UpdateFun(data.g_IntervalTime, data.g_Params);
                                }
                                data.g_LeftUpdateTime = data.g_IntervalTime + data.g_LeftUpdateTime;
                            }
                        }
                    }
                    else
                    {
                        m_removeList.Add(data.g_Type);
                        data.Release();
                        data = null;
                    }
                }

                // Catches an entry released by a callback during this pass, such as an update
                // callback that removes its own type.
                if(data != null && data.g_finish) {
                    m_removeList.Add(data.g_Type);
                }
            }
            for (int i = 0; i < m_removeList.Count; i++)
            {
                lst.Remove(m_removeList[i]);
            }
        }
    }

    /// <summary>
    /// 添加类型对象的更新方法，先添加到缓存数组，稍后调用
    /// </summary>
    public void AddUpdateFun(int type, float totalTime, float intervalTime, Action<float, object[]> updateFun, Action<object[]> completeFun, bool loop = false, params object[] objects)
    {
        TimeFunData data;
        // An active entry not pending removal is reset in place and takes the new settings at
        // once; otherwise a new entry is staged, replacing any staged one of the same type, and
        // joins at the next tick.
        if (m_UpdateLst.ContainsKey(type) && !m_removeList.Contains(type))
        {
            data = m_UpdateLst[type];
        }
        else
        {
            data = new TimeFunData();
            AddUpdateElement(m_addUpdateList, type, data);
        }
        data.g_Type = type;
        data.g_TotalTime = totalTime;
        data.g_IntervalTime = intervalTime;
        data.g_LeftUpdateTime = intervalTime;
        data.g_CompleteFun = completeFun;
        data.g_UpdateFun = updateFun;
        data.g_Params = objects;
        data.g_Loop = loop;
        data.g_finish = false;
    }

    public void AddLateUpdateFun(int type, float totalTime, float intervalTime, Action<float, object[]> updateFun, Action<object[]> completeFun, bool loop = false, params object[] objects)
    {
        TimeFunData data;
        if (m_LateUpdateLst.ContainsKey(type) && !m_removeList.Contains(type))
        {
            data = m_LateUpdateLst[type];
        }
        else
        {
            data = new TimeFunData();
            AddUpdateElement(m_addLateUpdateList, type, data);
        }
        data.g_Type = type;
        data.g_TotalTime = totalTime;
        data.g_IntervalTime = intervalTime;
        data.g_LeftUpdateTime = intervalTime;
        data.g_CompleteFun = completeFun;
        data.g_UpdateFun = updateFun;
        data.g_Params = objects;
        data.g_Loop = loop;
        data.g_finish = false;
    }

    /// <summary>
    /// 移除更新方法缓存
    /// </summary>
    public void RemoveUpdateFun(int type)
    {
        TimeFunData data;
        // A staged entry is dropped before it joins on the next tick.
        m_addUpdateList.Remove(type);
        if (m_UpdateLst.TryGetValue(type, out data))
        {
            data.Release();
            data = null;
            // The released entry stays until the next tick drops it; listing the type here makes
            // an AddUpdateFun before then stage a fresh entry rather than revive this one.
            m_removeList.Add(type);
        }
    }

    public void RemoveLateUpdateFun(int type)
    {
        TimeFunData data;
        m_addLateUpdateList.Remove(type);
        if (m_LateUpdateLst.TryGetValue(type, out data))
        {
            data.Release();
            data = null;
            m_removeList.Add(type);
        }
    }

    public override void DeleteAll()
    {
        ReleaseLst(m_UpdateLst);
        ReleaseLst(m_LateUpdateLst);
        ReleaseLst(m_addUpdateList);
        ReleaseLst(m_addLateUpdateList);

        base.DeleteAll();
    }

    /// <summary>
    /// 缓存添加类型和更新方法
    /// </summary>
    private void AddUpdateElement(Dictionary<int, TimeFunData> list, int key, TimeFunData data)
    {
        if (!list.ContainsKey(key))
        {
            list.Add(key, data);
        }
        else
        {
            list[key] = data;
        }
    }

    /// <summary>
    /// 转移缓存数据
    /// </summary>
    private void AddList(Dictionary<int, TimeFunData> savelst, Dictionary<int, TimeFunData> lst)
    {
        // A staged entry replaces any active entry of the same type.
        var enumerator = savelst.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, TimeFunData> item = enumerator.Current;
            if (!lst.ContainsKey(item.Key))
            {
                lst.Add(item.Key, item.Value);
            }
            else
            {
                lst[item.Key] = item.Value;
            }
        }
    }

    /// <summary>
    /// 转移缓存
    /// </summary>
    private void AddList()
    {
        AddList(m_addUpdateList, m_UpdateLst);
        AddList(m_addLateUpdateList, m_LateUpdateLst);
        m_addUpdateList.Clear();
        m_addLateUpdateList.Clear();
    }

    private void ReleaseLst(Dictionary<int, TimeFunData> lst)
    {
        var enumerator = lst.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, TimeFunData> item = enumerator.Current;
            item.Value.Release();
        }
        lst.Clear();
    }


    #region 从服务器同步时间
    public void SetSerTime(int serTime) {
        // While no positive time is stored, each call takes the else branch and turns ticking on;
        // later calls keep the previous value for GetSerLeftTime. Both restart the tick clock.
        if (m_CurServerTime > 0)
        {
            m_OldServerTime = m_CurServerTime;
            m_CurServerTime = serTime;
            m_LastTickTime = CTool.GetCurrentTime();
        }
        else {
            m_bInitialized = true;
            m_CurServerTime = serTime;
            m_LastTickTime = CTool.GetCurrentTime();
        }
        m_SerSyncTime = m_LastTickTime;
    }

    /// <summary>
    /// Gap between the last two synced values: syncs of 1000 then 1005 give 5, and after one sync
    /// it is the synced value itself.
    /// </summary>
    public float GetSerLeftTime()
    {
        return m_CurServerTime - m_OldServerTime;
    }

    public float GetCurSerTime()
    {
        // The last synced time plus the time since that sync.
        return m_CurServerTime + (CTool.GetCurrentTime() - m_SerSyncTime);
    }

    #endregion

    /// <summary>
    /// Releases active entries only; staged entries still join on the next tick.
    /// </summary>
    public void RemoveAllListen() {
        ReleaseLst(m_UpdateLst);
        ReleaseLst(m_LateUpdateLst);
    }
}
