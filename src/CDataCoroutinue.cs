/*
 * Resolves one value by running a list of orders, then passes the result to a callback. InitOrder
 * fills the shared static s_AllOrder table, which maps each UIDataOrder to a static wrapper. Start
 * looks up each CUIOrder's OrderName in that table and hands its OrderAgr text to the matching
 * instance helper. The helpers share m_ID, m_Index, m_ServiceData and m_Rs, so orders run in list
 * order: an order that sets m_ID must come before one that reads it, and a later order that writes
 * m_Rs replaces an earlier result. InitOrder must run before any Start, and only once, because
 * Dictionary.Add throws on a key that is already present.
 */
using System.Collections.Generic;

public class CDataCoroutinue
{
    public delegate void DataCallBack(object result);

    /// <summary>
    /// Every order handler has this shape: the instance to act on and the raw OrderAgr text, which
    /// most handlers split on commas.
    /// </summary>
    private delegate void OnDataOrderFun(CDataCoroutinue obj, string paramStr);

    private static Dictionary<UIDataOrder, OnDataOrderFun> s_AllOrder = new Dictionary<UIDataOrder, OnDataOrderFun>();

    /// <summary>
    /// The dictionary passed to Start. The service-based orders read it, and it is cleared after
    /// the callback.
    /// </summary>
    private Dictionary<string, object> m_ServiceData;

    private DataCallBack m_CB;

    /// <summary>
    /// Result slot written by the value orders. If it is null at the end, the callback gets the
    /// text "null" instead.
    /// </summary>
    private object m_Rs;

    /// <summary>
    /// Key read by the id-based orders. It is set from Start's id argument and may then be changed
    /// by the SetIdValue, SetServiceId or SetId orders.
    /// </summary>
    private string m_ID;

    /// <summary>
    /// Row position used by the index-based list orders, taken from Start's index argument.
    /// </summary>
    private int m_Index;

    public void Start(Dictionary<string, object> result, CUIOrder[] orders, DataCallBack cb, int index = 0, string id = "")
    {
        this.m_ID = id;
        this.m_CB = cb;
        this.m_ServiceData = result;
        this.m_Index = index;
        foreach (CUIOrder sOrder in orders)
        {
            // The indexer throws KeyNotFoundException for any order name that InitOrder did not
            // register.
            OnDataOrderFun func = s_AllOrder[sOrder.OrderName];
            func(this, sOrder.OrderAgr);
        }

        // The callback therefore never gets a null argument; a missing result arrives as the
        // string "null".
        if(m_Rs == null)
        {
            this.m_CB("null");
        }
        else
        {
            this.m_CB(this.m_Rs);
        }
        this.OnDestroy();
    }

    /// <summary>
    /// Clears the result, callback and service data so the instance holds no references after the
    /// callback. m_ID and m_Index stay, but Start sets them again on the next run.
    /// </summary>
    private void OnDestroy()
    {
        this.m_Rs = null;
        this.m_CB = null;
        this.m_ServiceData = null;
    }

    private void _LoadJson(string jsonName, string path = "")
    {
        // Uses an empty path by default and passes true as the third argument; each json order
        // calls this before it reads from the table.
        CDataManager.Instance().LoadJson(jsonName, path, true);
    }

    #region 更新m_ID

    private static void SetIdValue(CDataCoroutinue obj, string paramStr)
    {
        obj._SetIdValue(paramStr);
    }

    private void _SetIdValue(string paramStr)
    {
        this.m_ID = paramStr;
    }

    #endregion

    #region 设置m_ID值

    private static void SetServiceId(CDataCoroutinue obj, string paramStr)
    {
        obj._SetServiceId(paramStr);
    }

    private void _SetServiceId(string paramStr)
    {
        object value ;
        // A missing key or a null value leaves m_ID as it was.
        if (m_ServiceData.TryGetValue(paramStr, out value) && value != null)
        {
            this.m_ID = value.ToString();
        }
    }

    private static void SetId(CDataCoroutinue obj, string paramStr)
    {
        obj._SetId(paramStr);
    }

