/// <summary>
/// What the next table row of a building does: a level up, or a remould (Append) at the same level.
/// </summary>
public enum UpgradeType
{
    LevelUp = 1,
    Append = 2,
}
