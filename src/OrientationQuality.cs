/// <summary>
/// Low snaps a walker to its facing at once; High turns it at the agent's drive speed.
/// </summary>
public enum OrientationQuality
{
    Low = 0,
    High = 1,
}
