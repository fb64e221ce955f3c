/// <summary>
/// Touch mode of the 3D operator.
/// </summary>
public enum TouchStyle
{
    None = 0,
}
