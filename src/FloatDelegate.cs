/*
 * Holds a float and notifies subscribers with the old and new value each time an assignment to
 * m_Value changes it, running normal subscribers before late ones. Release detaches all
 * subscribers and sets the value back to 0 without notifying.
 */
using System.Collections.Generic;

public class FloatDelegate
{
    public delegate void CallBack(float oldValue, float newValue);
    private float _Value;
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();

    public FloatDelegate(float value=0.0f)
    {
        _Value = value;
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;

    public float m_Value
    {
        get
        {
            return _Value;
        }
        set
        {
            // Exact comparison: going from 1.0f to 1.000001f notifies, -0.0f after 0.0f does not,
            // and NaN never equals itself, so assigning NaN over NaN notifies each time.
            if (_Value != value)
            {
                float oldValue = _Value;
                // Stored first so handlers reading m_Value see the new value rather than oldValue.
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

    void CallCB(float oldValue, float newValue)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(oldValue, newValue);
        }
    }

    void CallLateCB(float oldValue, float newValue)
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
    /// Removing a delegate that was never added leaves the subscribers unchanged.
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
        _Value = 0.0f;
    }
}
