/*
 * Holds one public callback slot that receives old and new values as object.
 */
using UnityEngine;

public class CCBForGameObj
{
    public delegate void CallBackFunGB(object oldValue, object newValue);
    public CallBackFunGB m_CallBack;

    public CCBForGameObj()
    {
    }

};
