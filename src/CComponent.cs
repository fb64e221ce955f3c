/*
 * Serializable pairs of an order enum value and a string argument, set in the Unity inspector.
 */
using System;

[Serializable]
public class CUIOrder
{
    public UIDataOrder OrderName;
    public string OrderAgr;
}

[Serializable]
public class CCallBackOrder
{
    public CallBackOrder OrderName;
    public string OrderAgr;
}
