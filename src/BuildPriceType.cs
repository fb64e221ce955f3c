/// <summary>
/// A building's cost type (BuildingBaseData.g_CostType): 1 is paid in dollars, 2 in gems.
/// </summary>
public enum BuildPriceType
{
    gold = 1,
    dimond = 2,
}
