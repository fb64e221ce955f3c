using XLua;

/// <summary>
/// One employee card as the server sends it. nLevel is the grade (1..5) that picks frames, level
/// names and the name colour.
/// </summary>
[LuaCallCSharp]
public class EmployeData
{
    //nState values; 2 is a friend's employee working here, as CMainPersonDlg treats it
    public static int EMPLOYEE_STATE_FREE = 0;
    public static int EMPLOYEE_STATE_WORK = 1;
    public static int EMPLOYEE_STATE_FRIEND_WORK = 2;
    public static int EMPLOYEE_STATE_FRIEND_RENT = 3;
    public static int EMPLOYEE_STATE_GUILD_POOL = 4;
    public static int EMPLOYEE_STATE_GUILD_RENT = 5;
    public static int EMPLOYEE_STATE_GUILD_FREE = 6;
    public static int EMPLOYEE_STATE_GUILD_WORK = 7;

    //Name colour per level as r,g,b text, each 0 to 255.
    private static readonly string[][] s_Colors = new string[][]
    {
        new string[] { "255", "255", "255" },
        new string[] { "255", "255", "255" },
        new string[] { "0", "255", "0" },
        new string[] { "0", "0", "255" },
        new string[] { "255", "0", "255" },
        new string[] { "255", "255", "0" },
    };

    public int nId;
    public string sName;
    public int nLevel;
    public int nTech;
    public int nAdmini;
    public int nBusiness;
    public int nSkill;
    public int nHole;
    public int nState;
    //CTool.GetCurrentTime() when the remaining loan time was last set
    public float g_GiveBackRecord;
    //借出者名字
    public string g_BelongPlayer;
    public string g_Icon;

    private int m_GiveBackCD;

    public EmployeData(int id, int level, string name, string icon, int tech, int admini,
        int business, int state, int skill, int giveBackCD, string belongPlayer, int hole)
    {
        nId = id;
        nLevel = level;
        sName = name;
        g_Icon = icon;
        nTech = tech;
        nAdmini = admini;
        nBusiness = business;
        nState = state;
        nSkill = skill;
        g_BelongPlayer = belongPlayer;
        nHole = hole;
        g_GiveBackCD = giveBackCD;
    }

    /// <summary>
    /// Seconds left on a loan. It counts down by itself from the moment it was set, so a view can
    /// reread it each tick; it never goes below 0.
    /// </summary>
    public int g_GiveBackCD
    {
        get
        {
            int left = m_GiveBackCD - (int)(CTool.GetCurrentTime() - g_GiveBackRecord);
            return left > 0 ? left : 0;
        }
        set
        {
            m_GiveBackCD = value;
            g_GiveBackRecord = CTool.GetCurrentTime();
        }
    }

    /// <summary>
    /// r, g and b of the name colour for this level; levels outside the table use level 0.
    /// </summary>
    public string[] GetColor()
    {
        if (nLevel < 0 || nLevel >= s_Colors.Length)
        {
            return s_Colors[0];
        }
        return s_Colors[nLevel];
    }
}
