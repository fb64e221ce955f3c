/// <summary>
/// Server state of a building, as sent in int_state; the same values as BuildingNetData.Normal,
/// LevelUp, Create and Clear and as CBuilding.m_BuildingState.
/// </summary>
public enum BuildingState
{
    Normal = 1,
    Upgrading = 2,
    Create = 3,
    Clear = 4,
}
