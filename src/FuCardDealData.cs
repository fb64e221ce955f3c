/// <summary>
/// One pending trade of the futures card exchange.
/// </summary>
public class FuCardDealData
{
    public int nId;
    public int nTime;
    public int nPrice;
    public int nCount;

    public FuCardDealData(int id, int time, int price, int count)
    {
        nId = id;
        nTime = time;
        nPrice = price;
        nCount = count;
    }
}
