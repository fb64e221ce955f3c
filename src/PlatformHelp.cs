/*
 * Reports whether updating is enabled; it returns false on Windows and every other platform.
 */
using UnityEngine;

public class PlatformHelp
{
    public static bool IsEnableUpdate()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return false;
        }

        return false;
    }
}
