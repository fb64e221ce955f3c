/*
 * Holds an int array reference and notifies subscribers with the old and new arrays when m_Value
 * is assigned a different array; normal subscribers run before late ones. Release detaches all
 * subscribers and sets the array to null.
 */
using System.Collections.Generic;

public class IntListDelegate
{
    public delegate void CallBack(int[] oldValue, int[] newValue);
    private int[] _Value;
    private List<CallBack> m_CBList = new List<CallBack>();
    private List<CallBack> m_LateCBList = new List<CallBack>();

    public IntListDelegate(int[] value)
    {
        // Stores the caller's array itself, so later edits to that array show through m_Value.
        _Value = value;
    }

    public event CallBack m_CB;

    public event CallBack m_LateCB;

    public int[] m_Value
    {
        get
        {
            return _Value;
        }
        set
        {
            // Reference comparison: assigning a new array with the same contents notifies, while
            // changing elements of the held array in place notifies nothing.
            if (_Value != value)
            {
                // oldValue is the previous array object, possibly null, not a copy of its
                // contents.
                int[] oldValue = _Value;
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

    void CallCB(int[] oldValue, int[] newValue)
    {
        for (int i = 0; i < m_CBList.Count; i++)
        {
            CallBack cb = m_CBList[i];
            cb(oldValue, newValue);
        }
    }

    void CallLateCB(int[] oldValue, int[] newValue)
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
    /// After this m_Value is null, so handlers added later receive null as oldValue on the next
    /// assignment.
    /// </summary>
    public void Release()
    {
        RemoveAllCB();
        m_CB = null;
        m_LateCB = null;
        _Value = null;
    }
}
