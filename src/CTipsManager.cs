/*
 * Lazy singleton whose static entry points forward text to the single CCenterTipsManager created
 * with it.
 */
using Client.LuaSystem;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CTipsManager
{
    private static CTipsManager m_Instance;
    private CCenterTipsManager m_CenterTManager;

    /// <summary>
    /// The private constructor leaves Instance() as the only way to get an object.
    /// </summary>
    private CTipsManager()
    {
        m_CenterTManager = new CCenterTipsManager();
    }

    public static CTipsManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CTipsManager();
        }
        return m_Instance;
    }

    public static void ShowNormalTips(string content)
    {
        Instance()._ShowNormalTips(content);
    }

    void _ShowNormalTips(string content)
    {
        m_CenterTManager.ShowTips(content);
    }

    public static void S2C_Tips(int code, string data)
    {
        Instance()._S2CTips(code, data);
    }

    /// <summary>
    /// The code argument is not used; only data is shown, the same way as normal tips.
    /// </summary>
    void _S2CTips(int code, string data)
    {
        m_CenterTManager.ShowTips(data);
    }
}