    /// <summary>
    /// Walks nested tables from a comma list: "t,a,b" takes table t from CDataManager, then t["a"],
    /// and sets m_ID to t["a"]["b"] as text. With only a table name the loop never runs and m_ID is
    /// unchanged. A missing or null key stops the walk with m_ID unchanged, and each middle value
    /// must be a Dictionary&lt;string, object&gt; or the cast throws.
    /// </summary>
    private void _SetId(string paramStr)
    {
        string[] paramStrArr = paramStr.Split(',');
        string key = paramStrArr[0];
        string k;
        Dictionary<string, object> temp = CDataManager.Instance().GetTable(key);
        if (temp != null)
        {
            for (int i = 1; i < paramStrArr.Length; i++)
            {
                k = paramStrArr[i];
                if (temp.ContainsKey(k) && temp[k] != null)
                {
                    if (i == paramStrArr.Length - 1)
                    {
                        m_ID = temp[k].ToString();
                    }
                    else
                    {
                        temp = (Dictionary<string, object>)temp[k];
                    }
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            // A missing table only logs, and m_ID keeps its value.
            Utility.Log("-----------------------------  本地数据库   " + key + "    不存在");
        }
    }

    #endregion

    #region Json赋值

    private static void GetValueByJson(CDataCoroutinue obj, string paramStr)
    {
        obj._GetValueByJson(paramStr);
    }

    private void _GetValueByJson(string paramStr)
    {
        // Needs "jsonName,id"; with fewer than two parts, reading the second index throws
        // IndexOutOfRangeException. The load runs first so that GetData reads the loaded table.
        string[] paramStrArr = paramStr.Split(',');
        string jsonName = paramStrArr[0];
        string id = paramStrArr[1];
        this._LoadJson(jsonName);
        m_Rs = CDataManager.Instance().GetData(jsonName, id);
    }

    #endregion

    #region 服务器赋值

    private static void GetValueByService(CDataCoroutinue obj, string paramStr)
    {
        obj._GetValueByService(paramStr);
    }

    private void _GetValueByService(string paramStr)
    {
        object value;
        if (m_ServiceData.TryGetValue(paramStr, out value) && value != null)
        {
            // Stores the value's text form, not the object itself. A missing key or a null value
            // leaves m_Rs unchanged.
            m_Rs = value.ToString();
        }
    }

    #endregion

    #region 数据缓存赋值

    private static void GetValueByCache(CDataCoroutinue obj, string paramStr)
    {
        obj._GetValueByCache(paramStr);
    }

    /// <summary>
    /// Same nested walk as _SetId, but the last value goes into m_Rs as the raw object, so it may
    /// be a dictionary or a number rather than text. A miss leaves any earlier result in place.
    /// </summary>
    private void _GetValueByCache(string paramStr)
    {
        string[] paramStrArr = paramStr.Split(',');
        string key = paramStrArr[0];
        string k;
        Dictionary<string, object> temp = CDataManager.Instance().GetTable(key);
        if (temp != null)
        {
            for (int i = 1; i < paramStrArr.Length; i++)
            {
                k = paramStrArr[i];
                if (temp.ContainsKey(k) && temp[k] != null)
                {
                    if (i == paramStrArr.Length - 1)
                    {
                        m_Rs = temp[k];
                    }
                    else
                    {
                        temp = (Dictionary<string, object>)temp[k];
                    }
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            Utility.Log("-----------------------------  本地数据库   " + key + "    不存在");
        }
    }

    #endregion

    #region json 表数据链表(List)

    private static void GetIndexValueByJsonList(CDataCoroutinue obj, string paramStr)
    {
        obj._GetIndexValueByJsonList(paramStr);
    }

    private void _GetIndexValueByJsonList(string paramStr)
    {
        string[] paramStrArr = paramStr.Split(',');
        string jsonName = paramStrArr[0];
        string key = paramStrArr[1];
        // Takes "jsonName,key,field" and reads the row at the m_Index given to Start.
        string k = paramStrArr[2];
        _LoadJson(jsonName);
        this.m_Rs = CDataManager.Instance().GetListIndexData(jsonName, key, this.m_Index, k);
    }

    private static void GetKeyValueFromJsonList(CDataCoroutinue obj, string paramStr)
    {
        obj._GetKeyValueFromJsonList(paramStr);
    }

    private void _GetKeyValueFromJsonList(string paramStr)
    {
        string[] paramStrArr = paramStr.Split(',');
        string jsonName = paramStrArr[0];
        string key = paramStrArr[1];
        string recordKey = paramStrArr[2];
        string k = paramStrArr[3];
        // With an empty id the result is cleared and the table is not loaded.
        if (this.m_ID.Equals(string.Empty))
        {
            this.m_Rs = null;
            return;
        }
        this._LoadJson(jsonName);
        this.m_Rs = CDataManager.Instance().GetListKeyData(jsonName, key, recordKey, this.m_ID, k);
    }

    #endregion

    #region 数据表缓存链表(List)复制

    private static void GetIndexValueByCacheList(CDataCoroutinue obj, string paramStr)
    {
        obj._GetIndexValueByCacheList(paramStr);
    }

    private void _GetIndexValueByCacheList(string paramStr)
    {
        // Unlike the json list orders, this one makes no _LoadJson call before reading.
        string[] paramStrArr = paramStr.Split(',');
        string key = paramStrArr[0];
        string listID = paramStrArr[1];
        string k = paramStrArr[2];

        this.m_Rs = CDataManager.Instance().GetListIndexData(key, listID, this.m_Index, k);
    }

    private static void GetKeyValueFromCacheList(CDataCoroutinue obj, string paramStr)
    {
        obj._GetKeyValueFromCacheList(paramStr);
    }

    private void _GetKeyValueFromCacheList(string paramStr)
    {
        string[] paramStrArr = paramStr.Split(',');
        string key = paramStrArr[0];
        string id = paramStrArr[1];
        string recordKey = paramStrArr[2];
        string k = paramStrArr[3];
        // No empty-id check is made here, so m_ID is passed as it stands, empty or not.
        m_Rs = CDataManager.Instance().GetListKeyData(key, id, recordKey, m_ID, k);
    }

    #endregion

    #region 按名称获取服务器返回的链表数组

    private static void GetListByResult(CDataCoroutinue obj, string paramStr)
    {
        obj._GetListByResult(paramStr);
    }

    private void _GetListByResult(string paramStr)
    {
        // The first comma part is never read. For example, "x,items,name" with m_Index 2 gives
        // m_ServiceData["items"][2]["name"] as text. The stored value must be an object[] of
        // Dictionary<string, object>, and m_Index must fall inside that array.
        string[] paramStrArr = paramStr.Split(',');
        string key = paramStrArr[1];
        string k = paramStrArr[2];
        
        object value;
        if (m_ServiceData.TryGetValue(key, out value))
        {
            object[] dataArray = (object[])value;
            Dictionary<string, object> dataDic = (Dictionary<string, object>)dataArray[m_Index];
            object v;
            if (dataDic.TryGetValue(k, out v))
            {
                // If k is absent, m_Rs stays as it was; only a missing list clears it.
                m_Rs = dataDic[k].ToString();
            }
        }
        else
        {
            m_Rs = null;
        }
    }

    #endregion

    #region 设置返回值

    private static void SetResult(CDataCoroutinue obj, string paramStr)
    {
        obj._SetResult(paramStr);
    }

    private void _SetResult(string paramStr)
    {
        // The order's text becomes the result unchanged.
        this.m_Rs = paramStr;
    }

    #endregion

    #region 从道具表获取Id指定的道具属性

    private static void GetItemPropertyByJson(CDataCoroutinue obj, string paramStr)
    {
        obj._GetItemPropertyByJson(paramStr);
    }

    private void _GetItemPropertyByJson(string paramStr)
    {
        // Passes m_ID with the order text, so an order that sets m_ID must run before this one.
        this.m_Rs = CDataManager.Instance().GetItemProperty(this.m_ID, paramStr);
    }

    #endregion

    #region 初始化有序数组

    /// <summary>
    /// Registers each handler under its UIDataOrder value; every order name used in Start must be
    /// registered here.
    /// </summary>
    public static void InitOrder()
    {
        #region 相应方法绑定

        #region 数据赋值相关

        s_AllOrder.Add(UIDataOrder.SetIdValue, SetIdValue);
        s_AllOrder.Add(UIDataOrder.SetServiceId, SetServiceId);
        s_AllOrder.Add(UIDataOrder.SetId, SetId);
        s_AllOrder.Add(UIDataOrder.GetValueByJson, GetValueByJson);
        s_AllOrder.Add(UIDataOrder.GetValueByService, GetValueByService);
        s_AllOrder.Add(UIDataOrder.GetValueByCache, GetValueByCache);
        s_AllOrder.Add(UIDataOrder.GetIndexValueByJsonList, GetIndexValueByJsonList);
        s_AllOrder.Add(UIDataOrder.GetKeyValueFromJsonList, GetKeyValueFromJsonList);
        s_AllOrder.Add(UIDataOrder.GetIndexValueByCacheList, GetIndexValueByCacheList);
        s_AllOrder.Add(UIDataOrder.GetKeyValueFromCacheList, GetKeyValueFromCacheList);
        s_AllOrder.Add(UIDataOrder.GetListByResult, GetListByResult);
        s_AllOrder.Add(UIDataOrder.SetResult, SetResult);

        #endregion

        #region 数据层查询相关

        s_AllOrder.Add(UIDataOrder.GetItemPropertyByJson, GetItemPropertyByJson);

        #endregion

        #endregion
    }

    #endregion
}
