/// <summary>
/// Data steps of a UI component (CUIOrder.OrderName), run by CDataCoroutinue. End separates step
/// groups.
/// </summary>
public enum UIDataOrder
{
    End = 0,
    SetIdValue = 1,
    SetServiceId = 2,
    SetId = 3,
    GetValueByJson = 4,
    GetValueByService = 5,
    GetValueByCache = 6,
    GetIndexValueByJsonList = 7,
    GetKeyValueFromJsonList = 8,
    GetIndexValueByCacheList = 9,
    GetKeyValueFromCacheList = 10,
    GetListByResult = 11,
    SetResult = 12,
    GetItemPropertyByJson = 13,
}
