/*
 * Appends brace-wrapped key:value lines to log files in the persistent path: server results go to
 * Serverlog.json, client calls and raw text to Clientlog.json. Values that are object arrays or
 * string-keyed dictionaries are flattened into the same line by GetArrayData.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

public class LogSystem
{
    private string logServerFile = "Serverlog.json";
    private string logClientFile = "Clientlog.json";

    public void SaveLog(Dictionary<string,object> result)
    {
        var it = result.GetEnumerator();
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        while (it.MoveNext())
        {
            var node = it.Current;
            // Example: entries a = 1 and b = object[]{2} give "{a:1,i:0,v:2}"; the key of a nested
            // value is not written.
            if (!GetArrayData(sb, node.Value))
            {
                sb.Append(string.Format("{0}:{1},", node.Key, node.Value));
            }
        }
        sb.Append("}");
        sb.Append("\r\n");
        string logpath = ResourceManager.Instance().getPersistentPath(logServerFile);
        File.AppendAllText(logpath,sb.ToString());
    }

    /// <summary>
    /// Returns true when it wrote v itself, which happens only for exactly object[] or
    /// Dictionary&lt;string,object&gt;. Other collections, and null, return false, and the caller
    /// writes them through string formatting. Array items get no trailing comma.
    /// </summary>
    bool GetArrayData(StringBuilder sb,object v)
    {
        bool isarray = false;
        if (v == null)
        {
            return isarray;
        }
        if (v.GetType() == typeof (object[]))
        {
            object[] vv = (object[]) v;
            for (int i = 0; i < vv.Length; i++)
            {
                if (!GetArrayData(sb,vv[i]))
                {
                    sb.Append(string.Format("i:{0},v:{1}", i, vv[i]));
                }
            }
            isarray = true;
        }
        else if (v.GetType() == typeof (Dictionary<string, object>))
        {
            Dictionary<string, object> vv = (Dictionary<string, object>)v;
            var it = vv.GetEnumerator();
            while (it.MoveNext())
            {
                var node = it.Current;
                if (!GetArrayData(sb, node.Value))
                {
                    sb.Append(string.Format("{0}:{1},",node.Key, node.Value));
                }
            }
            isarray = true;
        }
        return isarray;
    }

    public void SaveLog(string method, object[] names,params object[] values)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        // "method:" has no trailing comma, so SaveLog("m", {"x"}, 5) writes "{method:mx:5,}";
        // values needs at least as many items as names.
        sb.Append(string.Format("method:{0}", method));
        for (int i = 0; i < names.Length; i++)
        {
            if (!GetArrayData(sb,values[i]))
            {
                sb.Append(string.Format("{0}:{1},", names[i], values[i]));
            }
        }
        sb.Append("}");
        sb.Append("\r\n");
        string logpath = ResourceManager.Instance().getPersistentPath(logClientFile);
        File.AppendAllText(logpath, sb.ToString());
    }

    /// <summary>
    /// The text is written as given between braces, with nothing escaped.
    /// </summary>
    public void SaveLog (string st)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.Append(st);
        sb.Append("}");
        sb.Append("\r\n");
        string logpath = ResourceManager.Instance().getPersistentPath(logClientFile);
        File.AppendAllText(logpath, sb.ToString());
    }
}
