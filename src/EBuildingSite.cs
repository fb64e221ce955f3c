/// <summary>
/// Site types compared with BuildingBaseData.g_SiteType: the main city building, the oil-field base,
/// the bank (BuildingType.Bank) and the camel race (BuildingType.CamelRace).
/// </summary>
public enum EBuildingSite
{
    MIAN = 1,       //主城
    LVMAILL = 9,    //银行
    LVCHAMA = 11,   //骆驼赛马
    MIAO = 19,      //基地
}
