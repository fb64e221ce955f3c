/// <summary>
/// Time of day shown in the scene.
/// </summary>
public enum AdayState
{
    Day = 0,
}
