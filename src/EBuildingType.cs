/// <summary>
/// Building kinds compared with BuildingBaseData.g_Type; the same values as BuildingType.Road and
/// BuildingType.Obstacle.
/// </summary>
public enum EBuildingType
{
    Road = 2,       //道路
    Obstacle = 3,   //障碍
}
