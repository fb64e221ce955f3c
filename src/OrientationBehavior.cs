/// <summary>
/// How a walker chooses its facing; MOVEMENT_DIRECTION faces where it walks.
/// </summary>
public enum OrientationBehavior
{
    None = 0,
    MOVEMENT_DIRECTION = 1,
}
