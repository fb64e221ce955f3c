using System.Collections.Generic;
using XLua;

/// <summary>
/// One player's attributes as the server sends them (s2cplayerinfo for the local player,
/// s2csceneidxother for a visited one). Every delegate exists from construction, so views can
/// subscribe at once; the short constructor leaves the attributes it is not given at 0.
/// </summary>
[LuaCallCSharp]
public class PlayerData
{
    public int g_PlayerID;
    public string g_Name;
    public IntDelegate g_Lv = new IntDelegate();
    public IntDelegate g_Vip = new IntDelegate();
    public LongDelegate g_VipExp = new LongDelegate();
    public StringDelegate g_Head = new StringDelegate();
    //钻石
    public LongDelegate g_Gold = new LongDelegate();
    //美元
    public LongDelegate g_Dollar = new LongDelegate();
    public LongDelegate g_Oil = new LongDelegate();
    public IntDelegate g_RentEmployeeCount = new IntDelegate();
    public IntDelegate g_RentEmployeeCD = new IntDelegate();
    //今日赠送/领取好友金币次数
    public int g_GiveFriend;
    public int g_DrawGiveFriend;
    //红点位标记
    public IntDelegate g_Hint = new IntDelegate();
    public IntDelegate g_guildId = new IntDelegate();
    public IntDelegate g_guildJob = new IntDelegate();
    public LongDelegate g_GuildDevote = new LongDelegate();
    public IntDelegate g_guidNewPlayId = new IntDelegate();
    public LongDelegate g_FriendCoin = new LongDelegate();
    public IntDelegate g_WinState = new IntDelegate();
    public SceneNetData[] g_SceneIdLst;

    public PlayerData(int playerId, string name, int lv, int vip, long vipExp, string head,
        long gold, long dollar, long oil, int rentEmployeeCount, int rentEmployeeCD,
        int giveFriend, int drawGiveFriend, int hint, int guildId, int guildJob,
        long guildDevote, int guideId, long friendCoin)
        : this(playerId, name, lv, vip, head)
    {
        g_VipExp.m_Value = vipExp;
        g_Gold.m_Value = gold;
        g_Dollar.m_Value = dollar;
        g_Oil.m_Value = oil;
        g_RentEmployeeCount.m_Value = rentEmployeeCount;
        g_RentEmployeeCD.m_Value = rentEmployeeCD;
        g_GiveFriend = giveFriend;
        g_DrawGiveFriend = drawGiveFriend;
        g_Hint.m_Value = hint;
        g_guildId.m_Value = guildId;
        g_guildJob.m_Value = guildJob;
        g_GuildDevote.m_Value = guildDevote;
        g_guidNewPlayId.m_Value = guideId;
        g_FriendCoin.m_Value = friendCoin;
    }

    public PlayerData(int playerId, string name, int lv, int vip, string head)
    {
        g_PlayerID = playerId;
        g_Name = name;
        g_Lv.m_Value = lv;
        g_Vip.m_Value = vip;
        g_Head.m_Value = head;
    }

    /// <summary>
    /// With no list yet the scenes are taken as they are; otherwise a scene with a known g_Idx
    /// replaces the old entry and a new one is appended, so callers set g_SceneIdLst to null first
    /// to rebuild.
    /// </summary>
    public void InitSceneIdLst(List<SceneNetData> data)
    {
        if (data == null)
        {
            return;
        }
        if (g_SceneIdLst == null)
        {
            g_SceneIdLst = data.ToArray();
            return;
        }
        List<SceneNetData> lst = new List<SceneNetData>(g_SceneIdLst);
        for (int i = 0; i < data.Count; i++)
        {
            int idx = lst.FindIndex(s => s.g_Idx == data[i].g_Idx);
            if (idx >= 0)
            {
                lst[idx] = data[i];
            }
            else
            {
                lst.Add(data[i]);
            }
        }
        g_SceneIdLst = lst.ToArray();
    }

    /// <summary>
    /// One attribute change from s2cplayerattr. The names are the s2cplayerinfo keys without their
    /// type prefix; numbers come in newValue, the texts (name, image) in fieldName. Setting the
    /// delegate notifies its subscribers. Returns quietly on an unknown name.
    /// </summary>
    public void UpdateAttr(string type, string fieldName, long newValue)
    {
        switch (type)
        {
            case "name":
                g_Name = fieldName;
                break;
            case "image":
                g_Head.m_Value = fieldName;
                break;
            case "lv":
                g_Lv.m_Value = (int)newValue;
                break;
            case "vip":
                g_Vip.m_Value = (int)newValue;
                break;
            case "vipExp":
                g_VipExp.m_Value = newValue;
                break;
            case "gold":
                g_Gold.m_Value = newValue;
                break;
            case "usd":
                g_Dollar.m_Value = newValue;
                break;
            case "oil":
                g_Oil.m_Value = newValue;
                break;
            case "RentEmployeeCount":
                g_RentEmployeeCount.m_Value = (int)newValue;
                break;
            case "RentEmployeeCD":
                g_RentEmployeeCD.m_Value = (int)newValue;
                break;
            case "GiveFriend":
                g_GiveFriend = (int)newValue;
                break;
            case "DrawGiveFriend":
                g_DrawGiveFriend = (int)newValue;
                break;
            case "hint":
                g_Hint.m_Value = (int)newValue;
                break;
            case "guildid":
                g_guildId.m_Value = (int)newValue;
                break;
            case "guildjob":
                g_guildJob.m_Value = (int)newValue;
                break;
            case "guilddevote":
                g_GuildDevote.m_Value = newValue;
                break;
            case "guideId":
                g_guidNewPlayId.m_Value = (int)newValue;
                break;
            case "fc":
                g_FriendCoin.m_Value = newValue;
                break;
            case "windstate":
                g_WinState.m_Value = (int)newValue;
                break;
            default:
                Utility.Log("PlayerData.UpdateAttr: unknown attribute " + type);
                break;
        }
    }

    /// <summary>
    /// Drops every subscriber and zeroes the values, so views that forgot to unsubscribe are no
    /// longer called.
    /// </summary>
    public void Release()
    {
        g_Lv.Release();
        g_Vip.Release();
        g_VipExp.Release();
        g_Head.Release();
        g_Gold.Release();
        g_Dollar.Release();
        g_Oil.Release();
        g_RentEmployeeCount.Release();
        g_RentEmployeeCD.Release();
        g_Hint.Release();
        g_guildId.Release();
        g_guildJob.Release();
        g_GuildDevote.Release();
        g_guidNewPlayId.Release();
        g_FriendCoin.Release();
        g_WinState.Release();
        g_SceneIdLst = null;
    }
}
