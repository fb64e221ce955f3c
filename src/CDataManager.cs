using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// Data behind the table-driven UI. Tables are JSON files read from
/// &lt;persistent&gt;/Assets/Data/[path/]name (".json" added when the bare name is not found) and
/// cache tables set at run time; both are looked up by name, objects as Dictionary&lt;string,object&gt;
/// and arrays as object[]. Service data is kept per dialog tab under "dlgId_tab" and handed to the
/// callback that dialog tab registered.
/// </summary>
public class CDataManager
{
    public delegate void ServiceDataCB(string tableKey, Dictionary<string, object> result);

    /// <summary>
    /// Item table read by GetItemProperty: rows keyed by item id.
    /// </summary>
    public const string ITEM_TABLE = "j_Item";

    private static CDataManager m_Instance;

    private Dictionary<string, Dictionary<string, object>> m_Tables = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, Dictionary<string, object>> m_ServiceData = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, ServiceDataCB> m_ServiceCB = new Dictionary<string, ServiceDataCB>();
    private Dictionary<string, List<CCBForGameObj.CallBackFunGB>> m_ValueCB = new Dictionary<string, List<CCBForGameObj.CallBackFunGB>>();

    public static CDataManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CDataManager();
        }
        return m_Instance;
    }

    #region 本地数据表

    /// <summary>
    /// Reads a JSON table; with cache set it is kept under its name, and later calls return the kept
    /// table. A missing file or a root that is not an object gives null.
    /// </summary>
    public Dictionary<string, object> LoadJson(string name, string path, bool cache)
    {
        Dictionary<string, object> table;
        if (cache && m_Tables.TryGetValue(name, out table))
        {
            return table;
        }
        string dir = CPackage.GetFileRoot() + "/Assets/Data/";
        if (!string.IsNullOrEmpty(path))
        {
            dir = dir + path + "/";
        }
        string file = dir + name;
        if (!File.Exists(file))
        {
            file = file + ".json";
        }
        if (!File.Exists(file))
        {
            Utility.Log("CDataManager.LoadJson: no file " + dir + name);
            return null;
        }
        table = ToObject(JsonMapper.ToObject(File.ReadAllText(file))) as Dictionary<string, object>;
        if (table == null)
        {
            Utility.LogError("CDataManager.LoadJson: " + file + " is not a JSON object");
            return null;
        }
        if (cache)
        {
            m_Tables[name] = table;
        }
        return table;
    }

    private static object ToObject(JsonData data)
    {
        if (data == null)
        {
            return null;
        }
        if (data.IsObject)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (string key in data.Keys)
            {
                dict[key] = ToObject(data[key]);
            }
            return dict;
        }
        if (data.IsArray)
        {
            object[] arr = new object[data.Count];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = ToObject(data[i]);
            }
            return arr;
        }
        if (data.IsString)
        {
            return (string)data;
        }
        if (data.IsInt)
        {
            return (int)data;
        }
        if (data.IsLong)
        {
            return (long)data;
        }
        if (data.IsDouble)
        {
            return (double)data;
        }
        if (data.IsBoolean)
        {
            return (bool)data;
        }
        return data.ToString();
    }

    /// <summary>
    /// A loaded JSON table or a cache table; null when there is none.
    /// </summary>
    public Dictionary<string, object> GetTable(string key)
    {
        Dictionary<string, object> table;
        m_Tables.TryGetValue(key, out table);
        return table;
    }

    /// <summary>
    /// Row (or value) id of a table.
    /// </summary>
    public object GetData(string jsonName, string id)
    {
        Dictionary<string, object> table = GetTable(jsonName);
        object value;
        if (table == null || id == null || !table.TryGetValue(id, out value))
        {
            return null;
        }
        return value;
    }

    private object[] GetList(string table, string listKey)
    {
        return GetData(table, listKey) as object[];
    }

    private static object GetField(object row, string field)
    {
        Dictionary<string, object> dict = row as Dictionary<string, object>;
        object value;
        if (dict == null || !dict.TryGetValue(field, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// table[listKey][index][field].
    /// </summary>
    public object GetListIndexData(string table, string listKey, int index, string field)
    {
        object[] list = GetList(table, listKey);
        if (list == null || index < 0 || index >= list.Length)
        {
            return null;
        }
        return GetField(list[index], field);
    }

    /// <summary>
    /// field of the first row in table[listKey] whose recordKey value reads as idValue.
    /// </summary>
    public object GetListKeyData(string table, string listKey, string recordKey, string idValue, string field)
    {
        object[] list = GetList(table, listKey);
        if (list == null)
        {
            return null;
        }
        foreach (object row in list)
        {
            object key = GetField(row, recordKey);
            if (key != null && key.ToString() == idValue)
            {
                return GetField(row, field);
            }
        }
        return null;
    }

    /// <summary>
    /// property of item itemId in the item table.
    /// </summary>
    public object GetItemProperty(string itemId, string property)
    {
        LoadJson(ITEM_TABLE, string.Empty, true);
        return GetField(GetData(ITEM_TABLE, itemId), property);
    }

    #endregion

    #region 缓存数据及其监听

    /// <summary>
    /// Sets table[prop] of a cache table (created when missing) and tells the watchers of
    /// "table,prop" when the value changed.
    /// </summary>
    public void SetTableValue(string table, string prop, object value)
    {
        Dictionary<string, object> dict = GetTable(table);
        if (dict == null)
        {
            dict = new Dictionary<string, object>();
            m_Tables[table] = dict;
        }
        object oldValue;
        dict.TryGetValue(prop, out oldValue);
        dict[prop] = value;
        if (Equals(oldValue, value))
        {
            return;
        }
        List<CCBForGameObj.CallBackFunGB> list;
        if (m_ValueCB.TryGetValue(table + "," + prop, out list))
        {
            foreach (CCBForGameObj.CallBackFunGB cb in list.ToArray())
            {
                cb(oldValue, value);
            }
        }
    }

    public void AddCallBack(string table, string prop, CCBForGameObj.CallBackFunGB cb)
    {
        string key = table + "," + prop;
        List<CCBForGameObj.CallBackFunGB> list;
        if (!m_ValueCB.TryGetValue(key, out list))
        {
            list = new List<CCBForGameObj.CallBackFunGB>();
            m_ValueCB[key] = list;
        }
        if (!list.Contains(cb))
        {
            list.Add(cb);
        }
    }

    public void RemoveCallBack(string table, string prop, CCBForGameObj.CallBackFunGB cb)
    {
        List<CCBForGameObj.CallBackFunGB> list;
        if (m_ValueCB.TryGetValue(table + "," + prop, out list))
        {
            list.Remove(cb);
        }
    }

    #endregion

    #region 服务器数据

    /// <summary>
    /// The key of a dialog tab's service data: "dlgId_tab", e.g. "1001_2_1".
    /// </summary>
    private static string ServiceKey(int dlgId, string tab)
    {
        return dlgId + "_" + tab;
    }

    /// <summary>
    /// Stores the service result of a dialog tab and hands it to the callback registered for it.
    /// </summary>
    public void SetServiceData(int dlgId, string tab, Dictionary<string, object> result)
    {
        string key = ServiceKey(dlgId, tab);
        m_ServiceData[key] = result;
        ServiceDataCB cb;
        if (m_ServiceCB.TryGetValue(key, out cb) && cb != null)
        {
            cb(key, result);
        }
    }

    public bool CheckServiceData(string key)
    {
        return m_ServiceData.ContainsKey(key);
    }

    public Dictionary<string, object> GetCacheServiceData(string key)
    {
        Dictionary<string, object> result;
        m_ServiceData.TryGetValue(key, out result);
        return result;
    }

    /// <summary>
    /// The callback is called with the key "dlgId_tab" when SetServiceData brings data for it.
    /// </summary>
    public void AddSericeCB(int dlgId, string tab, ServiceDataCB cb)
    {
        m_ServiceCB[ServiceKey(dlgId, tab)] = cb;
    }

    /// <summary>
    /// CDialog passes the key its callback was called with ("dlgId_tab"); the tab alone is taken
    /// too.
    /// </summary>
    public void RemoveServiceCB(int dlgId, string tableKey)
    {
        if (!m_ServiceCB.Remove(tableKey))
        {
            m_ServiceCB.Remove(ServiceKey(dlgId, tableKey));
        }
    }

    public void RemoveDlgServiceCB(int dlgId)
    {
        RemoveByDlg(m_ServiceCB.Keys, dlgId.ToString(), m_ServiceCB);
    }

    /// <summary>
    /// Drops the service data of every tab of the dialog.
    /// </summary>
    public void ClearServiceData(string dlgId)
    {
        RemoveByDlg(m_ServiceData.Keys, dlgId, m_ServiceData);
    }

    private static void RemoveByDlg<T>(ICollection<string> keys, string dlgId, Dictionary<string, T> dict)
    {
        string head = dlgId + "_";
        foreach (string key in new List<string>(keys))
        {
            if (key == dlgId || key.StartsWith(head))
            {
                dict.Remove(key);
            }
        }
    }

    #endregion
}
