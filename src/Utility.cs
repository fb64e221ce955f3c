using UnityEngine;

public class Utility
{
    public static void Log(string str)
    {
#if !UNITY_IPHONE && !UNITY_IOS && !UNITY_ANDROID
        Debug.Log(str);
#endif
    }

    public static void Log(object context)
    {
#if !UNITY_IPHONE && !UNITY_IOS && !UNITY_ANDROID
        Debug.Log(context);
#endif
    }

    public static void LogError(string str)
    {
#if !UNITY_IPHONE && !UNITY_IOS && !UNITY_ANDROID
        Debug.LogError(str);
#endif
    }
}
