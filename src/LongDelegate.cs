/*
 * Holds a long and notifies subscribers with old and new values whenever an assignment to m_Value
 * changes it, normal subscribers first and late ones after. In Normal mode negative assignments
 * are clamped to 0. Release detaches everything and zeroes the value without notifying.
 */
using System.Collections.Generic;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class LongDelegate
{
    public delegate void CallBack(long oldValue, long newValue);
    private long _Value;
    private IntDelegateType _Type;
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();

    /// <summary>
    /// The constructor does not clamp, so a negative initial value survives in Normal mode until
    /// the next assignment.
    /// </summary>
    public LongDelegate(long value = 0, IntDelegateType minType = IntDelegateType.Normal)
    {
        _Value = value;
        _Type = minType;
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public long m_Value
    {
        get
        {
            return _Value;
        }
        set
        {
            // For example, with value 10 in Normal mode, assigning -1 becomes 0 and notifies (10,
            // 0); a second -1 then matches the stored 0 and is dropped.
            if (_Type == IntDelegateType.Normal && value < 0)
            {
                value = 0;
            }
            if (_Value != value)
            {
                long oldValue = _Value;
                // Assigned before the callbacks so any handler reading m_Value gets the new value.
                _Value = value;
                CallCB(oldValue, _Value);
                CallLateCB(oldValue, _Value);
                if (m_CB != null)
                {
                    m_CB(oldValue, _Value);
                }
                if (m_LateCB != null)
                {
                    m_LateCB(oldValue, _Value);
                }
            }
        }
    }

    void CallCB(long oldValue, long newValue)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(oldValue, newValue);
        }
    }

    void CallLateCB(long oldValue, long newValue)
    {
        for (int i = 0; i < m_LateCBList.Count; i++)
        {
            CallBack cb = m_LateCBList[i];
            cb(oldValue, newValue);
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

    /// <summary>
    /// Each call detaches one copy of the delegate; removing one that was never added has no
    /// effect.
    /// </summary>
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

    public void Release()
    {
        RemoveAllCB();
        m_CB = null;
        m_LateCB = null;
        _Value = 0;
    }
}
