/*
 * Wraps a dictionary and notifies subscribers with the affected key after each Add or Del made
 * through it. Normal subscribers run before late ones on every call. Release drops all subscribers
 * and the dictionary itself.
 */
using System.Collections.Generic;

public class DictDelegate<TKEY, TVAL>
{
    public delegate void CallBack(TKEY changekey);
    private Dictionary<TKEY, TVAL> _Value = new Dictionary<TKEY, TVAL>();
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();

    public DictDelegate()
    {
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;
    
    public void Add(TKEY key, TVAL val)
    {
        // Dictionary.Add throws on a duplicate or null key before any callback runs, so a failed
        // add notifies nobody.
        _Value.Add(key, val);
        CallCB(key);
        CallLateCB(key);
        if (m_CB != null)
        {
            m_CB(key);
        }
        if (m_LateCB != null)
        {
            m_LateCB(key);
        }
    }

    public void Del(TKEY key)
    {
        // The result of Remove is ignored, so deleting a key that is absent still notifies every
        // subscriber with that key.
        _Value.Remove(key);
        CallCB(key);
        CallLateCB(key);
        if (m_CB != null)
        {
            m_CB(key);
        }
        if (m_LateCB != null)
        {
            m_LateCB(key);
        }
    }

    /// <summary>
    /// Returns the live dictionary; changes made directly through it bypass every callback.
    /// </summary>
    public Dictionary<TKEY, TVAL> m_Value
    {
        get
        {
            return _Value;
        }
    }

    void CallCB(TKEY key)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(key);
        }
    }

    void CallLateCB(TKEY key)
    {
        for (int i = 0; i < m_LateCBList.Count; i++)
        {
            CallBack cb = m_LateCBList[i];
            cb(key);
        }
    }

    public void AddCB(CallBack cb)
    {
        m_CB += cb;
    }
    public void AddLateCB(CallBack cb)
    {
        m_LateCB += cb;
    }

    public void RemoveCB(CallBack cb)
    {
        m_CB -= cb;
    }

    public void RemoveLateCB(CallBack cb)
    {
        m_LateCB -= cb;
    }

    void RemoveAllCB()
    {
        for (int i = 0; i < m_CBList.Count; i--, i++)
        {
            CallBack cb = m_CBList[i];
            RemoveCB(cb);
        }
        for (int i = 0; i < m_LateCBList.Count; i--, i++)
        {
            CallBack cb = m_LateCBList[i];
            RemoveLateCB(cb);
        }
    }

    /// <summary>
    /// After this, m_Value returns null and Add or Del throw NullReferenceException, so the object
    /// cannot be reused.
    /// </summary>
    public void Release()
    {
        RemoveAllCB();
        m_CB = null;
        m_LateCB = null;
        _Value = null;
    }
}
