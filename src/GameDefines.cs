using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Build-wide settings for the update check: platform name, versions and the update server.
/// </summary>
public static class GameDefines
{
    public static string AppVersion = "0.0.0";
    public static string ResVersion = "0.0.0";
    public static string URL = "http://cdn.gamehost.example/br/";

    public static string PlatformStr
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return "pc";
            }
        }
    }

    /// <summary>
    /// Appends the parameters as a query string, e.g. ("a/b", {x:1}) gives "a/b?x=1".
    /// </summary>
    public static string AddUrlParam(string url, Dictionary<string, object> param)
    {
        StringBuilder sb = new StringBuilder(url);
        char sep = url.Contains("?") ? '&' : '?';
        foreach (KeyValuePair<string, object> kv in param)
        {
            sb.Append(sep).Append(Uri.EscapeDataString(kv.Key)).Append('=');
            sb.Append(Uri.EscapeDataString(kv.Value == null ? string.Empty : kv.Value.ToString()));
            sep = '&';
        }
        return sb.ToString();
    }
}
