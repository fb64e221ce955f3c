/// <summary>
/// Integer area position of a walker; (-1,-1,-1) means none.
/// </summary>
public struct IVector3
{
    public int x;
    public int y;
    public int z;

    public IVector3(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
