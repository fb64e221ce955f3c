/*
 * Holds a string and notifies subscribers with the old and new text when an assignment to m_Value
 * changes it, running normal subscribers before late ones. Release detaches all subscribers and
 * sets the value to the empty string without notifying.
 */
using System.Collections.Generic;

public class StringDelegate
{
    public delegate void CallBack(string oldValue, string newValue);
    private string _Value;
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();

    /// <summary>
    /// A null argument is stored as null; only the default gives an empty string.
    /// </summary>
    public StringDelegate(string value = "")
    {
        _Value = value;
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;

    public string m_Value
    {
        get
        {
            return _Value;
        }
        set
        {
            // String != compares contents, so assigning an equal string from another source
            // notifies nothing, while null and the empty string count as different.
            if (_Value != value)
            {
                string oldValue = _Value;
                // Stored before notifying so handlers reading m_Value see the new text.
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

    void CallCB(string oldValue, string newValue)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(oldValue, newValue);
        }
    }

    void CallLateCB(string oldValue, string newValue)
    {
        for (int i = 0; i < m_LateCBList.Count; i++)
        {
            CallBack cb = m_LateCBList[i];
            cb(oldValue, newValue);
        }
    }
    
    /// <summary>
    /// Adding the same delegate twice makes it run twice per change.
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
        _Value = string.Empty;
    }
}
