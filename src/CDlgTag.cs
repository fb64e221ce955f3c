/*
 * Holds dialog configuration read from the j_DlgPath JSON. InitDlgData indexes dialog entries by
 * int_id and tag entries by int_tagId, both as strings. Each getter looks up a dialog by the
 * string form of its id, sometimes follows the dialog's int_tagId to a tag entry, and reads one
 * field. A missing entry returns a fixed default, and the layer, delete, hide, parent-type and url
 * lookups also log an error. OnDestroy empties both maps.
 */
using System.Collections.Generic;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class CDlgTag
{
    //窗口信息
    private Dictionary<string, Dictionary<string, object>> m_DlgInfo = new Dictionary<string, Dictionary<string, object>>();
    //标签信息
    private Dictionary<string, Dictionary<string, object>> m_Tag = new Dictionary<string, Dictionary<string, object>>();

    public void InitDlgData()
    {
        // The casts below require LoadJson to give lists as object[] and entries as
        // Dictionary<string, object>.
        Dictionary<string, object> tPath = CDataManager.Instance().LoadJson("j_DlgPath", string.Empty, true);

        {
            object src;
            if (tPath.TryGetValue("len_DlgUrllst", out src))
            {
                object[] objlst = (object[])src;
                foreach (object o in objlst)
                {
                    Dictionary<string, object> tLst = (Dictionary<string, object>)o;
                    // Keys are the int_id value as text, e.g. id 12 is stored and looked up as
                    // "12".
                    string tKey = tLst["int_id"].ToString();

                    // Add throws on a repeated id, including when InitDlgData runs twice without
                    // OnDestroy in between.
                    m_DlgInfo.Add(tKey, tLst);
                }
            }
        }

        {
            object src;
            if (tPath.TryGetValue("len_Taglst", out src))
            {
                object[] objlst = (object[])src;
                foreach (object o in objlst)
                {
                    Dictionary<string, object> tLst = (Dictionary<string, object>)o;
                    string tKey = tLst["int_tagId"].ToString();

                    m_Tag.Add(tKey, tLst);
                }
            }
        }
    }

    public int GetTag(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        Dictionary<string, object> tTagLst;
        // Both lookups must succeed; a dialog entry that is found but lacks int_tagId throws
        // instead of reaching the fallback.
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo) &&
            m_Tag.TryGetValue(tDlgInfo["int_tagId"].ToString(), out tTagLst))
        {
            // Stored values are turned back into text and parsed, so both numbers and numeric
            // strings work.
            return int.Parse(tTagLst["int_layer"].ToString());
        }
        Utility.LogError("-------------------- 没有配窗口id的数据 " + dlgId);
        // Missing configuration gives layer 1, while GetExc and GetTop give 0.
        return 1;
    }
    /// <summary>
    /// 几级目录
    /// </summary>
    /// <param name="dlgId"></param>
    /// <returns></returns>
    public int GetExc(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        Dictionary<string, object> tTagLst;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo) &&
            m_Tag.TryGetValue(tDlgInfo["int_tagId"].ToString(), out tTagLst))
        {
            return int.Parse(tTagLst["int_delother"].ToString());
        }
        Utility.LogError("-------------------- 没有配标签id的数据 " + dlgId);
        return 0;
    }
    /// <summary>
    /// 顶端(隐藏其他界面)
    /// </summary>
    /// <param name="dlgId"></param>
    /// <returns></returns>
    public int GetTop(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        Dictionary<string, object> tTagLst;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo) &&
            m_Tag.TryGetValue(tDlgInfo["int_tagId"].ToString(), out tTagLst))
        {
            return int.Parse(tTagLst["int_hideother"].ToString());
        }
        Utility.LogError("-------------------- 没有配标签id的数据 " + dlgId);
        return 0;
    }

    public int GetParentType(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo))
        {
            // Read from the dialog entry itself, without going through the tag.
            return int.Parse(tDlgInfo["int_parenttype"].ToString());
        }
        Utility.LogError("-------------------- 没有配窗口id的数据 " + dlgId);
        return 1;
    }

    public string GetUrl(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo))
        {
            return tDlgInfo["str_url"].ToString();
        }
        Utility.LogError("-------------------- 没有配窗口id的数据 " + dlgId);
        return string.Empty;
    }

    public string GetRequireUrl(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo))
        {
            // Unlike GetUrl, a miss here and in GetUiTab returns empty without logging.
            return tDlgInfo["str_require"].ToString();
        }
        return string.Empty;
    }

    public string GetUiTab(int dlgId)
    {
        Dictionary<string, object> tDlgInfo;
        if (m_DlgInfo.TryGetValue(dlgId.ToString(), out tDlgInfo))
        {
            return tDlgInfo["str_uitab"].ToString();
        }
        return string.Empty;
    }

    public void OnDestroy()
    {
        foreach (Dictionary<string, object> tDlg in m_DlgInfo.Values)
        {
            // Clears the entry dictionaries themselves, which are the objects taken from the
            // loaded JSON, before emptying the maps.
            tDlg.Clear();
        }
        m_DlgInfo.Clear();

        foreach (Dictionary<string, object> tDlg in m_Tag.Values)
        {
            tDlg.Clear();
        }
        m_Tag.Clear();
    }
}
