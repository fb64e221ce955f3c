/// <summary>
/// State of one finger for the click camera.
/// </summary>
public enum TouchState
{
    None = 0,
}
