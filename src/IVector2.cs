using System.Runtime.InteropServices;

/// <summary>
/// Integer grid position; returned by value from the native grid library, so it stays blittable.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct IVector2
{
    public int x;
    public int y;

    public IVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
