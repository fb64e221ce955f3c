/*
 * Loads achievement definitions from the JSON config "cfg_achievement.json" through
 * CPackage.LoadJson. It builds one AchievementData per object in the config's "data" array and
 * indexes them by id. AchievementDatabase.Init must run before GetAchievementData, which reads the
 * static instance. Lookups return the stored record itself after writing the caller's value into
 * its nValue.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using SimpleJson;
using XLua;

public class AchievementData
{

    public int g_AchievementId;
    public int g_AchievementType;
    public int g_AchievementGold;
    public string g_AchievementName;
    public int g_AchievementNum;
    public long g_AchievementValue;
    public string g_AchievementDec;

    /// <summary>
    /// Not read from JSON; GetAchievementData sets it on each lookup.
    /// </summary>
    public long nValue;


    public AchievementData()
    {


    }
    public void Init(JsonObject jdata)
    {
        // int.Parse and long.Parse throw on text that is not a number within the type's range.
        g_AchievementId = int.Parse(jdata["int_id"].ToString());
        g_AchievementType = int.Parse(jdata["int_type"].ToString());
        g_AchievementGold = int.Parse(jdata["int_gold"].ToString());
        g_AchievementName = jdata["str_name"].ToString();
        g_AchievementNum = int.Parse(jdata["int_number"].ToString());
        g_AchievementValue = long.Parse(jdata["long_value"].ToString());
        g_AchievementDec = jdata["str_dec"].ToString();
    }

}

[LuaCallCSharp]
[Serializable()]
public class AchievementDatabase
{

    public static AchievementDatabase instance;


    Dictionary<int, AchievementData> m_Achievements = new Dictionary<int, AchievementData>();
    const string PATH_Achievement = "cfg_achievement.json";
    public AchievementDatabase()
    {


        Load();

    }
    /// <summary>
    /// Only the first call loads; later calls keep the existing dictionary.
    /// </summary>
    public static void Init()
    {
        if (instance == null)
        {
            instance = new AchievementDatabase();
        }
    }

    public void Load()
    {

        JsonObject obj = CPackage.LoadJson(PATH_Achievement);

        JsonArray arrData = obj["data"] as JsonArray;
        AchievementData data;
        foreach (JsonObject jdata in arrData)
        {
            data = new AchievementData();
            data.Init(jdata);
            // Dictionary.Add throws on a repeated id, which stops the load part way.
            m_Achievements.Add(data.g_AchievementId, data);
        }

    }

    //根据ID 获取成就数据并设置数值
    public static AchievementData GetAchievementData(int id, long val)
    {
        AchievementData data = null;
        // An unknown id leaves data null, so null is returned. A found record is shared, so its
        // new nValue is seen by every holder.
        if (instance.m_Achievements.TryGetValue(id, out data))
        {
            data.nValue = val;
            return data;
        }

        return data;
    }



}
