/// <summary>
/// Weather shown in the scene.
/// </summary>
public enum WearthState
{
    Sun = 0,
}
