/// <summary>
/// Building kinds as stored in the building table (BuildingBaseData.g_Type), compared with
/// CBuilding.GetBuildingType().
/// </summary>
public enum BuildingType
{
    Main = 1,           //主城
    Road = 2,           //道路
    Obstacle = 3,       //障碍
    Oilfield = 4,       //油田
    Refinery = 5,       //炼油厂
    Prison = 6,         //监狱
    Hospital = 7,       //医院
    Mosque = 8,         //清真寺
    Bank = 9,           //银行
    Agora = 10,         //黑市
    CamelRace = 11,     //骆驼赛马
    Carnie = 12,        //嘉年华
    Exchange = 13,      //交易所
    Employ = 14,        //人才市场
    University = 15,    //大学
    FutureExchange = 16,//期货交易所
    Guild = 17,         //公会
    Safehouse = 18,     //安全屋
}
