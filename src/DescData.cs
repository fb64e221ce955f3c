using XLua;

/// <summary>
/// Fixed texts of tips and message boxes. The Consume texts take the amount as {0}.
/// </summary>
[LuaCallCSharp]
public class DescData
{
    public static string NetworkLosing = "网络连接已断开";
    public static string ConsumeDolloar = "需要消耗{0}美金，是否继续？";
    public static string ConsumeGold = "需要消耗{0}金币，是否继续？";
    public static string GoldNotEnough = "金币不足";
    public static string DollarNotEnough = "美金不足";
    public static string OilNotEnough = "石油不足";
    public static string TradeUnreasonable = "交易价格不合理";
    public static string GridIsFull = "雇员列表已满";
    public static string LevelDifferent = "雇员等级不同，无法合成";
    public static string NotPlaceEmploye = "该建筑不能放置雇员";
    public static string UseSuccess = "使用成功";
}
