/// <summary>
/// Building progress state compared with the int CBuilding.m_BuildingState; UPING is the upgrade
/// state (BuildingState.Upgrading).
/// </summary>
public static class EBuildingState
{
    public const int UPING = 2;
}
