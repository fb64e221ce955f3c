/// <summary>
/// One stack of items in the bag. nType 1 are futures cards (cooldown, price, count, quality);
/// nType 2 are tool cards sorted by nType2, carrying a buff id in nBuff when nType2 is 3 and the
/// employee level they serve in nQuality when nType2 is 4.
/// </summary>
public class ToolsCardData
{
    public int nId;
    public int nType;
    public int nType2;
    public int nNum;
    public int nTimeCD;
    public int nPrice;
    public int nCount;
    public int nQuality;
    public int nBuff;
    //-1: never expires
    public int nRestTime;
    public int nExtra;

    public ToolsCardData(int id, int type, int type2, int num, int timeCD, int price, int count,
        int quality, int value, int restTime, int extra)
    {
        nId = id;
        nType = type;
        nType2 = type2;
        nNum = num;
        nTimeCD = timeCD;
        nPrice = price;
        nCount = count;
        nQuality = quality;
        nBuff = value;
        nRestTime = restTime;
        nExtra = extra;
    }
}
