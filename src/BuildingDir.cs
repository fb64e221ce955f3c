/// <summary>
/// Facing of a building on the town grid. ChangeDir cycles 1 to 4, each step a further -90 degree
/// turn of the model; North and West swap the footprint's width and height.
/// </summary>
public enum BuildingDir
{
    None = 0,
    North = 1,
    South = 2,
    West = 3,
    East = 4,
}
