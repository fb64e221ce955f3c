using SimpleJson;
using XLua;

/// <summary>
/// A building row of cfg_building.json (every kind but obstacles): the base settings plus staff,
/// special dialog, required town level and the numbers that the bank, camel race, safehouse,
/// oil field and refinery rows carry.
/// </summary>
[LuaCallCSharp]
public class BuildingData : BuildingBaseData
{
    public int g_MaxStaff;          // 最大员工数
    public int g_UiID;              // 特殊界面id
    public int g_NeedLv;            // 需要的主城(基地)等级
    public int g_SafeFirm;          // 安全屋减免百分比
    public int g_Exploit;           // 开采量
    public int g_Transfer;          // 转化量
    public int g_MaxHoldOil;        // 银行最大持有油井数
    public int g_MaxExploitOil;     // 银行最大开采油井数
    public int g_CamelChipNum;      // 拖车载量
    public int g_CamelChipMoney;    // 拖车价格

    public BuildingData()
    {

    }

    /// <summary>
    /// The base keys must be present (see TBDatabase.InitBaseData); the keys of this class are
    /// optional and read as 0 when missing.
    /// </summary>
    public void Init(JsonObject jdata)
    {
        TBDatabase.InitBaseData(this, jdata);
        g_MaxStaff = TBDatabase.ReadInt(jdata, "int_maxstaff");
        g_UiID = TBDatabase.ReadInt(jdata, "int_uiid");
        g_NeedLv = TBDatabase.ReadInt(jdata, "int_needlv");
        g_SafeFirm = TBDatabase.ReadInt(jdata, "int_safefirm");
        g_Exploit = TBDatabase.ReadInt(jdata, "int_exploit");
        g_Transfer = TBDatabase.ReadInt(jdata, "int_transfer");
        g_MaxHoldOil = TBDatabase.ReadInt(jdata, "int_maxholdoil");
        g_MaxExploitOil = TBDatabase.ReadInt(jdata, "int_maxexploitoil");
        g_CamelChipNum = TBDatabase.ReadInt(jdata, "int_camelchipnum");
        g_CamelChipMoney = TBDatabase.ReadInt(jdata, "int_camelchipmoney");
    }

    public float GetSafeFirm()
    {
        return g_SafeFirm;
    }

    public float GetExploit()
    {
        return g_Exploit;
    }

    public float GetTransfer()
    {
        return g_Transfer;
    }

    public float GetMaxHoldOilNum()
    {
        return g_MaxHoldOil;
    }

    public float GetMaxExploitOilNum()
    {
        return g_MaxExploitOil;
    }

    public float GetCamelChipNum()
    {
        return g_CamelChipNum;
    }

    public float GetCamelChipMoney()
    {
        return g_CamelChipMoney;
    }
}
