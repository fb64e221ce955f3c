/// <summary>
/// Camera abilities as single bits; CClickCamera adds and removes them in one int bit set.
/// </summary>
public enum CameraState
{
    FloorForce = 1,
    UnUpdate = 2,
    RotateAroundX = 4,
    RotateAroundY = 8,
    Zoom = 16,
    Following = 32,
}
