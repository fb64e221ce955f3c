using System.Collections.Generic;

/// <summary>
/// The auras (buffs and debuffs) the server reports on buildings: per building and aura type the
/// effect in percent and the time it ends, on the CTool.GetCurrentTime clock. Aura types: 1 boost,
/// 2 upgrade speed, 3 damage, 4 strike, 5 paralysis. An aura that has ended counts as absent.
/// </summary>
public class ServerAuraData
{
    static ServerAuraData m_Instance;

    // buffId -> [auraType, effect, buildId]; end time kept apart as float
    Dictionary<int, int[]> m_Auras = new Dictionary<int, int[]>();
    Dictionary<int, float> m_EndTimes = new Dictionary<int, float>();

    public static ServerAuraData Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ServerAuraData();
        }
        return m_Instance;
    }

    /// <summary>
    /// Records an aura from s2cGetBuff/s2cAddBuff; restTime is in seconds from now. A repeated
    /// buffId replaces the old entry.
    /// </summary>
    public void AddAura(int buffId, int auraType, int effect, int restTime, int buildId)
    {
        m_Auras[buffId] = new int[] { auraType, effect, buildId };
        m_EndTimes[buffId] = CTool.GetCurrentTime() + restTime;
    }

    public void DelAura(int buffId)
    {
        m_Auras.Remove(buffId);
        m_EndTimes.Remove(buffId);
    }

    /// <summary>
    /// Forgets every aura, before s2cGetBuff lists the live ones of the town entered.
    /// </summary>
    public void Clear()
    {
        m_Auras.Clear();
        m_EndTimes.Clear();
    }

    /// <summary>
    /// Effect in percent of the live aura of this type on the building; 0 when there is none.
    /// </summary>
    public float GetAuarEffect(int buildId, int auraType)
    {
        int buffId = Find(buildId, auraType);
        return buffId == -1 ? 0f : m_Auras[buffId][1];
    }

    /// <summary>
    /// End time of the live aura of this type on the building; 0 when there is none.
    /// </summary>
    public float GetAuraTime(int buildId, int auraType)
    {
        int buffId = Find(buildId, auraType);
        return buffId == -1 ? 0f : m_EndTimes[buffId];
    }

    int Find(int buildId, int auraType)
    {
        float now = CTool.GetCurrentTime();
        foreach (KeyValuePair<int, int[]> kv in m_Auras)
        {
            if (kv.Value[0] == auraType && kv.Value[2] == buildId && m_EndTimes[kv.Key] > now)
            {
                return kv.Key;
            }
        }
        return -1;
    }
}
