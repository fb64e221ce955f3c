/*
 * Holds a bool and notifies subscribers whenever an assignment to m_Value actually changes it,
 * passing the old and new value. Subscribers attach through AddCB or AddLateCB and detach through
 * the matching Remove method. On each change the normal group runs before the late group. Release
 * drops all subscribers and resets the value to false without notifying anyone.
 */
using System.Collections.Generic;

public class BoolDelegate
{
    private bool _Value;
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();
    public delegate void CallBack(bool oldValue, bool newValue);

    public BoolDelegate(bool value = false)
    {
        _Value = value;
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;

    public bool m_Value
    {
        get
        {
            return _Value;
        }
        set
        {
            // Assigning the current value does nothing, so setting true twice in a row notifies
            // only once.
            if (_Value != value)
            {
                bool oldValue = _Value;
                // The field is updated before any callback runs, so a handler that reads m_Value
                // sees the new value.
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

    void CallCB(bool oldValue, bool newValue)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(oldValue, newValue);
        }
    }

    void CallLateCB(bool oldValue, bool newValue)
    {
        for (int i = 0; i < m_LateCBList.Count; i++)
        {
            CallBack cb = m_LateCBList[i];
            cb(oldValue, newValue);
        }
    }
    
    /// <summary>
    /// Event semantics apply: adding the same delegate twice makes it run twice per change, and
    /// each RemoveCB call takes off one copy.
    /// </summary>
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

    public void Release()
    {
        RemoveAllCB();
        m_CB = null;
        m_LateCB = null;
        _Value = false;
    }
}
