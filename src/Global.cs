using XLua;

[LuaCallCSharp]
public class Global
{
    /// <summary>
    /// Login server endpoint; the game server endpoint is held separately below.
    /// </summary>
    public static string s_LoginIP = "203.0.113.10";
    public static int s_LoginPort = 7001;

    public static string s_GameIP;
    public static int s_GamePort;
    // Set by the host (the server-address setting): every connection goes to this address instead.
    public static string s_ServerAddress;

    public static int s_LockTargetDis = 15;
    public static bool g_DebugVer = true;

    public static string Name;
    public static string OpenID;

    public Global()
    {
    }
}
