/// <summary>
/// Watch kind of a UI component's CCallBackOrder; anything but None watches the cached value
/// "table,property" named in OrderAgr.
/// </summary>
public enum CallBackOrder
{
    None = 0,
    ValueChange = 1,
}
