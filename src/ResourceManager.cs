/*
 * Builds file paths for config data, patches and persistent files, plus the update address. All of
 * it goes through one shared instance created on first use.
 */
using UnityEngine;
using System.Collections.Generic;


[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ResourceManager
{
    public static string DevelopOutputPath = Application.dataPath + "/";
    public static ResourceManager g_Instance;

    public static ResourceManager Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new ResourceManager();
        }

        return g_Instance;
    }

    public string getJsonPath(string name)
    {
        // Returns a relative path with no extension; name "item" gives Data/DataBase/cfg_item.
        string path = "Data/DataBase/cfg_" + name;

        return path;
    }

    public string getPatchPath(string folder, string fileName)
    {
        // folder is joined with no separator before it. Folder "/patch" with file "a.bin" gives
        // persistentDataPath + "/patch/a.bin".
        return Application.persistentDataPath + folder + "/" + fileName;
    }

    public string getResourcePath(string folder, string fileName)
    {
        return Application.persistentDataPath + folder + "/" + fileName;
    }

    public string getPersistentPath(string fileName)
    {
        // Unlike the two methods above, this adds the separator itself.
        return Application.persistentDataPath + "/" + fileName;
    }

    public string GetUpdateUrl()
    {
        string url = string.Empty;
        var dict = new Dictionary<string, object>();
        dict.Add("platform", GameDefines.PlatformStr);
        dict.Add("appversion", GameDefines.AppVersion);
        dict.Add("resversion", GameDefines.ResVersion);
        url = GameDefines.AddUrlParam(GameDefines.URL + "UpdateCheck", dict);
        url = "https://cdn.gamehost.example/br/hot/";
        return url;
    }
}
