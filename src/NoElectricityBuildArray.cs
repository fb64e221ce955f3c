/// <summary>
/// Building kinds (BuildingBaseData.g_Type) that work without power.
/// </summary>
public static class NoElectricityBuildArray
{
    public static readonly int[] Array = new int[] { (int)EBuildingType.Road, (int)EBuildingType.Obstacle };
}
