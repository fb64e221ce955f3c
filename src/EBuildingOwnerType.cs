/// <summary>
/// Site types that power themselves: NPC buildings (site 0) and the player's main building
/// (site 1, EBuildingSite.MIAN).
/// </summary>
public enum EBuildingOwnerType
{
    NPC = 0,
    Player = 1,
}
