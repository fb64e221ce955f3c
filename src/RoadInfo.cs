using System.Runtime.InteropServices;

/// <summary>
/// One road piece as the native grid library writes it into the arrays of addRoad, clientDelRoad
/// and serverDelRoad: the road id, its start and end grid and its direction.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct RoadInfo
{
    public int id;
    public int sidx;
    public int eidx;
    public int dir;
}
